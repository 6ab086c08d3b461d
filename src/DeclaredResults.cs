/*
 * Lists declared draw results in a table, grouped under a header row for each draw date.
 * OnCreateView inflates the layout and keeps the table. OnResume shows a modal spinner and awaits
 * GetDrawWinningNumberHistory from the statically imported sqlDatabaseClass. It then appends one
 * header row the first time each DrawDate appears, followed by a name and number row for every
 * entry. IsContestPopulated stops later resumes of the same instance from appending the rows again
 * once a non-empty list has been shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AccountingContestManagementSystem.DataBaseLayer;
using static AccountingContestManagementSystem.DataBaseLayer.sqlDatabaseClass;
using Android.Support.V7.App;
using Android.Support.V4.App;
using Android.Graphics;
using Android.Util;
using ES.DMoral.ToastyLib;
using GRENDER.LoadingButtonLib;
using Android.Preferences;
using Newtonsoft.Json;
using Android.Media;
using Android.Net;
using Xamarin.Essentials;
using Xamarin;

namespace AccountingContestManagementSystem
{
    class DeclaredResults : Android.Support.V4.App.Fragment
    {
        View v;
        TableLayout tblDeclaredResultDetails;
        TableRow tblDeclaredResultDetailsRow;
        Android.App.ProgressDialog progress;
        /// <summary>
        /// Set only after a fetch that returned at least one entry, so an empty result is fetched
        /// again on the next resume.
        /// </summary>
        bool IsContestPopulated = false;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            v = inflater.Inflate(Resource.Layout.declared_results, container, false);

            tblDeclaredResultDetails = v.FindViewById<TableLayout>(Resource.Id.tblDeclaredResultDetails);

            ((Android.Support.V7.App.AppCompatActivity)this.Activity).SupportActionBar.Title = "DECLARED RESULTS";

            return v;
        }

        /// <summary>
        /// The override must return void, so control goes back to the caller at the first await and
        /// the rest runs once the fetch completes.
        /// </summary>
        public async override void OnResume()
        {
            base.OnResume();

            progress = new Android.App.ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(Resource.Drawable.main_logo_yelow_bg);
            // Not cancelable, so the dialog stays up until one of the Hide calls below.
            progress.SetCancelable(false);
            progress.Show();

            // Width and height of -1 mean match-parent. Weight 1 in a row whose WeightSum is 2
            // gives each of the two buttons half the row. This single instance is shared by every
            // button created below.
            Android.Widget.TableRow.LayoutParams layoutParams = new Android.Widget.TableRow.LayoutParams(-1, -1);
            layoutParams.Weight = 1;

            if (!IsContestPopulated)
            {
                List<DrawWinningNumberHistory> contests = new List<DrawWinningNumberHistory>();

                contests = await GetDrawWinningNumberHistory();

                // Context is null if the fragment was detached while awaiting. Stopping here
                // avoids building views without a Context, and the dialog is still hidden.
                if (Context == null)
                {
                    progress.Hide();
                    return;
                }

                // Records the dates that already have a header. For dates A, A, B, one header goes
                // before the first A and one before B. A repeated date met later in the list is
                // placed wherever it falls in list order.
                var ListHeader = new List<string>();

                for (var i = 0; i < contests.Count; i++)
                {
                    if (!ListHeader.Contains(contests[i].DrawDate))
                    {
                        var btnDate = new Button(Context);
                        btnDate.Text = contests[i].DrawDate;
                        btnDate.SetWidth(665);
                        btnDate.SetHeight(100);
                        btnDate.TextSize = 25;
                        btnDate.Gravity = GravityFlags.Left;
                        btnDate.SetBackgroundColor(Android.Graphics.Color.Rgb(220, 141, 159));
                        btnDate.LayoutParameters = layoutParams;

                        // The empty second cell fills the right half, so the header colour spans
                        // the whole row.
                        var btnDate1 = new Button(Context);
                        btnDate1.Text = "";
                        btnDate1.SetWidth(400);
                        btnDate1.SetHeight(100);
                        btnDate1.TextSize = 25;
                        btnDate1.Gravity = GravityFlags.Left;
                        btnDate1.SetBackgroundColor(Android.Graphics.Color.Rgb(220, 141, 159));
                        btnDate1.LayoutParameters = layoutParams;

                        tblDeclaredResultDetailsRow = new TableRow(Context);
                        tblDeclaredResultDetailsRow.WeightSum = 2;
                        tblDeclaredResultDetailsRow.AddView(btnDate);
                        tblDeclaredResultDetailsRow.AddView(btnDate1);
                        tblDeclaredResultDetails.AddView(tblDeclaredResultDetailsRow);

                        ListHeader.Add(contests[i].DrawDate);
                    }

                    // The field is reused for every row. After the loop it refers to the last row
                    // added.
                    tblDeclaredResultDetailsRow = new TableRow(Context);
                    var tvDrawName = new Button(Context);
                    tvDrawName.Text = contests[i].DrawName;
                    tvDrawName.SetWidth(665);
                    tvDrawName.SetHeight(50);
                    tvDrawName.TextSize = 15;
                    tvDrawName.LayoutParameters = layoutParams;
                    tvDrawName.SetTextColor(Android.Graphics.Color.Black);
                    tvDrawName.SetTypeface(Android.Graphics.Typeface.Default, Android.Graphics.TypefaceStyle.Bold);
                    tvDrawName.Gravity = GravityFlags.Center;
                    tvDrawName.SetBackgroundResource(Resource.Color.utc);

                    var tvDecalredNo = new Button(Context);
                    tvDecalredNo.Text = contests[i].DeclaredNumber;
                    tvDecalredNo.SetWidth(400);
                    tvDecalredNo.SetHeight(50);
                    tvDecalredNo.SetTypeface(Android.Graphics.Typeface.Default, Android.Graphics.TypefaceStyle.Bold);
                    tvDecalredNo.Gravity = GravityFlags.Center;
                    tvDecalredNo.TextSize = 15;
                    tvDecalredNo.SetBackgroundResource(Resource.Drawable.round_login_password_itl);
                    tvDecalredNo.LayoutParameters = layoutParams;

                    tblDeclaredResultDetailsRow.AddView(tvDrawName);
                    tblDeclaredResultDetailsRow.AddView(tvDecalredNo);

                    tblDeclaredResultDetailsRow.SetBackgroundColor(Android.Graphics.Color.Rgb(220, 141, 159));
                    tblDeclaredResultDetails.AddView(tblDeclaredResultDetailsRow);
                }

                if (contests.Count > 0)
                    IsContestPopulated = true;
            }

            // Reached both after a load and when the table was already filled.
            progress.Hide();
        }
    }
}
