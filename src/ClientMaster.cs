/*
 * Edits one client record. OnCreateView fills the form from the fragment arguments, where a
 * PK_ClientId of 0 means a new client, and wires three buttons. Save checks the fields in a fixed
 * order, stops at the first failure, and then sends the record to the database layer. Delete asks
 * for confirmation and removes the client along with its draw details. Both database calls return
 * a table whose first row carries IsSuccess and Msg, and on success the screen returns to
 * ClientMasterList, as Cancel does.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using AccountingContestManagementSystem;
using AccountingContestManagementSystem.DataBaseLayer;
using ES.DMoral.ToastyLib;
using System;
using System.Data;
using System.Text;

namespace AccountingContestManagementSystem
{
    internal class ClientMaster : Android.Support.V4.App.Fragment
    {
        Button btnSave, btnCancel, btnDelete;
        /// <summary>
        /// A PK_ClientId of 0 selects create mode, and any other value updates that client.
        /// FK_DealerId is sent with every save.
        /// </summary>
        int PK_ClientId = 0, FK_DealerId = 0;
        EditText txtClientName, txtPhoneNumbers, txtCommission;
        CheckBox cbstatus;
        View v;
        /// <summary>
        /// A new dialog is created for each delete or save and hidden on every result branch.
        /// </summary>
        ProgressDialog progress;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The layout is inflated without attaching it to the container; the framework attaches
            // the returned view.
            v = inflater.Inflate(Resource.Layout.add_nd_update_client, container, false);
            ((AppCompatActivity)Activity).SupportActionBar.Title = "CREATE/UPDATE CLIENT";

            btnSave = v.FindViewById<Button>(Resource.Id.btnSave);
            btnCancel = v.FindViewById<Button>(Resource.Id.btnCancel);
            btnDelete = v.FindViewById<Button>(Resource.Id.btnDelete);

            txtClientName = v.FindViewById<EditText>(Resource.Id.txtClientName);
            txtPhoneNumbers = v.FindViewById<EditText>(Resource.Id.txtPhoneNumbers);
            txtCommission = v.FindViewById<EditText>(Resource.Id.txtCommission);

            cbstatus = v.FindViewById<CheckBox>(Resource.Id.cbStatus);

            var bundle = Arguments;
            // GetInt and GetByte return 0 when a key is absent, so arguments without a client id
            // open an empty form for a new client with commission 0.
            PK_ClientId = bundle.GetInt("PK_ClientId");
            FK_DealerId = bundle.GetInt("FK_DealerId");
            txtClientName.Text = bundle.GetString("ClientName");
            txtPhoneNumbers.Text = bundle.GetString("PhoneNumbers");
            txtCommission.Text = bundle.GetByte("Commission").ToString();
            cbstatus.Checked = bundle.GetBoolean("IsActive");

            // In update mode the save button is relabelled. In create mode there is no record to
            // delete, so Delete is hidden while its space in the layout is kept.
            if (PK_ClientId != 0)
            {
                btnSave.Text = "✔UPDATE";
            }
            else
            {
                btnDelete.Visibility = ViewStates.Invisible;
            }

            btnCancel.Click += delegate
            {
                Android.Support.V4.App.Fragment fragManual = new ClientMasterList();
                var ft = FragmentManager.BeginTransaction();
                ft.Replace(Resource.Id.fragment_container, fragManual);
                ft.Commit();
            };

            // The button only opens the confirmation dialog; the deletion itself runs in the
            // CONFIRM callback.
            btnDelete.Click += async delegate
                {
                    new Android.Support.V7.App.AlertDialog.Builder(Context).
                        SetPositiveButton("CONFIRM", async (sent, args) =>
                        {
                            progress = new ProgressDialog(Context);
                            progress.Indeterminate = true;
                            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                            progress.SetMessage("Please wait...");
                            progress.SetIcon(Resource.Drawable.user_group);
                            progress.SetCancelable(false);
                            progress.Show();
                            // Deletes the client by PK_ClientId, along with the multipliers tied
                            // to it in every contest, as the dialog message says.
                            var deleted = await DataBaseLayer.sqlDatabaseClass.BMSD_DeleteClientAndDrawDetailsAnd(PK_ClientId);

                            // Only the first row of the returned table is read. IsSuccess goes
                            // through Convert.ToBoolean, and Msg is shown as the toast text on
                            // both branches.
                            if (Convert.ToBoolean(deleted.Rows[0]["IsSuccess"]) == true)
                            {
                                progress.Hide();
                                Toasty.Success(Context, deleted.Rows[0]["Msg"].ToString(), 4).Show();
                                // After a successful delete the form closes and the client list is
                                // shown.
                                Android.Support.V4.App.Fragment fragManual = new ClientMasterList();
                                var ft = FragmentManager.BeginTransaction();
                                ft.Replace(Resource.Id.fragment_container, fragManual);
                                ft.Commit();
                            }
                            else
                            {
                                progress.Hide();
                                Toasty.Error(Context, deleted.Rows[0]["Msg"].ToString(), 4).Show();
                            }
                        }).SetNegativeButton("CANCEL", (sent, args) =>
                        {

                        }).
            SetMessage("Client and Client-Multipliers associated to all contest will be deleted?").SetTitle("Transection Alert").
            SetCancelable(false).SetIcon(Resource.Drawable.user_group).Show();

                };

            // Checks run in order: name, phone present, phone length, commission present,
            // commission range. Only the first failing field gets focus and an error toast.
            btnSave.Click += async delegate
            {

                byte commission;
                if (string.IsNullOrEmpty(txtClientName.Text))
                {
                    txtClientName.RequestFocus();
                    Toasty.Error(Context, "Please fill Dealer Name.", 4).Show();
                }
                else if (string.IsNullOrEmpty(txtPhoneNumbers.Text))
                {
                    txtPhoneNumbers.RequestFocus();
                    Toasty.Error(Context, "Please fill Phone Number.", 4).Show();
                }
                else if (txtPhoneNumbers.Text.Length != 10)
                {
                    // Only the length is checked: exactly ten characters, whatever they are.
                    txtPhoneNumbers.RequestFocus();
                    Toasty.Error(Context, "Phone no should be 10 digit long.", 4).Show();
                }
                else if (string.IsNullOrEmpty(txtCommission.Text))
                {
                    txtCommission.RequestFocus();
                    Toasty.Error(Context, "Please fill Commission.", 4).Show();
                }
                else if (!byte.TryParse(txtCommission.Text, out commission))
                {
                    // TryParse accepts only whole numbers from 0 to 255. "15" passes, while "256",
                    // "-1" and "12.5" fail here, and the parsed value is the one sent below.
                    txtCommission.RequestFocus();
                    Toasty.Error(Context, "Commission should be a number from 0 to 255.", 4).Show();
                }
                else
                {
                    // Non-cancelable spinner, shown only once every check has passed.
                    progress = new ProgressDialog(Context);
                    progress.Indeterminate = true;
                    progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progress.SetMessage("Please wait...");
                    progress.SetIcon(Resource.Drawable.user_group);
                    progress.SetCancelable(false);
                    progress.Show();
                    // The commission has already been parsed as a byte above. The client name is passed
                    // twice, and the constant password and trailing 0 are sent on every save.
                    var saveInfo = await DataBaseLayer.sqlDatabaseClass.BMSD_InsertUpdateClientAnd(PK_ClientId, FK_DealerId, txtClientName.Text, txtClientName.Text, "12345", txtPhoneNumbers.Text, commission, cbstatus.Checked, 0);
                    // As with delete, the first row's IsSuccess decides the outcome and its Msg
                    // becomes the toast text.
                    if (Convert.ToBoolean(saveInfo.Rows[0]["IsSuccess"]) == true)
                    {
                        progress.Hide();
                        Toasty.Success(Context, saveInfo.Rows[0]["Msg"].ToString(), 4).Show();
                        Android.Support.V4.App.Fragment fragManual = new ClientMasterList();
                        var ft = FragmentManager.BeginTransaction();
                        ft.Replace(Resource.Id.fragment_container, fragManual);
                        ft.Commit();
                    }
                    else
                    {
                        // On failure the form stays open with the entered values, so the user can
                        // correct them and save again.
                        Toasty.Error(Context, saveInfo.Rows[0]["Msg"].ToString(), 4).Show();
                        progress.Hide();
                    }
                }
            };

            return v;
        }

    }
}
