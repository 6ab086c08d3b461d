// Stand-in for Android.Widget and Toasty: text views that raise TextChanged/ITextWatcher on every Text set,
// compound buttons, spinners that raise ItemSelected as Android does (after a selection change, once the
// spinner is on screen; setting an adapter selects item 0 and raises it again), layouts, tables, toasts.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Host;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";
        readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
        EventHandler<TextChangedEventArgs> textChanged;
        EventHandler<AfterTextChangedEventArgs> afterTextChanged;
        bool eventWatcherAdded;

        public TextView(Context context) : base(context) { }

        /// <summary>Every set runs the text watchers (BeforeTextChanged, OnTextChanged/TextChanged, AfterTextChanged).</summary>
        public string Text
        {
            get => text;
            set => SetText(value);
        }
        public string Hint { get; set; }
        public float TextSize { get; set; } = 14;
        public GravityFlags Gravity { get; set; }
        public InputTypes InputType { get; set; }
        public ImeAction ImeOptions { get; set; }
        public PaintFlags PaintFlags { get; set; }
        internal IInputFilter[] Filters = Array.Empty<IInputFilter>();
        internal Color? TextColor;

        public event EventHandler<TextChangedEventArgs> TextChanged
        {
            add { AddEventWatcher(); textChanged += value; }
            remove { textChanged -= value; }
        }
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged
        {
            add { AddEventWatcher(); afterTextChanged += value; }
            remove { afterTextChanged -= value; }
        }
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public void AddTextChangedListener(ITextWatcher watcher) => watchers.Add(watcher);
        public void SetFilters(IInputFilter[] filters) => Filters = filters ?? Array.Empty<IInputFilter>();
        /// <summary>
        /// SetHeight, SetWidth and SetTypeface change nothing here; on Android they set the view's
        /// height, width and font.
        /// </summary>
        public void SetHeight(int pixels) { }
        public void SetWidth(int pixels) { }
        public void SetTextColor(Color color) => TextColor = color;
        public void SetTypeface(Typeface tf, TypefaceStyle style) { }

        // The TextChanged/AfterTextChanged events hang on one watcher, added when the first handler is.
        void AddEventWatcher()
        {
            if (eventWatcherAdded) return;
            eventWatcherAdded = true;
            watchers.Add(new EventWatcher(this));
        }

        void SetText(string value)
        {
            value ??= "";
            // Only length filters act on the new text; other IInputFilter entries are kept but
            // ignored, while Android's setText runs every filter.
            foreach (var f in Filters.OfType<InputFilterLengthFilter>())
                if (value.Length > f.Max) value = value.Substring(0, f.Max);
            string old = text;
            var list = watchers.ToList();
            foreach (var w in list) w.BeforeTextChanged(new Java.Lang.CharSequence(old), 0, old.Length, value.Length);
            text = value;
            foreach (var w in list) w.OnTextChanged(new Java.Lang.CharSequence(value), 0, old.Length, value.Length);
            foreach (var w in list) w.AfterTextChanged(new Java.Lang.CharSequence(value));
        }

        internal void SetTextQuietly(string value) => text = value ?? "";

        /// <summary>The keyboard's action key; true when a handler handled it.</summary>
        internal bool OnEditorAction(ImeAction action)
        {
            // With no handler nothing happens; Android's default handling of an EditText would
            // still move focus for Next and close the keyboard for Done.
            var handler = EditorAction;
            if (handler == null) return false;
            var e = new EditorActionEventArgs(false, action);
            handler(this, e);
            return e.Handled;
        }

        sealed class EventWatcher : Java.Lang.Object, ITextWatcher
        {
            readonly TextView view;
            public EventWatcher(TextView view) { this.view = view; }
            public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after) { }
            public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count) =>
                view.textChanged?.Invoke(view, new TextChangedEventArgs(s.ToString(), start, before, count));
            public void AfterTextChanged(IEditable s) =>
                view.afterTextChanged?.Invoke(view, new AfterTextChangedEventArgs(s));
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId) { Handled = handled; ActionId = actionId; }
            public ImeAction ActionId { get; }
            public bool Handled { get; set; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class CompoundButton : Button
    {
        bool isChecked;

        public CompoundButton(Context context) : base(context) { }

        /// <summary>CheckedChange runs when the state changes.</summary>
        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                if (value && this is RadioButton && Parent is RadioGroup group) group.UncheckOthers((RadioButton)this);
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public virtual void Toggle() => Checked = !Checked;

        /// <summary>A tap toggles, then runs the click handlers.</summary>
        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        internal void SetCheckedQuietly(bool value) => isChecked = value;

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        /// <summary>A tap checks it; it does not uncheck.</summary>
        public override void Toggle() { if (!Checked) Checked = true; }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public float WeightSum { get; set; }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public float Weight { get; set; }
        }
    }

    /// <summary>Checking one of its radio buttons unchecks the others.</summary>
    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }

        internal void UncheckOthers(RadioButton keep)
        {
            foreach (var r in Children.OfType<RadioButton>()) if (r != keep) r.Checked = false;
        }

        internal void Settle()
        {
            var last = Children.OfType<RadioButton>().LastOrDefault(r => r.Checked);
            foreach (var r in Children.OfType<RadioButton>()) if (r != last) r.SetCheckedQuietly(false);
        }
    }

    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context) { }
    }

    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context) { }

        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float initWeight) : base(width, height, initWeight) { }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    /// <summary>On screen only its last visible child shows (the one on top).</summary>
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
    }

    public class DatePicker : FrameLayout
    {
        internal DatePicker(Context context) : base(context) { }
    }

    public class TimePicker : FrameLayout
    {
        internal TimePicker(Context context) : base(context) { }
    }

    public interface ISpinnerAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
    }

    public class ArrayAdapter : Java.Lang.Object, ISpinnerAdapter
    {
        internal readonly List<object> Items;

        internal ArrayAdapter(IEnumerable<object> items) { Items = items.ToList(); }

        public int Count => Items.Count;
        public Java.Lang.Object GetItem(int position) => Java.Lang.Object.Wrap(Items[position]);
        public void SetDropDownViewResource(int resource) { }

        /// <summary>The items of &lt;string-array name="..."&gt; in Resources/values.</summary>
        public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId)
        {
            string name = AppResources.Name("Array", textArrayResId)
                ?? throw new InvalidOperationException($"Resource ID #0x{textArrayResId:x} is not an array");
            return new ArrayAdapter(AppResources.GetArray(name));
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : base(objects.Cast<object>()) { }
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(objects.Cast<object>()) { }
    }

    public abstract class AdapterView : ViewGroup
    {
        int selected = -1;
        int reported = -1;
        bool checkPosted, waitingForScreen;

        protected AdapterView(Context context) : base(context) { }

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public int SelectedItemPosition => selected;
        public Java.Lang.Object SelectedItem => selected >= 0 && selected < ItemCount ? GetItemAt(selected) : null;

        public void SetSelection(int position)
        {
            if (position < 0 || position >= ItemCount) return;
            selected = position;
            ScheduleCheck();
        }

        internal abstract int ItemCount { get; }
        internal abstract Java.Lang.Object GetItemAt(int position);

        internal void ResetSelection()
        {
            reported = -1;
            selected = ItemCount > 0 ? 0 : -1;
            ScheduleCheck();
        }

        // Android reports a selection in its next layout pass, when it differs from the last one reported.
        void ScheduleCheck()
        {
            if (checkPosted) return;
            checkPosted = true;
            AppHost.Post(CheckSelection);
        }

        void CheckSelection()
        {
            checkPosted = false;
            if (!IsAttached) { waitingForScreen = true; return; }
            if (selected == reported) return;
            reported = selected;
            // The View argument is always null, where Android passes the selected item's view; a
            // selection of -1 raises nothing here, where Android raises NothingSelected.
            if (selected >= 0) ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, selected, selected));
        }

        internal override void DispatchAttached()
        {
            base.DispatchAttached();
            if (waitingForScreen) { waitingForScreen = false; ScheduleCheck(); }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent; View = view; Position = position; Id = id;
            }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public class Spinner : AdapterView
    {
        ISpinnerAdapter adapter;

        public Spinner(Context context) : base(context) { }

        /// <summary>Setting it selects item 0, which is reported again.</summary>
        public ISpinnerAdapter Adapter
        {
            get => adapter;
            set { adapter = value; ResetSelection(); }
        }

        internal override int ItemCount => adapter?.Count ?? 0;
        internal override Java.Lang.Object GetItemAt(int position) => adapter.GetItem(position);
    }

    public enum ToastLength { Short = 0, Long = 1 }

    /// <summary>Shown toasts are printed by the device as TOAST: lines.</summary>
    public class Toast : Java.Lang.Object
    {
        readonly string text;
        Toast(string text) { this.text = text; }
        public ToastLength Duration { get; set; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text) { Duration = duration };

        public Toast Show()
        {
            AppHost.Report("TOAST: " + (text ?? "").Replace("\r\n", " ").Replace('\n', ' '));
            return this;
        }
    }
}

namespace ES.DMoral.ToastyLib
{
    using Android.Widget;

    /// <summary>Stand-in for the Toasty library: styled toasts, shown as plain ones.</summary>
    public static class Toasty
    {
        public static Toast Error(Context context, string message) => Make(context, message, 0);
        public static Toast Error(Context context, string message, int duration) => Make(context, message, duration);
        public static Toast Error(Context context, string message, ToastLength duration) => Make(context, message, (int)duration);
        public static Toast Success(Context context, string message) => Make(context, message, 0);
        public static Toast Success(Context context, string message, int duration) => Make(context, message, duration);
        public static Toast Success(Context context, string message, ToastLength duration) => Make(context, message, (int)duration);
        public static Toast Info(Context context, string message, int duration) => Make(context, message, duration);
        public static Toast Warning(Context context, string message, int duration) => Make(context, message, duration);
        public static Toast Normal(Context context, string message, int duration) => Make(context, message, duration);

        static Toast Make(Context context, string message, int duration) =>
            Toast.MakeText(context, message, duration == 1 ? ToastLength.Long : ToastLength.Short);
    }
}
