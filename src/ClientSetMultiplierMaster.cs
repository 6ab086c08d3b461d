/*
 * Lets a user view and edit one client's multiplier, basis, haruf multiplier and status for each
 * contest. OnCreateView binds the widgets, reads PK_ClientId and ClientName from Arguments, and
 * wires the Cancel and Save buttons. While IsContestPopulated is false, OnResume fills the contest
 * spinner and loads the client's saved rows into dt, which GetMultiplierListClientWise draws as a
 * table. Picking a contest looks that contest up in dt by DrawName and fills the form, or leaves
 * it blank. Save sends the form to BMSD_ClientMultiplierBasisInsertUpdateAnd and, on success,
 * reloads dt and redraws the table.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;
using static AccountingContestManagementSystem.DataBaseLayer.sqlDatabaseClass;
using System.Collections.Generic;
using System.Data;
using Android.Text;
using Android.Content;
using ES.DMoral.ToastyLib;
using Android.App;
using Android.Graphics;

namespace AccountingContestManagementSystem
{
    class ClientSetMultiplierMaster : Android.Support.V4.App.Fragment
    {
        Button btnSave, btnCancel;
        int PK_ClientId;
        TableLayout tblDealerLedgerDetails;
        TableRow tblDealerLedgerRow;
        Spinner sppinerContest;
        EditText txtMultiplier,txtBasis,txtMultiplierHaruf;
        CheckBox cbstatus;
        Android.Views.View v;
        ProgressDialog progress;
        /// <summary>
        /// Set to true only when a non-empty contest list arrives, so an empty result makes the
        /// next OnResume fetch contests and rows again.
        /// </summary>
        bool IsContestPopulated;
        /// <summary>
        /// Static, so one list is shared by every instance of this fragment, and each load replaces
        /// it.
        /// </summary>
        static List<CurrentContestWithBlockingDetails> currentContests;
        /// <summary>
        /// Holds the client's saved rows. The table, the spinner lookup and the Save refresh all
        /// read this same field.
        /// </summary>
        DataTable dt;
        /// <summary>
        /// Zero goes with the "SAVE" label. A nonzero value is the id copied from the matching dt
        /// row, and it goes with "UPDATE". This value is passed to the insert/update call.
        /// </summary>
        int PK_SetMultiplierId;
        string ClientName;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public async override void OnResume()
        {
            base.OnResume();
            // A new non-cancelable dialog is built on every resume. It is hidden only after the
            // awaited loads finish, or straight away when the load block is skipped.
            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(Resource.Drawable.mainlogo);
            progress.SetCancelable(false);
            progress.Show();
            // Once contests have loaded, returning to this fragment skips both the contest fetch
            // and the row fetch.
            if (!IsContestPopulated)
            {
                currentContests = new List<CurrentContestWithBlockingDetails>();
                List<CurrentContestWithBlockingDetails> contestMasters = await GetCurrentContestWithBlockingDetailsAndroid();
                currentContests = contestMasters;
                if (currentContests.Count > 0)
                {
                    IsContestPopulated = true;
                }
                // The spinner is filled before dt is loaded. The lookup inside its handler only
                // touches dt once a real contest, not the placeholder, is selected.
                fillContestSpinner(currentContests);
                #region tblSetMultiplier

                dt = await GetDealerMultiplierListClientWiseAnd(PK_ClientId);
                GetMultiplierListClientWise(dt);
                #endregion tblSetMultiplier
            }
            progress.Hide();
        }
        /// <summary>
        /// Clears the table, then adds a header row of six columns. Each row of dt then gets one
        /// row with a running number and the DrawName, Multiplier, Basis, MultiplierHaruf and
        /// StatusText columns. If dt has no rows, only the header is shown.
        /// </summary>
        void GetMultiplierListClientWise(DataTable dt)
        {
            // Clearing first keeps a redraw after Save from stacking a second copy of the table
            // below the first.
            if (tblDealerLedgerDetails.ChildCount > 0)
            {
                tblDealerLedgerDetails.RemoveAllViews();
            }

            tblDealerLedgerRow = new TableRow(Context);
            tblDealerLedgerRow.WeightSum = 6;
            // One LayoutParams instance with weight 1 is shared by every cell. With WeightSum 6 on
            // the header, the six header cells get equal shares of the width.
            TableRow.LayoutParams tparams = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            tparams.Weight = 1;
            TextView Contest1 = new TextView(Context);
            Contest1.Text = "SN";
            Contest1.SetWidth(40);
            Contest1.SetHeight(100);
            Contest1.TextSize = 10;
            Contest1.Gravity = GravityFlags.CenterVertical | GravityFlags.CenterHorizontal;
            Contest1.SetTypeface(null, TypefaceStyle.Bold);
            Contest1.SetTextColor(Color.Black);
            Contest1.LayoutParameters = tparams;

            TextView Box = new TextView(Context);
            Box.Text = "DRAW";
            Box.SetWidth(200);
            Box.SetHeight(100);
            Box.TextSize = 10;
            Box.Gravity = GravityFlags.CenterVertical | GravityFlags.CenterHorizontal;
            Box.SetTypeface(null, TypefaceStyle.Bold);
            Box.SetTextColor(Color.Black);
            Box.LayoutParameters = tparams;

            TextView ML = new TextView(Context);
            ML.Text = "MULTIPLIER";
            ML.SetWidth(200);
            ML.SetHeight(100);
            ML.TextSize = 10;
            ML.Gravity = GravityFlags.CenterVertical | GravityFlags.CenterHorizontal;
            ML.SetTypeface(null, TypefaceStyle.Bold);
            ML.SetTextColor(Color.Black);
            ML.LayoutParameters = tparams;

            TextView BL = new TextView(Context);
            BL.Text = "Basis";
            BL.SetWidth(200);
            BL.SetHeight(100);
            BL.TextSize = 10;
            BL.Gravity = GravityFlags.CenterVertical | GravityFlags.CenterHorizontal;
            BL.SetTypeface(null, TypefaceStyle.Bold);
            BL.SetTextColor(Color.Black);
            BL.LayoutParameters = tparams;

            TextView VH = new TextView(Context);
            VH.Text = "HARUF M";
            VH.SetWidth(200);
            VH.SetHeight(100);
            VH.TextSize = 10;
            VH.Gravity = GravityFlags.CenterVertical | GravityFlags.CenterHorizontal;
            VH.SetTypeface(null, TypefaceStyle.Bold);
            VH.SetTextColor(Color.Black);
            VH.LayoutParameters = tparams;

            TextView VS = new TextView(Context);
            VS.Text = "STATUS";
            VS.SetWidth(200);
            VS.SetHeight(100);
            VS.TextSize = 10;
            VS.Gravity = GravityFlags.CenterVertical | GravityFlags.CenterHorizontal;
            VS.SetTypeface(null, TypefaceStyle.Bold);
            VS.SetTextColor(Color.Black);
            VS.LayoutParameters = tparams;
            tblDealerLedgerRow.AddView(Contest1);
            tblDealerLedgerRow.AddView(Box);
            tblDealerLedgerRow.AddView(ML);
            tblDealerLedgerRow.AddView(BL);
            tblDealerLedgerRow.AddView(VH);
            tblDealerLedgerRow.AddView(VS);
            tblDealerLedgerRow.SetBackgroundColor(Color.LightGray);
            tblDealerLedgerDetails.AddView(tblDealerLedgerRow);
            // Each data row is built in the same column order as the header, so the values line up
            // under their titles.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                tblDealerLedgerRow = new TableRow(Context);
                TextView sn = new TextView(Context);
                // The serial number comes from the loop index, not from the data. The third row (i
                // = 2) shows "3".
                sn.Text = (i + 1).ToString();
                sn.SetWidth(40);
                sn.SetHeight(100);
                sn.TextSize = 10;
                sn.Gravity = GravityFlags.CenterVertical | GravityFlags.CenterHorizontal;
                sn.SetTypeface(null, TypefaceStyle.Bold);
                sn.SetTextColor(Color.Black);

                sn.LayoutParameters = tparams;
                tparams.Weight = 1;
                TextView FontCharIdTv = new TextView(Context);
                FontCharIdTv.Text = dt.Rows[i]["DrawName"].ToString();
                FontCharIdTv.SetWidth(200);
                FontCharIdTv.SetHeight(100);
                FontCharIdTv.TextSize = 10;
                FontCharIdTv.Gravity = GravityFlags.CenterVertical | GravityFlags.CenterHorizontal;
                FontCharIdTv.SetTypeface(null, TypefaceStyle.Bold);
                FontCharIdTv.SetTextColor(Color.Black);
                FontCharIdTv.LayoutParameters = tparams;
                tparams.Weight = 1;

                TextView etFontChar = new TextView(Context);
                etFontChar.Text = dt.Rows[i]["Multiplier"].ToString();
                etFontChar.SetWidth(200);
                etFontChar.SetHeight(100);
                etFontChar.TextSize = 10;
                etFontChar.Gravity = GravityFlags.CenterVertical | GravityFlags.CenterHorizontal;
                etFontChar.SetTypeface(null, TypefaceStyle.Bold);
                etFontChar.SetTextColor(Color.Black);
                etFontChar.LayoutParameters = tparams;
                tparams.Weight = 1;

                TextView txtEnglish = new TextView(Context);
                txtEnglish.Text = dt.Rows[i]["Basis"].ToString();
                txtEnglish.SetWidth(200);
                txtEnglish.SetHeight(100);
                txtEnglish.TextSize = 10;
                txtEnglish.Gravity = GravityFlags.CenterVertical | GravityFlags.CenterHorizontal;
                txtEnglish.SetTypeface(null, TypefaceStyle.Bold);
                txtEnglish.SetTextColor(Color.Black);
                txtEnglish.LayoutParameters = tparams;
                tparams.Weight = 1;

                TextView type = new TextView(Context);
                type.Text = dt.Rows[i]["MultiplierHaruf"].ToString();
                type.SetWidth(200);
                type.SetHeight(100);
                type.TextSize = 10;
                type.Gravity = GravityFlags.CenterVertical | GravityFlags.CenterHorizontal;
                type.SetTypeface(null, TypefaceStyle.Bold);
                type.SetTextColor(Color.Black);
                type.LayoutParameters = tparams;
                tparams.Weight = 1;

                TextView status = new TextView(Context);
                status.Text = dt.Rows[i]["StatusText"].ToString();
                status.SetWidth(200);
                status.SetHeight(100);
                status.TextSize = 10;
                status.Gravity = GravityFlags.CenterVertical | GravityFlags.CenterHorizontal;
                status.SetTypeface(null, TypefaceStyle.Bold);
                status.SetTextColor(Color.Black);
                status.LayoutParameters = tparams;
                tblDealerLedgerRow.AddView(sn);
                tblDealerLedgerRow.AddView(FontCharIdTv);
                tblDealerLedgerRow.AddView(etFontChar);
                tblDealerLedgerRow.AddView(txtEnglish);
                tblDealerLedgerRow.AddView(type);
                tblDealerLedgerRow.AddView(status);
                tblDealerLedgerRow.SetBackgroundColor(Color.LightGray);

                // The LightGray set just above is always replaced here. Even indexes get the pale
                // colour and odd indexes get the pink, so i = 0 is pale and i = 1 is pink.
                if (i % 2 == 0)
                {
                    tblDealerLedgerRow.SetBackgroundColor(Color.Rgb(246, 249, 249));
                }
                else
                {
                    tblDealerLedgerRow.SetBackgroundColor(Color.Rgb(252, 221, 221));
                }

                tblDealerLedgerDetails.AddView(tblDealerLedgerRow);
            }
        }
        /// <summary>
        /// Builds an array one longer than the list, with a placeholder at index 0. With 3 contests
        /// the array has 4 entries, and contest i sits at position i + 1. The method then binds the
        /// array to the spinner and attaches the selection handler.
        /// </summary>
        void fillContestSpinner(List<CurrentContestWithBlockingDetails> currentContests)
        {
            #region Fill DrawBox spinner
            string[] contestArray = new string[currentContests.Count + 1];
            contestArray[0] = "--SELECT CONTEST--";
            for (int i = 0; i < currentContests.Count; i++)
            {
                contestArray[i + 1] = currentContests[i].DrawName;
            }
            ArrayAdapter<string> spinnerDRAW = new ArrayAdapter<string>(Context, Resource.Layout.support_simple_spinner_dropdown_item, contestArray);
            sppinerContest.Adapter = spinnerDRAW;
            // Each selection first resets the form to new-entry state: the "SAVE" label, id 0,
            // empty fields and a checked status box. Only after that does it look for saved
            // values.
            sppinerContest.ItemSelected += (sender, args) =>
            {
                btnSave.Text = "SAVE";
                PK_SetMultiplierId = 0;
                txtMultiplier.Text = string.Empty;
                txtBasis.Text = string.Empty;
                txtMultiplierHaruf.Text = string.Empty;
                cbstatus.Checked = true;
                // Position 0 is the placeholder, so the form stays in the cleared state set above.
                if (sppinerContest.SelectedItemPosition != 0)
                {
                    // Matching is by the displayed DrawName text. The first matching row wins, and
                    // the loop stops there.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (sppinerContest.SelectedItem.ToString() == dt.Rows[i]["DrawName"].ToString())
                        {
                            // The saved row's id is kept so that Save updates this record instead
                            // of inserting a new one.
                            PK_SetMultiplierId = Convert.ToInt32(dt.Rows[i]["PK_SetMultiplierId"]);
                            txtMultiplier.Text = dt.Rows[i]["Multiplier"].ToString();
                            txtBasis.Text = dt.Rows[i]["Basis"].ToString();
                            txtMultiplierHaruf.Text = dt.Rows[i]["MultiplierHaruf"].ToString();
                            // The status box takes the saved value when a row matches. Otherwise
                            // it stays at the default active value.
                            cbstatus.Checked = Convert.ToBoolean(dt.Rows[i]["IsActive"]);
                            btnSave.Text = "UPDATE";
                            break;
                        }
                    }
                }
            };
            #endregion Fill contest spinner

        }
        /// <summary>
        /// Everything the other methods use is bound here, so this must run before OnResume and the
        /// button handlers.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to its
            // container.
            v = inflater.Inflate(Resource.Layout.ClientSetMultiplierMaster, container, false);
            #region Fintership
            btnSave = v.FindViewById<Button>(Resource.Id.btnSave);
            btnCancel = v.FindViewById<Button>(Resource.Id.btnCancel);
            sppinerContest = v.FindViewById<Spinner>(Resource.Id.sppinerContest);
            tblDealerLedgerDetails = v.FindViewById<TableLayout>(Resource.Id.tblDealerLedgerDetails);
            txtMultiplier = v.FindViewById<EditText>(Resource.Id.txtMultiplier);
            txtBasis = v.FindViewById<EditText>(Resource.Id.txtBasis);
            txtMultiplierHaruf = v.FindViewById<EditText>(Resource.Id.txtMultiplierHaruf);
            cbstatus = v.FindViewById<CheckBox>(Resource.Id.cbstatus);
            cbstatus.Checked = true;
            #endregion Findership
            var bundles = Arguments;
            // Arguments must be set by the caller, since it is read without a null check. A
            // missing "PK_ClientId" key gives 0, and a missing "ClientName" key gives null.
            PK_ClientId = bundles.GetInt("PK_ClientId");
            ClientName = bundles.GetString("ClientName");

            ((AppCompatActivity)Activity).SupportActionBar.Title = ClientName;
            // Cancel swaps content_frame to ClientMasterList. No back-stack entry is added, so
            // Back does not return to this screen.
            btnCancel.Click += (object a, EventArgs e) =>
            {
                Android.Support.V4.App.Fragment nextFragment = new ClientMasterList();
                var trans = FragmentManager.BeginTransaction();
                trans.Replace(Resource.Id.content_frame, nextFragment);
                trans.Commit();
            };
            // Save needs a real contest selected. Empty text fields are sent as "0". For example,
            // Multiplier "2" with Basis and Haruf left blank sends "2", "0", "0". The outcome is
            // read from the first row of the returned table.
            btnSave.Click += async (object a, EventArgs e) =>
            {
                // This returns before any dialog is shown, so no dialog is left open when nothing
                // is selected.
                if (sppinerContest.SelectedItemPosition == 0)
                {
                    Toasty.Error(Context, "Please select Contest.", 4).Show();
                    return;
                }
                // This replaces the dialog reference held in the field. The one hidden below is
                // this new dialog.
                progress = new ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.SetMessage("Please wait...");
                progress.SetIcon(Resource.Drawable.mainlogo);
                progress.SetCancelable(false);
                progress.Show();
                DataTable dt1 = await BMSD_ClientMultiplierBasisInsertUpdateAnd(PK_SetMultiplierId, PK_ClientId, sppinerContest.SelectedItem.ToString()
                    , string.IsNullOrEmpty(txtMultiplier.Text) ? "0" : txtMultiplier.Text, string.IsNullOrEmpty(txtBasis.Text) ? "0" : txtBasis.Text, string.IsNullOrEmpty(txtMultiplierHaruf.Text) ? "0" : txtMultiplierHaruf.Text, cbstatus.Checked);
                // The result must have at least one row with IsSuccess and Msg columns. Msg is
                // shown in both the success and the error toast.
                if (Convert.ToBoolean(dt1.Rows[0]["IsSuccess"]))
                {
                    #region tblSetMultiplier
                    // Reloading dt is what lets a later spinner lookup see a newly inserted row
                    // and its id. Without it, selecting the same contest again would offer "SAVE"
                    // again.
                    dt = await GetDealerMultiplierListClientWiseAnd(PK_ClientId);
                    GetMultiplierListClientWise(dt);
                    #endregion tblSetMultiplier
                    PK_SetMultiplierId = 0;
                    txtBasis.Text = string.Empty;
                    txtMultiplier.Text = string.Empty;
                    txtMultiplierHaruf.Text = string.Empty;
                    cbstatus.Checked = true;
                    // Moving the spinner back to the placeholder returns the form to new-entry
                    // state. This matches the reset done just above.
                    sppinerContest.SetSelection(0);
                    Toasty.Success(Context, dt1.Rows[0]["Msg"].ToString(), 4).Show();
                }

                else
                {
                    Toasty.Error(Context, dt1.Rows[0]["Msg"].ToString(), 4).Show();
                }
                // Runs after both the success and the error branch, so the dialog is not left open
                // when the server reports a failure.
                progress.Hide();
            };
           
            // The returned view is also kept in v.
            return v;
        }

    }

}
