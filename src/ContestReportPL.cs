/*
 * Shows a per-dealer profit and loss report for one contest on one date, inside an Android support
 * fragment. OnResume loads the contest list once into the spinner, with a placeholder at position
 * 0, and keeps it in DrawList. Picking a contest copies that draw's date into the txtDate button.
 * The report button fetches a DataSet, groups the first table's rows by dealer name, sums each
 * dealer's figures into a DataTable, and then draws that table as TableLayout rows under a header.
 * The dd-MM-yyyy text in txtDate is shared by the spinner, the date picker, OnDateSet and the
 * report query, so every writer must keep that format.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using ES.DMoral.ToastyLib;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using AccountingContestManagementSystem.DataBaseLayer;
using static AccountingContestManagementSystem.DataBaseLayer.sqlDatabaseClass;

namespace AccountingContestManagementSystem
{
    /// <summary>
    /// Implementing IOnDateSetListener lets the fragment pass itself to DatePickerDialogFragment,
    /// so the chosen date comes back through OnDateSet.
    /// </summary>
    class ContestReportPL : Android.Support.V4.App.Fragment, DatePickerDialog.IOnDateSetListener
    {
        View v;
        TableLayout tblDealerLedgerDetails;
        /// <summary>
        /// Scratch reference that holds whichever row is being built; it is reassigned for the
        /// header and for every data row.
        /// </summary>
        TableRow tblDealerLedgerRow;
        /// <summary>
        /// Shared by OnResume and the report click handler; each one creates a fresh dialog and
        /// overwrites this field before showing it.
        /// </summary>
        ProgressDialog progress;
        Spinner sppinerContest;
        /// <summary>
        /// A Button used as a date field; its text must stay in dd-MM-yyyy form because the date
        /// picker parses it with ParseExact.
        /// </summary>
        Button txtDate;
        Button btnSeeReport;
        /// <summary>
        /// txtViewTotal holds the running sum of profit/loss and txtViewTotalL the running sum of
        /// total bets, both kept as text and re-parsed on every addition.
        /// </summary>
        TextView txtNumber, txtViewTotal, txtViewTotalL;
        /// <summary>
        /// Contest entries in spinner order, shifted by one because spinner position 0 is the
        /// "--CONTEST--" placeholder.
        /// </summary>
        private List<CurrentContest> DrawList;
        /// <summary>
        /// Becomes true after the first OnResume so later resumes do not rebuild the spinner
        /// adapter.
        /// </summary>
        bool IsContestPopulated = false;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Bundle arg = this.Arguments;

            v = inflater.Inflate(Resource.Layout.activity_contest_report_pl, container, false);
            tblDealerLedgerDetails = v.FindViewById<TableLayout>(Resource.Id.tblDealerLedgerDetails);
            txtDate = v.FindViewById<Button>(Resource.Id.txtDate);
            btnSeeReport = v.FindViewById<Button>(Resource.Id.btnSeeReport);
            txtNumber = v.FindViewById<TextView>(Resource.Id.txtNumber);
            txtViewTotal = v.FindViewById<TextView>(Resource.Id.txtTotalPL);
            txtViewTotalL = v.FindViewById<TextView>(Resource.Id.txtTotalTL);
            sppinerContest = v.FindViewById<Spinner>(Resource.Id.sppinerContest);

            txtViewTotal.Text = "0";
            txtViewTotalL.Text = "0";

            // Async handler that resets the output, checks the selection, awaits the query and
            // then builds the table; the progress dialog covers the awaited call.
            btnSeeReport.Click += async delegate
            {
                txtViewTotal.Text = "0";
                txtViewTotalL.Text = "0";
                // Old rows and the declared number are cleared before validation, so a rejected
                // click leaves no stale report on screen.
                if (tblDealerLedgerDetails.ChildCount > 0)
                {
                    tblDealerLedgerDetails.RemoveAllViews();
                }
                txtNumber.Text = string.Empty;

                // Position 0 is the placeholder entry added in OnResume, not a real contest.
                if (sppinerContest.SelectedItemPosition == 0)
                {
                    Toasty.Error(Context, "Please select contest.", 4).Show();
                    return;
                }


                // One aggregated row per dealer; the K and H columns hold "sum(quantitySum)"
                // strings, and Basis has no type given, so it defaults to string.
                DataTable table = new DataTable();
                table.Columns.Add("SERIAL NO.", typeof(int));
                table.Columns.Add("DEALERS", typeof(string));
                table.Columns.Add("TOTAL BET", typeof(string));
                table.Columns.Add("K", typeof(string));
                table.Columns.Add("H", typeof(string));
                table.Columns.Add("PROFIT LOSS", typeof(string));
                table.Columns.Add("Basis");
                table.Columns.Add("IsBasisDealer", typeof(bool));
                table.Columns.Add("IsVIP", typeof(bool));

                progress = new ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.SetMessage("Please wait...");
                progress.SetIcon(Resource.Mipmap.abclogo);
                progress.SetCancelable(false);
                // The dialog cannot be cancelled by the user and is hidden in both branches of the
                // row-count check below.
                progress.Show();

                DataSet ds = new DataSet();
                // The selected spinner text (the contest name) is sent along with the date, whose
                // dashes are turned back into slashes for the query.
                ds = await sqlDatabaseClass.GetLedgerDetailsReportNew_PL_V2_AND((sppinerContest.SelectedItem).ToString(), txtDate.Text.Replace('-', '/'));
                // Distinct dealer names from column 0 of the first result table; their order sets
                // the serial numbers shown in the report.
                string[] DealerName = ds.Tables[0].AsEnumerable().Select(order => order.Field<string>(0)).Distinct().ToArray();

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The second result table carries the declared number in its first row when
                    // one exists.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        txtNumber.Text = ds.Tables[1].Rows[0]["DeclaredNumber"].ToString();
                    }

                    for (int i = 0; i < DealerName.Length; i++)
                    {
                        // All detail rows for the current dealer; the sums below are computed over
                        // this group.
                        IEnumerable<DataRow> query = ds.Tables[0].AsEnumerable().Where(order => order.Field<string>(0) == DealerName[i]).Distinct();
                        // Column 1 holds integer bet amounts, which are summed as doubles.
                        string TotalBet = query.Select(dr => Convert.ToDouble(dr.Field<int>(1))).Sum().ToString();
                        // Columns 2 and 3 hold strings shaped like "amount(quantity)": the part
                        // before "(" is summed here and the part between "(" and ")" on the next
                        // line. For example, "150(3)" and "50(1)" give TotalL 200 and TotalLQ 4,
                        // shown as "200(4)". Each value must contain "(" or the [1] index throws.
                        string TotalL = query.Select(dr => Convert.ToDouble(dr.Field<string>(2).Split('(')[0])).Sum().ToString();
                        string TotalLQ = query.Select(dr => Convert.ToDouble(dr.Field<string>(2).Split('(')[1].Split(')')[0])).Sum().ToString();
                        // Same split as for column 2, applied to column 3 to produce the H figure.
                        string TotalT = query.Select(dr => Convert.ToDouble(dr.Field<string>(3).Split('(')[0])).Sum().ToString();
                        string TotalTQ = query.Select(dr => Convert.ToDouble(dr.Field<string>(3).Split('(')[1].Split(')')[0])).Sum().ToString();
                        // Column 4 is a decimal profit/loss; its sum becomes the PROFIT LOSS cell
                        // and feeds the overall total.
                        string cost = query.Select(dr => Convert.ToDouble(dr.Field<decimal>(4))).Sum().ToString();
                        // Column 5 byte values are joined with a percent sign after each, so 10
                        // and 20 become "10%,20%".
                        string[] IsBasis = query.Select(dr => Convert.ToString(dr.Field<byte>(5))).ToArray(); string IsBasisString = String.Join("%,", IsBasis) + "%";
                        // The flags come from the dealer's first row; the group is never empty
                        // because the name was taken from this same table.
                        string IsBasisDealer = query.Select(dr => Convert.ToString(dr.Field<bool>("IsBasisDealer"))).ToArray()[0].ToString();
                        string IsVIP = query.Select(dr => Convert.ToString(dr.Field<bool>("IsVIP"))).ToArray()[0].ToString();

                        // The serial number is passed as a string into the int column, and
                        // DataTable converts it when the row is added.
                        table.Rows.Add((i + 1).ToString(), DealerName[i], TotalBet, TotalL + "(" + TotalLQ + ")", TotalT + "(" + TotalTQ + ")", cost, IsBasisString, IsBasisDealer, IsVIP);

                        // Running totals are parsed, added to and written back on every dealer.
                        // For example, costs of -50 and then 120 leave txtViewTotal at 70.
                        txtViewTotal.Text = (Convert.ToDouble(txtViewTotal.Text) + Convert.ToDouble(cost)).ToString();
                        txtViewTotalL.Text = (Convert.ToDouble(txtViewTotalL.Text) + Convert.ToDouble(TotalBet)).ToString();


                        // The colour is recomputed on every pass, so it ends up matching the final
                        // total: negative is red, while zero or positive is green.
                        if (Convert.ToDouble(txtViewTotal.Text) < 0)
                        {
                            txtViewTotal.SetTextColor(Color.IndianRed);
                        }
                        else
                        {
                            txtViewTotal.SetTextColor(Color.DarkGreen);
                        }
                    }
                    

                    // Header row first, then one row per aggregated dealer.
                    if (table.Rows.Count > 0)
                    {
                        tblDealerLedgerRow = new TableRow(Context);
                        // Every cell below shares weight 1 out of a WeightSum of 6, so the six
                        // columns split the row width equally and the SetWidth values act only as
                        // minimums.
                        tblDealerLedgerRow.WeightSum = 6;

                        // This single LayoutParams instance is shared by every header and data
                        // cell.
                        TableRow.LayoutParams paramsForTableData = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,
                            ViewGroup.LayoutParams.MatchParent);
                        paramsForTableData.Weight = 1;

                        TextView txtSNO = new TextView(Context)
                        {
                            Text = "SN",
                            TextSize = 10,
                            Gravity = GravityFlags.Center
                        };
                        txtSNO.SetWidth(20);
                        txtSNO.SetHeight(100);
                        txtSNO.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                        txtSNO.LayoutParameters = paramsForTableData;
                        txtSNO.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));

                        TextView txtClient = new TextView(Context)
                        {
                            Text = "DEALER",
                            TextSize = 10,
                            Gravity = GravityFlags.Center
                        };
                        txtClient.SetWidth(200);
                        txtClient.SetHeight(100);
                        txtClient.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                        txtClient.LayoutParameters = paramsForTableData;
                        txtClient.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));

                        TextView txtTotalBet = new TextView(Context)
                        {
                            Text = "TOTAL BET",
                            TextSize = 10,
                            Gravity = GravityFlags.Center
                        };
                        txtTotalBet.SetWidth(100);
                        txtTotalBet.SetHeight(100);
                        txtTotalBet.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                        txtTotalBet.LayoutParameters = paramsForTableData;
                        txtTotalBet.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));

                        TextView txtK = new TextView(Context)
                        {
                            Text = "K",
                            TextSize = 10,
                            Gravity = GravityFlags.Center
                        };
                        txtK.SetWidth(100);
                        txtK.SetHeight(100);
                        txtK.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                        txtK.LayoutParameters = paramsForTableData;
                        txtK.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));

                        TextView txtH = new TextView(Context)
                        {
                            Text = "H",
                            TextSize = 10,
                            Gravity = GravityFlags.Center
                        };
                        txtH.SetWidth(100);
                        txtH.SetHeight(100);
                        txtH.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                        txtH.LayoutParameters = paramsForTableData;
                        txtH.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));

                        TextView txtProfitLoss = new TextView(Context)
                        {
                            Text = "PL",
                            TextSize = 10,
                            Gravity = GravityFlags.Center
                        };
                        txtProfitLoss.SetWidth(100);
                        txtProfitLoss.SetHeight(100);
                        txtProfitLoss.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                        txtProfitLoss.LayoutParameters = paramsForTableData;
                        txtProfitLoss.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));

                        tblDealerLedgerRow.AddView(txtSNO);
                        tblDealerLedgerRow.AddView(txtClient);
                        tblDealerLedgerRow.AddView(txtTotalBet);
                        tblDealerLedgerRow.AddView(txtK);
                        tblDealerLedgerRow.AddView(txtH);
                        tblDealerLedgerRow.AddView(txtProfitLoss);


                        tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.LightGray);
                        tblDealerLedgerDetails.AddView(tblDealerLedgerRow);
                        // Separate counters per category make the zebra striping alternate within
                        // each category on its own, not across the whole table.
                        int DealerCount = 0;
                        int VIPPCount = 0;
                        int ClientCount = 0;

                        // Builds each data row from the DataTable, in the same six-column order as
                        // the header.
                        for (int analyze = 0; analyze < table.Rows.Count; analyze++)
                        {
                            tblDealerLedgerRow = new TableRow(Context);

                            TextView txt1 = new TextView(Context);
                            #region Text1
                                txt1.Text = table.Rows[analyze]["SERIAL NO."].ToString();
                                txt1.SetWidth(20);
                                txt1.SetHeight(100);
                                txt1.TextSize = 10;
                                txt1.Gravity = GravityFlags.Center;
                                txt1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                                txt1.LayoutParameters = paramsForTableData;
                                // Rows for basis dealers get dark green text in the first five
                                // cells; all other rows get black text.
                                if (Convert.ToBoolean(table.Rows[analyze]["IsBasisDealer"]))
                                {
                                    txt1.SetTextColor(Android.Graphics.Color.Rgb(36, 66, 22));
                                }
                                else
                                {
                                    txt1.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));
                                }
                            #endregion

                            TextView txt2 = new TextView(Context);
                            #region Text2
                            txt2.Text = table.Rows[analyze]["DEALERS"].ToString();
                            txt2.SetWidth(200);
                            txt2.SetHeight(100);
                            txt2.TextSize = 10;
                            txt2.Gravity = GravityFlags.Center;
                            txt2.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                            txt2.LayoutParameters = paramsForTableData;
                            if (Convert.ToBoolean(table.Rows[analyze]["IsBasisDealer"]))
                            {
                                txt2.SetTextColor(Android.Graphics.Color.Rgb(36, 66, 22));
                            }
                            else
                            {
                                txt2.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));
                            }
                            #endregion

                            TextView txt3 = new TextView(Context);
                            #region Text3
                            txt3.Text = table.Rows[analyze]["TOTAL BET"].ToString();
                            txt3.SetWidth(100);
                            txt3.SetHeight(100);
                            txt3.TextSize = 10;
                            txt3.Gravity = GravityFlags.Center;
                            txt3.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                            txt3.LayoutParameters = paramsForTableData;
                            if (Convert.ToBoolean(table.Rows[analyze]["IsBasisDealer"]))
                            {
                                txt3.SetTextColor(Android.Graphics.Color.Rgb(36, 66, 22));
                            }
                            else
                            {
                                txt3.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));
                            }
                            #endregion

                            TextView txt4 = new TextView(Context);
                            #region Text4
                            txt4.Text = table.Rows[analyze]["K"].ToString();
                            txt4.SetWidth(100);
                            txt4.SetHeight(100);
                            txt4.TextSize = 10;
                            txt4.Gravity = GravityFlags.Center;
                            txt4.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                            txt4.LayoutParameters = paramsForTableData;
                            if (Convert.ToBoolean(table.Rows[analyze]["IsBasisDealer"]))
                            {
                                txt4.SetTextColor(Android.Graphics.Color.Rgb(36, 66, 22));
                            }
                            else
                            {
                                txt4.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));
                            }
                            #endregion

                            TextView txt5 = new TextView(Context);
                            #region Text5
                            txt5.Text = table.Rows[analyze]["H"].ToString();
                            txt5.SetWidth(100);
                            txt5.SetHeight(100);
                            txt5.TextSize = 10;
                            txt5.Gravity = GravityFlags.Center;
                            txt5.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                            txt5.LayoutParameters = paramsForTableData;
                            if (Convert.ToBoolean(table.Rows[analyze]["IsBasisDealer"]))
                            {
                                txt5.SetTextColor(Android.Graphics.Color.Rgb(36, 66, 22));
                            }
                            else
                            {
                                txt5.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));
                            }
                            #endregion

                            TextView txt6 = new TextView(Context);
                            #region Text6
                            txt6.Text = table.Rows[analyze]["PROFIT LOSS"].ToString();
                            txt6.SetWidth(100);
                            txt6.SetHeight(100);
                            txt6.TextSize = 10;
                            txt6.Gravity = GravityFlags.Center;
                            txt6.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                            txt6.LayoutParameters = paramsForTableData;
                            // The PROFIT LOSS cell is green only when strictly positive, so a zero
                            // is shown red here, while a zero overall total is shown green above.
                            if (Convert.ToDouble(table.Rows[analyze]["PROFIT LOSS"]) > 0)
                            {
                                txt6.SetTextColor(Color.DarkGreen);
                            }
                            else
                            {
                                txt6.SetTextColor(Color.IndianRed);
                            }
                            #endregion

                            tblDealerLedgerRow.AddView(txt1);
                            tblDealerLedgerRow.AddView(txt2);
                            tblDealerLedgerRow.AddView(txt3);
                            tblDealerLedgerRow.AddView(txt4);
                            tblDealerLedgerRow.AddView(txt5);
                            tblDealerLedgerRow.AddView(txt6);

                            // IsBasisDealer is checked before IsVIP, so a row with both flags is
                            // striped as a basis dealer. Within a category, even counts are tinted
                            // and odd counts are white; three VIP rows come out tinted, white,
                            // tinted.
                            if (Convert.ToBoolean(table.Rows[analyze]["IsBasisDealer"]))
                            {
                                if (DealerCount % 2 == 0)
                                {
                                    tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(227, 251, 220));
                                }
                                else
                                {
                                    tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(255, 255, 255));
                                }

                                DealerCount++;
                            }
                            else if (Convert.ToBoolean(table.Rows[analyze]["IsVIP"]))
                            {
                                if (VIPPCount % 2 == 0)
                                {
                                    tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(222, 220, 251));
                                }
                                else
                                {
                                    tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(255, 255, 255));
                                }

                                VIPPCount++;
                            }
                            else
                            {
                                if (ClientCount % 2 == 0)
                                {
                                    tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(251, 251, 220));
                                }
                                else
                                {
                                    tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(255, 255, 255));
                                }

                                ClientCount++;
                            }
                            tblDealerLedgerDetails.AddView(tblDealerLedgerRow);
                        }
                    }
                    // Hidden only after all rows have been added to the layout.
                    progress.Hide();

                }
                else
                {
                    // An empty first table means there is nothing to aggregate, so only the error
                    // toast is shown.
                    Toasty.Error(Context, "No data found.", 4).Show();
                    progress.Hide();
                }
            };

            // Opens the date picker at the date currently shown; ParseExact throws if txtDate does
            // not hold dd-MM-yyyy text.
            txtDate.Click += delegate
            {
                DatePickerDialogFragment frag = new DatePickerDialogFragment(Activity, DateTime.ParseExact(txtDate.Text, "dd-MM-yyyy", CultureInfo.InvariantCulture), this);
                frag.Show(FragmentManager, "date");
            };

            // Changing the contest clears the previous report and moves the date to the chosen
            // draw's date.
            sppinerContest.ItemSelected += delegate
            {
                if (tblDealerLedgerDetails.ChildCount > 0)
                {
                    tblDealerLedgerDetails.RemoveAllViews();
                }
                txtNumber.Text = string.Empty;
                txtViewTotal.Text = "0";


                if (sppinerContest.SelectedItemPosition > 0)
                {
                    // DrawDate is stored with slashes and converted to dashes so it matches the
                    // dd-MM-yyyy display and the date picker's parse format; the index is the
                    // spinner position minus one because of the placeholder.
                    txtDate.Text = DrawList[sppinerContest.SelectedItemPosition - 1].DrawDate.Replace('/', '-');
                }
                else
                {
                    // With the placeholder selected, the date falls back to today.
                    txtDate.Text = DateTime.Now.ToString("dd-MM-yyyy");
                }

            };

            ((AppCompatActivity)this.Activity).SupportActionBar.Title = "PL REPORT";

            return v;
        }

        /// <summary>
        /// Loads the contest list behind a progress dialog; since this is async void, the fragment
        /// carries on while the query is awaited.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();

            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(Resource.Mipmap.abclogo);
            progress.SetCancelable(false);
            progress.Show();
            if (!IsContestPopulated)
            {
                // The awaited list defines both the spinner entries and the index mapping used by
                // the ItemSelected handler.
                DrawList = await sqlDatabaseClass.GetContestListForPLReportAnd();
                // One extra slot holds the placeholder at index 0, so contest i sits at spinner
                // position i + 1.
                string[] DrawName = new string[DrawList.Count + 1];
                DrawName[0] = "--CONTEST--";
                for (int i = 0; i < DrawList.Count; i++)
                {
                    DrawName[i + 1] = DrawList[i].DrawName.ToString();
                    // Overwritten on every pass, so after the loop txtDate shows the last
                    // contest's date.
                    txtDate.Text = DrawList[i].DrawDate.Replace('/', '-');
                }
                var adapter = new ArrayAdapter<string>(Context, Resource.Layout.support_simple_spinner_dropdown_item, DrawName);
                sppinerContest.Adapter = adapter;
            }
            // The flag is set outside the if, so once loaded the list is never refreshed for the
            // life of this fragment instance.
            IsContestPopulated = true;
            progress.Hide();
        }

        /// <summary>
        /// Receives the date chosen in DatePickerDialogFragment, because this fragment was passed
        /// to it as the listener.
        /// </summary>
        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Android's month is zero-based, hence the +1; a monthOfYear of 0 with year 2020 and
            // day 5 gives "05-01-2020".
            txtDate.Text = new DateTime(year, monthOfYear + 1, dayOfMonth).ToString("dd-MM-yyyy");
            // A new date invalidates the shown report, so its rows, declared number and
            // profit/loss total are cleared.
            if (tblDealerLedgerDetails.ChildCount > 0)
            {
                tblDealerLedgerDetails.RemoveAllViews();
            }
            txtNumber.Text = string.Empty;
            txtViewTotal.Text = "0";
        }
    }
}
