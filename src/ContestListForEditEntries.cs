/*
 * Loads the current contests once and shows each as a table row holding a name button and a
 * declared-result button. Tapping a name button runs checks before navigating: a declared result,
 * dealer assignment, a missing sheet, and remaining time. A dealer goes on to
 * DealerSheetNoListForEditEntries with the full rate and credit settings. An admin or job user
 * goes to DealerListForEditEntries with only the draw id and name. CurrentContestList, progress
 * and isAlreadyPoppulated are shared by OnResume and both click handlers, which find contests by
 * matching the shown draw name.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using ES.DMoral.ToastyLib;
using AccountingContestManagementSystem.DataBaseLayer;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;
using Fragment = Android.Support.V4.App.Fragment;

namespace AccountingContestManagementSystem
{
    class ContestListForEditEntries : Fragment
    {
        View v;
        TableLayout tblContestDetails;
        TableRow tblContestDetailsRow;
        /// <summary>
        /// Filled in OnResume. Every handler looks up entries by comparing DrawName with a button's
        /// text, not by position.
        /// </summary>
        List<sqlDatabaseClass.CurrentContest> CurrentContestList;
        ProgressDialog progress;
        /// <summary>
        /// Set only after a row has been added. With an empty list it stays false, so the next
        /// resume queries again.
        /// </summary>
        bool isAlreadyPoppulated;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            v = inflater.Inflate(Resource.Layout.ContestListForEditEntries, container, false);
            tblContestDetails = v.FindViewById<TableLayout>(Resource.Id.tblContestDetails);
            ((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar.Title = "CONTESTS" + " - " + MainActivity.DrawDate.Replace("/", "-");
            return v;
        }

        public override async void OnResume()
        {
            base.OnResume();

            // Returning to this fragment from a later one calls OnResume again. Without this guard
            // the rows would be built a second time on top of the existing ones.
            if (isAlreadyPoppulated)
            {
                return;
            }

            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Loading is Progress...");
            // A non-cancelable dialog blocks input until the awaited query completes.
            progress.SetCancelable(false);
            progress.Show();
            CurrentContestList = await sqlDatabaseClass.GetCurrentContest();
            progress.Hide();
            if (CurrentContestList.Count > 0)
            {
                // The first contest's date becomes the app-wide draw date that other screens read.
                MainActivity.DrawDate = CurrentContestList[0].DrawDate;
            }

            for (int i = 0; i < CurrentContestList.Count; i++)
            {
                tblContestDetailsRow = new TableRow(Context);
                // WeightSum 2 with weight 1 on each button splits the row width evenly between
                // name and result. Both buttons share the same param object.
                tblContestDetailsRow.WeightSum = 2;
                TableRow.LayoutParams param = new TableRow.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                param.Weight = 1;
                param.LeftMargin = 3;
                param.TopMargin = 3;
                tblContestDetailsRow.Click += TblContestDetailsRow_Click;
                Button txtContestName = new Button(Context);
                txtContestName.Text = CurrentContestList[i].DrawName;
                txtContestName.SetWidth(700);
                txtContestName.SetHeight(50);
                txtContestName.TextSize = 15;
                txtContestName.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                txtContestName.Gravity = Android.Views.GravityFlags.Center;
                txtContestName.SetTextColor(Android.Graphics.Color.Black);
                txtContestName.LayoutParameters = param;
                txtContestName.SetBackgroundResource(Resource.Drawable.btn_round_blue_hig_90);
                // The lambda captures this row's button. It is disabled while the checks run, and
                // each early return re-enables it and hides the dialog.
                txtContestName.Click += async (sender, e) =>
                {
                    txtContestName.Enabled = false;
                    progress = new ProgressDialog(Context);
                    progress.Indeterminate = true;
                    progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progress.SetMessage("Please wait...");
                    progress.SetIcon(Resource.Drawable.my_icon);
                    progress.SetCancelable(false);
                    progress.Show();

                    string drawDate = string.Empty;
                    // For non-dealers only RemainingTime is filled in below. Every other member
                    // keeps whatever a new instance holds, and that object is still passed to
                    // onDrawNameClick.
                    RemainingTimeBasisMultipleHarufMultiple rtBMHm = new RemainingTimeBasisMultipleHarufMultiple();
                    for (int j = 0; j < CurrentContestList.Count; j++)
                    {
                        if (txtContestName.Text == CurrentContestList[j].DrawName)
                        {
                            // "ND" marks a contest with no declared result. Any other value means
                            // the result is out and editing is refused.
                            if (CurrentContestList[j].DeclaredResult != "ND")
                            {
                                Toasty.Error(Context, "RESULT IS OUT FOR THIS CONTEST.", ToastLength.Short).Show();
                                txtContestName.Enabled = true;
                                progress.Hide();
                                return;
                            }

                            if (MainActivity.IsDealerUser)
                            {
                                // For dealers, a single call returns assignment, sheet id,
                                // remaining time, rates, credit and blocking settings.
                                rtBMHm = await sqlDatabaseClass.GetRemainingTimeAndBasisMultipleHarufMultiple(CurrentContestList[j].DrawName, CurrentContestList[j].PK_DrawId, MainActivity.FK_Uid, MainActivity.isAdmin, MainActivity.IsJobUser, MainActivity.IsDealerUser);
                                if (!rtBMHm.IsAssigendForContest)
                                {
                                    Toasty.Error(Context, "YOU ARE NOT ASSIGNED TO THIS CONTEST. PLEASE CONTACT ADMIN.", ToastLength.Long).Show();
                                    txtContestName.Enabled = true;
                                    progress.Hide();
                                    return;
                                }

                                // An FK_BetId of 0 is treated as "no sheet exists" for this dealer
                                // and contest.
                                if (rtBMHm.FK_BetId == 0)
                                {
                                    Toasty.Error(Context, "No sheet found. - " + txtContestName.Text, ToastLength.Short).Show();
                                    txtContestName.Enabled = true;
                                    progress.Hide();
                                    return;
                                }
                            }
                            else
                            {
                                rtBMHm.RemainingTime = await sqlDatabaseClass.GetRemainingTime(CurrentContestList[j].DrawName, CurrentContestList[j].PK_DrawId);
                            }

                            // The remaining time arrives as a TimeSpan string such as "01:30:00".
                            // A negative string such as "-00:05:00" parses to a negative span,
                            // which the check below treats as time up.
                            var test = TimeSpan.Parse(rtBMHm.RemainingTime);

                            // Expiry blocks entry only when IsBlockingActiveClient is true.
                            // Otherwise a contest with zero or negative time still opens.
                            if (rtBMHm.IsBlockingActiveClient && test <= new TimeSpan(0, 00, 00))
                            {


                                Toasty.Error(Context, "TIME UP FOR THIS CONTEST.", ToastLength.Short).Show();
                                progress.Hide();
                                txtContestName.Enabled = true;
                                return;
                            }

                            // Stops at the first contest with this name. If none matches, the
                            // handler still reaches onDrawNameClick below with the unfilled
                            // rtBMHm.
                            break;
                        }
                    }
                    progress.Hide();
                    txtContestName.Enabled = true;
                    onDrawNameClick(sender, e, MainActivity.IsDealerUser, MainActivity.isAdmin, MainActivity.IsJobUser, rtBMHm);


                };


                Button txtDeclareResult = new Button(Context);
                txtDeclareResult.Text = CurrentContestList[i].DeclaredResult;
                txtDeclareResult.SetWidth(200);
                txtDeclareResult.SetHeight(50);
                txtDeclareResult.TextSize = 15;
                txtDeclareResult.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                txtDeclareResult.Gravity = Android.Views.GravityFlags.Center;
                txtDeclareResult.SetBackgroundResource(Resource.Drawable.btn_round_gray_hig_90);
                txtDeclareResult.LayoutParameters = param;
                // Undeclared contests show "ND" in near-black (1,1,1). Declared results show in
                // red.
                if (CurrentContestList[i].DeclaredResult == "ND")
                {
                    txtDeclareResult.SetTextColor(Android.Graphics.Color.Rgb(1, 1, 1));
                }
                else
                {
                    txtDeclareResult.SetTextColor(Android.Graphics.Color.Red);
                }

                // A thin AntiqueWhite spacer appended after the two buttons as a third cell of the
                // row.
                Android.Views.View myView = new Android.Views.View(Context);
                myView.SetMinimumHeight(2);
                myView.SetBackgroundColor(Android.Graphics.Color.AntiqueWhite);
                Android.Widget.RelativeLayout.LayoutParams MyLayoutParamms =
                    new Android.Widget.RelativeLayout.LayoutParams(100, 100);
                myView.LayoutParameters = MyLayoutParamms;
                // dynamically adding the view on screen
                tblContestDetailsRow.AddView(txtContestName);
                tblContestDetailsRow.AddView(txtDeclareResult);
                tblContestDetailsRow.AddView(myView);
                tblContestDetailsRow.SetBackgroundColor(Android.Graphics.Color.Rgb(0, 172, 240));
                // Each row is inserted at index 0, so the table shows contests in the reverse of
                // the order the query returned them.
                tblContestDetails.AddView(tblContestDetailsRow, 0);
                isAlreadyPoppulated = true;
            }
        }

        /// <summary>
        /// Finds the row from the sender's parent and reads its first child, the name button, to
        /// match the contest again. Roles are checked in order: dealer, then admin, then job user.
        /// A user with none of these flags sees the toast but is not taken to another screen.
        /// </summary>
        async void onDrawNameClick(object sender, EventArgs e, bool IsDealerUser, bool isAdmin, bool IsJobUser, RemainingTimeBasisMultipleHarufMultiple rtBMHm)
        {
            Button txtDrawName = (Button)sender;
            TableRow tblContestDetailsRow = (TableRow)txtDrawName.Parent;
            Button txtDrawNameChild = (Button)tblContestDetailsRow.GetChildAt(0);
            for (int i = 0; i < CurrentContestList.Count; i++)
            {
                if (txtDrawNameChild.Text == CurrentContestList[i].DrawName)
                {
                    _ = Toasty.Success(Context, CurrentContestList[i].DrawName + "  ID: " + CurrentContestList[i].PK_DrawId, ToastLength.Short).Show();
                    Bundle bundle = new Bundle();
                    if (IsDealerUser)
                    {
                        // Everything the dealer sheet screen needs travels in the bundle under
                        // these keys. The receiving fragment must read them with the same names
                        // and types.
                        bundle.PutInt("FK_BetId", rtBMHm.FK_BetId);
                        bundle.PutInt("FK_DealerId", MainActivity.FK_Uid);
                        bundle.PutString("DealerName", MainActivity.userName);
                        bundle.PutInt("FK_DrawId", CurrentContestList[i].PK_DrawId);
                        bundle.PutString("DrawName", CurrentContestList[i].DrawName);
                        bundle.PutString("RemainingTime", rtBMHm.RemainingTime);

                        // The (int) casts on commission, Basis and Multiple drop any fractional
                        // part. For example, 2.7 would arrive as 2.
                        bundle.PutInt("commission", (int)rtBMHm.commission);
                        bundle.PutFloat("MultipleHaruf", (float)rtBMHm.MultipleHaruf);
                        bundle.PutInt("Basis", (int)rtBMHm.Basis);
                        bundle.PutInt("Multiple", (int)rtBMHm.Multiple);
                        bundle.PutBoolean("IsCreditUnlimited", rtBMHm.IsCreditUnlimited);
                        bundle.PutInt("BalanceCreditPoints", rtBMHm.BalanceCreditPoints);
                        bundle.PutBoolean("IsBlockingActiveClient", rtBMHm.IsBlockingActiveClient);

                        Fragment eventDetailListFragment = new DealerSheetNoListForEditEntries();
                        eventDetailListFragment.Arguments = bundle;
                        var trans = FragmentManager.BeginTransaction();
                        // Replacing the fragmentLoader container swaps this list out for the next
                        // screen.
                        trans.Replace(Resource.Id.fragmentLoader, eventDetailListFragment);
                        trans.Commit();
                    }
                    else if (isAdmin)
                    {
                        bundle.PutInt("FK_DrawId", CurrentContestList[i].PK_DrawId);
                        bundle.PutString("DrawName", CurrentContestList[i].DrawName);

                        Fragment eventDetailListFragment = new DealerListForEditEntries();
                        eventDetailListFragment.Arguments = bundle;
                        var trans = FragmentManager.BeginTransaction();
                        trans.Replace(Resource.Id.fragmentLoader, eventDetailListFragment);
                        trans.Commit();
                    }
                    else if (IsJobUser)
                    {
                        bundle.PutInt("FK_DrawId", CurrentContestList[i].PK_DrawId);
                        bundle.PutString("DrawName", CurrentContestList[i].DrawName);

                        Fragment eventDetailListFragment = new DealerListForEditEntries();
                        eventDetailListFragment.Arguments = bundle;
                        var trans = FragmentManager.BeginTransaction();
                        trans.Replace(Resource.Id.fragmentLoader, eventDetailListFragment);
                        trans.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Handles taps on the row itself, outside its buttons, because the buttons consume their
        /// own clicks. It goes straight to DealerListForEditEntries without the result, assignment
        /// or time checks and regardless of role. The cast to TextView works because the first
        /// child is a Button, which derives from TextView.
        /// </summary>
        private void TblContestDetailsRow_Click(object sender, EventArgs e)
        {
            TableRow tblContestDetailsRow = (TableRow)sender;
            TextView txtDrawName = (TextView)tblContestDetailsRow.GetChildAt(0);
            for (int i = 0; i < CurrentContestList.Count; i++)
            {
                if (txtDrawName.Text == CurrentContestList[i].DrawName)
                {
                    Bundle bundle = new Bundle();
                    bundle.PutInt("FK_DrawId", CurrentContestList[i].PK_DrawId);
                    bundle.PutString("DrawName", CurrentContestList[i].DrawName);

                    Fragment eventDetailListFragment = new DealerListForEditEntries();
                    eventDetailListFragment.Arguments = bundle;
                    var trans = FragmentManager.BeginTransaction();
                    trans.Replace(Resource.Id.fragmentLoader, eventDetailListFragment);
                    trans.Commit();
                }
            }
        }
    }
}
