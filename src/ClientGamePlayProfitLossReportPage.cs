/*
 * Shows a per-client profit and loss report for one contest, draw date and two-digit number, built
 * from database rows. When the fragment resumes, it fills the contest spinner and seeds the date
 * field. Picking a contest fills in the date and number, and picking a date asks the database for
 * that date's number. The report button validates the inputs, fetches a DataSet, groups its rows
 * by the first column and sums each group into a DataTable. It then draws a header and one
 * TableRow per group, keeping running totals in two text views. DrawList is indexed by spinner
 * position minus one, because of the placeholder entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using AccountingContestManagementSystem.DataBaseLayer;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using ES.DMoral.ToastyLib;
using static AccountingContestManagementSystem.DataBaseLayer.sqlDatabaseClass;
using Fragment = Android.Support.V4.App.Fragment;

namespace AccountingContestManagementSystem
{
    /// <summary>
    /// The date picker calls back into OnDateSet through the listener interface, since this
    /// fragment is passed to DatePickerDialogFragment as the listener.
    /// </summary>
    internal class ClientGamePlayProfitLossReportPage : Fragment, DatePickerDialog.IOnDateSetListener
    {
        View v;

        TableLayout tblDealerLedgerDetails;

        /// <summary>
        /// Holds the CurrentDrawDate of the last contest loaded in OnResume. The spinner handler
        /// puts it back into the date field when the placeholder entry is selected.
        /// </summary>
        string currentdrawDate = string.Empty;

        TableRow tblDealerLedgerRow;

        /// <summary>
        /// Shared by OnResume and the report handler. Each of them creates a new dialog and
        /// overwrites this field before showing it.
        /// </summary>
        ProgressDialog progress;
        Spinner sppinerContest;
        Button txtDate;
        Button btnSeeReport;
        EditText txtNumber;
        TextView txtViewTotal;

        /// <summary>
        /// Entry i belongs to spinner position i + 1, because position 0 is the "--CONTEST--"
        /// placeholder.
        /// </summary>
        List<CurrentContest> DrawList;
        private AlertDialog dialog;
        TextView txtViewTotalL;
        /// <summary>
        /// Becomes true only after a load in OnResume finishes without an exception, so later
        /// resumes do not query or rebuild the spinner again.
        /// </summary>
        private bool IsContestPopulated;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        /// <summary>
        /// Checks run in order and stop at the first failure, so only one toast appears. An empty
        /// field fails the first check. A one-character entry such as "7" fails the length check.
        /// An entry that passes both but has the placeholder contest selected fails the third.
        /// </summary>
        bool validateControls()
        {
            if (string.IsNullOrEmpty(txtNumber.Text))
            {
                Toasty.Error(Context, "Please Enter Number to declare.", 4).Show();
                return false;
            }
            else if (txtNumber.Text.Length != 2)
            {
                Toasty.Error(Context, "Number should be two digit.", 4).Show();
                return false;
            }
            else if (sppinerContest.SelectedItemPosition == 0)
            {
                Toasty.Error(Context, "Please select contest.", 4).Show();
                return false;
            }
            return true;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Bundle bundle = this.Arguments;

            v = inflater.Inflate(Resource.Layout.fragment_register, container, false);
            tblDealerLedgerDetails = v.FindViewById<TableLayout>(Resource.Id.tblDealerLedgerDetails);
            txtDate = v.FindViewById<Button>(Resource.Id.txtDate);
            btnSeeReport = v.FindViewById<Button>(Resource.Id.btnSeeReport);
            txtNumber = v.FindViewById<EditText>(Resource.Id.txtNumber);
            txtViewTotal = v.FindViewById<TextView>(Resource.Id.txtViewTotal);
            sppinerContest = v.FindViewById<Spinner>(Resource.Id.sppinerContest);
            txtViewTotalL = v.FindViewById<TextView>(Resource.Id.txtViewTotalL);

            txtViewTotal.Text = "0";
            txtViewTotalL.Text = "0";

            // The old report and totals are cleared before validation, so a failed validation
            // leaves an empty table rather than stale figures.
            btnSeeReport.Click += async (a, e) =>
            {
                txtViewTotal.Text = "0";
                txtViewTotalL.Text = "0";

                if (tblDealerLedgerDetails.ChildCount > 0)
                {
                    tblDealerLedgerDetails.RemoveAllViews();
                }
                if (!validateControls())
                {
                    return;
                }
                // Seven typed columns and one untyped column. "Basis" has no type, so DataTable
                // stores it as a string. It receives the joined percentage text.
                DataTable table = new DataTable();
                table.Columns.Add("SERIAL NO.", typeof(int));
                table.Columns.Add("DEALERS", typeof(string));
                table.Columns.Add("TOTAL BET", typeof(string));
                table.Columns.Add("K", typeof(string));
                table.Columns.Add("H", typeof(string));
                table.Columns.Add("PROFIT LOSS", typeof(string));
                table.Columns.Add("Basis");
                table.Columns.Add("IsBasisDealer", typeof(bool));

                progress = new ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
                progress.SetMessage("Please wait...");
                progress.SetIcon(Resource.Drawable.wait);
                // The dialog cannot be cancelled. It closes through the Hide calls at the end of the
                // handler, or through the finally block if the query or the parsing throws.
                progress.SetCancelable(false);
                progress.Show();
                try
                {

                DataSet r = new DataSet();

                // The date text is stored as dd-MM-yyyy, and its dashes become slashes for the
                // query. The contest is passed as the spinner's displayed name, and the user id
                // comes from MainActivity.
                r = await sqlDatabaseClass.BMSD_GetLedgerDetailsAnd(sppinerContest.SelectedItem.ToString(), txtDate.Text.Replace('-', '/'), txtNumber.Text, MainActivity.FK_Uid);

                // Each distinct value of the first column becomes one report row, and all later
                // sums are made per group.
                string[] names = r.Tables[0].AsEnumerable().Select(order => order.Field<string>(0)).Distinct().ToArray();

                for (int exist = 0; exist < names.Length; exist++)
                {
                    // Collects every result row whose first column equals the current name.
                    // Distinct over DataRow objects compares references, so no rows are dropped
                    // here.
                    IEnumerable<DataRow> query = (from order in r.Tables[0].AsEnumerable()
                                                  where order.Field<string>(0) == names[exist]
                                                  select order).Distinct();

                    // Sums column 3 for the group. This figure fills the "TOTAL BET" cell and is
                    // added to txtViewTotalL.
                    string sortedRows = (from dr in query.CopyToDataTable().AsEnumerable()
                                      select Convert.ToDouble(dr.Field<double>(3))).Sum().ToString();
                    // Column 4 holds text shaped like count(amount). Splitting on '(' gives the
                    // count as the first part. The next query splits the second part on ')' to get
                    // the amount. For example, rows "3(150)" and "2(100)" give 5 and 250, which
                    // are shown as "5(250)". A value without '(' throws in ElementAt(1), and the
                    // catch block below handles it.
                    string DclientSumKNO = (from dr in query.CopyToDataTable().AsEnumerable()
                                          let raw = dr.Field<string>(4).Split('(')
                                          select Convert.ToDouble(raw.ElementAt(0))).Sum().ToString();

                    string DclientSumKAMT = (from dr in query.CopyToDataTable().AsEnumerable()
                                          let raw = dr.Field<string>(4).Split('(')
                                          select Convert.ToDouble(raw.ElementAt(1).Split(')').ElementAt(0))).Sum().ToString();

                    // Column 5 is parsed the same way as column 4 and feeds the "H" cell.
                    string DclientSumHNO = (from dr in query.CopyToDataTable().AsEnumerable()
                                          let raw = dr.Field<string>(5).Split('(')
                                          select Convert.ToDouble(raw.ElementAt(0))).Sum().ToString();

                    string DclientSumHAMT = (from dr in query.CopyToDataTable().AsEnumerable()
                                          let raw = dr.Field<string>(5).Split('(')
                                          select Convert.ToDouble(raw.ElementAt(1).Split(')').ElementAt(0))).Sum().ToString();

                    // Sums column 1 for the group. This sum is stored as PROFIT LOSS and is added
                    // to txtViewTotal.
                    string DclientSumTOTAL = (from dr in query.CopyToDataTable().AsEnumerable()
                                        select Convert.ToDouble(dr.Field<double>(1))).Sum().ToString();

                    // Turns every column 6 value in the group into text. The values are then
                    // joined with "%," and a final "%" is appended, so 10 and 20 become "10%,20%".
                    string[] str3 = (from dr in query.CopyToDataTable().AsEnumerable()
                                     select Convert.ToString(dr.Field<double>(6))).ToArray();
                    string joined3 = string.Join("%,", str3) + "%";

                    // The flag is read from the first row of the group only. It decides the
                    // colours of the whole report row.
                    string isBasisDealerJoin = (from dr in query.CopyToDataTable().AsEnumerable()
                                     select Convert.ToString(dr.Field<bool>("IsBasisDealer"))).ToArray()
                                    .ElementAt(0);

                    table.Rows.Add((exist + 1).ToString(), names[exist], sortedRows, DclientSumKNO + "(" + DclientSumKAMT + ")", DclientSumHNO + "(" + DclientSumHAMT + ")", DclientSumTOTAL, joined3, isBasisDealerJoin);
                    // Each running total is kept only as display text. It is parsed, increased by
                    // the group's sum and written back. For example, "0" plus a group total of -50
                    // gives "-50".
                    txtViewTotal.Text = (Convert.ToDouble(txtViewTotal.Text) + Convert.ToDouble(DclientSumTOTAL)).ToString();
                    txtViewTotalL.Text = (Convert.ToDouble(txtViewTotalL.Text) + Convert.ToDouble(sortedRows)).ToString();
                    // The colour is recomputed after every group, so the colour that remains
                    // matches the sign of the final cumulative total. A total of zero shows dark
                    // green.
                    if (Convert.ToDouble(txtViewTotal.Text) < 0)
                    {
                        txtViewTotal.SetTextColor(Color.IndianRed);
                    }
                    else
                    {
                        txtViewTotal.SetTextColor(Color.DarkGreen);
                    }
                }
                // The header and body are drawn only when at least one group exists. Otherwise the
                // "No data found." toast is shown.
                if (table.Rows.Count > 0)
                {
                    tblDealerLedgerRow = new TableRow(Context);
                    // Six cells with weight 1 each share a WeightSum of 6. The same param object
                    // is reused for every header and body cell.
                    tblDealerLedgerRow.WeightSum = 6;
                    var param = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                    param.Weight = 1;

                    TextView txtDealer1 = new TextView(Context);
                    txtDealer1.Text = "SN";
                    txtDealer1.SetWidth(20);
                    txtDealer1.SetHeight(100);
                    txtDealer1.TextSize = 10;
                    txtDealer1.Gravity = GravityFlags.Left;
                    // This assignment replaces the Left gravity set on the line before, so the
                    // header text ends up centred. The same pattern repeats for each header cell.
                    txtDealer1.Gravity = GravityFlags.Center;
                    txtDealer1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    txtDealer1.LayoutParameters = param;
                    txtDealer1.SetTextColor(Color.Rgb(0, 0, 0));

                    TextView txtDealer = new TextView(Context);
                    txtDealer.Text = "CLIENT";
                    txtDealer.SetWidth(200);
                    txtDealer.SetHeight(100);
                    txtDealer.TextSize = 10;
                    txtDealer.Gravity = GravityFlags.Left;
                    txtDealer.Gravity = GravityFlags.Center;
                    txtDealer.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    txtDealer.LayoutParameters = param;
                    txtDealer.SetTextColor(Color.Rgb(0, 0, 0));

                    TextView txtBalance = new TextView(Context);
                    txtBalance.Text = "TOTAL BET";
                    txtBalance.SetWidth(100);
                    txtBalance.SetHeight(100);
                    txtBalance.TextSize = 10;
                    txtBalance.Gravity = GravityFlags.Left;
                    txtBalance.Gravity = GravityFlags.Center;
                    txtBalance.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    txtBalance.LayoutParameters = param;
                    txtBalance.SetTextColor(Color.Rgb(0, 0, 0));

                    TextView txtHeaderK = new TextView(Context);
                    txtHeaderK.Text = "K";
                    txtHeaderK.SetWidth(100);
                    txtHeaderK.SetHeight(100);
                    txtHeaderK.TextSize = 10;
                    txtHeaderK.Gravity = GravityFlags.Left;
                    txtHeaderK.Gravity = GravityFlags.Center;
                    txtHeaderK.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    txtHeaderK.LayoutParameters = param;
                    txtHeaderK.SetTextColor(Color.Rgb(0, 0, 0));

                    TextView txtHeaderH = new TextView(Context);
                    txtHeaderH.Text = "H";
                    txtHeaderH.SetWidth(100);
                    txtHeaderH.SetHeight(100);
                    txtHeaderH.TextSize = 10;
                    txtHeaderH.Gravity = GravityFlags.Left;
                    txtHeaderH.Gravity = GravityFlags.Center;
                    txtHeaderH.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    txtHeaderH.LayoutParameters = param;
                    txtHeaderH.SetTextColor(Color.Rgb(0, 0, 0));

                    TextView txtHeaderPL = new TextView(Context);
                    txtHeaderPL.Text = "PL";
                    txtHeaderPL.SetWidth(100);
                    txtHeaderPL.SetHeight(100);
                    txtHeaderPL.TextSize = 10;
                    txtHeaderPL.Gravity = GravityFlags.Left;
                    txtHeaderPL.Gravity = GravityFlags.Center;
                    txtHeaderPL.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    txtHeaderPL.LayoutParameters = param;
                    txtHeaderPL.SetTextColor(Color.Rgb(0, 0, 0));

                    tblDealerLedgerRow.AddView(txtDealer1);
                    tblDealerLedgerRow.AddView(txtDealer);
                    tblDealerLedgerRow.AddView(txtBalance);
                    tblDealerLedgerRow.AddView(txtHeaderK);
                    tblDealerLedgerRow.AddView(txtHeaderH);
                    tblDealerLedgerRow.AddView(txtHeaderPL);

                    tblDealerLedgerRow.SetBackgroundColor(Color.LightGray);
                    tblDealerLedgerDetails.AddView(tblDealerLedgerRow);


                    // Builds one TableRow per DataTable row, in table order, with the same six
                    // columns as the header.
                    for (int j = 0; j < table.Rows.Count; j++)
                    {
                        tblDealerLedgerRow = new TableRow(Context);
                        TextView txt1 = new TextView(Context);
                        txt1.Text = table.Rows[j]["SERIAL NO."].ToString();
                        txt1.SetWidth(20);
                        txt1.SetHeight(100);
                        txt1.TextSize = 10;
                        txt1.Gravity = GravityFlags.Center;
                        txt1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                        txt1.LayoutParameters = param;
                        // Rows flagged IsBasisDealer use dark green text in the first five cells.
                        // Other rows use black.
                        if (Convert.ToBoolean(table.Rows[j]["IsBasisDealer"]))
                        {
                            txt1.SetTextColor(Color.Rgb(36, 66, 22));
                        }
                        else
                        {
                            txt1.SetTextColor(Color.Rgb(0, 0, 0));
                        }

                        TextView txt2 = new TextView(Context);
                        txt2.Text = table.Rows[j]["DEALERS"].ToString();
                        txt2.SetWidth(200);
                        txt2.SetHeight(100);
                        txt2.TextSize = 10;
                        txt2.Gravity = GravityFlags.Center;
                        txt2.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                        txt2.LayoutParameters = param;
                        if (Convert.ToBoolean(table.Rows[j]["IsBasisDealer"]))
                        {
                            txt2.SetTextColor(Color.Rgb(36, 66, 22));
                        }
                        else
                        {
                            txt2.SetTextColor(Color.Rgb(0, 0, 0));
                        }

                        TextView txt3 = new TextView(Context);
                        txt3.Text = table.Rows[j]["TOTAL BET"].ToString();
                        txt3.SetWidth(100);
                        txt3.SetHeight(100);
                        txt3.TextSize = 10;
                        txt3.Gravity = GravityFlags.Center;
                        txt3.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                        txt3.LayoutParameters = param;
                        if (Convert.ToBoolean(table.Rows[j]["IsBasisDealer"]))
                        {
                            txt3.SetTextColor(Color.Rgb(36, 66, 22));
                        }
                        else
                        {
                            txt3.SetTextColor(Color.Rgb(0, 0, 0));
                        }

                        TextView txt4 = new TextView(Context);
                        txt4.Text = table.Rows[j]["K"].ToString();
                        txt4.SetWidth(100);
                        txt4.SetHeight(100);
                        txt4.TextSize = 10;
                        txt4.Gravity = GravityFlags.Center;
                        txt4.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                        txt4.LayoutParameters = param;
                        if (Convert.ToBoolean(table.Rows[j]["IsBasisDealer"]))
                        {
                            txt4.SetTextColor(Color.Rgb(36, 66, 22));
                        }
                        else
                        {
                            txt4.SetTextColor(Color.Rgb(0, 0, 0));
                        }

                        TextView txt5 = new TextView(Context);
                        txt5.Text = table.Rows[j]["H"].ToString();
                        txt5.SetWidth(100);
                        txt5.SetHeight(100);
                        txt5.TextSize = 10;
                        txt5.Gravity = GravityFlags.Center;
                        txt5.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                        txt5.LayoutParameters = param;
                        if (Convert.ToBoolean(table.Rows[j]["IsBasisDealer"]))
                        {
                            txt5.SetTextColor(Color.Rgb(36, 66, 22));
                        }
                        else
                        {
                            txt5.SetTextColor(Color.Rgb(0, 0, 0));
                        }

                        TextView txt6 = new TextView(Context);
                        txt6.Text = table.Rows[j]["PROFIT LOSS"].ToString();
                        txt6.SetWidth(100);
                        txt6.SetHeight(100);
                        txt6.TextSize = 10;
                        txt6.Gravity = GravityFlags.Center;
                        txt6.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                        txt6.LayoutParameters = param;
                        // The PL cell is green only when strictly positive. Zero falls to the else
                        // branch and shows IndianRed.
                        if (Convert.ToDouble(table.Rows[j]["PROFIT LOSS"]) > 0)
                        {
                            txt6.SetTextColor(Color.DarkGreen);
                        }
                        else
                        {
                            txt6.SetTextColor(Color.IndianRed);
                        }

                        tblDealerLedgerRow.AddView(txt1);
                        tblDealerLedgerRow.AddView(txt2);
                        tblDealerLedgerRow.AddView(txt3);
                        tblDealerLedgerRow.AddView(txt4);
                        tblDealerLedgerRow.AddView(txt5);
                        tblDealerLedgerRow.AddView(txt6);

                        // Backgrounds alternate on the even or odd index j. Basis-dealer rows use
                        // one pair of colours and other rows use another pair, so both kinds stay
                        // striped.
                        if (Convert.ToBoolean(table.Rows[j]["IsBasisDealer"]))
                        {
                            if (j % 2 == 0)
                            {
                                tblDealerLedgerRow.SetBackgroundColor(Color.Rgb(228, 245, 143));
                            }
                            else
                            {
                                tblDealerLedgerRow.SetBackgroundColor(Color.Rgb(191, 244, 251));
                            }
                        }
                        else if (j % 2 == 0)
                        {
                            tblDealerLedgerRow.SetBackgroundColor(Color.Rgb(246, 249, 249));
                        }
                        else
                        {
                            tblDealerLedgerRow.SetBackgroundColor(Color.Rgb(252, 221, 221));
                        }

                        tblDealerLedgerDetails.AddView(tblDealerLedgerRow);

                    }
                    // The dialog is hidden here on success and again in finally. Hide is reached
                    // on every path out of the try block.
                    progress.Hide();
                }
                else
                {
                    Toasty.Error(Context, "No data found.", 4).Show();
                    progress.Hide();
                }
                }
                catch (Exception)
                {
                    // Catches query failures and parsing failures alike, for example a K or H
                    // value without parentheses. Any rows already added stay on screen.
                    Toasty.Error(Context, "Unable to load report.", 4).Show();
                }
                finally
                {
                    progress.Hide();
                }
            };

            txtDate.Click += (a, e) =>
            {
                // Opens the picker at the date currently shown. This requires txtDate.Text to be
                // in dd-MM-yyyy, which is the format written by OnResume, the spinner handler and
                // OnDateSet.
                DatePickerDialogFragment frag = new DatePickerDialogFragment(Activity, DateTime.ParseExact(txtDate.Text, "dd-MM-yyyy", CultureInfo.InvariantCulture), this);
                frag.Show(FragmentManager, "date");
            };

            // Changing the contest clears the report and resets both totals. For position p > 0,
            // DrawList[p - 1] supplies the date and, unless it is "--", the number. For example,
            // position 2 reads DrawList[1]. The placeholder restores currentdrawDate and leaves
            // the number as it was.
            sppinerContest.ItemSelected += (a, e) =>
            {
                if (tblDealerLedgerDetails.ChildCount > 0)
                {
                    tblDealerLedgerDetails.RemoveAllViews();
                }
                txtViewTotal.Text = "0";
                txtViewTotalL.Text = "0";
                if (sppinerContest.SelectedItemPosition > 0)
                {
                    txtDate.Text = DrawList[sppinerContest.SelectedItemPosition - 1].DrawDate.Replace('/', '-');
                    if (DrawList[sppinerContest.SelectedItemPosition - 1].Number != "--")
                    {
                        txtNumber.Text = DrawList[sppinerContest.SelectedItemPosition - 1].Number;
                    }
                }
                else
                {
                    txtDate.Text = currentdrawDate;
                }
            };
            ((Android.Support.V7.App.AppCompatActivity)this.Activity).SupportActionBar.Title = "CLIENT PROFIT LOSS";
            return v;
        }

        /// <summary>
        /// Shows a blocking progress dialog while the contest list is loaded. The load happens only
        /// until it first succeeds, because IsContestPopulated gates it.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();

            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(Resource.Drawable.wait);
            progress.SetCancelable(false);
            progress.Show();
            try
            {

            if (!IsContestPopulated)
            {
                // Returns the contests for the signed-in user name. Each entry carries a name,
                // draw date, current draw date and declared number.
                DrawList = await sqlDatabaseClass.BMSD_GetCurrentContestWithDateAndDeclaredNumber(MainActivity.userName);


                // The array is one element longer than DrawList so that index 0 can hold the
                // placeholder.
                string[] rasi = new string[1 + DrawList.Count];
                rasi[0] = "--CONTEST--";
                for (int i = 0; i < DrawList.Count; i++)
                {
                    rasi[i + 1] = DrawList[i].DrawName.ToString();
                    // The date field and currentdrawDate are overwritten on every pass, so the
                    // last contest's CurrentDrawDate is the one kept. An empty list leaves both
                    // unchanged and gives a spinner with only the placeholder.
                    txtDate.Text = DrawList[i].CurrentDrawDate.Replace('/', '-');
                    currentdrawDate = txtDate.Text;
                }
                var place1 = new ArrayAdapter<string>(Context, Resource.Layout.custom_spinner, rasi);
                sppinerContest.Adapter = place1;
            }
            // Reached only when no exception is thrown. If the query fails, the flag stays false
            // and the next OnResume tries again.
            IsContestPopulated = true;
            }
            catch (Exception)
            {
                Toasty.Error(Context, "Unable to load contests.", 4).Show();
            }
            finally
            {
                // The dialog is hidden whether the load succeeded, failed or was skipped.
                progress.Hide();
            }
        }

        public async void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // DatePicker months start at zero, so 1 is added. Index 0 becomes January for the
            // DateTime constructor.
            DateTime myDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            txtDate.Text = myDate.ToString("dd-MM-yyyy");

            if (tblDealerLedgerDetails.ChildCount > 0)
            {
                tblDealerLedgerDetails.RemoveAllViews();
            }

            // Looks up the declared number for the picked date and the spinner's current text,
            // which can be the placeholder. A result of "--" leaves the number field unchanged.
            string result = await sqlDatabaseClass.BMSD_GetNumberOnDrawDateSelectionAnd(txtDate.Text, sppinerContest.SelectedItem.ToString());
            if (result != "--")
            {
                txtNumber.Text = result;
            }
            // The totals are reset after the lookup, so the cleared table and the totals agree
            // until the report is run again.
            txtViewTotalL.Text = "0";
            txtViewTotal.Text = "0";
        }
    }
}
