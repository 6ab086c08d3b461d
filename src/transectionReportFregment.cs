/*
 * Shows a table of account transactions for the current user inside a support-library fragment.
 * Each time the fragment resumes, and each time Search is clicked, it fetches a DataSet on a
 * background thread through a static helper that queries the database layer with
 * MainActivity.FK_Uid. It then rebuilds a TableLayout with a gray header row and one striped row
 * per DataRow. A spinner dialog, kept in a shared field, covers each fetch. The click path builds
 * the rows inline, while OnResume passes its result to UpdateView, which draws the same layout;
 * both depend on the views that OnCreateView looks up.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;
using ES.DMoral.ToastyLib;
using AccountingContestManagementSystem.DataBaseLayer;
namespace AccountingContestManagementSystem
{
	/// <summary>
	/// Fragment whose UI is rebuilt from scratch on every load, so none of its rows survive between
	/// fetches.
	/// </summary>
	class transectionReportFregment: Android.Support.V4.App.Fragment
    {
        string DrawName = string.Empty;
        View v;
        /// <summary>
        /// Holds the DataSet from the most recent OnResume fetch; the Search click path keeps its
        /// own local DataSet instead.
        /// </summary>
        DataSet dsInit = new DataSet();
        /// <summary>
        /// Target table for both render paths; both clear it before adding a fresh header and data
        /// rows.
        /// </summary>
        TableLayout tblDealerLedgerDetails;
        /// <summary>
        /// Scratch field reused for whichever row is being built, header or data, and then added to
        /// the table.
        /// </summary>
        TableRow tblDealerLedgerRow;
        /// <summary>
        /// Shared by the click handler, OnResume and UpdateView; each path replaces it with a new
        /// dialog, so Hide always acts on the most recently created one.
        /// </summary>
        Android.App.ProgressDialog progress;
        Button btnSearch;
        /// <summary>
        /// Only written by OnDateSet, which formats the picked date into it.
        /// </summary>
        TextView txtDate;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Bundle extra = Arguments;

            // attachToRoot is false because the fragment manager attaches the returned view to the
            // container itself.
            v = inflater.Inflate(Resource.Layout.TransectionReport, container, false);
            tblDealerLedgerDetails = v.FindViewById<TableLayout>(Resource.Id.tblDealerLedgerDetails);

            btnSearch = v.FindViewById<Button>(Resource.Id.btnSearch);
            // Async lambda: on Android the code after each await resumes on the UI thread, so the
            // view changes below run on that thread.
            btnSearch.Click += async (object a, EventArgs e) =>
            {
                // Disabled while the query runs so repeated taps cannot start overlapping fetches;
                // it is re-enabled right after the await, before the result is checked.
                btnSearch.Enabled = false;
                progress = new Android.App.ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
                progress.SetMessage("Please wait...");
                progress.SetIcon(Resource.Drawable.Warning32);
                // Not cancelable, so the user cannot dismiss the spinner while the fetch and table
                // build are in progress.
                progress.SetCancelable(false);
                progress.Show();

                // Removes every previous row, including the old header, so repeated searches
                // replace the table instead of appending to it.
                if (tblDealerLedgerDetails.ChildCount > 0)
                {
                    tblDealerLedgerDetails.RemoveAllViews();
                }
                DataSet ds = new DataSet();
                // The query runs on the thread pool; the empty DataSet passed in is replaced by
                // the query result.
                ds = await GetDealerLedgerDateWiseAnd(ds);
                btnSearch.Enabled = true;

                // Assumes the result has at least one table; with zero rows the table stays empty,
                // a 4-second error toast appears, and the handler exits early.
                if (ds.Tables[0].Rows.Count <= 0)
                {
                    Toasty.Error(Context, "No data found.", 4).Show();
                    progress.Hide();
                    return;
                }

                tblDealerLedgerRow = new TableRow(Context);

                // A WeightSum of 5 matches the five header cells, which each use weight 1 through
                // the shared params below.
                tblDealerLedgerRow.WeightSum = 5;
                // This single LayoutParams instance is assigned to every cell, header and data
                // alike, so any change to it affects all of them.
                TableRow.LayoutParams p = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                p.Weight = 1;

                TextView SN = new TextView(Context);
                SN.Text = "SN";
                // SetWidth takes pixels: SN is 50 wide, the three middle columns 240 each, and
                // REMARK 340, in both header and data rows.
                SN.SetWidth(50);
                SN.SetHeight(100);
                SN.TextSize = 10;
                SN.Gravity = Android.Views.GravityFlags.Left;
                SN.Gravity = Android.Views.GravityFlags.Center;

                SN.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);

                SN.LayoutParameters = p;

                TextView DATETIME = new TextView(Context);
                DATETIME.Text = "DATETIME";
                DATETIME.SetWidth(240);
                DATETIME.SetHeight(100);
                DATETIME.TextSize = 10;
                DATETIME.Gravity = Android.Views.GravityFlags.Center;
                DATETIME.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);

                DATETIME.LayoutParameters = p;

                TextView LenDen = new TextView(Context);
                LenDen.Text = "LEN DEN";
                LenDen.SetWidth(240);
                LenDen.SetHeight(100);
                LenDen.TextSize = 10;
                LenDen.Gravity = Android.Views.GravityFlags.Center;
                LenDen.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);

                LenDen.LayoutParameters = p;

                TextView scaleWeight = new TextView(Context);
                scaleWeight.Text = "BALENCE";
                scaleWeight.SetWidth(240);
                scaleWeight.SetHeight(100);
                scaleWeight.TextSize = 10;
                scaleWeight.Gravity = Android.Views.GravityFlags.Center;
                scaleWeight.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);

                scaleWeight.LayoutParameters = p;

                TextView truckNo = new TextView(Context);
                truckNo.Text = "REMARK";
                truckNo.SetWidth(340);
                truckNo.SetHeight(100);
                truckNo.TextSize = 10;
                truckNo.Gravity = Android.Views.GravityFlags.Center;
                truckNo.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                truckNo.LayoutParameters = p;


                tblDealerLedgerRow.AddView(SN);
                tblDealerLedgerRow.AddView(DATETIME);
                tblDealerLedgerRow.AddView(LenDen);
                tblDealerLedgerRow.AddView(scaleWeight);
                tblDealerLedgerRow.AddView(truckNo);

                // The gray header sets it apart from the two stripe colors used for the data rows.
                tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.LightGray);

                tblDealerLedgerDetails.AddView(tblDealerLedgerRow);

                // One table row per DataRow; SN is i + 1, so the first record shows "1".
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    tblDealerLedgerRow = new TableRow(Context);

                    TextView SN1 = new TextView(Context);
                    SN1.Text = (i + 1).ToString();
                    SN1.SetWidth(50);
                    SN1.SetHeight(100);
                    SN1.TextSize = 10;
                    SN1.Gravity = Android.Views.GravityFlags.Center;
                    SN1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    SN1.LayoutParameters = p;

                    TextView DATETIME1 = new TextView(Context);
                    // The column names DATETIME, LenDen, AccountBalance and remark must exist in
                    // Tables[0], or the DataRow indexer throws; a DBNull value renders as an empty
                    // string.
                    DATETIME1.Text = ds.Tables[0].Rows[i]["DATETIME"].ToString();
                    DATETIME1.SetWidth(240);
                    DATETIME1.SetHeight(100);
                    DATETIME1.TextSize = 10;
                    DATETIME1.Gravity = Android.Views.GravityFlags.Center;
                    DATETIME1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    DATETIME1.LayoutParameters = p;

                    TextView LenDen1 = new TextView(Context);
                    LenDen1.Text = ds.Tables[0].Rows[i]["LenDen"].ToString();
                    LenDen1.SetWidth(240);
                    LenDen1.SetHeight(100);
                    LenDen1.TextSize = 10;
                    LenDen1.Gravity = Android.Views.GravityFlags.Center;
                    LenDen1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    LenDen1.LayoutParameters = p;

                    TextView scaleWeight1 = new TextView(Context);
                    scaleWeight1.Text = ds.Tables[0].Rows[i]["AccountBalance"].ToString();
                    scaleWeight1.SetWidth(240);
                    scaleWeight1.SetHeight(100);

                    scaleWeight1.TextSize = 10;
                    scaleWeight1.Gravity = Android.Views.GravityFlags.Center;
                    scaleWeight1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    scaleWeight1.LayoutParameters = p;

                    TextView truckNo1 = new TextView(Context);
                    truckNo1.Text = ds.Tables[0].Rows[i]["remark"].ToString();
                    truckNo1.SetWidth(340);
                    truckNo1.SetHeight(100);
                    truckNo1.TextSize = 10;
                    truckNo1.Gravity = Android.Views.GravityFlags.Center;
                    truckNo1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    truckNo1.LayoutParameters = p;


                    tblDealerLedgerRow.AddView(SN1);
                    tblDealerLedgerRow.AddView(DATETIME1);
                    tblDealerLedgerRow.AddView(LenDen1);
                    tblDealerLedgerRow.AddView(scaleWeight1);
                    tblDealerLedgerRow.AddView(truckNo1);

                    // Alternating stripes: i = 0 (shown as SN 1) gets Rgb(246,249,249), i = 1 gets
                    // Rgb(252,221,221), and so on.
                    if (i % 2 == 0)
                    {
                        tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(246, 249, 249));
                    }
                    else
                    {
                        tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(252, 221, 221));
                    }

                    tblDealerLedgerDetails.AddView(tblDealerLedgerRow);
                }

                // Hidden only after every row is in the table, so the spinner covers the whole
                // rebuild.
                progress.Hide();
            };

            


            ((AppCompatActivity)Activity).SupportActionBar.Title = "ACCOUINT TRANSECTIONS";
            return v;
        }

        /// <summary>
        /// Renders the OnResume result with the same header, column widths and stripes as the
        /// Search handler; a layout change must be made in both places to keep the two paths
        /// matching.
        /// </summary>
        private void UpdateView(DataSet ds)
        {
            // Any exception while clearing old rows is swallowed, so drawing continues either way.
            try
            {
                if (tblDealerLedgerDetails.ChildCount > 0)
                {
                    tblDealerLedgerDetails.RemoveAllViews();
                }
            }
            catch { }

            // With no rows it shows the same error toast as the click path and hides the current
            // dialog.
            if (ds.Tables[0].Rows.Count <= 0)
            {
                Toasty.Error(Context, "No data found.", 4).Show();
                progress.Hide();
            }

            // Header row; the column titles and widths mirror those in the click handler.
            tblDealerLedgerRow = new TableRow(Context);

            tblDealerLedgerRow.WeightSum = 5;
            TableRow.LayoutParams p = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            p.Weight = 1;

            TextView SN = new TextView(Context);
            SN.Text = "SN";
            SN.SetWidth(50);
            SN.SetHeight(100);
            SN.TextSize = 10;
            SN.Gravity = Android.Views.GravityFlags.Left;
            SN.Gravity = Android.Views.GravityFlags.Center;

            SN.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);

            SN.LayoutParameters = p;

            TextView DATETIME = new TextView(Context);
            DATETIME.Text = "DATETIME";
            DATETIME.SetWidth(240);
            DATETIME.SetHeight(100);
            DATETIME.TextSize = 10;
            DATETIME.Gravity = Android.Views.GravityFlags.Center;
            DATETIME.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);

            DATETIME.LayoutParameters = p;

            TextView LenDen = new TextView(Context);
            LenDen.Text = "LEN DEN";
            LenDen.SetWidth(240);
            LenDen.SetHeight(100);
            LenDen.TextSize = 10;
            LenDen.Gravity = Android.Views.GravityFlags.Center;
            LenDen.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);

            LenDen.LayoutParameters = p;

            TextView scaleWeight = new TextView(Context);
            scaleWeight.Text = "BALENCE";
            scaleWeight.SetWidth(240);
            scaleWeight.SetHeight(100);
            scaleWeight.TextSize = 10;
            scaleWeight.Gravity = Android.Views.GravityFlags.Center;
            scaleWeight.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);

            scaleWeight.LayoutParameters = p;

            TextView truckNo = new TextView(Context);
            truckNo.Text = "REMARK";
            truckNo.SetWidth(340);
            truckNo.SetHeight(100);
            truckNo.TextSize = 10;
            truckNo.Gravity = Android.Views.GravityFlags.Center;
            truckNo.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
            truckNo.LayoutParameters = p;


            tblDealerLedgerRow.AddView(SN);
            tblDealerLedgerRow.AddView(DATETIME);
            tblDealerLedgerRow.AddView(LenDen);
            tblDealerLedgerRow.AddView(scaleWeight);
            tblDealerLedgerRow.AddView(truckNo);

            tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.LightGray);

            tblDealerLedgerDetails.AddView(tblDealerLedgerRow);

            // Builds one striped row per DataRow, reading the same four columns by name as the
            // click path.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                tblDealerLedgerRow = new TableRow(Context);

                TextView SN1 = new TextView(Context);
                SN1.Text = (i + 1).ToString();
                SN1.SetWidth(50);
                SN1.SetHeight(100);
                SN1.TextSize = 10;
                SN1.Gravity = Android.Views.GravityFlags.Center;
                SN1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                SN1.LayoutParameters = p;

                TextView DATETIME1 = new TextView(Context);
                DATETIME1.Text = ds.Tables[0].Rows[i]["DATETIME"].ToString();
                DATETIME1.SetWidth(240);
                DATETIME1.SetHeight(100);
                DATETIME1.TextSize = 10;
                DATETIME1.Gravity = Android.Views.GravityFlags.Center;
                DATETIME1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                DATETIME1.LayoutParameters = p;

                TextView LenDen1 = new TextView(Context);
                LenDen1.Text = ds.Tables[0].Rows[i]["LenDen"].ToString();
                LenDen1.SetWidth(240);
                LenDen1.SetHeight(100);
                LenDen1.TextSize = 10;
                LenDen1.Gravity = Android.Views.GravityFlags.Center;
                LenDen1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                LenDen1.LayoutParameters = p;

                TextView scaleWeight1 = new TextView(Context);
                scaleWeight1.Text = ds.Tables[0].Rows[i]["AccountBalance"].ToString();
                scaleWeight1.SetWidth(240);

                scaleWeight1.SetHeight(100);
                scaleWeight1.TextSize = 10;
                scaleWeight1.Gravity = Android.Views.GravityFlags.Center;
                scaleWeight1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                scaleWeight1.LayoutParameters = p;

                TextView truckNo1 = new TextView(Context);
                truckNo1.Text = ds.Tables[0].Rows[i]["remark"].ToString();
                truckNo1.SetWidth(340);
                truckNo1.SetHeight(100);
                truckNo1.TextSize = 10;
                truckNo1.Gravity = Android.Views.GravityFlags.Center;
                truckNo1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                truckNo1.LayoutParameters = p;


                tblDealerLedgerRow.AddView(SN1);
                tblDealerLedgerRow.AddView(DATETIME1);
                tblDealerLedgerRow.AddView(LenDen1);
                tblDealerLedgerRow.AddView(scaleWeight1);
                tblDealerLedgerRow.AddView(truckNo1);

                if (i % 2 == 0)
                {
                    tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(246, 249, 249));
                }
                else
                {
                    tblDealerLedgerRow.SetBackgroundColor(Android.Graphics.Color.Rgb(252, 221, 221));
                }

                tblDealerLedgerDetails.AddView(tblDealerLedgerRow);
            }

            // Hides whichever dialog the progress field currently holds.
            progress.Hide();
        }

        /// <summary>
        /// async void override: it runs on every resume, so coming back to this screen always
        /// triggers a new query and rebuilds the table.
        /// </summary>
        public async override void OnResume()
        {
            base.OnResume();

            // A fresh non-cancelable spinner covers the initial fetch.
            progress = new Android.App.ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(Resource.Drawable.Warning32);
            progress.SetCancelable(false);
            progress.Show();

            dsInit = new DataSet();
            // Same background fetch as the Search button; the result is kept in dsInit.
            dsInit = await GetDealerLedgerDateWiseAnd(dsInit);
            // Hidden before the attachment check, so the spinner does not stay on screen if the
            // fragment detached during the await.
            progress.Hide();
            // The fragment can be detached while the query runs, and UpdateView needs Context to
            // create views, so rendering is skipped in that case.
            if (!IsAdded || Context == null)
            {
                return;
            }
            UpdateView(dsInit);
        }

        /// <summary>
        /// Static wrapper that moves the blocking database call off the UI thread; the returned
        /// task completes with whatever DataSet the query produces.
        /// </summary>
        public static Task<DataSet> GetDealerLedgerDateWiseAnd(DataSet ds)
        {
            return Task.Run(() =>
            {
                // MainActivity.FK_Uid is read on the worker thread when the task runs, not when
                // the method is called.
                ds = sqlDatabaseClass.GetTop15TransectionsAnd(MainActivity.FK_Uid);
                return ds;
            });
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // monthOfYear is zero-based, so 1 is added before building the DateTime; for example,
            // monthOfYear 0 and dayOfMonth 5 give text that starts "05-01-".
            txtDate.Text = new DateTime(year, (monthOfYear + 1), dayOfMonth).ToString("dd-MM-yyyy");
        }
    }
}
