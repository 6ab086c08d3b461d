// Stand-in for the Android Support libraries (v4 fragments, v7 AppCompat, Design NavigationView, v4 DrawerLayout):
// a committed Replace runs on the UI thread like the support library's, putting the fragment's view into the
// container found in the whole window and removing the fragments that were in that container.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    public class FragmentActivity : Activity
    {
        public FragmentActivity() { SupportFragmentManager = new FragmentManager(this); }

        public FragmentManager SupportFragmentManager { get; }

        internal override void OnPostResume() => SupportFragmentManager.ResumeAll();
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal readonly FragmentActivity Activity;
        internal readonly List<Fragment> Added = new List<Fragment>();

        internal FragmentManager(FragmentActivity activity) { Activity = activity; }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        internal void Replace(int containerId, Fragment fragment)
        {
            var container = Activity.FindViewById(containerId) as ViewGroup
                ?? throw new Java.Lang.IllegalArgumentException(
                    $"No view found for id 0x{containerId:x} ({AppResources.IdName(containerId) ?? "?"}) for fragment {fragment.GetType().Name}");
            foreach (var old in Added.Where(f => f.ContainerId == containerId || f == fragment).ToList())
            {
                Added.Remove(old);
                old.Resumed = false;
                if (old.RootView?.Parent is ViewGroup parent) parent.RemoveView(old.RootView);
                // Only OnDestroyView runs on a removed fragment here; the support library also
                // takes it through OnPause, OnStop, OnDestroy and OnDetach.
                old.OnDestroyView();
                old.Activity = null;
            }
            fragment.Activity = Activity;
            fragment.FragmentManager = this;
            fragment.ContainerId = containerId;
            Added.Add(fragment);
            // The new fragment gets only OnCreate, OnCreateView and later OnResume; the support
            // library also calls OnAttach, OnActivityCreated and OnStart around them.
            fragment.OnCreate(null);
            fragment.RootView = fragment.OnCreateView(Activity.LayoutInflater, container, null);
            if (fragment.RootView != null) container.AddView(fragment.RootView);
            if (Activity.Resumed) fragment.PerformResume();
        }

        internal void ResumeAll()
        {
            foreach (var f in Added.ToList()) if (!f.Resumed) f.PerformResume();
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<(int, Fragment)> replaces = new List<(int, Fragment)>();
        bool committed;

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            replaces.Add((containerViewId, fragment ?? throw new ArgumentNullException(nameof(fragment))));
            return this;
        }

        /// <summary>Posted to the UI thread, as on Android.</summary>
        public int Commit()
        {
            if (committed) throw new Java.Lang.IllegalStateException("commit already called");
            committed = true;
            AppHost.Post(() => { foreach (var (id, f) in replaces) manager.Replace(id, f); });
            return -1;
        }
    }

    public class Fragment : Java.Lang.Object
    {
        internal Android.Views.View RootView;
        internal int ContainerId;
        internal bool Resumed;

        public FragmentActivity Activity { get; internal set; }
        public Context Context => Activity;
        public FragmentManager FragmentManager { get; internal set; }
        public Bundle Arguments { get; set; }
        public LayoutInflater LayoutInflater => LayoutInflater.From(Activity);
        public bool IsAdded => Activity != null;

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnResume() { }
        /// <summary>Called when the fragment is replaced; after it, Activity and Context are null.</summary>
        public virtual void OnDestroyView() { }

        internal void PerformResume()
        {
            Resumed = true;
            OnResume();
        }
    }

    public class DialogFragment : Fragment
    {
        Android.App.Dialog dialog;

        public virtual Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new Android.App.Dialog(Activity);

        /// <summary>Posted: OnCreate, OnCreateDialog, OnCreateView (the dialog's view if any), the dialog shown, OnResume.</summary>
        public void Show(FragmentManager manager, string tag)
        {
            // The tag is ignored and the fragment never joins the manager's list, unlike the
            // support library, which adds it under that tag.
            AppHost.Post(() =>
            {
                Activity = manager.Activity;
                FragmentManager = manager;
                OnCreate(null);
                dialog = OnCreateDialog(null);
                var view = OnCreateView(LayoutInflater, null, null);
                // A view is used only when the dialog has no content yet; the support library sets
                // any non-null view from OnCreateView as the content.
                if (view != null && dialog.ContentView == null) dialog.ContentView = view;
                dialog.Show();
                PerformResume();
            });
        }

        /// <summary>
        /// Only the dialog closes, so Activity stays set and IsAdded stays true; the support
        /// library also removes the fragment from its manager.
        /// </summary>
        public void Dismiss() => dialog?.Dismiss();
    }
}

namespace Android.Support.V7.App
{
    public class ActionBar : Java.Lang.Object
    {
        internal ActionBar() { }
        public string Title { get; set; }
    }

    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        /// <summary>Never null; its title starts as the activity's label.</summary>
        public ActionBar SupportActionBar { get; } = new ActionBar();

        internal override void PerformCreate(string label)
        {
            SupportActionBar.Title = label;
            base.PerformCreate(label);
        }
    }

    public class AlertDialog : Android.App.Dialog
    {
        internal AlertDialog(Context context) : base(context) { }

        public class Builder : Android.App.DialogBuilder<Builder, AlertDialog>
        {
            public Builder(Context context) : base(context) { }
            protected override AlertDialog NewDialog() => new AlertDialog(Context);
        }
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
    }

    public class RecyclerView : ViewGroup
    {
        public RecyclerView(Context context) : base(context) { }
    }
}

namespace Android.Support.V4.Widget
{
    /// <summary>On screen only its first child (the content) shows: the drawer stays closed.</summary>
    public class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context) : base(context) { }
    }
}

namespace Android.Support.Design.Widget
{
    public class NavigationView : ViewGroup
    {
        IMenu menu = new Android.Views.Menu();
        internal IOnNavigationItemSelectedListener Listener;

        public NavigationView(Context context) : base(context) { }

        /// <summary>From app:menu in the layout.</summary>
        public IMenu Menu => menu;
        internal void SetMenu(IMenu m) => menu = m;

        public void SetNavigationItemSelectedListener(IOnNavigationItemSelectedListener listener) => Listener = listener;

        public interface IOnNavigationItemSelectedListener
        {
            bool OnNavigationItemSelected(IMenuItem menuItem);
        }
    }
}

// Imported by the app, nothing used from them.
namespace Android.Support.V4.Content { public sealed class ContextCompat { } }
namespace Android.Support.V4.View { public sealed class GravityCompat { } }
namespace Android.Support.Design.Internal { public sealed class NavigationMenuView { } }
