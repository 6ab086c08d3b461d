/*
 * Shows one dealer's per-contest ledger for a chosen day as a table. OnResume and OnDateSet fill
 * the dealer spinner for the date in txtDate. Picking a dealer runs GetDealerLedgerDateWiseAnd on
 * a pool thread, which groups query rows by contest into DealerLedger entries and appends a totals
 * entry. The handler then draws a header row and one row per entry, and fills the balance labels
 * from a second result table. txtDate keeps the date as dd-MM-yyyy and each query receives it as
 * dd/MM/yyyy. OnCreateView must run first, because the other methods use the views it finds.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AccountingContestManagementSystem.DataBaseLayer;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;
using ES.DMoral.ToastyLib;
using System;
using Android.Support.V4.App;
using Android.Support.V7.App;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Android.Runtime;
using Android.Locations;
using System.Collections.Generic;
using System.Globalization;

namespace AccountingContestManagementSystem
{
    /// <summary>
    /// Acts as its own date-set listener, so the picker opened from txtDate calls back into
    /// OnDateSet.
    /// </summary>
    class DealerLedgerByAdmin : Android.Support.V4.App.Fragment,DatePickerDialog.IOnDateSetListener
    {
        View v;
        TableLayout tblDealerLedgerDetails;
        TableRow tblDealerLedgerRow;
        /// <summary>
        /// Filled by GetDealerLedgerDateWiseAnd; when not empty, its last entry is the totals entry
        /// and every earlier entry stands for one contest.
        /// </summary>
        List<DealerLedger> DealerLedgerDrawWise;
        /// <summary>
        /// Shared by OnResume, OnDateSet and the spinner handler; each replaces it with a new
        /// non-cancelable dialog, so Hide must be reached on every exit path or the screen stays
        /// blocked.
        /// </summary>
        ProgressDialog progress;
        Spinner sppinerDealer;
        TextView txtDate;
        TextView txtFinalBalanceAmt;
        TextView txtPreviousBalance;
        /// <summary>
        /// When true, OnResume skips reloading the dealer list; OnDateSet reloads it regardless of
        /// this flag.
        /// </summary>
        bool IsContestPopulated;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var s = Arguments;
            v = inflater.Inflate(Resource.Layout.D_LedgerByAdminFragment, container, false);
            tblDealerLedgerDetails = v.FindViewById<TableLayout>(Resource.Id.tblDealerLedgerByDate);
            txtDate = v.FindViewById<TextView>(Resource.Id.txtActionDate);
            // Starts on today's date. The dd-MM-yyyy form must be kept, because the click handler
            // parses it back with that exact pattern and both queries swap its dashes for slashes.
            txtDate.Text = DateTime.Now.ToString("dd-MM-yyyy");
            txtFinalBalanceAmt = v.FindViewById<TextView>(Resource.Id.txtFinalBalABC);
            txtPreviousBalance = v.FindViewById<TextView>(Resource.Id.txtPreviousBalDMS);
            txtDate.Click += delegate
            {
                // Opens the picker on the date already shown; ParseExact throws if txtDate ever
                // holds anything other than dd-MM-yyyy.
                DatePickerDialogFragment frag = new DatePickerDialogFragment(Activity, DateTime.ParseExact(txtDate.Text, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture), this);
                frag.Show(FragmentManager, "date");
            };
            sppinerDealer = v.FindViewById<Spinner>(Resource.Id.sppinDealerName);
            // Runs on each spinner selection, including the placeholder at index 0.
            sppinerDealer.ItemSelected += async delegate
            {
                // The labels are reset first so a failed or empty load never leaves the previous
                // dealer's balances on screen.
                txtFinalBalanceAmt.Text = "Final Bal:";
                txtPreviousBalance.Text = "Previous Bal:";
                // Position 0 is the "--DEALER--" placeholder added by OnResume and OnDateSet, so
                // choosing it only clears the table.
                if (sppinerDealer.SelectedItemPosition == 0)
                {
                    if (tblDealerLedgerDetails.ChildCount > 0)
                    {
                        tblDealerLedgerDetails.RemoveAllViews();
                    }
                    return;
                }
                progress = new ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.SetMessage("Please wait...");
                progress.SetIcon(Resource.Drawable.am_logo);
                progress.SetCancelable(false);
                progress.Show();
                // Old rows are cleared before loading so a new dealer's ledger is never drawn
                // beneath the previous one.
                if (tblDealerLedgerDetails.ChildCount > 0)
                {
                    tblDealerLedgerDetails.RemoveAllViews();
                }
                // A fresh list is handed to the loader, which appends to it on a pool thread; it
                // is read only after the await, once that work has finished.
                this.DealerLedgerDrawWise = new List<DealerLedger>();
                DataTable dt;
                try
                {
                    // The spinner text is the dealer name, and the date is sent as dd/MM/yyyy. An
                    // exception from the query or from a column cast inside the task surfaces here
                    // and is caught below.
                    dt = await GetDealerLedgerDateWiseAnd(sppinerDealer.SelectedItem.ToString(), txtDate.Text.Replace('-', '/'), DealerLedgerDrawWise);
                }
                catch (Exception)
                {
                    progress.Hide();
                    Toasty.Error(Context, "Unable to load ledger.", 4).Show();
                    return;
                }
                // Balances come from the first row of the second result table and are shown only
                // when that table has rows and at least one contest was found.
                if (dt.Rows.Count > 0 && DealerLedgerDrawWise.Count > 0)
                {
                    txtFinalBalanceAmt.Text = "Final Bal: " + dt.Rows[0]["balanceAmount"].ToString();
                    txtPreviousBalance.Text = "Previous Bal: " + dt.Rows[0]["PreviousBalance"].ToString();
                }
                // An empty list means the first result table had no rows, so neither the header
                // nor any rows are drawn.
                if (DealerLedgerDrawWise.Count <= 0)
                {
                    Toasty.Error(Context, "No data found.", 4).Show();
                    progress.Hide();
                    return;
                }
                // The header row has WeightSum 6, and each of its six cells takes weight 1 through
                // the shared param, so they split the row in equal shares.
                tblDealerLedgerRow = new TableRow(Context);
                tblDealerLedgerRow.WeightSum = 6;
                TableRow.LayoutParams param = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                param.Weight = 1;
                TextView txt_obj_player_City = new TextView(Context);
                txt_obj_player_City.Text = "SN";
                txt_obj_player_City.SetWidth(100);
                txt_obj_player_City.SetHeight(100);
                txt_obj_player_City.TextSize = 10;
                txt_obj_player_City.Gravity = GravityFlags.Left;
                txt_obj_player_City.Gravity = GravityFlags.Center;
                txt_obj_player_City.SetTypeface(null, TypefaceStyle.Bold);
                txt_obj_player_City.LayoutParameters = param;

                TextView txt_obj_playerName = new TextView(Context);
                txt_obj_playerName.Text = "CONTEST";
                txt_obj_playerName.SetWidth(230);
                txt_obj_playerName.SetHeight(100);
                txt_obj_playerName.TextSize = 10;
                txt_obj_playerName.Gravity = GravityFlags.Center;
                txt_obj_playerName.SetTypeface(null, TypefaceStyle.Bold);
                txt_obj_playerName.LayoutParameters = param;

                TextView txt_obj_playerMobile = new TextView(Context);
                txt_obj_playerMobile.Text = "POINTS";
                txt_obj_playerMobile.SetWidth(150);
                txt_obj_playerMobile.SetHeight(100);
                txt_obj_playerMobile.TextSize = 10;
                txt_obj_playerMobile.Gravity = GravityFlags.Center;
                txt_obj_playerMobile.SetTypeface(null, TypefaceStyle.Bold);
                txt_obj_playerMobile.LayoutParameters = param;

                TextView txt_obj_playerState = new TextView(Context);
                txt_obj_playerState.Text = "K";
                txt_obj_playerState.SetWidth(180);
                txt_obj_playerState.SetHeight(100);
                txt_obj_playerState.TextSize = 10;
                txt_obj_playerState.Gravity = GravityFlags.Center;
                txt_obj_playerState.SetTypeface(null, TypefaceStyle.Bold);
                txt_obj_playerState.LayoutParameters = param;

                TextView txt_obj_playerForAndroid = new TextView(Context);
                txt_obj_playerForAndroid.Text = "HARUF";
                txt_obj_playerForAndroid.SetWidth(180);
                txt_obj_playerForAndroid.SetHeight(100);
                txt_obj_playerForAndroid.TextSize = 10;
                txt_obj_playerForAndroid.Gravity = GravityFlags.Center;
                txt_obj_playerForAndroid.SetTypeface(null, TypefaceStyle.Bold);
                txt_obj_playerForAndroid.LayoutParameters = param;

                TextView txt_obj_playerForApple = new TextView(Context);
                txt_obj_playerForApple.Text = "P/L";
                txt_obj_playerForApple.SetWidth(150);
                txt_obj_playerForApple.SetHeight(100);
                txt_obj_playerForApple.TextSize = 10;
                txt_obj_playerForApple.Gravity = GravityFlags.Center;
                txt_obj_playerForApple.SetTypeface(null, TypefaceStyle.Bold);
                txt_obj_playerForApple.LayoutParameters = param;

                tblDealerLedgerRow.AddView(txt_obj_player_City);
                tblDealerLedgerRow.AddView(txt_obj_playerName);
                tblDealerLedgerRow.AddView(txt_obj_playerMobile);
                tblDealerLedgerRow.AddView(txt_obj_playerState);
                tblDealerLedgerRow.AddView(txt_obj_playerForAndroid);
                tblDealerLedgerRow.AddView(txt_obj_playerForApple);




                tblDealerLedgerRow.SetBackgroundColor(Color.LightGray);
                txt_obj_playerForApple.LayoutParameters = param;
                tblDealerLedgerDetails.AddView(tblDealerLedgerRow);

                // Draws one row per entry; the last entry is the totals entry appended by the
                // loader.
                for (int g = 0; g < DealerLedgerDrawWise.Count; g++)
                {
                    tblDealerLedgerRow = new TableRow(Context);
                    TextView obj_player_City = new TextView(Context);
                    // The totals row gets no serial number, while contest rows are numbered from
                    // 1. With three entries the labels are 1, 2 and blank.
                    if (g == DealerLedgerDrawWise.Count - 1)
                    {
                        obj_player_City.Text = string.Empty;
                    }
                    else
                    {
                        obj_player_City.Text = (g + 1).ToString();
                    }

                    obj_player_City.SetWidth(100);
                    obj_player_City.SetHeight(100);
                    obj_player_City.TextSize = 10;
                    obj_player_City.Gravity = GravityFlags.Center;
                    obj_player_City.SetTypeface(null, TypefaceStyle.Bold);
                    obj_player_City.LayoutParameters = param;

                    TextView obj_playerName = new TextView(Context);
                    // Only the text before the first underscore is shown, so "ABC_2" shows "ABC".
                    // A name with no underscore, such as "TOTAL = ", is shown whole.
                    obj_playerName.Text = (DealerLedgerDrawWise[g].draw_name.Split('_')).ElementAt(0);
                    obj_playerName.SetWidth(230);
                    obj_playerName.SetHeight(100);
                    obj_playerName.TextSize = 10;
                    obj_playerName.Gravity = GravityFlags.Center;
                    obj_playerName.SetTypeface(null, TypefaceStyle.Bold);
                    obj_playerName.LayoutParameters = param;

                    TextView obj_playerMobile = new TextView(Context);
                    obj_playerMobile.Text = DealerLedgerDrawWise[g].total_bet;
                    obj_playerMobile.SetWidth(150);
                    obj_playerMobile.SetHeight(100);
                    obj_playerMobile.TextSize = 10;
                    obj_playerMobile.Gravity = GravityFlags.Center;
                    obj_playerMobile.SetTypeface(null, TypefaceStyle.Bold);
                    obj_playerMobile.LayoutParameters = param;

                    TextView obj_playerState = new TextView(Context);
                    // On contest rows this reads like "200(-25)": the summed leading figure, with
                    // the summed bracketed figure in parentheses. The totals row holds only the
                    // leading figure.
                    obj_playerState.Text = DealerLedgerDrawWise[g].k_single;
                    obj_playerState.SetWidth(180);
                    obj_playerState.SetHeight(100);
                    obj_playerState.TextSize = 10;
                    obj_playerState.Gravity = GravityFlags.Center;
                    obj_playerState.SetTypeface(null, TypefaceStyle.Bold);
                    obj_playerState.LayoutParameters = param;

                    TextView obj_playerForAndroid = new TextView(Context);
                    obj_playerForAndroid.Text = DealerLedgerDrawWise[g].haruf;
                    obj_playerForAndroid.SetWidth(180);
                    obj_playerForAndroid.SetHeight(100);
                    obj_playerForAndroid.TextSize = 10;
                    obj_playerForAndroid.Gravity = GravityFlags.Center;
                    obj_playerForAndroid.SetTypeface(null, TypefaceStyle.Bold);
                    obj_playerForAndroid.LayoutParameters = param;

                    TextView obj_player_ForApple = new TextView(Context);
                    obj_player_ForApple.Text = DealerLedgerDrawWise[g].profit;
                    obj_player_ForApple.SetWidth(150);
                    obj_player_ForApple.SetHeight(100);
                    obj_player_ForApple.TextSize = 10;
                    obj_player_ForApple.Gravity = GravityFlags.Center;
                    obj_player_ForApple.SetTypeface(null, TypefaceStyle.Bold);
                    obj_player_ForApple.LayoutParameters = param;
                    tblDealerLedgerRow.AddView(obj_player_City);
                    tblDealerLedgerRow.AddView(obj_playerName);
                    tblDealerLedgerRow.AddView(obj_playerMobile);
                    tblDealerLedgerRow.AddView(obj_playerState);
                    tblDealerLedgerRow.AddView(obj_playerForAndroid);
                    tblDealerLedgerRow.AddView(obj_player_ForApple);
                    // The totals row stands out with a green background and dark blue text. Other
                    // rows use near-black text on backgrounds that alternate by index: light when
                    // g is even and pink when g is odd.
                    if (g == DealerLedgerDrawWise.Count - 1)
                    {
                        tblDealerLedgerRow.SetBackgroundColor(Color.Rgb(102, 180, 122));
                        obj_player_City.SetTextColor(Color.Rgb(15, 15, 105));
                        obj_playerName.SetTextColor(Color.Rgb(15, 15, 105));
                        obj_playerMobile.SetTextColor(Color.Rgb(15, 15, 105));
                        obj_playerState.SetTextColor(Color.Rgb(15, 15, 105));
                        obj_playerForAndroid.SetTextColor(Color.Rgb(15, 15, 105));
                        obj_player_ForApple.SetTextColor(Color.Rgb(15, 15, 105));
                    }
                    else
                    {
                        obj_player_City.SetTextColor(Color.Rgb(1, 1, 1));
                        obj_playerName.SetTextColor(Color.Rgb(1, 1, 1));
                        obj_playerMobile.SetTextColor(Color.Rgb(1, 1, 1));
                        obj_playerState.SetTextColor(Color.Rgb(1, 1, 1));
                        obj_playerForAndroid.SetTextColor(Color.Rgb(1, 1, 1));
                        obj_player_ForApple.SetTextColor(Color.Rgb(1, 1, 1));
                        if (g % 2 == 0)
                        {
                            tblDealerLedgerRow.SetBackgroundColor(Color.Rgb(246, 249, 249));
                        }
                        else
                        {
                            tblDealerLedgerRow.SetBackgroundColor(Color.Rgb(252, 221, 221));
                        }
                    }
                    tblDealerLedgerDetails.AddView(tblDealerLedgerRow);
                }
                // Reached on success; the catch branch and the no-data branch hide the dialog
                // themselves before returning.
                progress.Hide();
            };
            ((AppCompatActivity)Activity).SupportActionBar.Title = "DEALER LEDGER";
            return v;
        }
        string DrawName = string.Empty;

        public override async void OnResume()
        {
            base.OnResume();

            // The dialog blocks input while the dealer list for the shown date loads.
            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(Resource.Drawable.am_logo);
            progress.SetCancelable(false);
            progress.Show();
            if (!IsContestPopulated)
            {
                var dtStartingMaster = await sqlDatabaseClass.GetAllDealersForLedgerAnd(txtDate.Text.Replace("-", "/"));
                // One extra slot holds the "--DEALER--" placeholder at index 0, so dealer row i
                // lands at index i + 1; with two dealers the array has three items.
                string[] strArr = new string[dtStartingMaster.Rows.Count + 1];
                strArr[0] = "--DEALER--";
                for (int i = 0; i < (dtStartingMaster.Rows.Count); i++)
                {
                    strArr[i + 1] = dtStartingMaster.Rows[i]["DealerName"].ToString();
                }
                ArrayAdapter<string> adapter = new ArrayAdapter<string>(Context, Resource.Layout.J_ContestCharges_SpinnerLayout, strArr);
                // A new adapter replaces the spinner's choices; the ItemSelected handler treats
                // index 0 as no dealer chosen.
                sppinerDealer.Adapter = adapter;
            }
            progress.Hide();
        }
        /// <summary>
        /// Called by the picker once a date is confirmed; it stores that date, resets the balance
        /// labels and reloads the dealer list for that day.
        /// </summary>
        public async void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            txtFinalBalanceAmt.Text = "Final Bal:";
            txtPreviousBalance.Text = "Previous Bal:";
            // DatePicker months are zero-based, so a monthOfYear of 0 becomes month 1 here.
            txtDate.Text = new DateTime(year, monthOfYear + 1, dayOfMonth).ToString("dd-MM-yyyy");
            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(Resource.Drawable.am_logo);
            progress.SetCancelable(false);
            progress.Show();
            // Repeats the load done in OnResume, without the IsContestPopulated check, so the
            // dealer list always matches the newly chosen date.
            var dtStartingMaster = await sqlDatabaseClass.GetAllDealersForLedgerAnd(txtDate.Text.Replace("-", "/"));
            string[] strArr = new string[dtStartingMaster.Rows.Count + 1];
            strArr[0] = "--DEALER--";
            for (int i = 0; i < (dtStartingMaster.Rows.Count); i++)
            {
                strArr[i + 1] = dtStartingMaster.Rows[i]["DealerName"].ToString();
            }
            ArrayAdapter<string> adapter = new ArrayAdapter<string>(Context, Resource.Layout.J_ContestCharges_SpinnerLayout, strArr);
            sppinerDealer.Adapter = adapter;
            progress.Hide();
        }
        /// <summary>
        /// This runs the query on a pool thread and appends one entry per contest, plus a final
        /// totals entry, to the caller's list. It returns the second result table, which holds the
        /// balanceAmount and PreviousBalance columns. That table is returned even when the first table is empty, in
        /// which case nothing is added to the list.
        /// </summary>
        public static Task<DataTable> GetDealerLedgerDateWiseAnd(string userName, String txtDate, List<DealerLedger> DealerLedgerDrawWise)
        {
            // The caller's list is appended without locking, so the caller must not read it until
            // the returned task completes.
            return Task.Run(() =>
            {
                // The data set must hold at least two tables, the per-contest rows first and the
                // balances second; Tables[1] throws otherwise.
                DataSet Result1 = sqlDatabaseClass.GetDealerLedgerDateWiseByAdminAnd(userName, txtDate);
                DataTable drawWise = Result1.Tables[0];
                if (drawWise.Rows.Count != 0)
                {
                    // Contest names are the distinct values of column 0 in first-seen order, and
                    // that order sets the order of the rows on screen.
                    string[] drawarr = drawWise.AsEnumerable().Select(order => order.Field<string>(0)).Distinct().ToArray();
                    for (int i = 0; i < drawarr.Length; i++)
                    {
                        // filteredOrders holds only this contest's rows, and every aggregate below
                        // works on it.
                        DataTable filteredOrders = drawWise.AsEnumerable().Where(order => order.Field<string>(0) == drawarr[i]).Distinct().CopyToDataTable();
                        // Column casts are strict: column 1 must be int, columns 2 and 3 string,
                        // columns 4 and 7 decimal, column 5 byte and column 6 int, or Field throws
                        // InvalidCastException.
                        var TotalBet = filteredOrders.AsEnumerable().Sum(dr => Convert.ToDouble(dr.Field<int>(1))).ToString();
                        // Columns 2 and 3 hold text like "120(-35)". The part before '(' and the
                        // part inside the brackets are summed separately, so rows "120(-35)" and
                        // "80(10)" give 200 and -25, stored below as "200(-25)".
                        var K = filteredOrders.AsEnumerable().Sum(dr => Convert.ToDouble(dr.Field<string>(2).Split('(')[0])).ToString();
                        var KPL = filteredOrders.AsEnumerable().Sum(dr => Convert.ToDouble(dr.Field<string>(2).Split('(')[1].Split(')')[0])).ToString();

                        var Haruf = filteredOrders.AsEnumerable().Sum(dr => Convert.ToDouble(dr.Field<string>(3).Split('(')[0])).ToString();
                        var HarufPL = filteredOrders.AsEnumerable().Sum(dr => Convert.ToDouble(dr.Field<string>(3).Split('(')[1].Split(')')[0])).ToString();
                        var Profit = filteredOrders.AsEnumerable().Sum(dr => Convert.ToDouble(dr.Field<decimal>(4))).ToString();
                        var TotalReward = filteredOrders.AsEnumerable().Sum(dr => Convert.ToDouble(dr.Field<decimal>(7))).ToString();

                        // Each basis byte gets a percent sign, so bytes 10 and 20 become
                        // "10%,20%".
                        var basis = filteredOrders.AsEnumerable().Select(dr => Convert.ToString(dr.Field<byte>(5))).ToArray();
                        var BasisArr = String.Join("%,", basis) + "%";

                        var DrawRewardPoints = filteredOrders.AsEnumerable().Select(dr => Convert.ToString(dr.Field<int>(6))).ToArray();
                        var DrawRewardPointsArr = String.Join(",", DrawRewardPoints);


                        // Result stays "NA" if reading the Result column of the first row throws,
                        // as when the column is missing or its value is not a byte.
                        var Result = "NA";
                        try
                        {
                            Result = Convert.ToString(filteredOrders.AsEnumerable().Select(dr => Convert.ToString(dr.Field<byte>("Result"))).ToArray().ElementAt(0));
                        }
                        catch { }

                        DealerLedger dl = new DealerLedger();
                        dl.draw_name = drawarr[i];
                        dl.total_bet = TotalBet;
                        dl.k_single = K + "(" + KPL + ")";
                        dl.haruf = Haruf + "(" + HarufPL + ")";
                        dl.profit = Profit;
                        dl.Result = Convert.ToString(Result);
                        dl.basis = BasisArr;
                        DealerLedgerDrawWise.Add(dl);
                    }
                    var AllTotalBet = DealerLedgerDrawWise.AsEnumerable().Select(dr => Convert.ToDouble(dr.total_bet)).Sum().ToString();
                    // Only the part before '(' is summed for K and Haruf, so the totals entry
                    // carries no bracketed figure.
                    var AllTotalK = DealerLedgerDrawWise.AsEnumerable().Select(dr => Convert.ToDouble(dr.k_single.Split('(')[0])).Sum().ToString();
                    var AllTotalHaruf = DealerLedgerDrawWise.AsEnumerable().Select(dr => Convert.ToDouble(dr.haruf.Split('(')[0])).Sum().ToString();
                    var AllTotalProfit = DealerLedgerDrawWise.AsEnumerable().Select(dr => Convert.ToDouble(dr.profit)).Sum().ToString();

                    DealerLedger AllTotalDl = new DealerLedger();
                    AllTotalDl.draw_name = "TOTAL = ";
                    AllTotalDl.total_bet = AllTotalBet;
                    AllTotalDl.k_single = AllTotalK;
                    AllTotalDl.haruf = AllTotalHaruf;
                    AllTotalDl.profit = AllTotalProfit;
                    AllTotalDl.Result = "";
                    AllTotalDl.basis = "";
                    DealerLedgerDrawWise.Add(AllTotalDl);
                }
                // This table is returned whether or not any contest was found, so the caller
                // checks both it and the list before showing balances.
                return Result1.Tables[1];
            });
        }
    }
}
