/*
 * Lists the signed-in user's current contests as rows of buttons and, when a contest name is
 * tapped, checks whether play is still open before opening a screen for that contest. OnResume
 * fetches the contests once, builds the table and keeps them in CurrentContestList. Both click
 * handlers later search that list by draw name to recover the draw id. A tap on a name button
 * checks the declared result, the assignment and the remaining time, then hands off to
 * onDrawNameClick, which swaps ClientListForPlay into clientListContainer. A tap on the row
 * outside the buttons swaps in dealerList instead, and both paths pass FK_DrawId and DrawName as
 * fragment arguments.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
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
using static Android.Views.ViewGroup;
using static AccountingContestManagementSystem.DataBaseLayer.sqlDatabaseClass;

namespace AccountingContestManagementSystem
{
    /// <summary>
    /// Support-library fragment whose only state is the built table, the fetched contest list and a
    /// flag that keeps the table from being built twice.
    /// </summary>
    internal class ClientContestListForPlay : Android.Support.V4.App.Fragment
    {
        View v;
        TableLayout tblContestDetails;
        TableRow tblContestDetailsRow;
        /// <summary>
        /// Filled by OnResume and read by every click handler; it is null until the first fetch
        /// completes, but handlers are attached only after that point.
        /// </summary>
        List<CurrentContest> CurrentContestList;
        ProgressDialog progress;
        /// <summary>
        /// Set once the rows exist, so later OnResume calls on this same instance neither refetch
        /// nor append a second copy of every row.
        /// </summary>
        bool isAlreadyPoppulated;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to
            // container itself.
            v = inflater.Inflate(Resource.Layout.fragment_ClientListDrawNameForPlay, container, false);
            tblContestDetails = v.FindViewById<TableLayout>(Resource.Id.tblContestDetails);
            
            return v;
        }

        /// <summary>
        /// Lifecycle overrides cannot return a Task, so this is async void and the framework does
        /// not wait for the fetch; after the await the method continues on the UI thread, where the
        /// views are changed.
        /// </summary>
        public async override void OnResume()
        {
            base.OnResume();

            // Guard against rebuilding the table on every resume of the same instance.
            if(isAlreadyPoppulated == true) { return; }


            // A non-cancelable spinner keeps the user from interacting while the contest list is
            // loading.
            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(Resource.Drawable.LoginResource);
            progress.SetCancelable(false);
            progress.Show();
            CurrentContestList = await sqlDatabaseClass.BMSD_GetCurrentContestClientPlay(MainActivity.FK_Uid); 
            progress.Hide();
            // The first contest's DrawDate becomes the app-wide draw date; with an empty list
            // MainActivity.DrawDate keeps its earlier value and the title is built from that.
            if(CurrentContestList.Count > 0)
            {
                MainActivity.DrawDate = CurrentContestList[0].DrawDate;
            }
            ((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar.Title = "CONTEST - " + MainActivity.DrawDate.Replace("/","-");
            // One row per contest, each inserted at index 0, so the table shows the list reversed:
            // contests A, B, C appear top to bottom as C, B, A.
            for (int i = 0; i < CurrentContestList.Count; i++)
            {
                tblContestDetailsRow = new TableRow(Context);
                // WeightSum 2 with weight 1 on each of the two buttons splits the row width evenly
                // between name and result.
                tblContestDetailsRow.WeightSum = 2;
                // A fresh LparamBtn is made for every row and shared by that row's two buttons.
                TableRow.LayoutParams LparamBtn = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                LparamBtn.Weight = 1;
                LparamBtn.LeftMargin = 3;
                LparamBtn.TopMargin = 3;
              
                // Taps on the buttons go to the buttons' own handlers, so this row handler only
                // receives taps that land outside them.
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
                // The lambda captures this row's button; disabling it first stops repeated taps
                // from starting overlapping checks while the awaits run.
                txtDrawName.Click +=async (sender, e) =>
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

                    // Finds the contest by comparing the button text with DrawName; the break
                    // after a passing check means only the first matching entry is used.
                    for (int i = 0; i < CurrentContestList.Count; i++)
                    {
                        if (txtDrawName.Text == CurrentContestList[i].DrawName)
                        {
                            // "--" marks a contest with no declared result; any other value means
                            // the result is out and the tap ends here with the button re-enabled.
                            if(CurrentContestList[i].DeclaredResult !=  "--")
                            {
                                Toasty.Error(Context, "RESULT IS OUT FOR THIS CONTEST.", ToastLength.Short).Show();
                                txtDrawName.Enabled = true;
                                progress.Hide();
                                return;
                            }
                            // Dealers get the combined lookup, which includes the assignment
                            // check; other users fetch only RemainingTime, so every other field
                            // keeps the value a newly constructed object holds.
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
                                RTBMHm.RemainingTime = await sqlDatabaseClass.GetRemainingTime(CurrentContestList[i].DrawName, CurrentContestList[i].PK_DrawId);
                            }
                            // A value such as "00:05:00" parses to five minutes; zero or a
                            // negative span counts as expired, but it only blocks when
                            // IsBlockingActiveClient is true.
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
                    // Reached after a passing check or when no entry matched the text; in both
                    // cases navigation goes ahead with the current RTBMHm.
                    progress.Hide();
                    txtDrawName.Enabled = true;
                    onDrawNameClick(sender, e,  MainActivity.IsDealerUser, MainActivity.isAdmin, MainActivity.IsJobUser, RTBMHm);
                };
                Button txtDeclaredResult = new Button(Context);
                // Shows either the declared result or "--" while the result is still pending.
                txtDeclaredResult.Text = CurrentContestList[i].DeclaredResult;
                txtDeclaredResult.SetWidth(200);
                txtDeclaredResult.SetHeight(50);
                txtDeclaredResult.TextSize = 15;
                txtDeclaredResult.SetTypeface(null, TypefaceStyle.Bold);
                txtDeclaredResult.Gravity = GravityFlags.Center;
                txtDeclaredResult.SetBackgroundResource(Resource.Drawable.BtnGreenNormal);
                txtDeclaredResult.LayoutParameters = LparamBtn;
                // Near-black text for a pending result, red once a result has been declared.
                if (CurrentContestList[i].DeclaredResult == "--")
                {
                    txtDeclaredResult.SetTextColor(Color.Rgb(1, 1, 1));
                }
                else
                {
                    txtDeclaredResult.SetTextColor(Color.Red);
                }


                // Thin spacer added as the third child; both handlers depend on the name button
                // staying at child index 0.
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
            // Set only after every row is added, so a resume while the fetch is still awaited
            // still passes the guard.
            isAlreadyPoppulated = true;
        }

        /// <summary>
        /// Walks from the tapped button up to its row and reads child 0, which is that same name
        /// button. For each matching list entry it shows a toast with the name and id, then
        /// replaces the container's content with ClientListForPlay, passing FK_DrawId and DrawName;
        /// no back-stack entry is added.
        /// </summary>
        void onDrawNameClick(object sender, EventArgs e, bool IsDealerUser, bool isAdmin, bool IsJobUser, RemainingTimeBasisMultipleHarufMultiple RTBMHm )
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
      /// Row-level tap: finds the contest named by the row's first child and replaces the container
      /// with dealerList, using the same two argument keys.
      /// </summary>
      private void tblContestDetailsRow_Click(object sender, EventArgs e)
        {
            TableRow t = (TableRow)sender;
            // Casting to TextView works because Button derives from TextView.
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
