/*
 * Keeps a single local SQLite table of user credentials and defines two fragments. One fragment
 * builds a day's dealer balance report and the other changes the signed-in user's password. The
 * balance sheet reads the chosen day from the date button's text, which must stay in "dd-MM-yyyy"
 * form. It asks sqlDatabaseClass for that day's entries and keeps only the highest-sno row per
 * dealer. It fills an in-memory DataTable, then draws a header row and one row per dealer into a
 * TableLayout. The password fragment sends the change to sqlDatabaseClass, and on success it
 * empties the local table through Helper and inserts a row with the new password.
 */
using System;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Database.Sqlite;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using AccountingContestManagementSystem.DataBaseLayer;
using System.Collections.Generic;
using Android.Support.V4.App;
using ES.DMoral.ToastyLib;
using System.Linq;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;
using System.Data;
using Android.Content.PM;
using System.Globalization;

/// <summary>
/// SQLite helper for the local user table; every static method builds its own Helper on the given
/// Context, so callers need no shared instance.
/// </summary>
public class Helper : SQLiteOpenHelper
{
    private const string TableNameUserInfo = "BMS_UserInformation";
    private const string ColumnUserId = "UserId";
    private const string ColumnUserName = "UserName";
    private const string ColumnPassword = "Password";
    /// <summary>
    /// The database file name passed to the base helper; all Helper instances open this same file.
    /// </summary>
    private static string _DatabaseName = "clientDatabase";

    /// <summary>
    /// Schema version is 1 and no cursor factory is given; raising the version number makes
    /// OnUpgrade run on the next open.
    /// </summary>
    public Helper(Context context) : base(context, _DatabaseName, null, 1)
    { }

    /// <summary>
    /// The three columns are plain TEXT with no key or constraint, so inserting the same user twice
    /// stores two rows.
    /// </summary>
    public const string CreateQuery = "CREATE TABLE BMS_UserInformation ( " +
            "UserId TEXT,"
           + "UserName TEXT,"
           + "Password TEXT)";

    public const string DeleteQuery = "DROP TABLE IF EXISTS BMS_UserInformation";

    /// <summary>
    /// Runs only when the database file is first created; it builds the single user table.
    /// </summary>
    public override void OnCreate(SQLiteDatabase db)
    {
        db.ExecSQL(CreateQuery);
    }

    /// <summary>
    /// Any version change drops the table and recreates it empty, so every stored user row is lost.
    /// </summary>
    public override void OnUpgrade(SQLiteDatabase db, int oldVersion, int newVersion)
    {
        db.ExecSQL(DeleteQuery);
        OnCreate(db);
    }

    /// <summary>
    /// Empties the table by dropping and recreating it, the same steps OnUpgrade takes, without any
    /// version change.
    /// </summary>
    public static void DeleteUserInformation(Context context)
    {
        SQLiteDatabase db = new Helper(context).WritableDatabase;
        db.ExecSQL(DeleteQuery);
        db.ExecSQL(CreateQuery);
    }

    /// <summary>
    /// Inserts one row from the given object; it does not check for an existing row with the same
    /// UserId.
    /// </summary>
    public static void Register(Context context, UserInformation userInformation)
    {
        SQLiteDatabase db = new Helper(context).WritableDatabase;
        var contentValues = new ContentValues();
        contentValues.Put(ColumnUserId, userInformation.UserId);
        contentValues.Put(ColumnUserName, userInformation.UserName);
        contentValues.Put(ColumnPassword, userInformation.Password);
        db.Insert(TableNameUserInfo, null, contentValues);
        // Closes the connection right after the insert, so each call opens and closes its own.
        db.Close();
    }

    /// <summary>
    /// Returns every stored user row in cursor order; an empty table yields an empty list, not
    /// null.
    /// </summary>
    public static List<UserInformation> GetUserInformation(Context context)
    {
        var retVal = new List<UserInformation>();
        SQLiteDatabase db = new Helper(context).ReadableDatabase;
        string[] projection =
        {
            ColumnUserId,ColumnUserName,ColumnPassword
        };

        // No selection, grouping or ordering arguments are given, so the query returns all rows
        // with just the three projected columns.
        using (ICursor cursor = db.Query(TableNameUserInfo, projection, null, null, null, null, null))
        {
            while (cursor.MoveToNext())
            {
                // Column positions are looked up by name for each field, and GetColumnIndexOrThrow
                // throws if a column is absent from the projection.
                retVal.Add(new UserInformation
                {
                    UserId = cursor.GetString(cursor.GetColumnIndexOrThrow(ColumnUserId)),
                    UserName = cursor.GetString(cursor.GetColumnIndexOrThrow(ColumnUserName)),
                    Password = cursor.GetString(cursor.GetColumnIndexOrThrow(ColumnPassword))
                });
            }
            db.Close();
            return retVal;
        }
    }
}

namespace DependencyService {
    /// <summary>
    /// Empty generic class with only a public parameterless constructor.
    /// </summary>
    class Register<T> {
        public Register() { }
    }
}

namespace AccountingContestManagementSystem
{
    /// <summary>
    /// Dealer balance report for one day; it acts as its own date-set listener, so the picker
    /// writes straight back into txtDate.
    /// </summary>
    class BalanceSheet : Android.Support.V4.App.Fragment, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// Root view inflated in OnCreateView and returned to the fragment host.
        /// </summary>
        private View v;
        private TableLayout tblDealerLedgerDetails;
        /// <summary>
        /// Reassigned to a new TableRow for the header and for each data row before it is added to
        /// the layout.
        /// </summary>
        private TableRow tblDealerLedgerRow;
        /// <summary>
        /// Replaced with a new spinner dialog on each report request; both result branches hide it.
        /// </summary>
        private ProgressDialog progress;
        private Button txtDate, btnSeeReport;
        private TextView txtViewTotal;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Create your fragment here
        }

        /// <summary>
        /// Wires the date button and the report button; neither listener runs until the user taps,
        /// so the table starts empty and the total shows "0".
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = Arguments;

            // Use this to return your custom view for this Fragment
            v = inflater.Inflate(Resource.Layout.fragment_balance_sheet, container, false);

            //main sections
            tblDealerLedgerDetails = v.FindViewById<TableLayout>(Resource.Id.tblDealerLedgerDetails);
            txtDate = v.FindViewById<Button>(Resource.Id.txtDate);
            btnSeeReport = v.FindViewById<Button>(Resource.Id.btnSeeReport);
            txtViewTotal = v.FindViewById<TextView>(Resource.Id.txtViewTotal);
            txtViewTotal.Text = "0";

            //assigning value to date txt
            txtDate.Text = DateTime.Now.ToString("dd-MM-yyyy");

            // Each tap rebuilds the report from scratch, resetting the total and building a new
            // DataTable before querying.
            btnSeeReport.Click += async (a, e) =>{
                txtViewTotal.Text = "0";
                
                //declaring datatable table;
                DataTable table = new DataTable();
                // Five columns in the order the rows are later added and shown: serial, dealer,
                // received, given, final balance.
                table.Columns.Add("SERIAL NO.", typeof(int));
                table.Columns.Add("DEALER NAME", typeof(string));
                table.Columns.Add("RECEIVED AMOUNT", typeof(string));
                table.Columns.Add("GIVEN AMOUNT", typeof(string));
                table.Columns.Add("FINAL BALANCE", typeof(string));

                //declaring startdate and endDate for query
                var splitDate = txtDate.Text.Split('-');
                // Reorders the "dd-MM-yyyy" button text into "yyyy-MM-dd" and adds times, so the
                // query covers the whole day from 00:00:00.000 to 23:59:59.000.
                var lastEndDate = splitDate[2] + "-" + splitDate[1] + "-" + splitDate[0] + " 23:59:59.000";
                var lastStartdate = splitDate[2] + "-" + splitDate[1] + "-" + splitDate[0] + " 00:00:00.000";


                // The dialog is not cancelable, so the screen stays blocked until one of the
                // result branches hides it.
                progress = new ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.SetMessage("Please wait...");
                progress.SetIcon(Resource.Drawable.logo);
                progress.SetCancelable(false);
                progress.Show();

                // The result table is read by column position 1 for the dealer name and 4 and 5
                // for amounts, and by the name "sno" for the serial.
                var dt_entry = await sqlDatabaseClass.GetDealersBalanceDetailsDateWiseAnd(lastStartdate, lastEndDate);

                if (dt_entry.Rows.Count > 0)
                {

                    //Taking all dealer names.         
                    string[] names = dt_entry.AsEnumerable()
                    .Select(order => order.Field<string>(1))
                    .Distinct()
                    .ToArray();

                    // Running total of final balances, held as text and converted through double
                    // on each addition.
                    string finalCondition = "0";

                    // For each distinct dealer name, this keeps only the rows whose sno equals
                    // that dealer's largest sno. For example, sno values 3, 7 and 5 leave the row
                    // with sno 7. If several rows share that largest value, ElementAt(0) below
                    // reads the first of them.
                    for (int j = 0; j < names.Length; j++)
                    {

                        //Splitting all the dealers name and taking maximum serial value rows for getting maximum serial
                        var dt = dt_entry.AsEnumerable().Where(
                     order => order.Field<string>(1) == names[j]
                     && order.Field<int>("sno") ==
                     dt_entry.AsEnumerable()
                     .Where(order1 => order1.Field<string>(1) == names[j])
                     .Select(order1 => order1.Field<int>("sno")).ToArray().Max())
                     .CopyToDataTable();

                        //Selecting fixed dealer name
                        var DealerName = dt.AsEnumerable()
                    .Select(dr => dr.Field<string>(1)).ToArray().ElementAt(0);
                        //Select fixed dealer name for the report row
                        var receivedAmt = dt.AsEnumerable()
                    .Select(dr => dr.Field<string>(1)).ToArray().ElementAt(0);

                        // Received amount for the row; it stays empty unless the column 4 amount
                        // is non-negative.
                        string rec = string.Empty;

                        //Select fixed dealer GivenAmount
                        string GivenAmt = dt.AsEnumerable()
                    .Select(dr => Convert.ToString(dr.Field<decimal>(4))).ToArray().ElementAt(0);
                        // A non-negative column 4 value moves to the received column, and the
                        // given column is left blank. For example, 250.00 shows as received and
                        // given is empty, while -100.00 stays as given. A value whose text is
                        // exactly "0" leaves received blank too.
                        if (Convert.ToDouble(GivenAmt) >= 0)
                        {
                            rec = GivenAmt == "0" ? "" : GivenAmt;
                            GivenAmt = string.Empty;
                        }

                        //Select fixed totalBalance
                        string totalBalance = dt.AsEnumerable()
                    .Select(dr => Convert.ToString(dr.Field<decimal>(5))).ToArray().ElementAt(0);

                        // Adds this dealer's column 5 balance to the total, for example "0" plus
                        // "150.5" gives "150.5".
                        finalCondition = (Convert.ToDouble(finalCondition) + Convert.ToDouble(totalBalance)).ToString();

                        // The second value, read from column 1, lands in the DEALER NAME column.
                        table.Rows.Add(
                    (j + 1).ToString(),
                    receivedAmt,
                    rec,
                    GivenAmt,
                    totalBalance
                    );


                    }



                    // Shows the sum of every dealer's latest final balance.
                    txtViewTotal.Text = finalCondition;

                    // Clears rows from any earlier report so the new header and rows are not
                    // appended below them.
                    if (tblDealerLedgerDetails.ChildCount > 0)
                    {
                        tblDealerLedgerDetails.RemoveAllViews();
                    }

                    // Header row; its five cells share one weight each out of the row's weight sum
                    // of 5.
                    tblDealerLedgerRow = new TableRow(Context);

                    tblDealerLedgerRow.WeightSum = 5f;

                    // One LayoutParams object with weight 1 is shared by every header and data
                    // cell, so all five columns get equal share.
                    TableRow.LayoutParams rp = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                    rp.Weight = 1;

                    TextView sn = new TextView(Context);
                    sn.Text = "SN";
                    // The second Gravity assignment replaces the first, so header text is
                    // centered.
                    sn.SetWidth(20);
                    sn.SetHeight(100);
                    sn.TextSize = 10;
                    sn.Gravity = Android.Views.GravityFlags.Left;
                    sn.Gravity = Android.Views.GravityFlags.Center;
                    sn.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    sn.LayoutParameters = rp;


                    TextView rs = new TextView(Context);
                    rs.Text = "DEALER";
                    rs.SetWidth(220);
                    rs.SetHeight(100);
                    rs.TextSize = 10;
                    rs.Gravity = Android.Views.GravityFlags.Left;
                    rs.Gravity = Android.Views.GravityFlags.Center;
                    rs.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    rs.LayoutParameters = rp;

                    TextView rec_byR = new TextView(Context);
                    rec_byR.Text = "RECEIVED";
                    rec_byR.SetWidth(150);
                    rec_byR.SetHeight(100);
                    rec_byR.TextSize = 10;
                    rec_byR.Gravity = Android.Views.GravityFlags.Left;
                    rec_byR.Gravity = Android.Views.GravityFlags.Center;
                    rec_byR.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    rec_byR.LayoutParameters = rp;

                    TextView GivenAmtt = new TextView(Context);
                    GivenAmtt.Text = "GIVEN";
                    GivenAmtt.SetWidth(140);
                    GivenAmtt.SetHeight(100);
                    GivenAmtt.TextSize = 10;
                    GivenAmtt.Gravity = Android.Views.GravityFlags.Left;
                    GivenAmtt.Gravity = Android.Views.GravityFlags.Center;
                    GivenAmtt.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    GivenAmtt.LayoutParameters = rp;

                    TextView tt = new TextView(Context);
                    tt.Text = "FINAL BALANCE";
                    tt.SetWidth(140);
                    tt.SetHeight(100);
                    tt.TextSize = 10;
                    tt.Gravity = Android.Views.GravityFlags.Left;
                    tt.Gravity = Android.Views.GravityFlags.Center;
                    tt.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    tt.LayoutParameters = rp;


                    // Cells must be added in this order to match the DataTable columns used by the
                    // data rows.
                    tblDealerLedgerRow.AddView(sn);
                    tblDealerLedgerRow.AddView(rs);
                    tblDealerLedgerRow.AddView(rec_byR);
                    tblDealerLedgerRow.AddView(GivenAmtt);
                    tblDealerLedgerRow.AddView(tt);

                    // The row is light gray, and the received, given and final balance headers
                    // each get their own background and text color.
                    tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.LightGray);
                    rec_byR.SetBackgroundColor(Android.Graphics.Color.DarkOliveGreen);
                    rec_byR.SetTextColor(Android.Graphics.Color.Yellow);
                    GivenAmtt.SetBackgroundColor(Android.Graphics.Color.Red);
                    GivenAmtt.SetTextColor(Android.Graphics.Color.BlanchedAlmond);
                    tt.SetBackgroundColor(Android.Graphics.Color.DarkBlue);
                    tt.SetTextColor(Android.Graphics.Color.White);




                    tblDealerLedgerDetails.AddView(tblDealerLedgerRow);


                    // One row per DataTable row, so the serial shown follows the order of distinct
                    // dealer names found in the query result.
                    for (int i = 0; i < table.Rows.Count; i++)
                    {

                        // New TableRow per data row; reusing the previous one would add a child
                        // view that already has a parent.
                        tblDealerLedgerRow = new TableRow(Context);

                        TextView sn1 = new TextView(Context);
                        sn1.Text = table.Rows[i]["SERIAL NO."].ToString();
                        sn1.SetWidth(20);
                        sn1.SetHeight(100);
                        sn1.TextSize = 10;
                        sn1.Gravity = Android.Views.GravityFlags.Center;
                        sn1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                        sn1.LayoutParameters = rp;


                        TextView rs1 = new TextView(Context);
                        rs1.Text = table.Rows[i]["DEALER NAME"].ToString();
                        rs1.SetWidth(220);
                        rs1.SetHeight(100);
                        rs1.TextSize = 10;
                        rs1.Gravity = Android.Views.GravityFlags.Center;
                        rs1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                        rs1.LayoutParameters = rp;

                        TextView rec_byR1 = new TextView(Context);
                        rec_byR1.Text = table.Rows[i]["RECEIVED AMOUNT"].ToString();
                        rec_byR1.SetWidth(150);
                        rec_byR1.SetHeight(100);
                        rec_byR1.TextSize = 10;
                        rec_byR1.Gravity = Android.Views.GravityFlags.Center;
                        rec_byR1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                        rec_byR1.LayoutParameters = rp;

                        TextView GivenAmtt1 = new TextView(Context);
                        GivenAmtt1.Text = table.Rows[i]["GIVEN AMOUNT"].ToString();
                        GivenAmtt1.SetWidth(140);
                        GivenAmtt1.SetHeight(100);
                        GivenAmtt1.TextSize = 10;
                        GivenAmtt1.Gravity = Android.Views.GravityFlags.Center;
                        GivenAmtt1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                        GivenAmtt1.LayoutParameters = rp;

                        TextView tt1 = new TextView(Context);
                        tt1.Text = table.Rows[i]["FINAL BALANCE"].ToString();
                        tt1.SetWidth(140);
                        tt1.SetHeight(100);
                        tt1.TextSize = 10;
                        tt1.Gravity = Android.Views.GravityFlags.Center;
                        tt1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                        tt1.LayoutParameters = rp;

                        // Final balance text is parsed back to double; positive values show dark
                        // green, while zero and negative show indian red.
                        if (Convert.ToDouble(table.Rows[i]["FINAL BALANCE"]) > 0)
                        {
                            tt1.SetTextColor(Android.Graphics.Color.DarkGreen);
                        }
                        else
                        {
                            tt1.SetTextColor(Android.Graphics.Color.IndianRed);
                        }


                        tblDealerLedgerRow.AddView(sn1);
                        tblDealerLedgerRow.AddView(rs1);
                        tblDealerLedgerRow.AddView(rec_byR1);
                        tblDealerLedgerRow.AddView(GivenAmtt1);
                        tblDealerLedgerRow.AddView(tt1);


                        // Alternates backgrounds by index: even indexes (serial 1, 3, …) are light
                        // gray-white and odd indexes are light pink.
                        if ((i % 2) == 0)
                        {
                            tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(246, 249, 249));
                        }
                        else
                        {
                            tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(252, 221, 221));
                        }
                        tblDealerLedgerDetails.AddView(tblDealerLedgerRow);

                    }

                    // Dismisses the spinner only after every row has been added.
                    progress.Hide();
                }
                else
                {
                    // With no rows for the day, it hides the spinner, shows an error toast and
                    // clears any earlier table and total.
                    progress.Hide();
                    Toasty.Error(Context, "No data found.", 4).Show();

                    if (tblDealerLedgerDetails.ChildCount > 0)
                    {
                        tblDealerLedgerDetails.RemoveAllViews();
                    }

                    txtViewTotal.Text = "0";
                }

            };

            // Opens the picker on the day currently shown; ParseExact needs the text in
            // "dd-MM-yyyy" form, which both setters here write.
            txtDate.Click += (a, e) =>{

                DatePickerDialogFragment datePicker = new DatePickerDialogFragment(Activity, DateTime.ParseExact(txtDate.Text, "dd-MM-yyyy", CultureInfo.InvariantCulture), this);
                datePicker.Show(FragmentManager, "date");
            };

            ((AppCompatActivity)Activity).SupportActionBar.Title = "BALANCE SHEET";
            return v;
        }

        /// <summary>
        /// Called by the picker with this fragment as listener; the old report is cleared so it is
        /// never shown under a new date.
        /// </summary>
        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // DatePicker months are 0-based, so 1 is added before building the DateTime.
            txtDate.Text = new DateTime(year, monthOfYear + 1, dayOfMonth).ToString("dd-MM-yyyy");

            if (tblDealerLedgerDetails.ChildCount > 0)
            {
                tblDealerLedgerDetails.RemoveAllViews();
            }
            txtViewTotal.Text = "0";
        }
    }

    /// <summary>
    /// Password change screen that asks for confirmation, validates the three fields, calls the
    /// remote update and then rewrites the local stored user.
    /// </summary>
    class changePasswordFregment : Android.Support.V4.App.Fragment
    {

        private View v;
        /// <summary>
        /// Current password, new password and its repeat; all three must be non-empty and the last
        /// two must be equal.
        /// </summary>
        private EditText txtCurrentPassword, txtNewPassword, txtNewPasswordAgain;
        private ProgressDialog progress;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Create your fragment here
        }

        /// <summary>
        /// Sets the title, finds the fields and wires the change and clear buttons.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Use this to return your custom view for this Fragment
            v = inflater.Inflate(Resource.Layout.fragment_change_password, container, false);

            ((AppCompatActivity)Activity).SupportActionBar.Title = "CHANGE PASSWORD";

            //main sections
            txtCurrentPassword = v.FindViewById<EditText>(Resource.Id.txtCurrentPassword);
            txtNewPassword = v.FindViewById<EditText>(Resource.Id.txtNewPassword);
            txtNewPasswordAgain = v.FindViewById<EditText>(Resource.Id.txtNewPasswordAgain);

            //button sections
            Button btnChangePassword = v.FindViewById<Button>(Resource.Id.btnChangePassword);
            Button resetCwChangePassword = v.FindViewById<Button>(Resource.Id.resetCwChangePassword);

            //ok button action
            btnChangePassword.Click += (sender, e) =>
            {
                // The try covers building and showing the dialog; the confirm handler runs later,
                // when its button is pressed.
                try
                {
                    // Nothing is sent until CONFIRM is pressed; CANCEL does nothing and the dialog
                    // cannot be dismissed otherwise.
                    var builder1 = new Android.App.AlertDialog.Builder(Context)
                    .SetPositiveButton(("CONFIRM"), async (sent, args) =>
                    {
                        // Checks run in order and stop at the first failure, so only one error
                        // toast shows per attempt.
                        if (string.IsNullOrEmpty(txtCurrentPassword.Text))
                        {
                            Toasty.Error(Context, "Please fill current password.", 4).Show();
                        }
                        else if (string.IsNullOrEmpty(txtNewPassword.Text))
                        {
                            Toasty.Error(Context, "Please fill new password.", 4).Show();
                        }
                        else if (string.IsNullOrEmpty(txtNewPasswordAgain.Text))
                        {
                            Toasty.Error(Context, "Please fill new password again.", 4).Show();
                        }
                        else if (txtNewPassword.Text != txtNewPasswordAgain.Text)
                        {
                            Toasty.Error(Context, "Both new password does not match.", 4).Show();
                        }
                        else
                        {
                            // A non-cancelable spinner blocks input while the remote update runs.
                            progress = new ProgressDialog(Context);
                            progress.Indeterminate = true;
                            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                            progress.SetMessage("Your transection is being processed, please wait...");
                            progress.SetCancelable(false);
                            progress.Show();

                            // Passes the MainActivity user-type flags and FK_Uid with the current
                            // and new passwords; the first row of the reply holds
                            // SuccessfullStatus and msg.
                            var dt = await sqlDatabaseClass.UpdatePasswordUserAdminAndDealer(MainActivity.isAdmin, MainActivity.IsDealerUser, MainActivity.IsJobUser, MainActivity.FK_Uid, txtCurrentPassword.Text, txtNewPassword.Text);
                            // Only row 0 is read, so the reply must contain at least one row.
                            if (Convert.ToBoolean(dt.Rows[0]["SuccessfullStatus"]) == true)
                            {
                                //success
                                Toasty.Success(Context, dt.Rows[0]["msg"].ToString(), 4).Show();
                                // Empties the local user table before inserting, so only one row
                                // remains with the new password.
                                Helper.DeleteUserInformation(Context);



                                // UserId and UserName come from MainActivity; only the password
                                // comes from the form.
                                UserInformation user = new UserInformation();
                                user.UserId = MainActivity.UserId;
                                user.Password = txtNewPassword.Text;
                                user.UserName = MainActivity.userName;
                                Helper.Register(Context, user);

                                // Fields are cleared only on success; on failure they keep their
                                // text so the user can retry.
                                txtCurrentPassword.Text = string.Empty;
                                txtNewPassword.Text = string.Empty;
                                txtNewPasswordAgain.Text = string.Empty;


                            }
                            else
                            {
                                //failure
                                Toasty.Error(Context, dt.Rows[0]["msg"].ToString(), 4).Show();
                            }
                            progress.Hide();
                        }
                    })
                    .SetNegativeButton(("CANCEL"), (sent, args) =>
                    {

                    })
                    .SetMessage("Do you want to change password?")
                    .SetTitle("Transection Alert")
                    .SetCancelable(false)
                    .SetIcon(Resource.Drawable.logo);

                    // Shows the confirmation dialog; validation and the update happen only in its
                    // positive button handler.
                    builder1.Show();
                }
                catch (Exception ex)
                {
                    Toasty.Error(Context, ex.Message.ToString(), 4).Show();
                }
            };

            ////clear button action
            resetCwChangePassword.Click += (sender, e) =>
            {
                // Clears all three fields without any confirmation or server call.
                txtCurrentPassword.Text = string.Empty;
                txtNewPassword.Text = string.Empty;
                txtNewPasswordAgain.Text = string.Empty;
            };


            return v;
        }
    }
}
