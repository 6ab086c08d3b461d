/*
 * A fragment that shows one dealer's multiplier, basis and haruf settings per contest and lets the
 * user add or edit them. OnCreateView inflates the layout, binds the widgets, reads the dealer id
 * and name from Arguments, and wires Cancel and Save, so it has to run before OnResume uses those
 * fields. OnResume loads the current contests into the spinner, fetches the dealer's rows into dt
 * and draws them as a table. Picking a contest looks up its row in dt by draw name and switches
 * the form into update mode. Save sends the form, then reloads dt and redraws the table when the
 * call succeeds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Java.Lang;
using AccountingContestManagementSystem.DataBaseLayer;
using static AccountingContestManagementSystem.DataBaseLayer.sqlDatabaseClass;
using ES.DMoral.ToastyLib;
using System.Data;

namespace AccountingContestManagementSystem
{
    class DealerSetMultiplierMaster : Android.Support.V4.App.Fragment
    {
        Button btnSave;
        Button btnCancel;
        int PK_DealerId;        
        TableLayout tblDealerLedgerDetails;
        TableRow tblDealerLedgerRow;        
        Spinner sppinerContest;
        EditText txtMultiplier, txtBasis, txtMultiplierHaruf;
        CheckBox cbstatus;       
        Android.Views.View v;
        ProgressDialog progress;       
        /// <summary>
        /// Set true only when at least one contest comes back, so a resume after an empty result
        /// reloads both the contests and the dealer rows.
        /// </summary>
        bool IsContestPopulated = false;
        /// <summary>
        /// Static, so one list is shared by every instance of this fragment; OnResume replaces it
        /// on each load.
        /// </summary>
        static List<CurrentContestWithBlockingDetails> currentContests;
        /// <summary>
        /// The dealer's current rows, read by the spinner handler to fill the form and replaced
        /// after each successful save; the columns used are draw, multiple, basis, MultipleHaruf,
        /// StatusText, status and PK_SetMultipleId.
        /// </summary>
        DataTable dt;       
        /// <summary>
        /// Zero means the chosen contest has no row yet and the button reads SAVE; otherwise it
        /// holds the matched row's id, the button reads UPDATE, and it is passed to
        /// MultiplierBasisInsertUpdateAnd.
        /// </summary>
        int PK_SetMultipleId;
        /// <summary>
        /// Taken from Arguments; it keys both the list query and the save call, and is also shown
        /// as the action bar title.
        /// </summary>
        string DealerName;
        public override void OnCreate(Bundle savedInstanceState)
        {            
            base.OnCreate(savedInstanceState);
        }
        /// <summary>
        /// The progress dialog is not cancelable and stays up across both awaits, so the user
        /// cannot touch the form until the loads finish.
        /// </summary>
        public async override void OnResume()
        {
            base.OnResume();
            progress = new ProgressDialog(this.Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(Resource.Drawable.icon);
            progress.SetCancelable(false);
            progress.Show();
            if (!IsContestPopulated)
            {
                currentContests = new List<CurrentContestWithBlockingDetails>();
                var contestStatus = await GetCurrentContestWithBlockingDetailsAndroid();
                currentContests = contestStatus;
                if (currentContests.Count > 0)
                {
                    IsContestPopulated = true;
                }
                // The spinner is filled before dt is assigned; a selection at position 0 only
                // clears the form and never reads dt.
                fillContestSpinner(currentContests);
                dt = await GetDealerMultiplierListDealerWiseAnd(DealerName);
                GetMultiplierListDealerWise(dt);
            }
            progress.Hide();
        }
        /// <summary>
        /// Rebuilds the whole table on each call: removes old rows, adds a gray header with six
        /// columns, then one striped row per DataTable row.
        /// </summary>
        void GetMultiplierListDealerWise(DataTable dt)
        {
            if (tblDealerLedgerDetails.ChildCount > 0)
                tblDealerLedgerDetails.RemoveAllViews();
            tblDealerLedgerRow = new TableRow(Context);
            // Six cells each with weight 1 share the row width equally, one sixth apiece.
            tblDealerLedgerRow.WeightSum = 6;
            // This one LayoutParams instance is reused for every header and data cell in the
            // table.
            TableRow.LayoutParams param = new TableRow.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                               LinearLayout.LayoutParams.MatchParent);
            param.Weight = 1;
            TextView txtHeader0 = new TextView(Context);
            txtHeader0.Text = "SN";
            txtHeader0.SetWidth(40);
            txtHeader0.SetHeight(100);
            txtHeader0.TextSize = 10;
            txtHeader0.Gravity = GravityFlags.Center;
            txtHeader0.SetTypeface(null, TypefaceStyle.Bold);
            txtHeader0.SetTextColor(Color.Black);
            txtHeader0.LayoutParameters = param;

            TextView txtHeader1 = new TextView(Context);
            txtHeader1.Text = "DRAW";
            txtHeader1.SetWidth(200);
            txtHeader1.SetHeight(100);
            txtHeader1.TextSize = 10;
            txtHeader1.Gravity = GravityFlags.Center;
            txtHeader1.SetTypeface(null, TypefaceStyle.Bold);
            txtHeader1.SetTextColor(Color.Black);
            txtHeader1.LayoutParameters = param;

            TextView txtHeader2 = new TextView(Context);
            txtHeader2.Text = "MULTIPLIER";
            txtHeader2.SetWidth(200);
            txtHeader2.SetHeight(100);
            txtHeader2.TextSize = 10;
            txtHeader2.Gravity = GravityFlags.Center;
            txtHeader2.SetTypeface(null, TypefaceStyle.Bold);
            txtHeader2.SetTextColor(Color.Black);
            txtHeader2.LayoutParameters = param;

            TextView txtHeader3 = new TextView(Context);
            txtHeader3.Text = "BASIS";
            txtHeader3.SetWidth(200);
            txtHeader3.SetHeight(100);
            txtHeader3.TextSize = 10;
            txtHeader3.Gravity = GravityFlags.Center;
            txtHeader3.SetTypeface(null, TypefaceStyle.Bold);
            txtHeader3.SetTextColor(Color.Black);
            txtHeader3.LayoutParameters = param;

            TextView txtHeader4 = new TextView(Context);
            txtHeader4.Text = "HARUF M";
            txtHeader4.SetWidth(200);
            txtHeader4.SetHeight(100);
            txtHeader4.TextSize = 10;
            txtHeader4.Gravity = GravityFlags.Center;
            txtHeader4.SetTypeface(null, TypefaceStyle.Bold);
            txtHeader4.SetTextColor(Color.Black);
            txtHeader4.LayoutParameters = param;

            TextView txtHeader5 = new TextView(Context);
            txtHeader5.Text = "STATUS";
            txtHeader5.SetWidth(200);
            txtHeader5.SetHeight(100);
            txtHeader5.TextSize = 10;
            txtHeader5.Gravity = GravityFlags.Center;
            txtHeader5.SetTypeface(null, TypefaceStyle.Bold);
            txtHeader5.SetTextColor(Color.Black);
            txtHeader5.LayoutParameters = param;

            tblDealerLedgerRow.AddView(txtHeader0);
            tblDealerLedgerRow.AddView(txtHeader1);
            tblDealerLedgerRow.AddView(txtHeader2);
            tblDealerLedgerRow.AddView(txtHeader3);
            tblDealerLedgerRow.AddView(txtHeader4);
            tblDealerLedgerRow.AddView(txtHeader5);
            tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.LightGray);
            tblDealerLedgerDetails.AddView(tblDealerLedgerRow);
            // Cell text comes from ToString on each column, so a DBNull value shows as an empty
            // cell; an empty table leaves only the header.
            for (int x = 0; x < dt.Rows.Count; x++)
            {
                tblDealerLedgerRow = new TableRow(Context);
                
                TextView txtID = new TextView(Context);
                // SN is the 1-based position in dt, not an id: x = 0 shows 1, x = 1 shows 2.
                txtID.Text = (x + 1).ToString();
                txtID.SetWidth(40);
                txtID.SetHeight(100);
                txtID.TextSize = 10;
                txtID.Gravity = GravityFlags.Center;
                txtID.SetTypeface(null, TypefaceStyle.Bold);
                txtID.SetTextColor(Color.Black);
                txtID.LayoutParameters = param;


                TextView txtBoxname = new TextView(Context);
                txtBoxname.Text = dt.Rows[x]["draw"].ToString();
                txtBoxname.SetWidth(200);
                txtBoxname.SetHeight(100);
                txtBoxname.TextSize = 10;
                txtBoxname.Gravity = GravityFlags.Center;
                txtBoxname.SetTypeface(null, TypefaceStyle.Bold);
                txtBoxname.SetTextColor(Color.Black);
                txtBoxname.LayoutParameters = param;

                TextView txtnos = new TextView(Context);
                txtnos.Text = dt.Rows[x]["multiple"].ToString();
                txtnos.SetWidth(200);
                txtnos.SetHeight(100);
                txtnos.TextSize = 10;
                txtnos.Gravity = GravityFlags.Center;
                txtnos.SetTypeface(null, TypefaceStyle.Bold);
                txtnos.SetTextColor(Color.Black);
                txtnos.LayoutParameters = param;


                TextView txtTotalNos = new TextView(Context);
                txtTotalNos.Text = dt.Rows[x]["basis"].ToString();
                txtTotalNos.SetWidth(200);
                txtTotalNos.SetHeight(100);
                txtTotalNos.TextSize = 10;
                txtTotalNos.Gravity = GravityFlags.Center;
                txtTotalNos.SetTypeface(null, TypefaceStyle.Bold);
                txtTotalNos.SetTextColor(Color.Black);
                txtTotalNos.LayoutParameters = param;

                TextView txtHarufValue = new TextView(Context);
                txtHarufValue.Text = dt.Rows[x]["MultipleHaruf"].ToString();
                txtHarufValue.SetWidth(200);
                txtHarufValue.SetHeight(100);
                txtHarufValue.TextSize = 10;
                txtHarufValue.Gravity = GravityFlags.Center;
                txtHarufValue.SetTypeface(null, TypefaceStyle.Bold);
                txtHarufValue.SetTextColor(Color.Black);
                txtHarufValue.LayoutParameters = param;

                TextView txtstatus = new TextView(Context);
                txtstatus.Text = dt.Rows[x]["StatusText"].ToString();
                txtstatus.SetWidth(200);
                txtstatus.SetHeight(100);
                txtstatus.TextSize = 10;
                txtstatus.Gravity = GravityFlags.Center;
                txtstatus.SetTypeface(null, TypefaceStyle.Bold);
                txtstatus.SetTextColor(Color.Black);
                txtstatus.LayoutParameters = param;

                tblDealerLedgerRow.AddView(txtID);
                tblDealerLedgerRow.AddView(txtBoxname);
                tblDealerLedgerRow.AddView(txtnos);
                tblDealerLedgerRow.AddView(txtTotalNos);
                tblDealerLedgerRow.AddView(txtHarufValue);
                tblDealerLedgerRow.AddView(txtstatus);
                // The LightGray is overwritten at once by the stripe color: x = 0 (SN 1) gets
                // Rgb(246,249,249), x = 1 (SN 2) gets Rgb(252,221,221), and so on alternately.
                tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.LightGray);
                if (x % 2 == 0)
                    tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(246, 249, 249));
                else
                    tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(252, 221, 221));
                tblDealerLedgerDetails.AddView(tblDealerLedgerRow);
            }
        }
        /// <summary>
        /// Builds an array one longer than the list, with a placeholder at index 0 and contest i at
        /// index i + 1; with three contests the array has four items, and spinner positions 1 to 3
        /// map to currentContests[0] to [2].
        /// </summary>
        void fillContestSpinner(List<CurrentContestWithBlockingDetails> currentContests)
        {
            string[] strarray = new string[currentContests.Count + 1];
            strarray[0] = "--SELECT CONTEST--";
            for (int i = 0; i < currentContests.Count; i++)
            {
                strarray[i + 1] = currentContests[i].DrawName;                
            }
            ArrayAdapter<string> arr = new ArrayAdapter<string>(this.Context, Resource.Layout.support_simple_spinner_dropdown_item, strarray);
            sppinerContest.Adapter = arr;
            // Each selection first resets the form to insert mode, then, for a real contest, scans
            // dt for the first row whose draw text equals the selected DrawName; the first match
            // fills the form, sets the status checkbox and switches to UPDATE. With no match the
            // checkbox keeps its previous state.
            sppinerContest.ItemSelected += (sender, args) =>
            {
                btnSave.Text = "SAVE";
                PK_SetMultipleId = 0;
                txtMultiplier.Text = string.Empty;
                txtBasis.Text = string.Empty;
                txtMultiplierHaruf.Text = string.Empty;
                if (sppinerContest.SelectedItemPosition != 0)
                {                   
                    for (int y = 0; y<dt.Rows.Count; y++)
                    {
                        if (sppinerContest.SelectedItem.ToString()==dt.Rows[y]["draw"].ToString())
                        {
                            PK_SetMultipleId = Convert.ToInt32(dt.Rows[y]["PK_SetMultipleId"]);
                            txtMultiplier.Text = dt.Rows[y]["multiple"].ToString();
                            txtBasis.Text = dt.Rows[y]["basis"].ToString();
                            txtMultiplierHaruf.Text = dt.Rows[y]["MultipleHaruf"].ToString();
                            cbstatus.Checked =Convert.ToBoolean(dt.Rows[y]["status"]);
                            btnSave.Text = "UPDATE";
                            // Stops at the first match, so if dt holds two rows with the same
                            // draw, only the earlier one is loaded.
                            return;
                        }
                    }                   
                }
            };            
        }       
        /// <summary>
        /// Needs Arguments carrying PK_DealerId and DealerName, and a host that is an
        /// AppCompatActivity with a support action bar, since both are used without checks.
        /// </summary>
        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            v = inflater.Inflate(Resource.Layout.DealerSetMultiplierMaster, container, false);
            btnSave = v.FindViewById<Button>(Resource.Id.btnSave);
            btnCancel = v.FindViewById<Button>(Resource.Id.btnCancel);            
            sppinerContest = v.FindViewById<Spinner>(Resource.Id.sppinerContest);           
            tblDealerLedgerDetails = v.FindViewById<TableLayout>(Resource.Id.tblDealerLedgerDetails);
            txtMultiplier = v.FindViewById<EditText>(Resource.Id.txtMultiplier);
            txtBasis = v.FindViewById<EditText>(Resource.Id.txtBasis);
            txtMultiplierHaruf = v.FindViewById<EditText>(Resource.Id.txtMultiplierHaruf);
            cbstatus = v.FindViewById<CheckBox>(Resource.Id.cbstatus);
            // New entries default to active; a successful save sets this back to checked.
            cbstatus.Checked = true;
            var bundle = this.Arguments;
            PK_DealerId = bundle.GetInt("PK_DealerId");
            DealerName = bundle.GetString("DealerName");
            ((AppCompatActivity)this.Activity).SupportActionBar.Title = DealerName;
            // Swaps this fragment for the dealer list in fragment_container; no back stack entry
            // is added.
            btnCancel.Click += delegate
            {
                Android.Support.V4.App.Fragment dealerListForSetMulitiple = new DealerListForSetMultiplier();
                Android.Support.V4.App.FragmentTransaction ft = this.FragmentManager.BeginTransaction();
                ft.Replace(Resource.Id.fragment_container, dealerListForSetMulitiple);
                ft.Commit();
            };
            // Refuses to save while the placeholder is selected; otherwise the call carries
            // PK_SetMultipleId as set by the last spinner selection.
            btnSave.Click += async delegate
            {
                if (sppinerContest.SelectedItemPosition == 0)
                {
                    ES.DMoral.ToastyLib.Toasty.Error(this.Context, "Please Select Contest.", 4).Show();
                    return;
                }
                progress = new ProgressDialog(this.Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.SetMessage("Please wait...");
                progress.SetIcon(Resource.Drawable.icon);
                progress.SetCancelable(false);
                progress.Show();
                // Empty text boxes are sent as "0", and other input is sent exactly as typed:
                // multiplier "", basis "5", haruf "" become "0", "5", "0".
                var dt1 = await MultiplierBasisInsertUpdateAnd(PK_SetMultipleId, DealerName, sppinerContest.SelectedItem.ToString(), string.IsNullOrEmpty(txtMultiplier.Text) ? "0" : txtMultiplier.Text, string.IsNullOrEmpty(txtBasis.Text) ? "0" : txtBasis.Text, cbstatus.Checked, string.IsNullOrEmpty(txtMultiplierHaruf.Text) ? "0" : txtMultiplierHaruf.Text);
                // Reads only the first result row, expecting IsSuccess and Msg columns; both
                // branches show Msg to the user.
                if (Convert.ToBoolean(dt1.Rows[0]["IsSuccess"]))
                {
                     // dt is refreshed before the form is reset, so the next spinner selection
                     // matches against the saved data rather than the old rows.
                     dt = await GetDealerMultiplierListDealerWiseAnd(DealerName);
                    GetMultiplierListDealerWise(dt);
                    PK_SetMultipleId = 0;
                    txtBasis.Text = string.Empty;
                    txtMultiplier.Text = string.Empty;
                    txtMultiplierHaruf.Text = string.Empty;
                    cbstatus.Checked = true;
                    // Returning to the placeholder leaves the form in insert mode with no contest
                    // chosen; if the spinner was already at position 0, the fields cleared above
                    // stay cleared.
                    sppinerContest.SetSelection(0);
                    ES.DMoral.ToastyLib.Toasty.Success(this.Context, dt1.Rows[0]["Msg"].ToString(), 4).Show();
                }
                else
                    ES.DMoral.ToastyLib.Toasty.Error(this.Context, dt1.Rows[0]["Msg"].ToString(), 4).Show();
                // Reached after either branch, so the dialog closes whether the save succeeded or
                // failed.
                progress.Hide();
            };
            return v;
        }
    }
}
