/*
 * Shows a form for creating or editing one user, filled from the fragment's Arguments bundle, and
 * sends what is on screen to the database layer. OnCreateView copies the seven bundle values into
 * the text fields and check boxes and uses PK_UserId to choose between create and edit mode. Save
 * and Delete read an IsSuccess flag and a Msg text from the first row of the returned table to
 * choose a success or an error toast. On success, and on Cancel, the screen returns to the list by
 * replacing the cl_ContestMaster container with a new UserMasterList.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using AccountingContestManagementSystem.DataBaseLayer;
using ES.DMoral.ToastyLib;
using System;
using System.Data;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace AccountingContestManagementSystem
{
    class UserMaster : Fragment
    {
        Button btnSave, btnCancel, btnDelete;
        EditText txtUserName, txtPassword;
        CheckBox cbIsActive, cbAllowBet, cvAllowBasis, cvIsAdminRights;
        /// <summary>
        /// These hold the incoming bundle values and are used only to fill the controls; Save reads
        /// the controls, so the on-screen edits are what get sent.
        /// </summary>
        string UserName = string.Empty, Password = string.Empty;
        /// <summary>
        /// Zero marks a new user. The value is passed unchanged to the same save call in both
        /// modes, so it is also the only thing that tells the two modes apart there.
        /// </summary>
        int PK_UserId;
        bool IsActive, IsBetAllowed, IsBasisAllowed, IsAdminRights;
        View v;
        /// <summary>
        /// Shared by the Delete and Save handlers, and each of them creates a fresh dialog before
        /// showing it.
        /// </summary>
        ProgressDialog progress;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            v = inflater.Inflate(Resource.Layout.frg_dealerUserMaster, container, false);
            ((AppCompatActivity)Activity).SupportActionBar.Title = "CREATE/UPDATE USER";
            txtUserName = v.FindViewById<EditText>(Resource.Id.txtUserName);
            txtPassword = v.FindViewById<EditText>(Resource.Id.txtPassword);
            cbIsActive = v.FindViewById<CheckBox>(Resource.Id.cbIsActive);
            cbAllowBet = v.FindViewById<CheckBox>(Resource.Id.cbAllowBet);
            cvAllowBasis = v.FindViewById<CheckBox>(Resource.Id.cbAllowBasis);
            cvIsAdminRights = v.FindViewById<CheckBox>(Resource.Id.cbIsAdminRights);
            btnDelete = v.FindViewById<Button>(Resource.Id.btnDelete);
            btnSave = v.FindViewById<Button>(Resource.Id.btnSave);
            btnCancel = v.FindViewById<Button>(Resource.Id.btnCancel);

            // Arguments must be set before this fragment is shown. Both callers in UserMasterList
            // put all seven keys.
            Bundle bundle = Arguments;
            PK_UserId = bundle.GetInt("PK_UserId");
            UserName = bundle.GetString("UserName");
            Password = bundle.GetString("Password");
            IsActive = bundle.GetBoolean("IsActive");
            IsBetAllowed = bundle.GetBoolean("IsBetAllowed");
            IsBasisAllowed = bundle.GetBoolean("IsBasisAllowed");
            IsAdminRights = bundle.GetBoolean("IsAdminRights");


            txtUserName.Text = UserName;
            txtPassword.Text = Password;
            cbIsActive.Checked = IsActive;
            cbAllowBet.Checked = IsBetAllowed;
            cvAllowBasis.Checked = IsBasisAllowed;
            cvIsAdminRights.Checked = IsAdminRights;
            // For example, an id of 5 relabels the button UPDATE. An id of 0 hides Delete;
            // Invisible still keeps the button's space in the layout.
            if(PK_UserId!=0)
            {
                btnSave.Text = "UPDATE";
            }
            else
            {
                btnDelete.Visibility = ViewStates.Invisible;
            }
            // Discards any edits and goes back to the list without calling the database.
            btnCancel.Click += (a, e) =>
            {
                Fragment Ifragment = new UserMasterList();
                FragmentTransaction ift = FragmentManager.BeginTransaction();
                ift.Replace(Resource.Id.cl_ContestMaster, Ifragment);
                ift.Commit();
            };
            btnDelete.Click += (a, e) =>
            {
                // The delete call runs only from the confirm button; the cancel button only closes
                // the dialog.
                new AlertDialog.Builder(Context).SetPositiveButton("CONFIRM", async (sent, args) =>
                {
                    progress = new ProgressDialog(Context);
                    progress.Indeterminate = true;
                    progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progress.SetMessage("Please wait...");
                    progress.SetIcon(Resource.Drawable.calculator);
                    progress.SetCancelable(false);
                    progress.Show();
                    // Row 0 of the returned table is expected to carry IsSuccess and Msg.
                    DataTable dt = await sqlDatabaseClass.BMS_DeleteUser(PK_UserId);
                    if (Convert.ToBoolean(dt.Rows[0]["IsSuccess"]))
                    {
                        Toasty.Success(Context, dt.Rows[0]["Msg"].ToString(), 4).Show();
                        Fragment Ifragment = new UserMasterList();
                        FragmentTransaction ift = FragmentManager.BeginTransaction();
                        ift.Replace(Resource.Id.cl_ContestMaster, Ifragment);
                        ift.Commit();
                    }
                    else
                    {
                        Toasty.Error(Context, dt.Rows[0]["Msg"].ToString(), 4).Show();
                    }
                    // Hidden after either branch, once the toast and any navigation are done.
                    progress.Hide();
                }).SetNegativeButton("CANCEL", (sent, args) =>
                {
                }).SetMessage("Do you really want to delete user?").SetTitle("Transection Alert").SetCancelable(false).SetIcon(Resource.Drawable.calculator).Show();
            };
            // Both fields must be non-empty before anything is sent. A name made only of spaces
            // passes this check, and a failed check returns before the spinner is shown.
            btnSave.Click += async (a, e) =>
            {
                if (string.IsNullOrEmpty(txtUserName.Text))
                {
                    Toasty.Error(Context, "Please enter User Name", 4).Show();
                    return;
                }
                if (string.IsNullOrEmpty(txtPassword.Text))
                {
                    Toasty.Error(Context, "Please enter Password", 4).Show();
                    return;
                }
                progress = new ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.SetMessage("Please wait...");
                progress.SetIcon(Resource.Drawable.calculator);
                progress.SetCancelable(false);
                progress.Show();
                // Any exception from the call or from reading the table becomes an error toast.
                // The finally block hides the spinner on every path.
                try
                {
                // The current check box states are sent, not the values that came in the bundle.
                DataTable dt = await sqlDatabaseClass.InsertUpdateUserAnd(PK_UserId, txtUserName.Text, txtPassword.Text, cbIsActive.Checked, cbAllowBet.Checked, cvAllowBasis.Checked, cvIsAdminRights.Checked);
                if(Convert.ToBoolean(dt.Rows[0]["IsSuccess"]))
                {
                    progress.Hide();
                    Toasty.Success(Context, dt.Rows[0]["Msg"].ToString(), 4).Show();
                    Fragment Ifragment = new UserMasterList();
                    FragmentTransaction ift = FragmentManager.BeginTransaction();
                    ift.Replace(Resource.Id.cl_ContestMaster, Ifragment);
                    ift.Commit();
                }
                else
                {
                    Toasty.Error(Context, dt.Rows[0]["Msg"].ToString(), 4).Show();
                    progress.Hide();
                }
                }
                catch (Exception ex)
                {
                    Toasty.Error(Context, ex.Message, 4).Show();
                }
                finally
                {
                    progress.Hide();
                }

            };
            return v;
        }
    }

}
