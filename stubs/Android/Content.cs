// Stand-in for Android's Context, Intent, Bundle, Uri, colours, text types, Log and framework constants:
// a Context maps FilesDir/GetExternalFilesDir to the device's data folder, reads string resources and the
// manifest's permissions, and reports shares (StartActivity with ACTION_SEND) to the device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.Host;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string Internet = "android.permission.INTERNET";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }

    /// <summary>The framework's own resources.</summary>
    public static class Resource
    {
        public static class Layout
        {
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
        public static class Drawable
        {
            public const int IcDialogAlert = 17301543;
        }
    }
}

namespace Android.OS
{
    public interface IParcelable { }

    /// <summary>Typed values by key; a getter of another type than was put gives the default, as on Android.</summary>
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        T Get<T>(string key) => key != null && values.TryGetValue(key, out var v) && v is T t ? t : default;
        public bool ContainsKey(string key) => key != null && values.ContainsKey(key);
        public void PutBoolean(string key, bool value) => values[key] = value;
        public void PutByte(string key, sbyte value) => values[key] = value;
        public void PutInt(string key, int value) => values[key] = value;
        public void PutFloat(string key, float value) => values[key] = value;
        public void PutString(string key, string value) => values[key] = value;
        public void PutSerializable(string key, Java.IO.ISerializable value) => values[key] = value;
        public bool GetBoolean(string key) => Get<bool>(key);
        public sbyte GetByte(string key) => Get<sbyte>(key);
        public int GetInt(string key) => Get<int>(key);
        public float GetFloat(string key) => Get<float>(key);
        public string GetString(string key) => Get<string>(key);
        public Java.IO.ISerializable GetSerializable(string key) => Get<Java.IO.ISerializable>(key);
    }
}

namespace Android.Content.PM
{
    public enum Permission { Granted = 0, Denied = -1 }
}

namespace Android.Content.Res
{
    /// <summary>Files of the app's Assets/ folder (next to the app assembly).</summary>
    public class AssetManager : Java.Lang.Object
    {
        internal AssetManager() { }
        public Stream Open(string fileName)
        {
            string path = Path.Combine(AppHost.AppDir, "Assets", fileName);
            if (!System.IO.File.Exists(path)) throw new Java.IO.FileNotFoundException(fileName);
            return System.IO.File.OpenRead(path);
        }
    }
}

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";

        public Android.Content.Res.AssetManager Assets { get; } = new Android.Content.Res.AssetManager();

        /// <summary>
        /// Any permission the manifest declares counts as granted here. On Android 6 and later,
        /// storage permissions stay denied until the user grants them at run time.
        /// </summary>
        public Android.Content.PM.Permission CheckSelfPermission(string permission) =>
            AppResources.ManifestDeclares(permission) ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied;

        public Java.IO.File FilesDir => new Java.IO.File(AppHost.DataPath("files"));

        public Java.IO.File GetExternalFilesDir(string type) => new Java.IO.File(AppHost.DataPath("external", "files", type));

        /// <summary>
        /// An id that is not a string resource throws InvalidOperationException in this stub,
        /// unlike Android, which throws Resources.NotFoundException.
        /// </summary>
        public string GetString(int resId) =>
            AppResources.GetString(AppResources.Name("String", resId) ?? throw new InvalidOperationException($"Resource ID #0x{resId:x} is not a string"));

        /// <summary>
        /// Only the input method service exists here; every other name gives null, while Android
        /// returns its service for each name it knows.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name) =>
            name == InputMethodService ? new Android.Views.InputMethods.InputMethodManager() : null;

        /// <summary>Shares (ACTION_SEND, also through a chooser) are reported to the device.</summary>
        public void StartActivity(Intent intent)
        {
            if (intent == null) throw new ArgumentNullException(nameof(intent));
            // No activity is started in this stub: every intent, shares included, is only
            // reported, while Android launches a matching app.
            AppHost.Report(intent.Describe());
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1,
        ClearTop = 67108864,
        NewTask = 268435456,
    }

    public class ContentValues : Java.Lang.Object
    {
        internal readonly List<KeyValuePair<string, object>> Values = new List<KeyValuePair<string, object>>();
        public void Put(string key, string value)
        {
            Values.RemoveAll(v => v.Key == key);
            Values.Add(new KeyValuePair<string, object>(key, value));
        }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionSend = "android.intent.action.SEND";
        internal const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraStream = "android.intent.extra.STREAM";
        internal const string ExtraIntent = "android.intent.extra.INTENT";
        internal const string ExtraTitle = "android.intent.extra.TITLE";
        readonly List<KeyValuePair<string, object>> extras = new List<KeyValuePair<string, object>>();

        public Intent() { }
        internal string Action { get; private set; }
        internal string Type { get; private set; }
        internal ActivityFlags Flags { get; private set; }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent PutExtra(string name, Android.OS.IParcelable value) => Extra(name, value);

        Intent Extra(string name, object value)
        {
            extras.RemoveAll(e => e.Key == name);
            extras.Add(new KeyValuePair<string, object>(name, value));
            return this;
        }

        public static Intent CreateChooser(Intent target, string title) =>
            new Intent().SetAction(ActionChooser).Extra(ExtraIntent, target).Extra(ExtraTitle, title);

        /// <summary>SHARE: [chooser="t"] action=A type=T key=value ...  (INTENT: for other actions)</summary>
        internal string Describe()
        {
            var parts = new List<string>();
            Intent target = this;
            if (Action == ActionChooser && extras.FirstOrDefault(e => e.Key == ExtraIntent).Value is Intent inner)
            {
                parts.Add($"chooser=\"{extras.FirstOrDefault(e => e.Key == ExtraTitle).Value}\"");
                target = inner;
            }
            parts.Add("action=" + target.Action);
            if (target.Type != null) parts.Add("type=" + target.Type);
            parts.AddRange(target.extras.Select(e => $"{e.Key}={e.Value}"));
            return (target.Action == ActionSend ? "SHARE: " : "INTENT: ") + string.Join(" ", parts);
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public override string ToString() => text;
    }
}

namespace Android.Provider
{
    public sealed class DocumentsContract { }
}

namespace Android.Util
{
    /// <summary>Logcat: not shown on the device.</summary>
    public static class Log
    {
        /// <summary>
        /// Always 0 here, while Android's Log.d returns the number of bytes written.
        /// </summary>
        public static int Debug(string tag, string msg) => 0;
        public static void Debug(string tag, string format, params object[] args) { }
    }
}

namespace Android.Graphics
{
    public struct Color : IEquatable<Color>
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;
        public int ToArgb() => argb;

        public static Color Argb(int alpha, int red, int green, int blue) =>
            new Color((alpha & 255) << 24 | (red & 255) << 16 | (green & 255) << 8 | (blue & 255));
        public static Color Rgb(int red, int green, int blue) => Argb(255, red, green, blue);

        /// <summary>#RRGGBB, #AARRGGBB or a colour name, as Android's Color.parseColor.</summary>
        public static Color ParseColor(string colorString)
        {
            // The input is trimmed in this stub, so " #FF0000" parses, while Android's parseColor
            // rejects surrounding spaces.
            string s = colorString?.Trim() ?? "";
            if (s.StartsWith("#") && (s.Length == 7 || s.Length == 9)
                && uint.TryParse(s.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint v))
                return new Color(unchecked((int)(s.Length == 7 ? v | 0xFF000000 : v)));
            // This stub knows fewer names than Android: cyan, magenta, aqua, fuchsia, lime,
            // maroon, navy, olive, purple, silver and teal throw here but parse on Android.
            switch (s.ToLowerInvariant())
            {
                case "black": return Black;
                case "white": return White;
                case "red": return Red;
                case "green": return Rgb(0, 255, 0);
                case "blue": return Rgb(0, 0, 255);
                case "yellow": return Yellow;
                case "gray": case "grey": return Rgb(0x88, 0x88, 0x88);
                case "lightgray": case "lightgrey": return Rgb(0xCC, 0xCC, 0xCC);
                case "darkgray": case "darkgrey": return Rgb(0x44, 0x44, 0x44);
                case "transparent": return Transparent;
            }
            throw new Java.Lang.IllegalArgumentException("Unknown color");
        }

        public static Color Transparent => new Color(0);
        public static Color AntiqueWhite => Rgb(0xFA, 0xEB, 0xD7);
        public static Color Black => Rgb(0, 0, 0);
        public static Color BlanchedAlmond => Rgb(0xFF, 0xEB, 0xCD);
        public static Color DarkBlue => Rgb(0, 0, 0x8B);
        public static Color DarkGreen => Rgb(0, 0x64, 0);
        public static Color DarkOliveGreen => Rgb(0x55, 0x6B, 0x2F);
        public static Color DarkRed => Rgb(0x8B, 0, 0);
        public static Color IndianRed => Rgb(0xCD, 0x5C, 0x5C);
        public static Color LightGray => Rgb(0xD3, 0xD3, 0xD3);
        public static Color Maroon => Rgb(0x80, 0, 0);
        public static Color Red => Rgb(0xFF, 0, 0);
        public static Color White => Rgb(0xFF, 0xFF, 0xFF);
        public static Color Yellow => Rgb(0xFF, 0xFF, 0);

        public static bool operator ==(Color a, Color b) => a.argb == b.argb;
        public static bool operator !=(Color a, Color b) => a.argb != b.argb;
        public bool Equals(Color other) => argb == other.argb;
        public override bool Equals(object obj) => obj is Color c && c.argb == argb;
        public override int GetHashCode() => argb;
        /// <summary>#RRGGBB, or #AARRGGBB when not opaque.</summary>
        public override string ToString() => A == 255 ? $"#{argb & 0xFFFFFF:X6}" : $"#{argb:X8}";
    }

    [Flags]
    public enum PaintFlags { UnderlineText = 8, StrikeThruText = 16 }

    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

    public class Typeface : Java.Lang.Object
    {
        Typeface() { }
        public static Typeface Default { get; } = new Typeface();
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object { }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Android.Graphics.Color color) { Color = color; }
        public Android.Graphics.Color Color { get; set; }
    }

    /// <summary>A drawable or layout resource set as a background.</summary>
    internal sealed class ResourceDrawable : Drawable
    {
        public ResourceDrawable(int resId) { ResId = resId; }
        public int ResId { get; }
    }
}

namespace Android.Text
{
    public interface IEditable : Java.Lang.ICharSequence { }

    public interface ITextWatcher
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);
        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
    }

    public interface IInputFilter { }

    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max) { Max = max; }
        public int Max { get; }
    }

    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        ClassDatetime = 4,
        NumberVariationPassword = 16,
        TextVariationEmailAddress = 32,
        TextVariationPassword = 128,
        TextVariationVisiblePassword = 144,
        NumberFlagSigned = 4096,
        NumberFlagDecimal = 8192,
        TextFlagCapCharacters = 4096,
        TextFlagMultiLine = 131072,
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
        {
            Text = text; Start = start; BeforeCount = beforeCount; AfterCount = afterCount;
        }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }
}

namespace Android.Text.Format
{
    public static class DateFormat
    {
        /// <summary>
        /// Always true here, while Android follows the device's 24-hour setting.
        /// </summary>
        public static bool Is24HourFormat(Android.Content.Context context) => true;
    }
}

// Imported by the app, nothing used from them.
namespace Android.Text.Method { public sealed class PasswordTransformationMethod { } }
namespace Android.Media { public sealed class MediaPlayer { } }
namespace Android.Preferences { public sealed class PreferenceManager { } }
namespace Android.Locations { public sealed class LocationManager { } }
namespace Android.Icu.Text { public sealed class Transliterator { } }
namespace Android.Print { public sealed class PrintManager { } }
namespace EDMTDialog { public sealed class EDMTDialogAll { } }
namespace EDMTBinding { public sealed class EDMTKeyboard { } }
namespace GRENDER.LoadingButtonLib { public sealed class LoadingButton { } }
namespace Com.ViewPagerIndicator.Sample { public sealed class SampleTabsDefault { } }
