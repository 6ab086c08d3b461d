/*
 * Shows a temporary profit-and-loss report for a contest picked from a spinner, drawn as a table
 * of one row per dealer. OnResume fills the spinner once from the contest list, placing a
 * placeholder at position 0, so spinner position p maps to DrawList[p - 1]. OnCreateView binds the
 * views and registers the selection handler. The handler fetches a DataSet for the chosen contest,
 * groups its rows by dealer name and sums them into an intermediate DataTable, keeping running
 * totals in two TextViews. It then renders a header row and banded data rows. The handler relies
 * on DrawList, which OnResume fills, and OnResume relies on the spinner that OnCreateView binds.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using AccountingContestManagementSystem.DataBaseLayer;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;
using ES.DMoral.ToastyLib;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fragment = Android.Support.V4.App.Fragment;

namespace AccountingContestManagementSystem
{
    internal class TemporaryContestProfitLossReport: Fragment
    {
        /// <summary>
        /// Root view inflated in OnCreateView and returned to the fragment host.
        /// </summary>
        View v;
        TableLayout tblDealerLedgerDetails;
        TableRow tblDealerLedgerRow;
        /// <summary>
        /// A single field shared by OnResume and the selection handler; each creates a new dialog
        /// and overwrites this reference, so later Hide calls act on the most recent dialog.
        /// </summary>
        ProgressDialog progress;
        Spinner sppinerContest;
        EditText txtNumber;
        TextView txtViewTotal;
        /// <summary>
        /// Contests fetched in OnResume; index i here corresponds to spinner position i + 1 because
        /// position 0 holds the placeholder text.
        /// </summary>
        List<ContestListForTempResultDeclaration> DrawList;
        Android.App.AlertDialog dialog;
        string currentdrawDate = string.Empty;
        TextView txtViewTotalL;
        /// <summary>
        /// Keeps OnResume from reloading the contest list and resetting the spinner adapter each
        /// time the fragment resumes.
        /// </summary>
        bool IsContestPopulated = false;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

        }
        /// <summary>
        /// Inflates the layout, looks up the views and zeroes both totals. It also attaches the
        /// selection handler, which does all report loading and drawing.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Bundle i = this.Arguments;
            v = inflater.Inflate(Resource.Layout.TemporaryContestProfitLossReportLayout, container, false);
            tblDealerLedgerDetails = v.FindViewById<TableLayout>(Resource.Id.tblDealerLedgerDetails);

            txtNumber = v.FindViewById<EditText>(Resource.Id.txtNumber);
            txtViewTotal = v.FindViewById<TextView>(Resource.Id.txtViewTotal);
            sppinerContest = v.FindViewById<Spinner>(Resource.Id.sppinerContest);
            txtViewTotalL = v.FindViewById<TextView>(Resource.Id.txtViewTotalL);
            txtViewTotal.Text = "0";
            txtViewTotalL.Text = "0";
            // Async handler: it awaits the database call and then builds the table. It first
            // clears the table, the result box and both totals, so a previous contest's output
            // never remains, even when the placeholder is chosen.
            sppinerContest.ItemSelected += async (a, e) =>
            {

                if (tblDealerLedgerDetails.ChildCount > 0)
                {
                    tblDealerLedgerDetails.RemoveAllViews();
                }
                txtNumber.Text = string.Empty;
                txtViewTotal.Text = "0";
                txtViewTotalL.Text = "0";
                // Position 0 is the placeholder, so it only resets the action bar title and stops
                // without querying. Any other position puts that contest's name in the title.
                if (sppinerContest.SelectedItemPosition > 0)
                {
                    ((AppCompatActivity)this.Activity).SupportActionBar.Title = "TEMPORARY PL - " + DrawList[sppinerContest.SelectedItemPosition - 1].DrawName;
                }
                else
                {
                    ((AppCompatActivity)this.Activity).SupportActionBar.Title = "TEMPORARY PL";
                    return;
                }

                // The chosen contest's declared result is shown in txtNumber, and that text is
                // then passed to the report query.
                txtNumber.Text = DrawList[sppinerContest.SelectedItemPosition - 1].DeclaredResult;

                txtViewTotal.Text = "0";
                txtViewTotalL.Text = "0";
                if (tblDealerLedgerDetails.ChildCount > 0)
                {
                    tblDealerLedgerDetails.RemoveAllViews();
                }
                // Intermediate table holding one row per dealer. Numeric results are stored as
                // text, and the untyped Basis column defaults to string. Rendering later reads
                // cells from this table by column name.
                DataTable reportTable = new DataTable();
                reportTable.Columns.Add("UserName", typeof(string));
                reportTable.Columns.Add("SheetTime", typeof(string));
                reportTable.Columns.Add("DEALERS", typeof(string));
                reportTable.Columns.Add("TOTAL BET", typeof(string));
                reportTable.Columns.Add("K", typeof(string));
                reportTable.Columns.Add("H", typeof(string));
                reportTable.Columns.Add("PROFIT LOSS", typeof(string));
                reportTable.Columns.Add("Basis");
                reportTable.Columns.Add("IsBasisDealer", typeof(bool));
                reportTable.Columns.Add("IsVIP", typeof(bool));
                // The dialog is made non-cancelable so it stays up until a Hide call on the error,
                // empty-result or completion path.
                progress = new ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.SetMessage("Please wait...");
                progress.SetIcon(Resource.Drawable.icon_loading);
                progress.SetCancelable(false);
                progress.Show();
                DataSet reportData = new DataSet();
                try
                {
                    // The query receives the spinner's text (the contest name), the contest's draw
                    // date, the declared result and the draw id. Only this call is inside the try;
                    // on failure the dialog is hidden, an error toast is shown and nothing is
                    // drawn.
                    reportData = await sqlDatabaseClass.LT_GetProfitLossReportTemporaryResult(sppinerContest.SelectedItem.ToString(), DrawList[sppinerContest.SelectedItemPosition - 1].DrawDate, txtNumber.Text, DrawList[sppinerContest.SelectedItemPosition - 1].PK_DrawId);
                }
                catch (Exception)
                {
                    progress.Hide();
                    Toasty.Error(this.Context, "Unable to load report.", 4).Show();
                    return;
                }
                // Each distinct value of column 0 of the first result table is treated as a dealer
                // name and becomes exactly one output row.
                string[] dealerNames = reportData.Tables[0].AsEnumerable().Select(order => order.Field<string>(0)).Distinct().ToArray();
                for (int index = 0; index < dealerNames.Length; index++)
                {
                    // All source rows for the current dealer; every aggregate below is taken over
                    // this group.
                    var dealerRows = reportData.Tables[0].AsEnumerable().Where(order => order.Field<string>(0) == dealerNames[index]).Distinct();
                    // User name and sheet time come from the group's first row; later rows' values
                    // for these fields are not used.
                    var userName = dealerRows.CopyToDataTable().AsEnumerable().Select(row => Convert.ToString(row.Field<string>("UserName"))).ToArray().ElementAt(0).ToString();
                    var sheetTime = dealerRows.CopyToDataTable().AsEnumerable().Select(row => Convert.ToString(row.Field<string>("SheetTime"))).ToArray().ElementAt(0).ToString();
                    // Total bet is the sum of column 3, read as a double, over the dealer's rows.
                    var totalBet = dealerRows.CopyToDataTable().AsEnumerable().Select(row => Convert.ToDouble(row.Field<double>(3))).Sum().ToString();
                    // Columns 4 and 5 hold text shaped like "amount(count)". Splitting at '('
                    // gives the amount, and the part between '(' and ')' gives the count. For
                    // example, rows "250(5)" and "100(2)" give a K amount of 350 and a K count of
                    // 7. Every cell must contain both brackets for the count parse to succeed.
                    var kAmount = dealerRows.CopyToDataTable().AsEnumerable().Select(row => Convert.ToDouble(row.Field<string>(4).Split('(')[0])).Sum().ToString();
                    var kCount = dealerRows.CopyToDataTable().AsEnumerable().Select(row => Convert.ToDouble(row.Field<string>(4).Split('(')[1].Split(')')[0])).Sum().ToString();
                    var hAmount = dealerRows.CopyToDataTable().AsEnumerable().Select(row => Convert.ToDouble(row.Field<string>(5).Split('(')[0])).Sum().ToString();
                    var hCount = dealerRows.CopyToDataTable().AsEnumerable().Select(row => Convert.ToDouble(row.Field<string>(5).Split('(')[1].Split(')')[0])).Sum().ToString();
                    // Profit or loss is the sum of column 1 over the group and fills the PROFIT
                    // LOSS column.
                    var profitLoss = dealerRows.CopyToDataTable().AsEnumerable().Select(row => Convert.ToDouble(row.Field<double>(1))).Sum().ToString();
                    // Column 6 values are joined into one string with a percent sign after each
                    // value. For example, 10 and 20 become "10%,20%".
                    var basisValues = dealerRows.CopyToDataTable().AsEnumerable().Select(row => Convert.ToString(row.Field<double>(6))).ToArray();
                    var basisText = String.Join("%,", basisValues) + "%";
                    // The basis-dealer and VIP flags come from the group's first row and are later
                    // read back with Convert.ToBoolean when choosing colors.
                    var isBasisDealer = dealerRows.CopyToDataTable().AsEnumerable().Select(row => Convert.ToString(row.Field<bool>("IsBasisDealer"))).ToArray().ElementAt(0).ToString();
                    var isVip = dealerRows.CopyToDataTable().AsEnumerable().Select(row => Convert.ToString(row.Field<bool>("IsVIP"))).ToArray().ElementAt(0).ToString();
                    reportTable.Rows.Add(userName, sheetTime, dealerNames[index], totalBet, kAmount, hAmount, profitLoss, basisText, isBasisDealer, isVip);
                    // Running totals are kept only as TextView text: each pass parses the current
                    // text, adds this dealer's value and writes it back. For example, profits of
                    // -150 and 200 leave "-150" and then "50".
                    txtViewTotal.Text = (Convert.ToDouble(txtViewTotal.Text) + Convert.ToDouble(profitLoss)).ToString();
                    txtViewTotalL.Text = (Convert.ToDouble(txtViewTotalL.Text) + Convert.ToDouble(totalBet)).ToString();
                    // The color is reset after every dealer, so the final color reflects the final
                    // sum: red if negative, green for zero or above.
                    if (Convert.ToDouble(txtViewTotal.Text) < 0)
                    {
                        txtViewTotal.SetTextColor(Android.Graphics.Color.IndianRed);
                    }
                    else
                    {
                        txtViewTotal.SetTextColor(Android.Graphics.Color.DarkGreen);
                    }
                }

                // With no dealers, only a toast is shown. The header row is not added and the
                // table stays empty.
                if (reportTable.Rows.Count <= 0)
                {
                    Toasty.Error(this.Context, "No data found.", 4).Show();
                    progress.Hide();
                    return;
                }
                // Header row: WeightSum 7 matches the seven cells, each given weight 1 through the
                // shared cellLayoutParams. The data rows reuse the same cellLayoutParams.
                tblDealerLedgerRow = new TableRow(this.Context);
                tblDealerLedgerRow.WeightSum = 7;
                var cellLayoutParams = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                cellLayoutParams.LeftMargin = 1;
                cellLayoutParams.Weight = 1;
                // The header cells are bold, black and 50 tall. Their order (user, time, dealer,
                // total, K, H, PL) must match the order in which data cells are added to each row
                // below.
                var headerUser = new TextView(Context);
                headerUser.Text = "USER";
                headerUser.SetWidth(80);
                headerUser.SetHeight(50);
                headerUser.TextSize = 10;
                headerUser.Gravity = GravityFlags.Left;
                headerUser.SetTypeface(null, TypefaceStyle.Bold);
                headerUser.LayoutParameters = cellLayoutParams;
                headerUser.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));
                var headerTime = new TextView(Context);
                headerTime.Text = "TIME";
                headerTime.SetWidth(120);
                headerTime.SetHeight(50);
                headerTime.TextSize = 10;
                headerTime.Gravity = GravityFlags.Left;
                headerTime.SetTypeface(null, TypefaceStyle.Bold);
                headerTime.LayoutParameters = cellLayoutParams;
                headerTime.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));
                var headerDealer = new TextView(Context);
                headerDealer.Text = "SHEET.DEALER";
                headerDealer.SetWidth(200);
                headerDealer.SetHeight(50);
                headerDealer.TextSize = 10;
                headerDealer.Gravity = GravityFlags.Left;
                headerDealer.SetTypeface(null, TypefaceStyle.Bold);
                headerDealer.LayoutParameters = cellLayoutParams;
                headerDealer.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));
                var headerTotal = new TextView(Context);
                headerTotal.Text = "TOTAL";
                headerTotal.SetWidth(100);
                headerTotal.SetHeight(50);
                headerTotal.TextSize = 10;
                headerTotal.Gravity = GravityFlags.Left;
                headerTotal.SetTypeface(null, TypefaceStyle.Bold);
                headerTotal.LayoutParameters = cellLayoutParams;
                headerTotal.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));

                var headerK = new TextView(Context);
                headerK.Text = "K";
                headerK.SetWidth(50);
                headerK.SetHeight(50);
                headerK.TextSize = 10;
                headerK.Gravity = GravityFlags.Left;
                headerK.SetTypeface(null, TypefaceStyle.Bold);
                headerK.LayoutParameters = cellLayoutParams;
                headerK.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));

                var headerH = new TextView(Context);
                headerH.Text = "H";
                headerH.SetWidth(50);
                headerH.SetHeight(50);
                headerH.TextSize = 10;
                headerH.Gravity = GravityFlags.Left;
                headerH.SetTypeface(null, TypefaceStyle.Bold);
                headerH.LayoutParameters = cellLayoutParams;
                headerH.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));
                var headerPl = new TextView(Context);
                headerPl.Text = "PL";
                headerPl.SetWidth(80);
                headerPl.SetHeight(50);
                headerPl.TextSize = 10;
                headerPl.Gravity = GravityFlags.Left;
                headerPl.SetTypeface(null, TypefaceStyle.Bold);
                headerPl.LayoutParameters = cellLayoutParams;
                headerPl.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));

                tblDealerLedgerRow.AddView(headerUser);
                tblDealerLedgerRow.AddView(headerTime);
                tblDealerLedgerRow.AddView(headerDealer);
                tblDealerLedgerRow.AddView(headerTotal);
                tblDealerLedgerRow.AddView(headerK);
                tblDealerLedgerRow.AddView(headerH);
                tblDealerLedgerRow.AddView(headerPl);
                tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.LightGray);
                tblDealerLedgerDetails.AddView(tblDealerLedgerRow);
                // Each category has its own counter, so stripes alternate within a category even
                // when categories are interleaved. For example, rows basis, VIP, basis give the
                // first basis row a tint, the VIP row a tint and the second basis row white.
                int vipRowCount = 0;
                int basisRowCount = 0;
                int otherRowCount = 0;
                for (int rowIndex = 0; rowIndex < reportTable.Rows.Count; rowIndex++)
                {

                    // A new TableRow for each dealer; the field is reassigned each time, so it
                    // only ever refers to the row being built.
                    tblDealerLedgerRow = new TableRow(this.Context);

                    var cellUser = new TextView(Context);
                    cellUser.Text = reportTable.Rows[rowIndex]["UserName"].ToString();
                    cellUser.SetWidth(80);
                    cellUser.SetHeight(100);
                    cellUser.TextSize = 10;
                    cellUser.Gravity = GravityFlags.Left;
                    cellUser.SetTypeface(null, TypefaceStyle.Bold);
                    cellUser.LayoutParameters = cellLayoutParams;
                    // Basis-dealer rows use dark-green text in the user, dealer, total, K and H
                    // cells; the time cell is black for every row.
                    if (Convert.ToBoolean(reportTable.Rows[rowIndex]["IsBasisDealer"]))
                        cellUser.SetTextColor(Android.Graphics.Color.Rgb(36, 66, 22));
                    else
                        cellUser.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));

                    var cellTime = new TextView(Context);
                    cellTime.Text = reportTable.Rows[rowIndex]["SheetTime"].ToString();
                    cellTime.SetWidth(120);
                    cellTime.SetHeight(100);
                    cellTime.TextSize = 10;
                    cellTime.Gravity = GravityFlags.Left;
                    cellTime.SetTypeface(null, TypefaceStyle.Bold);
                    cellTime.LayoutParameters = cellLayoutParams;
                    cellTime.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));
                    var cellDealer = new TextView(Context);
                    cellDealer.Text = reportTable.Rows[rowIndex]["DEALERS"].ToString();
                    cellDealer.SetWidth(200);
                    cellDealer.SetHeight(100);
                    cellDealer.TextSize = 10;
                    cellDealer.Gravity = GravityFlags.Left;
                    cellDealer.SetTypeface(null, TypefaceStyle.Bold);
                    cellDealer.LayoutParameters = cellLayoutParams;
                    if (Convert.ToBoolean(reportTable.Rows[rowIndex]["IsBasisDealer"]))
                        cellDealer.SetTextColor(Android.Graphics.Color.Rgb(36, 66, 22));
                    else
                        cellDealer.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));
                    var cellTotal = new TextView(Context);
                    cellTotal.Text = reportTable.Rows[rowIndex]["TOTAL BET"].ToString();
                    cellTotal.SetWidth(100);
                    cellTotal.SetHeight(100);
                    cellTotal.TextSize = 10;
                    cellTotal.Gravity = GravityFlags.Left;
                    cellTotal.SetTypeface(null, TypefaceStyle.Bold);
                    cellTotal.LayoutParameters = cellLayoutParams;
                    if (Convert.ToBoolean(reportTable.Rows[rowIndex]["IsBasisDealer"]))
                        cellTotal.SetTextColor(Android.Graphics.Color.Rgb(36, 66, 22));
                    else
                        cellTotal.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));

                    var cellK = new TextView(Context);
                    cellK.Text = reportTable.Rows[rowIndex]["K"].ToString();
                    cellK.SetWidth(50);
                    cellK.SetHeight(100);
                    cellK.TextSize = 10;
                    cellK.Gravity = GravityFlags.Left;
                    cellK.SetTypeface(null, TypefaceStyle.Bold);
                    cellK.LayoutParameters = cellLayoutParams;
                    if (Convert.ToBoolean(reportTable.Rows[rowIndex]["IsBasisDealer"]))
                        cellK.SetTextColor(Android.Graphics.Color.Rgb(36, 66, 22));
                    else
                        cellK.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));

                    var cellH = new TextView(Context);
                    cellH.Text = reportTable.Rows[rowIndex]["H"].ToString();
                    cellH.SetWidth(50);
                    cellH.SetHeight(100);
                    cellH.TextSize = 10;
                    cellH.Gravity = GravityFlags.Left;
                    cellH.SetTypeface(null, TypefaceStyle.Bold);
                    cellH.LayoutParameters = cellLayoutParams;
                    if (Convert.ToBoolean(reportTable.Rows[rowIndex]["IsBasisDealer"]))
                        cellH.SetTextColor(Android.Graphics.Color.Rgb(36, 66, 22));
                    else
                        cellH.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));

                    var cellPl = new TextView(Context);
                    cellPl.Text = reportTable.Rows[rowIndex]["PROFIT LOSS"].ToString();
                    cellPl.SetWidth(80);
                    cellPl.SetHeight(100);
                    cellPl.TextSize = 10;
                    cellPl.Gravity = GravityFlags.Left;
                    cellPl.SetTypeface(null, TypefaceStyle.Bold);
                    cellPl.LayoutParameters = cellLayoutParams;
                    // The PL cell is green only when the value is strictly positive; zero and
                    // negative values are red. The footer total, by contrast, turns green at zero.
                    if (Convert.ToDouble(reportTable.Rows[rowIndex]["PROFIT LOSS"]) > 0)
                        cellPl.SetTextColor(Color.DarkGreen);
                    else
                        cellPl.SetTextColor(Color.IndianRed);

                    tblDealerLedgerRow.AddView(cellUser);
                    tblDealerLedgerRow.AddView(cellTime);
                    tblDealerLedgerRow.AddView(cellDealer);
                    tblDealerLedgerRow.AddView(cellTotal);
                    tblDealerLedgerRow.AddView(cellK);
                    tblDealerLedgerRow.AddView(cellH);
                    tblDealerLedgerRow.AddView(cellPl);
                    // The basis flag is checked first, so a row that is both basis and VIP is
                    // banded and counted as basis only.
                    if (Convert.ToBoolean(reportTable.Rows[rowIndex]["IsBasisDealer"]))
                    {
                        // Even counts in this category get the tint and odd counts get white,
                        // starting with the tint.
                        if (basisRowCount % 2 == 0)
                        {
                            tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(227, 251, 220));
                        }
                        else
                        {
                            tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(255, 255, 255));
                        }
                        basisRowCount++;
                    }
                    else if (Convert.ToBoolean(reportTable.Rows[rowIndex]["IsVIP"]))
                    {
                        if (vipRowCount % 2 == 0)
                        {
                            tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(222, 220, 251));
                        }
                        else
                        {
                            tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(255, 255, 255));
                        }
                        vipRowCount++;
                    }
                    else
                    {
                        // Rows that are neither basis nor VIP use their own tint and their own
                        // alternation counter.
                        if (otherRowCount % 2 == 0)
                        {
                            tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(251, 251, 220));
                        }
                        else
                        {
                            tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(255, 255, 255));
                        }
                        otherRowCount++;
                    }
                    // Rows are appended in reportTable order, which follows the order of the
                    // distinct dealer names in the result set.
                    tblDealerLedgerDetails.AddView(tblDealerLedgerRow);
                }
                // Hidden only after every row has been added, so the dialog covers the whole
                // build.
                progress.Hide();
            };
            return v;

        }
        /// <summary>
        /// Async void override: the base call runs first, then the dialog is shown on every resume
        /// while the contest list is fetched only once.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();
            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(Resource.Drawable.icon_loading);
            progress.SetCancelable(false);
            progress.Show();
            // On later resumes the existing adapter and selection are kept, and the dialog is just
            // shown and hidden.
            if (!IsContestPopulated)
            {
                DrawList = await sqlDatabaseClass.BMS_GetContestListForTempResultDeclaration();
                // The array is one longer than DrawList because slot 0 holds the placeholder. For
                // example, 3 contests give 4 entries, with contest i at slot i + 1.
                var adapter = new string[DrawList.Count + 1];
                adapter[0] = "--CONTEST--";
                for (int i = 0; i < DrawList.Count; i++)
                {
                    adapter[i + 1] = DrawList[i].DrawName.ToString();
                }
                // The adapter uses the app's spinner_item layout, and assigning it replaces any
                // previous item list on the spinner.
                var adapterArray = new ArrayAdapter<string>(this.Context, Resource.Layout.spinner_item, adapter);
                sppinerContest.Adapter = adapterArray;
            }
            // Set after the guarded block, so the list is loaded at most once for this fragment
            // instance.
            IsContestPopulated = true;
            progress.Hide();
        }
    }
}
