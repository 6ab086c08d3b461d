/*
 * Shows a selected dealer's ledger for one date, one row per draw plus a total row. On resume, and
 * again after a new date is picked, a spinner is filled with dealer names for that date and
 * MainActivity.FK_Uid, with a placeholder at position 0. Choosing a dealer runs
 * GetDealerLedgerDateWiseAnd on a worker thread. That method groups the query rows by draw name
 * into DealerLedgerDrawWise, appends a total entry and returns the balance table. The selection
 * handler then rebuilds the TableLayout from that list. txtDate holds the dd-MM-yyyy text shared
 * by every query, which is sent with '/' in place of '-'.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using AccountingContestManagementSystem.DataBaseLayer;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;
using ES.DMoral.ToastyLib;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using APS = Android.Support.V4.App;

namespace AccountingContestManagementSystem
{
    /// <summary>
    /// A support-library fragment that also acts as the date-set listener, so the picker dialog it
    /// opens reports the chosen date back to OnDateSet.
    /// </summary>
    class DealerLedgerByUser : APS.Fragment, DatePickerDialog.IOnDateSetListener
    {
        View v;
        TableLayout tblDealerLedgerDetails;
        TableRow tblDealerLedgerRow;
        /// <summary>
        /// The ledger entries for the current dealer and date. The selection handler replaces this
        /// with a new list on each selection, and GetDealerLedgerDateWiseAnd fills it with one
        /// entry per draw and then a total entry last.
        /// </summary>
        List<DealerLedger> DealerLedgerDrawWise;
        /// <summary>
        /// Each load creates a new dialog here and hides it when that load ends, so only the most
        /// recent dialog is referenced.
        /// </summary>
        ProgressDialog progress;
        string DrawName = string.Empty;
        Spinner sppinerDealer;
        TextView txtDate;
        TextView txtFinalBalanceAmt;
        TextView txtPreviousBalance;
        /// <summary>
        /// OnResume reloads the dealer list only while this is false.
        /// </summary>
        bool IsContestPopulated = false;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var input = Arguments;
            v = inflater.Inflate(Resource.Layout.DealerLedgerByUser, container, false);

            tblDealerLedgerDetails = v.FindViewById<TableLayout>(Resource.Id.tbldealerledger);
            txtDate = v.FindViewById<TextView>(Resource.Id.txtDate);
            // The date starts as today in dd-MM-yyyy. This exact format is parsed again when the
            // picker opens, and queries turn it into dd/MM/yyyy by replacing each '-' with '/'.
            txtDate.Text = DateTime.Now.ToString("dd-MM-yyyy");
            txtFinalBalanceAmt = v.FindViewById<TextView>(Resource.Id.txtFinalBalanceAmt);
            txtPreviousBalance = v.FindViewById<TextView>(Resource.Id.txtPreviousBalance);
            txtDate.Click += (a, e) =>
              {
                  // The picker opens on the date currently shown. The exact-format parse needs
                  // txtDate to hold dd-MM-yyyy, which OnDateSet keeps. Passing this as the
                  // listener sends the result to OnDateSet.
                  var d = new DatePickerDialogFragment(Activity, DateTime.ParseExact(txtDate.Text, "dd-MM-yyyy", CultureInfo.InvariantCulture), this);
                  d.Show(base.FragmentManager, "date");
              };

            sppinerDealer = v.FindViewById<Spinner>(Resource.Id.sppinerdealer);
            sppinerDealer.ItemSelected += async (a, e) =>
             {
                 // Both labels are reset before any work, so a previous dealer's balances never
                 // stay on screen while a new one loads or when no data comes back.
                 txtFinalBalanceAmt.Text = "Final Bal:";
                 txtPreviousBalance.Text = "Previous Bal:";
                 // Position 0 is the "--DEALER--" placeholder that the dealer-list loaders put
                 // first. Choosing it only clears the table, with no query and no progress dialog.
                 if (sppinerDealer.SelectedItemPosition == 0)
                 {
                     if (tblDealerLedgerDetails.ChildCount > 0)
                     {
                         tblDealerLedgerDetails.RemoveAllViews();
                     }
                     return;
                 }
                 // A non-cancelable spinner dialog blocks input during the load. It is hidden on
                 // both the no-data path and the success path.
                 progress = new ProgressDialog(Context);
                 progress.Indeterminate = true;
                 progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                 progress.SetMessage("Please wait...");
                 progress.SetIcon(2131230835);
                 progress.SetCancelable(false);
                 progress.Show();
                 if (tblDealerLedgerDetails.ChildCount > 0)
                 {
                     tblDealerLedgerDetails.RemoveAllViews();
                 }
                 // A fresh list is handed to the worker method, which fills it off the UI thread.
                 // It is read only after the await, once the task has finished.
                 DealerLedgerDrawWise = new List<DealerLedger>();
                 // The dealer's displayed name is the query key, and the date is sent with
                 // slashes.
                 DataTable dt = await GetDealerLedgerDateWiseAnd(sppinerDealer.SelectedItem.ToString(), txtDate.Text.Replace('-', '/'), DealerLedgerDrawWise);
                 if (dt.Rows.Count > 0 && DealerLedgerDrawWise.Count > 0)
                 {
                     // The final and previous balances are set only when the balance table has
                     // rows and ledger entries exist.
                     txtFinalBalanceAmt.Text = "Final Bal: " + dt.Rows[0]["balanceAmount"].ToString();
                     txtPreviousBalance.Text = "Previous Bal: " + dt.Rows[0]["PreviousBalance"].ToString();
                 }
                 // An empty list means the ledger table had no rows, so the method added no total
                 // entry either. A toast is shown and no header row is built.
                 if (DealerLedgerDrawWise.Count <= 0)
                 {
                     Toasty.Error(Context, "No data found.", 4).Show();
                     progress.Hide();
                     return;
                 }
                 // Each of the six cells below uses paramsForHeaders with weight 1, so with
                 // WeightSum 6 they share the row width equally.
                 tblDealerLedgerRow = new TableRow(Context);
                 tblDealerLedgerRow.WeightSum = 6;
                 // One LayoutParams instance is shared by every header and data cell in the table.
                 TableRow.LayoutParams paramsForHeaders = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1);
                 TextView SN = new TextView(Context);
                 SN.Text = "SN";
                 SN.SetWidth(100);
                 SN.SetHeight(100);
                 SN.TextSize = 10;
                 SN.Gravity = GravityFlags.Left;
                 SN.Gravity = GravityFlags.Center;
                 SN.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                 SN.LayoutParameters = paramsForHeaders;

                 TextView contestName = new TextView(Context);
                 contestName.Text = "CONTEST";
                 contestName.SetWidth(230);
                 contestName.SetHeight(100);
                 contestName.TextSize = 10;
                 contestName.Gravity = GravityFlags.Center;
                 contestName.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                 contestName.LayoutParameters = paramsForHeaders;

                 TextView totalBet = new TextView(Context);
                 totalBet.Text = "POINTS";
                 totalBet.SetWidth(150);
                 totalBet.SetHeight(100);
                 totalBet.TextSize = 10;
                 totalBet.Gravity = GravityFlags.Center;
                 totalBet.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                 totalBet.LayoutParameters = paramsForHeaders;

                 TextView KSingle = new TextView(Context);
                 KSingle.Text = "K";
                 KSingle.SetWidth(180);
                 KSingle.SetHeight(100);
                 KSingle.TextSize = 10;
                 KSingle.Gravity = GravityFlags.Center;
                 KSingle.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                 KSingle.LayoutParameters = paramsForHeaders;

                 TextView Haruph = new TextView(Context);
                 Haruph.Text = "HARUF";
                 Haruph.SetWidth(180);
                 Haruph.SetHeight(100);
                 Haruph.TextSize = 10;
                 Haruph.Gravity = GravityFlags.Center;
                 Haruph.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                 Haruph.LayoutParameters = paramsForHeaders;

                 TextView PL = new TextView(Context);
                 PL.Text = "P/L";
                 PL.SetWidth(150); PL.SetHeight(100);
                 PL.TextSize = 10;
                 PL.Gravity = GravityFlags.Center;
                 PL.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                 PL.LayoutParameters = paramsForHeaders;

                 //add views to the header
                 tblDealerLedgerRow.AddView(SN);
                 tblDealerLedgerRow.AddView(contestName);
                 tblDealerLedgerRow.AddView(totalBet);
                 tblDealerLedgerRow.AddView(KSingle);
                 tblDealerLedgerRow.AddView(Haruph);
                 tblDealerLedgerRow.AddView(PL);
                 tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.LightGray);
                 PL.LayoutParameters = paramsForHeaders;
                 tblDealerLedgerDetails.AddView(tblDealerLedgerRow);//Add Header

                 // One table row is built per list entry, in list order, after the header row.
                 for (int i = 0; i < DealerLedgerDrawWise.Count; i++)
                 {
                     //create a new row
                     tblDealerLedgerRow = new TableRow(Context);

                     var sNHeading = new TextView(Context);
                     // The last entry is the total appended by GetDealerLedgerDateWiseAnd, so it
                     // gets no serial number. For example, three draws give a four-entry list
                     // numbered 1, 2, 3 and blank.
                     if (i == DealerLedgerDrawWise.Count - 1)
                     {
                         sNHeading.Text = string.Empty;
                     }
                     else
                     {
                         sNHeading.Text = (i + 1).ToString();
                     }

                     sNHeading.SetWidth(100);
                     sNHeading.SetHeight(100);
                     sNHeading.TextSize = 10;
                     sNHeading.Gravity = GravityFlags.Center;
                     sNHeading.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                     sNHeading.LayoutParameters = paramsForHeaders;

                     TextView animalName = new TextView(Context);
                     // Only the text before the first '_' is shown. "TOTAL = " contains no
                     // underscore, so it appears whole.
                     animalName.Text = DealerLedgerDrawWise[i].draw_name.Split('_').ElementAt(0);

                     animalName.SetWidth(230);
                     animalName.SetHeight(100);
                     animalName.TextSize = 10;
                     animalName.Gravity = GravityFlags.Center;
                     animalName.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                     animalName.LayoutParameters = paramsForHeaders;
                     TextView totalBets = new TextView(Context);
                     totalBets.Text = DealerLedgerDrawWise[i].total_bet;
                     totalBets.SetWidth(150);
                     totalBets.SetHeight(100);
                     totalBets.TextSize = 10;
                     totalBets.Gravity = GravityFlags.Center;
                     totalBets.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                     totalBets.LayoutParameters = paramsForHeaders;


                     TextView KSingles = new TextView(Context);
                     KSingles.Text = DealerLedgerDrawWise[i].k_single;
                     KSingles.SetWidth(180);
                     KSingles.SetHeight(100);
                     KSingles.TextSize = 10;
                     KSingles.Gravity = GravityFlags.Center;
                     KSingles.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                     KSingles.LayoutParameters = paramsForHeaders;

                     TextView Haruphs = new TextView(Context);
                     Haruphs.Text = DealerLedgerDrawWise[i].haruf;
                     Haruphs.SetWidth(180);
                     Haruphs.SetHeight(100);
                     Haruphs.TextSize = 10;
                     Haruphs.Gravity = GravityFlags.Center;
                     Haruphs.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                     Haruphs.LayoutParameters = paramsForHeaders;

                     TextView PLs = new TextView(Context);
                     PLs.Text = DealerLedgerDrawWise[i].profit;
                     PLs.SetWidth(150);
                     PLs.SetHeight(100);
                     PLs.TextSize = 10;
                     PLs.Gravity = GravityFlags.Center;
                     PLs.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                     PLs.LayoutParameters = paramsForHeaders;



                     //add views to the row
                     tblDealerLedgerRow.AddView(sNHeading);
                     tblDealerLedgerRow.AddView(animalName);
                     tblDealerLedgerRow.AddView(totalBets);
                     tblDealerLedgerRow.AddView(KSingles);
                     tblDealerLedgerRow.AddView(Haruphs);
                     tblDealerLedgerRow.AddView(PLs);

                     // The total row gets a green background with dark blue text. The other rows
                     // get near-black text on alternating backgrounds: near-white when the index
                     // is even, light pink when it is odd.
                     if (i == DealerLedgerDrawWise.Count - 1)
                     {
                         tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(102, 180, 122));
                         sNHeading.SetTextColor(Android.Graphics.Color.Rgb(15, 15, 105));
                         animalName.SetTextColor(Android.Graphics.Color.Rgb(15, 15, 105));
                         totalBets.SetTextColor(Android.Graphics.Color.Rgb(15, 15, 105));
                         KSingles.SetTextColor(Android.Graphics.Color.Rgb(15, 15, 105));
                         Haruphs.SetTextColor(Android.Graphics.Color.Rgb(15, 15, 105));
                         PLs.SetTextColor(Android.Graphics.Color.Rgb(15, 15, 105));
                     }
                     else
                     {
                         sNHeading.SetTextColor(Android.Graphics.Color.Rgb(1, 1, 1));
                         animalName.SetTextColor(Android.Graphics.Color.Rgb(1, 1, 1));
                         totalBets.SetTextColor(Android.Graphics.Color.Rgb(1, 1, 1));
                         KSingles.SetTextColor(Android.Graphics.Color.Rgb(1, 1, 1));
                         Haruphs.SetTextColor(Android.Graphics.Color.Rgb(1, 1, 1));
                         PLs.SetTextColor(Android.Graphics.Color.Rgb(1, 1, 1));

                         if (i % 2 == 0)
                         {
                             tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(246, 249, 249));
                         }
                         else
                         {
                             tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(252, 221, 221));
                         }
                     }
                     tblDealerLedgerDetails.AddView(tblDealerLedgerRow);
                 }


                 // The dialog is hidden only after every row has been added.
                 progress.Hide();
             };
            (Activity as AppCompatActivity).SupportActionBar.Title = "DEALER LEDGER";
            return v;
        }

        /// <summary>
        /// The method is async void so it can await the dealer query. The progress dialog shown
        /// here is hidden after the spinner adapter is set.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();
            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(2131230835);
            progress.SetCancelable(false);
            progress.Show();

            if (!IsContestPopulated)
            {
                // The dealer list depends on the shown date and on MainActivity.FK_Uid, so it has
                // to match txtDate when the spinner is filled.
                DataTable dt = await sqlDatabaseClass.BMS_GetAllDealersForLedgerUserWiseAnd(txtDate.Text.Replace("-", "/"), MainActivity.FK_Uid);
                // The array is one longer than the result so that slot 0 can hold the placeholder.
                // For example, three dealers give four items, and spinner positions 1 to 3 map to
                // rows 0 to 2. An empty result leaves only the placeholder.
                string[] userName = new string[dt.Rows.Count + 1];
                userName[0] = "--DEALER--";
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    userName[i + 1] = dt.Rows[i]["DealerName"].ToString();
                }
                ArrayAdapter<String> adapter = new ArrayAdapter<String>(Context, Resource.Layout.support_simple_spinner_dropdown_item, userName);
                sppinerDealer.Adapter = adapter;
            }

            progress.Hide();
        }

        /// <summary>
        /// Runs the ledger query on a thread-pool thread. Rows in table 0 are grouped by their
        /// column-0 text into one aggregated DealerLedger per distinct name, then a total entry is
        /// added last, and table 1 is returned. The caller must pass an empty list and read it only
        /// after the task completes. Non-numeric cells or missing parentheses throw inside the
        /// task, and the exception is raised again at the caller's await.
        /// </summary>
        public static Task<DataTable> GetDealerLedgerDateWiseAnd(string userName, string txtDate, List<DealerLedger> DealerLedgerDrawWise)
        {
            return Task.Run(() =>
            {
                DataSet dsUser = sqlDatabaseClass.GetDealerLedgerDateWiseByAdminAnd(userName, txtDate);
                DataTable dtUser = dsUser.Tables[0];
                if (dtUser.Rows.Count != 0)
                {
                    // images holds each distinct column-0 value, which is the draw name that
                    // becomes draw_name.
                    string[] images = dtUser.AsEnumerable().Select(order => order.Field<string>(0)).Distinct().ToArray();
                    int exist = 0;
                    while (exist < images.Length)
                    {
                        // r0 holds every row for the current draw name. Each total below is a sum
                        // over these rows.
                        var r0 = dtUser.AsEnumerable().Where(order => order.Field<string>(0) == images[exist]).Distinct();
                        // Column 1 is read as an int, and its sum becomes the entry's total_bet.
                        string totalPoint = r0.AsEnumerable().Select(dr => Convert.ToDouble(dr.Field<int>(1))).Sum().ToString();
                        // Columns 2 and 3 hold text shaped like "a(b)". The number before '(' and
                        // the number inside the parentheses are summed separately. For example,
                        // "10(2)" and "5(1)" give 15 and 3, which are rebuilt below as "15(3)".
                        string total_k = r0.AsEnumerable().Select(dr => Convert.ToDouble(dr.Field<string>(2).Split('(').ElementAt(0))).Sum().ToString();
                        string total_KHa = r0.AsEnumerable().Select(dr => Convert.ToDouble(dr.Field<string>(2).Split('(').ElementAt(1).Split(')').ElementAt(0))).Sum().ToString();
                        string total_HH = r0.AsEnumerable().Select(dr => Convert.ToDouble(dr.Field<string>(3).Split('(').ElementAt(0))).Sum().ToString();
                        string total_HHHa = r0.AsEnumerable().Select(dr => Convert.ToDouble(dr.Field<string>(3).Split('(').ElementAt(1).Split(')').ElementAt(0))).Sum().ToString();
                        // Column 4 is read as a decimal and summed into the profit text shown in
                        // the P/L column.
                        string profits = r0.AsEnumerable().Select(dr => Convert.ToDouble(dr.Field<decimal>(4))).Sum().ToString();
                        double boardPL = r0.AsEnumerable().Select(dr => Convert.ToDouble(dr.Field<decimal>(7))).Sum();
                        string[] result2 = r0.AsEnumerable().Select(dr => Convert.ToString(dr.Field<byte>(5))).ToArray();
                        // Each column-5 byte gets a '%' and the values are joined with commas. For
                        // example, 40 and 60 give "40%,60%". The result is stored as basis.
                        string isWining = string.Join("%,", result2) + "%";
                        string[] analysisResultWining = r0.AsEnumerable().Select(dr => Convert.ToString(dr.Field<int>(6))).ToArray();
                        string analysisDigit = string.Join(",", analysisResultWining);
                        // The entry's Result defaults to "NA". The try reads the "Result" column
                        // of the first row as a byte, and any exception there, such as a missing
                        // column, a null or another type, leaves "NA" in place.
                        string noAmount = "NA";
                        try
                        {
                            noAmount = r0.AsEnumerable().Select(dr => Convert.ToString(dr.Field<byte>("Result"))).ToArray().ElementAt(0);
                        }
                        catch { }
                        var dealerLedger = new DealerLedger
                        {
                            draw_name = images[exist],
                            total_bet = totalPoint,
                            k_single = total_k + "(" + total_KHa + ")",
                            haruf = total_HH + "(" + total_HHHa + ")",
                            profit = profits,
                            Result = Convert.ToString(noAmount),
                            basis = isWining
                        };
                        DealerLedgerDrawWise.Add(dealerLedger);
                        exist++;
                    }
                    // The totals run over the per-draw entries just built. K and haruf totals sum
                    // only the part before '(', so the total row shows plain numbers. For example,
                    // "15(3)" and "7(1)" total "22".
                    string PointTotal = DealerLedgerDrawWise.Select(dr => Convert.ToDouble(dr.total_bet)).Sum().ToString();
                    string KTotal = DealerLedgerDrawWise.AsEnumerable().Select(dr => Convert.ToDouble(dr.k_single.Split('(').ElementAt(0))).Sum().ToString();
                    string HHTotal = DealerLedgerDrawWise.AsEnumerable().Select(dr => Convert.ToDouble(dr.haruf.Split('(').ElementAt(0))).Sum().ToString();
                    string profitTotal = DealerLedgerDrawWise.Select(dr => Convert.ToDouble(dr.profit)).Sum().ToString();

                    // This entry must stay last, because the table builder treats the last list
                    // entry as the total row for numbering and colouring.
                    var dealerLedger1 = new DealerLedger
                    {
                        draw_name = "TOTAL = ",
                        total_bet = PointTotal,
                        k_single = KTotal,
                        haruf = HHTotal,
                        profit = profitTotal,
                        Result = "",
                        basis = ""
                    };
                    DealerLedgerDrawWise.Add(dealerLedger1);
                }
                // Table 1 holds the balance data, and it is returned even when table 0 is empty.
                // The caller reads "balanceAmount" and "PreviousBalance" from its first row.
                return dsUser.Tables[1];
            });
        }

        /// <summary>
        /// DatePicker months are zero-based, so 1 is added; monthOfYear 0 becomes January. The
        /// balance labels are reset, and the dealer list is reloaded for the new date with the
        /// placeholder first. The ledger itself reloads only when a dealer is chosen again.
        /// </summary>
        public async void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            txtFinalBalanceAmt.Text = "Final Bal:";
            txtPreviousBalance.Text = "Previous Bal:";
            txtDate.Text = new DateTime(year, monthOfYear + 1, dayOfMonth).ToString("dd-MM-yyyy");
            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(2131230835);
            progress.SetCancelable(false);
            progress.Show();
            // This is the same dealer query and placeholder layout that OnResume uses, run here
            // against the newly chosen date.
            DataTable dt = await sqlDatabaseClass.BMS_GetAllDealersForLedgerUserWiseAnd(txtDate.Text.Replace("-", "/"), MainActivity.FK_Uid);
            string[] userName = new string[dt.Rows.Count + 1];
            userName[0] = "--DEALER--";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                userName[i + 1] = dt.Rows[i]["DealerName"].ToString();
            }
            ArrayAdapter<String> adapter = new ArrayAdapter<String>(Context, Resource.Layout.support_simple_spinner_dropdown_item, userName);
            sppinerDealer.Adapter = adapter;
            progress.Hide();
        }
    }
}
