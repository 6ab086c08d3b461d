/*
 * Resolves app-specific storage paths and copies bundled assets into internal storage. GetAppPath
 * builds a folder under the external files directory, while WriteFileToStorageAsync targets the
 * internal files directory through GetFilepath and copies an asset only when no file of that name
 * exists there.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Graphics;
using Android.Widget;
using Java.IO;
using static Android.Provider.DocumentsContract;
using iTextSharp.text;
using iTextSharp.text.pdf;
using AccountingContestManagementSystem.DataBaseLayer;
using Java.Sql;
using Android.Views;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;
using Android.Content.Res;
using Android.Print;


namespace AccountingContestManagementSystem.DataBaseLayer
{
    public class PdfGeneratorClass
    {
        public static string GetAppPath(Context context)
        {
            // The folder name comes from a string resource, so changing that resource moves where
            // files go.
            File files = new File(Android.App.Application.Context.GetExternalFilesDir("") + File.Separator 
                + context.GetString(Resource.String.folder_name)+ File.Separator);

            if (!files.Exists())
            {
                // Mkdir creates only the last directory level.
                files.Mkdir();
            }
            return files.Path + File.Separator;
        }
        public static async Task WriteFileToStorageAsync(Context context,string  fileName)
        {
            AssetManager am = context.Assets;
            var destination = GetFilepath(context, fileName);
            var file1 = new Java.IO.File(destination);
            // An existing file is left untouched, so a changed asset is not recopied until the old
            // copy is deleted.
            if (file1.Exists())
            {
                return;
            }

            try
            {

                System.IO.Stream stream = am.Open(fileName);
                FileOutputStream stream1 = new FileOutputStream(GetFilepath(context, fileName));
                // Copies in 8 KB chunks; Read returns 0 at end of stream, which ends the loop.
                var buffer = new byte[1024 * 8];
                int bytesRead;
                while((bytesRead = stream.Read(buffer,0,buffer.Length))>0)
                {
                    stream1.Write(buffer, 0, bytesRead);
                }
            }
            catch (FileNotFoundException e)
            {
                e.PrintStackTrace();
            }
            catch (IOException e)
            {

                e.PrintStackTrace();
            }

        }
        public static string GetFilepath(Context context, string fileName)
        {
            return context.FilesDir + Java.IO.File.Separator + fileName;
            
        }
    }
}
