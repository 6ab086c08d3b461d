/*
 * Starts the app and hosts every top-level screen. OnCreate sets the drawer layout and signs in
 * again from the last stored login when the database still accepts it. Otherwise it shows the
 * login screen. Each drawer tap builds a new fragment and ShowScreen swaps it into content_frame.
 * Sign-out clears the stored login and the statics, then returns to login. The statics carry the
 * signed-in user's role flags, id and name. Five of them forward to userLogin, so setting one side
 * sets the other.
 */
using System;
using Android.App;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Views;
using AccountingContestManagementSystem.DataBaseLayer;

namespace AccountingContestManagementSystem
{
    /// <summary>
    /// The start: holds the navigation drawer whose menu opens every top-level screen into
    /// content_frame, and the statics that the screens read.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", MainLauncher = true)]
    public class MainActivity : AppCompatActivity, NavigationView.IOnNavigationItemSelectedListener
    {
        // The login screen sets its own statics of the same meaning; these are the same values.
        public static bool isAdmin { get => userLogin.isAdmin; set => userLogin.isAdmin = value; }
        public static bool IsJobUser { get => userLogin.IsJobUser; set => userLogin.IsJobUser = value; }
        public static bool IsDealerUser { get => userLogin.IsDealerUser; set => userLogin.IsDealerUser = value; }
        public static int FK_Uid { get => userLogin.FK_Uid; set => userLogin.FK_Uid = value; }
        public static string userName { get => userLogin.userName; set => userLogin.userName = value; }
        /// <summary>
        /// Unlike the five properties above, UserId is a field of its own and is not forwarded to
        /// userLogin.
        /// </summary>
        public static string UserId = string.Empty;
        /// <summary>Date of the current contests, dd/MM/yyyy.</summary>
        public static string DrawDate = DateTime.Now.ToString("dd/MM/yyyy");
        public static bool IsJantriFregment, IsOpenSheetFregment, IsClientJantriPage, IsClientOpenSheetPage;

        /// <summary>
        /// Assigned in OnCreate before any call to SetMenuSignedIn, which reads its Menu.
        /// </summary>
        NavigationView navigationView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_main);

            navigationView = FindViewById<NavigationView>(Resource.Id.nav_view);
            // Without this registration, drawer taps never reach OnNavigationItemSelected.
            navigationView.SetNavigationItemSelectedListener(this);

            // A stored login signs the user in again.
            var users = Helper.GetUserInformation(this);
            if (users.Count > 0)
            {
                // Only the newest stored entry is tried; with three stored logins it is users[2].
                var user = users[users.Count - 1];
                // The stored credentials are checked against the database again, so a password
                // changed elsewhere sends the user to the login screen instead.
                sqlDatabaseClass.userVarification uV = sqlDatabaseClass.VarifyDealerOrAminUser(user.UserId, user.Password);
                if (uV.IsUserValid)
                {
                    isAdmin = uV.IsAdmin;
                    userName = uV.UserName;
                    IsJobUser = uV.IsJobUser;
                    IsDealerUser = uV.IsDealerUser;
                    FK_Uid = uV.FK_Uid;
                    UserId = user.UserId;
                    SetMenuSignedIn(true);
                    // Returning here places no fragment into content_frame, so the drawer is the
                    // way to open a screen after an automatic sign-in.
                    return;
                }
            }
            // Reached with no stored login or a failed check; SetMenuSignedIn is not called, so
            // the menu keeps the visibility its layout gives it.
            ShowScreen(new userLogin());
        }

        public bool OnNavigationItemSelected(IMenuItem item)
        {
            // An id with no case falls through and still returns true.
            switch (item.ItemId)
            {
                case Resource.Id.nav_login:
                    ShowScreen(new userLogin());
                    break;
                case Resource.Id.nav_signout:
                    Helper.DeleteUserInformation(this);
                    // The chained assignment sends false through each property setter, so
                    // userLogin's flags are cleared too.
                    isAdmin = IsJobUser = IsDealerUser = false;
                    FK_Uid = 0;
                    // UserId is assigned first and the same empty string then goes to userName.
                    userName = UserId = string.Empty;
                    SetMenuSignedIn(false);
                    ShowScreen(new userLogin());
                    break;
                case Resource.Id.nav_dealer_ledger:
                    // Admin is tested first, so a user who is both admin and job user gets the
                    // admin ledger. The cast gives the nested conditional a common fragment type.
                    ShowScreen(isAdmin ? new DealerLedgerByAdmin() : IsJobUser ? new DealerLedgerByUser() : (Android.Support.V4.App.Fragment)new DealerLedgerFregment());
                    break;
                case Resource.Id.nav_account:
                    ShowScreen(new BalanceSheet());
                    break;
                case Resource.Id.nav_transaction_report:
                    ShowScreen(new transectionReportFregment());
                    break;
                case Resource.Id.nav_change_password:
                    ShowScreen(new changePasswordFregment());
                    break;
                case Resource.Id.nav_contest_master:
                    ShowScreen(new ContestMasterList());
                    break;
                case Resource.Id.nav_draw_blocking:
                    ShowScreen(new drawBolockingTimeSetting());
                    break;
                case Resource.Id.nav_min_amount:
                    ShowScreen(new MinimumAmountConfigurationMaster());
                    break;
                case Resource.Id.nav_user_master:
                    ShowScreen(new UserMasterList());
                    break;
                case Resource.Id.nav_dealer_master:
                    ShowScreen(new DealerMasterList());
                    break;
                case Resource.Id.nav_set_multiplier:
                    ShowScreen(new DealerListForSetMultiplier());
                    break;
                case Resource.Id.nav_client_master:
                    ShowScreen(new ClientMasterList());
                    break;
                case Resource.Id.nav_my_profile:
                    ShowScreen(new UserProfile());
                    break;
                case Resource.Id.nav_contests:
                    ShowScreen(new ContestMasterFregment());
                    break;
                case Resource.Id.nav_client_play:
                    ShowScreen(new ClientContestListForPlay());
                    break;
                case Resource.Id.nav_client_jantri_modify:
                    ShowScreen(new ClientContestListJantriSheetModify());
                    break;
                case Resource.Id.nav_edit_entries:
                    ShowScreen(new ContestListForEditEntries());
                    break;
                case Resource.Id.nav_temporary_result:
                    ShowScreen(new TemporaryContestDeclaration());
                    break;
                case Resource.Id.nav_temporary_pl:
                    ShowScreen(new TemporaryContestProfitLossReport());
                    break;
                case Resource.Id.nav_declare_contest:
                    ShowScreen(new DeclareContest());
                    break;
                case Resource.Id.nav_declared_results:
                    ShowScreen(new DeclaredResults());
                    break;
                case Resource.Id.nav_pl_report:
                    ShowScreen(new ContestReportPL());
                    break;
                case Resource.Id.nav_client_profit_loss:
                    ShowScreen(new ClientGamePlayProfitLossReportPage());
                    break;
                case Resource.Id.nav_cutting:
                    ShowScreen(new cuttingContest());
                    break;
                case Resource.Id.nav_submit_client_entries:
                    ShowScreen(new SubmitEntriesOfClientsByDealer());
                    break;
                case Resource.Id.nav_cutting_report:
                    ShowScreen(new CuttingReport());
                    break;
                case Resource.Id.nav_consolidated_point_report:
                    ShowScreen(new consolidatedPointReport());
                    break;
                case Resource.Id.nav_jantri_report:
                    ShowScreen(new jantriReport());
                    break;
            }
            // Returning true tells the NavigationView to show the tapped item as selected.
            return true;
        }

        void ShowScreen(Android.Support.V4.App.Fragment fragment)
        {
            // Replace drops whatever fragment content_frame held, and each call gets a new
            // instance, so no screen state carries over between menu taps. Commit schedules the
            // change rather than running it at once.
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment).Commit();
        }

        /// <summary>Item 0 is Login; the others are for a signed-in user.</summary>
        void SetMenuSignedIn(bool signedIn)
        {
            // This relies on menu order: item 0 must be Login and every later item a signed-in
            // screen.
            navigationView.Menu.GetItem(0).SetVisible(!signedIn);
            // With a 10-item menu and signedIn true, item 0 is hidden and items 1 to 9 are shown.
            for (int i = 1; i < navigationView.Menu.Size(); i++)
            {
                navigationView.Menu.GetItem(i).SetVisible(signedIn);
            }
        }
    }
}
