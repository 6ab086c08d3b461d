/*
 * Shows the same current-contest table as the play list, but inflates the Jantri-sheet-modify
 * layout. OnResume loads the contests for MainActivity.FK_Uid a single time, sets the shared draw
 * date and title, and adds one row per contest. A tap on a draw-name button runs the result,
 * assignment and remaining-time checks before onDrawNameClick opens ClientListForPlay. A tap on
 * the row itself opens dealerList. CurrentContestList is the shared state that both handlers
 * search by draw name to find the draw id to pass on.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Internal;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;
using AccountingContestManagementSystem.DataBaseLayer;
using ES.DMoral.ToastyLib;
using System;
using System.Collections.Generic;
using System.Data.Common;
using static Android.Support.V7.Widget.RecyclerView;
using static Android.Views.ViewGroup;
using static AccountingContestManagementSystem.DataBaseLayer.sqlDatabaseClass;

namespace AccountingContestManagementSystem
{
    /// <summary>
    /// Fragment holding the contest table, the cached contest list and a one-time population flag.
    /// </summary>
    internal class ClientContestListJantriSheetModify : Android.Support.V4.App.Fragment
    {
        View v;
        TableLayout tblContestDetails;
        TableRow tblContestDetailsRow;
        /// <summary>
        /// Null until OnResume's fetch returns; the handlers that read it are only attached after
        /// the list has arrived.
        /// </summary>
        List<CurrentContest> CurrentContestList;
        ProgressDialog progress;
        /// <summary>
        /// Prevents a second OnResume on the same instance from refetching and adding duplicate
        /// rows.
        /// </summary>
        bool isAlreadyPoppulated;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The fragment manager attaches the inflated view to container, so attachToRoot is
            // false here.
            v = inflater.Inflate(Resource.Layout.fragment_ClientListDrawNameForJantriSheetModify, container, false);
            tblContestDetails = v.FindViewById<TableLayout>(Resource.Id.tblContestDetails);
            
            return v;
        }

        /// <summary>
        /// Declared async void because the override must return void; work after the await resumes
        /// on the UI thread, so changing views there is allowed.
        /// </summary>
        public async override void OnResume()
        {
            base.OnResume();
            // Skip everything once the table has been built for this instance.
            if (isAlreadyPoppulated == true) { return; }
            // Non-cancelable spinner shown for the length of the contest fetch.
            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(Resource.Drawable.LoginResource);
            progress.SetCancelable(false);
            progress.Show();
            CurrentContestList = await sqlDatabaseClass.BMSD_GetCurrentContestClientPlay(MainActivity.FK_Uid); 
            progress.Hide();
            // DrawDate of the first contest is stored app-wide and used in the action bar title
            // with "/" replaced by "-", so "a/b" becomes "a-b".
            if(CurrentContestList.Count > 0)
            {
                MainActivity.DrawDate = CurrentContestList[0].DrawDate;

            }
            ((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar.Title = "CONTEST - " + MainActivity.DrawDate.Replace("/", "-");
            // Every row goes in at index 0, so the last contest in the list ends up at the top of
            // the table.
            for (int i = 0; i < CurrentContestList.Count; i++)
            {
                tblContestDetailsRow = new TableRow(Context);
                // Two buttons of weight 1 against WeightSum 2 give each button half of the row.
                tblContestDetailsRow.WeightSum = 2;
                TableRow.LayoutParams LparamBtn = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                LparamBtn.Weight = 1;
                LparamBtn.LeftMargin = 3;
                LparamBtn.TopMargin = 3;
                // Row-level handler; taps on the buttons do not reach it because the buttons
                // handle their own clicks.
                tblContestDetailsRow.Click += tblContestDetailsRow_Click;
                Button txtDrawName = new Button(Context);
                txtDrawName.Text = CurrentContestList[i].DrawName;
                txtDrawName.SetWidth(700);
                txtDrawName.SetHeight(50);
                txtDrawName.TextSize = 15;
                txtDrawName.SetTypeface(null, TypefaceStyle.Bold);
                txtDrawName.Gravity = GravityFlags.Center;
                txtDrawName.SetTextColor(Color.Black);
                txtDrawName.LayoutParameters = LparamBtn;
                txtDrawName.SetBackgroundResource(Resource.Drawable.ButtonThemeBlack);
                // Disabling the captured button until the checks finish blocks double taps; every
                // early return re-enables it.
                txtDrawName.Click += async (sender, e) =>
                {
                    txtDrawName.Enabled = false;
                    progress = new ProgressDialog(Context);
                    progress.Indeterminate = true;
                    progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progress.SetMessage("Please wait...");
                    progress.SetIcon(Resource.Drawable.LoginResource);
                    progress.SetCancelable(false);
                    progress.Show();
                    string RT = string.Empty;
                    RemainingTimeBasisMultipleHarufMultiple RTBMHm = new RemainingTimeBasisMultipleHarufMultiple();

                    // Match by button text against DrawName; only the first matching entry is
                    // checked because of the break below.
                    for (int i = 0; i < CurrentContestList.Count; i++)
                    {
                        if (txtDrawName.Text == CurrentContestList[i].DrawName)
                        {

                            // Any DeclaredResult other than "--" means the result is already
                            // declared, so the contest can no longer be opened from here.
                            if(CurrentContestList[i].DeclaredResult !=  "--")
                            {
                                Toasty.Error(Context, "RESULT IS OUT FOR THIS CONTEST.", ToastLength.Short).Show();
                                txtDrawName.Enabled = true;
                                progress.Hide();
                                return;
                            }
                            // Only dealers go through the assignment check; for other users only
                            // RemainingTime is filled in and the other fields keep the newly
                            // constructed object's values.
                            if (MainActivity.IsDealerUser == true)
                            {
                                RTBMHm = await sqlDatabaseClass.GetRemainingTimeAndBasisMultipleHarufMultiple(CurrentContestList[i].DrawName, CurrentContestList[i].PK_DrawId, MainActivity.FK_Uid, MainActivity.isAdmin, MainActivity.IsJobUser, MainActivity.IsDealerUser);
                                if (RTBMHm.IsAssigendForContest == false)
                                {
                                    Toasty.Error(Context, "YOU ARE NOT ASSIGNED TO THIS CONTEST. PLEASE CONTACT ADMIN.", ToastLength.Long).Show();
                                    txtDrawName.Enabled = true;
                                    progress.Hide();
                                    return;
                                }
                            }
                            else
                            {
                               RTBMHm.RemainingTime =  await sqlDatabaseClass.GetRemainingTime(CurrentContestList[i].DrawName, CurrentContestList[i].PK_DrawId);
                            }



                            // For example, "00:00:00" or a negative span is treated as time up,
                            // but only when IsBlockingActiveClient is true; otherwise expiry does
                            // not stop navigation.
                            TimeSpan Time = TimeSpan.Parse(RTBMHm.RemainingTime);
                            if (RTBMHm.IsBlockingActiveClient == true && Time <= new TimeSpan(0, 0, 0))
                            {
                                Toasty.Error(Context, "TIME UP FOR THIS CONTEST.", ToastLength.Short).Show();
                                progress.Hide();
                                txtDrawName.Enabled = true;
                                return;
                            }
                            break;
                        }
                    }
                    // Also reached when no entry matched, in which case the fresh RTBMHm is passed
                    // on unchanged.
                    progress.Hide();
                    txtDrawName.Enabled = true;
                    onDrawNameClick(sender, e,  MainActivity.IsDealerUser, MainActivity.isAdmin, MainActivity.IsJobUser, RTBMHm);
                };
                Button txtDeclaredResult = new Button(Context);
                // The result button shows the declared result, or "--" when none is declared.
                txtDeclaredResult.Text = CurrentContestList[i].DeclaredResult;
                txtDeclaredResult.SetWidth(200);
                txtDeclaredResult.SetHeight(50);
                txtDeclaredResult.TextSize = 15;
                txtDeclaredResult.SetTypeface(null, TypefaceStyle.Bold);
                txtDeclaredResult.Gravity = GravityFlags.Center;
                txtDeclaredResult.SetBackgroundResource(Resource.Drawable.BtnGreenNormal);
                txtDeclaredResult.LayoutParameters = LparamBtn;
                // Near-black text while pending, red once a result exists.
                if (CurrentContestList[i].DeclaredResult == "--")
                {
                    txtDeclaredResult.SetTextColor(Color.Rgb(1, 1, 1));
                }
                else
                {
                    txtDeclaredResult.SetTextColor(Color.Red);
                }


                // Spacer appended after the two buttons, so the draw-name button stays at child
                // index 0 where the handlers look for it.
                View vi = new View(Context);
                vi.SetMinimumHeight(2);

                vi.SetBackgroundColor(Color.AntiqueWhite);
                RelativeLayout.LayoutParams RlpBtn = new RelativeLayout.LayoutParams(100, 100);

                vi.LayoutParameters = RlpBtn;

                tblContestDetailsRow.AddView(txtDrawName);
                tblContestDetailsRow.AddView(txtDeclaredResult);
                tblContestDetailsRow.AddView(vi);

                tblContestDetailsRow.SetBackgroundColor(Color.Rgb(0, 172, 240));


                tblContestDetails.AddView(tblContestDetailsRow, 0);
            }
            // Set after the loop finishes, which marks the table as complete for this instance.
            isAlreadyPoppulated = true;
        }

        /// <summary>
        /// Reaches the row through the tapped button's parent and reads child 0 as the draw name.
        /// For every list entry with that name it shows a toast with the name and id and replaces
        /// clientListContainer with ClientListForPlay, with FK_DrawId and DrawName in its
        /// arguments; the transaction is not added to the back stack.
        /// </summary>
        void onDrawNameClick(object sender, EventArgs e, bool IsDealerUser, bool isAdmin, bool IsJobUser, RemainingTimeBasisMultipleHarufMultiple RTBMHm)
        {

            Button t = (Button)sender;
            TableRow ParentTable = (TableRow)t.Parent;
            Button DrawName = (Button)ParentTable.GetChildAt(0);

            for (int i = 0; i < CurrentContestList.Count; i++)
            {
                if (DrawName.Text == CurrentContestList[i].DrawName)
                {
                    Toasty.Success(Context, CurrentContestList[i].DrawName + "  ID: " + CurrentContestList[i].PK_DrawId, ToastLength.Short).Show();
                    Bundle CurruntLoactionBndel = new Bundle();

                    CurruntLoactionBndel.PutInt("FK_DrawId", CurrentContestList[i].PK_DrawId);
                    CurruntLoactionBndel.PutString("DrawName", CurrentContestList[i].DrawName);



                    Android.Support.V4.App.Fragment ClientListForPlay = new ClientListForPlay();
                    ClientListForPlay.Arguments = CurruntLoactionBndel;
                    Android.Support.V4.App.FragmentTransaction ListFragmentTransaction = FragmentManager.BeginTransaction();
                    ListFragmentTransaction.Replace(Resource.Id.clientListContainer, ClientListForPlay);
                    ListFragmentTransaction.Commit();
                }
            }
        }


      /// <summary>
      /// Handles taps on the row outside its buttons by opening dealerList for the contest named in
      /// the first child.
      /// </summary>
      private void tblContestDetailsRow_Click(object sender, EventArgs e)
        {
            TableRow t = (TableRow)sender;
            // Button derives from TextView, so the draw-name button can be read through this cast.
            TextView TextDrawName = (TextView)t.GetChildAt(0);

            for (int i = 0; i < CurrentContestList.Count; i++)
            {
                if (TextDrawName.Text == CurrentContestList[i].DrawName)
                {
                    Bundle CurruntLoactionBndel = new Bundle();


                    CurruntLoactionBndel.PutInt("FK_DrawId", CurrentContestList[i].PK_DrawId);
                    CurruntLoactionBndel.PutString("DrawName", CurrentContestList[i].DrawName);

                    Android.Support.V4.App.Fragment dealerList = new dealerList();
                    dealerList.Arguments = CurruntLoactionBndel;
                    Android.Support.V4.App.FragmentTransaction ListFragmentTransaction = FragmentManager.BeginTransaction();
                    ListFragmentTransaction.Replace(Resource.Id.clientListContainer, dealerList);

                    ListFragmentTransaction.Commit();
                }
            }
        }

    }
}
