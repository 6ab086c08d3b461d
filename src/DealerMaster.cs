/*
 * Shows a form for creating or editing one dealer and saves it through
 * sqlDatabaseClass.InsertUpdateDealerAnd. OnCreateView inflates the layout, fills every field from
 * the fragment's Arguments bundle and wires the two buttons. The list fragment's Add and Edit
 * handlers set that bundle before showing this form. Cancel and a successful save both replace the
 * content of flFragment with a new DealerMasterList, which loads the dealers again.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;
using Android.Support.V4.App;
using AccountingContestManagementSystem.DataBaseLayer;


using static AccountingContestManagementSystem.DataBaseLayer.sqlDatabaseClass;
using ES.DMoral.ToastyLib;
using Android.Widget;
using Android.App;
using Android.Content;
using EDMTDialog;
using Java.Util;
using Xamarin.Essentials;
using Java.Net;
using Android.Net;
using Newtonsoft.Json;
using Android.Icu.Text;


namespace AccountingContestManagementSystem
{
    class DealerMaster : Android.Support.V4.App.Fragment
    {
        Button btnSave;
        Button btnCancel;
        /// <summary>
        /// Key of the dealer being edited. It is 0 when the form is opened from the list's Add
        /// button, and it is sent unchanged on save.
        /// </summary>
        int PK_DealerId;
        EditText txtDealerName;
        EditText txtPhoneNumbers;
        EditText txtPhoneNoSMS;
        EditText txtCommission;
        EditText txtUserId;
        EditText txtPassword;
        CheckBox cbstatus;
        CheckBox cbWalletUnlimitedStatus;
        CheckBox cbIsDenaWork;
        CheckBox cbIsVIP;

        Android.Views.View v;

        /// <summary>
        /// Spinner shown while the save call runs. A new one is created on each save, and both
        /// result branches hide it.
        /// </summary>
        ProgressDialog progress;

        public override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);
        }

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            v = inflater.Inflate(Resource.Layout.dealermaster, container, false);
            ((AppCompatActivity)Activity).SupportActionBar.Title = "CREATE/UPDATE DEALER";

            btnSave = v.FindViewById<Button>(Resource.Id.btnSave);
            btnCancel = v.FindViewById<Button>(Resource.Id.btnCancel);

            txtDealerName = v.FindViewById<EditText>(Resource.Id.txtDealerName);
            txtPhoneNumbers = v.FindViewById<EditText>(Resource.Id.txtPhoneNumbers);
            txtPhoneNoSMS = v.FindViewById<EditText>(Resource.Id.txtPhoneNoSMS);
            txtCommission = v.FindViewById<EditText>(Resource.Id.txtCommission);
            txtUserId = v.FindViewById<EditText>(Resource.Id.txtUserId);
            txtPassword = v.FindViewById<EditText>(Resource.Id.txtPassword);
            cbstatus = v.FindViewById<CheckBox>(Resource.Id.cbstatus);
            cbWalletUnlimitedStatus = v.FindViewById<CheckBox>(Resource.Id.cbWalletUnlimitedStatus);
            cbIsDenaWork = v.FindViewById<CheckBox>(Resource.Id.cbIsDenaWork);
            cbIsVIP = v.FindViewById<CheckBox>(Resource.Id.cbIsVIP);


            // A key missing from the bundle gives the type's default: 0 for the id and commission,
            // null for strings, false for check boxes. Add supplies 10 for commission, so a new
            // dealer's field starts as "10".
            Bundle args = this.Arguments;

            PK_DealerId = args.GetInt("PK_DealerId");          
            txtDealerName.Text = args.GetString("DealerName");
            txtUserId.Text = args.GetString("UserId");
            txtPassword.Text = args.GetString("Password");
            txtPhoneNumbers.Text = args.GetString("PhoneNumber");
            // Commission arrives as a byte and is shown as its decimal text.
            txtCommission.Text = args.GetByte("commission").ToString();
            cbstatus.Checked = args.GetBoolean("status");
            txtPhoneNoSMS.Text = args.GetString("PhoneNumberSMS");
            cbWalletUnlimitedStatus.Checked = args.GetBoolean("WalletUnlimitedStatus");
            cbIsDenaWork.Checked = args.GetBoolean("IsDenaWork");
            cbIsVIP.Checked = args.GetBoolean("IsVIP");

            // Only an existing dealer (nonzero id) gets the UPDATE label; a new one keeps the
            // layout's own label.
            if (PK_DealerId != 0)
            {
                btnSave.Text = "UPDATE";
            }



            // Cancel discards any edits and returns to the list without saving. The new
            // DealerMasterList instance fetches its data in OnResume.
            btnCancel.Click += (a, e) =>
            {

                Android.Support.V4.App.Fragment newFragment = new DealerMasterList();
                Android.Support.V4.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                ft.Replace(Resource.Id.flFragment, newFragment);
                ft.Commit();
            };

            // Required fields are checked in the order name, phone, commission, SMS phone. The
            // first empty one takes focus, shows an error and stops the save before any call is
            // made. User id and password are not checked and are sent as typed.
            btnSave.Click += async (a, e) =>
            {
                if (string.IsNullOrEmpty(txtDealerName.Text))
                {
                    txtDealerName.RequestFocus();
                    Toasty.Error(this.Context, "Please fill Dealer Name.", 4).Show();
                    return;
                }

                if (string.IsNullOrEmpty(txtPhoneNumbers.Text))
                {
                    txtPhoneNumbers.RequestFocus();
                    Toasty.Error(this.Context, "Please fill Phone Number.", 4).Show();
                    return;
                }

                if (string.IsNullOrEmpty(txtCommission.Text))
                {
                    txtCommission.RequestFocus();
                    Toasty.Error(this.Context, "Please fill Commission.", 4).Show();
                    return;
                }
                if (string.IsNullOrEmpty(txtPhoneNoSMS.Text))
                {
                    txtPhoneNoSMS.RequestFocus();
                    Toasty.Error(this.Context, "Please fill SMS Phone Number.", 4).Show();
                    return;
                }



                // The spinner cannot be cancelled, so it blocks input until the awaited call
                // returns and a branch below hides it.
                progress = new ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.SetMessage("Please wait...");
                progress.SetIcon(Resource.Drawable.loading);
                progress.SetCancelable(false);
                progress.Show();


                // The id goes as is (0 for a dealer opened from Add). Commission is sent as the
                // raw text of its field, not as a parsed number.
                var InsertUpdateDealer = await sqlDatabaseClass.InsertUpdateDealerAnd(PK_DealerId, txtDealerName.Text, txtUserId.Text, txtPassword.Text, txtPhoneNumbers.Text, txtCommission.Text, cbstatus.Checked, txtPhoneNoSMS.Text, cbWalletUnlimitedStatus.Checked, cbIsDenaWork.Checked, cbIsVIP.Checked);

                var result = InsertUpdateDealer;

                // The first row of the returned table carries IsSuccess, which picks the branch,
                // and Msg, which is shown in either case.
                if (Convert.ToBoolean(result.Rows[0]["IsSuccess"]))
                {
                    progress.Hide();
                    Toasty.Success(this.Context, result.Rows[0]["Msg"].ToString(), 4).Show();
                    // After a successful save, the list replaces this form, so the saved values
                    // show once the list has reloaded.
                    Android.Support.V4.App.Fragment newFragment = new DealerMasterList();
                    Android.Support.V4.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                    ft.Replace(Resource.Id.flFragment, newFragment);
                    ft.Commit();
                }
                else
                {
                    Toasty.Error(this.Context, result.Rows[0]["Msg"].ToString(), 4).Show();
                    progress.Hide();
                }
            };

            return v;
        }




    }
}
