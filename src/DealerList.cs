/*
 * A fragment that shows a table of dealers for one draw, read from the fragment arguments, and
 * opens the game screen for a dealer when its name is tapped. OnCreateView reads the draw id and
 * name and hooks the search box. OnResume then loads the dealer list once and builds a row per
 * dealer. Typing in the search box rebuilds the table from that same list, keeping only matching
 * names. A name tap looks up the dealer's remaining time and settings, stops non-admins whose time
 * has run out while blocking is active, and otherwise hands everything to onDealerClick through a
 * Bundle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using AccountingContestManagementSystem.DataBaseLayer;
using static AccountingContestManagementSystem.DataBaseLayer.sqlDatabaseClass;
using Android.Support.V4.App;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;
using Android.Graphics;
using ES.DMoral.ToastyLib;
using Android.Text;

namespace AccountingContestManagementSystem
{
	/// <summary>
	/// Acts as its own text watcher, so the search box calls back into this instance on every edit.
	/// </summary>
	class dealerList : Android.Support.V4.App.Fragment,ITextWatcher
	{
		/// <summary>
		/// Root view inflated in OnCreateView; the table and search box are looked up from it.
		/// </summary>
		View v;
		TableLayout tblDealerDetails;
		/// <summary>
		/// Reused for each row as it is built; after a build it holds only the last row added.
		/// </summary>
		TableRow tblDealerDetailsRow;
        string DrawName = string.Empty;

        /// <summary>
        /// Null until OnResume's query returns; every name lookup in the click handlers scans this
        /// list by display name.
        /// </summary>
        List<DealerList> DealerListDrawWise;
        int FK_DrawId = 0;
        /// <summary>
        /// Shared by OnResume and every name-click handler; each click replaces it with a new
        /// dialog.
        /// </summary>
        ProgressDialog progress;
        /// <summary>
        /// Set only after the first full build, so later resumes of the same instance do not append
        /// a second copy of every row.
        /// </summary>
        bool isAlreadyPoppulated = false;
        EditText txtSearchDealer;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
       
        /// <summary>
        /// Of the three watcher callbacks, only OnTextChanged does any work.
        /// </summary>
        public void AfterTextChanged(IEditable s)
        {
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {
        }

        /// <summary>
        /// Clears the table and rebuilds it from DealerListDrawWise on every keystroke, keeping
        /// only the dealers that match the search text.
        /// </summary>
        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            tblDealerDetails.RemoveAllViews();

            // Counts only the rows that pass the filter, so visible serial numbers run 1, 2, 3
            // with no gaps even when dealers in between are skipped.
            Int32 SrNo = 0;

            // Nothing is rebuilt if text changes before OnResume has loaded DealerListDrawWise,
            // because the list is still null then.
            if (DealerListDrawWise == null)
                return;

            for (int i = 0; i < DealerListDrawWise.Count; i++)
            {
                // The match is a case-insensitive substring test: typing "ali" keeps "Khalid"
                // because "KHALID" contains "ALI". Empty text keeps every dealer.
                if(string.IsNullOrEmpty(txtSearchDealer.Text) || DealerListDrawWise[i].DealerName.ToUpper().Contains(txtSearchDealer.Text.ToUpper()))
                {
                    tblDealerDetailsRow = new TableRow(Context);
                    tblDealerDetailsRow.WeightSum = 2;
                    // -1 for both sizes means match parent; with weight 1 per child and a row
                    // WeightSum of 2, the two buttons split the row width evenly.
                    TableRow.LayoutParams rowparameters = new TableRow.LayoutParams(-1, -1);
                    rowparameters.Weight = 1f;

                    tblDealerDetailsRow.Click += tblDealerDetailsRow_Click;

                    Button txtSrNo = new Button(Context); txtSrNo.Text = (++SrNo).ToString(); txtSrNo.SetWidth(300); txtSrNo.SetHeight(100);
                    txtSrNo.TextSize = 23f; txtSrNo.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);txtSrNo.Gravity = GravityFlags.CenterHorizontal;
                    txtSrNo.SetTextColor(Android.Graphics.Color.Rgb(1, 1, 1)); txtSrNo.LayoutParameters = rowparameters; txtSrNo.SetBackgroundResource(Resource.Drawable.border);
                    
                    // IsPlayedOnce true gives maroon text, false gives dark green.
                    if (DealerListDrawWise[i].IsPlayedOnce)
                    {
                        txtSrNo.SetTextColor(Android.Graphics.Color.Maroon);
                    }
                    else
                    {
                        txtSrNo.SetTextColor(Android.Graphics.Color.DarkGreen);
                    }

                    Button txtDealerName = new Button(Context);
                    txtDealerName.Text = DealerListDrawWise[i].DealerName; txtDealerName.SetWidth(700); txtDealerName.SetHeight(100);
                    txtDealerName.TextSize = 23f; txtDealerName.LayoutParameters = rowparameters;

                    // The dealer is found by matching this button's text against the list, so the
                    // first dealer with that exact name is the one used.
                    txtDealerName.Click += async (sender, e) =>
                    {
                        // If no name matches, this freshly constructed instance is what the time
                        // check and onDealerClick receive.
                        RemainingTimeBasisMultipleHarufMultiple RemainingTimeBasisMultipleHarufMultiple = new RemainingTimeBasisMultipleHarufMultiple();
                        for (int j = 0; j < DealerListDrawWise.Count; j++)
                        {
                            if (txtDealerName.Text == DealerListDrawWise[j].DealerName)
                            {
                                // The query takes the draw, the dealer id and the three role flags
                                // held on MainActivity.
                                RemainingTimeBasisMultipleHarufMultiple rtBMHm = await sqlDatabaseClass.GetRemainingTimeAndBasisMultipleHarufMultiple(DrawName, FK_DrawId, DealerListDrawWise[j].PK_DealerId, MainActivity.isAdmin, MainActivity.IsJobUser, MainActivity.IsDealerUser);
                                RemainingTimeBasisMultipleHarufMultiple = rtBMHm;
                                break;
                            }
                        }

                        // Non-admins are stopped once the time left is zero or negative, but only
                        // while blocking is active for the draw; the remaining time is parsed only
                        // then, as the OnResume handler does.
                        if(RemainingTimeBasisMultipleHarufMultiple.IsBlockingActive && !MainActivity.isAdmin && TimeSpan.Parse(RemainingTimeBasisMultipleHarufMultiple.RemainingTime) <= TimeSpan.Zero)
                        {
                            Toasty.Error(Context, "TIME UP FOR THIS CONTEST: " + DrawName, ToastLength.Long).Show();
                            progress.Hide();
                            return;
                        }

                        // Reached only when the time check passes or does not apply.
                        onDealerClick(sender, e,RemainingTimeBasisMultipleHarufMultiple);


                    };

                    if (DealerListDrawWise[i].IsPlayedOnce)
                    {
                        txtDealerName.SetTextColor(Android.Graphics.Color.Maroon);
                    }
                    else
                    {
                        txtDealerName.SetTextColor(Android.Graphics.Color.DarkGreen);
                    }

                    txtDealerName.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold); txtDealerName.Gravity = GravityFlags.CenterHorizontal;
                    txtDealerName.SetTextColor(Android.Graphics.Color.Rgb(255, 255, 255));  txtDealerName.SetBackgroundResource(Resource.Drawable.border);


                    tblDealerDetailsRow.AddView(txtSrNo);
                    tblDealerDetailsRow.AddView(txtDealerName);
                    tblDealerDetailsRow.SetBackgroundColor(Android.Graphics.Color.Rgb(215, 235, 216));
                    tblDealerDetails.AddView(tblDealerDetailsRow);

                }
            }

        }
        /// <summary>
        /// Async void lifecycle override: the await below returns control to Android, and the rows
        /// are added once the query finishes.
        /// </summary>
        public async override void OnResume()
        {
            base.OnResume();

            if (isAlreadyPoppulated)
                return;
            
            // A non-cancelable spinner covers the screen while the dealer query runs.
            progress = new ProgressDialog(Context);
            
            progress.Indeterminate = true;
            
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            
            progress.SetMessage("Loading is Progress...");
            
            progress.SetCancelable(false);
            
            progress.Show();

            // Which dealers come back depends on the admin flag and the current user id from
            // MainActivity.
            DealerListDrawWise = await sqlDatabaseClass.BMS_GetDealerForAdminOrUserRightWise(FK_DrawId,DrawName,MainActivity.isAdmin,MainActivity.FK_Uid);

            progress.Hide();

            // Serial numbers here are i + 1 over the full list. The search rebuild numbers only
            // the filtered rows and uses larger text and buttons.
            for (int i = 0; i < DealerListDrawWise.Count; i++)
            {
                tblDealerDetailsRow = new TableRow(Context);
                tblDealerDetailsRow.WeightSum = 2;
                TableRow.LayoutParams rowparameters = new TableRow.LayoutParams(-1, -1);
                rowparameters.Weight = 1f;

                tblDealerDetailsRow.Click += tblDealerDetailsRow_Click;

                Button txtSrNo = new Button(Context); txtSrNo.Text = (i + 1).ToString(); txtSrNo.SetWidth(200); txtSrNo.SetHeight(50);
                txtSrNo.TextSize = 15f; txtSrNo.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);txtSrNo.Gravity = GravityFlags.Center;
                txtSrNo.SetBackgroundResource(Resource.Drawable.simple_border_left_blue_bg); txtSrNo.LayoutParameters = rowparameters; 
                

                if (DealerListDrawWise[i].IsPlayedOnce)
                {
                    txtSrNo.SetTextColor(Android.Graphics.Color.Maroon);
                }
                else
                {
                    txtSrNo.SetTextColor(Android.Graphics.Color.DarkGreen);
                }

                Button txtDealerName = new Button(Context);
                txtDealerName.Text = DealerListDrawWise[i].DealerName; txtDealerName.SetWidth(700); txtDealerName.SetHeight(50);
                txtDealerName.TextSize = 15f; txtDealerName.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                txtDealerName.Gravity = GravityFlags.Center;
                txtDealerName.SetTextColor(Android.Graphics.Color.Black); txtDealerName.LayoutParameters = rowparameters;
                txtDealerName.SetBackgroundResource(Resource.Drawable.simple_border_right_blue_bg);

                // Same lookup-then-check flow as the search-row handler, but it shows the spinner
                // while the remaining time is fetched.
                txtDealerName.Click +=async (sender, e) =>
                {
                    progress = new ProgressDialog(Context);

                    progress.Indeterminate = true;

                    progress.SetProgressStyle(ProgressDialogStyle.Spinner);

                    progress.SetMessage("Loading is Progress...");

                    progress.SetCancelable(false);

                    progress.Show();


                    RemainingTimeBasisMultipleHarufMultiple RemainingTimeBasisMultipleHarufMultiple = new RemainingTimeBasisMultipleHarufMultiple();
                    for (int j = 0; j < DealerListDrawWise.Count; j++)
                    {
                        if (txtDealerName.Text == DealerListDrawWise[j].DealerName)
                        {
                            RemainingTimeBasisMultipleHarufMultiple rtBMHm = await sqlDatabaseClass.GetRemainingTimeAndBasisMultipleHarufMultiple(DrawName, FK_DrawId, DealerListDrawWise[j].PK_DealerId, MainActivity.isAdmin, MainActivity.IsJobUser, MainActivity.IsDealerUser);
                            RemainingTimeBasisMultipleHarufMultiple = rtBMHm;
                            break;
                        }
                    }

                    progress.Hide();

                    // For an admin, or when blocking is inactive, RemainingTime is never parsed.
                    // For example, "00:05:00" parses to five minutes and passes, while "00:00:00"
                    // or any negative span stops with the time-up toast. TimeSpan.Parse throws on
                    // text it cannot read.
                    if (RemainingTimeBasisMultipleHarufMultiple.IsBlockingActive && !MainActivity.isAdmin)
                    {
                        TimeSpan ts = TimeSpan.Parse(RemainingTimeBasisMultipleHarufMultiple.RemainingTime);

                        if (ts <= TimeSpan.Zero)
                        {
                            Toasty.Error(Context, "TIME UP FOR THIS CONTEST: " + DrawName, ToastLength.Long).Show();
                            progress.Hide();
                            return;
                        }
                    }

                    onDealerClick(sender, e,RemainingTimeBasisMultipleHarufMultiple);


                };

                if (DealerListDrawWise[i].IsPlayedOnce)
                {
                    txtDealerName.SetTextColor(Android.Graphics.Color.Maroon);
                }
                else
                {
                    txtDealerName.SetTextColor(Android.Graphics.Color.DarkGreen);
                }

                tblDealerDetailsRow.AddView(txtSrNo);
                tblDealerDetailsRow.AddView(txtDealerName);
                tblDealerDetailsRow.SetBackgroundColor(Android.Graphics.Color.Rgb(215, 235, 216));
                tblDealerDetails.AddView(tblDealerDetailsRow);

            }

            // Set only after every row has been added, so a resume that returns early never leaves
            // the flag set on a partly built table.
            isAlreadyPoppulated = true;
        }

        /// <summary>
        /// Expects Arguments to carry "FK_DrawId" and "DrawName"; DrawName is upper-cased for the
        /// window title, so it must not be null.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
            Bundle bundle = this.Arguments;
            FK_DrawId = bundle.GetInt("FK_DrawId");
            DrawName = bundle.GetString("DrawName");

            Activity.Window.SetTitle(DrawName.ToUpper());

            v = inflater.Inflate(Resource.Layout.dealerlistdetails, container, false);

             tblDealerDetails = v.FindViewById<TableLayout>(Resource.Id.tblDealerDetails);

            //Show Draw Name as a TextView
            TextView lblDrawName = v.FindViewById<TextView>(Resource.Id.lblDrawName);
            txtSearchDealer = v.FindViewById<EditText>(Resource.Id.txtSearchDealer);
            // Registering this fragment as the watcher routes every edit to OnTextChanged.
            txtSearchDealer.AddTextChangedListener(this);

            Button txtrefreshb = v.FindViewById<Button>(Resource.Id.Button1);
            // Clearing the search text fires OnTextChanged, which rebuilds the table with every
            // dealer.
            txtrefreshb.Click +=delegate {
                    txtSearchDealer.Text = string.Empty;
            };


               // Appends to whatever text the layout gives the label, for example "Draw |
               // EVENING".
               lblDrawName.Text =  lblDrawName.Text + " | " + DrawName;

            View footerLayout = inflater.Inflate(Resource.Layout.footerlayout, container, false);
            (Activity as Android.Support.V7.App.AppCompatActivity).SupportActionBar.Title = DrawName;
            return v;
		}

   

        /*********************************************************************************************/
        /* After hitting dealer name open the game screen for that dealer                            */
        /*********************************************************************************************/
        private void onDealerClick(object sender, EventArgs e,RemainingTimeBasisMultipleHarufMultiple rtBMHm)
        {
            // Sender is always the name button; its parent row holds the serial button at index 0
            // and the name button at index 1.
            Button button = (Button)sender;
            TableRow tableRow = (TableRow)button.Parent;
            Button FirstName = (Button)tableRow.GetChildAt(1);

            // Every dealer whose name equals the tapped text gets a toast and a fragment
            // transaction.
            for (int j = 0; j < DealerListDrawWise.Count; j++)
            {
                if (FirstName.Text == DealerListDrawWise[j].DealerName)
                {     
                    Toasty.Success(Context, DealerListDrawWise[j].DealerName + "  ID: " + DealerListDrawWise[j].PK_DealerId.ToString(),ToastLength.Long).Show();

                    Bundle bundle = new Bundle();
                    // These keys are the arguments the gameDealer fragment receives; the casts
                    // narrow commission, Basis and Multiple to int and MultipleHaruf to float for
                    // the bundle.
                    bundle.PutInt("FK_DrawId", FK_DrawId);
                    bundle.PutString("DrawName", DrawName);
                    bundle.PutInt("FK_DealerId", DealerListDrawWise[j].PK_DealerId);
                    bundle.PutString("DealerName", DealerListDrawWise[j].DealerName);
                    bundle.PutString("RemainingTime", rtBMHm.RemainingTime);
                    bundle.PutInt("commission", (int)rtBMHm.commission);
                    bundle.PutFloat("MultipleHaruf", (float)rtBMHm.MultipleHaruf);
                    bundle.PutInt("Basis", (int)rtBMHm.Basis);
                    bundle.PutInt("Multiple", (int)rtBMHm.Multiple);
                    bundle.PutBoolean("IsCreditUnlimited",rtBMHm.IsCreditUnlimited);
                    bundle.PutInt("BalanceCreditPoints", rtBMHm.BalanceCreditPoints);
                    bundle.PutBoolean("IsBlockingActiveClient", rtBMHm.IsBlockingActiveClient);


                    gameDealer game = new gameDealer();
                    game.Arguments = bundle;

                    // Replaces whatever is in MainDealerLayout with the game screen; the
                    // transaction is not added to the back stack.
                    Android.Support.V4.App.FragmentTransaction transaction = this.FragmentManager.BeginTransaction();
                    transaction.Replace(Resource.Id.MainDealerLayout, game);
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// A tap on the row itself only shows the dealer's name and id; it does not open the game
        /// screen.
        /// </summary>
        private void tblDealerDetailsRow_Click(object sender, EventArgs e)
        {
            TableRow tableRow = (TableRow)sender;
            TextView txtDealerName = (TextView)tableRow.GetChildAt(1);

            for (int j = 0; j < DealerListDrawWise.Count; j++)
            {
                if (txtDealerName.Text == DealerListDrawWise[j].DealerName)
                {
                    Toasty.Success(Context, DealerListDrawWise[j].DealerName + "  ID: " + DealerListDrawWise[j].PK_DealerId.ToString(), ToastLength.Long).Show();
                }
            }

         }


    }
}
