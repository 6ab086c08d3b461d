/*
 * Shows the dealers for one draw as a numbered table and hands a chosen dealer on to the
 * sheet-list fragment. OnCreateView reads FK_DrawId and DrawName from the fragment arguments and
 * wires the search box and buttons. OnResume awaits the dealer list once and builds the rows,
 * guarded by a flag. OnTextChanged rebuilds the table from that same cached list, filtered by
 * name. Tapping a dealer name fetches remaining-time and rate data for that dealer and may stop a
 * non-admin whose time has run out; otherwise it passes the data to onDealerClick, which packs a
 * bundle and replaces the frame layout with the next fragment.
 */
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Text;
using Android.Widget;
using System;
using AccountingContestManagementSystem.DataBaseLayer;
using ES.DMoral.ToastyLib;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;

namespace AccountingContestManagementSystem
{
    class DealerListForEditEntries : Android.Support.V4.App.Fragment, ITextWatcher
    {
        Android.Views.View v;
        TableLayout tblDealerDetails;
        TableRow tblDealerDetailsRow;
        /// <summary>
        /// Null until the fetch in OnResume returns. OnTextChanged checks for that null, and every
        /// click handler looks dealers up in this list by name.
        /// </summary>
        System.Collections.Generic.List<sqlDatabaseClass.DealerList> DealerListDrawWise;
        /// <summary>
        /// Both are read from the arguments in OnCreateView, which runs before OnResume, so they
        /// are set before the fetch and the click handlers use them.
        /// </summary>
        int FK_DrawId; string DrawName = string.Empty;
        /// <summary>
        /// Shared by OnResume and the name-button handlers in OnResume; each of them creates a new
        /// dialog and stores it here, replacing the one held before.
        /// </summary>
        ProgressDialog progress;
        /// <summary>
        /// Set only after the first full build, so later resumes skip both the fetch and the row
        /// building instead of appending a second set of rows.
        /// </summary>
        bool isAlreadyPoppulated;
        EditText txtSearchDealer;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);


        }

        public void AfterTextChanged(IEditable s)
        {
        }

        /// <summary>
        /// async void lets the lifecycle call return at the await; the rows are built in the
        /// continuation once the list has arrived.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();
            if (isAlreadyPoppulated)
            {
                return;
            }
            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
            progress.SetMessage("Loading is Progress...");
            progress.SetCancelable(false); // disable dismiss by tapping outside of the dialog
            progress.Show();
            // The result depends on the draw and, through MainActivity, on the admin flag and the
            // user id, so different users can see different dealers for the same draw.
            DealerListDrawWise = await sqlDatabaseClass.BMS_GetPlayedDealerForAdminOrUserRightWise(FK_DrawId, DrawName, MainActivity.isAdmin, MainActivity.FK_Uid);
            progress.Hide();

            for (int i = 0; i < DealerListDrawWise.Count; i++)
            {
                tblDealerDetailsRow = new TableRow(Context);
                // Only the number button is given lp, so it takes weight 1 of the row's sum of 2;
                // the name button keeps its own width and height settings.
                tblDealerDetailsRow.WeightSum = 2;
                Android.Widget.TableRow.LayoutParams lp = new Android.Widget.TableRow.LayoutParams(Android.Widget.TableRow.LayoutParams.MatchParent, Android.Widget.TableRow.LayoutParams.MatchParent);
                lp.Weight = 1;
                lp.LeftMargin = 3;
                lp.TopMargin = 3;


                // A row tap only shows a toast with the dealer's name and id; navigation happens
                // through the name button's own handler.
                tblDealerDetailsRow.Click += tblDealerDetailsRow_Click;

                Android.Widget.Button txtAccountingContestID = new Android.Widget.Button(Context);
                // Numbers are 1-based positions in the fetched list, so the third dealer shows 3.
                txtAccountingContestID.Text = (i + 1).ToString();
                txtAccountingContestID.SetWidth(70);
                txtAccountingContestID.SetHeight(100);
                txtAccountingContestID.TextSize = 15;
                txtAccountingContestID.Gravity = Android.Views.GravityFlags.Center;
                txtAccountingContestID.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                // This assignment replaces the Center set a few lines above, so the number ends up
                // centred horizontally only.
                txtAccountingContestID.Gravity = Android.Views.GravityFlags.CenterHorizontal;
                txtAccountingContestID.LayoutParameters = lp;

                txtAccountingContestID.SetBackgroundResource(Resource.Drawable.custom_button_edittextDate);
                // Dealers with IsPlayedOnce get a maroon number and the alert-panel background on
                // the name; the rest get a dark green number and the plain shadow background.
                if (DealerListDrawWise[i].IsPlayedOnce)
                {
                    txtAccountingContestID.SetTextColor(Android.Graphics.Color.Maroon);
                }
                else
                {
                    txtAccountingContestID.SetTextColor(Android.Graphics.Color.DarkGreen);
                }

                Android.Widget.Button txtDealerName = new Android.Widget.Button(Context);
                txtDealerName.Text = DealerListDrawWise[i].DealerName;
                txtDealerName.SetWidth(800);
                txtDealerName.SetHeight(100);
                txtDealerName.TextSize = 15;
                if (DealerListDrawWise[i].IsPlayedOnce)
                {
                    txtDealerName.SetBackgroundResource(Resource.Drawable.custom_button_with_shadow_alertpanel);
                }
                else
                {
                    txtDealerName.SetBackgroundResource(Resource.Drawable.custom_button_with_shadow);
                }
                // The handler captures this button and finds its dealer by the button's text, not
                // by index; if two dealers share a name, the first one in the list is used.
                txtDealerName.Click += async (sender, e) =>
                {
                    progress = new Android.App.ProgressDialog(Context);
                    progress.Indeterminate = true;
                    progress.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
                    progress.SetMessage("Loading is Progress...");
                    progress.SetCancelable(false); // disable dismiss by tapping outside of the dialog
                    progress.Show();
                    // Starts as an empty object so that the checks below have something to read
                    // when no name matches.
                    RemainingTimeBasisMultipleHarufMultiple rtBMHm = new RemainingTimeBasisMultipleHarufMultiple();
                    for (int j = 0; j < DealerListDrawWise.Count; j++)
                    {
                        if (txtDealerName.Text == DealerListDrawWise[j].DealerName)
                        {
                            RemainingTimeBasisMultipleHarufMultiple data = await sqlDatabaseClass.GetRemainingTimeAndBasisMultipleHarufMultiple(DrawName, FK_DrawId, DealerListDrawWise[j].PK_DealerId, MainActivity.isAdmin, MainActivity.IsJobUser, MainActivity.IsDealerUser);
                            rtBMHm = data;
                            break;
                        }
                    }
                    progress.Hide();
                    // The remaining time is parsed only when blocking is active. A non-admin with
                    // zero or negative time, such as a parsed "00:00:00", gets an error toast and
                    // goes no further, while an admin always continues.
                    if (rtBMHm.IsBlockingActive)
                    {
                        // RemainingTime must be a string that TimeSpan.Parse accepts; the
                        // comparison below treats anything at or under zero as expired.
                        TimeSpan RemainingTimeDatewise = TimeSpan.Parse(rtBMHm.RemainingTime);
                        if (!MainActivity.isAdmin && RemainingTimeDatewise <= new TimeSpan(0,0,0))
                        {
                            Toasty.Error(Context, "TIME UP FOR THIS CONTEST: " + DrawName, 4).Show();
                            progress.Hide();
                            return;
                        }
                    }
                    
                    // Reached for admins, for dealers without active blocking, and for any
                    // positive remaining time.
                    onDealerClick(sender, e,rtBMHm);
                    return;
                };

                tblDealerDetailsRow.AddView(txtAccountingContestID);
                tblDealerDetailsRow.AddView(txtDealerName);
                tblDealerDetailsRow.SetBackgroundColor(Android.Graphics.Color.Rgb(215, 235, 216));
                // Rows are added directly to the table, so they appear in the order of the fetched
                // list.
                tblDealerDetails.AddView(tblDealerDetailsRow);

            }
            isAlreadyPoppulated = true;
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {
        }

        /// <summary>
        /// Runs on every edit of the search box and rebuilds the whole table from the cached list.
        /// Position numbers restart at 1 over the matches only, so each row shows its place among
        /// the results, not in the full list.
        /// </summary>
        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            // Until the fetch in OnResume has finished there is nothing to filter, so typing is
            // ignored.
            if (DealerListDrawWise == null)
            {
                return;
            }
            tblDealerDetails.RemoveAllViews();
            int j = 0;
            for (int i = 0; i < DealerListDrawWise.Count; i++)
            {
                // The match is a case-insensitive substring test made by upper-casing both sides,
                // so "ali" matches "ALI KHAN"; an empty box keeps every dealer.
                if (string.IsNullOrEmpty(txtSearchDealer.Text) || DealerListDrawWise[i].DealerName.ToUpper().Contains(txtSearchDealer.Text.ToUpper()))
                {
                    tblDealerDetailsRow = new TableRow(Context);
                    tblDealerDetailsRow.WeightSum = 2;
                    Android.Widget.TableRow.LayoutParams lp = new Android.Widget.TableRow.LayoutParams(Android.Widget.TableRow.LayoutParams.MatchParent, Android.Widget.TableRow.LayoutParams.MatchParent);
                    lp.Weight = 1;
                    lp.LeftMargin = 3;
                    lp.TopMargin = 3;
                    tblDealerDetailsRow.Click += tblDealerDetailsRow_Click;

                    Android.Widget.Button txtAccountingContestID = new Android.Widget.Button(Context);
                    // j is pre-incremented, so the first match shows 1, the second 2, and so on.
                    txtAccountingContestID.Text = (++j).ToString();
                    txtAccountingContestID.SetWidth(70);
                    txtAccountingContestID.SetHeight(100);
                    txtAccountingContestID.TextSize = 15;
                    txtAccountingContestID.Gravity = Android.Views.GravityFlags.Center;
                    txtAccountingContestID.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    txtAccountingContestID.Gravity = Android.Views.GravityFlags.CenterHorizontal;
                    txtAccountingContestID.LayoutParameters = lp;

                    txtAccountingContestID.SetBackgroundResource(Resource.Drawable.custom_button_edittextDate);
                    if (DealerListDrawWise[i].IsPlayedOnce)
                    {
                        txtAccountingContestID.SetTextColor(Android.Graphics.Color.Maroon);
                    }
                    else
                    {
                        txtAccountingContestID.SetTextColor(Android.Graphics.Color.DarkGreen);
                    }

                    Android.Widget.Button txtDealerName = new Android.Widget.Button(Context);
                    txtDealerName.Text = DealerListDrawWise[i].DealerName;
                    txtDealerName.SetWidth(800);
                    txtDealerName.SetHeight(100);
                    txtDealerName.TextSize = 15;
                    if (DealerListDrawWise[i].IsPlayedOnce)
                    {
                        txtDealerName.SetBackgroundResource(Resource.Drawable.custom_button_with_shadow_alertpanel);
                    }
                    else
                    {
                        txtDealerName.SetBackgroundResource(Resource.Drawable.custom_button_with_shadow);
                    }
                    // Unlike the handler built in OnResume, this one shows no progress dialog of
                    // its own, and it parses RemainingTime before looking at IsBlockingActive.
                    txtDealerName.Click += async (sender, e) =>
                    {
                        RemainingTimeBasisMultipleHarufMultiple rtBMHm = new RemainingTimeBasisMultipleHarufMultiple();
                        for (int k = 0; k < DealerListDrawWise.Count; k++)
                        {
                            if (txtDealerName.Text == DealerListDrawWise[k].DealerName)
                            {
                                RemainingTimeBasisMultipleHarufMultiple data = await sqlDatabaseClass.GetRemainingTimeAndBasisMultipleHarufMultiple(DrawName, FK_DrawId, DealerListDrawWise[k].PK_DealerId, MainActivity.isAdmin, MainActivity.IsJobUser, MainActivity.IsDealerUser);
                                rtBMHm = data;
                                break;
                            }
                        }
                        TimeSpan RemainingTimeDatewise = TimeSpan.Parse(rtBMHm.RemainingTime);
                        // All three conditions must hold to stop the user: blocking is on, the
                        // user is not an admin, and the remaining time is zero or less.
                        if (rtBMHm.IsBlockingActive && !MainActivity.isAdmin && RemainingTimeDatewise <= new TimeSpan(0, 0, 0))
                        {
                            Toasty.Error(Context, "TIME UP FOR THIS CONTEST: " + DrawName, 4).Show();
                            progress.Hide();
                        }
                        else
                        {
                            onDealerClick(sender, e, rtBMHm);
                            return;
                        }
                    };

                    tblDealerDetailsRow.AddView(txtAccountingContestID);
                    tblDealerDetailsRow.AddView(txtDealerName);
                    tblDealerDetailsRow.SetBackgroundColor(Android.Graphics.Color.Rgb(215, 235, 216));
                    tblDealerDetails.AddView(tblDealerDetailsRow);
                }
            }
        }

        /// <summary>
        /// Expects Arguments to contain FK_DrawId and DrawName. The draw name becomes the window
        /// title and the action bar title, and is appended to the header text.
        /// </summary>
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            Bundle bundle = this.Arguments;
            FK_DrawId = bundle.GetInt("FK_DrawId");
            DrawName = bundle.GetString("DrawName");
            this.Activity.Window.SetTitle(DrawName.ToUpper());
            v = inflater.Inflate(Resource.Layout.DealerList, container, false);
            tblDealerDetails = v.FindViewById<TableLayout>(Resource.Id.tblDealerDetails);


            Android.Widget.TextView txtHeader = v.FindViewById<Android.Widget.TextView>(Resource.Id.txtHeader);

            txtSearchDealer = v.FindViewById<Android.Widget.EditText>(Resource.Id.txtSearchDealer);

            Android.Widget.Button btnBackToContestList = v.FindViewById<Android.Widget.Button>(Resource.Id.btnBackToContestList);

            btnBackToContestList.Click += delegate {
                Android.Support.V4.App.Fragment fragment_DealersList = new ContestListForEditEntries();
                // The same incoming bundle is passed back to the contest list fragment, so it
                // receives the draw values this fragment was given.
                fragment_DealersList.Arguments = bundle;
                Android.Support.V4.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                transaction.Replace(Resource.Id.framelayout_createSale, fragment_DealersList);
                transaction.Commit();
            };

            // The fragment itself is the text watcher, so every edit calls OnTextChanged.
            txtSearchDealer.AddTextChangedListener(this);

            Android.Widget.Button btnClearSearchText = v.FindViewById<Android.Widget.Button>(Resource.Id.btnClearSearchText);

            btnClearSearchText.Click += delegate {
                // Setting empty text fires OnTextChanged, which then lists every dealer again.
                txtSearchDealer.Text = string.Empty;
            };

            txtHeader.Text = txtHeader.Text + " | " + DrawName;

            Android.Views.View additionOption = inflater.Inflate(Resource.Layout.Empty, container, false);

            // The cast requires the host activity to be an AppCompatActivity; any other host
            // throws an InvalidCastException here.
            var activity = ((AppCompatActivity)this.Activity).SupportActionBar;
            activity.Title = DrawName;
            return v;
        }
        /// <summary>
        /// The sender is the name button, and the second child of its parent row is that same
        /// button, whose text selects the dealer.
        /// </summary>
        private void onDealerClick(object sender, EventArgs e, RemainingTimeBasisMultipleHarufMultiple rtBMHm)
        {
            Button txt = (Button)sender;
            TableRow tr = (TableRow)txt.Parent;
            Button btn = (Button)tr.GetChildAt(1);
            for (int i = 0; i < DealerListDrawWise.Count; i++)
            {

                // The first dealer whose name matches starts the replace transaction, matching
                // the dealer whose time data was fetched.
                if (btn.Text == DealerListDrawWise[i].DealerName)
                {
                    Toasty.Success(Context, DealerListDrawWise[i].DealerName + "  ID: " + DealerListDrawWise[i].PK_DealerId.ToString(), 4).Show();


                    // The keys carry the draw, the dealer and the fetched time and rate data.
                    // commission, Basis and Multiple are cast to int, which drops any fractional
                    // part, and MultipleHaruf is cast to float.
                    Bundle bundle = new Bundle();
                    bundle.PutInt("FK_BetId", DealerListDrawWise[i].FK_BetId);
                    bundle.PutInt("FK_DrawId", FK_DrawId);
                    bundle.PutString("DrawName", DrawName);
                    bundle.PutInt("FK_DealerId", DealerListDrawWise[i].PK_DealerId);
                    bundle.PutString("DealerName", DealerListDrawWise[i].DealerName);
                    bundle.PutString("RemainingTime", rtBMHm.RemainingTime);
                    bundle.PutInt("commission", (int)rtBMHm.commission);
                    bundle.PutFloat("MultipleHaruf", (float)rtBMHm.MultipleHaruf);
                    bundle.PutInt("Basis", (int)rtBMHm.Basis);
                    bundle.PutInt("Multiple", (int)rtBMHm.Multiple);
                    bundle.PutBoolean("IsCreditUnlimited", rtBMHm.IsCreditUnlimited);
                    bundle.PutInt("BalanceCreditPoints", rtBMHm.BalanceCreditPoints);
                    bundle.PutBoolean("IsBlockingActiveClient", rtBMHm.IsBlockingActiveClient);

                    // Replace is committed without AddToBackStack, so the new fragment takes over
                    // framelayout_createSale without a back-stack entry.
                    Android.Support.V4.App.Fragment fragment_BetWiseSheetList = new DealerSheetNoListForEditEntries();
                    fragment_BetWiseSheetList.Arguments = bundle;
                    Android.Support.V4.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                    transaction.Replace(Resource.Id.framelayout_createSale, fragment_BetWiseSheetList);
                    transaction.Commit();
                    break;
                }
            }
        }
        /// <summary>
        /// Shows a toast for every dealer whose name equals the row's second child, so duplicate
        /// names produce one toast each.
        /// </summary>
        private void tblDealerDetailsRow_Click(object sender, EventArgs e)
        {
            TableRow txt = (TableRow)sender;
            // A Button is a TextView, so this cast holds for the name buttons the rows are built
            // with.
            Android.Widget.TextView txtDealerName = (Android.Widget.TextView)txt.GetChildAt(1);
            for (int i = 0; i < DealerListDrawWise.Count; i++)
            {

                if (txtDealerName.Text == DealerListDrawWise[i].DealerName)
                {
                    Toasty.Success(Context, DealerListDrawWise[i].DealerName + "  ID: " + DealerListDrawWise[i].PK_DealerId.ToString(), 4).Show();
                }
            }
        }
    }
}
