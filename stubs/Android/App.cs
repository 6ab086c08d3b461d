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

        /// <summary>
        /// An override that skips base.OnCreate goes unnoticed in this stub, while Android throws
        /// SuperNotCalledException.
        /// </summary>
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
    /// <summary>What both AlertDialog.Builders do: gather a dialog's parts, then make the dialog.</summary>
    public abstract class DialogBuilder<TBuilder, TDialog> : Java.Lang.Object
        where TBuilder : DialogBuilder<TBuilder, TDialog> where TDialog : Dialog
    {
        string title, message;
        View view;
        bool cancelable = true;
        int icon;
        readonly string[] buttonText = new string[3];
        readonly EventHandler<DialogClickEventArgs>[] buttonHandler = new EventHandler<DialogClickEventArgs>[3];

        protected DialogBuilder(Context context) { Context = context; }
        protected Context Context { get; }
        protected abstract TDialog NewDialog();

        TBuilder Set(Action set) { set(); return (TBuilder)this; }
        TBuilder Button(int which, string text, EventHandler<DialogClickEventArgs> handler) =>
            Set(() => { buttonText[which] = text ?? ""; buttonHandler[which] = handler; });

        public TBuilder SetTitle(string title) => Set(() => this.title = title);
        public TBuilder SetMessage(string message) => Set(() => this.message = message);
        public TBuilder SetView(View view) => Set(() => this.view = view);
        public TBuilder SetIcon(int iconId) => Set(() => icon = iconId);
        public TBuilder SetCancelable(bool cancelable) => Set(() => this.cancelable = cancelable);
        public TBuilder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(Dialog.Positive, text, handler);
        public TBuilder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(Dialog.Negative, text, handler);
        public TBuilder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(Dialog.Neutral, text, handler);

        public TDialog Create()
        {
            TDialog d = NewDialog();
            d.Title = title; d.Message = message; d.ContentView = view; d.Cancelable = cancelable; d.Icon = icon;
            for (int i = 0; i < 3; i++) { d.ButtonText[i] = buttonText[i]; d.ButtonHandler[i] = buttonHandler[i]; }
            return d;
        }

        public TDialog Show() { var d = Create(); d.Show(); return d; }
    }

    public class AlertDialog : Dialog
    {
        protected internal AlertDialog(Context context) : base(context) { }

        public void SetMessage(string message) => Message = message;
        public void SetIcon(int iconId) => Icon = iconId;

        public class Builder : DialogBuilder<Builder, AlertDialog>
        {
            public Builder(Context context) : base(context) { }
            protected override AlertDialog NewDialog() => new AlertDialog(Context);
        }
    }

    public enum ProgressDialogStyle { Spinner = 0, Horizontal = 1 }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
        public bool Indeterminate { get; set; }
        /// <summary>
        /// The style is ignored here; on Android, Horizontal gives a progress bar instead of a
        /// spinner.
        /// </summary>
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
            // The listener gets a new DatePicker that holds no date, unlike Android, which passes
            // the dialog's own picker.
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
