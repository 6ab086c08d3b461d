// Stand-in for an Android phone: loads the app, starts its launcher activity, runs typed commands on one UI
// thread and prints what the screen shows. Run(command) returns every line printed during the command.
//
// Output lines (stable; tests read them):
//   TITLE: <action-bar title>                       first line of `screen`
//   text <id>: <text>                               TextView (skipped when it has neither id nor text)
//   edit <id>: <text>                               EditText; empty with a hint: edit <id>: (hint: <hint>)
//   button <id>: <text>[ bg=#RRGGBB]                Button; bg when its background is a colour
//   checkbox <id>: [x] <text>   /  [ ] <text>       CheckBox
//   radio <id>: (o) <text>      /  ( ) <text>       RadioButton
//   spinner <id>: <selected item> [<item>, <item>, ...]
//   table <id>:                                     then each row:   | <cell> | <cell> |   (indented two)
//   view <id>                                       another view that responds to a tap
//   ... (disabled)                                  appended to a disabled view's line
//   <id> is the view's Resource.Id name, "-" when it has none. Newlines in texts print as spaces.
//   PROGRESS: <message>                             a progress dialog on screen
//   DIALOG: <title>                                 the dialog on top; then, indented two:
//     message: <message>                            its message
//     <lines of its view>                           as above
//     buttons: ok=<text> cancel=<text> neutral=<text>   those it has
//   DIALOG: date dd-MM-yyyy  /  DIALOG: time HH:mm  a date / time picker (buttons: ok=OK cancel=Cancel)
//   MENU: <title> | <title> ...                     `menu` alone: the drawer's visible items
//   TOAST: <text>                                   a toast, when shown
//   SHARE: [chooser="<title>"] action=<action> type=<type> <extra name>=<value> ...
//   ERROR: <exception type>: <message>              app code threw (the device goes on)
//   NOT FOUND: <target> | CANNOT: <why> | DISABLED: <target> | NO DIALOG | NO BUTTON: <ok|cancel|neutral>
//   NO MENU ITEM: <title> | UNKNOWN COMMAND: <line>
// Only what is shown is printed and found: visible views; a FrameLayout shows only its last visible child,
// a DrawerLayout only its first (the drawer stays closed). Commands look in the top dialog's view first.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace AndroidDevice
{
    /// <summary>
    /// App code runs only on one loop that this class drives: Capture runs the loop until idle
    /// before and after each command, so any work the app queues finishes inside the command that
    /// caused it, or shows up as a timeout error. A phone's UI thread, by contrast, keeps running
    /// on its own between user actions. Start must come first: Run calls it on first use, and a
    /// second Start throws. Only one Device may exist per process. The constructor blocks on a
    /// shared semaphore, and only Dispose releases it.
    /// </summary>
    public class Device : IDisposable
    {
        // The platform is process-wide (statics, as on a phone): one device at a time.
        static readonly SemaphoreSlim oneAtATime = new SemaphoreSlim(1, 1);
        readonly string dataFolder;
        readonly TextWriter output;
        readonly UiLoop loop = new UiLoop();
        StringBuilder lines;
        Type launcher;
        Activity activity;
        bool disposed;

        public Device(string dataFolder, TextWriter output = null)
        {
            if (!oneAtATime.Wait(TimeSpan.FromMinutes(10))) throw new TimeoutException("another Device was not disposed");
            this.dataFolder = Path.GetFullPath(dataFolder);
            this.output = output;
        }

        /// <summary>How long a command may keep the app busy before ERROR: ... TimeoutException.</summary>
        public TimeSpan IdleTimeout { get; set; } = TimeSpan.FromSeconds(60);
        /// <summary>Full text of exceptions that app code throws, when set.</summary>
        public TextWriter ErrorLog { get; set; }
        /// <summary>True after `quit`.</summary>
        public bool Quit { get; private set; }

        /// <summary>Loads AccountingContestManagementSystem, starts the activity marked MainLauncher; returns what it printed.</summary>
        public string Start()
        {
            if (launcher != null) throw new InvalidOperationException("already started");
            var app = Assembly.Load("AccountingContestManagementSystem");
            AppHost.Loop = loop;
            AppHost.Start(app, dataFolder);
            launcher = app.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                ?? throw new InvalidOperationException("no activity with [Activity(MainLauncher = true)] in " + app.GetName().Name);
            return Capture(Launch);
        }

        /// <summary>Runs one command and waits until the app is idle; returns everything printed meanwhile.</summary>
        public string Run(string command)
        {
            if (launcher == null) { string started = Start(); return started + Capture(() => Execute(command ?? "")); }
            return Capture(() => Execute(command ?? ""));
        }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            if (AppHost.Loop == loop) AppHost.Print = null;
            oneAtATime.Release();
        }

        string Capture(Action action)
        {
            var sb = lines = new StringBuilder();
            AppHost.Loop = loop;
            AppHost.Print = Print;
            Pump();
            try { action(); }
            catch (Exception e) { Report(e); }
            Pump();
            return sb.ToString();
        }

        void Print(string line)
        {
            lines?.AppendLine(line);
            output?.WriteLine(line);
        }

        void Launch()
        {
            var label = launcher.GetCustomAttribute<ActivityAttribute>()?.Label;
            Ui(() =>
            {
                activity = (Activity)Activator.CreateInstance(launcher);
                AppHost.CurrentActivity = activity;
                activity.PerformCreate(label == null ? null : AppResources.Text(label));
            });
            Pump();
            Ui(() => activity.PerformResume());
        }

        void Ui(Action action) => loop.Invoke(action, Report);

        void Pump()
        {
            if (!loop.RunUntilIdle(IdleTimeout, Report))
                Print($"ERROR: System.TimeoutException: the app was still busy after {IdleTimeout.TotalSeconds:0} s");
        }

        void Report(Exception e)
        {
            while ((e is TargetInvocationException || e is AggregateException) && e.InnerException != null) e = e.InnerException;
            Print($"ERROR: {e.GetType().FullName}: {OneLine(e.Message)}");
            ErrorLog?.WriteLine(e);
        }

        static string OneLine(string s) => (s ?? "").Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');

        // ---- commands ----

        void Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return;
            int sp = line.IndexOf(' ');
            string verb = (sp < 0 ? line : line.Substring(0, sp)).ToLowerInvariant();
            string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            string first = rest.Split(' ')[0];
            string afterFirst = rest.Length > first.Length ? rest.Substring(first.Length + 1) : "";
            switch (verb)
            {
                case "screen": foreach (var l in Screen()) Print(l.TrimEnd()); break;
                case "menu": Menu(rest); break;
                case "tap": Tap(rest); break;
                case "type": Type(first, afterFirst); break;
                case "pick": Pick(first, afterFirst.Trim()); break;
                case "check": Check(rest); break;
                case "key": Key(first, afterFirst.Trim()); break;
                case "ok": Button(Dialog.Positive, "ok"); break;
                case "cancel": Button(Dialog.Negative, "cancel"); break;
                case "neutral": Button(Dialog.Neutral, "neutral"); break;
                case "date": Date(rest); break;
                case "time": Time(rest); break;
                case "wait": Wait(rest); break;
                case "restart": Restart(); break;
                case "quit": case "exit": Quit = true; break;
                default: Print("UNKNOWN COMMAND: " + line); break;
            }
        }

        void Menu(string title)
        {
            var nav = All(activity.Content).OfType<NavigationView>().FirstOrDefault();
            var items = nav == null ? new List<IMenuItem>()
                : Enumerable.Range(0, nav.Menu.Size()).Select(nav.Menu.GetItem).Where(i => i.IsVisible).ToList();
            if (title.Length == 0) { Print("MENU: " + string.Join(" | ", items.Select(i => i.Title))); return; }
            var item = items.FirstOrDefault(i => i.Title == title)
                ?? items.FirstOrDefault(i => string.Equals(i.Title?.Trim(), title, StringComparison.OrdinalIgnoreCase));
            if (item == null) { Print("NO MENU ITEM: " + title); return; }
            // Unlike on a phone, where the drawer must be opened before an item can be tapped, the
            // item is chosen here by calling the navigation listener directly. The drawer is never
            // opened or closed. A disabled item is not refused, since the list above is filtered
            // on visibility only.
            Ui(() => nav.Listener?.OnNavigationItemSelected(item));
        }

        void Tap(string target)
        {
            var v = Find(target, _ => true);
            if (v == null)
            {
                var d = TopDialog();
                int b = d == null ? -1 : Array.FindIndex(d.ButtonText, t => t != null && string.Equals(t.Trim(), target, StringComparison.OrdinalIgnoreCase));
                if (b >= 0) { Ui(() => d.Press(b)); return; }
                Print("NOT FOUND: " + target);
                return;
            }
            View t = v;
            while (t != null && !(t.HasClickHandler || t is Button)) t = t.Parent as View;
            if (t == null) { Print($"CANNOT: {target} does not respond to a tap"); return; }
            if (!t.Enabled) { Print("DISABLED: " + target); return; }
            Ui(() => t.PerformClick());
        }

        void Type(string target, string text)
        {
            var v = Find(target, x => x is EditText);
            if (v == null) { Print(Find(target, _ => true) is View other ? $"CANNOT: {target} is a {Kind(other)}, not an edit" : "NOT FOUND: " + target); return; }
            var edit = (EditText)v;
            if (!edit.Enabled) { Print("DISABLED: " + target); return; }
            string allowed = Allowed(edit, text);
            if (allowed.Length < text.Length) Print($"CANNOT: {target} takes numbers only; dropped \"{new string(text.Where(c => !allowed.Contains(c)).ToArray())}\"");
            // As a user types: clear, then one key at a time.
            if (edit.Text.Length > 0) { Ui(() => edit.Text = ""); Pump(); }
            foreach (char c in allowed)
            {
                var max = edit.Filters.OfType<Android.Text.InputFilterLengthFilter>().Select(f => f.Max).DefaultIfEmpty(int.MaxValue).Min();
                if (edit.Text.Length >= max) break;
                // A real keyboard inserts at the cursor through the input method. Here each
                // character is appended by assigning the whole Text, so no key events are raised
                // and the cursor position plays no part.
                Ui(() => edit.Text = edit.Text + c);
                Pump();
            }
        }

        static string Allowed(EditText edit, string text)
        {
            var type = edit.InputType;
            int cls = (int)type & 15;
            if (cls == (int)Android.Text.InputTypes.ClassNumber)
            {
                bool signed = type.HasFlag(Android.Text.InputTypes.NumberFlagSigned), dec = type.HasFlag(Android.Text.InputTypes.NumberFlagDecimal);
                return new string(text.Where(c => char.IsDigit(c) || (signed && c == '-') || (dec && c == '.')).ToArray());
            }
            if (cls == (int)Android.Text.InputTypes.ClassPhone) return new string(text.Where(c => char.IsDigit(c) || "+*#-() ,;".Contains(c)).ToArray());
            return text;
        }

        void Pick(string target, string item)
        {
            var v = Find(target, x => x is Spinner) as Spinner;
            if (v == null) { Print("NOT FOUND: " + target); return; }
            if (!v.Enabled) { Print("DISABLED: " + target); return; }
            var items = Items(v);
            int i = items.IndexOf(item);
            if (i < 0) i = items.FindIndex(x => string.Equals(x.Trim(), item, StringComparison.OrdinalIgnoreCase));
            if (i < 0) { Print($"NOT FOUND: {item} in {target} [{string.Join(", ", items)}]"); return; }
            Ui(() => v.SetSelection(i));
        }

        void Check(string target)
        {
            var v = Find(target, x => x is CompoundButton);
            if (v == null) { Print("NOT FOUND: " + target); return; }
            if (!v.Enabled) { Print("DISABLED: " + target); return; }
            Ui(() => v.PerformClick());
        }

        void Key(string target, string key)
        {
            var v = Find(target, x => x is TextView) as TextView;
            if (v == null) { Print("NOT FOUND: " + target); return; }
            if (!Enum.TryParse(key, true, out ImeAction action)) { Print("CANNOT: unknown key " + key + " (done, next, go, search, send)"); return; }
            // The editor action goes straight to the view, with no check that it is enabled or
            // focused. On Android, a disabled field cannot receive it.
            Ui(() => v.OnEditorAction(action));
        }

        void Button(int which, string name)
        {
            var d = TopDialog();
            if (d == null) { Print("NO DIALOG"); return; }
            if (d.ButtonText[which] != null) Ui(() => d.Press(which));
            else if (which == Dialog.Negative && d.Cancelable) Ui(d.Cancel);
            else Print("NO BUTTON: " + name);
        }

        void Date(string text)
        {
            if (!(TopDialog() is DatePickerDialog d)) { Print("NO DIALOG"); return; }
            if (!DateTime.TryParseExact(text, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)) { Print("CANNOT: a date is dd-MM-yyyy"); return; }
            Ui(() => { d.Year = date.Year; d.Month = date.Month - 1; d.Day = date.Day; d.Press(Dialog.Positive); });
        }

        void Time(string text)
        {
            if (!(TopDialog() is TimePickerDialog d)) { Print("NO DIALOG"); return; }
            if (!DateTime.TryParseExact(text, "HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out var time)) { Print("CANNOT: a time is HH:mm"); return; }
            Ui(() => { d.Hour = time.Hour; d.Minute = time.Minute; d.Press(Dialog.Positive); });
        }

        void Wait(string seconds)
        {
            if (!double.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out double s) || s < 0) { Print("CANNOT: wait SECONDS"); return; }
            loop.RunFor(TimeSpan.FromSeconds(s), Report);
        }

        void Restart()
        {
            Ui(() =>
            {
                activity.PerformDestroy();
                foreach (var d in AppHost.Dialogs.ToList()) d.Dismiss();
            });
            Pump();
            Launch();
        }

        // ---- what is shown ----

        Dialog TopDialog() => AppHost.Dialogs.LastOrDefault(d => !(d is ProgressDialog));

        static bool Shown(View v) => v.Visibility == ViewStates.Visible;

        static IEnumerable<View> ShownChildren(ViewGroup g)
        {
            if (g is NavigationView || g is Android.Support.V7.Widget.Toolbar) return Enumerable.Empty<View>();
            if (g is DrawerLayout) return g.Children.Take(1).Where(Shown);
            if (g is FrameLayout) return g.Children.Where(Shown).TakeLast(1);
            return g.Children.Where(Shown);
        }

        /// <summary>Views on screen under v, in screen order.</summary>
        static IEnumerable<View> Visible(View v)
        {
            if (v == null || !Shown(v)) yield break;
            yield return v;
            if (v is ViewGroup g)
                foreach (var c in ShownChildren(g).ToList())
                    foreach (var x in Visible(c)) yield return x;
        }

        static IEnumerable<View> All(View v)
        {
            yield return v;
            if (v is ViewGroup g)
                foreach (var c in g.Children.ToList())
                    foreach (var x in All(c)) yield return x;
        }

        /// <summary>By id name, else by text (then hint); "#n" picks the n-th match. The top dialog first.</summary>
        View Find(string target, Func<View, bool> kind)
        {
            int n = 1;
            int hash = target.LastIndexOf('#');
            if (hash > 0 && int.TryParse(target.Substring(hash + 1), out int k) && k > 0) { n = k; target = target.Substring(0, hash); }
            target = target.Trim();
            var places = new List<List<View>>();
            var d = TopDialog();
            if (d?.Frame != null) places.Add(Visible(d.Frame).ToList());
            places.Add(Visible(activity.Content).ToList());
            var tests = new Func<View, bool>[]
            {
                v => IdOf(v) == target,
                v => v is TextView t && t.Text == target,
                v => v is TextView t && string.Equals(OneLine(t.Text).Trim(), target, StringComparison.OrdinalIgnoreCase),
                v => v is EditText e && e.Text.Length == 0 && string.Equals(e.Hint?.Trim(), target, StringComparison.OrdinalIgnoreCase),
            };
            foreach (var test in tests)
                foreach (var views in places)
                {
                    var matches = views.Where(v => test(v) && kind(v)).ToList();
                    if (matches.Count > 0) return matches.Count >= n ? matches[n - 1] : null;
                }
            return null;
        }

        static string IdOf(View v) => AppResources.IdName(v.Id);

        static List<string> Items(Spinner s) =>
            Enumerable.Range(0, s.Adapter?.Count ?? 0).Select(i => s.Adapter.GetItem(i)?.ToString() ?? "").ToList();

        static string Kind(View v) => v switch
        {
            EditText _ => "edit", RadioButton _ => "radio", CompoundButton _ => "checkbox", Button _ => "button",
            TextView _ => "text", Spinner _ => "spinner", TableLayout _ => "table", TableRow _ => "row", ViewGroup _ => "layout", _ => "view",
        };

        List<string> Screen()
        {
            var result = new List<string> { "TITLE: " + OneLine((activity as AppCompatActivity)?.SupportActionBar.Title ?? activity.Window.Title) };
            Render(activity.Content, result, "");
            foreach (var p in AppHost.Dialogs.OfType<ProgressDialog>()) result.Add("PROGRESS: " + OneLine(p.Message));
            var d = TopDialog();
            if (d != null)
            {
                if (d is DatePickerDialog dp) result.Add($"DIALOG: date {dp.Day:00}-{dp.Month + 1:00}-{dp.Year:0000}");
                else if (d is TimePickerDialog tp) result.Add($"DIALOG: time {tp.Hour:00}:{tp.Minute:00}");
                else result.Add("DIALOG: " + OneLine(d.Title));
                if (!string.IsNullOrEmpty(d.Message)) result.Add("  message: " + OneLine(d.Message));
                if (d.Frame != null) Render(d.Frame, result, "  ");
                var buttons = new[] { "ok", "cancel", "neutral" }.Select((name, i) => d.ButtonText[i] == null ? null : $"{name}={OneLine(d.ButtonText[i])}").Where(b => b != null).ToList();
                if (buttons.Count > 0) result.Add("  buttons: " + string.Join(" ", buttons));
            }
            return result;
        }

        static void Render(View v, List<string> result, string indent)
        {
            if (!Shown(v)) return;
            string id = IdOf(v) ?? "-";
            string off = v.Enabled ? "" : " (disabled)";
            switch (v)
            {
                case TableLayout t:
                    result.Add($"{indent}table {id}:{off}");
                    foreach (var row in ShownChildren(t))
                        if (row is TableRow r) result.Add(indent + "  " + Row(r));
                        else Render(row, result, indent + "  ");
                    return;
                case TableRow r:
                    result.Add(indent + Row(r));
                    return;
                case Spinner s:
                    result.Add($"{indent}spinner {id}: {OneLine(s.SelectedItem?.ToString())} [{string.Join(", ", Items(s).Select(OneLine))}]{off}");
                    return;
                case ViewGroup g:
                    foreach (var c in ShownChildren(g)) Render(c, result, indent);
                    return;
                case EditText e:
                    result.Add($"{indent}edit {id}: {(e.Text.Length == 0 && !string.IsNullOrEmpty(e.Hint) ? $"(hint: {OneLine(e.Hint)})" : OneLine(e.Text))}{off}");
                    return;
                case RadioButton rb:
                    result.Add($"{indent}radio {id}: {Label(rb)}{off}");
                    return;
                case CompoundButton cb:
                    result.Add($"{indent}checkbox {id}: {Label(cb)}{off}");
                    return;
                case Button b:
                    result.Add($"{indent}button {id}: {OneLine(b.Text)}{(b.Background is ColorDrawable cd ? " bg=" + cd.Color : "")}{off}");
                    return;
                case TextView tv:
                    if (id != "-" || tv.Text.Length > 0) result.Add($"{indent}text {id}: {OneLine(tv.Text)}{off}");
                    return;
                default:
                    if (v.HasClickHandler) result.Add($"{indent}view {id}{off}");
                    return;
            }
        }

        static string Label(View v) => v switch
        {
            RadioButton r => (r.Checked ? "(o) " : "( ) ") + OneLine(r.Text),
            CompoundButton c => (c.Checked ? "[x] " : "[ ] ") + OneLine(c.Text),
            TextView t => OneLine(t.Text),
            ViewGroup g => string.Join(" ", ShownChildren(g).Select(Label).Where(s => s.Length > 0)),
            _ => "",
        };

        static string Row(TableRow r) =>
            "| " + string.Join(" | ", r.Children.Where(c => c.Visibility != ViewStates.Gone).Select(c => Shown(c) ? Label(c).Trim() : "")) + " |";
    }
}
