/*
 * Shows clients as a table of rows and filters them by name as the user types. OnResume shows a
 * blocking spinner, loads the full client list into ClientList, builds one row per client, and
 * then sets IsContestPopulated so later resumes skip the load. OnTextChanged runs when the search
 * box changes, including when the Clear button empties it. It empties the table and rebuilds it
 * from the same ClientList, keeping only names that contain the search text. Each row's EDIT
 * button and the Add button swap in ClientMaster with client fields in a Bundle, and MAP RATE goes
 * through OpenClientSetMultiplier to ClientSetMultiplierMaster.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using AccountingContestManagementSystem.DataBaseLayer;
using EDMTBinding;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Fragment = Android.Support.V4.App.Fragment;

namespace AccountingContestManagementSystem
{
    /// <summary>
    /// Registered with the search box in OnCreateView, so it receives every text change, and the
    /// rows it draws all live in tblClientDetails.
    /// </summary>
    class ClientMasterList : Fragment, ITextWatcher
    {
        View v;
        TableLayout tblClientDetails;
        /// <summary>
        /// Scratch reference to the row being built; each loop pass overwrites it, so afterwards it
        /// only points at the last row added.
        /// </summary>
        TableRow tblClientDetailsRow;

        /// <summary>
        /// Assigned once in OnResume and then only read; the filter and every button handler look
        /// clients up here by index, so its order must stay fixed while rows are on screen.
        /// </summary>
        List<sqlDatabaseClass.ClientMasterListBMSD> ClientList;
        ProgressDialog progress;
        EditText txtSearchClient;
        /// <summary>
        /// Set to true after the first load's rows are drawn. OnResume appends rows without
        /// clearing the table, so without this flag each resume would fetch again and add a second
        /// copy of every row.
        /// </summary>
        bool IsContestPopulated = false;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// ITextWatcher requires this and BeforeTextChanged; both stay empty because all filtering
        /// happens in OnTextChanged.
        /// </summary>
        public void AfterTextChanged(IEditable s)
        {
           
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {

        }

        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            // The table is rebuilt from scratch on every change rather than hiding rows, so each
            // call creates fresh buttons and handlers for the matching clients.
            tblClientDetails.RemoveAllViews();

            for (int a = 0; a < ClientList.Count; a++)
            {
                // Both sides are upper-cased, so this is a case-insensitive substring test: typing
                // "ab" keeps a client named "CAB". An empty box keeps every client, which is how
                // Clear restores the full list.
                if (string.IsNullOrEmpty(txtSearchClient.Text) || ClientList[a].ClientName.ToUpper().Contains(txtSearchClient.Text.ToUpper()))
                {
                    tblClientDetailsRow = new TableRow(Context);
                    tblClientDetailsRow.WeightSum = 2;
                    // One LayoutParams object is shared by all three cells of the row, so changing
                    // its weight or margins later affects every cell at once.
                    TableRow.LayoutParams p_t = new TableRow.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                    p_t.Weight = 1.0f;
                    p_t.LeftMargin = 3;
                    p_t.TopMargin = 3;

                    //CLIENT NAME
                    Button txtClientName = new Button(Context);
                    txtClientName.Text = ClientList[a].ClientName;
                    txtClientName.SetWidth(550);
                    txtClientName.SetHeight(50);
                    txtClientName.TextSize = 15;
                    txtClientName.LayoutParameters = p_t;
                    txtClientName.SetTextColor(Android.Graphics.Color.Black);
                    txtClientName.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    txtClientName.Gravity = GravityFlags.Center;
                    txtClientName.SetBackgroundResource(Resource.Drawable.border2);
                    //END

                    //MAP RATE BUTTON
                    Button btnSetMultiplier = new Button(Context);
                    btnSetMultiplier.Text = "MAP RATE";
                    btnSetMultiplier.SetWidth(200);
                    btnSetMultiplier.SetHeight(50);
                    btnSetMultiplier.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    btnSetMultiplier.Gravity = GravityFlags.Center;
                    btnSetMultiplier.TextSize = 15;
                    btnSetMultiplier.SetBackgroundResource(Resource.Drawable.border3);
                    btnSetMultiplier.LayoutParameters = p_t;

                    //EDIT CLIENT BUTTON
                    Button btnEditClient = new Button(Context);
                    btnEditClient.Text = "✎EDIT";
                    btnEditClient.SetWidth(150);
                    btnEditClient.SetHeight(50);
                    btnEditClient.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    btnEditClient.Gravity = GravityFlags.Center;
                    btnEditClient.TextSize = 15;
                    btnEditClient.SetBackgroundResource(Resource.Drawable.border4);
                    btnEditClient.LayoutParameters = p_t;

                    //END

                    tblClientDetailsRow.AddView(txtClientName);
                    tblClientDetailsRow.AddView(btnSetMultiplier);
                    tblClientDetailsRow.AddView(btnEditClient);
                    tblClientDetails.AddView(tblClientDetailsRow);

                    // The row is found again by its index in ClientList, so clients with the
                    // same name each open their own entry.
                    int clientIndex = a;
                    // The index is the client's position in the full ClientList, not in the
                    // filtered table: if only the third client matches, its single row still uses
                    // index 2.
                    btnEditClient.Click += (sender, e) =>
                    {
                        int b = clientIndex;
                        Bundle bundle = new Bundle();
                        bundle.PutInt("PK_ClientId", ClientList[b].PK_ClientId);
                        bundle.PutInt("FK_DealerId", ClientList[b].FK_DealerId);
                        bundle.PutString("ClientName", ClientList[b].ClientName);
                        bundle.PutString("PhoneNumbers", ClientList[b].PhoneNumbers);
                        bundle.PutByte("Commission", ClientList[b].Commission);
                        bundle.PutBoolean("IsActive", ClientList[b].IsActive);
                        bundle.PutInt("AvailableCreditPoints", ClientList[b].AvailableCreditPoints);

                        Fragment fragment = new ClientMaster();
                        fragment.Arguments = bundle;
                        var transaction = FragmentManager.BeginTransaction();
                        // Replace swaps this list out of the fragment container; no back stack
                        // entry is added here.
                        transaction.Replace(Resource.Id.fragmentcontainer, fragment);
                        transaction.Commit();
                    };

                    // The client lookup happens at click time, so the handler keeps only the index
                    // and not a copy of the client.
                    btnSetMultiplier.Click += (sender, e) => OpenClientSetMultiplier(clientIndex);
                }
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Passing false leaves attaching to the fragment manager, which adds the returned view
            // to the container itself.
            v = inflater.Inflate(Resource.Layout.client_master_list_layout, container, false);

            tblClientDetails = v.FindViewById<TableLayout>(Resource.Id.tblClientDetails);
            txtSearchClient = v.FindViewById<EditText>(Resource.Id.txtSearchClient);
            // The fragment itself is the watcher, so OnTextChanged runs on each edit and relies on
            // ClientList having been loaded by OnResume.
            txtSearchClient.AddTextChangedListener(this);

            Button btnAddClient = v.FindViewById<Button>(Resource.Id.btnAddClient);

            btnAddClient.Click += (sender, e) =>
            {
                Bundle bundle = new Bundle();
                // A new client starts with ID 0, an empty name, the current dealer ID from
                // MainActivity.FK_Uid, no credit points, active, and a commission of 10; the edit
                // buttons fill these from an existing row instead.
                bundle.PutInt("PK_ClientId", 0);
                bundle.PutInt("FK_DealerId", MainActivity.FK_Uid);
                bundle.PutString("ClientName", string.Empty);
                bundle.PutString("PhoneNumber", string.Empty);
                // Bundle.PutByte takes a signed byte, hence the cast of the default 10.
                bundle.PutByte("Commission", (sbyte)10);
                bundle.PutInt("AvailableCreditPoints", 0);
                bundle.PutBoolean("IsActive", true);



                Fragment fragment = new ClientMaster();
                fragment.Arguments = bundle;
                var transaction = FragmentManager.BeginTransaction();
                transaction.Replace(Resource.Id.fragmentcontainer, fragment);
                transaction.Commit();

            };

            Button btnClear = v.FindViewById<Button>(Resource.Id.btnClear);
            // Setting the text fires OnTextChanged through the watcher, which redraws every
            // client.
            btnClear.Click += (sender, e) =>
            {
                txtSearchClient.Text = string.Empty;
            };


            View view = inflater.Inflate(Resource.Layout.accounting_list_item_row, container, false);
            ((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar.Title = "CLIENT MASTER";

            return v;
        }

        /// <summary>
        /// Runs on every resume, but the load and table build happen only while IsContestPopulated
        /// is false. Being async void, it returns to the caller at the await and finishes building
        /// rows later on the UI thread.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();

            if (!IsContestPopulated)
            {
                progress = new ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
                progress.SetMessage("Please wait...");
                progress.SetIcon(Resource.Drawable.loading);
                // The dialog cannot be cancelled, so the user cannot reach the table or search box
                // until the load completes and Hide runs.
                progress.SetCancelable(false);
                progress.Show();


                    // The whole list comes from one call, and the loop below draws every entry
                    // unfiltered, the same result as OnTextChanged with an empty search box.
                    ClientList = await sqlDatabaseClass.BMSD_GetAllClientAnd();

                for (int a = 0; a < ClientList.Count; a++)
                {
                    tblClientDetailsRow = new TableRow(Context);
                    tblClientDetailsRow.WeightSum = 2;
                    TableRow.LayoutParams p_t = new TableRow.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                    p_t.Weight = 1.0f;
                    p_t.LeftMargin = 3;
                    p_t.TopMargin = 3;

                    //CLIENT NAME
                    Button txtClientName = new Button(Context);
                    txtClientName.Text = ClientList[a].ClientName;
                    txtClientName.SetWidth(550);
                    txtClientName.SetHeight(50);
                    txtClientName.TextSize = 15;
                    txtClientName.LayoutParameters = p_t;
                    txtClientName.SetTextColor(Android.Graphics.Color.Black);
                    txtClientName.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    txtClientName.Gravity = GravityFlags.Center;
                    txtClientName.SetBackgroundResource(Resource.Drawable.border2);
                    //END

                    //MAP RATE BUTTON
                    Button btnSetMultiplier = new Button(Context);
                    btnSetMultiplier.Text = "MAP RATE";
                    btnSetMultiplier.SetWidth(200);
                    btnSetMultiplier.SetHeight(50);
                    btnSetMultiplier.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    btnSetMultiplier.Gravity = GravityFlags.Center;
                    btnSetMultiplier.TextSize = 15;
                    btnSetMultiplier.SetBackgroundResource(Resource.Drawable.border3);
                    btnSetMultiplier.LayoutParameters = p_t;

                    //EDIT CLIENT BUTTON
                    Button btnEditClient = new Button(Context);
                    btnEditClient.Text = "✎EDIT";
                    btnEditClient.SetWidth(150);
                    btnEditClient.SetHeight(50);
                    btnEditClient.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    btnEditClient.Gravity = GravityFlags.Center;
                    btnEditClient.TextSize = 15;
                    btnEditClient.SetBackgroundResource(Resource.Drawable.border4);
                    btnEditClient.LayoutParameters = p_t;

                    //END
                
                    tblClientDetailsRow.AddView(txtClientName);
                    tblClientDetailsRow.AddView(btnSetMultiplier);
                    tblClientDetailsRow.AddView(btnEditClient);
                    tblClientDetails.AddView(tblClientDetailsRow);

                    // A fresh copy per iteration is needed because a C# for loop shares one
                    // variable a across iterations. A lambda capturing a directly would see its
                    // final value, so with three clients every button would read index 3, past the
                    // end of ClientList.
                    int clientIndex = a;
                    btnEditClient.Click += (sender, e) =>
                    {
                        int b = clientIndex;
                        Bundle bundle = new Bundle();
                        bundle.PutInt("PK_ClientId", ClientList[b].PK_ClientId);
                        bundle.PutInt("FK_DealerId", ClientList[b].FK_DealerId);
                        bundle.PutString("ClientName", ClientList[b].ClientName);
                        bundle.PutString("UserId", ClientList[b].UserId);
                        bundle.PutString("Password", ClientList[b].Password);
                        bundle.PutString("PhoneNumbers", ClientList[b].PhoneNumbers);
                        bundle.PutByte("Commission", ClientList[b].Commission);
                        bundle.PutBoolean("IsActive", ClientList[b].IsActive);
                        bundle.PutInt("AvailableCreditPoints", ClientList[b].AvailableCreditPoints);

                        Fragment fragment = new ClientMaster();
                        fragment.Arguments = bundle;
                        var transaction = FragmentManager.BeginTransaction();
                        transaction.Replace(Resource.Id.fragmentcontainer, fragment);
                        transaction.Commit();
                    };

            // Uses the same helper as OnTextChanged, so rate mapping opens the right client
            // whether the row came from this first load or from a filtered redraw.
            btnSetMultiplier.Click += (sender, e) => OpenClientSetMultiplier(clientIndex);
        }
                // Set only after every row exists, so the flag means the table has been filled
                // once.
                IsContestPopulated = true;
                progress.Hide();
            }
        }

        /// <summary>
        /// Opens the rate mapping of the client at that position in ClientList. Only ID and name
        /// are needed to map rates; ClientSetMultiplierMaster reads them from its arguments.
        /// </summary>
        void OpenClientSetMultiplier(int clientIndex)
        {
            Bundle bundle = new Bundle();
            bundle.PutInt("PK_ClientId", ClientList[clientIndex].PK_ClientId);
            bundle.PutString("ClientName", ClientList[clientIndex].ClientName);

            // Replaces this list in the shared container the same way the edit and add paths do,
            // with no back stack entry.
            Fragment fragment = new ClientSetMultiplierMaster();
            fragment.Arguments = bundle;
            var transaction = FragmentManager.BeginTransaction();
            transaction.Replace(Resource.Id.fragmentcontainer, fragment);
            transaction.Commit();
        }
    }
}
