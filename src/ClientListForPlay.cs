/*
 * Shows the clients of one draw as a searchable two-column table. When a client's name is tapped,
 * it loads that client's remaining time and rates for the draw and opens the play page with them.
 * OnCreateView reads the draw id and name from the fragment arguments and wires the search box,
 * whose edits reach OnTextChanged. OnResume loads the client list once and builds the rows, and
 * OnTextChanged rebuilds them with the same layout. Every name tap goes through onDealerClick,
 * which finds the client by the button's visible text in the shared ClientListDrawWise list and
 * replaces the fragment container.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Text;

using Android.Views;
using Android.Widget;
using AccountingContestManagementSystem.DataBaseLayer;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;
using ES.DMoral.ToastyLib;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using static AccountingContestManagementSystem.DataBaseLayer.sqlDatabaseClass;

namespace AccountingContestManagementSystem
{
    internal class ClientListForPlay : Android.Support.V4.App.Fragment, ITextWatcher
    {
        /// <summary>
        /// Root view inflated in OnCreateView and returned to the framework; nothing else reads it.
        /// </summary>
        View v;
        /// <summary>
        /// Table that holds one TableRow per shown client; OnTextChanged empties and refills it.
        /// </summary>
        TableLayout tblClientDetails;
        /// <summary>
        /// Holds only the row currently being built and is overwritten on every loop pass, so click
        /// handlers reach their row through sender rather than through this field.
        /// </summary>
        TableRow tblClientDetailsRow;
        /// <summary>
        /// Comes from the "DrawName" argument and is passed to both database lookups, used as the
        /// screen title and shown in the time-up message.
        /// </summary>
        string DrawName = string.Empty;
        /// <summary>
        /// Stays null until the load in OnResume completes. Every handler uses ClientName as the
        /// key to find a client in this list.
        /// </summary>
        List<ClientList> ClientListDrawWise;
        /// <summary>
        /// Draw id from the "FK_DrawId" argument, sent with both database lookups and forwarded to
        /// the play page.
        /// </summary>
        int FK_DrawId;
        /// <summary>
        /// Replaced on the first load and on each name tap in the OnResume rows. The time-up branch
        /// in the OnTextChanged rows hides whichever dialog this field holds at that moment.
        /// </summary>
        ProgressDialog progress;
        /// <summary>
        /// Set once the first load finishes, so later OnResume calls neither reload the list nor
        /// append a second copy of every row.
        /// </summary>
        bool isAlreadyPoppulated = false;
        EditText txtSearchClient;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// ITextWatcher requires this method and BeforeTextChanged; all filtering is done in
        /// OnTextChanged.
        /// </summary>
        public void AfterTextChanged(IEditable s)
        {
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {

        }

        /// <summary>
        /// Rebuilds every row from the cached ClientListDrawWise. A keystroke before OnResume has
        /// loaded the list rebuilds nothing.
        /// </summary>
        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            if (ClientListDrawWise == null)
                return;
            // Clears the old rows first so matches from earlier keystrokes don't pile up.
            tblClientDetails.RemoveAllViews();

            // Counts only the rows that are shown, so the numbers have no gaps. With names A, RAJ,
            // B and RAM and search "ra", RAJ gets 1 and RAM gets 2.
            int SrNo = 0;
            for (int i = 0; i < ClientListDrawWise.Count; i++)
            {
                // Both sides are upper-cased, so the match ignores case and can be found anywhere
                // in the name. For example, "raj" matches "SURAJ", and an empty search shows every
                // client.
                if (string.IsNullOrEmpty(txtSearchClient.Text) || ClientListDrawWise[i].ClientName.ToUpper().Contains(txtSearchClient.Text.ToUpper()))
                {
                    #region
                    // Each row gets its own LayoutParams, which both buttons share: weight 1 each
                    // against the row's WeightSum of 2, with 3-pixel left and top margins.
                    tblClientDetailsRow = new TableRow(Context);
                    tblClientDetailsRow.WeightSum = 2;
                    TableRow.LayoutParams layoutParams = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                    layoutParams.Weight = 1;
                    layoutParams.LeftMargin = 3;
                    layoutParams.TopMargin = 3;
                    // A tap on the row itself, outside the buttons, only shows a toast with the
                    // client's name and id.
                    tblClientDetailsRow.Click += tblClientDetailsRow_Click;

                    Button txtSrNo = new Button(Context);
                    txtSrNo.Text = (++SrNo).ToString();
                    txtSrNo.SetWidth(70);
                    txtSrNo.SetHeight(100);
                    txtSrNo.TextSize = 15;
                    txtSrNo.Gravity = GravityFlags.Center;
                    txtSrNo.SetTypeface(null, TypefaceStyle.Bold);
                    // This second Gravity assignment replaces the Center set two lines above.
                    txtSrNo.Gravity = GravityFlags.CenterHorizontal;
                    txtSrNo.LayoutParameters = layoutParams;
                    txtSrNo.SetBackgroundResource(Resource.Drawable.colour_border_white_background);

                    // Clients marked IsPlayedOnce get maroon text, and the rest get dark green.
                    // The name button uses the same rule for its background drawable and its text
                    // color.
                    if (ClientListDrawWise[i].IsPlayedOnce)
                    {
                        txtSrNo.SetTextColor(Color.Maroon);
                    }
                    else
                    {
                        txtSrNo.SetTextColor(Color.DarkGreen);
                    }

                    Button txtClientName = new Button(Context);
                    txtClientName.Text = ClientListDrawWise[i].ClientName;

                    txtClientName.SetWidth(800);

                    txtClientName.SetHeight(100);

                    txtClientName.TextSize = 15;

                    if (ClientListDrawWise[i].IsPlayedOnce)
                    {
                        txtClientName.SetBackgroundResource(Resource.Drawable.colour_border_played_text);
                    }
                    else
                    {
                        txtClientName.SetBackgroundResource(Resource.Drawable.colour_border_verdilajase_text);
                    }
                    txtClientName.SetTypeface(null, TypefaceStyle.Bold);
                    txtClientName.Gravity = GravityFlags.Center;
                    txtClientName.LayoutParameters = layoutParams;
                    // This handler shows no progress dialog during the lookup. It keeps the new
                    // instance below unless a list entry's name equals this button's text.
                    txtClientName.Click += async (object sender, EventArgs e) =>
                    {

                        var obj = new RemainingTimeBasisMultipleHarufMultipleClient();
                        for (int j = 0; j < ClientListDrawWise.Count; j++)
                        {
                            if (txtClientName.Text == ClientListDrawWise[j].ClientName)
                            {
                                // Fetches the client's remaining time, rates and blocking flag for
                                // this draw, then stops at the first name match.
                                var obj1 = await sqlDatabaseClass.BMSD_GetRemainingTimeAndBasisMultipleHarufMultipleForClient(DrawName, FK_DrawId, ClientListDrawWise[j].PK_ClientId);
                                obj = obj1;
                                break;

                            }
                        }
                        // RemainingTime arrives as a string and is parsed here for every client,
                        // blocked or not.
                        var Time = TimeSpan.Parse(obj.RemainingTime);
                        // Stops only when both conditions hold. For example, "00:00:00" with
                        // IsBlockingActiveClient true shows the time-up toast, while "00:05:00" or
                        // an unblocked client goes on to the play page.
                        if (obj.IsBlockingActiveClient == true && Time <= new TimeSpan(0, 0, 0))
                        {
                            Toasty.Error(Context, "TIME UP FOR THIS CONTEST: " + DrawName, 4).Show();
                            progress.Hide();
                            return;
                        }
                        // Passes sender along so onDealerClick can reach this button's row.
                        onDealerClick(sender, e, obj);
                    };
                    if (ClientListDrawWise[i].IsPlayedOnce)
                    {

                        txtClientName.SetTextColor(Color.Maroon);
                    }
                    else
                    {
                        txtClientName.SetTextColor(Color.DarkGreen);
                    }
                    // The order of these calls fixes the child indices that onDealerClick and
                    // tblClientDetailsRow_Click read: 0 is the number and 1 is the name.
                    tblClientDetailsRow.AddView(txtSrNo);
                    tblClientDetailsRow.AddView(txtClientName);

                    tblClientDetailsRow.SetBackgroundColor(Android.Graphics.Color.Rgb(215, 235, 216));
                    tblClientDetails.AddView(tblClientDetailsRow);
                    #endregion
                }
            }
        }

        /// <summary>
        /// Lifecycle override declared async void, so the rows are added after the await completes
        /// rather than before OnResume returns.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();

            // Returning to this fragment keeps the rows already built instead of loading them
            // again.
            if (isAlreadyPoppulated == true)
            {
                return;
            }

            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Loading is Progress...");
            progress.SetCancelable(false);
            // Awaits every client of this draw and stores them for the search filter and the tap
            // handlers.
            ClientListDrawWise = await sqlDatabaseClass.BMSD_GetAllClientsDrawWise(FK_DrawId, DrawName);

            progress.Hide();
            isAlreadyPoppulated = true;

            // Every client is shown here, so the row number is simply i + 1.
            for (int i = 0; i < ClientListDrawWise.Count; i++)
            {
                #region
                tblClientDetailsRow = new TableRow(Context);
                tblClientDetailsRow.WeightSum = 2;
                TableRow.LayoutParams layoutParams = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                layoutParams.Weight = 1;
                layoutParams.LeftMargin = 3;
                layoutParams.TopMargin = 3;
                tblClientDetailsRow.Click += tblClientDetailsRow_Click;

                Button txtSrNo = new Button(Context);
                txtSrNo.Text = (i + 1).ToString();
                txtSrNo.SetWidth(70);
                txtSrNo.SetHeight(100);
                txtSrNo.TextSize = 15;
                txtSrNo.Gravity = GravityFlags.Center;
                txtSrNo.SetTypeface(null, TypefaceStyle.Bold);
                txtSrNo.Gravity = GravityFlags.CenterHorizontal;
                txtSrNo.LayoutParameters = layoutParams;

                txtSrNo.SetBackgroundResource(Resource.Drawable.colour_border_white_background);
                if (ClientListDrawWise[i].IsPlayedOnce)
                {
                    txtSrNo.SetTextColor(Color.Maroon);
                }
                else
                {
                    txtSrNo.SetTextColor(Color.DarkGreen);
                }

                Button txtClientName = new Button(Context);
                txtClientName.Text = ClientListDrawWise[i].ClientName;

                txtClientName.SetWidth(800);

                txtClientName.SetHeight(100);

                txtClientName.TextSize = 15;

                if (ClientListDrawWise[i].IsPlayedOnce)
                {
                    txtClientName.SetBackgroundResource(Resource.Drawable.colour_border_played_text);
                }
                else
                {
                    txtClientName.SetBackgroundResource(Resource.Drawable.colour_border_verdilajase_text);
                }
                txtClientName.SetTypeface(null, TypefaceStyle.Bold);
                txtClientName.Gravity = GravityFlags.Center;
                txtClientName.LayoutParameters = layoutParams;

                // This handler shows a non-cancelable spinner while the client's time and rates
                // load.
                txtClientName.Click += async (object sender, EventArgs e) =>
                {

                    progress = new ProgressDialog(Context);
                    progress.Indeterminate = true;
                    progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progress.SetMessage("Loading is Progress...");
                    progress.SetCancelable(false);
                    progress.Show();

                    #region 
                    var obj = new RemainingTimeBasisMultipleHarufMultipleClient();
                    for (int j = 0; j < ClientListDrawWise.Count; j++)
                    {
                        if (txtClientName.Text == ClientListDrawWise[j].ClientName)
                        {
                            var obj1 = await sqlDatabaseClass.BMSD_GetRemainingTimeAndBasisMultipleHarufMultipleForClient(DrawName, FK_DrawId, ClientListDrawWise[j].PK_ClientId);
                            obj = obj1;
                            break;

                        }
                    }
                    // The spinner is hidden before the check, so the time-up toast or the next
                    // page appears without it.
                    progress.Hide();
                    // Only blocking clients have their RemainingTime parsed and compared against
                    // zero. Unblocked clients go straight to the play page.
                    if (obj.IsBlockingActiveClient)
                    {
                        var Time = TimeSpan.Parse(obj.RemainingTime);
                        if (Time <= new TimeSpan(0, 0, 0))
                        {
                            Toasty.Error(Context, "TIME UP FOR THIS CONTEST: " + DrawName, 4).Show();
                            progress.Hide();
                            return;

                        }
                    }
                    #endregion
                    onDealerClick(sender, e, obj);
                };

                tblClientDetailsRow.AddView(txtSrNo);
                tblClientDetailsRow.AddView(txtClientName);

                tblClientDetailsRow.SetBackgroundColor(Android.Graphics.Color.Rgb(215, 235, 216));

                tblClientDetails.AddView(tblClientDetailsRow);
                #endregion
            }
        }

        /// <summary>
        /// Reads the draw from the fragment arguments and wires the search and back buttons. Rows
        /// are not built here; OnResume builds them later.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var bundle = this.Arguments;
            // The arguments must include a non-null "DrawName", because it is upper-cased on the
            // next line.
            FK_DrawId = bundle.GetInt("FK_DrawId");
            DrawName = bundle.GetString("DrawName");
            Activity.Window.SetTitle(DrawName.ToUpper());
            v = inflater.Inflate(Resource.Layout.client_list_play, container, false);

            tblClientDetails = v.FindViewById<TableLayout>(Resource.Id.tblClientDetails);
            TextView tvClientDeatils = v.FindViewById<TextView>(Resource.Id.txtScreenName);
            txtSearchClient = v.FindViewById<EditText>(Resource.Id.txtSearchClient);
            // Registers this fragment as the watcher, so every edit of the search box runs
            // OnTextChanged.
            txtSearchClient.AddTextChangedListener(this);
            Button btnBackPlay = v.FindViewById<Button>(Resource.Id.btnBackPlay);
            Button btnBackToSearch = v.FindViewById<Button>(Resource.Id.btnBackToSearch);
            btnBackToSearch.Click += delegate
            {
                // Clearing the text fires OnTextChanged, which shows the full list again once it
                // has loaded.
                txtSearchClient.Text = string.Empty;
            };
            btnBackPlay.Click += delegate
            {
                // Going back forwards the same argument bundle this fragment received to the
                // contest list.
                Android.Support.V4.App.Fragment fragManual = new ClientContestListForPlay();
                fragManual.Arguments = bundle;
                var ft = FragmentManager.BeginTransaction();

                ft.Replace(Resource.Id.fragment_container, fragManual);
                ft.Commit();
            };
            // Appends " | " and the draw name to the heading text that the layout supplies.
            tvClientDeatils.Text = tvClientDeatils.Text + " | " + DrawName;

            View view = inflater.Inflate(Resource.Layout.app_bar_layout, container, false);
            ((AppCompatActivity)Activity).SupportActionBar.Title = DrawName;

            return v;
        }

        /// <summary>
        /// Walks from the tapped name button up to its row and reads the name button at index 1,
        /// then finds the client whose ClientName equals that text. It packs the draw, the client
        /// and the fetched rates into a new bundle and replaces the container with
        /// ClientGamePlayPage.
        /// </summary>
        private void onDealerClick(object sender, EventArgs e, RemainingTimeBasisMultipleHarufMultipleClient rtBMHm)
        {
            Button rowClick = (Button)sender;
            var tableRow = (TableRow)rowClick.Parent;
            Button textView = (Button)tableRow.GetChildAt(1);//0-SrNo/1-ClientName

            // Every entry whose name equals the text shows a toast and commits its own fragment
            // replacement.
            for (int i = 0; i < ClientListDrawWise.Count; i++)
            {
                if (textView.Text == ClientListDrawWise[i].ClientName)
                {
                    var ClientName = ClientListDrawWise[i].ClientName;
                    var PK_ClientId = ClientListDrawWise[i].PK_ClientId;
                    Toasty.Success(Context, ClientName + "  ID: " + PK_ClientId, 4).Show();

                    Bundle bundle = new Bundle();
                    bundle.PutInt("FK_DrawId", FK_DrawId);
                    bundle.PutString("DrawName", DrawName);
                    bundle.PutInt("FK_ClientId", PK_ClientId);
                    bundle.PutString("ClientName", ClientName);
                    bundle.PutString("RemainingTime", rtBMHm.RemainingTime);

                    // Commission, Basis and Multiplier are cast to int, and MultiplierHaruf to
                    // float, to match the bundle keys that the play page receives.
                    bundle.PutInt("commission", (int)rtBMHm.commission);
                    bundle.PutFloat("MultipleHaruf", (float)rtBMHm.MultiplierHaruf);
                    bundle.PutInt("Basis", (int)rtBMHm.Basis);
                    bundle.PutInt("Multiple", (int)rtBMHm.Multiplier);
                    bundle.PutBoolean("IsBlockingActiveClient", rtBMHm.IsBlockingActiveClient);

                    Android.Support.V4.App.Fragment fragManual = new ClientGamePlayPage();
                    fragManual.Arguments = bundle;

                    var ft = FragmentManager.BeginTransaction();

                    ft.Replace(Resource.Id.fragment_container, fragManual);
                    ft.Commit();
                }
            }
        }

        /// <summary>
        /// Row tap handler. It reads the row's child at index 1 as a TextView, which works because
        /// Button derives from TextView, and shows a toast with the id of each client whose name
        /// matches.
        /// </summary>
        private void tblClientDetailsRow_Click(object sender, EventArgs e)
        {
            TableRow rowClick = (TableRow)sender;
            TextView textView = (TextView)rowClick.GetChildAt(1);

            for (int i = 0; i < ClientListDrawWise.Count; i++)
            {
                if (textView.Text == ClientListDrawWise[i].ClientName)
                {
                    Toasty.Success(Context, ClientListDrawWise[i].ClientName + "  ID: " + ClientListDrawWise[i].PK_ClientId, 4).Show();
                }
            }
        }
    }
}
