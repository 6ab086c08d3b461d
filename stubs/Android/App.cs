// Stand-in for Android.App: the activity (content view, FindViewById, RunOnUiThread on the device's UI
// thread) and the dialogs, which the device lists, reads and answers (buttons, date, time).
using System;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
    }

    public static class Application
    {
        public static Android.Content.Context Context => AppHost.AppContext;
    }

    public class Activity : Context
    {
        internal readonly FrameLayout Content;
        internal bool Resumed;
        readonly UiLoop loop = AppHost.Loop;

        public Activity()
        {
            Content = new FrameLayout(this) { WindowRoot = true };
            Window = new Window();
        }

        public Window Window { get; }
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }

        public void SetContentView(int layoutResID)
        {
            Content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, Content, true);
        }

        public void SetContentView(View view)
        {
            Content.RemoveAllViews();
            Content.AddView(view);
        }

        /// <summary>Depth first over the activity's views, fragments' views included.</summary>
        public View FindViewById(int id) => Content.FindViewTraversal(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        /// <summary>On the UI thread it runs now, elsewhere it is posted to it.</summary>
        public void RunOnUiThread(Action action)
        {
            if (loop.IsUiThread) action();
            else loop.Post(_ => action(), null);
        }

        internal virtual void PerformCreate(string label)
        {
            Window.Title = label;
            OnCreate(null);
        }

        internal void PerformResume()
        {
            Resumed = true;
            OnResume();
            OnPostResume();
            Content.Attached = true;
            Content.DispatchAttached();
        }

        internal virtual void OnPostResume() { }

        internal void PerformDestroy()
        {
            Resumed = false;
            Content.Attached = false;
        }
    }

    public class Dialog : Java.Lang.Object
    {
        internal const int Positive = 0, Negative = 1, Neutral = 2;
        internal string Title, Message;
        internal View ContentView;
        internal bool Cancelable = true;
        internal int Icon;
        internal readonly string[] ButtonText = new string[3];
        internal readonly EventHandler<DialogClickEventArgs>[] ButtonHandler = new EventHandler<DialogClickEventArgs>[3];
        internal FrameLayout Frame;

        public Dialog(Context context) { Context = context; }

        public Context Context { get; }
        public bool IsShowing { get; private set; }

        public void SetTitle(string title) => Title = title;
        public void SetCancelable(bool flag) => Cancelable = flag;

        /// <summary>Puts it on top of the screen (again after Hide).</summary>
        public void Show()
        {
            IsShowing = true;
            if (AppHost.Dialogs.Contains(this)) return;
            if (ContentView != null)
            {
                Frame ??= new FrameLayout(Context) { WindowRoot = true };
                if (ContentView.Parent != Frame) Frame.AddView(ContentView);   // throws when another parent has it
            }
            AppHost.Dialogs.Add(this);
            if (Frame != null) { Frame.Attached = true; Frame.DispatchAttached(); }
        }

        public void Hide()
        {
            AppHost.Dialogs.Remove(this);
            if (Frame != null) Frame.Attached = false;
        }

        public void Dismiss()
        {
            IsShowing = false;
            Hide();
        }

        public void Cancel() => Dismiss();

        /// <summary>A button pressed: its handler runs, then the dialog goes.</summary>
        internal virtual void Press(int button)
        {
            ButtonHandler[button]?.Invoke(this, new DialogClickEventArgs(-1 - button));
            Dismiss();
        }
    }

    /// <summary>What a builder has been told, for the dialog it creates.</summary>
    internal sealed class DialogSpec
    {
        public string Title, Message;
        public View View;
        public bool Cancelable = true;
        public int Icon;
        public readonly string[] ButtonText = new string[3];
        public readonly EventHandler<DialogClickEventArgs>[] ButtonHandler = new EventHandler<DialogClickEventArgs>[3];

        public void Button(int which, string text, EventHandler<DialogClickEventArgs> handler)
        {
            ButtonText[which] = text ?? "";
            ButtonHandler[which] = handler;
        }

        public T ApplyTo<T>(T d) where T : Dialog
        {
            d.Title = Title; d.Message = Message; d.ContentView = View; d.Cancelable = Cancelable; d.Icon = Icon;
            for (int i = 0; i < 3; i++) { d.ButtonText[i] = ButtonText[i]; d.ButtonHandler[i] = ButtonHandler[i]; }
            return d;
        }
    }

    public class AlertDialog : Dialog
    {
        protected internal AlertDialog(Context context) : base(context) { }

        public void SetMessage(string message) => Message = message;
        public void SetIcon(int iconId) => Icon = iconId;

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly DialogSpec spec = new DialogSpec();
            public Builder(Context context) { this.context = context; }
            public Builder SetTitle(string title) { spec.Title = title; return this; }
            public Builder SetMessage(string message) { spec.Message = message; return this; }
            public Builder SetView(View view) { spec.View = view; return this; }
            public Builder SetIcon(int iconId) { spec.Icon = iconId; return this; }
            public Builder SetCancelable(bool cancelable) { spec.Cancelable = cancelable; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { spec.Button(Positive, text, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { spec.Button(Negative, text, handler); return this; }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { spec.Button(Neutral, text, handler); return this; }
            public AlertDialog Create() => spec.ApplyTo(new AlertDialog(context));
            public AlertDialog Show() { var d = Create(); d.Show(); return d; }
        }
    }

    public enum ProgressDialogStyle { Spinner = 0, Horizontal = 1 }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
        public bool Indeterminate { get; set; }
        public void SetProgressStyle(ProgressDialogStyle style) { }
    }

    public class DatePickerDialog : AlertDialog
    {
        readonly IOnDateSetListener listener;
        internal int Year, Month, Day;   // Month 0-based

        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            this.listener = listener;
            Year = year; Month = monthOfYear; Day = dayOfMonth;
            ButtonText[Positive] = "OK";
            ButtonText[Negative] = "Cancel";
        }

        /// <summary>OK hands the date to the listener (month 0-based), then the dialog goes.</summary>
        internal override void Press(int button)
        {
            if (button == Positive) listener?.OnDateSet(new DatePicker(Context), Year, Month, Day);
            Dismiss();
        }

        public interface IOnDateSetListener
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }
    }

    public class TimePickerDialog : AlertDialog
    {
        readonly IOnTimeSetListener listener;
        internal int Hour, Minute;
        internal readonly bool Is24Hour;

        public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            this.listener = listener;
            Hour = hourOfDay; Minute = minute; Is24Hour = is24HourView;
            ButtonText[Positive] = "OK";
            ButtonText[Negative] = "Cancel";
        }

        internal override void Press(int button)
        {
            if (button == Positive) listener?.OnTimeSet(new TimePicker(Context), Hour, Minute);
            Dismiss();
        }

        public interface IOnTimeSetListener
        {
            void OnTimeSet(TimePicker view, int hourOfDay, int minute);
        }
    }
}
