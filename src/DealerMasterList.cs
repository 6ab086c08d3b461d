/*
 * Lists all dealers as table rows of name, edit and delete buttons, filters them by name as the
 * user types, and opens DealerMaster to add or edit a dealer. OnResume loads the dealers once per
 * instance through sqlDatabaseClass.GetAllDealerAnd into DealerList and builds the rows.
 * OnTextChanged, registered as the search box's text watcher, clears the rows and rebuilds them
 * from that same list. Edit passes a dealer's fields in a Bundle whose keys DealerMaster reads
 * back, and delete asks for confirmation before calling DeleteDealerAndDrawDetailsAnd. Every
 * navigation replaces the content of flFragment, and a successful delete shows a new instance so
 * the list is fetched again.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;
using Android.Support.V4.App;
using Android.Content;
using Android.Support.V4.View;
using Android.App;
using EDMTDialog;
using Java.Lang;

using AccountingContestManagementSystem.DataBaseLayer;
using static AccountingContestManagementSystem.DataBaseLayer.sqlDatabaseClass;
using Android.Support.V7.App;
using ES.DMoral.ToastyLib;
using Android.Widget;
using Android.App;
using EDMTDialog;






namespace AccountingContestManagementSystem
{
    /// <summary>
    /// Implements ITextWatcher so the fragment itself receives changes to the search box; of the
    /// three callbacks, only OnTextChanged does any work.
    /// </summary>
    class DealerMasterList : Android.Support.V4.App.Fragment, ITextWatcher
    {
        Android.Views.View v;
        /// <summary>
        /// Table with one TableRow per shown dealer. It is emptied and refilled on every change to
        /// the search text.
        /// </summary>
        TableLayout tblDealerDetails;
        /// <summary>
        /// Holds only the row being built. Each new row replaces this reference, and finished rows
        /// stay reachable through the table.
        /// </summary>
        TableRow tblDealerDetailsRow;
        /// <summary>
        /// Dealers from the last successful load. It stays null until OnResume's fetch succeeds,
        /// which keeps OnTextChanged from building rows early. Edit and delete look up dealers here
        /// by name.
        /// </summary>
        List<DealerMasterListDM> DealerList;

        /// <summary>
        /// Spinner reference shared by the load in OnResume and by each confirmed delete; each of
        /// them creates a new dialog and stores it here.
        /// </summary>
        ProgressDialog progress;
        EditText txtSearchDealer;
        /// <summary>
        /// Set after the first successful load, so later OnResume calls on this instance neither
        /// fetch again nor add a second copy of every row. It stays false after a failed load, so
        /// the next resume retries.
        /// </summary>
        bool IsContestPopulated;

        public override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Required by ITextWatcher; nothing is done before or after a change, since filtering
        /// happens in OnTextChanged.
        /// </summary>
        public void AfterTextChanged(IEditable s)
        {
        }

        public void BeforeTextChanged(ICharSequence s, int start, int count, int after)
        {
        }

        /// <summary>
        /// Runs on every edit of the search box, including when the clear button empties it. It
        /// rebuilds the table from DealerList rather than hiding rows.
        /// </summary>
        public void OnTextChanged(ICharSequence s, int start, int before, int count)
        {
            // The text can change before the dealers have loaded or after a failed load; without a
            // list there is nothing to filter.
            if (DealerList == null)
                return;
            // Old rows and their click handlers are dropped before the matching rows are built
            // again.
            tblDealerDetails.RemoveAllViews();
            for (int i = 0; i < DealerList.Count; i++)
            {
                // An empty search shows every dealer. Otherwise the test is a case-insensitive
                // substring match on the name, since both sides are upper-cased. For example, "th"
                // becomes "TH" and matches a dealer named "Northside", upper-cased to "NORTHSIDE".
                if (string.IsNullOrEmpty(txtSearchDealer.Text.ToString()) || DealerList[i].DealerName.ToUpper().Contains(txtSearchDealer.Text.ToString().ToUpper()))

                {
                    tblDealerDetailsRow = new TableRow(Context);
                    tblDealerDetailsRow.WeightSum = 3f;
                    // One LayoutParams with weight 1 is shared by all three buttons, against the
                    // row's WeightSum of 3.
                    TableRow.LayoutParams lp = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                    lp.Weight = 1;


                    // The name cell is a Button too. Its text is the key the edit and delete
                    // handlers later use to find the dealer.
                    Button txtDealerName = new Button(Context);
                    txtDealerName.Text = DealerList[i].DealerName;
                    txtDealerName.SetWidth(500);
                    txtDealerName.SetHeight(50);
                    txtDealerName.TextSize = 15;
                    txtDealerName.LayoutParameters = lp;
                    txtDealerName.SetTextColor(Color.Black);
                    txtDealerName.SetTypeface(null, TypefaceStyle.Bold);
                    txtDealerName.Gravity = GravityFlags.Center;
                    txtDealerName.SetBackgroundResource(Resource.Layout.layoutBorder5mm);

                    Button txtEdit = new Button(Context);
                    txtEdit.Text = "✎EDIT";
                    txtEdit.SetWidth(150);
                    txtEdit.SetHeight(50);
                    txtEdit.SetTypeface(null, TypefaceStyle.Bold);
                    txtEdit.Gravity = GravityFlags.Center;
                    txtEdit.TextSize = 15;
                    txtEdit.SetBackgroundResource(Resource.Layout.layoutrounded);
                    txtEdit.LayoutParameters = lp;

                    Button txtDelete = new Button(Context);
                    txtDelete.Text = "X DELETE";
                    txtDelete.SetWidth(200);
                    txtDelete.SetHeight(50);
                    txtDelete.SetTypeface(null, TypefaceStyle.Bold);
                    txtDelete.Gravity = GravityFlags.Center;
                    txtDelete.TextSize = 15;
                    txtDelete.SetBackgroundResource(Resource.Layout.layout_button_red);
                    txtDelete.LayoutParameters = lp;




                    tblDealerDetailsRow.AddView(txtDealerName);
                    tblDealerDetailsRow.AddView(txtEdit);
                    tblDealerDetailsRow.AddView(txtDelete);
                    tblDealerDetailsRow.SetBackgroundColor(Color.Rgb(0, 172, 240));
                    tblDealerDetails.AddView(tblDealerDetailsRow);



                    // The handler captures this row's name button, not the index i, and scans
                    // DealerList for the first dealer with exactly that name. If two dealers share
                    // a name, the earlier one is always opened.
                    txtEdit.Click += (sender, e) =>
                    {
                        for (int j = 0; j < DealerList.Count; j++)
                        {
                            if (txtDealerName.Text == DealerList[j].DealerName)
                            {
                                // Keys and value types here must match what
                                // DealerMaster.OnCreateView reads. A missing or misspelled key
                                // leaves that field at its default (0, null or false) on the form.
                                Bundle bundle = new Bundle();
                                bundle.PutInt("PK_DealerId", DealerList[j].PK_DealerId);
                                bundle.PutString("DealerName", DealerList[j].DealerName);
                                bundle.PutString("UserId", DealerList[j].UserId);
                                bundle.PutString("Password", DealerList[j].Password);
                                bundle.PutString("PhoneNumber", DealerList[j].PhoneNumber);
                                bundle.PutByte("commission", DealerList[j].commission);
                                bundle.PutBoolean("status", DealerList[j].status);
                                bundle.PutString("PhoneNumberSMS", DealerList[j].PhoneNumberSMS);
                                bundle.PutBoolean("WalletUnlimitedStatus", DealerList[j].WalletUnlimitedStatus);
                                bundle.PutBoolean("IsDenaWork", DealerList[j].IsDenaWork);

                                // Arguments are attached before the transaction, so DealerMaster
                                // can read them when its view is created.
                                Android.Support.V4.App.Fragment newFragment = new DealerMaster();
                                newFragment.Arguments = bundle;

                                Android.Support.V4.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                                ft.Replace(Resource.Id.flFragment, newFragment);
                                ft.Commit();
                                break;
                            }
                        }
                    };




                    // Delete needs confirmation. The dialog cannot be dismissed by tapping outside
                    // it, and CANCEL closes it with no action.
                    txtDelete.Click += (sender, e) =>
                    {
                        new Android.Support.V7.App.AlertDialog.Builder(Context)
                                   .SetPositiveButton("CONFIRM", async (sent, args) =>
                                   {
                                       // The spinner blocks the screen while the delete call runs.
                                       progress = new ProgressDialog(Context);
                                       progress.Indeterminate = true;
                                       progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                                       progress.SetMessage("Please wait...");
                                       progress.SetIcon(Resource.Drawable.loading);
                                       progress.SetCancelable(false);
                                       progress.Show();
                                       try
                                       {
                                           // Same name lookup as Edit: only the first dealer whose
                                           // name equals this row's text is sent, and the loop
                                           // then ends whatever the result.
                                           for (int j = 0; j < DealerList.Count; j++)
                                           {
                                               if (txtDealerName.Text == DealerList[j].DealerName)
                                               {
                                                   int PK_DealerId = DealerList[j].PK_DealerId;
                                                   string DealerName = DealerList[j].DealerName;


                                                   // Sends the matched dealer's id and name. The first
                                                   // row of the result carries IsSuccess and Msg.
                                                   var DeleteDealerAndDrawDetailsAnd = await sqlDatabaseClass.DeleteDealerAndDrawDetailsAnd(PK_DealerId, DealerName);

                                                   var result = DeleteDealerAndDrawDetailsAnd;

                                                   // On success, the spinner is hidden, the message
                                                   // shown and a new list instance shown, whose
                                                   // OnResume fetches the dealers again. The return
                                                   // skips the Hide at the end, which has already run.
                                                   if (Convert.ToBoolean(result.Rows[0]["IsSuccess"]))
                                                   {
                                                       progress.Hide();
                                                       Toasty.Success(this.Context, result.Rows[0]["Msg"].ToString(), 4).Show();
                                                       Android.Support.V4.App.Fragment newFragment = new DealerMasterList();
                                                       Android.Support.V4.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                                                       ft.Replace(Resource.Id.flFragment, newFragment);
                                                       ft.Commit();
                                                       return;
                                                   }
                                                   else
                                                   {
                                                       // On failure, this list stays as it is and the loop
                                                       // ends; the spinner is hidden after the try block.
                                                       Toasty.Error(this.Context, result.Rows[0]["Msg"].ToString(), 4).Show();
                                                       break;
                                                   }


                                               }
                                           }
                                       }
                                       catch (System.Exception ex)
                                       {
                                           // Any exception from the lookup or the call is shown as
                                           // an error toast, and control still reaches the Hide
                                           // below.
                                           Toasty.Error(this.Context, ex.Message, 4).Show();
                                       }

                                       // Reached on failure, on an exception, or when no dealer
                                       // name matches.
                                       progress.Hide();

                                   })
                                   .SetNegativeButton("CANCEL", (sent, args) =>

                                   {

                                   })

                                    .SetMessage("Dealer and Dealer-Multipliers associated to all contest will be deleted?")
                                    .SetTitle("Transection Alert")
                                      .SetCancelable(false)
                                      .SetIcon(Resource.Drawable.loading)
                                     .Show();
                    };
                }
               
            }
        }

        /// <summary>
        /// Inflates the layout, hooks up the search box, the add and clear buttons, and sets the
        /// title. The rows are built in OnResume, not here.
        /// </summary>
        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            v = inflater.Inflate(Resource.Layout.mydealerlist, container, false);

            tblDealerDetails = v.FindViewById<TableLayout>(Resource.Id.tblDealerDetails);
            txtSearchDealer = v.FindViewById<EditText>(Resource.Id.txtSearchDealer);
            // This fragment is the watcher, so every text change calls OnTextChanged above.
            txtSearchDealer.AddTextChangedListener(this);

            Button btnAdd = v.FindViewById<Button>(Resource.Id.btnAdd);

            // Add opens an empty DealerMaster. Id 0 marks a new dealer, commission starts at 10,
            // status and wallet-unlimited start checked, and IsDenaWork starts unchecked. IsVIP
            // has no key, so its box starts unchecked.
            btnAdd.Click += (sender, e) =>
            {
                Bundle bundle = new Bundle();
                bundle.PutInt("PK_DealerId", 0);
                bundle.PutString("DealerName", string.Empty);
                bundle.PutString("UserId", string.Empty);
                bundle.PutString("Password", string.Empty);
                bundle.PutString("PhoneNumber", string.Empty);
                bundle.PutByte("commission", 10);
                bundle.PutBoolean("status", true);
                bundle.PutString("PhoneNumberSMS", string.Empty);
                bundle.PutBoolean("WalletUnlimitedStatus", true);
                bundle.PutBoolean("IsDenaWork", false);

                Android.Support.V4.App.Fragment newFragment = new DealerMaster();
                newFragment.Arguments = bundle;

                Android.Support.V4.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                ft.Replace(Resource.Id.flFragment, newFragment);
                ft.Commit();
            };

            Button btnClearSearch = v.FindViewById<Button>(Resource.Id.btnClearSearch);

            // Emptying the text fires OnTextChanged, which then shows every dealer again.
            btnClearSearch.Click += (sender, e) =>
            {
                txtSearchDealer.Text = string.Empty;
            };


            Android.Views.View tableHeader = inflater.Inflate(Resource.Layout.dealersheader, container, false);

            ((AppCompatActivity)Activity).SupportActionBar.Title = "DEALER MASTER";


            return v;
        }

        /// <summary>
        /// Runs on every resume but does its work only while IsContestPopulated is false, so coming
        /// back to this same instance keeps its rows without a new fetch.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();
            if (!IsContestPopulated)
            {
                progress = new ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.SetMessage("Please wait...");
                progress.SetIcon(Resource.Drawable.loading);
                progress.SetCancelable(false);
                progress.Show();


                // On failure, the spinner is hidden, the error shown and the method returns with
                // the flag unset and DealerList unchanged, so the next resume tries again.
                try
                {
                    DealerList = await sqlDatabaseClass.GetAllDealerAnd();
                }
                catch (System.Exception ex)
                {
                    progress.Hide();
                    Toasty.Error(this.Context, ex.Message, 4).Show();
                    return;
                }

                // Builds one row per dealer in list order with no filter; the search box is not
                // read here.
                for (int i = 0; i < DealerList.Count; i++)
                {
                    // Each row is built the same way as in OnTextChanged: name, edit and delete
                    // buttons sharing one weight-1 LayoutParams in a row with WeightSum 3.
                    tblDealerDetailsRow = new TableRow(Context);
                    tblDealerDetailsRow.WeightSum = 3f;
                    TableRow.LayoutParams lp = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                    lp.Weight = 1;


                    Button txtDealerName = new Button(Context);
                    txtDealerName.Text = DealerList[i].DealerName;
                    txtDealerName.SetWidth(500);
                    txtDealerName.SetHeight(50);
                    txtDealerName.TextSize = 15;
                    txtDealerName.LayoutParameters = lp;
                    txtDealerName.SetTextColor(Color.Black);
                    txtDealerName.SetTypeface(null, TypefaceStyle.Bold);
                    txtDealerName.Gravity = GravityFlags.Center;
                    txtDealerName.SetBackgroundResource(Resource.Layout.layoutBorder5mm);

                    Button txtEdit = new Button(Context);
                    txtEdit.Text = "✎EDIT";
                    txtEdit.SetWidth(150);
                    txtEdit.SetHeight(50);
                    txtEdit.SetTypeface(null, TypefaceStyle.Bold);
                    txtEdit.Gravity = GravityFlags.Center;
                    txtEdit.TextSize = 15;
                    txtEdit.SetBackgroundResource(Resource.Layout.layoutrounded);
                    txtEdit.LayoutParameters = lp;

                    Button txtDelete = new Button(Context);
                    txtDelete.Text = "X DELETE";
                    txtDelete.SetWidth(200);
                    txtDelete.SetHeight(50);
                    txtDelete.SetTypeface(null, TypefaceStyle.Bold);
                    txtDelete.Gravity = GravityFlags.Center;
                    txtDelete.TextSize = 15;
                    txtDelete.SetBackgroundResource(Resource.Layout.layout_button_red);
                    txtDelete.LayoutParameters = lp;




                    tblDealerDetailsRow.AddView(txtDealerName);
                    tblDealerDetailsRow.AddView(txtEdit);
                    tblDealerDetailsRow.AddView(txtDelete);
                    tblDealerDetailsRow.SetBackgroundColor(Color.Rgb(0, 172, 240));
                    tblDealerDetails.AddView(tblDealerDetailsRow);



                    // Opens DealerMaster for the first dealer whose name equals this row's text,
                    // filling the same bundle keys DealerMaster reads.
                    txtEdit.Click += (sender, e) =>
                    {
                        for (int j = 0; j < DealerList.Count; j++)
                        {
                            if (txtDealerName.Text == DealerList[j].DealerName)
                            {
                                Bundle bundle = new Bundle();
                                bundle.PutInt("PK_DealerId", DealerList[j].PK_DealerId);
                                bundle.PutString("DealerName", DealerList[j].DealerName);
                                bundle.PutString("UserId", DealerList[j].UserId);
                                bundle.PutString("Password", DealerList[j].Password);
                                bundle.PutString("PhoneNumber", DealerList[j].PhoneNumber);
                                bundle.PutByte("commission", DealerList[j].commission);
                                bundle.PutBoolean("status", DealerList[j].status);
                                bundle.PutString("PhoneNumberSMS", DealerList[j].PhoneNumberSMS);
                                bundle.PutBoolean("WalletUnlimitedStatus", DealerList[j].WalletUnlimitedStatus);
                                bundle.PutBoolean("IsDenaWork", DealerList[j].IsDenaWork);

                                Android.Support.V4.App.Fragment newFragment = new DealerMaster();
                                newFragment.Arguments = bundle;

                                Android.Support.V4.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                                ft.Replace(Resource.Id.flFragment, newFragment);
                                ft.Commit();
                                break;
                            }
                        }
                    };

                    // A confirmed delete works as in OnTextChanged: lookup by name and one call,
                    // then either a new list on success or an error toast followed by hiding the
                    // spinner.
                    txtDelete.Click += (sender, e) =>
                    {
                        new Android.Support.V7.App.AlertDialog.Builder(Context)
                                   .SetPositiveButton("CONFIRM", async (sent, args) =>
                                   {
                                       progress = new ProgressDialog(Context);
                                       progress.Indeterminate = true;
                                       progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                                       progress.SetMessage("Please wait...");
                                       progress.SetIcon(Resource.Drawable.loading);
                                       progress.SetCancelable(false);
                                       progress.Show();
                                       try
                                       {

                                           for (int j = 0; j < DealerList.Count; j++)
                                           {
                                               if (txtDealerName.Text == DealerList[j].DealerName)
                                               {
                                                   int PK_DealerId = DealerList[j].PK_DealerId;
                                                   string DealerName = DealerList[j].DealerName;


                                                   var DeleteDealerAndDrawDetailsAnd = await sqlDatabaseClass.DeleteDealerAndDrawDetailsAnd(PK_DealerId, DealerName);

                                                   var result = DeleteDealerAndDrawDetailsAnd;

                                                   if (Convert.ToBoolean(result.Rows[0]["IsSuccess"]))
                                                   {
                                                       progress.Hide();
                                                       Toasty.Success(this.Context, result.Rows[0]["Msg"].ToString(), 4).Show();
                                                       Android.Support.V4.App.Fragment newFragment = new DealerMasterList();
                                                       Android.Support.V4.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                                                       ft.Replace(Resource.Id.flFragment, newFragment);
                                                       ft.Commit();
                                                       return;
                                                   }
                                                   else
                                                   {
                                                       Toasty.Error(this.Context, result.Rows[0]["Msg"].ToString(), 4).Show();
                                                       break;
                                                   }

                                               }
                                           }
                                       }
                                       catch (System.Exception ex)
                                       {
                                           Toasty.Error(this.Context, ex.Message, 4).Show();
                                       }
                                       progress.Hide();

                                   })
                                   .SetNegativeButton("CANCEL", (sent, args) =>

                                   {

                                   })

                                .SetMessage("Dealer and Dealer-Multipliers associated to all contest will be deleted?")
                                .SetTitle("Transection Alert")
                                  .SetCancelable(false)
                                  .SetIcon(Resource.Drawable.loading)
                                 .Show();
                    };
                }



                // Marks this instance as loaded before the spinner goes away. An empty DealerList
                // still counts as loaded and leaves the table empty.
                IsContestPopulated = true;
                progress.Hide();
            }
        }




    }
}
