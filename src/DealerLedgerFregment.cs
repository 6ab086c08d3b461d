/*
 * Shows a date-filtered ledger as a table for MainActivity.userName. The date text view starts at
 * today and is changed through a date picker whose callback is OnDateSet on this fragment.
 * Pressing the generate button clears the table and runs GetDealerLedgerDateWiseAnd on a worker
 * thread. Back on the UI thread, it fills the balance labels and builds a header row, one row per
 * grouped entry and a final totals row. GetDealerLedgerDateWiseAnd groups the first result table
 * by its first column into DealerLedger items, appends a totals item to the caller's list, and
 * returns the second result table, which holds the balances.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using AccountingContestManagementSystem.DataBaseLayer;
using ES.DMoral.ToastyLib;
using Android.Graphics;

namespace AccountingContestManagementSystem
{
    /// <summary>
    /// Also acts as the date-set listener: the click handler passes this to
    /// DatePickerDialogFragment, so the picked date comes back through OnDateSet.
    /// </summary>
    class DealerLedgerFregment: Android.Support.V4.App.Fragment, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// Root view inflated in OnCreateView and returned to the fragment manager.
        /// </summary>
        View v;
        TableLayout tblDealerLedgerDetails;
        /// <summary>
        /// Holds the row currently being built; it is reassigned for the header and for every data
        /// row, so after a search it refers to the last row added.
        /// </summary>
        TableRow tblDealerLedgerRow;
        /// <summary>
        /// Replaced with a new empty list on each search before GetDealerLedgerDateWiseAnd fills
        /// it, so rows from an earlier search never carry over; once filled, its last item is the
        /// totals entry.
        /// </summary>
        List<DealerLedger> DealerLedgerDrawWise;
        /// <summary>
        /// Created anew on each button press and hidden on each exit of the click handler.
        /// </summary>
        ProgressDialog progress;
        Button btnSearch;
        /// <summary>
        /// txtDate's text is the only record of the selected date and must stay in dd-MM-yyyy form,
        /// because the picker, the query and OnDateSet all parse or write that exact format.
        /// </summary>
        TextView txtDate,txtFinalBalanceAmt, txtPreviousBalance;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Bundle mydata = Arguments;
            // Inflated without attaching to container, as a fragment view must be; the fragment
            // manager attaches it.
            v = inflater.Inflate(Resource.Layout.DealerLedgerFregment, container, false);

            tblDealerLedgerDetails = v.FindViewById<TableLayout>(Resource.Id.tblDealerLedgerDetails);
            txtDate = v.FindViewById<TextView>(Resource.Id.txtDatepicker);
            // Starts at today's date, in the same dd-MM-yyyy form that the click handler parses
            // and OnDateSet writes.
            txtDate.Text = DateTime.Now.ToString("dd-MM-yyyy");
            txtFinalBalanceAmt = v.FindViewById<TextView>(Resource.Id.txtFinalBalanceAmt);
            txtPreviousBalance= v.FindViewById<TextView>(Resource.Id.txtPreviousBalance);

            txtDate.Click += delegate
            {
                // ParseExact with invariant culture reads the dd-MM-yyyy text back so the picker
                // opens on the current selection; a format change must be made in every place that
                // uses it, or this will throw.
                DatePickerDialogFragment frag = new DatePickerDialogFragment(Activity, DateTime.ParseExact(txtDate.Text, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture), this);
                frag.Show(FragmentManager, "date");
            };

            btnSearch = v.FindViewById<Button>(Resource.Id.btnGenerateLedger); 
            btnSearch.Click += async delegate
            {
                // Balance labels are reset first so values from an earlier date are not left
                // showing if this search fails or finds nothing.
                txtFinalBalanceAmt.Text = "Final Bal:";
                txtPreviousBalance.Text= "Previous Bal:";
                btnSearch.Enabled = false;
                progress = new ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.SetMessage("Please wait...");
                progress.SetIcon(Resource.Drawable.loader);
                // Not cancelable, so the user cannot start a second search while one is running.
                // The dialog is hidden on every exit path below.
                progress.SetCancelable(false);
                progress.Show();
                // Removes the header and rows of the previous search before new ones are added.
                if (tblDealerLedgerDetails.ChildCount > 0) { tblDealerLedgerDetails.RemoveAllViews(); }
                DealerLedgerDrawWise = new List<DealerLedger>();
                //Get dealerledger details for  given date
                try
                {
                // The query expects slashes, so dd-MM-yyyy becomes dd/MM/yyyy. The await runs the
                // database work on a worker thread and resumes here on the UI thread, so the views
                // below may be touched directly; the list is filled during the await and read only
                // after it.
                DataTable DealerLedger = await GetDealerLedgerDateWiseAnd(MainActivity.userName, txtDate.Text.Replace('-', '/'), DealerLedgerDrawWise);
               // Balances come from the first row of the returned balance table and are shown only
               // when ledger rows were also found; otherwise the labels keep their reset text.
               if(DealerLedger.Rows.Count>0 && DealerLedgerDrawWise.Count>0)
                {
                    txtFinalBalanceAmt.Text = "Final Bal: " +  DealerLedger.Rows[0]["balanceAmount"].ToString();
                    txtPreviousBalance.Text= "Previous Bal: " + DealerLedger.Rows[0]["PreviousBalance"].ToString();
                }
                }
                catch (Exception)
                {
                    // Any exception from the query or from parsing the result columns lands here,
                    // including one thrown inside the worker task, which the await rethrows.
                    btnSearch.Enabled = true;
                    progress.Hide();
                    Toasty.Error(Context, "Could not load ledger.", 4).Show();
                    return;
                }
                // Re-enabled before the empty check so the button works again after "No data
                // found". An exception thrown by the query is handled above, which also
                // re-enables the button and hides the spinner.
                btnSearch.Enabled = true;
                // An empty list means the first result table had no rows, since any row yields at
                // least one group plus the totals item.
                if (DealerLedgerDrawWise.Count <= 0)
                {
                    Toasty.Error(Context, "No data found.", 4).Show();
                    progress.Hide();
                    return;
                }





                #region Title Row...
                // Header row; its WeightSum of 6 matches its six cells of weight 1 each.
                tblDealerLedgerRow = new TableRow(Context);
                tblDealerLedgerRow.WeightSum = 6;
                // -1 is MATCH_PARENT for both width and height. This single LayoutParams object is
                // shared by every header and data cell, so changing it changes all columns at
                // once.
                var rowPramsTitle = new TableRow.LayoutParams(-1, -1);
                rowPramsTitle.Weight = 1;


                #region Title Row...
                // SetWidth and SetHeight take pixels; each header width is repeated by the data
                // cell in the same column below so the columns line up.
                TextView lblAccountSr = new TextView(Context);
                lblAccountSr.Text = "SN";
                lblAccountSr.SetWidth(100);
                lblAccountSr.SetHeight(100);
                lblAccountSr.TextSize = 10;
                lblAccountSr.SetTypeface(null, TypefaceStyle.Bold);
                lblAccountSr.Gravity = GravityFlags.Left;
                lblAccountSr.Gravity = GravityFlags.Center;                
                lblAccountSr.LayoutParameters = rowPramsTitle;

                TextView lblAccount = new TextView(Context);
                lblAccount.Text = "CONTEST";
                lblAccount.SetWidth(230);
                lblAccount.SetHeight(100);
                lblAccount.TextSize = 10;
                lblAccount.SetTypeface(null, TypefaceStyle.Bold);
                lblAccount.Gravity = GravityFlags.Center;               
                lblAccount.LayoutParameters = rowPramsTitle;



                TextView lblTPoint = new TextView(Context);
                lblTPoint.Text = "POINTS";
                lblTPoint.SetWidth(150);
                lblTPoint.SetHeight(100);
                lblTPoint.TextSize = 10;
                lblTPoint.SetTypeface(null, TypefaceStyle.Bold);
                lblTPoint.Gravity = GravityFlags.Center;                
                lblTPoint.LayoutParameters = rowPramsTitle;

                TextView lblKas = new TextView(Context);
                lblKas.Text = "K";
                lblKas.SetWidth(180);
                lblKas.SetHeight(100);
                lblKas.TextSize = 10;
                lblKas.SetTypeface(null, TypefaceStyle.Bold);
                lblKas.Gravity = GravityFlags.Center;                
                lblKas.LayoutParameters = rowPramsTitle;


                TextView lblLdgAmt = new TextView(Context);
                lblLdgAmt.Text = "HARUF";
                lblLdgAmt.SetWidth(180);
                lblLdgAmt.SetHeight(100);
                lblLdgAmt.TextSize = 10;
                lblLdgAmt.SetTypeface(null, TypefaceStyle.Bold);
                lblLdgAmt.Gravity = GravityFlags.Center;
                lblLdgAmt.LayoutParameters = rowPramsTitle;



                TextView lblLdgAmtCl = new TextView(Context);
                lblLdgAmtCl.Text = "P/L";
                lblLdgAmtCl.SetWidth(150);
                lblLdgAmtCl.SetHeight(100);
                lblLdgAmtCl.TextSize = 10;
                lblLdgAmtCl.SetTypeface(null, TypefaceStyle.Bold);
                lblLdgAmtCl.Gravity = GravityFlags.Center;
                lblLdgAmtCl.LayoutParameters = rowPramsTitle;


                // The order of AddView fixes the column order; the data loop adds its cells in the
                // same order.
                tblDealerLedgerRow.AddView(lblAccountSr);
                tblDealerLedgerRow.AddView(lblAccount);
                tblDealerLedgerRow.AddView(lblTPoint);
                tblDealerLedgerRow.AddView(lblKas);
                tblDealerLedgerRow.AddView(lblLdgAmt);
                tblDealerLedgerRow.AddView(lblLdgAmtCl);
                tblDealerLedgerRow.SetBackgroundColor(Color.LightGray);
                lblLdgAmtCl.LayoutParameters = rowPramsTitle;
                tblDealerLedgerDetails.AddView(tblDealerLedgerRow);
                #endregion

                #endregion Title Row...

                #region Data Rows....
                // Iterates all items including the final totals entry, which the index checks
                // below single out.
                for (int i = 0; i < DealerLedgerDrawWise.Count; i++)
                {
                    tblDealerLedgerRow = new TableRow(Context);


                    TextView lblAccountSrc = new TextView(Context);
                    // The totals item is last, so it gets no serial number; the others are
                    // numbered from 1.
                    if(i == (DealerLedgerDrawWise.Count-1))
                    {
                        lblAccountSrc.Text =String.Empty;
                    }
                    else
                    {
                        lblAccountSrc.Text = (i + 1).ToString();
                    }                    
                    lblAccountSrc.SetWidth(100);                   
                    lblAccountSrc.SetHeight(100);
                    lblAccountSrc.SetTextColor(Color.Black);
                    lblAccountSrc.TextSize = 10;
                    lblAccountSrc.SetTypeface(null, TypefaceStyle.Bold);
                    lblAccountSrc.Gravity = GravityFlags.Left;
                    lblAccountSrc.Gravity = GravityFlags.Center;
                    lblAccountSrc.LayoutParameters = rowPramsTitle;


                    TextView lblAccountc = new TextView(Context);
                    // Shows only the text before the first underscore; a name without one shows
                    // whole, and the totals item shows as TOTAL = .
                    lblAccountc.Text = DealerLedgerDrawWise[i].draw_name.Split(new char[] { '_' })[0];
                    lblAccountc.SetWidth(230);
                    lblAccountc.SetHeight(100);                   
                    lblAccountc.TextSize = 10;
                    lblAccountc.SetTypeface(null, TypefaceStyle.Bold);
                    lblAccountc.Gravity = GravityFlags.Center;
                    lblAccountc.SetTextColor(Color.Black);
                    lblAccountc.LayoutParameters = rowPramsTitle;

                    TextView lblTPointc = new TextView(Context);
                    // total_bet, k_single, haruf and profit are already strings built by
                    // GetDealerLedgerDateWiseAnd, so no formatting happens here; in the totals
                    // row, k_single and haruf hold plain sums without a bracketed part.
                    lblTPointc.Text =DealerLedgerDrawWise[i].total_bet;
                    lblTPointc.SetWidth(150);
                    lblTPointc.SetHeight(100);
                   
                    lblTPointc.TextSize = 10;
                    lblTPointc.SetTypeface(null, TypefaceStyle.Bold);
                    lblTPointc.Gravity = GravityFlags.Center;
                    lblTPointc.SetTextColor(Color.Black);
                    lblTPointc.LayoutParameters = rowPramsTitle;

                    TextView lblKasc = new TextView(Context);
                    lblKasc.Text = DealerLedgerDrawWise[i].k_single;
                    lblKasc.SetWidth(180);
                    lblKasc.SetHeight(100);                    
                    lblKasc.TextSize = 10;
                    lblKasc.SetTypeface(null, TypefaceStyle.Bold);
                    lblKasc.Gravity = GravityFlags.Center;
                    lblKasc.SetTextColor(Color.Black);
                    lblKasc.LayoutParameters = rowPramsTitle;

                    TextView lblLdgAmtc = new TextView(Context);
                    lblLdgAmtc.Text = DealerLedgerDrawWise[i].haruf;
                    lblLdgAmtc.SetWidth(180);
                    lblLdgAmtc.SetHeight(100);                    
                    lblLdgAmtc.TextSize = 10;
                    lblLdgAmtc.SetTypeface(null, TypefaceStyle.Bold);
                    lblLdgAmtc.Gravity = GravityFlags.Center;
                    lblLdgAmtc.LayoutParameters = rowPramsTitle;

                    TextView lblLdgAmtClc = new TextView(Context);
                    lblLdgAmtClc.Text = DealerLedgerDrawWise[i].profit;
                    lblLdgAmtClc.SetWidth(150);
                    lblLdgAmtClc.SetHeight(100);
                    lblLdgAmtClc.TextSize = 10;
                    lblLdgAmtClc.SetTypeface(null, TypefaceStyle.Bold);
                    lblLdgAmtClc.Gravity = GravityFlags.Center;
                    lblLdgAmtClc.LayoutParameters = rowPramsTitle;

                    tblDealerLedgerRow.AddView(lblAccountSrc);
                    tblDealerLedgerRow.AddView(lblAccountc);
                    tblDealerLedgerRow.AddView(lblTPointc);
                    tblDealerLedgerRow.AddView(lblKasc);
                    tblDealerLedgerRow.AddView(lblLdgAmtc);
                    tblDealerLedgerRow.AddView(lblLdgAmtClc);
                    // The last (totals) row gets its own background and text colour; the other
                    // rows alternate two backgrounds by index parity, starting from index 0.
                    if (i == (DealerLedgerDrawWise.Count - 1))
                    {
                        tblDealerLedgerRow.SetBackgroundColor(Color.Rgb(102, 180, 122));
                        lblAccountSrc.SetTextColor(Color.Rgb(15, 15, 105));
                        lblAccountc.SetTextColor(Color.Rgb(15, 15, 105));
                        lblTPointc.SetTextColor(Color.Rgb(15, 15, 105));
                        lblKasc.SetTextColor(Color.Rgb(15, 15, 105));
                        lblLdgAmtc.SetTextColor(Color.Rgb(15, 15, 105));
                        lblLdgAmtClc.SetTextColor(Color.Rgb(15, 15, 105));
                       
                    }
                    else
                    {
                        lblAccountSrc.SetTextColor(Color.Rgb(1, 1, 1));
                        lblAccountc.SetTextColor(Color.Rgb(1, 1,1));
                        lblTPointc.SetTextColor(Color.Rgb(1, 1, 1));
                        lblKasc.SetTextColor(Color.Rgb(1, 1, 1));
                        lblLdgAmtc.SetTextColor(Color.Rgb(1, 1, 1));
                        lblLdgAmtClc.SetTextColor(Color.Rgb(1, 1, 1));
                        if (i % 2 == 0)
                            tblDealerLedgerRow.SetBackgroundColor(Color.Rgb(246, 249, 249));
                        else
                            tblDealerLedgerRow.SetBackgroundColor(Color.Rgb(252, 221, 221));
                    }

                    tblDealerLedgerDetails.AddView(tblDealerLedgerRow);
                } 
                #endregion Data Rows....
                // Hidden only after all rows are added; the error and no-data paths above hide it
                // themselves.
                progress.Hide();
            };            
            ((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar.Title = "DEALER LEDGER";
            return v;

        }
        #region Methods...

        /// <summary>
        /// Runs the dealer ledger query on a worker thread and returns the second table of the
        /// result set, which holds the balances the caller reads. As a side effect it appends to
        /// the supplied list one DealerLedger per distinct value in the first column of the first
        /// table, followed by a TOTAL item; if that table has no rows, the list is left untouched.
        /// Field&lt;T&gt; reads column types strictly, so a type mismatch throws, and the exception
        /// reaches the caller through the awaited task.
        /// </summary>
        public static Task<DataTable> GetDealerLedgerDateWiseAnd(string userName, string txtDate, List<DealerLedger> DealerLedgerDrawWise)
        {
            return Task.Run(() =>
            {
               
                    DataSet response = sqlDatabaseClass.BMS_GetDealerLedgerDateWiseAnd(userName, txtDate);
                    DataTable table = response.Tables[0];
                    if (table.Rows.Count != 0)
                    {
                        // Distinct first-column values, in order of first appearance; each becomes
                        // one grouped entry.
                        var rankers = (from order in table.AsEnumerable() select order.Field<string>(0)).Distinct().ToArray();
                        var exist = 0;
                        while (exist < rankers.Length)
                        {
                            // All rows of the current group; each group has at least one row,
                            // because its key was taken from the table.
                            IEnumerable<DataRow> subresult = (from order in table.AsEnumerable() where order.Field<string>(0) == rankers[exist] select order).Distinct();
                            // Column 1 is summed as a number; for example, rows holding 10 and 5
                            // give "15".
                            string Bycount_total = (from dr in subresult.CopyToDataTable().AsEnumerable() select Convert.ToDouble(dr.Field<int>(1))).Sum().ToString();
                            // Columns 2 and 3 hold text of the form a(b); the part before '(' and
                            // the part inside the brackets are summed separately. For 10(2) and
                            // 5(1) the sums are 15 and 3, which later become 15(3). Text without
                            // '(' makes the bracket lookup throw.
                            string Bycount_k = (from dr in subresult.CopyToDataTable().AsEnumerable() select Convert.ToDouble(dr.Field<String>(2).Split('(')[0])).Sum().ToString();
                            string Bycount_kk = (from dr in subresult.CopyToDataTable().AsEnumerable() select Convert.ToDouble(dr.Field<String>(2).Split('(')[1].Split(')')[0])).Sum().ToString();
                            string Bycount_H = (from dr in subresult.CopyToDataTable().AsEnumerable() select Convert.ToDouble(dr.Field<String>(3).Split('(')[0])).Sum().ToString();
                            string Bycount_HH = (from dr in subresult.CopyToDataTable().AsEnumerable() select Convert.ToDouble(dr.Field<String>(3).Split('(')[1].Split(')')[0])).Sum().ToString();
                            string Bycount_pro = (from dr in subresult.CopyToDataTable().AsEnumerable() select Convert.ToDouble(dr.Field<decimal>(4))).Sum().ToString();
                            string Bycount_commission = (from dr in subresult.CopyToDataTable().AsEnumerable() select Convert.ToDouble(dr.Field<decimal>(7))).Sum().ToString();
                            // Column 5 values are joined with %, and given a trailing %, so 20 and
                            // 30 become 20%,30%.
                            string[] Bycount_resultv = subresult.CopyToDataTable().AsEnumerable().Select<DataRow, string>(dr => Convert.ToString(dr.Field<byte>(5))).ToArray();
                            string Bycount_result = String.Join("%,", Bycount_resultv) + "%";

                            // Column 6 values are joined by commas only.
                            string[] Bycount_resultvK = subresult.CopyToDataTable().AsEnumerable().Select<DataRow, string>(dr => Convert.ToString(dr.Field<int>(6))).ToArray();
                            string Bycount_resultK = String.Join(",", Bycount_resultvK);

                            // Stays NA when reading the Result column fails for any reason, such
                            // as the column being absent or holding another type, since the bare
                            // catch swallows the exception.
                            string Bycount_winning_amt = "NA";
                            try
                            {
                                // Takes the Result value of the group's first row only.
                                Bycount_winning_amt = Convert.ToString((from dr in subresult.CopyToDataTable().AsEnumerable().Select<DataRow, string>(dr => Convert.ToString(dr.Field<byte>("Result"))) select dr).ToArray()[0]);
                            }
                            catch
                            {

                            }
                            DealerLedger dl = new DealerLedger();
                            dl.draw_name = rankers[exist];
                            dl.total_bet = Bycount_total;
                            dl.k_single = Bycount_k + "(" + Bycount_kk + ")";
                            dl.haruf = Bycount_H + "(" + Bycount_HH + ")";
                            dl.profit = Bycount_pro;
                            dl.Result = Convert.ToString(Bycount_winning_amt);
                            dl.basis = Bycount_result;
                            DealerLedgerDrawWise.Add(dl);
                            exist++;
                        }

                        // Totals are computed after all groups are added but before the totals
                        // item itself, so it is not counted in its own sums. For k_single and
                        // haruf only the part before '(' is summed; for example, 15(3) and 7(1)
                        // give 22, with no bracket part.
                        string Grand_total = DealerLedgerDrawWise.AsEnumerable().Select(dr => Convert.ToDouble(dr.total_bet)).Sum().ToString();
                        string Grand_k_single = DealerLedgerDrawWise.AsEnumerable().Select(dr => Convert.ToDouble(dr.k_single.Split('(')[0])).Sum().ToString();
                        string Grand_haruf = DealerLedgerDrawWise.AsEnumerable().Select(dr => Convert.ToDouble(dr.haruf.Split('(')[0])).Sum().ToString();
                        string Grand_profit = DealerLedgerDrawWise.AsEnumerable().Select(dr => Convert.ToDouble(dr.profit)).Sum().ToString();
                        DealerLedger dli = new DealerLedger();
                        dli.draw_name = "TOTAL = ";
                        dli.total_bet = Grand_total;
                        dli.k_single = Grand_k_single;
                        dli.haruf = Grand_haruf;
                        dli.profit = Grand_profit;
                        dli.Result = "";
                        dli.basis = "";
                        DealerLedgerDrawWise.Add(dli);
                    }

                
                // Read from the original result set whether or not the first table had rows.
                return response.Tables[1];
            });
        }
        #region DatePicker...
        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // The DatePicker month is zero-based, so monthOfYear 0 becomes month 1; the result is
            // written in the same dd-MM-yyyy form read elsewhere.
            txtDate.Text = new DateTime(year, monthOfYear + 1, dayOfMonth).ToString("dd-MM-yyyy");
            // The balances shown belong to the previously searched date, so they are cleared until
            // the next search.
            txtFinalBalanceAmt.Text = "Final Bal:";
            txtPreviousBalance.Text = "Previous Bal:";
        }

        #endregion


        #endregion
    }
}
