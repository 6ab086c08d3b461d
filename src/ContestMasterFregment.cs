/*
 * Shows the contests for the current draw as table rows and sends a tap to the next screen based
 * on the user's role. OnResume loads the contest list once through
 * sqlDatabaseClass.GetCurrentContest, copies the first entry's DrawDate into MainActivity.DrawDate
 * and adds one row per contest with a name button, a result button and a spacer. Tapping a name
 * button checks the declared result, the dealer's assignment and the remaining time, then
 * onDrawNameClick opens gameDealer for dealers or dealerList for admin and job users. Tapping
 * elsewhere on a row opens dealerList directly for non-dealer roles. CurrentContestList is shared
 * by the loader and every handler, and the handlers find a contest by matching its DrawName text.
 */
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using ES.DMoral.ToastyLib;
using System;
using System.Collections.Generic;
using AccountingContestManagementSystem.DataBaseLayer;

namespace AccountingContestManagementSystem
{
    class ContestMasterFregment : Android.Support.V4.App.Fragment
    {
        View v;
        TableLayout tblContestDetails;
        /// <summary>
        /// Holds only the row most recently built in OnResume; the handlers reach their own row
        /// through the sender instead.
        /// </summary>
        TableRow tblContestDetailsRow;
        /// <summary>
        /// Filled once in OnResume and read by every click handler to map a button's text back to
        /// that contest's id, result and draw date.
        /// </summary>
        List<sqlDatabaseClass.CurrentContest> CurrentContestList;
        /// <summary>
        /// One dialog reference is reused by the loader and by each name-button check, so a newer
        /// dialog replaces the older one in this field.
        /// </summary>
        ProgressDialog progress;
        /// <summary>
        /// Set after all rows are added so that later OnResume calls on this instance do not load
        /// and append the rows a second time.
        /// </summary>
        bool isAlreadyPoppulated;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            v = inflater.Inflate(Resource.Layout.TotalContestDetailsView, container, false);
            tblContestDetails = v.FindViewById<TableLayout>(Resource.Id.tblContestDetails);
            ((AppCompatActivity)(Activity)).SupportActionBar.Title = "CONTESTS" + " - " + MainActivity.DrawDate.Replace("/", "-");
            // Use this to return your custom view for this Fragment
            return v;
        }
        /// <summary>
        /// async void because the framework calls OnResume without awaiting it; the rows are added
        /// only after GetCurrentContest completes, while the non-cancelable spinner blocks input.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();
            if (isAlreadyPoppulated)
            {
                return;
            }
            progress = new ProgressDialog(this.Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Loading is Progress...");
            progress.SetCancelable(false);
            progress.Show();

            // Awaiting here resumes on the UI thread, so the rows below can be built directly on
            // the views.
            CurrentContestList = await sqlDatabaseClass.GetCurrentContest();
            progress.Hide();
            // An empty list leaves MainActivity.DrawDate unchanged and builds no rows.
            if (CurrentContestList.Count > 0)
            {
                // The action bar title set in OnCreateView has already read DrawDate, so this new
                // value shows only in titles built later.
                MainActivity.DrawDate = CurrentContestList[0].DrawDate;
            }
            for (int i = 0; i < CurrentContestList.Count; i++)
            {
                tblContestDetailsRow = new TableRow(this.Context);
                // WeightSum 2 matches the two buttons that both use trwParams with weight 1, so
                // each button takes half the row width.
                tblContestDetailsRow.WeightSum = 2;
                // One LayoutParams instance is shared by both buttons in this row, so a change to
                // it affects both.
                TableRow.LayoutParams trwParams = new TableRow.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                trwParams.Weight = 1f;
                trwParams.LeftMargin = 3;
                trwParams.TopMargin = 3;
                // This row handler opens dealerList for non-dealer roles. Taps on the name button
                // go to its own Click handler, not this one.
                tblContestDetailsRow.Click += TblContestDetailsRow_Click;
                // The button's Text also serves as the key for finding its contest in
                // CurrentContestList when it is tapped.
                Button txtDrawName = new Button(this.Context);
                txtDrawName.Text = CurrentContestList[i].DrawName;
                txtDrawName.SetWidth(700);
                txtDrawName.SetHeight(50);
                txtDrawName.TextSize = 15;
                txtDrawName.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                txtDrawName.Gravity = GravityFlags.Center;
                txtDrawName.SetTextColor(Android.Graphics.Color.Black);
                txtDrawName.LayoutParameters = trwParams;
                txtDrawName.SetBackgroundResource(Resource.Drawable.FinalButtonSelect);
                // The checks run in order: declared result, then assignment for dealers, then
                // remaining time. Each failure shows a toast, re-enables the button, hides the
                // dialog and returns before any navigation.
                txtDrawName.Click += async (sender, e) =>
                {
                    // Disabled while the checks await the database so that repeated taps cannot
                    // start a second check.
                    txtDrawName.Enabled = false;
                    progress = new ProgressDialog(this.Context);
                    progress.Indeterminate = true;
                    progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progress.SetMessage("Please wait...");
                    progress.SetIcon(Resource.Drawable.error_cross_icon);
                    progress.SetCancelable(false);
                    progress.Show();
                    // Created up front so that non-dealer users, who only fetch RemainingTime,
                    // still have an object to pass to onDrawNameClick.
                    ModelViews.RemainingTimeBasisMultipleHarufMultiple rtBMHm = new ModelViews.RemainingTimeBasisMultipleHarufMultiple();
                    for (int j = 0; j < CurrentContestList.Count; j++)
                    {
                        if (txtDrawName.Text == CurrentContestList[j].DrawName)
                        {
                            // Any value other than ND is treated as a published result and blocks
                            // entry.
                            if (CurrentContestList[j].DeclaredResult != "ND")
                            {
                                Toasty.Error(this.Context, "RESULT IS OUT FOR THIS CONTEST.", Android.Widget.ToastLength.Long).Show();
                                txtDrawName.Enabled = true;
                                progress.Hide();
                                return;
                            }

                            // Dealers fetch the remaining time together with the basis, multiple,
                            // commission and credit values that onDrawNameClick passes on to
                            // gameDealer.
                            if (MainActivity.IsDealerUser)
                            {
                                rtBMHm = await sqlDatabaseClass.GetRemainingTimeAndBasisMultipleHarufMultiple
                                  (txtDrawName.Text, CurrentContestList[j].PK_DrawId, MainActivity.FK_Uid, MainActivity.isAdmin, MainActivity.IsJobUser, MainActivity.IsDealerUser);
                                if (!rtBMHm.IsAssigendForContest)
                                {
                                    Toasty.Error(Context, "YOU ARE NOT ASSIGNED TO THIS CONTEST. PLEASE CONTACT ADMIN.", Android.Widget.ToastLength.Long).Show();
                                    txtDrawName.Enabled = true;
                                    progress.Hide();
                                    return;
                                }
                            }
                            else
                            {
                                // Only RemainingTime is filled in here, so the other fields of
                                // rtBMHm keep their default values, including the
                                // IsBlockingActiveClient value read below.
                                rtBMHm.RemainingTime = await sqlDatabaseClass.GetRemainingTime(CurrentContestList[j].DrawName, CurrentContestList[j].PK_DrawId);
                            }
                            // RemainingTime is a string in TimeSpan format; for example,
                            // "00:05:30" parses to five minutes thirty seconds.
                            TimeSpan x = TimeSpan.Parse(rtBMHm.RemainingTime);
                            // An expired time blocks entry only when IsBlockingActiveClient is
                            // true; otherwise a contest with zero or less time left still
                            // proceeds.
                            if (rtBMHm.IsBlockingActiveClient)
                            {
                                if (x <= new TimeSpan(0, 0, 0))
                                {
                                    Toasty.Error(Context, "TIME UP FOR THIS CONTEST.", Android.Widget.ToastLength.Long).Show();
                                    progress.Hide();
                                    txtDrawName.Enabled = true;
                                    return;
                                }
                            }
                            // Stops at the first contest whose name matches.
                            break;
                        }
                    }
                    // Reached when all checks pass, and also when no contest matches the text, in
                    // which case rtBMHm is still the new empty object.
                    progress.Hide();
                    txtDrawName.Enabled = true;
                    onDrawNameClick(sender, e, MainActivity.IsDealerUser, MainActivity.isAdmin, MainActivity.IsJobUser, rtBMHm);
                };
                // The result button shows DeclaredResult as its text and has no click handler of
                // its own.
                Button txtDeclaredResult = new Button(this.Context);
                txtDeclaredResult.Text = CurrentContestList[i].DeclaredResult;
                txtDeclaredResult.SetWidth(200);
                txtDeclaredResult.SetHeight(50);
                txtDeclaredResult.TextSize = 15;
                txtDeclaredResult.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                txtDeclaredResult.Gravity = GravityFlags.Center;
                txtDeclaredResult.SetBackgroundResource(Resource.Drawable.FinalButtonSelectYellow);
                txtDeclaredResult.LayoutParameters = trwParams;
                // ND is drawn in Rgb(1, 1, 1), which is almost black, while any other result is
                // drawn in red to mark it as published.
                if (CurrentContestList[i].DeclaredResult == "ND")
                {
                    txtDeclaredResult.SetTextColor(Android.Graphics.Color.Rgb(1, 1, 1));
                }
                else
                {
                    txtDeclaredResult.SetTextColor(Android.Graphics.Color.Red);
                }

                // A thin spacer added as the row's third child; this local v is separate from the
                // field of the same name.
                View v = new View(this.Context);
                v.SetMinimumHeight(2);
                v.SetBackgroundColor(Android.Graphics.Color.AntiqueWhite);
                RelativeLayout.LayoutParams prms = new RelativeLayout.LayoutParams(100, 100);
                v.LayoutParameters = prms;

                tblContestDetailsRow.AddView(txtDrawName);
                tblContestDetailsRow.AddView(txtDeclaredResult);
                tblContestDetailsRow.AddView(v);
                tblContestDetailsRow.SetBackgroundColor(Android.Graphics.Color.Rgb(0, 172, 240));
                // Rows are appended, so they appear in the order GetCurrentContest returned them.
                tblContestDetails.AddView(tblContestDetailsRow);
            }
            isAlreadyPoppulated = true;
        }

        /// <summary>
        /// Receives the tapped name button and the values gathered by its click handler, then
        /// replaces the FrameLayout1 content with a screen chosen by role.
        /// </summary>
        private void onDrawNameClick(object sender, EventArgs e,
            bool IsDealerUser, bool isAdmin, bool IsJobUser, ModelViews.RemainingTimeBasisMultipleHarufMultiple rtBMHm)
        {
            // sender is the name button, its parent is the row, and child 0 of that row is the
            // same name button, so b and btn refer to one view.
            Button b = (Button)sender;
            TableRow tr = (TableRow)b.Parent;
            Button btn = (Button)tr.GetChildAt(0);
            // Matching is by DrawName text, and each matching entry runs the role branch below.
            for (int i = 0; i < CurrentContestList.Count; i++)
            {
                if (btn.Text == CurrentContestList[i].DrawName)
                {
                    Toasty.Success(this.Context, CurrentContestList[i].DrawName + "  ID: " + CurrentContestList[i].PK_DrawId, Android.Widget.ToastLength.Long).Show();
                    Android.OS.Bundle bundle = new Android.OS.Bundle();
                    // Roles are checked in this order: dealer, then admin, then job user. A user
                    // with none of the three flags gets only the toast.
                    if (IsDealerUser)
                    {
                        bundle.PutInt("FK_DealerId", MainActivity.FK_Uid);
                        bundle.PutString("DealerName", MainActivity.userName);
                        bundle.PutInt("FK_DrawId", CurrentContestList[i].PK_DrawId);
                        bundle.PutString("DrawName", CurrentContestList[i].DrawName);
                        bundle.PutString("RemainingTime", rtBMHm.RemainingTime);
                        // The casts convert commission, Basis and Multiple to int and
                        // MultipleHaruf to float before they go into the Bundle.
                        bundle.PutInt("commission", (int)rtBMHm.commission);
                        bundle.PutFloat("MultipleHaruf", (float)rtBMHm.MultipleHaruf);
                        bundle.PutInt("Basis", (int)rtBMHm.Basis);
                        bundle.PutInt("Multiple", (int)rtBMHm.Multiple);
                        bundle.PutBoolean("IsCreditUnlimited", rtBMHm.IsCreditUnlimited);
                        bundle.PutInt("BalanceCreditPoints", rtBMHm.BalanceCreditPoints);
                        bundle.PutBoolean("IsBlockingActiveClient", rtBMHm.IsBlockingActiveClient);
                        Android.Support.V4.App.Fragment BindDealer = new gameDealer();
                        BindDealer.Arguments = bundle;
                        // The transaction is committed without a call to add it to the back stack.
                        Android.Support.V4.App.FragmentTransaction bindTransaction = this.FragmentManager.BeginTransaction();
                        bindTransaction.Replace(Resource.Id.FrameLayout1, BindDealer);
                        bindTransaction.Commit();
                    }
                    else if (isAdmin)
                    {
                        // Admin and job users get the same dealerList screen, with only the draw
                        // id and name.
                        bundle.PutInt("FK_DrawId", CurrentContestList[i].PK_DrawId);
                        bundle.PutString("DrawName", CurrentContestList[i].DrawName);
                        Android.Support.V4.App.Fragment BindDealer = new dealerList();
                        BindDealer.Arguments = bundle;
                        Android.Support.V4.App.FragmentTransaction bindTransaction = this.FragmentManager.BeginTransaction();
                        bindTransaction.Replace(Resource.Id.FrameLayout1, BindDealer);
                        bindTransaction.Commit();
                    }
                    else if (IsJobUser)
                    {
                        bundle.PutInt("FK_DrawId", CurrentContestList[i].PK_DrawId);
                        bundle.PutString("DrawName", CurrentContestList[i].DrawName);
                        Android.Support.V4.App.Fragment BindDealer = new dealerList();
                        BindDealer.Arguments = bundle;
                        Android.Support.V4.App.FragmentTransaction bindTransaction = this.FragmentManager.BeginTransaction();
                        bindTransaction.Replace(Resource.Id.FrameLayout1, BindDealer);
                        bindTransaction.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Sends non-dealer roles to dealerList for the matched contest, without the result or
        /// time checks.
        /// </summary>
        private void TblContestDetailsRow_Click(object sender, EventArgs e)
        {
            // Dealers navigate only through the name button, so a row tap does nothing for them.
            if (MainActivity.IsDealerUser)
            {
                return;
            }
            TableRow b = (TableRow)sender;
            // Child 0 is the name Button, which is read as a TextView in order to compare its
            // Text.
            TextView btn = (TextView)b.GetChildAt(0);
            for (int i = 0; i < CurrentContestList.Count; i++)
            {
                if (btn.Text == CurrentContestList[i].DrawName)
                {
                    Android.OS.Bundle bundle = new Android.OS.Bundle();
                    bundle.PutInt("FK_DrawId", CurrentContestList[i].PK_DrawId);
                    bundle.PutString("DrawName", CurrentContestList[i].DrawName);
                    Android.Support.V4.App.Fragment BindDealer = new dealerList();
                    BindDealer.Arguments = bundle;
                    Android.Support.V4.App.FragmentTransaction bindTransaction = this.FragmentManager.BeginTransaction();
                    bindTransaction.Replace(Resource.Id.FrameLayout1, BindDealer);
                    bindTransaction.Commit();
                }
            }
        }
    }
}
