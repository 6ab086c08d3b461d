/*
 * Lets an operator preview, declare and roll back the two-character winning number of a contest
 * draw, picked from a spinner and a date button, inside an Android support fragment. OnResume
 * loads the current contests once into DrawList and the spinner. The spinner handler, the date
 * picker and OnDateSet keep the date button in step and clear the preview. See Report fetches
 * per-dealer ledger rows and draws a colored summary table with running totals, and the
 * minimum-bet button shows a popup of per-number values. Declaring first rolls back any earlier
 * result, then rebuilds each dealer's balance rows, auto-credit rows and credit points in memory
 * and passes SQL text plus an XML document to one stored procedure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using ES.DMoral.ToastyLib;
using static AccountingContestManagementSystem.DeclareContest;

using AccountingContestManagementSystem.DataBaseLayer;

namespace AccountingContestManagementSystem
{
    /// <summary>
    /// Keeps all screen state in fields shared by the click handlers. It receives date picks itself
    /// through IOnDateSetListener, which is why OnDateSet is public and the fragment passes itself
    /// to the date picker dialog.
    /// </summary>
    class DeclareContest : Android.Support.V4.App.Fragment, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// Root view inflated in OnCreateView and returned to the framework; every control field is
        /// looked up inside it.
        /// </summary>
        View v;
        TableLayout tblDealerLedgerDetails;
        TableRow tblDealerLedgerRow;
        /// <summary>
        /// One progress dialog field reused by every long operation. Each handler assigns a new
        /// dialog before awaiting, so a Hide call acts on whichever dialog was assigned last.
        /// </summary>
        ProgressDialog progress;
        Spinner sppinerContest;
        Button txtDate, btnSeeReport, btnMinimumBet;
        EditText txtNumber;
        TextView txtViewTotal;
        Button btnDeclareContest, btnRollback;
        /// <summary>
        /// Current contests in spinner order. Spinner position p maps to DrawList[p - 1] because
        /// position 0 holds the placeholder.
        /// </summary>
        List<sqlDatabaseClass.CurrentContest> DrawList;
        View min20Points;
        TableLayout tblMin20PointsDetails;
        TableRow tblMin20PointsDetailsRow;
        /// <summary>
        /// Minimum-bet popup, kept in a field so the OK button's handler can hide it.
        /// </summary>
        Android.App.AlertDialog dialog;
        TextView txtViewTotalL;
        /// <summary>
        /// Date text in dd-MM-yyyy form taken from the last contest loaded. It is put back on the
        /// date button when the spinner returns to its placeholder.
        /// </summary>
        string currentdrawDate = string.Empty;
        /// <summary>
        /// Set by the first OnResume so later resumes keep the loaded list and do not rebind the
        /// spinner.
        /// </summary>
        bool IsContestPopulated = false;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a single-quoted SQL string
        /// literal, for example ab'c becomes ab''c. Null passes through as null, and string
        /// concatenation treats it as empty.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, each showing one error toast. The
        /// number must be present and exactly two characters long, and a real contest must be
        /// chosen rather than the placeholder at position 0. Declare and See Report both call this
        /// before touching the database.
        /// </summary>
        bool validateControls()
        {
            if (string.IsNullOrEmpty(txtNumber.Text))
            {
                Toasty.Error(this.Context, "Please Enter Number to declare.", ToastLength.Short).Show();
                return false;
            }
            // Only the character count is tested here, so exactly two characters pass this step.
            if (txtNumber.Text.Length != 2)
            {
                Toasty.Error(this.Context, "Number should be two digit.", ToastLength.Short).Show();
                return false;
            }
            // Position 0 is the --CONTEST-- placeholder that every spinner fill puts first.
            if (sppinerContest.SelectedItemPosition == 0)
            {
                Toasty.Error(this.Context, "Please select contest.", ToastLength.Short).Show();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the minimum-bet popup from a table with SN, number, cal_value, bet_sum,
        /// ProfitLossBasis and ProfitLossBasisNB columns, one TableRow of six TextViews per data
        /// row. It hides the progress dialog before showing the alert, and because the alert is not
        /// cancelable its OK button is the way to close it.
        /// </summary>
        void cutMin20PointsViewPopUp(DataTable dtMinPoint)
        {
            // Inflated fresh on each call, so rows from an earlier popup are not carried into this
            // one.
            min20Points = LayoutInflater.Inflate(Resource.Layout.Popup_20PointBack, null);
            Button btnPopupOk = min20Points.FindViewById<Button>(Resource.Id.btnShowMin20_OK_p);
            tblMin20PointsDetails = min20Points.FindViewById<TableLayout>(Resource.Id.tblMin20PointsDetails);
            for (int i = 0; i < dtMinPoint.Rows.Count; i++)
            {
                tblMin20PointsDetailsRow = new Android.Widget.TableRow(Context);
                ((LinearLayout)tblMin20PointsDetailsRow).WeightSum = 6f;
                Android.Widget.TableRow.LayoutParams l1 = new Android.Widget.TableRow.LayoutParams(-1, -1);
                ((Android.Widget.LinearLayout.LayoutParams)l1).Weight = 1f;

                TextView txtMin20SN = new TextView(Context);
                txtMin20SN.Text = dtMinPoint.Rows[i]["SN"].ToString();
                txtMin20SN.SetWidth(100);
                txtMin20SN.SetHeight(100);
                txtMin20SN.TextSize = 14f;
                txtMin20SN.LayoutParameters = l1;
                txtMin20SN.SetTextColor(Android.Graphics.Color.Rgb(143, 17, 38));

                TextView txtMin20Number = new TextView(Context);
                txtMin20Number.Text = dtMinPoint.Rows[i]["number"].ToString();
                txtMin20Number.SetWidth(100);
                txtMin20Number.SetHeight(100);
                txtMin20Number.TextSize = 14f;
                txtMin20Number.LayoutParameters = l1;
                txtMin20Number.SetTextColor(Color.Black);

                TextView txtMin20Value = new TextView(Context);
                txtMin20Value.Text = dtMinPoint.Rows[i]["cal_value"].ToString();
                txtMin20Value.SetWidth(150);
                txtMin20Value.SetHeight(100);
                txtMin20Value.TextSize = 14f;
                txtMin20Value.LayoutParameters = l1;
                txtMin20Value.SetTextColor(Color.Black);

                TextView txtMin20Sum = new TextView(Context);
                txtMin20Sum.Text = dtMinPoint.Rows[i]["bet_sum"].ToString();
                txtMin20Sum.SetWidth(150);
                txtMin20Sum.SetHeight(100);
                txtMin20Sum.TextSize = 14f;
                txtMin20Sum.LayoutParameters = l1;
                txtMin20Sum.SetTextColor(Color.Black);

                TextView txtMin20ProfitLossBasis = new TextView(Context);
                txtMin20ProfitLossBasis.Text = dtMinPoint.Rows[i]["ProfitLossBasis"].ToString();
                txtMin20ProfitLossBasis.SetWidth(250);
                txtMin20ProfitLossBasis.SetHeight(100);
                txtMin20ProfitLossBasis.TextSize = 14f;
                txtMin20ProfitLossBasis.LayoutParameters = l1;
                txtMin20ProfitLossBasis.SetTextColor(Color.Black);
                txtMin20ProfitLossBasis.SetTextColor(Color.Rgb(12, 69, 2));

                TextView txtMin20ProfitLossBasisNoBook = new TextView(Context);
                txtMin20ProfitLossBasisNoBook.Text = dtMinPoint.Rows[i]["ProfitLossBasisNB"].ToString();
                txtMin20ProfitLossBasisNoBook.SetWidth(250);
                txtMin20ProfitLossBasisNoBook.SetHeight(100);
                txtMin20ProfitLossBasisNoBook.TextSize = 14f;
                txtMin20ProfitLossBasisNoBook.LayoutParameters = l1;
                txtMin20ProfitLossBasisNoBook.SetTextColor(Color.Rgb(109, 4, 4));

                tblMin20PointsDetailsRow.AddView(txtMin20SN);
                tblMin20PointsDetailsRow.AddView(txtMin20Number);
                tblMin20PointsDetailsRow.AddView(txtMin20Value);
                tblMin20PointsDetailsRow.AddView(txtMin20Sum);
                tblMin20PointsDetailsRow.AddView(txtMin20ProfitLossBasis);
                tblMin20PointsDetailsRow.AddView(txtMin20ProfitLossBasisNoBook);

                // Even indexes get the green tint and odd ones the near-white tint, so the stripes
                // alternate and the first row is green.
                if (i % 2 == 0)
                    tblMin20PointsDetailsRow.SetBackgroundColor(Color.Rgb(231, 249, 226));
                else
                    tblMin20PointsDetailsRow.SetBackgroundColor(Color.Rgb(251, 251, 251));
                tblMin20PointsDetails.AddView(tblMin20PointsDetailsRow);
            }
            progress.Hide();
            Android.App.AlertDialog.Builder dialogMin20Points = new Android.App.AlertDialog.Builder(Context);
            dialogMin20Points.SetView(min20Points);
            dialog = dialogMin20Points.Create();
            dialog.SetCancelable(false);
            dialog.Show();
            // The handler is attached after Show. Hide keeps the dialog object, and the next call
            // replaces the field with a new dialog.
            btnPopupOk.Click += delegate
            {
                dialog.Hide();
            };
        }

        /// <summary>
        /// Inflates the layout, looks up every control, wires the click and selection handlers and
        /// sets the action bar title. No data is loaded here; the spinner is filled in OnResume.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var bundle = this.Arguments;
            v = inflater.Inflate(Resource.Layout.Fragment_DeclareContest, container, false);

            tblDealerLedgerDetails = v.FindViewById<TableLayout>(Resource.Id.tblDealerLedgerDetails);
            txtDate = v.FindViewById<Button>(Resource.Id.txtddlDate);
            btnSeeReport = v.FindViewById<Button>(Resource.Id.btnSeeReport);
            txtNumber = v.FindViewById<EditText>(Resource.Id.txtnumber);
            txtViewTotal = v.FindViewById<TextView>(Resource.Id.txtViewTotal);
            sppinerContest = v.FindViewById<Spinner>(Resource.Id.sppinerContest);
            btnDeclareContest = v.FindViewById<Button>(Resource.Id.btnDeclareContest);
            btnRollback = v.FindViewById<Button>(Resource.Id.btnRollback);

            txtViewTotalL = v.FindViewById<TextView>(Resource.Id.txtViewTotalL);

            btnMinimumBet = v.FindViewById<Button>(Resource.Id.btnMinimumBet);

            // Asks for the per-number minimum point details of the selected contest and date. A
            // non-empty result opens the popup and an empty one shows a toast.
            btnMinimumBet.Click += async delegate
            {
                progress = new ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.SetMessage("Please wait...");
                progress.SetCancelable(false);
                progress.Show();
                // The key is the spinner text, an underscore, and the date with '-' replaced by
                // '/', so dd-MM-yyyy button text becomes dd/MM/yyyy in the key. SelectedItem is
                // read without checking the placeholder, so with position 0 selected the key
                // starts with --CONTEST--.
                DataTable dt_dealers = await sqlDatabaseClass.GetMinimumPointDetailsAnd_new(sppinerContest.SelectedItem.ToString() + "_" + txtDate.Text.Replace('-', '/'));
                if (dt_dealers.Rows.Count > 0)
                {
                    cutMin20PointsViewPopUp(dt_dealers);
                }
                else
                {
                    Toasty.Error(this.Context, "No Data Found.", ToastLength.Short).Show();
                }
                progress.Hide();
            };

            // Both totals start at 0 because See Report parses these texts back as numbers and
            // adds to them.
            txtViewTotal.Text = "0";
            txtViewTotalL.Text = "0";

            // Rollback needs only a selected contest, not a number. The work runs only after the
            // user confirms in a non-cancelable alert.
            btnRollback.Click += (a, e) =>
        {
            if (sppinerContest.SelectedItemPosition == 0)
            {
                Toasty.Error(this.Context, "Please select contest.", ToastLength.Short).Show();
                return;
            }
            Android.Support.V7.App.AlertDialog.Builder alert = new Android.Support.V7.App.AlertDialog.Builder(Context);
            alert.SetPositiveButton("CONFIRM", async (sent, args) =>
            {
                int FK_DrawIdCurrent = 0;
                progress = new ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.SetMessage("Your transection is being processed, please wait...");
                progress.SetCancelable(false);
                progress.Show();
                try
                {
                    // The returned set is read by position. Table 1 holds a flag in its first
                    // cell, and table 0 holds the draw id in its first cell.
                    DataSet all = await sqlDatabaseClass.ValidateContestDataExistanceAnd(sppinerContest.SelectedItem.ToString() + "_" + txtDate.Text.Replace('-', '/'));
                    DataTable dt = all.Tables[2];

                    // A false flag in table 1 stops the rollback with an error toast before
                    // anything is changed.
                    if (!Convert.ToBoolean(all.Tables[1].Rows[0][0]))
                    {
                        Toasty.Error(this.Context, "Contest का Result अभी तक Declare नहीं किया गया है। कृपया Check करें।", ToastLength.Short).Show();
                        progress.Hide();
                        return;
                    }
                    // An empty table 0 means no draw row for the key, so there is no id to roll
                    // back.
                    if (all.Tables[0].Rows.Count <= 0)
                    {
                        Toasty.Error(this.Context, "No data found for this contest.", ToastLength.Short).Show();
                        progress.Hide();
                        return;
                    }
                    // The id is also converted to bool: any nonzero id gives true and leads to the
                    // rollback call, while an id of 0 skips it.
                    FK_DrawIdCurrent = Convert.ToInt32(all.Tables[0].Rows[0][0]);
                    if (Convert.ToBoolean(all.Tables[0].Rows[0][0]))
                    {
                        // The result's first row carries a message in column 0 and a success flag
                        // in column 1. The message is shown either way, as an error toast or as a
                        // success toast.
                        DataTable dt_info = await sqlDatabaseClass.RollBackWinningNumberOneByOne(sppinerContest.SelectedItem.ToString(), txtDate.Text.Replace('-', '/'),FK_DrawIdCurrent);
                        if (!Convert.ToBoolean(dt_info.Rows[0][1]))
                        {
                            Toasty.Error(this.Context, dt_info.Rows[0][0].ToString(), ToastLength.Short).Show();
                            progress.Hide();
                            return;
                        }
                        else if (Convert.ToBoolean(dt_info.Rows[0][1]))
                        {
                            // On success the preview table, number and totals are cleared and the
                            // contest list is fetched again, so the spinner shows the list as the
                            // database now holds it.
                            if (tblDealerLedgerDetails.ChildCount > 0)
                            {
                                tblDealerLedgerDetails.RemoveAllViews();
                            }
                            txtNumber.Text = string.Empty;
                            txtViewTotal.Text = "0";
                            txtViewTotalL.Text = "0";
                            DrawList = await sqlDatabaseClass.GetCurrentContestWithDateAnd();
                            // Slot 0 is the placeholder, so the array is one longer than DrawList
                            // and item i goes to slot i + 1. Each pass overwrites the date button,
                            // so it ends with the last contest's CurrentDrawDate; with an empty
                            // list it keeps its old text.
                            string[] drawItems = new string[DrawList.Count + 1];
                            drawItems[0] = "--CONTEST--";
                            for (int i = 0; i < DrawList.Count; i++)
                            {
                                drawItems[i + 1] = DrawList[i].DrawName;
                                txtDate.Text = DrawList[i].CurrentDrawDate.Replace('/', '-');
                                currentdrawDate = txtDate.Text;
                            }
                            ArrayAdapter<string> adapterDrawItems = new ArrayAdapter<string>(Context, Resource.Layout.support_simple_spinner_dropdown_item, drawItems);
                            sppinerContest.Adapter = adapterDrawItems;
                            Toasty.Success(this.Context, dt_info.Rows[0][0].ToString(), ToastLength.Short).Show();
                            progress.Hide();
                            return;

                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the database calls or the positional reads ends up here,
                    // which hides the progress dialog and shows the exception's message.
                    progress.Hide();
                    Toasty.Error(this.Context, ex.Message, ToastLength.Short).Show();
                }

            });
            alert.SetNegativeButton("CANCEL", (sent, args) => { });
            alert.SetMessage("Do you really want to Rollback result for this contest?");
            alert.SetTitle("Transection Alert");
            alert.SetCancelable(false);
            alert.SetIcon(Resource.Drawable.alert_icon);
            alert.Show();
        };


            // Declaring runs only after validateControls passes and the user confirms. The
            // confirmed work rolls back any earlier result of the draw and builds the update of
            // this draw, the insert of the next day's draw, the balance and ledger inserts and an
            // XML document of credits. It sends them all to one stored procedure, and that
            // procedure's first result row decides success.
            btnDeclareContest.Click += (a, e) =>
            {
                if (validateControls())
                {
                    Android.Support.V7.App.AlertDialog.Builder alert = new Android.Support.V7.App.AlertDialog.Builder(Context);
                    alert.SetPositiveButton("CONFIRM", async (sent, args) =>
                    {
                        int FK_DrawIdCurrent = 0;
                        progress = new ProgressDialog(Context);
                        progress.Indeterminate = true;
                        progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                        progress.SetMessage("Your transection is being processed, please wait...");
                        progress.SetCancelable(false);
                        progress.Show();
                        try
                        {
                            DataSet all = await sqlDatabaseClass.ValidateContestDataExistanceAnd(sppinerContest.SelectedItem.ToString() + "_" + txtDate.Text.Replace('-', '/'));
                            // Table 2 of this set lists dealers with name and sno columns; below
                            // it turns each ledger dealer name into that dealer's sno.
                            DataTable dt_dealers = all.Tables[2];

                            // With no draw row there is no draw id, so nothing can be declared.
                            if (all.Tables[0].Rows.Count <= 0)
                            {
                                Toasty.Error(this.Context, "No data found for this contest.", ToastLength.Short).Show();
                                progress.Hide();
                                return;
                            }
                            // As in rollback, the draw id also acts as a flag. A nonzero id first
                            // clears the previous declaration of this draw through
                            // RollBackWinningNumberNew, and a false flag in column 1 of that
                            // result stops here with its message.
                            FK_DrawIdCurrent = Convert.ToInt32(all.Tables[0].Rows[0][0]);
                            if (Convert.ToBoolean(all.Tables[0].Rows[0][0]))
                            {
                                DataTable dt_new = await sqlDatabaseClass.RollBackWinningNumberNew(sppinerContest.SelectedItem.ToString(), txtDate.Text.Replace('-', '/'), FK_DrawIdCurrent);
                                if(!Convert.ToBoolean(dt_new.Rows[0][1]))
                                {
                                    Toasty.Error(this.Context, dt_new.Rows[0][0].ToString(), ToastLength.Short).Show();
                                    progress.Hide();
                                    return;
                                }
                            }
                            // Sets the winning number on the current draw row matched by its name
                            // key, with status 0 and block Unblocked. Both inserted values pass
                            // through SqlText.
                            string updateddraw_query = "update lt_drawmaster set number='" + SqlText(txtNumber.Text) + "',status=0,block='Unblocked' where name='" + SqlText(sppinerContest.SelectedItem.ToString() + "_" + txtDate.Text.Replace('-', '/')) + "'";
                            // The next draw's date is the selected date plus one day; for example,
                            // day 31 of a 31-day month becomes day 01 of the next month. ToString
                            // without a culture uses the current culture's date separator for '/',
                            // so the Replace calls turn a '-', '.' or ' ' separator back into '/'.
                            string date = DateTime.ParseExact(txtDate.Text.Replace('-', '/'), "dd/MM/yyyy", CultureInfo.InvariantCulture).AddDays(1).ToString("dd/MM/yyyy").Replace('-', '/').Replace('.', '/').Replace(" ", "/");
                            // Four-character password for the new draw row.
                            string password = sqlDatabaseClass.GetRandomPassword(4);
                            // Values go in column order: name key for the next day, its date,
                            // null, 1, the password, the text False from false.ToString(), and
                            // Unblocked.
                            string newdraw_query = "insert into lt_drawmaster values('" + SqlText(sppinerContest.SelectedItem.ToString() + "_" + date) + "','" + SqlText(date) + "',null,1,'" + SqlText(password) + "','" + false.ToString() + "','Unblocked')";


                            // Per-dealer ledger rows for this contest, date and winning number.
                            // See Report uses the same call for its preview.
                            DataSet ds_main = await sqlDatabaseClass.LT_GetLedgerDetailsNewV2(sppinerContest.SelectedItem.ToString(), txtDate.Text.Replace('-', '/'), txtNumber.Text);
                            // Loads each dealer's latest balance row, the one with the highest sno
                            // for each dealer_sno. The select adds updated = 0 and balance_wb =
                            // '0' as working columns: updated marks rows to insert, and balance_wb
                            // carries the balance built from the value without basis.
                            SqlDataAdapter da = new SqlDataAdapter("select dealer_sno,convert(varchar, date_time)date_time,total_amt,\r\n                                                                amt_received,balance_amt,remark,0 as updated,'0' as balance_wb,balance_status,drawdate, FK_DrawId\r\n                                                                from lt_dealer_balance where sno in (select max(sno) from lt_dealer_balance group by dealer_sno)", sqlDatabaseClass.con);
                            DataTable dt_dlrbalance = new DataTable();
                            da.Fill(dt_dlrbalance);
                            // Dealers with an auto account credit setting active on the selected
                            // date, read by their FK_DealerId and CreditAmount columns.
                            DataTable dt_dealersAutoAccountCreditSettings = await sqlDatabaseClass.GetDealerAutoAccountCreditSettingsActiveInSelectedDate(txtDate.Text.Replace('-', '/'));
                            for (int i = 0; i < dt_dlrbalance.Rows.Count; i++)
                            {
                                // amt_received is zeroed on every loaded row so that below it
                                // holds only this draw's profit or loss.
                                dt_dlrbalance.Rows[i]["amt_received"] = "0";
                            }
                            // Credit points per dealer for this draw. Rows are added only for
                            // dealers whose wallet is not unlimited, and the table is written into
                            // the XML document as CreditPointDetails.
                            DataTable CreditPointDetailsFormat = new DataTable();
                            CreditPointDetailsFormat.Columns.Add("FK_DrawId", typeof(int));
                            CreditPointDetailsFormat.Columns.Add("FK_DealerId", typeof(int));
                            CreditPointDetailsFormat.Columns.Add("CreditPoints", typeof(decimal));
                            // One pipe-separated record of ten fields per dealer, split back later
                            // into the select list of the lt_pl_details insert.
                            List<string> query_ledger = new List<string>();
                            // Both inserts are built as INSERT ... SELECT ... UNION ALL SELECT
                            // ..., with one select per row.
                            string query_bal = "insert into lt_dealer_balance ";
                            string query_detail = "insert into lt_pl_details ";
                            for (int i = 0; i < ds_main.Tables[0].Rows.Count; i++)
                            {
                                // Columns are read both by position and by name. Column 0 is the
                                // dealer name that matches the name column of dt_dealers, column 1
                                // is the profit or loss applied to the balance, and column 6 is
                                // the closing balance.
                                string dealer_name = ds_main.Tables[0].Rows[i][0].ToString();
                                string total_amt = ds_main.Tables[0].Rows[i][3].ToString();
                                string balance_amt = ds_main.Tables[0].Rows[i][4].ToString();
                                string remarks = ds_main.Tables[0].Rows[i][5].ToString();
                                int DealerId = Convert.ToInt32(ds_main.Tables[0].Rows[i]["FK_DealerId"]);
                                bool IsWalletUnlimited = Convert.ToBoolean(ds_main.Tables[0].Rows[i]["IsWalletUnlimited"]);
                                string total_wallet = "";
                                string balance_wt = "";
                                string pl = ds_main.Tables[0].Rows[i][1].ToString();
                                // pl drives the real balance, while pl_calpoints, the value
                                // without basis, drives balance_wb.
                                string pl_calpoints = ds_main.Tables[0].Rows[i]["TotalCalculativeValueWithoutBasis"].ToString();
                                bool IsBasisDealer = Convert.ToBoolean(ds_main.Tables[0].Rows[i]["IsDenaWork"]);
                                string Commission = Convert.ToString(ds_main.Tables[0].Rows[i]["Commission"]);
                                string ClosingBalance = ds_main.Tables[0].Rows[i][6].ToString();
                                if (Convert.ToDouble(ds_main.Tables[0].Rows[i][1].ToString()) < 0)
                                {
                                    balance_wt = Math.Round(Convert.ToDouble(ds_main.Tables[0].Rows[i][1].ToString()), 2).ToString();
                                }
                                else
                                {
                                    total_wallet = Math.Round(Convert.ToDouble(ds_main.Tables[0].Rows[i][1].ToString()), 2).ToString();
                                }
                                // Maps the ledger dealer name to its sno. ElementAt(0) throws when
                                // no dealer of that name exists, and the catch below reports the
                                // exception.
                                int sno = dt_dealers.AsEnumerable().Where(row => row.Field<string>("name") == dealer_name).Select(row => row.Field<int>("sno")).ToArray().ElementAt(0);
                                // The dealer's latest balance row, if any. The grouped select
                                // gives one row per dealer, so at most one row from the database
                                // matches.
                                DataRow[] dr = dt_dlrbalance.AsEnumerable().Where(row => row.Field<int>("dealer_sno") == sno).ToArray();
                                if (dr.Count() > 0)
                                {
                                    // Order matters: total_amt and balance_wb are both built from
                                    // the old balance_amt before balance_amt is overwritten. For
                                    // example, old balance 100 with pl -30 and pl_calpoints -25
                                    // gives total_amt 70, balance_wb 75, balance_amt 70 and
                                    // amt_received -30, since amt_received was zeroed above.
                                    dr[0]["total_amt"] = Math.Round(Convert.ToDouble(dr[0]["balance_amt"].ToString()) + Convert.ToDouble(pl), 2).ToString();
                                    dr[0]["balance_wb"] = Math.Round(Convert.ToDouble(dr[0]["balance_amt"].ToString()) + Convert.ToDouble(pl_calpoints), 2).ToString();
                                    dr[0]["balance_amt"] = Math.Round(Convert.ToDouble(dr[0]["total_amt"].ToString()), 2).ToString();
                                    // Marks the row for the lt_dealer_balance insert and makes it
                                    // eligible for auto-credit matching.
                                    dr[0]["updated"] = 1;
                                    dr[0]["amt_received"] = Math.Round(Convert.ToDouble(dr[0]["amt_received"]) + Convert.ToDouble(pl), 2);
                                    // The dd-MM-yyyy button text is split on '-' and reordered to
                                    // yyyy-MM-dd for date_time, while drawdate keeps the day-first
                                    // order with '/'.
                                    dr[0]["date_time"] = txtDate.Text.Split('-').ElementAt(2) + "-" + txtDate.Text.Split('-').ElementAt(1) + "-" + txtDate.Text.Split('-').ElementAt(0);
                                    dr[0]["drawdate"] = txtDate.Text.Replace('-', '/');
                                    // Ten fields: name key, dealer name, total amount, balance,
                                    // remarks, pl, closing balance, pl_calpoints, basis flag and
                                    // commission.
                                    query_ledger.Add(sppinerContest.SelectedItem.ToString() + "_" + txtDate.Text.Replace('-', '/') + "|" + dealer_name + "|" + total_amt + "|" + balance_amt + "|" + remarks + "|" + pl + "|" + ClosingBalance + "|" + pl_calpoints + "|" + IsBasisDealer + "|" + Commission);
                                    if (IsWalletUnlimited == false)
                                    {
                                        // Credit points are total_amt minus pl, both taken from
                                        // the ledger row and rounded to 2 places; for example, 500
                                        // and 120 give 380.
                                        CreditPointDetailsFormat.Rows.Add(FK_DrawIdCurrent, DealerId, Math.Round(Convert.ToDouble(total_amt) - Convert.ToDouble(pl), 2).ToString());
                                    }
                                }
                                else
                                {
                                    // A dealer with no balance row yet gets a new one in the
                                    // select's column order. The values are sno, the date, pl as
                                    // total, received and balance, an empty remark, updated 1,
                                    // pl_calpoints as balance_wb, status wb, the draw date and the
                                    // draw id.
                                    string balanceDate = txtDate.Text.Split('-').ElementAt(2) + "-" + txtDate.Text.Split('-').ElementAt(1) + "-" + txtDate.Text.Split('-').ElementAt(0);
                                    dt_dlrbalance.Rows.Add(sno, balanceDate, pl, pl, pl, "", 1, pl_calpoints, "wb", txtDate.Text.Replace('-', '/'), FK_DrawIdCurrent);
                                    query_ledger.Add(sppinerContest.SelectedItem.ToString() + "_" + txtDate.Text.Replace('-', '/') + "|" + dealer_name + "|" + total_amt + "|" + balance_amt + "|" + remarks + "|" + pl + "|" + ClosingBalance + "|" + pl_calpoints + "|" + IsBasisDealer + "|" + Commission);
                                    if (IsWalletUnlimited == false)
                                    {
                                        CreditPointDetailsFormat.Rows.Add(FK_DrawIdCurrent, DealerId, Math.Round(Convert.ToDouble(total_amt) - Convert.ToDouble(pl), 2).ToString());
                                    }
                                }
                            }
                            // Auto-credit rows are collected in a copy of the schema and appended
                            // only after the loop. Adding them to dt_dlrbalance inside the loop
                            // would let the j loop reach them, and with updated 1 they could match
                            // a setting again.
                            DataTable dt2 = dt_dlrbalance.Clone();
                            for (int j = 0; j < dt_dlrbalance.Rows.Count; j++)
                            {
                                for (int k = 0; k < dt_dealersAutoAccountCreditSettings.Rows.Count; k++)
                                {
                                    // A balance row gets an auto-credit entry when its dealer has
                                    // an active setting and the row was updated for this draw.
                                    if (Convert.ToInt32(dt_dlrbalance.Rows[j]["dealer_sno"]) == Convert.ToInt32(dt_dealersAutoAccountCreditSettings.Rows[k]["FK_DealerId"] )&& dt_dlrbalance.Rows[j]["updated"].ToString()=="1")
                                    {
                                        dt2.NewRow();
                                        DataRow dr = dt2.NewRow();
                                        dt2.Rows.Add(dr);
                                        dt2.Rows[dt2.Rows.Count - 1]["FK_DrawId"] = FK_DrawIdCurrent;
                                        dt2.Rows[dt2.Rows.Count - 1]["dealer_sno"] = Convert.ToInt32(dt_dealersAutoAccountCreditSettings.Rows[k]["FK_DealerId"]);
                                        // The credit row starts from the updated balance and
                                        // subtracts CreditAmount, which it records as
                                        // amt_received. For example, balance 70 and credit 50 give
                                        // total_amt 70, balance_amt 20, amt_received 50 and
                                        // balance_wb 0.
                                        dt2.Rows[dt2.Rows.Count - 1]["total_amt"] = Convert.ToDouble(dt_dlrbalance.Rows[j]["balance_amt"]);
                                        dt2.Rows[dt2.Rows.Count - 1]["balance_wb"] = 0;
                                        dt2.Rows[dt2.Rows.Count - 1]["balance_amt"] = Convert.ToDouble(dt_dlrbalance.Rows[j]["balance_amt"]) - Convert.ToInt32(dt_dealersAutoAccountCreditSettings.Rows[k]["CreditAmount"]);
                                        dt2.Rows[dt2.Rows.Count - 1]["updated"] = 1;
                                        dt2.Rows[dt2.Rows.Count - 1]["amt_received"] = Convert.ToInt32(dt_dealersAutoAccountCreditSettings.Rows[k]["CreditAmount"]);
                                        // Same yyyy-MM-dd reordering of the date button text as
                                        // for the updated rows.
                                        dt2.Rows[dt2.Rows.Count - 1]["date_time"] = txtDate.Text.Split('-').ElementAt(2) + "-" + txtDate.Text.Split('-').ElementAt(1) + "-" + txtDate.Text.Split('-').ElementAt(0);
                                        dt2.Rows[dt2.Rows.Count - 1]["drawdate"] = txtDate.Text.Replace('-', '/');
                                    }
                                }
                            }
                            foreach (DataRow dr in dt2.Rows)
                            {
                                // ItemArray copies the values out, because a DataRow belongs to
                                // the table that created it and cannot be added to another table.
                                dt_dlrbalance.Rows.Add(dr.ItemArray);
                            }

                            // The table name becomes the element name of each of its rows in the
                            // XML document.
                            DataTable BMS_DealerAutoAccountCreditTrack_Mst = new DataTable();
                            BMS_DealerAutoAccountCreditTrack_Mst.TableName = "BMS_DealerAutoAccountCreditTrack_Mst";
                            BMS_DealerAutoAccountCreditTrack_Mst.Columns.Add("FK_DealerId", typeof(int));
                            BMS_DealerAutoAccountCreditTrack_Mst.Columns.Add("DrawDate", typeof(string));
                            BMS_DealerAutoAccountCreditTrack_Mst.Columns.Add("FK_DrawId", typeof(int));
                            BMS_DealerAutoAccountCreditTrack_Mst.Columns.Add("CreditAmount", typeof(int));


                            for (int i = 0; i < dt2.Rows.Count; i++)
                            {
                                // One tracking row per auto-credit row, carrying the dealer, draw
                                // date, draw id and credited amount.
                                BMS_DealerAutoAccountCreditTrack_Mst.Rows.Add(dt2.Rows[i]["dealer_sno"], txtDate.Text.Replace('-', '/'), FK_DrawIdCurrent, dt2.Rows[i]["amt_received"]);
                            }

                            DataSet ds = new DataSet();
                            // WriteXml writes a rootNode element holding one element per row,
                            // named after the row's table, with a child element per column value.
                            ds.DataSetName = "rootNode";
                            ds.Tables.Add(BMS_DealerAutoAccountCreditTrack_Mst);

                            CreditPointDetailsFormat.TableName = "CreditPointDetails";
                            ds.Tables.Add(CreditPointDetailsFormat);
                            string xmldoc = string.Empty;
                            using (StringWriter sw = new StringWriter())
                            {
                                ds.WriteXml(sw);
                                xmldoc = sw.ToString();
                            }
                            for (int i = 0; i < dt_dlrbalance.Rows.Count; i++)
                            {
                                // Only rows marked updated become selects, so the untouched latest
                                // balances of other dealers are not inserted again.
                                if (dt_dlrbalance.Rows[i]["updated"].ToString() == "1")
                                {
                                    // The select list follows the row's positions 0 to 5
                                    // (dealer_sno, date_time, total_amt, amt_received,
                                    // balance_amt, remark), then balance_wb, the literal wb,
                                    // drawdate, 1 and the draw id.
                                    query_bal = query_bal + " Select '" + SqlText(dt_dlrbalance.Rows[i][0].ToString()) + "','" + SqlText(dt_dlrbalance.Rows[i][1].ToString()) + "','" + SqlText(dt_dlrbalance.Rows[i][2].ToString()) + "','" + SqlText(dt_dlrbalance.Rows[i][3].ToString()) + "','" + SqlText(dt_dlrbalance.Rows[i][4].ToString()) + "','" + SqlText(dt_dlrbalance.Rows[i][5].ToString()) + "','" + SqlText(dt_dlrbalance.Rows[i]["balance_wb"].ToString()) + "','wb','" + SqlText(dt_dlrbalance.Rows[i]["drawdate"].ToString()) + "','1','"+ FK_DrawIdCurrent.ToString() + "' UNION ALL ";
                                }

                            }
                            // Each select ends with ' UNION ALL ', which is 11 characters. Cutting
                            // 10 removes 'UNION ALL ' from the last select and leaves one space.
                            query_bal = query_bal.Substring(0, query_bal.Length - 10);
                            for (int j = 0; j < query_ledger.Count(); j++)
                            {
                                // Each of the ten fields is escaped with SqlText after splitting
                                // on '|'. Every select except the last is followed by UNION ALL.
                                string[] fields = query_ledger[j].Split('|').Select(SqlText).ToArray();
                                if (j != query_ledger.Count() - 1)
                                {
                                    query_detail = query_detail + " select '" + fields.ElementAt(0) + "','" + fields.ElementAt(1) + "','" + fields.ElementAt(2) + "','" + fields.ElementAt(3) + "','" + fields.ElementAt(4) + "','" + fields.ElementAt(5) + "','" + fields.ElementAt(6) + "','" + fields.ElementAt(7) + "','" + fields.ElementAt(8) + "','" + fields.ElementAt(9) + "' UNION ALL ";
                                }
                                else
                                {
                                    query_detail = query_detail + " select '" + fields.ElementAt(0) + "','" + fields.ElementAt(1) + "','" + fields.ElementAt(2) + "','" + fields.ElementAt(3) + "','" + fields.ElementAt(4) + "','" + fields.ElementAt(5) + "','" + fields.ElementAt(6) + "','" + fields.ElementAt(7) + "','" + fields.ElementAt(8) + "','" + fields.ElementAt(9) + "'";
                                }
                            }
                            // The command goes to an adapter, and Fill opens a closed connection
                            // itself and closes it again after reading.
                            SqlConnection connection = new SqlConnection(sqlDatabaseClass.connectionString);
                            SqlDataAdapter sda1 = new SqlDataAdapter();
                            SqlCommand command = new SqlCommand();
                            command.Connection = connection;
                            command.CommandType = CommandType.StoredProcedure;
                            command.CommandText = "BMS_DealerAccountDetailsUpdate";
                            sda1.SelectCommand = command;
                            // The procedure receives the update of this draw, the insert of the
                            // next draw, the two row inserts, the draw date, the XML document, the
                            // contest name and the winning number.
                            command.Parameters.AddWithValue("@query1", updateddraw_query);
                            command.Parameters.AddWithValue("@query2", newdraw_query);
                            command.Parameters.AddWithValue("@query3", query_bal);
                            command.Parameters.AddWithValue("@query4", query_detail);
                            command.Parameters.AddWithValue("@Date", txtDate.Text.Replace('-', '/'));
                            command.Parameters.AddWithValue("@xmlDoc", xmldoc);
                            command.Parameters.AddWithValue("@DrawName", sppinerContest.SelectedItem.ToString());
                            command.Parameters.AddWithValue("@WinningNumber", txtNumber.Text );
                            DataTable dt_final = new DataTable();
                            sda1.Fill(dt_final);
                            // The first result row must carry SuccessfullStatus, and on failure
                            // its msg column is shown.
                            if (Convert.ToBoolean(dt_final.Rows[0]["SuccessfullStatus"]))
                            {
                                // Success resets the screen and fetches the contests again, in the
                                // same way as a successful rollback.
                                if (tblDealerLedgerDetails.ChildCount > 0)
                                {
                                    tblDealerLedgerDetails.RemoveAllViews();
                                }
                                txtNumber.Text = string.Empty;
                                txtViewTotal.Text = "0";
                                txtViewTotalL.Text = "0";
                                DrawList = await sqlDatabaseClass.GetCurrentContestWithDateAnd();
                                string[] drawItems = new string[DrawList.Count + 1];
                                drawItems[0] = "--CONTEST--";
                                for (int i = 0; i < DrawList.Count; i++)
                                {
                                    drawItems[i + 1] = DrawList[i].DrawName;
                                    txtDate.Text = DrawList[i].CurrentDrawDate.Replace('/', '-');
                                    currentdrawDate = txtDate.Text;
                                }
                                ArrayAdapter<string> adapterDrawItems = new ArrayAdapter<string>(Context, Resource.Layout.support_simple_spinner_dropdown_item, drawItems);
                                sppinerContest.Adapter = adapterDrawItems;
                                progress.Hide();
                                Toasty.Success(this.Context, "Contest result declared successfully.", ToastLength.Short).Show();
                            }
                            else
                            {
                                progress.Hide();
                                Toasty.Error(this.Context, "Error: " + dt_final.Rows[0]["msg"].ToString(), ToastLength.Short).Show();
                            }

                        }
                        catch (Exception ex)
                        {
                            // Any exception in the confirmed work, such as a missing dealer name
                            // or an unparsable value, hides the progress dialog and shows the
                            // message.
                            progress.Hide();
                            Toasty.Error(this.Context, "Error: " + ex.Message.ToString(), ToastLength.Short).Show();
                        }
                    });
                    alert.SetNegativeButton("CANCEL", (sent, args) => { });
                    alert.SetMessage("Do you really want to declare result for this contest?");
                    alert.SetTitle("Transection Alert");
                    alert.SetCancelable(false);
                    alert.SetIcon(Resource.Drawable.alert_icon);
                    alert.Show();
                }
            };

            // The totals and the table are cleared first, so a failed validation still leaves an
            // empty report.
            btnSeeReport.Click += async (a, e) =>
            {
                txtViewTotal.Text = "0";
                txtViewTotalL.Text = "0";
                if (tblDealerLedgerDetails.ChildCount > 0)
                {
                    tblDealerLedgerDetails.RemoveAllViews();
                }
                if (validateControls())
                {
                    // Summary table with one row per distinct dealer. Its columns feed the
                    // TableRows drawn below, and Basis holds the commission text.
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
                    progress.SetIcon(Resource.Drawable.alert_icon);
                    progress.SetCancelable(false);
                    progress.Show();
                    DataSet ds1 = new DataSet();
                    DataSet ds;
                    try
                    {
                        // Only the fetch is guarded; a failure hides the dialog, shows the message
                        // and ends the handler.
                        ds = await sqlDatabaseClass.LT_GetLedgerDetailsNewV2(sppinerContest.SelectedItem.ToString(), txtDate.Text.Replace('-', '/'), txtNumber.Text);
                    }
                    catch (Exception ex)
                    {
                        progress.Hide();
                        Toasty.Error(this.Context, "Error: " + ex.Message, ToastLength.Short).Show();
                        return;
                    }
                    ds1 = ds;
                    // Distinct dealer names from column 0, in first-seen order; each name becomes
                    // one summary row.
                    string[] Names = ds1.Tables[0].AsEnumerable().Select(order => order.Field<string>(0)).Distinct().ToArray();
                    int bind = 0;
                    while (bind < Names.Length)
                    {
                        // All ledger rows of this dealer.
                        IEnumerable<DataRow> boundTable = ds1.Tables[0].AsEnumerable().Where(order => order.Field<string>(0) == Names[bind]).Distinct();

                        // Column 3 holds the bet total as a double, summed over the dealer's rows.
                        string amt = boundTable.AsEnumerable().Select(dr => Convert.ToDouble(dr.Field<double>(3)))
                            .Sum(x => x).ToString();
                        // Column 4 is text like a(b). The part before '(' is summed as the
                        // with-book value and the part inside the parentheses as the without-book
                        // value. For example, rows 12.5(10) and 7(4) give 19.5 and 14, shown as
                        // 19.5(14) under K.
                        string Calpoint_withBook = boundTable.AsEnumerable().Select(dr => Convert.ToDouble(dr.Field<string>(4)
                        .Split('(').ElementAt(0))).Sum(x => x).ToString();
                        string CalPoint_withoutBook = boundTable.AsEnumerable().Select(dr => Convert.ToDouble(dr.Field<string>(4).Split('(').ElementAt(1).Split(')').ElementAt(0))).Sum(x => x).ToString();

                        // Column 5 uses the same a(b) text and the same split, and its two sums
                        // fill the H column.
                        string PL_withBook = boundTable.AsEnumerable().Select(dr => Convert.ToDouble(dr.Field<string>(5)
                        .Split('(').ElementAt(0))).Sum(x => x).ToString();
                        string PL_withoutBook = boundTable.AsEnumerable().Select(dr => Convert.ToDouble(dr.Field<string>(5)
                        .Split('(').ElementAt(1).Split(')').ElementAt(0))).Sum(x => x).ToString();

                        // Column 1 is the profit or loss as a double, summed for the PROFIT LOSS
                        // column and the grand total.
                        string pl = boundTable.AsEnumerable().Select(dr => Convert.ToDouble(dr.Field<double>(1)))
                            .Sum(x => x).ToString();
                        string[] arrCommission = boundTable.AsEnumerable().Select(dr => Convert.ToString(dr.Field<double>(6))).ToArray();

                        // Commissions of all the dealer's rows, each followed by a percent sign;
                        // for example, 5 and 7 become 5%,7%.
                        string comm = string.Join("%,", arrCommission) + "%";

                        // The basis and VIP flags come from the dealer's first row.
                        string IsBasisDealer = boundTable.AsEnumerable().Select(dr => Convert.ToString(dr.Field<bool>("IsBasisDealer"))).ToArray().ElementAt(0);
                        string IsVip = boundTable.AsEnumerable().Select(dr => Convert.ToString(dr.Field<bool>("IsVIP"))).ToArray().ElementAt(0);
                        table.Rows.Add((bind + 1).ToString(), Names[bind], amt, Calpoint_withBook + "(" + CalPoint_withoutBook + ")", PL_withBook + "(" + PL_withoutBook + ")", pl, comm, IsBasisDealer,IsVip);
                        // Running totals live in the TextViews. Each pass parses the text back,
                        // adds to it and rewrites it: the profit-or-loss total from pl and the bet
                        // total from amt. The profit-or-loss total is red below 0 and green
                        // otherwise.
                        txtViewTotal.Text = (Convert.ToDouble(txtViewTotal.Text) + Convert.ToDouble(pl)).ToString();
                        txtViewTotalL.Text = (Convert.ToDouble(txtViewTotalL.Text) + Convert.ToDouble(amt)).ToString();
                        if (Convert.ToDouble(txtViewTotal.Text) < 0)
                        {
                            txtViewTotal.SetTextColor(Color.IndianRed);
                        }
                        else
                        {
                            txtViewTotal.SetTextColor(Color.DarkGreen);
                        }
                        bind++;
                    }
                    if (table.Rows.Count > 0)
                    {
                        // A header row of six bold cells goes first. The data rows reuse the same
                        // LayoutParams l1 with weight 1 under a weight sum of 6.
                        tblDealerLedgerRow = new TableRow(this.Context);
                        tblDealerLedgerRow.WeightSum = 6;
                        TableRow.LayoutParams l1 = new TableRow.LayoutParams(-1, -1);
                        l1.Weight = 1;


                        {   // the header row: its cells are named as the data rows' below
                        TextView txtSn = new TextView(this.Context);
                        txtSn.Text = "SN";
                        txtSn.SetWidth(20);
                        txtSn.SetHeight(100);
                        txtSn.TextSize = 10f;
                        txtSn.Gravity = GravityFlags.Left;
                        txtSn.Gravity = GravityFlags.Center;
                        txtSn.SetTypeface(null, TypefaceStyle.Bold);
                        txtSn.LayoutParameters = l1;
                        txtSn.SetTextColor(Color.Rgb(0, 0, 0));

                        TextView txtDealers = new TextView(this.Context);
                        txtDealers.Text = "DEALER";
                        txtDealers.SetWidth(200);
                        txtDealers.SetHeight(100);
                        txtDealers.TextSize = 10f;
                        txtDealers.Gravity = GravityFlags.Left;
                        txtDealers.Gravity = GravityFlags.Center;
                        txtDealers.SetTypeface(null, TypefaceStyle.Bold);
                        txtDealers.LayoutParameters = l1;
                        txtDealers.SetTextColor(Color.Rgb(0, 0, 0));

                        TextView txtTotalBet = new TextView(this.Context);
                        txtTotalBet.Text = "TOTAL BET";
                        txtTotalBet.SetWidth(100);
                        txtTotalBet.SetHeight(100);
                        txtTotalBet.TextSize = 10f;
                        txtTotalBet.Gravity = GravityFlags.Left;
                        txtTotalBet.Gravity = GravityFlags.Center;
                        txtTotalBet.SetTypeface(null, TypefaceStyle.Bold);
                        txtTotalBet.LayoutParameters = l1;
                        txtTotalBet.SetTextColor(Color.Rgb(0, 0, 0));


                        TextView txtK = new TextView(this.Context);
                        txtK.Text = "K";
                        txtK.SetWidth(100);
                        txtK.SetHeight(100);
                        txtK.TextSize = 10f;
                        txtK.Gravity = GravityFlags.Left;
                        txtK.Gravity = GravityFlags.Center;
                        txtK.SetTypeface(null, TypefaceStyle.Bold);
                        txtK.LayoutParameters = l1;
                        txtK.SetTextColor(Color.Rgb(0, 0, 0));


                        TextView txtH = new TextView(this.Context);
                        txtH.Text = "H";
                        txtH.SetWidth(100);
                        txtH.SetHeight(100);
                        txtH.TextSize = 10f;
                        txtH.Gravity = GravityFlags.Left;
                        txtH.Gravity = GravityFlags.Center;
                        txtH.SetTypeface(null, TypefaceStyle.Bold);
                        txtH.LayoutParameters = l1;
                        txtH.SetTextColor(Color.Rgb(0, 0, 0));


                        TextView txtProfitLoss = new TextView(this.Context);
                        txtProfitLoss.Text = "PL";
                        txtProfitLoss.SetWidth(100);
                        txtProfitLoss.SetHeight(100);
                        txtProfitLoss.TextSize = 10f;
                        txtProfitLoss.Gravity = GravityFlags.Left;
                        txtProfitLoss.Gravity = GravityFlags.Center;
                        txtProfitLoss.SetTypeface(null, TypefaceStyle.Bold);
                        txtProfitLoss.LayoutParameters = l1;
                        txtProfitLoss.SetTextColor(Color.Rgb(0, 0, 0));


                        tblDealerLedgerRow.AddView(txtSn);
                        tblDealerLedgerRow.AddView(txtDealers);
                        tblDealerLedgerRow.AddView(txtTotalBet);
                        tblDealerLedgerRow.AddView(txtK);
                        tblDealerLedgerRow.AddView(txtH);
                        tblDealerLedgerRow.AddView(txtProfitLoss);
                        tblDealerLedgerRow.SetBackgroundColor(Color.LightGray);
                        tblDealerLedgerDetails.AddView(tblDealerLedgerRow);
                        }
                        // Separate counters per category make the stripes alternate within basis,
                        // VIP and other dealers. Each category's first row gets its tinted color.
                        int VIPCount = 0, DenaCount = 0, otherCount = 0;
                        for (int j = 0; j < table.Rows.Count; j++)
                        {
                            tblDealerLedgerRow = new TableRow(this.Context);


                            TextView txtDealerBetSN = new TextView(this.Context);
                            txtDealerBetSN.Text = table.Rows[j]["SERIAL NO."].ToString();
                            txtDealerBetSN.SetWidth(20);
                            txtDealerBetSN.SetHeight(100);
                            txtDealerBetSN.TextSize = 10f;
                            txtDealerBetSN.Gravity = GravityFlags.Center;
                            txtDealerBetSN.SetTypeface(null, TypefaceStyle.Bold);
                            txtDealerBetSN.LayoutParameters = l1;
                            // Basis dealers get dark green text in the first five cells and all
                            // others black; the sixth cell is colored by its sign.
                            if (Convert.ToBoolean(table.Rows[j]["IsBasisDealer"]))
                            {
                                txtDealerBetSN.SetTextColor(Color.Rgb(36, 66, 22));
                            }
                            else
                            {
                                txtDealerBetSN.SetTextColor(Color.Rgb(0, 0, 0));
                            }



                            TextView txtDealerBetAgainst = new TextView(this.Context);
                            txtDealerBetAgainst.Text = table.Rows[j]["DEALERS"].ToString();
                            txtDealerBetAgainst.SetWidth(200);
                            txtDealerBetAgainst.SetHeight(100);
                            txtDealerBetAgainst.TextSize = 10f;
                            txtDealerBetAgainst.Gravity = GravityFlags.Center;
                            txtDealerBetAgainst.SetTypeface(null, TypefaceStyle.Bold);
                            txtDealerBetAgainst.LayoutParameters = l1;
                            if (Convert.ToBoolean(table.Rows[j]["IsBasisDealer"]))
                            {
                                txtDealerBetAgainst.SetTextColor(Color.Rgb(36, 66, 22));
                            }
                            else
                            {
                                txtDealerBetAgainst.SetTextColor(Color.Rgb(0, 0, 0));
                            }

                            TextView txtTotalAmt = new TextView(this.Context);
                            txtTotalAmt.Text = table.Rows[j]["TOTAL BET"].ToString();
                            txtTotalAmt.SetWidth(100);
                            txtTotalAmt.SetHeight(100);
                            txtTotalAmt.TextSize = 10f;
                            txtTotalAmt.Gravity = GravityFlags.Center;
                            txtTotalAmt.SetTypeface(null, TypefaceStyle.Bold);
                            txtTotalAmt.LayoutParameters = l1;
                            if (Convert.ToBoolean(table.Rows[j]["IsBasisDealer"]))
                            {
                                txtTotalAmt.SetTextColor(Color.Rgb(36, 66, 22));
                            }
                            else
                            {
                                txtTotalAmt.SetTextColor(Color.Rgb(0, 0, 0));
                            }

                            TextView txtK = new TextView(this.Context);
                            txtK.Text = table.Rows[j]["K"].ToString(); ;
                            txtK.SetWidth(100);
                            txtK.SetHeight(100);
                            txtK.TextSize = 10f;
                            txtK.Gravity = GravityFlags.Center;
                            txtK.SetTypeface(null, TypefaceStyle.Bold);
                            txtK.LayoutParameters = l1;
                            if (Convert.ToBoolean(table.Rows[j]["IsBasisDealer"]))
                            {
                                txtK.SetTextColor(Color.Rgb(36, 66, 22));
                            }
                            else
                            {
                                txtK.SetTextColor(Color.Rgb(0, 0, 0));
                            }


                            TextView txtH = new TextView(this.Context);
                            txtH.Text = table.Rows[j]["H"].ToString(); ;
                            txtH.SetWidth(100);
                            txtH.SetHeight(100);
                            txtH.TextSize = 10f;
                            txtH.Gravity = GravityFlags.Center;
                            txtH.SetTypeface(null, TypefaceStyle.Bold);
                            txtH.LayoutParameters = l1;
                            if (Convert.ToBoolean(table.Rows[j]["IsBasisDealer"]))
                            {
                                txtH.SetTextColor(Color.Rgb(36, 66, 22));
                            }
                            else
                            {
                                txtH.SetTextColor(Color.Rgb(0, 0, 0));
                            }


                            TextView txtProfitLossD1 = new TextView(this.Context);
                            txtProfitLossD1.Text = table.Rows[j]["PROFIT LOSS"].ToString();
                            txtProfitLossD1.SetWidth(100);
                            txtProfitLossD1.SetHeight(100);
                            txtProfitLossD1.TextSize = 10f;
                            txtProfitLossD1.Gravity = GravityFlags.Center;
                            txtProfitLossD1.SetTypeface(null, TypefaceStyle.Bold);
                            txtProfitLossD1.LayoutParameters = l1;
                            // Profit above 0 shows green, and zero or a loss shows red.
                            if (Convert.ToDouble(table.Rows[j]["PROFIT LOSS"]) > 0)
                            {
                                txtProfitLossD1.SetTextColor(Color.DarkGreen);
                            }
                            else
                            {
                                txtProfitLossD1.SetTextColor(Color.IndianRed);
                            }


                            tblDealerLedgerRow.AddView(txtDealerBetSN);
                            tblDealerLedgerRow.AddView(txtDealerBetAgainst);
                            tblDealerLedgerRow.AddView(txtTotalAmt);
                            tblDealerLedgerRow.AddView(txtK);
                            tblDealerLedgerRow.AddView(txtH);
                            tblDealerLedgerRow.AddView(txtProfitLossD1);
                            // Basis takes precedence, so a dealer flagged both basis and VIP is
                            // striped as a basis dealer.
                            if(Convert.ToBoolean(table.Rows[j]["IsBasisDealer"]))
                            {
                              
                                if (DenaCount % 2 == 0)
                                tblDealerLedgerRow.SetBackgroundColor(Color.Rgb(227, 251, 220));
                               else
                                tblDealerLedgerRow.SetBackgroundColor(Color.Rgb(255, 255, 255));
                                DenaCount++;
                            }
                            else if(Convert.ToBoolean(table.Rows[j]["IsVIP"]))
                            {
                                if (VIPCount % 2 == 0)
                                    tblDealerLedgerRow.SetBackgroundColor(Color.Rgb(222, 220, 251));
                                else
                                    tblDealerLedgerRow.SetBackgroundColor(Color.Rgb(255, 255, 255));
                                VIPCount++;
                            }
                            else
                            {
                                if (otherCount % 2 == 0)
                                    tblDealerLedgerRow.SetBackgroundColor(Color.Rgb(251, 251, 220));
                                else
                                    tblDealerLedgerRow.SetBackgroundColor(Color.Rgb(255, 255, 255));
                                otherCount++;
                            }

                            tblDealerLedgerDetails.AddView(tblDealerLedgerRow);
                        }
                        progress.Hide();
                    }
                    else
                    {
                        // No dealer rows means an error toast instead of a table.
                        Toasty.Error(this.Context, "No data found.", ToastLength.Short).Show();
                        progress.Hide();
                    }
                }
            };

            // Opens a date picker at the date shown. ParseExact needs the text in dd-MM-yyyy form,
            // and the pick comes back through OnDateSet.
            txtDate.Click += delegate
            {
                DatePickerDialogFragment frag = new DatePickerDialogFragment(this.Activity, DateTime.ParseExact(txtDate.Text, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture), this);
                frag.Show(this.FragmentManager, "date");
            };

            // Changing the contest clears the preview and the number. A real contest sets the date
            // button to that contest's DrawDate, and the placeholder puts currentdrawDate back.
            sppinerContest.ItemSelected += (a, e) =>
            {
                if (tblDealerLedgerDetails.ChildCount > 0)
                {
                    tblDealerLedgerDetails.RemoveAllViews();
                }
                txtNumber.Text = string.Empty;
                txtViewTotal.Text = "0";
                if (sppinerContest.SelectedItemPosition > 0)
                {
                    // Subtracting 1 skips the placeholder slot at position 0 of the spinner.
                    txtDate.Text = DrawList[sppinerContest.SelectedItemPosition - 1].DrawDate.Replace('/', '-');
                }
                else
                {
                    txtDate.Text = currentdrawDate;
                }


            };
            ((AppCompatActivity)this.Activity).SupportActionBar.Title = "DECLARE CONTEST";
            return v;
        }

        /// <summary>
        /// Shows a progress dialog on every resume but fetches and binds the contest list only the
        /// first time. The flag is set even when the list comes back empty.
        /// </summary>
        public async override void OnResume()
        {
            base.OnResume();
            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(Resource.Drawable.alert_icon);
            progress.SetCancelable(false);
            progress.Show();
            if (!IsContestPopulated)
            {
                DrawList = await sqlDatabaseClass.GetCurrentContestWithDateAnd();
                string[] drawItems = new string[DrawList.Count + 1];
                drawItems[0] = "--CONTEST--";
                for (int i = 0; i < DrawList.Count; i++)
                {
                    drawItems[i + 1] = DrawList[i].DrawName;
                    // As in the other fills, the date button ends on the last contest's
                    // CurrentDrawDate, and that text is also kept as currentdrawDate.
                    txtDate.Text = DrawList[i].CurrentDrawDate.Replace('/', '-');
                    currentdrawDate = txtDate.Text;
                }
                ArrayAdapter<string> adapterDrawItems = new ArrayAdapter<string>(Context, Resource.Layout.support_simple_spinner_dropdown_item, drawItems);
                sppinerContest.Adapter = adapterDrawItems;
            }
            IsContestPopulated = true;
            progress.Hide();
        }

        /// <summary>
        /// DatePicker months count from 0, hence the +1. A new date makes the preview stale, so the
        /// table and the number are cleared and the profit-or-loss total is reset.
        /// </summary>
        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            txtDate.Text = (new DateTime(year, monthOfYear + 1, dayOfMonth)).ToString("dd-MM-yyyy");
            if (tblDealerLedgerDetails.ChildCount > 0)
            {
                tblDealerLedgerDetails.RemoveAllViews();
            }
            txtNumber.Text = string.Empty;
            txtViewTotal.Text = "0";
        }

    }
}
