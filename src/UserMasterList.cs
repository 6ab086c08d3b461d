/*
 * Lists every user returned by the database layer as a table row with the name, an EDIT button and
 * a MAPPING button. EDIT opens UserMaster for that user. MAPPING opens a dialog of dealer check
 * boxes for that user. OnResume builds the rows once, guarded by IsUserPoppulated. MAPPING first
 * calls delarClicked to inflate and wire the dialog, then loads dList and draws one row per
 * dealer. The fragment itself watches the dialog's search box, and OnTextChanged redraws those
 * rows filtered by name. Every check box change is written back into dList, and the update button
 * sends the ticked dealer ids together with PK_UserIdSelected.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using AccountingContestManagementSystem.DataBaseLayer;
using ES.DMoral.ToastyLib;
using System;
using System.Collections.Generic;
using System.Data;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;
using AlertDialog = Android.App.AlertDialog;

namespace AccountingContestManagementSystem
{
    class UserMasterList : Fragment, ITextWatcher
    {
        View v;
        TableLayout tblContestDetails;
        TableRow tblContestDetailsRow;
        List<DataBaseLayer.ModelViews.UserMasterModel> UserList;
        Button btnAddNew;

        ProgressDialog progress;
        /// <summary>
        /// Set after the first fill, so a later OnResume on the same instance does not add the rows
        /// a second time.
        /// </summary>
        bool IsUserPoppulated;

        /// <summary>
        /// The dealers of the user whose MAPPING was last clicked. Their IsSelected flags decide
        /// what the update button sends, whatever rows are currently drawn.
        /// </summary>
        List<DataBaseLayer.sqlDatabaseClass.DealerListForUserMap> dList;
        /// <summary>
        /// Set while dList is loaded, and sent with the dealer ids by the update button.
        /// </summary>
        int PK_UserIdSelected;
        AlertDialog dialog;
        TableLayout tblDealerDetails;
        TableRow tblDealerDetailsRow;
        /// <summary>
        /// Inflated again on every MAPPING click by delarClicked, so each dialog starts with an
        /// empty dealer table.
        /// </summary>
        View UserDealerMapping;
        TextView txtTitle;
        EditText txtSearchDealer;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            v = inflater.Inflate(Resource.Layout.frg_userList, container, false);
            tblContestDetails = v.FindViewById<TableLayout>(Resource.Id.tblContestDetails);
            btnAddNew = v.FindViewById<Button>(Resource.Id.btnAddNew);
            // A new user is opened with id 0 and empty texts, and all four flags are true, so
            // every box starts checked.
            btnAddNew.Click += (a, e) =>
            {
                Bundle args = new Bundle();
                args.PutInt("PK_UserId", 0);
                args.PutString("UserName", string.Empty);
                args.PutString("Password",string.Empty);
                args.PutBoolean("IsActive", true);
                args.PutBoolean("IsBetAllowed", true);
                args.PutBoolean("IsBasisAllowed", true);
                args.PutBoolean("IsAdminRights", true);
                Fragment Ifragment = new UserMaster();
                Ifragment.Arguments = args;
                FragmentTransaction ift = FragmentManager.BeginTransaction();
                ift.Replace(Resource.Id.cl_ContestMaster, Ifragment);
                ift.Commit();
            };
            ((AppCompatActivity)Activity).SupportActionBar.Title = "USER MASTER LIST";
            return v;
        }
        /// <summary>
        /// Runs on each resume but fetches and builds the rows only once per instance. It is async
        /// void, so nothing awaits its completion.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();
            if (IsUserPoppulated == false)
            {

                progress = new ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.SetMessage("Please wait...");
                progress.SetIcon(Resource.Drawable.calculator);
                progress.SetCancelable(false);
                progress.Show();

                UserList = await sqlDatabaseClass.BMS_GetAllUserAnd();

                // Each row is inserted at index 0 further down, so the table shows users in
                // reverse list order: a list A, B, C appears as C, B, A.
                for (int i = 0; i < UserList.Count; i++)
                {
                    tblContestDetailsRow = new TableRow(Context);
                    // The three buttons share one layout params with weight 1, which fills this
                    // weight sum of 3.
                    tblContestDetailsRow.WeightSum = 3;
                    // Minus one is MATCH_PARENT for both width and height.
                    TableRow.LayoutParams lp = new TableRow.LayoutParams(-1, -1);
                    lp.Weight = 1;
                    Button txtUserName = new Button(Context);
                    txtUserName.Text = UserList[i].UserName;
                    txtUserName.SetWidth(550);
                    txtUserName.SetHeight(50);
                    txtUserName.TextSize = 15;
                    txtUserName.LayoutParameters = lp;
                    txtUserName.SetTextColor(Color.Black);
                    txtUserName.SetTypeface(null, TypefaceStyle.Bold);
                    txtUserName.Gravity = GravityFlags.Center;
                    txtUserName.SetBackgroundResource(Resource.Drawable.circle_mapping);

                    Button txtEdit = new Button(Context);
                    txtEdit.Text = "✎EDIT";
                    txtEdit.SetWidth(150);
                    txtEdit.SetHeight(50);
                    txtEdit.SetTypeface(null, TypefaceStyle.Bold);
                    txtEdit.Gravity = GravityFlags.Center;
                    txtEdit.TextSize = 15;
                    txtEdit.SetBackgroundResource(Resource.Drawable.circle_delar);
                    txtEdit.LayoutParameters = lp;
                    // Finds the user again by comparing the name button's text with UserList. A
                    // Bundle is built and a transaction committed for each user whose name
                    // matches.
                    txtEdit.Click += (sender, e) =>
                    {
                        progress = new ProgressDialog(Context);
                        progress.Indeterminate = true;
                        progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                        progress.SetMessage("Please wait...");
                        progress.SetIcon(Resource.Drawable.calculator);
                        progress.SetCancelable(false);
                        progress.Show();
                        for (int j = 0; j < UserList.Count; j++)
                        {
                            if (txtUserName.Text == UserList[j].UserName)
                            {
                                Bundle args = new Bundle();
                                args.PutInt("PK_UserId", UserList[j].PK_UserId);
                                args.PutString("UserName", UserList[j].UserName);
                                args.PutString("Password", UserList[j].Password);
                                args.PutBoolean("IsActive", UserList[j].IsActive);
                                args.PutBoolean("IsBetAllowed", UserList[j].IsBetAllowed);
                                args.PutBoolean("IsBasisAllowed", UserList[j].IsBasisAllowed);
                                args.PutBoolean("IsAdminRights", UserList[j].IsAdminRights);
                                Fragment Ifragment = new UserMaster();
                                Ifragment.Arguments = args;
                                FragmentTransaction ift = FragmentManager.BeginTransaction();
                                ift.Replace(Resource.Id.cl_ContestMaster, Ifragment);
                                ift.Commit();
                            }
                        }
                        progress.Hide();
                    };
                    Button btnView = new Button(Context);
                    btnView.Text = "MAPPING";
                    btnView.SetWidth(200);
                    btnView.SetHeight(50);
                    btnView.SetTypeface(null, TypefaceStyle.Bold);
                    btnView.Gravity = GravityFlags.Center;
                    btnView.TextSize = 15;
                    btnView.SetBackgroundResource(Resource.Drawable.circle_validate);
                    btnView.LayoutParameters = lp;
                    btnView.LayoutParameters = lp;
                    // delarClicked must run first, because it creates UserDealerMapping and
                    // txtTitle, which are used below. dList is reset to an empty list, so a name
                    // with no match leads to the NO DATA FOUND branch.
                    btnView.Click += async (sender, e) =>
                    {
                        progress = new ProgressDialog(Context);
                        progress.Indeterminate = true;
                        progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                        progress.SetMessage("Loading is Progress...");
                        progress.SetCancelable(false);
                        progress.Show();
                        delarClicked();
                        dList = new List<DataBaseLayer.sqlDatabaseClass.DealerListForUserMap>();
                        for (int j = 0; j < UserList.Count; j++)
                        {
                            if (txtUserName.Text == UserList[j].UserName)
                            {
                                // Each matching user's dealers replace dList, and their id and
                                // name become the selected user and the dialog title.
                                dList = await sqlDatabaseClass.BMS_GetAllDealerWithAssignStatus(UserList[j].PK_UserId);
                                PK_UserIdSelected = UserList[j].PK_UserId;
                                txtTitle.Text = UserList[j].UserName;
                            }
                        }
                        if (dList.Count <= 0)
                        {
                            Toasty.Error(Context, "NO DATA FOUND.", 4).Show();
                            progress.Hide();
                            return;
                        }
                        // Taken from the newly inflated dialog view, so earlier dialogs' rows are
                        // not reused.
                        tblDealerDetails = UserDealerMapping.FindViewById<TableLayout>(Resource.Id.tblDealerDetails);
                        for (int n = 0; n < dList.Count; n++)
                        {
                            tblDealerDetailsRow = new TableRow(Context);
                            tblDealerDetailsRow.WeightSum = 1;
                            TableRow.LayoutParams lpDealer = new TableRow.LayoutParams(-1, -1);
                            lpDealer.Weight = 1;
                            // A zero-size column that keeps the dealer id in the row. The check
                            // box is therefore child 1, which the check-all handler relies on.
                            TextView txtPK_DealerId = new TextView(Context);
                            txtPK_DealerId.Text = dList[n].PK_DealerId.ToString();
                            txtPK_DealerId.SetWidth(0);
                            txtPK_DealerId.SetHeight(0);
                            txtPK_DealerId.TextSize = 0;
                            txtPK_DealerId.LayoutParameters = lpDealer;
                            CheckBox txtDealerName = new CheckBox(Context);
                            txtDealerName.Text = dList[n].DealerName;
                            txtDealerName.SetWidth(1000);
                            txtDealerName.SetHeight(100);
                            txtDealerName.TextSize = 23;
                            txtDealerName.LayoutParameters = lpDealer;
                            txtDealerName.Checked = dList[n].IsSelected;
                            // Writes the new state into every dList entry whose DealerName equals
                            // this box's text. Dealers sharing a name change together.
                            txtDealerName.CheckedChange += (a, dr) =>
                            {
                                for (int k = 0; k < dList.Count; k++)
                                {
                                    if (dList[k].DealerName == txtDealerName.Text)
                                    {
                                        dList[k].IsSelected = txtDealerName.Checked;
                                    }
                                }
                            };
                            txtDealerName.SetTextColor(Color.Black);
                            tblDealerDetailsRow.AddView(txtPK_DealerId);
                            tblDealerDetailsRow.AddView(txtDealerName);
                            tblDealerDetailsRow.SetBackgroundColor(Color.Rgb(215, 235, 216));
                            tblDealerDetails.AddView(tblDealerDetailsRow);
                        }
                        progress.Hide();
                        var builder = new AlertDialog.Builder(Context);
                        builder.SetView(UserDealerMapping);
                        dialog = builder.Create();
                        dialog.SetCancelable(false);
                        dialog.Show();
                    };
                    // Users with admin rights get no MAPPING button. Invisible keeps the row's
                    // column layout intact.
                    if (UserList[i].IsAdminRights)
                    {
                        btnView.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        btnView.Visibility = ViewStates.Visible;
                    }
                    View border = new View(Context);
                    border.SetMinimumHeight(2);
                    border.SetBackgroundColor(Color.AntiqueWhite);
                    Android.Widget.RelativeLayout.LayoutParams lay = new RelativeLayout.LayoutParams(100,100);
                    border.LayoutParameters = lay;

                    tblContestDetailsRow.AddView(txtUserName);
                    tblContestDetailsRow.AddView(txtEdit);
                    tblContestDetailsRow.AddView(btnView);
                    tblContestDetailsRow.AddView(border);
                    tblContestDetailsRow.SetBackgroundColor(Color.Rgb(0, 172, 240));
                    // Index 0 puts this row above all rows added before it.
                    tblContestDetails.AddView(tblContestDetailsRow, 0);
                }
                IsUserPoppulated = true;
                progress.Hide();
            }
        }
        /// <summary>
        /// Inflates a new mapping dialog view and wires its search box, check-all box, update
        /// button and close button. The dialog itself is created and shown by the MAPPING handler
        /// after the dealer rows are added.
        /// </summary>
        private void delarClicked()
        {
            UserDealerMapping = LayoutInflater.Inflate(Resource.Layout.dil_dealerMap, null);
            var btnUpdateDealerMap = UserDealerMapping.FindViewById<Button>(Resource.Id.btnUpdateDealerMap);
            var btnClose = UserDealerMapping.FindViewById<Button>(Resource.Id.btnCancel);
            txtTitle = UserDealerMapping.FindViewById<TextView>(Resource.Id.txtTitle);
            txtSearchDealer = UserDealerMapping.FindViewById<EditText>(Resource.Id.txtSearchDealer);
            // Every keystroke in the search box calls this fragment's OnTextChanged, which redraws
            // the dealer rows.
            txtSearchDealer.AddTextChangedListener(this);
            CheckBox cbCheckAll = UserDealerMapping.FindViewById<CheckBox>(Resource.Id.cbCheckAll);
            // Ticks or clears only the rows currently in the table, so after a search filter only
            // the matching dealers change. Setting Checked fires each box's CheckedChange, which
            // updates dList.
            cbCheckAll.Click += (sender, e) =>
            {
                for (int i = 0; i < tblDealerDetails.ChildCount; i++)
                {
                    TableRow tableRow = (TableRow)tblDealerDetails.GetChildAt(i);
                    CheckBox con = (CheckBox)tableRow.GetChildAt(1);
                    con.Checked = cbCheckAll.Checked;
                }
            };
            btnUpdateDealerMap.Click += async (sender, e) =>
            {
                try
                {
                    progress = new ProgressDialog(Context);
                    progress.Indeterminate = true;
                    progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progress.SetMessage("Loading is Progress...");
                    progress.SetCancelable(false);
                    progress.Show();
                    // Each selected id is appended after a comma, so ids 4 and 9 give ",4,9". With
                    // nothing selected, an empty string is sent.
                    string PK_DealerIds = string.Empty;
                    for (int i = 0; i < dList.Count; i++)
                    {
                        if (dList[i].IsSelected)
                        {
                            PK_DealerIds = PK_DealerIds + "," + dList[i].PK_DealerId.ToString();
                        }
                    }
                    DataTable dt = await sqlDatabaseClass.BMS_InsertUpdateDealerUserDrawMapping(PK_UserIdSelected, PK_DealerIds);
                    if (Convert.ToBoolean(dt.Rows[0]["IsSuccess"]))
                    {
                        Toasty.Success(Context, dt.Rows[0]["Msg"].ToString(), 4).Show();
                        // The dialog closes only on success. After an error message it stays open
                        // so the choices can be changed.
                        dialog.Hide();
                    }
                    else
                    {
                        Toasty.Error(Context, dt.Rows[0]["Msg"].ToString(), 4).Show();
                    }
                    progress.Hide();
                }
                catch (Exception ex)
                {
                    Toasty.Error(Context, ex.Message.ToString(), 4).Show();
                    progress.Hide();
                    dialog.Hide();
                }
            };
            // Clears the drawn rows before hiding the dialog; an exception from the clear is
            // ignored so the dialog still closes.
            btnClose.Click += (sender, e) =>
            {
                try
                {
                    tblDealerDetails.RemoveAllViews();
                }
                catch
                {

                }
                dialog.Hide();
            };
        }

        public void AfterTextChanged(IEditable s)
        {
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {
        }

        /// <summary>
        /// Clears the table and redraws one row for each dealer whose upper-cased name contains the
        /// upper-cased search text. An empty search shows them all, and "ab" matches "Cabin". Boxes
        /// start from dList's IsSelected, so ticks made before filtering survive.
        /// </summary>
        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            tblDealerDetails.RemoveAllViews();
            for (int i = 0; i < dList.Count; i++)
            {
                if ((string.IsNullOrEmpty(txtSearchDealer.Text) || dList[i].DealerName.ToUpper().Contains(txtSearchDealer.Text.ToUpper())))
                {
                    tblDealerDetailsRow = new TableRow(Context);
                    tblDealerDetailsRow.WeightSum = 1;
                    TableRow.LayoutParams lp = new TableRow.LayoutParams(-1, -1);
                    lp.Weight = 1;
                    TextView txtPK_DealerId = new TextView(Context);
                    txtPK_DealerId.Text = dList[i].PK_DealerId.ToString();
                    txtPK_DealerId.SetWidth(0);
                    txtPK_DealerId.SetHeight(0);
                    txtPK_DealerId.TextSize = 0;
                    txtPK_DealerId.LayoutParameters = lp;
                    CheckBox txtDealerName = new CheckBox(Context);
                    txtDealerName.Text = dList[i].DealerName;
                    txtDealerName.SetWidth(1000);
                    txtDealerName.SetHeight(100);
                    txtDealerName.TextSize = 23;
                    txtDealerName.LayoutParameters = lp;
                    txtDealerName.Checked = dList[i].IsSelected;
                    // Same write-back as in the MAPPING handler: every dList entry whose name
                    // equals this box's text takes its new state.
                    txtDealerName.CheckedChange += (a, e) =>
                    {
                        for (int k = 0; k < dList.Count; k++)
                        {
                            if (dList[k].DealerName == txtDealerName.Text)
                            {
                                dList[k].IsSelected = txtDealerName.Checked;
                            }
                        }
                    };
                    txtDealerName.SetTextColor(Color.Black);
                    tblDealerDetailsRow.AddView(txtPK_DealerId);
                    tblDealerDetailsRow.AddView(txtDealerName);
                    tblDealerDetailsRow.SetBackgroundColor(Color.Rgb(215, 235, 216));
                    tblDealerDetails.AddView(tblDealerDetailsRow);
                }
               
            }
        }
    }
}
