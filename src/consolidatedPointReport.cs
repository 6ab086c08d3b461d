/*
 * Shows a grid of per-number values for one contest, cells 00 to 99, with a running total, and
 * popups that list dealers and the MAX 20 and MIN 20 entries. Contests are loaded from
 * sqlDatabaseClass when the fragment resumes or after a date is picked, and fill a spinner whose
 * position 0 is a placeholder, so a contest index is always the position minus one. The Cutting
 * button opens a dealer checklist whose search button sends the checked dealer ids. The first
 * table of the returned DataSet fills the grid, and the whole set is kept in dsCutting, whose
 * second and third tables feed the MAX and MIN popups. Every bulk write to the cells is wrapped in
 * the IsDataLoad flag so their TextChanged handlers skip work, and the total is then recomputed
 * once. The popups share one dialog field and one progress field, so each new popup replaces the
 * reference that the Close and search handlers hide.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using AccountingContestManagementSystem.DataBaseLayer;
using Com.ViewPagerIndicator.Sample;
using ES.DMoral.ToastyLib;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace AccountingContestManagementSystem
{
    /// <summary>
    /// Fragment that also acts as the date listener for the CHANGE DATE picker, which passes this
    /// instance in and delivers the chosen date to OnDateSet.
    /// </summary>
    class consolidatedPointReport : Android.Support.V4.App.Fragment, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// Root view inflated in OnCreateView. fillContestSpinner and calculateAmount look up their
        /// views in it, so they throw until OnCreateView has run and assigned it.
        /// </summary>
        private View v;
        /// <summary>
        /// sppinerentrytype holds the filter actions handled by spinner_ItemSelected.
        /// sppinerContest holds the placeholder at position 0 followed by one entry per contest.
        /// </summary>
        private Spinner sppinerentrytype, sppinerContest;
        /// <summary>
        /// One cell per two-digit number. Every array or list built from these fields starts with
        /// txtNumber00 and ends with txtNumber99, so an index equals the number it shows. For
        /// example, index 7 is txtNumber07. Keep that order in every list, because the search
        /// handler writes database rows into cells by index.
        /// </summary>
        private TextView txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09,
            txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19,
            txtNumber20, txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29,
            txtNumber30, txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39,
            txtNumber40, txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49,
            txtNumber50, txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59,
            txtNumber60, txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69,
            txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79,
            txtNumber80, txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89,
            txtNumber90, txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99,
            txtNumber00;
        /// <summary>
        /// Shared by every long action. Each action creates a new instance here, so a later Hide
        /// call closes whichever dialog was created last.
        /// </summary>
        ProgressDialog progress;
        /// <summary>
        /// Set only when a contest fetch returns at least one contest. While it is false, OnResume
        /// fetches again on every resume.
        /// </summary>
        private bool IsContestPopulated;
        /// <summary>
        /// Contests behind the contest spinner. Spinner position p maps to currentContests[p - 1],
        /// because position 0 is the "--CONTEST--" placeholder.
        /// </summary>
        private List<sqlDatabaseClass.CurrentContest> currentContests;
        /// <summary>
        /// While true, the cell TextChanged handlers do nothing, so programmatic fills and clears
        /// do not recompute the total once for each of the 100 cells. Any path that sets it must
        /// set it back to false, or typed values stop updating the total.
        /// </summary>
        private bool IsDataLoad;
        /// <summary>
        /// Dealer checklist popup, inflated again by delarClicked on every Cutting click. In each
        /// row of tblDealerDetails, child 0 is a hidden TextView holding the dealer id and child 1
        /// is the CheckBox. Both the check-all handler and the search handler cast children by
        /// those positions.
        /// </summary>
        private View ConsolidatedPointDealerList;
        private TableLayout tblDealerDetails;
        private TableRow tblDealerDetailsRow;
        /// <summary>
        /// Result of the last dealer search. Table 0 rows carry number and cal_value and fill the
        /// cells, and tables 1 and 2 feed the MAX and MIN popups. It is null before any search and
        /// after every contest change, which makes those popups ask for a new search.
        /// </summary>
        private DataSet dsCutting;
        /// <summary>
        /// Views of the MAX 20 popup, rebuilt each time cutMax20PointsViewPopUp runs.
        /// </summary>
        private View max20Points;
        private TableLayout tblMax20PointsDetails;
        private TableRow tblMax20PointsDetailsRow;
        /// <summary>
        /// Views of the MIN 20 popup, rebuilt each time cutMin20PointsViewPopUp runs.
        /// </summary>
        private View min20Points;
        private TableLayout tblMin20PointsDetails;
        private TableRow tblMin20PointsDetailsRow;
        /// <summary>
        /// The popup shown most recently, whether the dealer list or one of the points views. Close
        /// and search handlers hide whatever this field holds when they run.
        /// </summary>
        private AlertDialog dialog;
        /// <summary>
        /// Comma-joined ids of the dealers checked at the last search, each id preceded by a comma.
        /// For example, dealers 3 and 8 give ",3,8". It is cleared on contest change and read back
        /// when the checklist is rebuilt, to re-tick those dealers.
        /// </summary>
        string checkedDealersId = string.Empty;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        /// <summary>
        /// Shows a non-cancelable spinner dialog while contests load. The fetch runs only until a
        /// non-empty list has been obtained once, so returning to the fragment keeps the current
        /// contest list, including one chosen through CHANGE DATE.
        /// </summary>
        public async override void OnResume()
        {
            base.OnResume();
            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(Resource.Drawable.loader);
            progress.SetCancelable(false);
            progress.Show();

            // A fresh list is assigned and then replaced by the awaited result. The spinner is
            // rebuilt even when the result is empty, leaving only the placeholder entry.
            if (!IsContestPopulated)
            {
                currentContests = new List<sqlDatabaseClass.CurrentContest>();
                currentContests = await sqlDatabaseClass.GetCurrentContestAsync();
                // An empty result leaves the flag false, so the next resume tries again.
                if (currentContests.Count > 0)
                {
                    IsContestPopulated = true;
                }

                fillContestSpinner(currentContests);
            }

            progress.Hide();
        }

        /// <summary>
        /// Builds the spinner entries as the placeholder followed by each contest's DrawName. The
        /// array has Count + 1 slots, so one contest gives {"--CONTEST--", name}. It then clears
        /// all cells under the IsDataLoad guard. Only with at least one contest does it set the
        /// action-bar title from the first contest's DrawDate.
        /// </summary>
        private void fillContestSpinner(List<sqlDatabaseClass.CurrentContest> currentContests)
        {
            string[] contest = new string[currentContests.Count + 1];
            contest[0] = "--CONTEST--";
            // Looks the spinner up again from v, so it needs OnCreateView to have run before this
            // method is called.
            sppinerContest = v.FindViewById<Spinner>(Resource.Id.sppinerContest);
            for (int i = 0; i < currentContests.Count; i++)
            {
                contest[i + 1] = currentContests[i].DrawName;
            }
            var adapter = new ArrayAdapter<string>(Context, Resource.Layout.contest_list_layout, contest);
            sppinerContest.Adapter = adapter;

            // Clears the cells without triggering per-cell recalculation. The total box is left as
            // it is here.
            IsDataLoad = true;
            EmptyAllTextBoxes();
            IsDataLoad = false;
            // The text after "|" in this title is what CHANGE DATE later parses. It must be in
            // dd/MM/yyyy form for that parse to succeed.
            if (currentContests.Count > 0)
            {
                ((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar.Title = "CP-RPT" + " | " + currentContests[0].DrawDate;
            }
        }

        /// <summary>
        /// Inflates the report layout, wires both spinners, binds the 100 cells and their change
        /// handlers, then attaches the Cutting button. The returned view is kept in v for every
        /// later lookup.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var arguments = this.Arguments;

            v = inflater.Inflate(Resource.Layout.consolidated_point_report_layout_new, container, false);

            sppinerentrytype = v.FindViewById<Spinner>(Resource.Id.sppinerentrytype);
            // Options come from the FilterDropDown array resource. spinner_ItemSelected matches
            // them by their displayed text, so renaming an entry there breaks the matching case.
            sppinerentrytype.ItemSelected += spinner_ItemSelected;
            var adapter = ArrayAdapter.CreateFromResource(Context, Resource.Array.FilterDropDown, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            sppinerentrytype.Adapter = adapter;

            sppinerContest = v.FindViewById<Spinner>(Resource.Id.sppinerContest);
            // Any contest change discards the previous search. It clears the cells, drops
            // dsCutting, resets the total and forgets the checked dealers, all inside the
            // IsDataLoad guard.
            sppinerContest.ItemSelected += (sender, args) =>
            {
                IsDataLoad = true;
                EmptyAllTextBoxes();
                dsCutting = null;
                // Every cell is empty at this point, so the total is recomputed as 0.
                calculateAmount(null);
                checkedDealersId = string.Empty;
                IsDataLoad = false;
            };

            txtNumber01 = v.FindViewById<TextView>(Resource.Id.txtNumber01);
            txtNumber02 = v.FindViewById<TextView>(Resource.Id.txtNumber02);
            txtNumber03 = v.FindViewById<TextView>(Resource.Id.txtNumber03);
            txtNumber04 = v.FindViewById<TextView>(Resource.Id.txtNumber04);
            txtNumber05 = v.FindViewById<TextView>(Resource.Id.txtNumber05);
            txtNumber06 = v.FindViewById<TextView>(Resource.Id.txtNumber06);
            txtNumber07 = v.FindViewById<TextView>(Resource.Id.txtNumber07);
            txtNumber08 = v.FindViewById<TextView>(Resource.Id.txtNumber08);
            txtNumber09 = v.FindViewById<TextView>(Resource.Id.txtNumber09);
            txtNumber10 = v.FindViewById<TextView>(Resource.Id.txtNumber10);
            txtNumber11 = v.FindViewById<TextView>(Resource.Id.txtNumber11);
            txtNumber12 = v.FindViewById<TextView>(Resource.Id.txtNumber12);
            txtNumber13 = v.FindViewById<TextView>(Resource.Id.txtNumber13);
            txtNumber14 = v.FindViewById<TextView>(Resource.Id.txtNumber14);
            txtNumber15 = v.FindViewById<TextView>(Resource.Id.txtNumber15);
            txtNumber16 = v.FindViewById<TextView>(Resource.Id.txtNumber16);
            txtNumber17 = v.FindViewById<TextView>(Resource.Id.txtNumber17);
            txtNumber18 = v.FindViewById<TextView>(Resource.Id.txtNumber18);
            txtNumber19 = v.FindViewById<TextView>(Resource.Id.txtNumber19);
            txtNumber20 = v.FindViewById<TextView>(Resource.Id.txtNumber20);
            txtNumber21 = v.FindViewById<TextView>(Resource.Id.txtNumber21);
            txtNumber22 = v.FindViewById<TextView>(Resource.Id.txtNumber22);
            txtNumber23 = v.FindViewById<TextView>(Resource.Id.txtNumber23);
            txtNumber24 = v.FindViewById<TextView>(Resource.Id.txtNumber24);
            txtNumber25 = v.FindViewById<TextView>(Resource.Id.txtNumber25);
            txtNumber26 = v.FindViewById<TextView>(Resource.Id.txtNumber26);
            txtNumber27 = v.FindViewById<TextView>(Resource.Id.txtNumber27);
            txtNumber28 = v.FindViewById<TextView>(Resource.Id.txtNumber28);
            txtNumber29 = v.FindViewById<TextView>(Resource.Id.txtNumber29);
            txtNumber30 = v.FindViewById<TextView>(Resource.Id.txtNumber30);
            txtNumber31 = v.FindViewById<TextView>(Resource.Id.txtNumber31);
            txtNumber32 = v.FindViewById<TextView>(Resource.Id.txtNumber32);
            txtNumber33 = v.FindViewById<TextView>(Resource.Id.txtNumber33);
            txtNumber34 = v.FindViewById<TextView>(Resource.Id.txtNumber34);
            txtNumber35 = v.FindViewById<TextView>(Resource.Id.txtNumber35);
            txtNumber36 = v.FindViewById<TextView>(Resource.Id.txtNumber36);
            txtNumber37 = v.FindViewById<TextView>(Resource.Id.txtNumber37);
            txtNumber38 = v.FindViewById<TextView>(Resource.Id.txtNumber38);
            txtNumber39 = v.FindViewById<TextView>(Resource.Id.txtNumber39);
            txtNumber40 = v.FindViewById<TextView>(Resource.Id.txtNumber40);
            txtNumber41 = v.FindViewById<TextView>(Resource.Id.txtNumber41);
            txtNumber42 = v.FindViewById<TextView>(Resource.Id.txtNumber42);
            txtNumber43 = v.FindViewById<TextView>(Resource.Id.txtNumber43);
            txtNumber44 = v.FindViewById<TextView>(Resource.Id.txtNumber44);
            txtNumber45 = v.FindViewById<TextView>(Resource.Id.txtNumber45);
            txtNumber46 = v.FindViewById<TextView>(Resource.Id.txtNumber46);
            txtNumber47 = v.FindViewById<TextView>(Resource.Id.txtNumber47);
            txtNumber48 = v.FindViewById<TextView>(Resource.Id.txtNumber48);
            txtNumber49 = v.FindViewById<TextView>(Resource.Id.txtNumber49);
            txtNumber50 = v.FindViewById<TextView>(Resource.Id.txtNumber50);
            txtNumber51 = v.FindViewById<TextView>(Resource.Id.txtNumber51);
            txtNumber52 = v.FindViewById<TextView>(Resource.Id.txtNumber52);
            txtNumber53 = v.FindViewById<TextView>(Resource.Id.txtNumber53);
            txtNumber54 = v.FindViewById<TextView>(Resource.Id.txtNumber54);
            txtNumber55 = v.FindViewById<TextView>(Resource.Id.txtNumber55);
            txtNumber56 = v.FindViewById<TextView>(Resource.Id.txtNumber56);
            txtNumber57 = v.FindViewById<TextView>(Resource.Id.txtNumber57);
            txtNumber58 = v.FindViewById<TextView>(Resource.Id.txtNumber58);
            txtNumber59 = v.FindViewById<TextView>(Resource.Id.txtNumber59);
            txtNumber60 = v.FindViewById<TextView>(Resource.Id.txtNumber60);
            txtNumber61 = v.FindViewById<TextView>(Resource.Id.txtNumber61);
            txtNumber62 = v.FindViewById<TextView>(Resource.Id.txtNumber62);
            txtNumber63 = v.FindViewById<TextView>(Resource.Id.txtNumber63);
            txtNumber64 = v.FindViewById<TextView>(Resource.Id.txtNumber64);
            txtNumber65 = v.FindViewById<TextView>(Resource.Id.txtNumber65);
            txtNumber66 = v.FindViewById<TextView>(Resource.Id.txtNumber66);
            txtNumber67 = v.FindViewById<TextView>(Resource.Id.txtNumber67);
            txtNumber68 = v.FindViewById<TextView>(Resource.Id.txtNumber68);
            txtNumber69 = v.FindViewById<TextView>(Resource.Id.txtNumber69);
            txtNumber70 = v.FindViewById<TextView>(Resource.Id.txtNumber70);
            txtNumber71 = v.FindViewById<TextView>(Resource.Id.txtNumber71);
            txtNumber72 = v.FindViewById<TextView>(Resource.Id.txtNumber72);
            txtNumber73 = v.FindViewById<TextView>(Resource.Id.txtNumber73);
            txtNumber74 = v.FindViewById<TextView>(Resource.Id.txtNumber74);
            txtNumber75 = v.FindViewById<TextView>(Resource.Id.txtNumber75);
            txtNumber76 = v.FindViewById<TextView>(Resource.Id.txtNumber76);
            txtNumber77 = v.FindViewById<TextView>(Resource.Id.txtNumber77);
            txtNumber78 = v.FindViewById<TextView>(Resource.Id.txtNumber78);
            txtNumber79 = v.FindViewById<TextView>(Resource.Id.txtNumber79);
            txtNumber80 = v.FindViewById<TextView>(Resource.Id.txtNumber80);
            txtNumber81 = v.FindViewById<TextView>(Resource.Id.txtNumber81);
            txtNumber82 = v.FindViewById<TextView>(Resource.Id.txtNumber82);
            txtNumber83 = v.FindViewById<TextView>(Resource.Id.txtNumber83);
            txtNumber84 = v.FindViewById<TextView>(Resource.Id.txtNumber84);
            txtNumber85 = v.FindViewById<TextView>(Resource.Id.txtNumber85);
            txtNumber86 = v.FindViewById<TextView>(Resource.Id.txtNumber86);
            txtNumber87 = v.FindViewById<TextView>(Resource.Id.txtNumber87);
            txtNumber88 = v.FindViewById<TextView>(Resource.Id.txtNumber88);
            txtNumber89 = v.FindViewById<TextView>(Resource.Id.txtNumber89);
            txtNumber90 = v.FindViewById<TextView>(Resource.Id.txtNumber90);
            txtNumber91 = v.FindViewById<TextView>(Resource.Id.txtNumber91);
            txtNumber92 = v.FindViewById<TextView>(Resource.Id.txtNumber92);
            txtNumber93 = v.FindViewById<TextView>(Resource.Id.txtNumber93);
            txtNumber94 = v.FindViewById<TextView>(Resource.Id.txtNumber94);
            txtNumber95 = v.FindViewById<TextView>(Resource.Id.txtNumber95);
            txtNumber96 = v.FindViewById<TextView>(Resource.Id.txtNumber96);
            txtNumber97 = v.FindViewById<TextView>(Resource.Id.txtNumber97);
            txtNumber98 = v.FindViewById<TextView>(Resource.Id.txtNumber98);
            txtNumber99 = v.FindViewById<TextView>(Resource.Id.txtNumber99);
            txtNumber00 = v.FindViewById<TextView>(Resource.Id.txtNumber00);

            // Raised while the handlers are attached and lowered after the last one, so that
            // nothing recomputes during view setup.
            IsDataLoad = true;

            // Each cell gets the same handler. When the text changes outside a bulk load, the
            // total is recomputed from every cell, not only the one that changed.
            txtNumber01.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber02.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber03.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber04.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber05.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber06.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber07.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber08.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber09.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber10.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber11.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber12.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber13.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber14.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber15.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber16.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber17.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber18.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber19.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber20.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber21.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber22.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber23.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber24.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber25.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber26.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber27.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber28.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber29.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber30.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber31.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber32.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber33.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber34.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber35.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber36.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber37.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber38.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber39.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber40.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber41.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber42.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber43.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber44.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber45.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber46.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber47.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber48.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber49.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber50.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber51.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber52.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber53.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber54.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber55.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber56.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber57.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber58.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber59.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber60.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber61.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber62.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber63.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber64.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber65.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber66.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber67.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber68.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber69.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber70.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber71.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber72.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber73.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber74.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber75.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber76.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber77.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber78.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber79.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber80.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber81.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber82.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber83.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber84.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber85.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber86.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber87.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber88.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber89.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber90.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber91.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber92.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber93.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber94.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber95.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber96.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber97.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber98.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            txtNumber99.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            // txtNumber00 is wired last here, but it sits at index 0 in every cell array used for
            // totals and fills.
            txtNumber00.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            // From here on, user edits to any cell update the total immediately.
            IsDataLoad = false;


            // Must run after v is inflated, because it looks up the Cutting button in v.
            initializeDealerClick();
            return v;
        }

        /// <summary>
        /// Inflates a new dealer checklist and attaches its check-all, search and close handlers.
        /// The rows themselves are added later by the Cutting handler, which reads tblDealerDetails
        /// from this view and shows it in dialog.
        /// </summary>
        private void delarClicked()
        {
            ConsolidatedPointDealerList = LayoutInflater.Inflate(Resource.Layout.ConsolidatedPointDealerList, null);
            Button btnCutSearch = ConsolidatedPointDealerList.FindViewById<Button>(Resource.Id.btnCutSearch);
            Button btnClose = ConsolidatedPointDealerList.FindViewById<Button>(Resource.Id.btnClose);
            CheckBox cbCheckAll = ConsolidatedPointDealerList.FindViewById<CheckBox>(Resource.Id.cbCheckAll);

            // Copies the state of the check-all box onto the CheckBox at child index 1 of every
            // row currently in the table.
            cbCheckAll.Click += (sender, e) =>
            {
                for (int i = 0; i < tblDealerDetails.ChildCount; i++)
                {
                    TableRow row = (TableRow)tblDealerDetails.GetChildAt(i);
                    CheckBox cb = (CheckBox)row.GetChildAt(1);
                    cb.Checked = ((CheckBox)(sender)).Checked;
                }
            };
            // Collects the checked dealer ids, fetches cell values for the selected contest and
            // those dealers, and writes them into the cells. On success or failure it hides the
            // progress dialog and the checklist and lowers IsDataLoad.
            btnCutSearch.Click += async (sender, e) =>
            {
                try
                {
                    progress = new ProgressDialog(Context);
                    progress.Indeterminate = true;
                    progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progress.SetMessage("Loading is Progress...");
                    progress.SetCancelable(false);
                    progress.Show();

                    //Get details on dealer table layout

                    checkedDealersId = string.Empty;

                    // Raised before clearing and filling, so the many writes below do not each
                    // recompute the total. It is lowered on both exit paths.
                    IsDataLoad = true;
                    EmptyAllTextBoxes();

                    // Ordered from txtNumber00 to txtNumber99, so a row with number n lands in the
                    // cell at index n.
                    TextView[] editTextJantriArr = new TextView[] { txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09,
            txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19,
            txtNumber20, txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29,
            txtNumber30, txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39,
            txtNumber40, txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49,
            txtNumber50, txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59,
            txtNumber60, txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69,
            txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79,
            txtNumber80, txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89,
            txtNumber90, txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99, };

                    // Reads each row by position: child 0 holds the dealer id text, and child 1 is
                    // the CheckBox.
                    for (int i = 0; i < tblDealerDetails.ChildCount; i++)
                    {
                        TableRow row = (TableRow)tblDealerDetails.GetChildAt(i);
                        TextView tv = (TextView)row.GetChildAt(0);
                        CheckBox cb = (CheckBox)row.GetChildAt(1);

                        if (cb.Checked)
                        {
                            checkedDealersId = checkedDealersId + "," + tv.Text;
                        }
                    }

                    // The Cutting handler has already refused position 0, so SelectedItemPosition
                    // - 1 is a valid contest index here. With no dealers checked, an empty id
                    // string is sent.
                    dsCutting = await sqlDatabaseClass.GetBetDetailsForCuttingSubmitAnd(currentContests[sppinerContest.SelectedItemPosition - 1].PK_DrawId, checkedDealersId);

                    // dsCutting keeps the whole result even when table 0 is empty, so the popups
                    // then depend on the row counts of tables 1 and 2.
                    if (dsCutting.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < dsCutting.Tables[0].Rows.Count; i++)
                        {
                            // A number outside 0 to 99 would index past the array and fall into
                            // the catch below. Example: number 7 with cal_value "150" puts "150"
                            // in txtNumber07, while cal_value "0" leaves that cell empty.
                            editTextJantriArr[(Convert.ToInt32(dsCutting.Tables[0].Rows[i]["number"]))].Text = dsCutting.Tables[0].Rows[i]["cal_value"].ToString() == "0" ? string.Empty : dsCutting.Tables[0].Rows[i]["cal_value"].ToString();
                        }
                        // Called once after the fill, because IsDataLoad kept the per-cell
                        // handlers quiet. Filled cells 07 = 150 and 12 = 40 give a total of 190.
                        calculateAmount(null);
                    }
                    else
                    {
                        // The cells were already cleared above, so they stay empty after this
                        // message.
                        Toasty.Error(Context, "No Record Found.", ToastLength.Short).Show();
                    }

                    progress.Hide();
                    dialog.Hide();
                    // Lowered only after the fill, so user edits start updating the total again.
                    IsDataLoad = false;
                }
                catch (Exception ex)
                {
                    // The exception message is shown as it is. The same cleanup as the success
                    // path follows, so IsDataLoad does not stay raised.
                    Toasty.Error(Context, ex.Message.ToString(), ToastLength.Short).Show();
                    progress.Hide();
                    dialog.Hide();
                    IsDataLoad = false;
                }
            };
            // Empties the dealer rows and hides the popup. Any error from clearing is swallowed,
            // so the popup still closes.
            btnClose.Click += (sender, e) =>
            {
                try
                {
                    tblDealerDetails.RemoveAllViews();
                }
                catch { }
                dialog.Hide();
            };
        }

        /// <summary>
        /// Dealer click
        /// </summary>
        private void initializeDealerClick()
        {
            // Wires the Cutting button. Each click builds a new checklist, refuses the placeholder
            // contest, loads that contest's dealers into rows and shows the list as a
            // non-cancelable dialog.
            Button btnCutting = v.FindViewById<Button>(Resource.Id.btnCutting);
            btnCutting.Click += async (sender, e) =>
            {
                progress = new ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.SetMessage("Loading is Progress...");
                progress.SetCancelable(false);
                progress.Show();

                // Runs before the contest check, so a fresh checklist view exists even when the
                // click stops at the placeholder check.
                delarClicked();
                // Position 0 is the placeholder and has no matching contest, so the click stops
                // here with a message.
                if (sppinerContest.SelectedItemPosition == 0)
                {
                    Toasty.Error(Context, "Please select contest.", ToastLength.Short).Show();
                    progress.Hide();
                    return;
                }

                List<sqlDatabaseClass.DealerListForCutting> dealerListForCuttings = new List<sqlDatabaseClass.DealerListForCutting>();
                //Get dealer list
                try
                {
                    // On failure the message is shown and no dialog opens. The checklist built by
                    // delarClicked is simply left unused.
                    dealerListForCuttings = await sqlDatabaseClass.GetDealerListForConsolidatedReport(currentContests[sppinerContest.SelectedItemPosition - 1].PK_DrawId);
                }
                catch (Exception ex)
                {
                    Toasty.Error(Context, ex.Message.ToString(), ToastLength.Short).Show();
                    progress.Hide();
                    return;
                }

                // Get table layout view from the dealer list popup
                tblDealerDetails = (TableLayout)ConsolidatedPointDealerList.FindViewById<TableLayout>(Resource.Id.tblDealerDetails);
                // Each dealer becomes one row: a hidden id TextView at child 0 and a CheckBox
                // labelled with the dealer name at child 1. Both children share one LayoutParams
                // with weight 1 out of a row sum of 1.
                for (int i = 0; i < dealerListForCuttings.Count; i++)
                {
                    tblDealerDetailsRow = new TableRow(Context);
                    tblDealerDetailsRow.WeightSum = 1;

                    TableRow.LayoutParams llp = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                    llp.Weight = 1f;

                    TextView textDealerId = new TextView(Context);
                    textDealerId.Text = (dealerListForCuttings[i].PK_DealerId).ToString();
                    // Zero width, height and text size keep the id in the row without showing it.
                    // The search handler reads it back from Text.
                    textDealerId.SetWidth(0);
                    textDealerId.SetHeight(0);
                    textDealerId.TextSize = 0;
                    textDealerId.LayoutParameters = llp;

                    CheckBox ChkBox = new CheckBox(Context);
                    ChkBox.Text = dealerListForCuttings[i].DealerName;
                    ChkBox.SetWidth(1000);
                    ChkBox.SetHeight(100);
                    ChkBox.TextSize = 23;
                    ChkBox.LayoutParameters = llp;
                    // Splitting ",3,8" gives "", "3" and "8", so dealers 3 and 8 come back ticked
                    // when the list is reopened for the same contest.
                    if (checkedDealersId.Split(",").Contains(dealerListForCuttings[i].PK_DealerId.ToString()))
                    {
                        ChkBox.Checked = true;
                    }
                    ChkBox.SetTextColor(Color.Black);


                    tblDealerDetailsRow.AddView(textDealerId);
                    tblDealerDetailsRow.AddView(ChkBox);
                    tblDealerDetailsRow.SetBackgroundColor(Color.Rgb(215, 235, 216));

                    tblDealerDetails.AddView(tblDealerDetailsRow);
                }

                progress.Hide();

                // The checklist view goes into a new AlertDialog stored in dialog. Setting it
                // non-cancelable means it closes only through the Close or search handlers.
                AlertDialog.Builder builderPopUp = new AlertDialog.Builder(Context);
                builderPopUp.SetView(ConsolidatedPointDealerList);

                dialog = builderPopUp.Create();
                dialog.SetCancelable(false);
                dialog.Show();
            };
        }

        /// <summary>
        /// Calculate total amount from edit text box
        /// </summary>
        /// <param name="editText"></param>
        private void calculateAmount(TextView editText)
        {
            // Recomputes the total from all 100 cells on every call, whichever cell is passed, so
            // passing null, as the reset paths do, gives the same result as passing a cell.
            try
            {
                TextView txtTotalCollection = v.FindViewById<TextView>(Resource.Id.txtTotalCollection);
                // Same index-equals-number order as the other cell arrays.
                TextView[] editTextJantriArr = new TextView[] { txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09,
            txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19,
            txtNumber20, txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29,
            txtNumber30, txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39,
            txtNumber40, txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49,
            txtNumber50, txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59,
            txtNumber60, txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69,
            txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79,
            txtNumber80, txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89,
            txtNumber90, txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99, };

                int amount = 0;
                // Empty cells count as zero. Non-empty text must parse as a whole number that fits
                // in an int.
                for (int i = 0; i < editTextJantriArr.Length; i++)
                {
                    if (!String.IsNullOrEmpty(editTextJantriArr[i].Text))
                    {
                        // Example: cells "150", "" and "40" add up to 190. Text such as "1.5" or
                        // "abc" throws, and the catch then leaves the previous total on screen.
                        amount += Convert.ToInt32(editTextJantriArr[i].Text);
                    }
                }
                txtTotalCollection.Text = amount.ToString();
            }
            catch (Exception ex)
            {
                // Any parse failure is shown as a toast instead of propagating out of the
                // TextChanged handler.
                Toasty.Error(Context, ex.Message.ToString(), ToastLength.Short).Show();
            }
            GC.Collect();
        }

        // Spinner value click
        void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Chooses the action by the displayed text of the selected item. An item that matches
            // no case does nothing.
            var spinner = (Spinner)sender;
            string toast = string.Format("{0}", spinner.SelectedItem);

            switch (toast)
            {
                case "MAX 20 POINTS":
                    // Needs a completed search, because dsCutting is null before one and after a
                    // contest change. It also needs at least one row in table 1.
                    if (dsCutting != null && dsCutting.Tables[1].Rows.Count > 0)
                    {
                        cutMax20PointsViewPopUp(dsCutting.Tables[1]);
                    }
                    else
                    {
                        Toasty.Error(Context, "Please search entries first.", ToastLength.Short).Show();
                    }
                    // Returns the spinner to its first item, so picking the same action again
                    // counts as a new selection.
                    spinner.SetSelection(0);
                    break;

                case "MIN 20 POINTS":

                    // Same rule as MAX, using table 2 of the search result.
                    if (dsCutting != null && dsCutting.Tables[2].Rows.Count > 0)
                    {
                        cutMin20PointsViewPopUp(dsCutting.Tables[2]);
                    }
                    else
                    {
                        Toasty.Error(Context, "Please search entries first.", ToastLength.Short).Show();
                    }
                    spinner.SetSelection(0);
                    break;

                case "CHANGE DATE":
                    // Parses the date that follows "|" in the action-bar title as dd/MM/yyyy to
                    // preset the picker. The result comes back through OnDateSet on this fragment.
                    // Without a date part in the title, the picker starts at today.
                    string[] titleParts = (((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar.Title ?? string.Empty).Split("|");
                    DateTime pickerDate = titleParts.Length > 1 ? DateTime.ParseExact(titleParts[1].Trim(), "dd/MM/yyyy", CultureInfo.InvariantCulture) : DateTime.Today;
                    // The picker starts at pickerDate and reports back to this fragment, which
                    // implements the date-set listener.
                    DatePickerDialogFragment frag = new DatePickerDialogFragment(this.Activity, pickerDate, this);
                    frag.Show(base.FragmentManager, "date");
                    // Reset in the same way as the other actions, so CHANGE DATE can be chosen
                    // again.
                    spinner.SetSelection(0);
                    break;
            }
        }

        /// <summary>
        /// Builds one row per entry of table 1 of the search result, showing the number in one cell
        /// and "cal_value | bet_sum" in the other, then shows the rows in a non-cancelable dialog.
        /// </summary>
        private void cutMax20PointsViewPopUp(DataTable dtMaxPoint)
        {
            max20Points = LayoutInflater.Inflate(Resource.Layout.max20pointsview, null);
            Button btnClose = max20Points.FindViewById<Button>(Resource.Id.btnClose);

            tblMax20PointsDetails = (TableLayout)max20Points.FindViewById<TableLayout>(Resource.Id.tblMax20PointsDetails);

            for (int i = 0; i < dtMaxPoint.Rows.Count; i++)
            {
                tblMax20PointsDetailsRow = new TableRow(Context);
                // Two cells, each with weight 1 out of a sum of 2, split the row width evenly.
                tblMax20PointsDetailsRow.WeightSum = 2;

                TableRow.LayoutParams llp = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                llp.Weight = 1f;

                TextView tv = new TextView(Context);
                tv.Text = dtMaxPoint.Rows[i]["number"].ToString();
                tv.SetWidth(300);
                tv.SetHeight(100);
                tv.TextSize = 23;
                tv.LayoutParameters = llp;
                tv.SetTextColor(Color.Black);

                TextView tv_2 = new TextView(Context);
                // Example: cal_value 150 and bet_sum 600 display as "150 | 600".
                tv_2.Text = dtMaxPoint.Rows[i]["cal_value"].ToString() + " | " + dtMaxPoint.Rows[i]["bet_sum"].ToString();
                tv_2.SetWidth(700);
                tv_2.SetHeight(100);
                tv_2.TextSize = 23;
                tv_2.LayoutParameters = llp;
                tv_2.SetTextColor(Color.Black);


                tblMax20PointsDetailsRow.AddView(tv);
                tblMax20PointsDetailsRow.AddView(tv_2);
                tblMax20PointsDetailsRow.SetBackgroundColor(Color.Rgb(215, 235, 216));

                tblMax20PointsDetails.AddView(tblMax20PointsDetailsRow);
            }

            // Hides the progress dialog most recently stored in progress, if one is showing.
            progress.Hide();

            AlertDialog.Builder builderPopUp = new AlertDialog.Builder(Context);
            builderPopUp.SetView(max20Points);

            // Replaces the dialog reference, so a later Close click hides this popup.
            dialog = builderPopUp.Create();
            dialog.SetCancelable(false);
            dialog.Show();

            // Attached after Show, and it hides whatever dialog holds when clicked, which is this
            // popup unless another has replaced it.
            btnClose.Click += (sender, e) =>
            {
                dialog.Hide();
            };
        }

        /// <summary>
        /// Builds the MIN 20 popup from table 2 of the search result. Row layout, text format and
        /// dialog handling are the same as in cutMax20PointsViewPopUp.
        /// </summary>
        private void cutMin20PointsViewPopUp(DataTable dtMinPoint)
        {
            min20Points = LayoutInflater.Inflate(Resource.Layout.min20pointsview, null);
            Button btnClose = min20Points.FindViewById<Button>(Resource.Id.btnClose);

            tblMin20PointsDetails = (TableLayout)min20Points.FindViewById<TableLayout>(Resource.Id.tblMin20PointsDetails);

            for (int i = 0; i < dtMinPoint.Rows.Count; i++)
            {
                tblMin20PointsDetailsRow = new TableRow(Context);
                tblMin20PointsDetailsRow.WeightSum = 2;

                TableRow.LayoutParams llp = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                llp.Weight = 1f;

                TextView tv = new TextView(Context);
                tv.Text = dtMinPoint.Rows[i]["number"].ToString();
                tv.SetWidth(300);
                tv.SetHeight(100);
                tv.TextSize = 23;
                tv.LayoutParameters = llp;
                tv.SetTextColor(Color.Black);

                TextView tv_2 = new TextView(Context);
                tv_2.Text = dtMinPoint.Rows[i]["cal_value"].ToString() + " | " + dtMinPoint.Rows[i]["bet_sum"].ToString();
                tv_2.SetWidth(700);
                tv_2.SetHeight(100);
                tv_2.TextSize = 23;
                tv_2.LayoutParameters = llp;
                tv_2.SetTextColor(Color.Black);


                tblMin20PointsDetailsRow.AddView(tv);
                tblMin20PointsDetailsRow.AddView(tv_2);
                tblMin20PointsDetailsRow.SetBackgroundColor(Color.Rgb(215, 235, 216));

                tblMin20PointsDetails.AddView(tblMin20PointsDetailsRow);
            }

            progress.Hide();

            AlertDialog.Builder builderPopUp = new AlertDialog.Builder(Context);
            builderPopUp.SetView(min20Points);

            dialog = builderPopUp.Create();
            dialog.SetCancelable(false);
            dialog.Show();

            btnClose.Click += (sender, e) =>
            {
                dialog.Hide();
            };
        }

        /// <summary>
        /// Sets every cell from txtNumber00 to txtNumber99 to empty text. Callers raise IsDataLoad
        /// first so that no recompute runs per cell, and the total box is updated only if the
        /// caller then calls calculateAmount.
        /// </summary>
        private void EmptyAllTextBoxes()
        {
            foreach (TextView textView in new List<TextView>() { txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09,
            txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19,
            txtNumber20, txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29,
            txtNumber30, txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39,
            txtNumber40, txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49,
            txtNumber50, txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59,
            txtNumber60, txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69,
            txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79,
            txtNumber80, txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89,
            txtNumber90, txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99})
            {
                textView.Text = string.Empty;
            }
        }

        // On date select
        public async void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            // Loads the contests for the picked date. If any exist, they replace the current list
            // and the spinner. Otherwise the previous contests and spinner stay as they were.
            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(Resource.Drawable.loader);
            progress.SetCancelable(false);
            progress.Show();

            // DatePicker months are zero-based, so month + 1 gives the calendar month. The query
            // date uses dashes, unlike the slashes used in the title.
            List<sqlDatabaseClass.CurrentContest> contestsByDate = await sqlDatabaseClass.GetContestListByDate(new DateTime(year, month + 1, dayOfMonth).ToString("dd-MM-yyyy"));

            // Only a non-empty result replaces currentContests, so picking a date with no contests
            // keeps the previous selection usable.
            if (contestsByDate.Count > 0)
            {
                currentContests = contestsByDate;
                // Marked as populated so OnResume does not overwrite this date's contests with the
                // default fetch.
                IsContestPopulated = true;
                ((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar.Title = "CLD RPT" + " | " + new DateTime(year, month + 1, dayOfMonth).ToString("dd/MM/yyyy");
                IsDataLoad = true;
                EmptyAllTextBoxes();
                IsDataLoad = false;
                // The list is non-empty here, so fillContestSpinner replaces the title just set
                // with "CP-RPT | " and the first contest's DrawDate, and it clears the cells once
                // more.
                fillContestSpinner(currentContests);
            }
            else
            {
                Toasty.Error(Context, "No Record Found for selected date.", ToastLength.Short).Show();
            }

            // Runs on both branches. An exception from the awaited fetch would skip it, because
            // this method has no try block.
            progress.Hide();
        }
    }
}
