/*
 * A login screen that checks the entered user id and password against the database off the UI
 * thread, with a non-cancelable spinner shown until the check returns. The result's role flags,
 * name and id are copied into public static fields that other code can read. On success the
 * navigation drawer's items are revealed and the credentials are passed to Helper.Register;
 * hideMenuItems hides them again, except the first item.
 */
using System;
using System.Data.SqlClient;
using ES.DMoral.ToastyLib;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using AccountingContestManagementSystem.DataBaseLayer;
using Android.Support.Design.Widget;
using AccountingContestManagementSystem;

namespace AccountingContestManagementSystem
{
    public class userLogin : Android.Support.V4.App.Fragment
    {
        
        /// <summary>
        /// These statics are overwritten on every verification attempt, failed ones included, so
        /// they reflect the latest result rather than the last successful login.
        /// </summary>
        public static bool isAdmin = false;
        public static string userName = string.Empty;
        public static bool IsJobUser = false;
        public static bool IsDealerUser = false;
        public static int FK_Uid = 0;
        /// <summary>
        /// Set in OnCreateView; btnVarifyUser_click reads its Context and finds the input fields
        /// through it, so it needs the view to be inflated first.
        /// </summary>
        View v;
        Android.App.ProgressDialog progress;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            v = inflater.Inflate(Resource.Layout.UserAuthentication, container, false);
            Button btnVarifyUser = v.FindViewById<Button>(Resource.Id.btnVarifyUser);
            btnVarifyUser.Click += (sender, e) =>
            {
                // The handler is posted through RunOnUiThread, so the dialog and views are touched
                // from the UI thread.
                Activity.RunOnUiThread(() =>
                {
                    btnVarifyUser_click();
                });
            };

            return v;
        }

        /// <summary>
        /// Relies on fixed menu positions: index 0 is the login entry, which is hidden, while 1 to
        /// 5 and all later items are shown. The menu must hold at least six items.
        /// </summary>
        public void showMenuItems()
        {
            NavigationView nav = Activity.FindViewById<NavigationView>(Resource.Id.nav_view);

            IMenuItem LogMenveuItem = nav.Menu.GetItem(0);
            LogMenveuItem.SetVisible(false);

            IMenuItem signOutMenuItem = nav.Menu.GetItem(1);
            signOutMenuItem.SetVisible(true);

            IMenuItem dealerLedger = nav.Menu.GetItem(2);
            dealerLedger.SetVisible(true);

            IMenuItem Account = nav.Menu.GetItem(3);
            Account.SetVisible(true);

            IMenuItem transactionreport = nav.Menu.GetItem(4);
            transactionreport.SetVisible(true);

            IMenuItem changePassword = nav.Menu.GetItem(5);
            changePassword.SetVisible(true);

            // The items of the screens, after these six, show and hide with them.
            for (int i = 6; i < nav.Menu.Size(); i++)
            {
                nav.Menu.GetItem(i).SetVisible(true);
            }
        }

        /// <summary>
        /// Index 0, the login entry, is not made visible here; only items from index 1 onward are
        /// hidden.
        /// </summary>
        public void hideMenuItems()
        {
            NavigationView nav = Activity.FindViewById<NavigationView>(Resource.Id.nav_view);


            IMenuItem signOutMenuItem = nav.Menu.GetItem(1);
            signOutMenuItem.SetVisible(false);

            IMenuItem dealerLedger = nav.Menu.GetItem(2);
            dealerLedger.SetVisible(false);



            IMenuItem Account = nav.Menu.GetItem(3);
            Account.SetVisible(false);

            IMenuItem transactionreport = nav.Menu.GetItem(4);
            transactionreport.SetVisible(false);

            IMenuItem changePassword = nav.Menu.GetItem(5);
            changePassword.SetVisible(false);

            // The items of the screens, after these six, show and hide with them.
            for (int i = 6; i < nav.Menu.Size(); i++)
            {
                nav.Menu.GetItem(i).SetVisible(false);
            }
        }

        /// <summary>
        /// Declared async void, so nothing awaits it; exceptions from the query are not returned to
        /// the click handler.
        /// </summary>
        private async void btnVarifyUser_click()
        {
            progress = new Android.App.ProgressDialog(v.Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
            progress.SetMessage("Loading is Progress...");
            // Not cancelable, so the user cannot dismiss it; both branches below call Hide to
            // release the screen.
            progress.SetCancelable(false);
            progress.Show();


            EditText txtUserId = v.FindViewById<EditText>(Resource.Id.editUserId);
            EditText txtPassword = v.FindViewById<EditText>(Resource.Id.editPassword);

            // Task.Run keeps the database round trip off the UI thread, and the await resumes on
            // the UI thread afterwards, so the code below can update views.
            sqlDatabaseClass.userVarification uV = await System.Threading.Tasks.Task.Run(() => sqlDatabaseClass.VarifyDealerOrAminUser(txtUserId.Text, txtPassword.Text));

            isAdmin = uV.IsAdmin;
            userName = uV.UserName;
            IsJobUser = uV.IsJobUser;
            IsDealerUser = uV.IsDealerUser;
            // These assignments run before the validity check, so a failed attempt also replaces
            // the previous values.
            FK_Uid = uV.FK_Uid;

            if (uV.IsUserValid)
            {
                Toasty.Success(Context, "Authentication Successfull.", 4).Show();
                showMenuItems();
                DataBaseLayer.ModelViews.UserInformation ui = new DataBaseLayer.ModelViews.UserInformation();
                ui.UserId = txtUserId.Text;
                // MainActivity.UserId is set only when the check succeeds.
                MainActivity.UserId = txtUserId.Text;
                ui.Password = txtPassword.Text;
                ui.UserName = uV.UserName;

                Helper.Register(Context, ui);

                // Hidden only after registration, so the spinner covers the whole successful path.
                progress.Hide();
            }
            else
            {
                Toasty.Error(Context, "Wrong User Id or Password.", 4).Show();
                progress.Hide();
            }
        }
    }
}
