// Stand-in for the Android runtime's host side (not API the app calls): what the platform keeps for the
// device — the app assembly and its resources (Resources/ and Properties/AndroidManifest.xml next to it),
// the data folder, the one UI thread, the open dialogs and the lines the device prints (toasts, shares).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;

namespace Android.Host
{
    internal static class AppHost
    {
        public static Assembly AppAssembly;
        public static string DataDir = Path.GetFullPath("device-data");
        /// <summary>The UI thread of the device that runs now.</summary>
        public static UiLoop Loop = new UiLoop();
        public static Android.App.Activity CurrentActivity;
        /// <summary>Dialogs on screen, bottom to top.</summary>
        public static readonly List<Android.App.Dialog> Dialogs = new List<Android.App.Dialog>();
        public static readonly Android.Content.Context AppContext = new ApplicationContext();
        static readonly object printLock = new object();
        /// <summary>Where toasts, shares and errors go: set by the device.</summary>
        public static Action<string> Print;

        public static string AppDir => AppAssembly == null ? AppContext_BaseDir : Path.GetDirectoryName(AppAssembly.Location);
        static string AppContext_BaseDir => System.AppContext.BaseDirectory;

        public static void Report(string line)
        {
            lock (printLock) Print?.Invoke(line);
        }

        public static void Post(Action action) => Loop.Post(_ => action(), null);

        /// <summary>A folder under the data folder, created if missing.</summary>
        public static string DataPath(params string[] parts)
        {
            string path = Path.Combine(new[] { DataDir }.Concat(parts.Where(p => !string.IsNullOrEmpty(p))).ToArray());
            Directory.CreateDirectory(path);
            return path;
        }

        public static void Start(Assembly app, string dataDir)
        {
            AppAssembly = app;
            DataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(DataDir);
            AppResources.Load(app);
            Dialogs.Clear();
        }

        sealed class ApplicationContext : Android.Content.Context { }
    }

    /// <summary>The UI thread: a queue that the device pumps; counts async void operations.</summary>
    internal sealed class UiLoop : SynchronizationContext
    {
        readonly object gate = new object();
        readonly Queue<(SendOrPostCallback, object)> queue = new Queue<(SendOrPostCallback, object)>();
        int operations;
        volatile int uiThread = -1;

        public bool IsUiThread => Environment.CurrentManagedThreadId == uiThread;
        public int Outstanding => Volatile.Read(ref operations);

        /// <summary>
        /// Post puts the callback in a queue that runs only when RunUntilIdle or RunFor pumps it,
        /// unlike the base SynchronizationContext, which hands it to the thread pool.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state)
        {
            lock (gate) { queue.Enqueue((d, state)); Monitor.PulseAll(gate); }
        }

        /// <summary>
        /// Off the UI thread, Send queues the call, blocks until the pump runs it, rethrows what
        /// the call threw, and throws TimeoutException after 30 seconds. The base
        /// SynchronizationContext runs the call at once on the calling thread.
        /// </summary>
        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsUiThread) { d(state); return; }
            using var done = new ManualResetEventSlim();
            Exception error = null;
            Post(_ => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } }, null);
            if (!done.Wait(TimeSpan.FromSeconds(30))) throw new TimeoutException("the UI thread did not run the call");
            if (error != null) throw error;
        }

        /// <summary>
        /// The base SynchronizationContext does nothing here. This loop counts async void
        /// operations that are still running, so that RunUntilIdle waits for them.
        /// </summary>
        public override void OperationStarted() => Interlocked.Increment(ref operations);

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref operations);
            lock (gate) Monitor.PulseAll(gate);
        }

        /// <summary>
        /// Returns the same instance, unlike the base SynchronizationContext, which returns a new
        /// one, so every copy shares one queue and one operation count.
        /// </summary>
        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Runs an action as the UI thread, reporting what it throws.</summary>
        public void Invoke(Action action, Action<Exception> onError)
        {
            var old = Current;
            int oldThread = uiThread;
            SetSynchronizationContext(this);
            uiThread = Environment.CurrentManagedThreadId;
            try { action(); }
            catch (Exception e) { onError(e); }
            finally { uiThread = oldThread; SetSynchronizationContext(old); }
        }

        bool RunOne(Action<Exception> onError)
        {
            (SendOrPostCallback d, object s) item;
            lock (gate)
            {
                if (queue.Count == 0) return false;
                item = queue.Dequeue();
            }
            Invoke(() => item.d(item.s), onError);
            return true;
        }

        /// <summary>Runs posted work until none is queued and no async void operation is outstanding.
        /// False when the deadline came first.</summary>
        public bool RunUntilIdle(TimeSpan timeout, Action<Exception> onError)
        {
            var end = DateTime.UtcNow + timeout;
            while (true)
            {
                while (RunOne(onError)) { if (DateTime.UtcNow > end) return false; }
                lock (gate)
                {
                    if (queue.Count > 0) continue;
                    if (Outstanding <= 0)
                    {
                        // A short grace for continuations that are on their way.
                        Monitor.Wait(gate, 5);
                        if (queue.Count == 0 && Outstanding <= 0) return true;
                        continue;
                    }
                    var left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero) return false;
                    Monitor.Wait(gate, left < TimeSpan.FromMilliseconds(200) ? left : TimeSpan.FromMilliseconds(200));
                }
            }
        }

        /// <summary>Runs posted work as it comes for the given time.</summary>
        public void RunFor(TimeSpan duration, Action<Exception> onError)
        {
            var end = DateTime.UtcNow + duration;
            while (true)
            {
                while (RunOne(onError)) { }
                var left = end - DateTime.UtcNow;
                if (left <= TimeSpan.Zero) return;
                lock (gate)
                {
                    if (queue.Count == 0) Monitor.Wait(gate, left < TimeSpan.FromMilliseconds(100) ? left : TimeSpan.FromMilliseconds(100));
                }
            }
        }
    }

    /// <summary>The app's resources: the generated Resource class read by reflection, and the XML files.</summary>
    internal static class AppResources
    {
        static readonly Dictionary<string, Dictionary<string, int>> byName = new Dictionary<string, Dictionary<string, int>>();
        static readonly Dictionary<string, Dictionary<int, string>> byValue = new Dictionary<string, Dictionary<int, string>>();
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        static readonly Dictionary<string, string> colors = new Dictionary<string, string>();
        static readonly Dictionary<string, List<string>> arrays = new Dictionary<string, List<string>>();
        static int nextId = -1000;
        public static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        public static readonly XNamespace AppNs = "http://schemas.android.com/apk/res-auto";

        public static string Dir => Path.Combine(AppHost.AppDir, "Resources");

        public static void Load(Assembly app)
        {
            byName.Clear(); byValue.Clear(); strings.Clear(); colors.Clear(); arrays.Clear();
            Type resource = app?.GetType("AccountingContestManagementSystem.Resource")
                ?? app?.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);
            if (resource != null)
            {
                foreach (var kind in resource.GetNestedTypes())
                {
                    var names = Kind(kind.Name);
                    var values = byValue[kind.Name];
                    foreach (var f in kind.GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        if (f.FieldType != typeof(int)) continue;
                        int v = (int)f.GetValue(null);
                        names[f.Name] = v;
                        if (!values.ContainsKey(v)) values[v] = f.Name;
                    }
                }
            }
            string valuesDir = Path.Combine(Dir, "values");
            if (!Directory.Exists(valuesDir)) return;
            foreach (var file in Directory.GetFiles(valuesDir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
            {
                foreach (var e in XDocument.Load(file).Root.Elements())
                {
                    string name = (string)e.Attribute("name");
                    if (name == null) continue;
                    switch (e.Name.LocalName)
                    {
                        case "string": strings[name] = Unescape(e.Value); break;
                        case "color": colors[name] = e.Value.Trim(); break;
                        case "string-array":
                        case "array":
                            arrays[name] = e.Elements("item").Select(i => i.Value).ToList(); break;
                    }
                }
            }
        }

        static Dictionary<string, int> Kind(string kind)
        {
            if (!byName.TryGetValue(kind, out var d))
            {
                byName[kind] = d = new Dictionary<string, int>();
                byValue[kind] = new Dictionary<int, string>();
            }
            return d;
        }

        public static string Name(string kind, int value) =>
            byValue.TryGetValue(kind, out var d) && d.TryGetValue(value, out var n) ? n : null;

        public static int? Value(string kind, string name) =>
            byName.TryGetValue(kind, out var d) && d.TryGetValue(name, out var v) ? v : (int?)null;

        /// <summary>The int of an id name; names that Resource.Id does not list get one of their own.</summary>
        public static int Id(string name)
        {
            var v = Value("Id", name);
            if (v.HasValue) return v.Value;
            int id = nextId--;
            Kind("Id")[name] = id;
            byValue["Id"][id] = name;
            return id;
        }

        public static string IdName(int id) => id == 0 || id == -1 ? null : Name("Id", id);

        public static string LayoutFile(int layoutId)
        {
            string name = Name("Layout", layoutId)
                ?? throw new InvalidOperationException($"Resource ID #0x{layoutId:x} is not a layout of the app");
            return Path.Combine(Dir, "layout", name + ".xml");
        }

        public static string GetString(string name) =>
            strings.TryGetValue(name, out var s) ? s : throw new InvalidOperationException($"no string resource '{name}' in Resources/values");

        public static List<string> GetArray(string name) =>
            arrays.TryGetValue(name, out var a) ? a.Select(Text).ToList() : throw new InvalidOperationException($"no string-array '{name}' in Resources/values");

        public static Android.Graphics.Color? GetColor(string name) =>
            colors.TryGetValue(name, out var c) ? ColorValue(c) : null;

        /// <summary>An attribute's text: @string/x resolved, escapes undone.</summary>
        public static string Text(string value)
        {
            if (value == null) return null;
            if (value == "@null") return "";
            if (value.StartsWith("@string/")) return GetString(value.Substring(8));
            // A framework string gives its bare resource name in this stub, unlike Android, which
            // resolves it to the framework's text.
            if (value.StartsWith("@android:string/")) return value.Substring(16);
            return Unescape(value);
        }

        public static Android.Graphics.Color? ColorValue(string value)
        {
            if (string.IsNullOrEmpty(value)) return null;
            if (value.StartsWith("@color/")) return GetColor(value.Substring(7));
            if (value.StartsWith("@android:color/"))
            {
                try { return Android.Graphics.Color.ParseColor(value.Substring(15)); } catch { return null; }
            }
            if (!value.StartsWith("#")) return null;
            string hex = value.Substring(1);
            if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(hex.Select(c => new string(c, 2)));
            if (hex.Length == 6) hex = "FF" + hex;
            return uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint argb)
                ? new Android.Graphics.Color(unchecked((int)argb)) : (Android.Graphics.Color?)null;
        }

        static string Unescape(string s)
        {
            if (s.IndexOf('\\') < 0) return s;
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        /// <summary>True when Properties/AndroidManifest.xml declares the permission.</summary>
        public static bool ManifestDeclares(string permission)
        {
            foreach (var path in new[] { Path.Combine(AppHost.AppDir, "Properties", "AndroidManifest.xml"), Path.Combine(AppHost.AppDir, "AndroidManifest.xml") })
            {
                if (!File.Exists(path)) continue;
                return XDocument.Load(path).Descendants("uses-permission")
                    .Any(e => (string)e.Attribute(AndroidNs + "name") == permission);
            }
            return false;
        }
    }
}
