// Stand-in for the names of iTextSharp 4 that the package served here lacks.
// iTextSharp 4 names that CuttingReport.cs and jantriReport.cs use, over the package served here
// (iTextSharp.LGPLv2.Core 3.8.1), which renamed them: iTextSharp.text.Color is BaseColor there and
// Chunk.NEWLINE is Chunk.Newline. Only what those two files call.
namespace iTextSharp.text
{
    /// <summary>iTextSharp 4's colour: BaseColor under its old name, with the constants the reports use.</summary>
    public class Color : BaseColor
    {
        public static readonly Color BLACK = new Color(0, 0, 0);
        public static readonly Color RED = new Color(255, 0, 0);
        public static readonly Color BLUE = new Color(0, 0, 255);

        public Color(int red, int green, int blue) : base(red, green, blue) { }

        public Color(int red, int green, int blue, int alpha) : base(red, green, blue, alpha) { }
    }

    /// <summary>iTextSharp 4's Chunk.NEWLINE, as a static extension property of Chunk (C# 14).</summary>
    public static class ChunkCompat
    {
        extension(Chunk)
        {
            public static Chunk NEWLINE => Chunk.Newline;
        }
    }
}
