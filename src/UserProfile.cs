/*
 * Shows user profile details as a table of name and value rows inside a support fragment.
 * OnCreateView inflates the layout and keeps a reference to the table. Each OnResume shows a
 * non-cancelable spinner, fetches the details asynchronously using flags from MainActivity, and
 * then adds one row of two buttons per entry. Two flags shared across resumes keep rows from being
 * added twice: one blocks a new load while a load is in flight, and the other stops reloading once
 * rows have been shown. The spinner is hidden at the end of every OnResume.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using AccountingContestManagementSystem.DataBaseLayer;
using Java.Net;
using static Android.Views.ViewGroup;
using static AccountingContestManagementSystem.DataBaseLayer.sqlDatabaseClass;

namespace AccountingContestManagementSystem
{
    class UserProfile : Android.Support.V4.App.Fragment
    {
        View v;
        TableLayout tblUserProfileDetails;
        TableRow tblUserProfileDetailsRow;
        ProgressDialog progress;
        /// <summary>
        /// Set only after a load returns at least one entry, so an empty result lets the next
        /// resume try again.
        /// </summary>
        bool IsContestPopulated;
        /// <summary>
        /// True while a fetch is being awaited, so a resume that arrives then skips loading instead
        /// of adding a second copy of the rows.
        /// </summary>
        bool isLoadingProfile;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);  
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            v = inflater.Inflate(Resource.Layout.userprofile, container, false);
            tblUserProfileDetails = v.FindViewById<TableLayout>(Resource.Id.tblUserProfileDetails);
            ((AppCompatActivity)this.Activity).SupportActionBar.Title = "MY PROFILE";
            return v;
        }
        public async override void OnResume()
        {
            base.OnResume();
            progress = new ProgressDialog(this.Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(Resource.Drawable.circular_progress_bar);
            progress.SetCancelable(false);
            // Keeps this call's dialog, because another OnResume may replace the field during the
            // await, and this dialog must still be hidden below.
            ProgressDialog shownProgress = progress;
            progress.Show();
            if (!IsContestPopulated && !isLoadingProfile)
            {
                isLoadingProfile = true;
                List<UserProfileDetails> UserProfileDetails = new List<UserProfileDetails>();
                // The await lets the UI thread keep running while the details load, and the rows
                // below are added only after it resumes.
                UserProfileDetails = await GetUserProfileDetailsAsync(MainActivity.isAdmin, MainActivity.IsDealerUser, MainActivity.IsJobUser, MainActivity.FK_Uid);
                isLoadingProfile = false;
               
                for (int i = 0; i < UserProfileDetails.Count; i++)
                {
                    tblUserProfileDetailsRow = new TableRow(Context);
                    // Each button has weight 1 and the sum is 2, so the two cells split the row
                    // width equally.
                    tblUserProfileDetailsRow.WeightSum = 2;
                    TableRow.LayoutParams layoutParams = new TableRow.LayoutParams(ViewGroup.LayoutParams.FillParent, ViewGroup.LayoutParams.FillParent);
                    layoutParams.Weight = 1f;

                    Button btnColumnName = new Button(this.Context);
                    btnColumnName.Text = UserProfileDetails[i].ColumnName;
                    btnColumnName.SetWidth(500);
                    btnColumnName.SetHeight(50);
                    btnColumnName.TextSize = 14;
                    btnColumnName.LayoutParameters = layoutParams;
                    btnColumnName.SetTypeface(null, TypefaceStyle.Bold);
                    btnColumnName.Gravity = GravityFlags.CenterHorizontal;
                    btnColumnName.SetTextColor(Color.Rgb(1, 1, 1));
                    btnColumnName.SetBackgroundResource(Resource.Layout.rounded_corner_regular);


                    Button btnColumnValue = new Button(this.Context);
                    btnColumnValue.Text = UserProfileDetails[i].ColumnValue;
                    btnColumnValue.SetWidth(550);
                    btnColumnValue.SetHeight(50);
                    btnColumnValue.TextSize = 14;
                    btnColumnValue.Gravity = GravityFlags.Left;
                    btnColumnValue.LayoutParameters = layoutParams;
                    btnColumnValue.SetTypeface(null, TypefaceStyle.Bold);
                    btnColumnValue.Gravity = GravityFlags.CenterHorizontal;
                    btnColumnValue.SetTextColor(Color.Rgb(1, 1, 1));
                    btnColumnValue.SetBackgroundResource(Resource.Layout.shapeExactSmall);


                    tblUserProfileDetailsRow.AddView(btnColumnName);
                    tblUserProfileDetailsRow.AddView(btnColumnValue);
                    tblUserProfileDetailsRow.SetBackgroundColor(Color.Rgb(107, 142, 109));

                    tblUserProfileDetails.AddView(tblUserProfileDetailsRow);
                }
                if (UserProfileDetails.Count > 0)
                {
                    IsContestPopulated = true;
                }
            }
            // This runs on both paths, so a resume that skips loading shows the spinner only
            // briefly.
            shownProgress.Hide();    
        }      
    }
}
