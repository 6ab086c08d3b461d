/*
 * Lists all dealers from the database as rows of a name button and a MODIFY button, filters them
 * by name as the user types, and opens the multiplier master fragment for the chosen dealer.
 * OnCreateView inflates the layout and registers the fragment as the search box's text watcher.
 * OnResume fetches the list once, guarded by IsContestPopulated, and builds the rows.
 * OnTextChanged clears the table and rebuilds it from the same cached list. Each MODIFY handler
 * captures its row's dealer id and passes that id and the name in a bundle to
 * DealerSetMultiplierMaster, replacing the frame layout content.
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

namespace AccountingContestManagementSystem
{
    class DealerListForSetMultiplier : Android.Support.V4.App.Fragment, ITextWatcher
    {

        Android.Views.View v;
        TableLayout tblDealerDetails;
        TableRow tblDealerDetailsRow;
        /// <summary>
        /// Null until the fetch in OnResume returns; the search handler and every MODIFY handler
        /// read it.
        /// </summary>
        System.Collections.Generic.List<sqlDatabaseClass.DealerMasterListDM> DealerList;
        ProgressDialog progress;
        EditText txtSearchDealer;
        /// <summary>
        /// Set after the first build, so later resumes neither fetch again nor add a second set of
        /// rows.
        /// </summary>
        bool IsContestPopulated;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public void AfterTextChanged(IEditable s)
        {

        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {
        }

        /// <summary>
        /// Clears the table and rebuilds only the dealers whose names contain the search text,
        /// ignoring case. An empty search shows all. It does nothing until DealerList is loaded.
        /// </summary>
        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            if (DealerList == null) return;
            tblDealerDetails.RemoveAllViews();
            for (int i = 0; i < DealerList.Count; i++)
            {
                if (string.IsNullOrEmpty(txtSearchDealer.Text) || DealerList[i].DealerName.ToUpper().Contains(txtSearchDealer.Text.ToUpper()))
                {

                    tblDealerDetailsRow = new TableRow(Context);
                    tblDealerDetailsRow.WeightSum = 2;
                    // Both buttons share this lp with weight 1 over the row's weight sum of 2, so
                    // each gets half the row.
                    Android.Widget.TableRow.LayoutParams lp = new Android.Widget.TableRow.LayoutParams(Android.Widget.TableRow.LayoutParams.MatchParent, Android.Widget.TableRow.LayoutParams.MatchParent);
                    lp.Weight = 1;

                    Android.Widget.Button txtDealerName = new Android.Widget.Button(Context);
                    txtDealerName.Text = DealerList[i].DealerName;
                    txtDealerName.SetWidth(500);
                    txtDealerName.SetHeight(50);
                    txtDealerName.TextSize = 15;
                    txtDealerName.LayoutParameters = lp;
                    txtDealerName.SetTextColor(Android.Graphics.Color.Black);
                    txtDealerName.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    txtDealerName.Gravity = Android.Views.GravityFlags.Center;
                    txtDealerName.SetBackgroundResource(Resource.Drawable.custom_button_with_shadow);

                    Android.Widget.Button btnModify = new Android.Widget.Button(Context);
                    btnModify.Text = "✎MODIFY";
                    btnModify.SetWidth(150);
                    btnModify.SetHeight(50);
                    btnModify.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    btnModify.Gravity = Android.Views.GravityFlags.Center;
                    btnModify.TextSize = 15;
                    btnModify.SetBackgroundResource(Resource.Drawable.custom_button_edittextDate);
                    btnModify.LayoutParameters = lp;

                    tblDealerDetailsRow.AddView(txtDealerName);
                    tblDealerDetailsRow.AddView(btnModify);
                    // Rows use the same background colour here as in OnResume, so filtered rows
                    // look like the originals.
                    tblDealerDetailsRow.SetBackgroundColor(Android.Graphics.Color.Rgb(0, 172, 240));
                    tblDealerDetails.AddView(tblDealerDetailsRow);

                    // Copying the id into a local gives each handler its own value; a handler that
                    // captured i would see the value the shared loop variable has when the loop
                    // ends.
                    int dealerId = DealerList[i].PK_DealerId;
                    btnModify.Click += (sender, e) =>
                    {
                        // The dealer is found by id, and break stops any further transactions.
                        for (int j = 0; j < DealerList.Count; j++)
                        {
                            if (DealerList[j].PK_DealerId == dealerId)
                            {
                                Bundle bundle = new Bundle();
                                bundle.PutInt("PK_DealerId", DealerList[j].PK_DealerId);
                                bundle.PutString("DealerName", DealerList[j].DealerName);

                                Android.Support.V4.App.Fragment fragment_SetMultiplierMaster = new DealerSetMultiplierMaster();
                                fragment_SetMultiplierMaster.Arguments = bundle;
                                Android.Support.V4.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                                transaction.Replace(Resource.Id.framelayout_createSale, fragment_SetMultiplierMaster);
                                transaction.Commit();
                                break;
                            }
                        }

                        return;
                    };
                }
            }
        }



        /// <summary>
        /// Reads no arguments. It only inflates the layout, wires the search and clear controls,
        /// and sets a fixed action bar title.
        /// </summary>
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {

            v = inflater.Inflate(Resource.Layout.DealersList, container, false);
            tblDealerDetails = v.FindViewById<TableLayout>(Resource.Id.tblDealerDetails);

            txtSearchDealer = v.FindViewById<Android.Widget.EditText>(Resource.Id.txtSearchDealer);
            // Registering the fragment as the watcher routes every edit to OnTextChanged.
            txtSearchDealer.AddTextChangedListener(this);

            Android.Widget.Button btnClearSearchText = v.FindViewById<Android.Widget.Button>(Resource.Id.btnClearSearchText);

            btnClearSearchText.Click += delegate {
                // Setting empty text fires OnTextChanged, which then lists every dealer again.
                txtSearchDealer.Text = string.Empty;
            };

            Android.Views.View additionOption = inflater.Inflate(Resource.Layout.Empty, container, false);
            // The cast requires the host activity to be an AppCompatActivity.
            var activity = ((AppCompatActivity)this.Activity).SupportActionBar;
            activity.Title = "SET MULTIPLIER";
            return v;
        }

        /// <summary>
        /// async void, so the rows are built in the continuation after GetAllDealerAnd returns; the
        /// dialog is hidden only after all rows exist and the flag is set.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();
            if (!IsContestPopulated)
            {
                progress = new Android.App.ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
                progress.SetMessage("Please wait...");
                progress.SetIcon(Resource.Drawable.loading);
                progress.SetCancelable(false); // disable dismiss by tapping outside of the dialog
                progress.Show();

                // The list is used as fetched, so the rows follow its order and every dealer in it
                // gets a row.
                DealerList = await sqlDatabaseClass.GetAllDealerAnd();

                for (int i = 0; i < DealerList.Count; i++)
                {

                    tblDealerDetailsRow = new TableRow(Context);
                    tblDealerDetailsRow.WeightSum = 2;
                    // Same layout as in OnTextChanged: one shared lp with weight 1 on each of the
                    // two buttons.
                    Android.Widget.TableRow.LayoutParams lp = new Android.Widget.TableRow.LayoutParams(Android.Widget.TableRow.LayoutParams.MatchParent, Android.Widget.TableRow.LayoutParams.MatchParent);
                    lp.Weight = 1;

                    Android.Widget.Button txtDealerName = new Android.Widget.Button(Context);
                    txtDealerName.Text = DealerList[i].DealerName;
                    txtDealerName.SetWidth(500);
                    txtDealerName.SetHeight(50);
                    txtDealerName.TextSize = 15;

                    txtDealerName.LayoutParameters = lp;
                    txtDealerName.SetTextColor(Android.Graphics.Color.Black);
                    txtDealerName.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    txtDealerName.Gravity = Android.Views.GravityFlags.Center;
                    txtDealerName.SetBackgroundResource(Resource.Drawable.custom_button_with_shadow);

                    Android.Widget.Button btnModify = new Android.Widget.Button(Context);
                    btnModify.Text = "✎MODIFY";
                    btnModify.SetWidth(150);
                    btnModify.SetHeight(50);

                    btnModify.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    btnModify.Gravity = Android.Views.GravityFlags.Center;
                    btnModify.TextSize = 15;
                    btnModify.SetBackgroundResource(Resource.Drawable.custom_button_edittextDate);
                    btnModify.LayoutParameters = lp;


                    tblDealerDetailsRow.AddView(txtDealerName);
                    tblDealerDetailsRow.AddView(btnModify);
                    tblDealerDetailsRow.SetBackgroundColor(Android.Graphics.Color.Rgb(0, 172, 240));
                    tblDealerDetails.AddView(tblDealerDetailsRow);

                    // Captured per row so that each MODIFY button opens its own dealer, as in
                    // OnTextChanged.
                    int dealerId = DealerList[i].PK_DealerId;
                    btnModify.Click += (sender, e) =>
                    {
                        // Looks the dealer up by the captured id, and break limits each tap to one
                        // transaction even if ids repeat.
                        for (int j = 0; j < DealerList.Count; j++)
                        {
                            if (DealerList[j].PK_DealerId == dealerId)
                            {
                                Bundle bundle = new Bundle();
                                bundle.PutInt("PK_DealerId", DealerList[j].PK_DealerId);
                                bundle.PutString("DealerName", DealerList[j].DealerName);

                                Android.Support.V4.App.Fragment fragment_SetMultiplierMaster = new DealerSetMultiplierMaster();
                                fragment_SetMultiplierMaster.Arguments = bundle;
                                Android.Support.V4.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                                transaction.Replace(Resource.Id.framelayout_createSale, fragment_SetMultiplierMaster);
                                // Replace is committed without a back-stack entry, so the master
                                // fragment takes over framelayout_createSale.
                                transaction.Commit();
                                break;
                            }
                        }

                        return;
                    };
                }
                IsContestPopulated = true;
                progress.Hide();
            }
        }
    }
}
