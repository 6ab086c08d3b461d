/*
 * Shows the played sheets of one dealer for one bet and draw, and lets the user open a sheet for
 * editing. OnCreateView reads the bet, draw and dealer ids and names from Arguments and inflates
 * the table, then OnResume loads the sheet list once and builds one row per sheet, or leaves the
 * screen when there are none. Tapping a sheet's date button fetches remaining time and rate data,
 * stops non-admin users whose time has run out, and hands over to onDealerClick. onDealerClick
 * packs the sheet, dealer and contest details into a Bundle for the edit screen. Rows are matched
 * to sheets by comparing the button text with SheetDateTime.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using AccountingContestManagementSystem.DataBaseLayer;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;
using ES.DMoral.ToastyLib;
using static AccountingContestManagementSystem.DataBaseLayer.sqlDatabaseClass;
using Android.Support.V4.App;
using AlertDialog = Android.App.AlertDialog;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;
using Android.Graphics;

namespace AccountingContestManagementSystem
{
    internal class DealerSheetNoListForEditEntries : Android.Support.V4.App.Fragment
    {
        Android.Views.View v;
        TableLayout tblDealerSheetNoList;
        TableRow tblDealerSheetNoListRow;
        /// <summary>
        /// Filled in OnResume; both click handlers search it by SheetDateTime, so they depend on it
        /// having been loaded.
        /// </summary>
        List<DealerSheetNo> DealerSheetNoList;

        string DrawName = String.Empty;
        string DealerName = String.Empty;

        /// <summary>
        /// The three ids are read from Arguments in OnCreateView; Bundle.GetInt gives 0 for a
        /// missing key.
        /// </summary>
        int FK_DrawId;
        int FK_DealerId;
        int FK_BetId;

        /// <summary>
        /// Shared by OnResume and the click handlers; each one creates a new dialog and overwrites
        /// this reference.
        /// </summary>
        ProgressDialog progress;

       
        /// <summary>
        /// Set once the rows are built, so a later resume of the same instance does not add a
        /// second set of rows to the table.
        /// </summary>
        bool isAlreadyPoppulated;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// As an async void override, this returns to the framework at the first await, and the
        /// rest runs afterwards on the UI thread.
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
            // Not cancelable, so the user cannot interact with the screen while the list loads.
            progress.SetCancelable(false);
            progress.Show();

            DealerSheetNoList = await DataBaseLayer.sqlDatabaseClass.BMS_GetPlayedDealerGameSheetListByBetId(FK_BetId, FK_DrawId, FK_DealerId);
            progress.Hide();
            // With no sheets there is nothing to edit, so the screen is replaced: dealer users go
            // to the contest list, and other users go to the dealer list with the draw id and name
            // so that it can show the same draw.
            if (DealerSheetNoList.Count == 0)
            {
                Bundle bundle = new Bundle();
                Android.Support.V4.App.Fragment fragment;
                if (!MainActivity.IsDealerUser)
                {
                    bundle.PutInt("FK_DrawId", FK_DrawId);
                    bundle.PutString("DrawName", DrawName);
                    fragment = new DealerListForEditEntries();
                    fragment.Arguments = bundle;
                    FragmentTransaction transaction = FragmentManager.BeginTransaction();

                    transaction.Replace(Resource.Id.container, fragment);
                    transaction.Commit();
                }
                else
                {
                    fragment = new ContestListForEditEntries();
                    FragmentTransaction transaction = FragmentManager.BeginTransaction();

                    transaction.Replace(Resource.Id.container, fragment);
                    transaction.Commit();
                }


            }
            // For an empty list this loop does nothing, so no rows are added after the navigation
            // above.
            for (int i = 0; i < DealerSheetNoList.Count; i++)
            {
                tblDealerSheetNoListRow = new TableRow(Context);
                tblDealerSheetNoListRow.SetBackgroundColor(color: Color.Rgb(215, 235, 216));
                // The number button takes weight 1 of this row's weight sum of 2.
                tblDealerSheetNoListRow.WeightSum = 2;
                TableRow.LayoutParams dealerNoParams = new TableRow.LayoutParams(TableRow.LayoutParams.MatchParent, TableRow.LayoutParams.MatchParent);
                dealerNoParams.Weight= 1;
                dealerNoParams.LeftMargin = 3;
                dealerNoParams.TopMargin = 3;
                // Tapping the row, as opposed to a button, only shows a toast and does not
                // navigate.
                tblDealerSheetNoListRow.Click += tblDealerSheetNoListRow_Click;

                Button btnDealerSheetNoById = new Android.Widget.Button(Context);
                // The label is the 1-based position in the list, not SheetNumber; the third sheet
                // shows "3".
                btnDealerSheetNoById.Text = (i + 1).ToString();
                btnDealerSheetNoById.SetWidth(70);
                btnDealerSheetNoById.SetHeight(100);
                btnDealerSheetNoById.TextSize = 15;
                btnDealerSheetNoById.Gravity = GravityFlags.Center;

                btnDealerSheetNoById.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                // This assignment replaces the Center gravity set above, so the label keeps only
                // horizontal centering.
                btnDealerSheetNoById.Gravity = Android.Views.GravityFlags.CenterHorizontal;
                
                btnDealerSheetNoById.LayoutParameters = dealerNoParams;
                btnDealerSheetNoById.SetBackgroundResource(Resource.Drawable.dealer_no_btn);



                Button txtSheetDateTime = new Android.Widget.Button(Context);
                // This text is the key both handlers use to find the sheet again; if two sheets
                // share a SheetDateTime, the first one in the list is used.
                txtSheetDateTime.Text = DealerSheetNoList[i].SheetDateTime;
                txtSheetDateTime.SetWidth(800);
                txtSheetDateTime.SetHeight(100);
                txtSheetDateTime.TextSize = 15;
                txtSheetDateTime.SetBackgroundResource(Resource.Drawable.dealer_btn);

                txtSheetDateTime.Click += async (sender, e) =>
                {
                    progress = new ProgressDialog(this.Context);
                    progress.Indeterminate = true;
                    progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progress.SetMessage("Loading is Progress...");
                    progress.SetCancelable(false);
                    progress.Show();
                    DataBaseLayer.ModelViews.RemainingTimeBasisMultipleHarufMultiple rtBMHm = new DataBaseLayer.ModelViews.RemainingTimeBasisMultipleHarufMultiple();
                    // The loop only checks that the tapped text matches a loaded sheet. The query
                    // arguments do not depend on the sheet, and without a match rtBMHm stays a new
                    // default object.
                    for (int j = 0; j < DealerSheetNoList.Count; j++)
                    {
                        if (txtSheetDateTime.Text == DealerSheetNoList[j].SheetDateTime)
                        {
                            var TimeAndBasis = await DataBaseLayer.sqlDatabaseClass.GetRemainingTimeAndBasisMultipleHarufMultiple(DrawName, FK_DrawId, FK_DealerId, MainActivity.isAdmin, MainActivity.IsJobUser, MainActivity.IsDealerUser);
                            rtBMHm = TimeAndBasis;
                            break;
                        }
                    }
                    progress.Hide();
                    // Admins skip the deadline check. RemainingTime is parsed as a TimeSpan, so
                    // "00:05:00" means five minutes are left and the edit continues, while
                    // "00:00:00" or a negative value stops it here with an error toast.
                    if (rtBMHm.IsBlockingActive && !MainActivity.isAdmin)
                    {
                        TimeSpan remainingTimeSpan = TimeSpan.Parse(rtBMHm.RemainingTime);
                        TimeSpan timeSpanZero = new TimeSpan(0, 0, 0);
                        if (remainingTimeSpan <= timeSpanZero)
                        {
                            Toasty.Error(Context, "TIME UP FOR THIS CONTEST: " + DrawName, 4).Show();
                            progress.Hide();

                            return;
                        }
                    }
                    // sender is the date button, which onDealerClick uses to find its row.
                    this.onDealerClick(sender, e, rtBMHm);
                };


                tblDealerSheetNoListRow.AddView(btnDealerSheetNoById);
                tblDealerSheetNoListRow.AddView(txtSheetDateTime);
                tblDealerSheetNoList.AddView(tblDealerSheetNoListRow);
            }
            isAlreadyPoppulated = true;

        }
        /// <summary>
        /// Runs before OnResume, so the ids and the table reference are in place before the list is
        /// loaded.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Bundle bundle = Arguments;
            FK_DrawId = bundle.GetInt("FK_DrawId");
            FK_DealerId = bundle.GetInt("FK_DealerId");
            FK_BetId = bundle.GetInt("FK_BetId");

            DrawName = bundle.GetString("DrawName");
            DealerName = bundle.GetString("DealerName");

            // The window title joins the upper-cased draw and dealer names with " | ".
            Activity.Window.SetTitle(DrawName.ToUpper() + " | " + DealerName.ToUpper());
            v = inflater.Inflate(Resource.Layout.dealerlist, container, false);
            tblDealerSheetNoList = v.FindViewById<TableLayout>(Resource.Id.tblDealerList);
            TextView txtBetInfoDealerNo = v.FindViewById<TextView>(Resource.Id.txtBetInfoDealerNo);
            Button btnBackToList = v.FindViewById<Button>(Resource.Id.btnBackToList);
            // The back button routes the same way as an empty sheet list: to the contest list for
            // dealer users, otherwise to the dealer list for this draw.
            btnBackToList.Click += (sender, e) =>
            {
                Bundle backBundle = new Bundle();
                Android.Support.V4.App.Fragment fragment;

                if (MainActivity.IsDealerUser)
                {
                    fragment = new ContestListForEditEntries();
                    FragmentTransaction transaction = FragmentManager.BeginTransaction();

                    transaction.Replace(Resource.Id.container, fragment);
                    transaction.Commit();
                }
                else
                {
                    backBundle.PutInt("FK_DrawId", FK_DrawId);
                    backBundle.PutString("DrawName", DrawName);
                    fragment = new DealerListForEditEntries();
                    fragment.Arguments = backBundle;
                    FragmentTransaction transaction = FragmentManager.BeginTransaction();

                    transaction.Replace(Resource.Id.container, fragment);
                    transaction.Commit();
                }

            };
            View toolbar = inflater.Inflate(Resource.Layout.toolbar, container, false);
            ((AppCompatActivity)this.Activity).SupportActionBar.Title = DrawName;
            return v;

        }

        /// <summary>
        /// Goes from the tapped button to its parent row, reads the date text from the row's second
        /// child, and opens the edit screen for the first sheet whose SheetDateTime matches.
        /// </summary>
        async void onDealerClick(object sender, EventArgs e, DataBaseLayer.ModelViews.RemainingTimeBasisMultipleHarufMultiple rtBMHm)
        {
            Android.Widget.Button txtEditContestDealerSheet = (Android.Widget.Button)sender;
            TableRow tabaleRow = (TableRow)(txtEditContestDealerSheet).Parent;
            Android.Widget.Button txtSheetDateTime = (Android.Widget.Button)(tabaleRow).GetChildAt(1);
            for (int i = 0; i < DealerSheetNoList.Count; i++)
            {
                if (txtSheetDateTime.Text == DealerSheetNoList[i].SheetDateTime)
                {
                    // Confirms the selected dealer before the details load.
                    Toasty.Success(Context, DealerName + "  ID: " + FK_DealerId, 4).Show();
               
                    Bundle bundle = new Bundle();
                    bundle.PutInt("FK_BetId", FK_BetId);
                    bundle.PutInt("FK_DrawId", FK_DrawId);
                    bundle.PutString("DrawName", DrawName);
                    bundle.PutInt("FK_DealerId", FK_DealerId);
                    bundle.PutString("DealerName", DealerName);

                    bundle.PutString("RemainingTime", rtBMHm.RemainingTime);
                    // The int casts here and below drop any fractional part, so a commission of
                    // 7.9 is passed on as 7.
                    bundle.PutInt("commission",(int)rtBMHm.commission);

                    bundle.PutFloat("MultipleHaruf", (float)rtBMHm.MultipleHaruf);
                    bundle.PutInt("Basis", (int)rtBMHm.Basis);
                    bundle.PutInt("Multiple", (int)rtBMHm.Multiple);
                    bundle.PutBoolean("IsCreditUnlimited", rtBMHm.IsCreditUnlimited);
                    bundle.PutInt("BalanceCreditPoints", rtBMHm.BalanceCreditPoints);
                    bundle.PutBoolean("IsBlockingActiveClient", rtBMHm.IsBlockingActiveClient);

                    bundle.PutInt("SheetNumber", (int)DealerSheetNoList[i].SheetNumber);
                    bundle.PutInt("PK_SheetDetailsId", DealerSheetNoList[i].PK_SheetDetailsId);
                    bundle.PutString("SheetDateTime", DealerSheetNoList[i].SheetDateTime);

                    progress = new ProgressDialog(this.Context);
                    progress.Indeterminate = true;
                    progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progress.SetMessage("Please wait...");
                    progress.SetCancelable(false);
                    progress.Show();

                    // Loads the existing bet details of this sheet number as a dictionary of
                    // string keys and double values.
                    var dictContestDetails = await BMS_GetBetDetailsForEditEntries(FK_BetId, DealerSheetNoList[i].SheetNumber);

                    Dictionary<string, double> dict = dictContestDetails;
                    // A Bundle cannot carry the .NET Dictionary, so each entry is copied into a
                    // serializable Java TreeMap, with values turned into strings. The TreeMap
                    // orders the entries by key.
                    Java.Util.TreeMap treeMap = new Java.Util.TreeMap();


                    foreach (var item in dict)
                    {
                        treeMap.Put(item.Key, item.Value.ToString());
                    }
                    bundle.PutSerializable("dictContestDetails", treeMap);

                    // The dialog is hidden before the screen is replaced so that it does not stay
                    // on top of the edit screen.
                    progress.Hide();

                    Android.Support.V4.App.Fragment fragment = new EditEntriesOpenGamePlay();
                    fragment.Arguments = bundle;
                    FragmentTransaction transaction = FragmentManager.BeginTransaction();

                    transaction.Replace(Resource.Id.container, fragment);
                    transaction.Commit();
                    // Stops after the first match so that only one edit screen is opened.
                    break;
                }
            }
        }
        /// <summary>
        /// Looks up the row's date text in the same way as onDealerClick, but only shows the dealer
        /// name and id for each matching sheet.
        /// </summary>
        private void tblDealerSheetNoListRow_Click(object sender, EventArgs e)
        {
            TableRow tabaleRow = (TableRow)sender;
            TextView txtSheetDateTime = (TextView)(tabaleRow).GetChildAt(1);
            for (int i = 0; i < DealerSheetNoList.Count; i++)
            {
                if (txtSheetDateTime.Text == DealerSheetNoList[i].SheetDateTime)
                {
                    Toasty.Success(Context, DealerName + "  ID: " + FK_DealerId, 4).Show();

                }
            }
        }
    }
}
