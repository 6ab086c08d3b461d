/*
 * Screen for splitting ("cutting") a contest's bets. The user picks a current contest and a cut
 * dealer, loads the combined per-number amounts of chosen dealers into 100 boxes for numbers 00 to
 * 99, adjusts them, and submits a per-number breakdown as XML through sqlDatabaseClass.
 * OnCreateView builds the view and wires every button and box, and OnResume then fills the contest
 * spinner. A contest choice loads its cut dealers. The Check Dealers button opens a checklist
 * whose submit fills the boxes and stores the query result in dsCutting. The entry-type spinner
 * uses that DataSet for the cut/add popup and the max/min 20 lists. The boxes, the IsDataLoad
 * flag, checkedDealersId and the single dialog field are shared by all handlers, so bulk writes
 * must set IsDataLoad first.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AccountingContestManagementSystem.DataBaseLayer;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;
using ES.DMoral.ToastyLib;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Android.Support.V7.App;
using Xamarin.Essentials;
using AlertDialog = Android.App.AlertDialog;

namespace AccountingContestManagementSystem
{
    class cuttingContest : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Root view inflated in OnCreateView. Every main-screen lookup goes through it, so
        /// fillContestSpinner, the spinners and calculateAmount only work after OnCreateView has
        /// run, which the fragment lifecycle guarantees before OnResume.
        /// </summary>
        View v;
        /// <summary>
        /// Ids of the dealers ticked in the dealer dialog, each with a comma in front, e.g. ",4,9".
        /// It is empty when none are chosen. It is cleared on every contest change, sent as is with
        /// CONFIRM, and split again to re-tick boxes when the dialog is reopened.
        /// </summary>
        string checkedDealersId = string.Empty;
        /// <summary>
        /// Entry-type spinner filled from the action_list array resource. Its selection is handled
        /// by spinner_ItemSelected, which matches on the item text.
        /// </summary>
        Spinner sppinerentrytype;
        /// <summary>
        /// One box per two-digit number: the digits in the field name are the number, and
        /// txtNumber00 holds 00. The arrays built in the methods list them from 00 to 99, so index
        /// i is always the box for number i.
        /// </summary>
        private EditText txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09, txtNumber10;
        private EditText txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20;
        private EditText txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30;
        private EditText txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40;
        private EditText txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50;
        private EditText txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59, txtNumber60;
        private EditText txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69, txtNumber70;
        private EditText txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79, txtNumber80;
        private EditText txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90;
        private EditText txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99, txtNumber00;
        private static DataTable bet_details = new DataTable();
        /// <summary>
        /// One progress dialog field reused by every operation. Each operation replaces it with a
        /// new instance before showing it, so a later Hide acts on the most recent one.
        /// </summary>
        ProgressDialog progress;
        /// <summary>
        /// Becomes true only once the contest query returns at least one contest. While it is
        /// false, every OnResume queries again.
        /// </summary>
        bool IsContestPopulated;

        /// <summary>
        /// Backing list for the contest spinner. Spinner position p maps to currentContests[p - 1],
        /// because position 0 is the "--CONTEST--" placeholder.
        /// </summary>
        List<DataBaseLayer.sqlDatabaseClass.CurrentContest> currentContests;
        /// <summary>
        /// Backing list for the cut dealer spinner, with the same one-off offset as the contest
        /// list because of the "--CUT DEALER--" placeholder.
        /// </summary>
        List<CutDealerDetails> cutDealerDetails;
        Spinner sppinerContest, sppinerCutDealer;
        /// <summary>
        /// Holds the basis, commission, multiple, name and id of the chosen cut dealer. The CONFIRM
        /// handler reads these values for its per-number calculation.
        /// </summary>
        CutDealerDetails cutDealerMultipleDtl;
        /// <summary>
        /// While true, the text-change handlers of the 100 boxes skip calculateAmount. Code that
        /// writes many boxes sets it first, so the total is not recomputed once per box, and then
        /// computes the total once itself.
        /// </summary>
        bool IsDataLoad;

        /// <summary>
        /// Dealer checklist view. delarClicked inflates it fresh each time, and the Check Dealers
        /// handler adds one row per dealer to its table.
        /// </summary>
        View CutDealerList;
        TableLayout tblDealerDetails;
        TableRow tblDealerDetailsRow;
        /// <summary>
        /// Result of the cutting query for the chosen dealers. Table 0 gives per-number values for
        /// the boxes, and tables 1 and 2 feed the max and min 20 lists. Null means nothing has been
        /// loaded, which the entry-type spinner checks before opening any popup.
        /// </summary>
        DataSet dsCutting;
        View cutValues, max20Points;
        TableLayout tblMax20PointsDetails;
        TableRow tblMax20PointsDetailsRow;
        View min20Points;
        TableLayout tblMin20PointsDetails;
        TableRow tblMin20PointsDetailsRow;
        /// <summary>
        /// Shared by the dealer, cut value, max 20 and min 20 popups. Each popup assigns it when
        /// created, and its buttons hide whichever dialog was assigned last.
        /// </summary>
        AlertDialog dialog;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Async void lifecycle override: it shows a non-cancelable spinner, loads the open
        /// contests the first time (or until one is found), and hides the spinner after the await
        /// returns.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();
            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(Resource.Drawable.loading);
            progress.SetCancelable(false);
            progress.Show();
            if (!IsContestPopulated)
            {
                currentContests = new List<DataBaseLayer.sqlDatabaseClass.CurrentContest>();
                currentContests = await DataBaseLayer.sqlDatabaseClass.GetCurrentContestAsync();
                if (currentContests.Count > 0)
                {
                    IsContestPopulated = true;
                }
                // Runs even when zero contests came back, so the spinner still gets its
                // placeholder item. The flag stays false in that case, so the next resume queries
                // again.
                fillContestSpinner(currentContests);
            }
            progress.Hide();
        }

        /// <summary>
        /// Builds an array with the placeholder first and each contest's DrawName after it. For
        /// example, three contests give four items, and picking item 2 selects currentContests[1].
        /// It then attaches the selection handler, resets the total to 0 and empties the boxes.
        /// </summary>
        void fillContestSpinner(List<DataBaseLayer.sqlDatabaseClass.CurrentContest> currentContests)
        {
            sppinerContest = v.FindViewById<Spinner>(Resource.Id.sppinerContest);
            string[] contestListArr = new string[currentContests.Count + 1];
            contestListArr[0] = "--CONTEST--";
            for (int i = 0; i < currentContests.Count; i++)
            {
                contestListArr[i + 1] = currentContests[i].DrawName;
            }
            var adapter = new ArrayAdapter<string>(Context, Resource.Layout.support_simple_spinner_dropdown_item, contestListArr);
            sppinerContest.Adapter = adapter;
            // Runs on every contest selection, including the placeholder. It first drops all state
            // tied to the previous contest: boxes, loaded DataSet, total and ticked dealers. This
            // is so no figures from one draw can be submitted against another.
            sppinerContest.ItemSelected += async (sender, args) =>
            {
                IsDataLoad = true;
                // The boxes are cleared under IsDataLoad so their handlers do not recompute; the
                // explicit calculateAmount(null) below then sets the total once, to 0 for empty
                // boxes.
                EmptyAllTextBoxes();
                IsDataLoad = false;
                // Clearing dsCutting makes the entry-type actions answer "Please search entries
                // first." until dealers are loaded again for the new contest.
                dsCutting = null;
                calculateAmount(null);
                checkedDealersId = string.Empty;
                if (sppinerContest.SelectedItemPosition != 0)
                {
                    progress = new ProgressDialog(Context);
                    progress.Indeterminate = true;
                    progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progress.SetMessage("Please wait...");
                    progress.SetCancelable(false);
                    progress.Show();
                    // Cut dealers are fetched by the contest's DrawName, not its PK_DrawId, which
                    // the other queries use.
                    cutDealerDetails = await DataBaseLayer.sqlDatabaseClass.GetCutDealerListByDraw(currentContests[sppinerContest.SelectedItemPosition - 1].DrawName);
                    // Rebuilding the dealer adapter sets its selection back to the placeholder, so
                    // a dealer must be chosen again for each contest.
                    fillCutDealerSpinner();
                    progress.Hide();
                }
                else
                {
                    // With the placeholder chosen, the dealer spinner shows only its own
                    // placeholder, so CONFIRM refuses to submit.
                    EmptyCutDealerSpinner();
                }
            };
            TextView txtResult = v.FindViewById<TextView>(Resource.Id.txtResult);
            // Starting value for the total before any box is filled.
            txtResult.Text = "0";
            IsDataLoad = true;
            EmptyAllTextBoxes();
            IsDataLoad = false;
            // The title always uses the DrawDate of the first contest in the list, not of the one
            // selected later.
            if (currentContests.Count > 0)
            {
                ((AppCompatActivity)base.Activity).SupportActionBar.Title = "CUT | " + currentContests[0].DrawDate;
            }
        }

        /// <summary>
        /// Replaces the dealer spinner's adapter with a single placeholder item, so
        /// SelectedItemPosition is 0 and the CONFIRM check fails with "Please select cut dealer.".
        /// </summary>
        void EmptyCutDealerSpinner()
        {
            sppinerCutDealer = v.FindViewById<Spinner>(Resource.Id.sppinerCutDealer);
            string[] dealerListArr = new string[1];
            dealerListArr[0] = "--CUT DEALER--";
            var adapter = new ArrayAdapter<string>(Context, Resource.Layout.support_simple_spinner_dropdown_item, dealerListArr);
            sppinerCutDealer.Adapter = adapter;
        }

        /// <summary>
        /// Same placeholder-first scheme as the contest spinner: position p &gt; 0 maps to
        /// cutDealerDetails[p - 1]. It also attaches the handler that copies the chosen dealer's
        /// settings into cutDealerMultipleDtl.
        /// </summary>
        void fillCutDealerSpinner()
        {
            sppinerCutDealer = v.FindViewById<Spinner>(Resource.Id.sppinerCutDealer);
            string[] dealerListArr = new string[cutDealerDetails.Count + 1];
            dealerListArr[0] = "--CUT DEALER--";
            for (int i = 0; i < cutDealerDetails.Count; i++)
            {
                dealerListArr[i + 1] = cutDealerDetails[i].CutDealerName;
            }
            var adapter = new ArrayAdapter<string>(Context, Resource.Layout.support_simple_spinner_dropdown_item, dealerListArr);
            sppinerCutDealer.Adapter = adapter;
            sppinerCutDealer.ItemSelected += (sender, args) =>
            {
                // A fresh object is made on every selection, so choosing the placeholder leaves it
                // with default values. CONFIRM refuses the placeholder.
                cutDealerMultipleDtl = new CutDealerDetails();
                if (sppinerCutDealer.SelectedItemPosition != 0)
                {
                    ((AppCompatActivity)base.Activity).SupportActionBar.Title = cutDealerDetails[sppinerCutDealer.SelectedItemPosition - 1].CutDealerName
                        + " | " + currentContests[0].DrawDate;
                    // Each field is copied from the list entry into the fresh object. Later edits
                    // of cutDealerMultipleDtl therefore do not change cutDealerDetails.
                    cutDealerMultipleDtl.basis = cutDealerDetails[sppinerCutDealer.SelectedItemPosition - 1].basis;
                    cutDealerMultipleDtl.commission = cutDealerDetails[sppinerCutDealer.SelectedItemPosition - 1].commission;
                    cutDealerMultipleDtl.CutDealerName = cutDealerDetails[sppinerCutDealer.SelectedItemPosition - 1].CutDealerName;
                    cutDealerMultipleDtl.multiple = cutDealerDetails[sppinerCutDealer.SelectedItemPosition - 1].multiple;
                    cutDealerMultipleDtl.PK_CutDealerId = cutDealerDetails[sppinerCutDealer.SelectedItemPosition - 1].PK_CutDealerId;
                }
                else
                {
                    ((AppCompatActivity)base.Activity).SupportActionBar.Title = "CUT | " + currentContests[0].DrawDate;
                }
            };
        }

        /// <summary>
        /// Inflates the cutting layout and stores it in v. It wires the entry-type spinner, finds
        /// the 100 boxes, attaches a recalculating text handler to each, and wires the CONFIRM and
        /// Check Dealers buttons. It returns the view for the fragment.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Android.OS.Bundle arguments = this.Arguments;
            v = inflater.Inflate(Resource.Layout.cuttingContest, container, false);
            sppinerentrytype = v.FindViewById<Spinner>(Resource.Id.sppinerentrytype);
            // The handler is attached before the adapter is set; spinner_ItemSelected acts only on
            // the three action texts it knows.
            sppinerentrytype.ItemSelected += new System.EventHandler<AdapterView.ItemSelectedEventArgs>(spinner_ItemSelected);
            ArrayAdapter adapter = ArrayAdapter.CreateFromResource(
                    Context, Resource.Array.action_list, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            sppinerentrytype.Adapter = adapter;

            // Each field is looked up by the resource id of the same name. The id and field must
            // match, or a box's amount is read for the wrong number.
            txtNumber01 = v.FindViewById<EditText>(Resource.Id.txtNumber01);
            txtNumber02 = v.FindViewById<EditText>(Resource.Id.txtNumber02);
            txtNumber03 = v.FindViewById<EditText>(Resource.Id.txtNumber03);
            txtNumber04 = v.FindViewById<EditText>(Resource.Id.txtNumber04);
            txtNumber05 = v.FindViewById<EditText>(Resource.Id.txtNumber05);
            txtNumber06 = v.FindViewById<EditText>(Resource.Id.txtNumber06);
            txtNumber07 = v.FindViewById<EditText>(Resource.Id.txtNumber07);
            txtNumber08 = v.FindViewById<EditText>(Resource.Id.txtNumber08);
            txtNumber09 = v.FindViewById<EditText>(Resource.Id.txtNumber09);
            txtNumber10 = v.FindViewById<EditText>(Resource.Id.txtNumber10);
            txtNumber11 = v.FindViewById<EditText>(Resource.Id.txtNumber11);
            txtNumber12 = v.FindViewById<EditText>(Resource.Id.txtNumber12);
            txtNumber13 = v.FindViewById<EditText>(Resource.Id.txtNumber13);
            txtNumber14 = v.FindViewById<EditText>(Resource.Id.txtNumber14);
            txtNumber15 = v.FindViewById<EditText>(Resource.Id.txtNumber15);
            txtNumber16 = v.FindViewById<EditText>(Resource.Id.txtNumber16);
            txtNumber17 = v.FindViewById<EditText>(Resource.Id.txtNumber17);
            txtNumber18 = v.FindViewById<EditText>(Resource.Id.txtNumber18);
            txtNumber19 = v.FindViewById<EditText>(Resource.Id.txtNumber19);
            txtNumber20 = v.FindViewById<EditText>(Resource.Id.txtNumber20);
            txtNumber21 = v.FindViewById<EditText>(Resource.Id.txtNumber21);
            txtNumber22 = v.FindViewById<EditText>(Resource.Id.txtNumber22);
            txtNumber23 = v.FindViewById<EditText>(Resource.Id.txtNumber23);
            txtNumber24 = v.FindViewById<EditText>(Resource.Id.txtNumber24);
            txtNumber25 = v.FindViewById<EditText>(Resource.Id.txtNumber25);
            txtNumber26 = v.FindViewById<EditText>(Resource.Id.txtNumber26);
            txtNumber27 = v.FindViewById<EditText>(Resource.Id.txtNumber27);
            txtNumber28 = v.FindViewById<EditText>(Resource.Id.txtNumber28);
            txtNumber29 = v.FindViewById<EditText>(Resource.Id.txtNumber29);
            txtNumber30 = v.FindViewById<EditText>(Resource.Id.txtNumber30);
            txtNumber31 = v.FindViewById<EditText>(Resource.Id.txtNumber31);
            txtNumber32 = v.FindViewById<EditText>(Resource.Id.txtNumber32);
            txtNumber33 = v.FindViewById<EditText>(Resource.Id.txtNumber33);
            txtNumber34 = v.FindViewById<EditText>(Resource.Id.txtNumber34);
            txtNumber35 = v.FindViewById<EditText>(Resource.Id.txtNumber35);
            txtNumber36 = v.FindViewById<EditText>(Resource.Id.txtNumber36);
            txtNumber37 = v.FindViewById<EditText>(Resource.Id.txtNumber37);
            txtNumber38 = v.FindViewById<EditText>(Resource.Id.txtNumber38);
            txtNumber39 = v.FindViewById<EditText>(Resource.Id.txtNumber39);
            txtNumber40 = v.FindViewById<EditText>(Resource.Id.txtNumber40);
            txtNumber41 = v.FindViewById<EditText>(Resource.Id.txtNumber41);
            txtNumber42 = v.FindViewById<EditText>(Resource.Id.txtNumber42);
            txtNumber43 = v.FindViewById<EditText>(Resource.Id.txtNumber43);
            txtNumber44 = v.FindViewById<EditText>(Resource.Id.txtNumber44);
            txtNumber45 = v.FindViewById<EditText>(Resource.Id.txtNumber45);
            txtNumber46 = v.FindViewById<EditText>(Resource.Id.txtNumber46);
            txtNumber47 = v.FindViewById<EditText>(Resource.Id.txtNumber47);
            txtNumber48 = v.FindViewById<EditText>(Resource.Id.txtNumber48);
            txtNumber49 = v.FindViewById<EditText>(Resource.Id.txtNumber49);
            txtNumber50 = v.FindViewById<EditText>(Resource.Id.txtNumber50);
            txtNumber51 = v.FindViewById<EditText>(Resource.Id.txtNumber51);
            txtNumber52 = v.FindViewById<EditText>(Resource.Id.txtNumber52);
            txtNumber53 = v.FindViewById<EditText>(Resource.Id.txtNumber53);
            txtNumber54 = v.FindViewById<EditText>(Resource.Id.txtNumber54);
            txtNumber55 = v.FindViewById<EditText>(Resource.Id.txtNumber55);
            txtNumber56 = v.FindViewById<EditText>(Resource.Id.txtNumber56);
            txtNumber57 = v.FindViewById<EditText>(Resource.Id.txtNumber57);
            txtNumber58 = v.FindViewById<EditText>(Resource.Id.txtNumber58);
            txtNumber59 = v.FindViewById<EditText>(Resource.Id.txtNumber59);
            txtNumber60 = v.FindViewById<EditText>(Resource.Id.txtNumber60);
            txtNumber61 = v.FindViewById<EditText>(Resource.Id.txtNumber61);
            txtNumber62 = v.FindViewById<EditText>(Resource.Id.txtNumber62);
            txtNumber63 = v.FindViewById<EditText>(Resource.Id.txtNumber63);
            txtNumber64 = v.FindViewById<EditText>(Resource.Id.txtNumber64);
            txtNumber65 = v.FindViewById<EditText>(Resource.Id.txtNumber65);
            txtNumber66 = v.FindViewById<EditText>(Resource.Id.txtNumber66);
            txtNumber67 = v.FindViewById<EditText>(Resource.Id.txtNumber67);
            txtNumber68 = v.FindViewById<EditText>(Resource.Id.txtNumber68);
            txtNumber69 = v.FindViewById<EditText>(Resource.Id.txtNumber69);
            txtNumber70 = v.FindViewById<EditText>(Resource.Id.txtNumber70);
            txtNumber71 = v.FindViewById<EditText>(Resource.Id.txtNumber71);
            txtNumber72 = v.FindViewById<EditText>(Resource.Id.txtNumber72);
            txtNumber73 = v.FindViewById<EditText>(Resource.Id.txtNumber73);
            txtNumber74 = v.FindViewById<EditText>(Resource.Id.txtNumber74);
            txtNumber75 = v.FindViewById<EditText>(Resource.Id.txtNumber75);
            txtNumber76 = v.FindViewById<EditText>(Resource.Id.txtNumber76);
            txtNumber77 = v.FindViewById<EditText>(Resource.Id.txtNumber77);
            txtNumber78 = v.FindViewById<EditText>(Resource.Id.txtNumber78);
            txtNumber79 = v.FindViewById<EditText>(Resource.Id.txtNumber79);
            txtNumber80 = v.FindViewById<EditText>(Resource.Id.txtNumber80);
            txtNumber81 = v.FindViewById<EditText>(Resource.Id.txtNumber81);
            txtNumber82 = v.FindViewById<EditText>(Resource.Id.txtNumber82);
            txtNumber83 = v.FindViewById<EditText>(Resource.Id.txtNumber83);
            txtNumber84 = v.FindViewById<EditText>(Resource.Id.txtNumber84);
            txtNumber85 = v.FindViewById<EditText>(Resource.Id.txtNumber85);
            txtNumber86 = v.FindViewById<EditText>(Resource.Id.txtNumber86);
            txtNumber87 = v.FindViewById<EditText>(Resource.Id.txtNumber87);
            txtNumber88 = v.FindViewById<EditText>(Resource.Id.txtNumber88);
            txtNumber89 = v.FindViewById<EditText>(Resource.Id.txtNumber89);
            txtNumber90 = v.FindViewById<EditText>(Resource.Id.txtNumber90);
            txtNumber91 = v.FindViewById<EditText>(Resource.Id.txtNumber91);
            txtNumber92 = v.FindViewById<EditText>(Resource.Id.txtNumber92);
            txtNumber93 = v.FindViewById<EditText>(Resource.Id.txtNumber93);
            txtNumber94 = v.FindViewById<EditText>(Resource.Id.txtNumber94);
            txtNumber95 = v.FindViewById<EditText>(Resource.Id.txtNumber95);
            txtNumber96 = v.FindViewById<EditText>(Resource.Id.txtNumber96);
            txtNumber97 = v.FindViewById<EditText>(Resource.Id.txtNumber97);
            txtNumber98 = v.FindViewById<EditText>(Resource.Id.txtNumber98);
            txtNumber99 = v.FindViewById<EditText>(Resource.Id.txtNumber99);
            txtNumber00 = v.FindViewById<EditText>(Resource.Id.txtNumber00);

            // Each handler reads IsDataLoad when its text actually changes, not when it is
            // attached. So it is the flag's value at edit time that decides whether the total is
            // recomputed.
            IsDataLoad = true;
            // Typing in a box recomputes the whole total. The sender is passed along, but
            // calculateAmount always sums all 100 boxes regardless of which one changed.
            txtNumber01.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber02.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber03.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber04.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber05.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber06.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber07.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber08.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber09.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            // The same handler is repeated for every box. A box added to the layout needs its own
            // handler here and an entry in each 100-item array, or its amount is ignored.
            txtNumber10.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber11.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber12.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber13.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber14.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber15.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber16.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber17.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber18.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber19.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber20.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber21.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber22.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber23.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber24.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber25.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber26.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber27.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber28.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber29.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber30.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber31.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber32.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber33.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber34.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber35.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber36.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber37.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber38.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber39.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber40.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber41.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber42.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber43.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber44.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber45.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber46.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber47.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber48.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber49.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber50.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber51.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber52.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber53.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber54.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber55.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber56.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber57.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber58.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber59.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber60.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber61.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber62.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber63.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber64.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber65.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber66.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber67.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber68.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber69.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber70.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber71.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber72.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber73.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber74.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber75.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber76.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber77.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber78.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber79.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber80.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber81.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber82.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber83.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber84.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber85.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber86.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber87.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber88.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber89.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber90.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber91.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber92.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber93.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber94.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber95.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber96.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber97.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber98.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            txtNumber99.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            // Box 00 is wired last here, but it sits at index 0 in every array, so its amount
            // belongs to number 0.
            txtNumber00.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((EditText)sender);
                }
            };
            // From here on, user typing in any box updates txtResult immediately.
            IsDataLoad = false;

            // The CONFIRM flow asks for confirmation, then computes one CutPointsDetails per
            // number from the boxes and the chosen dealer's settings, and posts them as XML.
            Button btnConfirm = v.FindViewById<Button>(Resource.Id.btnConfirm);
            btnConfirm.Click += (sender, e) =>
            {
                try
                {
                    // The placeholder position means no cut dealer; without one,
                    // cutDealerMultipleDtl has no settings for the calculation.
                    if (sppinerCutDealer.SelectedItemPosition == 0)
                    {
                        Toasty.Error(Context, "Please select cut dealer.", 4).Show();
                        return;
                    }
                    Android.Support.V7.App.AlertDialog.Builder alert = new Android.Support.V7.App.AlertDialog.Builder(Context);
                    // Runs only when the user taps CONFIRM in the question dialog. It executes
                    // later, outside the try block around it, so exceptions inside it are not
                    // caught there.
                    alert.SetPositiveButton("CONFIRM", async (sent, args) =>
                    {
                        progress = new ProgressDialog(Context);
                        progress.Indeterminate = true;
                        progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                        progress.SetMessage("Your transection is being processed, please wait...");
                        progress.SetCancelable(false);
                        progress.Show();

                        // Always returns exactly 100 rows, row i being number i with empty boxes
                        // as 0, which lets the loop below index rows 0 to 99 directly.
                        DataTable betDetails = await getBetEntriesInDatatable();
                        CutEntriesAndDealerDetails cutEntriesAndDealerDetails = new CutEntriesAndDealerDetails();
                        cutEntriesAndDealerDetails.cutDealerDetails = this.cutDealerMultipleDtl;
                        // The total comes from txtResult, which calculateAmount keeps as the sum
                        // of all boxes. The text is therefore the grand bet total, not the amount
                        // of one number.
                        double totalBetAmount = Convert.ToDouble(v.FindViewById<TextView>(Resource.Id.txtResult).Text);
                        List<CutPointsDetails> cutPointsDetails = new List<CutPointsDetails>();
                        double pureAmount = 00;
                        // For each number, the amount is multiplied by the dealer's multiple and
                        // added to commission percent of the total; that sum is taken from the
                        // total, and basis percent of the result is then removed. Example: total
                        // 1000, amount 50, multiple 90, commission 10, basis 5 gives 1000 - (4500
                        // + 100) = -3600, then -3600 - (-180) = -3420.
                        for (int i = 0; i < 100; i++)
                        {
                            pureAmount = totalBetAmount - (Convert.ToDouble(betDetails.Rows[i]["Amount"]) * cutDealerMultipleDtl.multiple
                                + (totalBetAmount * (Convert.ToDouble(cutDealerMultipleDtl.commission) / 100)));
                            pureAmount -= pureAmount * (Convert.ToDouble(cutDealerMultipleDtl.basis) / 100);
                            CutPointsDetails cpdtls = new CutPointsDetails();
                            // value keeps the raw amount, and k_single shows it with its
                            // multiplied form. For example, an amount of 50 with multiple 90 gives
                            // "50(4500)".
                            cpdtls.value = betDetails.Rows[i]["Amount"].ToString();
                            // The number is written as i without padding, so number 05 is sent as
                            // "5".
                            cpdtls.Number = i.ToString();
                            cpdtls.pl_value = pureAmount.ToString();
                            cpdtls.total = totalBetAmount.ToString();
                            cpdtls.k_single = betDetails.Rows[i]["Amount"].ToString() + "(" + Convert.ToString(Convert.ToDouble(betDetails.Rows[i]["Amount"]) * cutDealerMultipleDtl.multiple) + ")";
                            cutPointsDetails.Add(cpdtls);
                        }
                        cutEntriesAndDealerDetails.cutPointsDetails = cutPointsDetails;
                        // Json.NET serializes the object and turns the JSON into an XML document
                        // under a RootNode element; the list becomes repeated cutPointsDetails
                        // elements, one per number.
                        string xml = JsonConvert.DeserializeXmlNode(JsonConvert.SerializeObject(cutEntriesAndDealerDetails), "RootNode").OuterXml;
                        // The result string is read as "message|code": the part after the first
                        // '|' decides success ("1") or failure, and the part before it is shown to
                        // the user.
                        string result = await DataBaseLayer.sqlDatabaseClass.CutEntryDetailsInsertAnd(currentContests[sppinerContest.SelectedItemPosition - 1].PK_DrawId, checkedDealersId, xml);
                        progress.Hide();
                        if (result.Split('|').ElementAt(1) == "1")
                        {
                            Toasty.Success(Context, result.Split('|').ElementAt(0), 4).Show();
                            // Moving the contest spinner back to its placeholder fires the contest
                            // handler, which clears the boxes, the total, dsCutting and the dealer
                            // choice after a successful submit.
                            sppinerContest.SetSelection(0);
                        }
                        else
                        {
                            Toasty.Error(Context, result.Split('|').ElementAt(0), 4).Show();
                        }
                        System.GC.Collect();
                    });
                    // Cancel only closes the question; nothing has been read or sent at that
                    // point.
                    alert.SetNegativeButton("CANCEL", (sent, args) =>
                    {
                    });
                    // This local dialog is separate from the dialog field, so showing it does not
                    // replace the popup the field refers to.
                    Dialog dialog = alert.SetMessage("Do you want to submit?")
                        .SetTitle("Transection Alert")
                        .SetCancelable(false)
                        .SetIcon(Resource.Drawable.loading)
                        .Show();
                }
                catch (Exception ex)
                {
                    // Catches only errors from checking the dealer and building the question
                    // dialog, and shows the message as a toast.
                    Toasty.Error(Context, ex.Message.ToString(), 4).Show();
                }
            };
            // Focus starts on box 01, the first box wired above.
            txtNumber01.RequestFocus();
            // Must follow the inflation above, since it finds the Check Dealers button through v.
            initializeDealerClick();
            return v;
        }

        /// <summary>
        /// Inflates a fresh dealer checklist so rows from an earlier opening do not remain, and
        /// wires its check-all, submit and cancel buttons. The Check Dealers handler calls it
        /// before its contest check, then fills the table and shows the dialog.
        /// </summary>
        void delarClicked()
        {
            CutDealerList = LayoutInflater.Inflate(Resource.Layout.cuttingFilterDealerLayout, null);
            Button btnDealerSubmit = CutDealerList.FindViewById<Button>(Resource.Id.btnDealerSubmit);
            Button btnCancelDeler = CutDealerList.FindViewById<Button>(Resource.Id.btnCancelDeler);
            var cbCheckAll = CutDealerList.FindViewById<CheckBox>(Resource.Id.cbCheckAll);
            cbCheckAll.Click += (sender, e) =>
            {
                // Each row has a hidden id TextView at child 0 and the dealer's checkbox at child
                // 1, as built in initializeDealerClick. Check-all copies its own state to every
                // row.
                for (int rowLoaded = 0; rowLoaded < this.tblDealerDetails.ChildCount; rowLoaded++)
                {
                    TableRow rowOfAccount = (TableRow)tblDealerDetails.GetChildAt(rowLoaded);
                    CheckBox checkBoxinLoadedTable = (CheckBox)rowOfAccount.GetChildAt(1);
                    checkBoxinLoadedTable.Checked = cbCheckAll.Checked;
                }
            };
            btnDealerSubmit.Click += async (sender, e) =>
            {
                try
                {
                    progress = new ProgressDialog(Context);
                    progress.Indeterminate = true;
                    progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progress.SetMessage("Loading is Progress...");
                    progress.SetCancelable(false);
                    progress.Show();
                    // The dealer list is rebuilt from scratch on every submit, so unticked dealers
                    // drop out of it.
                    checkedDealersId = string.Empty;
                    for (int rowLoaded = 0; rowLoaded < this.tblDealerDetails.ChildCount; rowLoaded++)
                    {
                        TableRow rowOfAccount = (TableRow)tblDealerDetails.GetChildAt(rowLoaded);
                        TextView txtAccountNumber = (TextView)rowOfAccount.GetChildAt(0);
                        CheckBox checkBox = (CheckBox)rowOfAccount.GetChildAt(1);
                        if (checkBox.Checked)
                        {
                            // Each ticked id is appended with a leading comma. Ticking dealers 4
                            // and 9 gives ",4,9", and that string goes unchanged to the query and
                            // to CONFIRM.
                            checkedDealersId += "," + txtAccountNumber.Text;
                        }
                    }
                    // With nothing ticked, the dialog stays open so the user can pick dealers
                    // again.
                    if (String.IsNullOrEmpty(checkedDealersId))
                    {
                        Toasty.Error(Context, "No Record Found.", 4).Show();
                        progress.Hide();
                        return;
                    }
                    // IsDataLoad is raised before the boxes are emptied and refilled. Both the
                    // success and the error path lower it again.
                    IsDataLoad = true;
                    // Clearing first makes every number missing from the query result show as an
                    // empty box instead of a previous value.
                    EmptyAllTextBoxes();
                    EditText[] editTextJantriArr = new EditText[] {
                        this.txtNumber00, this.txtNumber01, this.txtNumber02, this.txtNumber03, this.txtNumber04, this.txtNumber05, this.txtNumber06, this.txtNumber07, this.txtNumber08, this.txtNumber09,
                        this.txtNumber10, this.txtNumber11, this.txtNumber12, this.txtNumber13, this.txtNumber14, this.txtNumber15, this.txtNumber16, this.txtNumber17, this.txtNumber18, this.txtNumber19,
                        this.txtNumber20, this.txtNumber21, this.txtNumber22, this.txtNumber23, this.txtNumber24, this.txtNumber25, this.txtNumber26, this.txtNumber27, this.txtNumber28, this.txtNumber29,
                        this.txtNumber30, this.txtNumber31, this.txtNumber32, this.txtNumber33, this.txtNumber34, this.txtNumber35, this.txtNumber36, this.txtNumber37, this.txtNumber38, this.txtNumber39,
                        this.txtNumber40, this.txtNumber41, this.txtNumber42, this.txtNumber43, this.txtNumber44, this.txtNumber45, this.txtNumber46, this.txtNumber47, this.txtNumber48, this.txtNumber49,
                        this.txtNumber50, this.txtNumber51, this.txtNumber52, this.txtNumber53, this.txtNumber54, this.txtNumber55, this.txtNumber56, this.txtNumber57, this.txtNumber58, this.txtNumber59,
                        this.txtNumber60, this.txtNumber61, this.txtNumber62, this.txtNumber63, this.txtNumber64, this.txtNumber65, this.txtNumber66, this.txtNumber67, this.txtNumber68, this.txtNumber69,
                        this.txtNumber70, this.txtNumber71, this.txtNumber72, this.txtNumber73, this.txtNumber74, this.txtNumber75, this.txtNumber76, this.txtNumber77, this.txtNumber78, this.txtNumber79,
                        this.txtNumber80, this.txtNumber81, this.txtNumber82, this.txtNumber83, this.txtNumber84, this.txtNumber85, this.txtNumber86, this.txtNumber87, this.txtNumber88, txtNumber89,
                        this.txtNumber90, this.txtNumber91, this.txtNumber92, this.txtNumber93, this.txtNumber94, this.txtNumber95, this.txtNumber96, this.txtNumber97, this.txtNumber98, this.txtNumber99};
                    // The query uses the selected contest's PK_DrawId and the comma-prefixed
                    // dealer ids. Its DataSet is kept in dsCutting for the entry-type actions.
                    dsCutting = await sqlDatabaseClass.GetBetDetailsForCuttingSubmitAnd(currentContests[sppinerContest.SelectedItemPosition - 1].PK_DrawId, checkedDealersId);
                    if (dsCutting.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < dsCutting.Tables[0].Rows.Count; i++)
                        {
                            // The "number" column is used as the index into the 00 to 99 array,
                            // and a cal_value of "0" is shown as an empty box. For example, a row
                            // with number 7 and cal_value 120 sets txtNumber07 to "120".
                            editTextJantriArr[Convert.ToInt32(dsCutting.Tables[0].Rows[i]["number"])].Text =
                                dsCutting.Tables[0].Rows[i]["cal_value"].ToString() == "0" ? string.Empty : dsCutting.Tables[0].Rows[i]["cal_value"].ToString();
                        }
                        // One total is computed after the bulk fill, since the box handlers were
                        // suppressed during it.
                        calculateAmount(null);
                    }
                    else
                    {
                        // dsCutting is still set here even though table 0 is empty, so the ADD/CUT
                        // action remains available.
                        Toasty.Error(Context, "No Record Found.", 4).Show();
                    }
                    progress.Hide();
                    // Hides the dialog held by the shared field, which at this point is the dealer
                    // checklist.
                    dialog.Hide();
                    IsDataLoad = false;
                }
                catch (Exception ex)
                {
                    Toasty.Error(Context, ex.Message.ToString(), 4).Show();
                    progress.Hide();
                    dialog.Hide();
                    IsDataLoad = false;
                }
            };
            btnCancelDeler.Click += (sender, e) =>
            {
                // Clears the dealer rows before hiding. Any exception from the clear is ignored,
                // so the dialog is still hidden.
                try
                { this.tblDealerDetails.RemoveAllViews(); }
                catch { }
                dialog.Hide();
            };
        }

        /// <summary>
        /// Prompts for a whole number. Submit lowers every filled box by that amount, while Add
        /// raises each by that percentage. An empty amount is refused with a toast and the popup
        /// stays open.
        /// </summary>
        void cutValueViewPopUp()
        {
            cutValues = LayoutInflater.Inflate(Resource.Layout.cutValueFilterLayout, null);
            EditText txtCutAmount = cutValues.FindViewById<EditText>(Resource.Id.txtCutAmount);
            Button btnSubmitCutValue = cutValues.FindViewById<Button>(Resource.Id.btnSubmitCutValue);
            Button btnAddValue = cutValues.FindViewById<Button>(Resource.Id.btnAddValue);
            Button btnCancelCutValue = cutValues.FindViewById<Button>(Resource.Id.btnCancelCutValue);
            btnSubmitCutValue.Click += (sender, e) =>
            {
                if (String.IsNullOrEmpty(txtCutAmount.Text))
                {
                    Toasty.Error(Context, "Please enter cut amount.", 4).Show();
                    return;
                }
                // The text is converted with Convert.ToInt32, so the amount must be a whole
                // number.
                cuttingFromTextBoxes(Convert.ToInt32(txtCutAmount.Text));
                dialog.Hide();
            };
            btnAddValue.Click += (sender, e) =>
            {
                if (String.IsNullOrEmpty(txtCutAmount.Text))
                {
                    Toasty.Error(Context, "Please enter cut amount.", 4).Show();
                    return;
                }
                addingInTextBoxes(Convert.ToInt32(txtCutAmount.Text));
                dialog.Hide();
            };
            btnCancelCutValue.Click += (sender, e) =>
            {
                dialog.Hide();
            };
            AlertDialog.Builder alert = new AlertDialog.Builder(Context);
            alert.SetView(cutValues);
            // The shared dialog field now points at this popup, so the three buttons above hide
            // it.
            dialog = alert.Create();
            dialog.SetCancelable(false);
            dialog.Show();
            // Focus goes to the amount field so the user can type straight away.
            txtCutAmount.RequestFocus();
        }

        /// <summary>
        /// Raises each filled box by addAmount percent using integer division, then rounds down to
        /// a multiple of 5. For example, 130 with 10 gives 130 + 13 = 143, which becomes 140. Empty
        /// boxes and "0" boxes are left unchanged.
        /// </summary>
        void addingInTextBoxes(int addAmount)
        {
            EditText[] editTextJantriArr = new EditText[] {
                this.txtNumber00, this.txtNumber01, this.txtNumber02, this.txtNumber03, this.txtNumber04, this.txtNumber05, this.txtNumber06, this.txtNumber07, this.txtNumber08, this.txtNumber09,
                this.txtNumber10, this.txtNumber11, this.txtNumber12, this.txtNumber13, this.txtNumber14, this.txtNumber15, this.txtNumber16, this.txtNumber17, this.txtNumber18, this.txtNumber19,
                this.txtNumber20, this.txtNumber21, this.txtNumber22, this.txtNumber23, this.txtNumber24, this.txtNumber25, this.txtNumber26, this.txtNumber27, this.txtNumber28, this.txtNumber29,
                this.txtNumber30, this.txtNumber31, this.txtNumber32, this.txtNumber33, this.txtNumber34, this.txtNumber35, this.txtNumber36, this.txtNumber37, this.txtNumber38, this.txtNumber39,
                this.txtNumber40, this.txtNumber41, this.txtNumber42, this.txtNumber43, this.txtNumber44, this.txtNumber45, this.txtNumber46, this.txtNumber47, this.txtNumber48, this.txtNumber49,
                this.txtNumber50, this.txtNumber51, this.txtNumber52, this.txtNumber53, this.txtNumber54, this.txtNumber55, this.txtNumber56, this.txtNumber57, this.txtNumber58, this.txtNumber59,
                this.txtNumber60, this.txtNumber61, this.txtNumber62, this.txtNumber63, this.txtNumber64, this.txtNumber65, this.txtNumber66, this.txtNumber67, this.txtNumber68, this.txtNumber69,
                this.txtNumber70, this.txtNumber71, this.txtNumber72, this.txtNumber73, this.txtNumber74, this.txtNumber75, this.txtNumber76, this.txtNumber77, this.txtNumber78, this.txtNumber79,
                this.txtNumber80, this.txtNumber81, this.txtNumber82, this.txtNumber83, this.txtNumber84, this.txtNumber85, this.txtNumber86, this.txtNumber87, this.txtNumber88, txtNumber89,
                this.txtNumber90, this.txtNumber91, this.txtNumber92, this.txtNumber93, this.txtNumber94, this.txtNumber95, this.txtNumber96, this.txtNumber97, this.txtNumber98, this.txtNumber99};
            // The flag stops each write below from recomputing the total.
            IsDataLoad = true;
            for (int i = 0; i < editTextJantriArr.Length; i++)
            {
                if (!String.IsNullOrEmpty(editTextJantriArr[i].Text) && editTextJantriArr[i].Text != "0")
                {
                    int tempVal = Convert.ToInt32(editTextJantriArr[i].Text);
                    // C# % keeps the sign of the dividend, so negative results round toward zero.
                    // For example, 100 with -152 gives 100 - 152 = -52, and -52 - (-2) = -50.
                    editTextJantriArr[i].Text = ((tempVal + (tempVal * addAmount / 100)) - ((tempVal + (tempVal * addAmount / 100)) % 5)).ToString();
                    // Any result at or below zero is blanked, so the box counts as 0 in totals and
                    // submissions.
                    if (Convert.ToInt32(editTextJantriArr[i].Text) <= 0)
                    {
                        editTextJantriArr[i].Text = string.Empty;
                    }
                }
            }
            // Called directly, so it runs even though IsDataLoad is still true. The flag is
            // lowered only after the total has been set.
            calculateAmount(null);
            IsDataLoad = false;
        }

        /// <summary>
        /// Subtracts a flat cutAmount from each filled box, then rounds down to a multiple of 5.
        /// For example, 130 cut by 17 gives 113, which becomes 110. A box of 10 cut by 20 gives -10
        /// and is blanked.
        /// </summary>
        void cuttingFromTextBoxes(int cutAmount)
        {
            EditText[] editTextJantriArr = new EditText[] {
                this.txtNumber00, this.txtNumber01, this.txtNumber02, this.txtNumber03, this.txtNumber04, this.txtNumber05, this.txtNumber06, this.txtNumber07, this.txtNumber08, this.txtNumber09,
                this.txtNumber10, this.txtNumber11, this.txtNumber12, this.txtNumber13, this.txtNumber14, this.txtNumber15, this.txtNumber16, this.txtNumber17, this.txtNumber18, this.txtNumber19,
                this.txtNumber20, this.txtNumber21, this.txtNumber22, this.txtNumber23, this.txtNumber24, this.txtNumber25, this.txtNumber26, this.txtNumber27, this.txtNumber28, this.txtNumber29,
                this.txtNumber30, this.txtNumber31, this.txtNumber32, this.txtNumber33, this.txtNumber34, this.txtNumber35, this.txtNumber36, this.txtNumber37, this.txtNumber38, this.txtNumber39,
                this.txtNumber40, this.txtNumber41, this.txtNumber42, this.txtNumber43, this.txtNumber44, this.txtNumber45, this.txtNumber46, this.txtNumber47, this.txtNumber48, this.txtNumber49,
                this.txtNumber50, this.txtNumber51, this.txtNumber52, this.txtNumber53, this.txtNumber54, this.txtNumber55, this.txtNumber56, this.txtNumber57, this.txtNumber58, this.txtNumber59,
                this.txtNumber60, this.txtNumber61, this.txtNumber62, this.txtNumber63, this.txtNumber64, this.txtNumber65, this.txtNumber66, this.txtNumber67, this.txtNumber68, this.txtNumber69,
                this.txtNumber70, this.txtNumber71, this.txtNumber72, this.txtNumber73, this.txtNumber74, this.txtNumber75, this.txtNumber76, this.txtNumber77, this.txtNumber78, this.txtNumber79,
                this.txtNumber80, this.txtNumber81, this.txtNumber82, this.txtNumber83, this.txtNumber84, this.txtNumber85, this.txtNumber86, this.txtNumber87, this.txtNumber88, txtNumber89,
                this.txtNumber90, this.txtNumber91, this.txtNumber92, this.txtNumber93, this.txtNumber94, this.txtNumber95, this.txtNumber96, this.txtNumber97, this.txtNumber98, this.txtNumber99};
            // The flag stops each write below from recomputing the total.
            IsDataLoad = true;
            for (int i = 0; i < editTextJantriArr.Length; i++)
            {
                if (!String.IsNullOrEmpty(editTextJantriArr[i].Text) && editTextJantriArr[i].Text != "0")
                {
                    int tempVal = Convert.ToInt32(editTextJantriArr[i].Text);
                    editTextJantriArr[i].Text = ((tempVal - cutAmount) - ((tempVal - cutAmount) % 5)).ToString();
                    // Boxes cut to zero or below become empty rather than showing a negative
                    // amount.
                    if (Convert.ToInt32(editTextJantriArr[i].Text) <= 0)
                    {
                        editTextJantriArr[i].Text = string.Empty;
                    }
                }
            }
            // One total recompute after all boxes are cut.
            calculateAmount(null);
            IsDataLoad = false;
        }

        /// <summary>
        /// Wires the Check Dealers button. Its handler shows progress, inflates a fresh checklist,
        /// requires a selected contest, and loads the dealers still available for cutting in that
        /// draw. It then adds one row per dealer and shows the checklist through the shared dialog
        /// field.
        /// </summary>
        void initializeDealerClick()
        {
            Button btnCheckDealers = v.FindViewById<Button>(Resource.Id.btnCheckDealers);

            btnCheckDealers.Click += async (sender, e) =>
            {
                progress = new ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.SetMessage("Loading is Progress...");
                progress.SetCancelable(false);
                progress.Show();

                // Inflation happens before the contest check, so CutDealerList is always the new,
                // empty layout even when the handler stops early.
                delarClicked();
                // The placeholder contest has no PK_DrawId to query with, so the flow stops here.
                if (sppinerContest.SelectedItemPosition == 0)
                {
                    Toasty.Error(Context, "Please select contest.", 4).Show();
                    progress.Hide();
                    return;
                }

                List<DataBaseLayer.sqlDatabaseClass.DealerListForCutting> dealerListForCuttingArr = new List<DataBaseLayer.sqlDatabaseClass.DealerListForCutting>();
                dealerListForCuttingArr = await DataBaseLayer.sqlDatabaseClass.GetRemainingDealerListForCutting(currentContests[sppinerContest.SelectedItemPosition - 1].PK_DrawId);
                // With no dealers left for the draw, only a toast is shown and no dialog opens.
                if (dealerListForCuttingArr.Count <= 0)
                {
                    Toasty.Error(Context, "No Entry Found For Dealer(s).", 4).Show();
                    progress.Hide();
                    return;
                }
                tblDealerDetails = CutDealerList.FindViewById<TableLayout>(Resource.Id.tblDealerDetails);

                for (int i = 0; i < dealerListForCuttingArr.Count; i++)
                {
                    // Each row holds two children in a fixed order: the hidden id TextView first,
                    // the checkbox second. The check-all and submit handlers read them by those
                    // child indexes.
                    tblDealerDetailsRow = new TableRow(Context);
                    tblDealerDetailsRow.WeightSum = 1;

                    TableRow.LayoutParams paramsTextView = new TableRow.LayoutParams(-1, -1);
                    paramsTextView.Weight = 1;

                    TextView txtAccId = new TextView(Context);
                    txtAccId.Text = dealerListForCuttingArr[i].PK_DealerId.ToString();
                    // Zero width, height and text size keep the id in the row without showing it.
                    txtAccId.SetWidth(0);
                    txtAccId.SetHeight(0);
                    txtAccId.TextSize = 0;
                    txtAccId.LayoutParameters = paramsTextView;

                    CheckBox cbDealerName = new CheckBox(Context);
                    cbDealerName.Text = dealerListForCuttingArr[i].DealerName;
                    cbDealerName.SetWidth(1000);
                    cbDealerName.SetHeight(100);
                    cbDealerName.TextSize = 23;
                    cbDealerName.LayoutParameters = paramsTextView;
                    // Splitting ",4,9" on commas gives "", "4" and "9", so dealers ticked at the
                    // last submit are ticked again.
                    if (checkedDealersId.Split(",").Contains(dealerListForCuttingArr[i].PK_DealerId.ToString()))
                    {
                        cbDealerName.Checked = true;
                    }
                    cbDealerName.SetTextColor(Android.Graphics.Color.Black);
                    tblDealerDetailsRow.AddView(txtAccId);
                    tblDealerDetailsRow.AddView(cbDealerName);
                    tblDealerDetailsRow.SetBackgroundColor(Android.Graphics.Color.Rgb(215, 235, 216));
                    tblDealerDetails.AddView(tblDealerDetailsRow);
                }
                progress.Hide();
                AlertDialog.Builder alert = new AlertDialog.Builder(Context);
                alert.SetView(CutDealerList);
                // Assigning the shared field lets the checklist's submit and cancel buttons hide
                // this dialog.
                dialog = alert.Create();
                dialog.SetCancelable(false);
                dialog.Show();
            };
        }

        /// <summary>
        /// Builds, on a thread-pool task, a table with one row per number 0 to 99. Each row holds
        /// the number as text, the box amount as a double, and bet type 1.
        /// </summary>
        Task<DataTable> getBetEntriesInDatatable()
        {
            return Task.Run(() =>
            {
                EditText[] editTextJantriArr = new EditText[] {
                    this.txtNumber00, this.txtNumber01, this.txtNumber02, this.txtNumber03, this.txtNumber04, this.txtNumber05, this.txtNumber06, this.txtNumber07, this.txtNumber08, this.txtNumber09,
                    this.txtNumber10, this.txtNumber11, this.txtNumber12, this.txtNumber13, this.txtNumber14, this.txtNumber15, this.txtNumber16, this.txtNumber17, this.txtNumber18, this.txtNumber19,
                    this.txtNumber20, this.txtNumber21, this.txtNumber22, this.txtNumber23, this.txtNumber24, this.txtNumber25, this.txtNumber26, this.txtNumber27, this.txtNumber28, this.txtNumber29,
                    this.txtNumber30, this.txtNumber31, this.txtNumber32, this.txtNumber33, this.txtNumber34, this.txtNumber35, this.txtNumber36, this.txtNumber37, this.txtNumber38, this.txtNumber39,
                    this.txtNumber40, this.txtNumber41, this.txtNumber42, this.txtNumber43, this.txtNumber44, this.txtNumber45, this.txtNumber46, this.txtNumber47, this.txtNumber48, this.txtNumber49,
                    this.txtNumber50, this.txtNumber51, this.txtNumber52, this.txtNumber53, this.txtNumber54, this.txtNumber55, this.txtNumber56, this.txtNumber57, this.txtNumber58, this.txtNumber59,
                    this.txtNumber60, this.txtNumber61, this.txtNumber62, this.txtNumber63, this.txtNumber64, this.txtNumber65, this.txtNumber66, this.txtNumber67, this.txtNumber68, this.txtNumber69,
                    this.txtNumber70, this.txtNumber71, this.txtNumber72, this.txtNumber73, this.txtNumber74, this.txtNumber75, this.txtNumber76, this.txtNumber77, this.txtNumber78, this.txtNumber79,
                    this.txtNumber80, this.txtNumber81, this.txtNumber82, this.txtNumber83, this.txtNumber84, this.txtNumber85, this.txtNumber86, this.txtNumber87, this.txtNumber88, this.txtNumber89,
                    this.txtNumber90, this.txtNumber91, this.txtNumber92, this.txtNumber93, this.txtNumber94, this.txtNumber95, this.txtNumber96, this.txtNumber97, this.txtNumber98, this.txtNumber99};
                DataTable betdetailsdatatable = new DataTable();
                betdetailsdatatable.Columns.Add("Number", typeof(string));
                betdetailsdatatable.Columns.Add("Amount", typeof(double));
                betdetailsdatatable.Columns.Add("BetTypeId", typeof(byte));
                for (int i = 0; i < editTextJantriArr.Length; i++)
                {
                    // An empty box becomes a 0 row instead of being skipped, so the table always
                    // has exactly 100 rows in number order.
                    if (!String.IsNullOrEmpty(editTextJantriArr[i].Text))//reject empty textbox
                    {
                        // The box text is converted with Convert.ToInt32, so a non-integer entry
                        // makes the task fail and the awaiting CONFIRM callback throws.
                        betdetailsdatatable.Rows.Add(i.ToString(), Convert.ToInt32(editTextJantriArr[i].Text), 1);
                    }
                    else
                    {
                        betdetailsdatatable.Rows.Add(i.ToString(), 0, 1);
                    }
                }
                return betdetailsdatatable;
            });
        }

        /// <summary>
        /// Sums the integer value of all 100 boxes into txtResult, skipping empty ones. The
        /// argument is not read. For example, 05 = 20 and 17 = 35 with the rest empty shows 55. If
        /// a box holds text that does not parse, a toast shows the error and txtResult keeps its
        /// old value.
        /// </summary>
        void calculateAmount(EditText editText)
        {
            try
            {
                TextView txtResult = v.FindViewById<TextView>(Resource.Id.txtResult);

                EditText[] editTextJantriArr = new EditText[] {
                     this.txtNumber00, this.txtNumber01, this.txtNumber02, this.txtNumber03, this.txtNumber04, this.txtNumber05, this.txtNumber06, this.txtNumber07, this.txtNumber08, this.txtNumber09,
                     this.txtNumber10, this.txtNumber11, this.txtNumber12, this.txtNumber13, this.txtNumber14, this.txtNumber15, this.txtNumber16, this.txtNumber17, this.txtNumber18, this.txtNumber19,
                     this.txtNumber20, this.txtNumber21, this.txtNumber22, this.txtNumber23, this.txtNumber24, this.txtNumber25, this.txtNumber26, this.txtNumber27, this.txtNumber28, this.txtNumber29,
                     this.txtNumber30, this.txtNumber31, this.txtNumber32, this.txtNumber33, this.txtNumber34, this.txtNumber35, this.txtNumber36, this.txtNumber37, this.txtNumber38, this.txtNumber39,
                     this.txtNumber40, this.txtNumber41, this.txtNumber42, this.txtNumber43, this.txtNumber44, this.txtNumber45, this.txtNumber46, this.txtNumber47, this.txtNumber48, this.txtNumber49,
                     this.txtNumber50, this.txtNumber51, this.txtNumber52, this.txtNumber53, this.txtNumber54, this.txtNumber55, this.txtNumber56, this.txtNumber57, this.txtNumber58, this.txtNumber59,
                     this.txtNumber60, this.txtNumber61, this.txtNumber62, this.txtNumber63, this.txtNumber64, this.txtNumber65, this.txtNumber66, this.txtNumber67, this.txtNumber68, this.txtNumber69,
                     this.txtNumber70, this.txtNumber71, this.txtNumber72, this.txtNumber73, this.txtNumber74, this.txtNumber75, this.txtNumber76, this.txtNumber77, this.txtNumber78, this.txtNumber79,
                     this.txtNumber80, this.txtNumber81, this.txtNumber82, this.txtNumber83, this.txtNumber84, this.txtNumber85, this.txtNumber86, this.txtNumber87, this.txtNumber88, this.txtNumber89,
                     this.txtNumber90, this.txtNumber91, this.txtNumber92, this.txtNumber93, this.txtNumber94, this.txtNumber95, this.txtNumber96, this.txtNumber97, this.txtNumber98, this.txtNumber99
                 };
                int tempVal = 0;
                for (int i = 0; i < editTextJantriArr.Length; i++)
                {
                    if (!String.IsNullOrEmpty(editTextJantriArr[i].Text))
                    {
                        tempVal += Convert.ToInt32(editTextJantriArr[i].Text);
                    }
                }

                txtResult.Text = tempVal.ToString();
            }
            catch (Exception ex)
            {
                Toasty.Error(Context, ex.Message.ToString(), 4).Show();
            }
            System.GC.Collect();
        }

        /// <summary>
        /// Dispatches on the selected item's text. Each action needs loaded entries, and the
        /// spinner is reset to position 0 afterwards so the same action can be picked again.
        /// </summary>
        void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            switch (spinner.SelectedItem.ToString())
            {
                case "ADD(%)/CUT POINTS":
                    // Cut and add work on whatever is in the boxes. They only require that a
                    // dealer query has run, even if it returned no rows.
                    if (dsCutting != null)
                    {
                        cutValueViewPopUp();
                    }
                    else
                    {
                        Toasty.Error(Context, "Please search entries first.", 4).Show();
                    }
                    spinner.SetSelection(0);
                    break;
                case "MAX 20 POINTS":
                    // The max list opens only when table 1 of the loaded DataSet has rows.
                    if (dsCutting != null && dsCutting.Tables[1].Rows.Count > 0)
                    {
                        cutMax20PointsViewPopUp(dsCutting.Tables[1]);
                    }
                    else
                    {
                        Toasty.Error(Context, "Please search entries first.", 4).Show();
                    }
                    spinner.SetSelection(0);
                    break;
                case "MIN 20 POINTS":
                    // The min list opens only when table 2 of the loaded DataSet has rows.
                    if (dsCutting != null && dsCutting.Tables[2].Rows.Count > 0)
                    {
                        cutMin20PointsViewPopUp(dsCutting.Tables[2]);
                    }
                    else
                    {
                        Toasty.Error(Context, "Please search entries first.", 4).Show();
                    }
                    spinner.SetSelection(0);
                    break;
            }
        }

        /// <summary>
        /// Fills a fresh table with one row per DataRow. The number is on the left and "cal_value |
        /// bet_sum" on the right, for example "120 | 450". The result is shown in a non-cancelable
        /// dialog held by the shared dialog field.
        /// </summary>
        void cutMax20PointsViewPopUp(DataTable dtMaxPoint)
        {
            max20Points = LayoutInflater.Inflate(Resource.Layout.contestCutMax20Points, null);
            Button btnCancelMax20Point = max20Points.FindViewById<Button>(Resource.Id.btnCancelMax20Point);
            tblMax20PointsDetails = max20Points.FindViewById<TableLayout>(Resource.Id.tblMax20PointsDetails);
            for (int i = 0; i < dtMaxPoint.Rows.Count; i++)
            {
                tblMax20PointsDetailsRow = new TableRow(Context);
                tblMax20PointsDetailsRow.WeightSum = 2;

                TableRow.LayoutParams paramsTextView = new TableRow.LayoutParams(-1, -1);
                paramsTextView.Weight = 1;

                TextView txtJantri = new TextView(Context);
                txtJantri.Text = dtMaxPoint.Rows[i]["number"].ToString();
                txtJantri.SetWidth(300);
                txtJantri.SetHeight(100);
                txtJantri.TextSize = 23;
                txtJantri.LayoutParameters = paramsTextView;
                txtJantri.SetTextColor(Android.Graphics.Color.Black);

                TextView txtBetAmount = new TextView(Context);
                txtBetAmount.Text = dtMaxPoint.Rows[i]["cal_value"].ToString() + " | " + dtMaxPoint.Rows[i]["bet_sum"].ToString();
                txtBetAmount.SetWidth(700);
                txtBetAmount.SetHeight(100);
                txtBetAmount.TextSize = 23;
                txtBetAmount.LayoutParameters = paramsTextView;
                txtBetAmount.SetTextColor(Android.Graphics.Color.Black);
                tblMax20PointsDetailsRow.AddView(txtJantri);
                tblMax20PointsDetailsRow.AddView(txtBetAmount);
                tblMax20PointsDetailsRow.SetBackgroundColor(Android.Graphics.Color.Rgb(215, 235, 216));
                tblMax20PointsDetails.AddView(tblMax20PointsDetailsRow);
            }
            // Hides whichever progress dialog was created last, in case one is still visible.
            progress.Hide();
            AlertDialog.Builder alert = new AlertDialog.Builder(Context);
            alert.SetView(max20Points);
            dialog = alert.Create();
            dialog.SetCancelable(false);
            dialog.Show();
            // The close handler is attached after Show and hides the dialog held by the shared
            // field, which is this popup until another one is opened.
            btnCancelMax20Point.Click += (sender, e) =>
            {
                dialog.Hide();
            };
        }

        /// <summary>
        /// Same layout as the max list, filled from table 2. Each row shows the number and
        /// "cal_value | bet_sum", and the dialog is held by the shared dialog field.
        /// </summary>
        void cutMin20PointsViewPopUp(DataTable dtMinPoint)
        {
            min20Points = LayoutInflater.Inflate(Resource.Layout.contestCutMin20Points, null);
            // The close button is looked up by the btnCancelMax20Point id inside the min layout.
            Button btnCancelMin20Point = min20Points.FindViewById<Button>(Resource.Id.btnCancelMax20Point);
            tblMin20PointsDetails = min20Points.FindViewById<TableLayout>(Resource.Id.tblMin20PointsDetails);
            for (int i = 0; i < dtMinPoint.Rows.Count; i++)
            {
                tblMin20PointsDetailsRow = new TableRow(Context);
                tblMin20PointsDetailsRow.WeightSum = 2;

                TableRow.LayoutParams paramsTextView = new TableRow.LayoutParams(-1, -1);
                paramsTextView.Weight = 1;

                TextView txtJantri = new TextView(Context);
                txtJantri.Text = dtMinPoint.Rows[i]["number"].ToString();
                txtJantri.SetWidth(300);
                txtJantri.SetHeight(100);
                txtJantri.TextSize = 23;
                txtJantri.LayoutParameters = paramsTextView;
                txtJantri.SetTextColor(Android.Graphics.Color.Black);

                TextView txtBetAmount = new TextView(Context);
                txtBetAmount.Text = dtMinPoint.Rows[i]["cal_value"].ToString() + " | " + dtMinPoint.Rows[i]["bet_sum"].ToString();
                txtBetAmount.SetWidth(700);
                txtBetAmount.SetHeight(100);
                txtBetAmount.TextSize = 23;
                txtBetAmount.LayoutParameters = paramsTextView;
                txtBetAmount.SetTextColor(Android.Graphics.Color.Black);
                tblMin20PointsDetailsRow.AddView(txtJantri);
                tblMin20PointsDetailsRow.AddView(txtBetAmount);
                tblMin20PointsDetailsRow.SetBackgroundColor(Android.Graphics.Color.Rgb(215, 235, 216));
                tblMin20PointsDetails.AddView(tblMin20PointsDetailsRow);
            }
            // Hides whichever progress dialog was created last, in case one is still visible.
            progress.Hide();
            AlertDialog.Builder alert = new AlertDialog.Builder(Context);
            alert.SetView(min20Points);
            dialog = alert.Create();
            dialog.SetCancelable(false);
            dialog.Show();
            // The close handler hides the dialog held by the shared field, which is this popup
            // until another one is opened.
            btnCancelMin20Point.Click += (sender, e) =>
            {
                dialog.Hide();
            };
        }

        /// <summary>
        /// Sets all 100 boxes to empty. The contest handler and the dealer submit raise IsDataLoad
        /// before calling it and then set the total once themselves.
        /// </summary>
        void EmptyAllTextBoxes()
        {
            EditText[] editTextJantriArr = new EditText[] {
                     this.txtNumber00, this.txtNumber01, this.txtNumber02, this.txtNumber03, this.txtNumber04, this.txtNumber05, this.txtNumber06, this.txtNumber07, this.txtNumber08, this.txtNumber09,
                     this.txtNumber10, this.txtNumber11, this.txtNumber12, this.txtNumber13, this.txtNumber14, this.txtNumber15, this.txtNumber16, this.txtNumber17, this.txtNumber18, this.txtNumber19,
                     this.txtNumber20, this.txtNumber21, this.txtNumber22, this.txtNumber23, this.txtNumber24, this.txtNumber25, this.txtNumber26, this.txtNumber27, this.txtNumber28, this.txtNumber29,
                     this.txtNumber30, this.txtNumber31, this.txtNumber32, this.txtNumber33, this.txtNumber34, this.txtNumber35, this.txtNumber36, this.txtNumber37, this.txtNumber38, this.txtNumber39,
                     this.txtNumber40, this.txtNumber41, this.txtNumber42, this.txtNumber43, this.txtNumber44, this.txtNumber45, this.txtNumber46, this.txtNumber47, this.txtNumber48, this.txtNumber49,
                     this.txtNumber50, this.txtNumber51, this.txtNumber52, this.txtNumber53, this.txtNumber54, this.txtNumber55, this.txtNumber56, this.txtNumber57, this.txtNumber58, this.txtNumber59,
                     this.txtNumber60, this.txtNumber61, this.txtNumber62, this.txtNumber63, this.txtNumber64, this.txtNumber65, this.txtNumber66, this.txtNumber67, this.txtNumber68, this.txtNumber69,
                     this.txtNumber70, this.txtNumber71, this.txtNumber72, this.txtNumber73, this.txtNumber74, this.txtNumber75, this.txtNumber76, this.txtNumber77, this.txtNumber78, this.txtNumber79,
                     this.txtNumber80, this.txtNumber81, this.txtNumber82, this.txtNumber83, this.txtNumber84, this.txtNumber85, this.txtNumber86, this.txtNumber87, this.txtNumber88, this.txtNumber89,
                     this.txtNumber90, this.txtNumber91, this.txtNumber92, this.txtNumber93, this.txtNumber94, this.txtNumber95, this.txtNumber96, this.txtNumber97, this.txtNumber98, this.txtNumber99
                 };
            // The loop covers only the boxes in the array. Clearing them is what makes a later
            // calculateAmount show 0.
            foreach (EditText editText in editTextJantriArr)
            {
                editText.Text = string.Empty;
            }
        }
    }
}
