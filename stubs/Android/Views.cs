// Stand-in for Android.Views: views that keep their state and children and raise Click; the inflater that
// reads the app's Resources/layout/<Name>.xml (and menu/<name>.xml) into stand-in views; menus; the window.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Widget;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0, CenterHorizontal = 1, Left = 3, Right = 5, CenterVertical = 16, Center = 17,
        Top = 48, Bottom = 80, Start = 8388611, End = 8388613,
    }

    public interface IViewParent { }

    public class View : Java.Lang.Object
    {
        EventHandler click;
        internal bool WindowRoot;      // the activity's content or a dialog's frame
        internal bool Attached;        // that root is on screen

        public View(Context context) { Context = context; }

        public Context Context { get; }
        public int Id { get; set; } = -1;
        public IViewParent Parent { get; internal set; }
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
        public Drawable Background { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        internal int MinimumHeight;

        public event EventHandler Click
        {
            add { click += value; }
            remove { click -= value; }
        }
        internal bool HasClickHandler => click != null;

        public void SetBackgroundColor(Android.Graphics.Color color) => Background = new ColorDrawable(color);

        /// <summary>A colour resource gives a ColorDrawable, as on Android.</summary>
        public void SetBackgroundResource(int resid)
        {
            string color = AppResources.Name("Color", resid);
            var c = color == null ? null : AppResources.GetColor(color);
            Background = c.HasValue ? new ColorDrawable(c.Value) : (Drawable)new ResourceDrawable(resid);
        }

        public void SetMinimumHeight(int minHeight) => MinimumHeight = minHeight;

        /// <summary>
        /// Only visibility decides, and no focus is recorded; Android also returns false for a view
        /// that is not focusable, as a plain View is by default.
        /// </summary>
        public bool RequestFocus() => Visibility == ViewStates.Visible;

        /// <summary>Runs the click handlers; true when there were any.</summary>
        public virtual bool PerformClick()
        {
            var handlers = click;
            handlers?.Invoke(this, EventArgs.Empty);
            return handlers != null;
        }

        public T FindViewById<T>(int id) where T : View => (T)FindViewTraversal(id);

        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        /// <summary>On screen: its window root is attached (visibility aside).</summary>
        internal bool IsAttached
        {
            get
            {
                View v = this;
                while (v.Parent is View p) v = p;
                return v.WindowRoot && v.Attached;
            }
        }

        internal virtual void DispatchAttached() { }
    }

    public class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        internal IReadOnlyList<View> Children => children;
        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public void AddView(View child) => AddView(child, -1);

        public void AddView(View child, int index)
        {
            if (child == null) throw new Java.Lang.IllegalArgumentException("Cannot add a null child view to a ViewGroup");
            if (child.Parent != null)
                throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            // An index past the child count appends here, where Android throws
            // IndexOutOfBoundsException; a negative index appends on both.
            if (index < 0 || index > children.Count) children.Add(child); else children.Insert(index, child);
            child.Parent = this;
            if (IsAttached) child.DispatchAttached();
        }

        public void RemoveView(View view)
        {
            if (view != null && children.Remove(view)) view.Parent = null;
        }

        public void RemoveAllViews()
        {
            foreach (var c in children) c.Parent = null;
            children.Clear();
        }

        internal override View FindViewTraversal(int id)
        {
            if (Id == id) return this;
            foreach (var c in children.ToList())
            {
                var v = c.FindViewTraversal(id);
                if (v != null) return v;
            }
            return null;
        }

        internal override void DispatchAttached()
        {
            foreach (var c in children.ToList()) c.DispatchAttached();
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int FillParent = -1;
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
        }
    }

    public class Window : Java.Lang.Object
    {
        internal Window() { }
        internal string Title;
        public void SetTitle(string title) => Title = title;
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
        string Title { get; }
        bool IsVisible { get; }
        IMenuItem SetVisible(bool visible);
    }

    public interface IMenu
    {
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
        int Size();
    }

    /// <summary>A menu read from Resources/menu/&lt;name&gt;.xml; items inside a group are top-level items.</summary>
    internal sealed class Menu : Java.Lang.Object, IMenu
    {
        internal readonly List<Item> Items = new List<Item>();

        public IMenuItem GetItem(int index) =>
            index >= 0 && index < Items.Count ? Items[index] : throw new ArgumentOutOfRangeException(nameof(index), $"menu has {Items.Count} items");
        public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);
        public int Size() => Items.Count;

        internal static Menu Load(string name)
        {
            var menu = new Menu();
            string path = Path.Combine(AppResources.Dir, "menu", name + ".xml");
            if (!File.Exists(path)) throw new InvalidOperationException($"menu {name}.xml not found in Resources/menu");
            void Read(XElement parent, bool groupVisible)
            {
                foreach (var e in parent.Elements())
                {
                    if (e.Name.LocalName == "group") Read(e, groupVisible && Attr(e, "visible") != "false");
                    else if (e.Name.LocalName == "item")
                    {
                        string id = Attr(e, "id");
                        menu.Items.Add(new Item
                        {
                            ItemId = id == null ? 0 : AppResources.Id(IdNameOf(id)),
                            Title = AppResources.Text(Attr(e, "title")) ?? "",
                            IsVisible = groupVisible && Attr(e, "visible") != "false",
                        });
                    }
                }
            }
            Read(XDocument.Load(path).Root, true);
            return menu;
        }

        static string Attr(XElement e, string name) => (string)e.Attribute(AppResources.AndroidNs + name);
        internal static string IdNameOf(string value) => value.Substring(value.IndexOf('/') + 1);

        internal sealed class Item : Java.Lang.Object, IMenuItem
        {
            public int ItemId { get; set; }
            public string Title { get; set; }
            public Java.Lang.ICharSequence TitleFormatted => new Java.Lang.CharSequence(Title);
            public bool IsVisible { get; set; }
            public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
            public override string ToString() => Title;
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;
        LayoutInflater(Context context) { this.context = context; }
        public Context Context => context;

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        /// <summary>Reads Resources/layout/&lt;Resource.Layout name&gt;.xml. Attached to root, root is returned.</summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            string path = AppResources.LayoutFile(resource);
            if (!File.Exists(path)) throw new InvalidOperationException($"layout {Path.GetFileName(path)} not found in Resources/layout");
            var xml = XDocument.Load(path).Root;
            if (xml.Name.LocalName == "merge")
            {
                // Android throws InflateException with this message; here it is an
                // InvalidOperationException.
                if (root == null || !attachToRoot) throw new InvalidOperationException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                AddChildren(xml, root);
                return root;
            }
            var view = Build(xml);
            if (root != null && attachToRoot) { root.AddView(view); return root; }
            return view;
        }

        View Build(XElement e)
        {
            if (e.Name.LocalName == "include")
            {
                string layout = (string)e.Attribute("layout");
                int? id = layout == null ? null : AppResources.Value("Layout", layout.Substring(layout.IndexOf('/') + 1));
                if (!id.HasValue) throw new InvalidOperationException($"include of unknown layout '{layout}'");
                // A layout whose root is merge cannot be included here, as it is inflated without
                // a root and throws; Android adds the merge's children to the including parent.
                var included = Inflate(id.Value, null, false);
                // All attributes Apply knows, such as background and enabled, are copied from the
                // include tag; Android takes only id, visibility and layout_ attributes from it.
                Apply(included, e);
                return included;
            }
            var view = Create(e.Name.LocalName);
            Apply(view, e);
            if (view is ViewGroup g) AddChildren(e, g);
            return view;
        }

        void AddChildren(XElement e, ViewGroup parent)
        {
            foreach (var child in e.Elements())
            {
                if (child.Name.LocalName == "requestFocus") continue;
                parent.AddView(Build(child));
            }
            if (parent is RadioGroup rg) rg.Settle();
        }

        View Create(string tag)
        {
            string name = tag.Substring(tag.LastIndexOf('.') + 1);
            if (name.StartsWith("AppCompat")) name = name.Substring("AppCompat".Length);
            switch (name)
            {
                case "LinearLayout": return new LinearLayout(context);
                case "FrameLayout": case "CardView": return new FrameLayout(context);
                case "RelativeLayout": return new RelativeLayout(context);
                case "ScrollView": case "NestedScrollView": return new ScrollView(context);
                case "HorizontalScrollView": return new HorizontalScrollView(context);
                case "TextView": return new TextView(context);
                case "EditText": case "TextInputEditText": case "AutoCompleteTextView": return new EditText(context);
                case "Button": return new Button(context);
                // These become CheckBox, so a test for CheckBox matches them here but not on
                // Android, where they are CompoundButtons that are not CheckBoxes.
                case "CheckBox": case "Switch": case "SwitchCompat": case "ToggleButton": return new CheckBox(context);
                case "RadioButton": return new RadioButton(context);
                case "RadioGroup": return new RadioGroup(context);
                case "Spinner": return new Spinner(context);
                case "TableLayout": return new TableLayout(context);
                case "TableRow": return new TableRow(context);
                case "View": return new View(context);
                case "ImageView": case "ImageButton": return new ImageView(context);
                case "DrawerLayout": return new Android.Support.V4.Widget.DrawerLayout(context);
                case "NavigationView": return new Android.Support.Design.Widget.NavigationView(context);
                case "Toolbar": return new Android.Support.V7.Widget.Toolbar(context);
                // Any other tag, such as ProgressBar, ListView or a custom view, becomes a plain
                // ViewGroup; Android would create that class or throw InflateException.
                default: return new ViewGroup(context);
            }
        }

        /// <summary>
        /// Layout attributes (layout_width, layout_height, margins, gravity, weight) are not read,
        /// so inflated children keep a null LayoutParameters that Android would fill; non-colour
        /// backgrounds are dropped too.
        /// </summary>
        static void Apply(View view, XElement e)
        {
            string A(string name) => (string)e.Attribute(AppResources.AndroidNs + name);
            string id = A("id");
            if (id != null) view.Id = AppResources.Id(Menu.IdNameOf(id));
            switch (A("visibility"))
            {
                case "invisible": view.Visibility = ViewStates.Invisible; break;
                case "gone": view.Visibility = ViewStates.Gone; break;
                case "visible": view.Visibility = ViewStates.Visible; break;
            }
            if (A("enabled") == "false") view.Enabled = false;
            var bg = AppResources.ColorValue(A("background"));
            if (bg.HasValue) view.Background = new ColorDrawable(bg.Value);
            if (view is TextView tv)
            {
                if (A("hint") != null) tv.Hint = AppResources.Text(A("hint"));
                if (A("inputType") != null) tv.InputType = InputTypeOf(A("inputType"));
                if (A("imeOptions") != null) tv.ImeOptions = A("imeOptions").Contains("actionDone") ? Android.Views.InputMethods.ImeAction.Done
                        : A("imeOptions").Contains("actionNext") ? Android.Views.InputMethods.ImeAction.Next : tv.ImeOptions;
                if (int.TryParse(A("maxLength"), out int max)) tv.SetFilters(new Android.Text.IInputFilter[] { new Android.Text.InputFilterLengthFilter(max) });
                if (A("text") != null) tv.SetTextQuietly(AppResources.Text(A("text")));
                if (view is CompoundButton cb && A("checked") == "true") cb.SetCheckedQuietly(true);
            }
            if (view is Spinner sp && A("entries") != null && A("entries").StartsWith("@array/"))
                sp.Adapter = new ArrayAdapter<string>(view.Context, 0, AppResources.GetArray(A("entries").Substring(7)).ToArray());
            if (view is Android.Support.Design.Widget.NavigationView nav)
            {
                string menu = (string)e.Attribute(AppResources.AppNs + "menu") ?? A("menu");
                if (menu != null) nav.SetMenu(Menu.Load(menu.Substring(menu.IndexOf('/') + 1)));
            }
        }

        static Android.Text.InputTypes InputTypeOf(string value)
        {
            var t = Android.Text.InputTypes.Null;
            foreach (var part in value.Split('|').Select(p => p.Trim()))
            {
                switch (part)
                {
                    case "text": t |= Android.Text.InputTypes.ClassText; break;
                    case "textPassword": t |= Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword; break;
                    case "textVisiblePassword": t |= Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationVisiblePassword; break;
                    case "textEmailAddress": t |= Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationEmailAddress; break;
                    case "textMultiLine": t |= Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextFlagMultiLine; break;
                    case "textCapCharacters": t |= Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextFlagCapCharacters; break;
                    case "number": t |= Android.Text.InputTypes.ClassNumber; break;
                    case "numberSigned": t |= Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagSigned; break;
                    case "numberDecimal": t |= Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagDecimal; break;
                    case "numberPassword": t |= Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberVariationPassword; break;
                    case "phone": t |= Android.Text.InputTypes.ClassPhone; break;
                    case "date": case "datetime": case "time": t |= Android.Text.InputTypes.ClassDatetime; break;
                    // Other text values, such as textUri or textCapSentences, give only ClassText,
                    // and an unlisted non-text value adds nothing; Android sets their own bits.
                    default: if (part.StartsWith("text")) t |= Android.Text.InputTypes.ClassText; break;
                }
            }
            return t;
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6 }

    [Flags]
    public enum ShowFlags { Implicit = 1, Forced = 2 }

    [Flags]
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    /// <summary>There is no soft keyboard on the device.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        internal InputMethodManager() { }
        /// <summary>
        /// Returns true for any view, focused or not, though nothing is shown; Android returns
        /// false when the request is not accepted.
        /// </summary>
        public bool ShowSoftInput(Android.Views.View view, ShowFlags flags) => true;
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) { }
    }
}
