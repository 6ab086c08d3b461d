/*
 * Shows, for one draw date and contest, how much has been bet on each two-digit number 00 to 99
 * and on two ten-cell digit groups, and can export the same grid as a shareable PDF. Picking a
 * date clears the view. Picking a contest asks sqlDatabaseClass for bet rows keyed by contest name
 * and date, and for dealer users it also fills a sheet spinner whose choice runs the query again
 * for one sheet. Each result goes through setValuesInTextFielsd, which expands the bet types into
 * per-number sums written into 120 TextViews, and calculateAmount then totals those views into the
 * total label. The TextViews are the only store of the figures, since the total and the PDF both
 * read their Text back, so EmptyAllTextBoxes runs before each refill and OnCreateView must have
 * set the root view before any handler runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using AccountingContestManagementSystem.DataBaseLayer;
using Android.Net;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;
using ES.DMoral.ToastyLib;
namespace AccountingContestManagementSystem
{
    /// <summary>
    /// Implements IOnDateSetListener so the fragment can pass itself to DatePickerDialogFragment
    /// and receive the chosen date in OnDateSet.
    /// </summary>
    class jantriReport : Android.Support.V4.App.Fragment, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// Root of the inflated layout. Every later FindViewById goes through it, so it must be
        /// assigned in OnCreateView before any handler, helper or export touches a view.
        /// </summary>
        View v;
        /// <summary>
        /// Holds the draw date as dd-MM-yyyy. The date picker parses it back with exactly that
        /// pattern, and the queries turn its dashes into slashes to build the contest key.
        /// </summary>
        TextView txtDate;
        Button btnShare;
        /// <summary>
        /// One view per two-digit number. The arrays in calculateAmount, EmptyAllTextBoxes and
        /// setValuesInTextFielsd put txtNumber00 first, so index i is number i there, while
        /// PreparePointsDetails lists 00 last to print 01 to 99 and then 00.
        /// </summary>
        TextView txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09, txtNumber10,
                 txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20,
                 txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30,
                 txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40,
                 txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50,
                 txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59, txtNumber60,
                 txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69, txtNumber70,
                 txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79, txtNumber80,
                 txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90,
                 txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99, txtNumber00;

        /// <summary>
        /// Ten digit cells filled from TypeID 2 rows and indexed by the digit. The fill arrays put
        /// txtNumber0 first, and the PDF puts it last.
        /// </summary>
        TextView txtNumber1, txtNumber2, txtNumber3, txtNumber4, txtNumber5, txtNumber6, txtNumber7, txtNumber8, txtNumber9, txtNumber0;

        /// <summary>
        /// Ten cells filled from TypeID 3 rows and indexed by the digit. txtNumber000 is index 0
        /// when filling and the tenth cell in the PDF.
        /// </summary>
        TextView txtNumber111, txtNumber222, txtNumber333, txtNumber444, txtNumber555, txtNumber666, txtNumber777, txtNumber888, txtNumber999, txtNumber000;

        /// <summary>
        /// Shared by OnResume and both spinner handlers. Each one replaces it with a fresh dialog
        /// before showing it, so a later Hide acts only on the most recently created dialog.
        /// </summary>
        Android.App.ProgressDialog progress;

        /// <summary>
        /// Becomes true only when a load returns at least one contest, so an empty result makes
        /// OnResume query again on the next resume.
        /// </summary>
        bool IsContestPopulated;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Inflates the layout, wires the share button and the date text, looks up all 120 cells,
        /// attaches both spinner handlers and gives the sheet spinner its placeholder. Contest
        /// loading is left to OnResume.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated with attachToRoot false because the fragment manager adds the returned view
            // to the container itself.
            v = inflater.Inflate(Resource.Layout.content_jantri_report, container, false);
            txtDate = v.FindViewById<TextView>(Resource.Id.txtDate);
            // Any slashes in DrawDate become dashes. The date click later parses this text as
            // dd-MM-yyyy, so DrawDate must follow day-month-year order or that click throws a
            // FormatException.
            txtDate.Text = MainActivity.DrawDate.Replace("/", "-");

            btnShare = v.FindViewById<Button>(Resource.Id.btnShare);

            // Export path: permission check, then CreatePDFFile, which writes the file and opens
            // the share chooser.
            btnShare.Click += delegate
            {
                // The export stops unless WriteExternalStorage is already granted. This only reads
                // the permission state and never asks the user for it.
                if( Context.CheckSelfPermission( Manifest.Permission.WriteExternalStorage) != Permission.Granted)
                {
                    Toasty.Error(Context, "Permission not granted.", 4).Show();
                    return;
                }
                // PrintPDF rebuilds this same path on its own, so the file name must be kept the
                // same in both places.
                CreatePDFFile(PdfGeneratorClass.GetAppPath(Context) + "JantriReport.pdf");
            };
            txtDate.Click += delegate
           {
               // Opens the picker at the date currently shown. ParseExact throws if txtDate does
               // not hold exactly dd-MM-yyyy, and passing this makes OnDateSet receive the result.
               DatePickerDialogFragment frag = new DatePickerDialogFragment(Activity, DateTime.ParseExact(txtDate.Text, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture), this);
               frag.Show(FragmentManager, "date");
           };

            #region TEXTBOX INITATION
            // Each cell field is looked up once here. The arrays in later methods are built from
            // these fields when called, so a lookup left out would put null into them and fail
            // when Text is read or set.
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
            //haruf ane
            txtNumber1 = v.FindViewById<TextView>(Resource.Id.txtNumber1);
            txtNumber2 = v.FindViewById<TextView>(Resource.Id.txtNumber2);
            txtNumber3 = v.FindViewById<TextView>(Resource.Id.txtNumber3);
            txtNumber4 = v.FindViewById<TextView>(Resource.Id.txtNumber4);
            txtNumber5 = v.FindViewById<TextView>(Resource.Id.txtNumber5);
            txtNumber6 = v.FindViewById<TextView>(Resource.Id.txtNumber6);
            txtNumber7 = v.FindViewById<TextView>(Resource.Id.txtNumber7);
            txtNumber8 = v.FindViewById<TextView>(Resource.Id.txtNumber8);
            txtNumber9 = v.FindViewById<TextView>(Resource.Id.txtNumber9);
            txtNumber0 = v.FindViewById<TextView>(Resource.Id.txtNumber0);

            //haruf bae
            txtNumber111 = v.FindViewById<TextView>(Resource.Id.txtNumber111);
            txtNumber222 = v.FindViewById<TextView>(Resource.Id.txtNumber222);
            txtNumber333 = v.FindViewById<TextView>(Resource.Id.txtNumber333);
            txtNumber444 = v.FindViewById<TextView>(Resource.Id.txtNumber444);
            txtNumber555 = v.FindViewById<TextView>(Resource.Id.txtNumber555);
            txtNumber666 = v.FindViewById<TextView>(Resource.Id.txtNumber666);
            txtNumber777 = v.FindViewById<TextView>(Resource.Id.txtNumber777);
            txtNumber888 = v.FindViewById<TextView>(Resource.Id.txtNumber888);
            txtNumber999 = v.FindViewById<TextView>(Resource.Id.txtNumber999);
            txtNumber000 = v.FindViewById<TextView>(Resource.Id.txtNumber000);
            #endregion

            ((AppCompatActivity)this.Activity).SupportActionBar.Title = "JANTRI REPORT";
            // Attached after the cell lookups because both handlers clear and refill those fields.
            initiateContestItemIndexChange();
            initiateSheetTimeSpinner();

            // The sheet spinner starts with only a placeholder entry. A dealer's contest choice
            // later replaces its adapter with real sheet entries.
            Spinner sheet = v.FindViewById<Spinner>(Resource.Id.sppinerSheettime);
            var SheetNoTimeList = new string[] { "--SHEET--" };
            var SheetAdapter = new ArrayAdapter<string>(this.Context, Android.Resource.Layout.SimpleSpinnerItem, SheetNoTimeList);
            sheet.Adapter = SheetAdapter;
            return v;
        }

        /// <summary>
        /// A new date invalidates the figures shown. The contest returns to its placeholder, the
        /// cells are cleared and the sheet list is reset, so nothing from the old date stays
        /// visible.
        /// </summary>
        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // DatePicker months are zero-based, hence the +1. For example, month 0 and day 5
            // become "05-01-" followed by the year.
            txtDate.Text = new DateTime(year, monthOfYear + 1, dayOfMonth).ToString("dd-MM-yyyy");
            Spinner spinerContest = v.FindViewById<Spinner>(Resource.Id.sppinerContest);
            // The placeholder position skips the contest handler's fetch, so no data for the new
            // date loads until a contest is chosen again.
            spinerContest.SetSelection(0);
            EmptyAllTextBoxes();

            Spinner sheet = v.FindViewById<Spinner>(Resource.Id.sppinerSheettime);
            var SheetNoTimeList = new string[] { "--SHEET--" };
            var SheetAdapter = new ArrayAdapter<string>(this.Context, Android.Resource.Layout.SimpleSpinnerItem, SheetNoTimeList);
            sheet.Adapter = SheetAdapter;
        }

        /// <summary>
        /// async void because it is a lifecycle override, so nothing awaits it. The dialog is shown
        /// even when contests are already loaded, and it is then hidden straight away.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();

            #region Progress
            progress = new Android.App.ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(Resource.Mipmap.icon);
            // Not cancelable, so the screen cannot be used while the contest list loads.
            progress.SetCancelable(false);
            progress.Show();
            #endregion

            if (!this.IsContestPopulated)
            {
                List<sqlDatabaseClass.CurrentContest> currentContests = new List<sqlDatabaseClass.CurrentContest>();
                var dt = await sqlDatabaseClass.GetCurrentContestAsync();
                currentContests = dt;
                // Only a non-empty list marks the contests as loaded. An empty one leaves the flag
                // false so the next resume retries.
                if (currentContests.Count > 0)
                {
                    IsContestPopulated = true;
                }
                // Runs for an empty list too, leaving the spinner with just its placeholder.
                fillContestSpinner(currentContests);
            }

            progress.Hide();
        }
        /// <summary>
        /// Builds an array one longer than the list. Slot 0 is the placeholder, so the contest at
        /// list index i sits at spinner position i+1, and two contests give three entries. Both
        /// handlers rely on position 0 meaning no contest.
        /// </summary>
        private void fillContestSpinner(List<sqlDatabaseClass.CurrentContest> currentContests)
        {
            Spinner spinerContest = v.FindViewById<Spinner>(Resource.Id.sppinerContest);
            string[] ContestList = new string[currentContests.Count + 1];
            ContestList[0] = "--CONTEST--";
            for (int i = 0; i < currentContests.Count; i++)
            {
                ContestList[i + 1] = currentContests[i].DrawName;
            }

            ArrayAdapter<string> ContestAdapter = new ArrayAdapter<string>(this.Context, Android.Resource.Layout.SimpleSpinnerItem, ContestList);
            spinerContest.Adapter = ContestAdapter;
        }
        /// <summary>
        /// The handler resets the total and clears the cells before anything else, so choosing the
        /// placeholder also wipes the figures. Only a real contest position triggers a fetch.
        /// </summary>
        private void initiateContestItemIndexChange()
        {
            Spinner sppinerContest = this.v.FindViewById<Spinner>(Resource.Id.sppinerContest);
            sppinerContest.ItemSelected += async (sender, args) =>
            {
                TextView lblTotalContestAmount = v.FindViewById<TextView>(Resource.Id.lblTotalContestAmount);
                lblTotalContestAmount.Text = "0";
                EmptyAllTextBoxes();


                if (sppinerContest.SelectedItemPosition != 0)
                {

                    #region Progress
                    // A new dialog per fetch. The progress field now points to it, so the Hide
                    // calls below close this one.
                    progress = new Android.App.ProgressDialog(Context);
                    progress.Indeterminate = true;
                    progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progress.SetMessage("Please wait...");
                    progress.SetIcon(Resource.Mipmap.icon);
                    progress.SetCancelable(false);
                    progress.Show();
                    #endregion

                    // Dealers pass their FK_Uid as the first filter and job users as the last, and
                    // everyone else passes 0 in those places. The sheet argument is 0 here, while
                    // the sheet handler passes the chosen sheet number. The key joins the contest
                    // name and the date with slashes, in the form NAME_dd/MM/yyyy.
                    var DT_BetMaster = await sqlDatabaseClass.GetBetDetailsJantriReportAnd(MainActivity.IsDealerUser ? MainActivity.FK_Uid : 0,
                                                                                            0,
                                                                                            sppinerContest.SelectedItem + "_" + txtDate.Text.Replace("-", "/"),
                                                                                            MainActivity.IsJobUser ? MainActivity.FK_Uid : 0);
                    // An empty first table ends the load. The dialog is hidden before the toast,
                    // and resetting the spinner raises this handler again at position 0, which
                    // clears the cells and total.
                    if (DT_BetMaster.Tables[0].Rows.Count <= 0)
                    {
                        progress.Hide();
                        Toasty.Error(Context, "No Data Found.", 4).Show();
                        sppinerContest.SetSelection(0);
                        return;
                    }
                    // Only dealers get a sheet list. Each row of the second table supplies one
                    // entry from its SheetNoAndtime column, in row order.
                    if (MainActivity.IsDealerUser)
                    {
                        Spinner sheet = v.FindViewById<Spinner>(Resource.Id.sppinerSheettime);
                        var SheetNoTimeList = new string[DT_BetMaster.Tables[1].Rows.Count];
                        for (int i = 0; i < DT_BetMaster.Tables[1].Rows.Count; i++)
                        {
                            SheetNoTimeList[i] = DT_BetMaster.Tables[1].Rows[i]["SheetNoAndtime"].ToString();
                        }
                        
                        var SheetAdapter = new ArrayAdapter<String>(this.Context, Android.Resource.Layout.SimpleSpinnerItem, SheetNoTimeList);
                        sheet.Adapter = SheetAdapter;
                    }
                    // The cells are filled before summing because calculateAmount reads the
                    // figures back from their Text.
                    setValuesInTextFielsd(DT_BetMaster.Tables[0]);
                    calculateAmount();
                    progress.Hide();
                }
            };
        }
        /// <summary>
        /// Re-queries the chosen contest for one sheet. Position 0 is ignored, so selecting it
        /// leaves the cells and total as they are.
        /// </summary>
        private void initiateSheetTimeSpinner()
        {
            Spinner sppinerSheettime = this.v.FindViewById<Spinner>(Resource.Id.sppinerSheettime);
            Spinner sppinerContest = this.v.FindViewById<Spinner>(Resource.Id.sppinerContest);
            sppinerSheettime.ItemSelected += async (sender, args) =>
            {
                if (sppinerSheettime.SelectedItemPosition != 0)
                {
                    // The total and cells are cleared only once a real sheet is chosen, just
                    // before the new fetch.
                    TextView lblTotalContestAmount = v.FindViewById<TextView>(Resource.Id.lblTotalContestAmount);
                    lblTotalContestAmount.Text = "0";
                    EmptyAllTextBoxes();



                    #region Progress
                    progress = new Android.App.ProgressDialog(Context);
                    progress.Indeterminate = true;
                    progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progress.SetMessage("Please wait...");
                    progress.SetIcon(Resource.Mipmap.icon);
                    progress.SetCancelable(false);
                    progress.Show();
                    #endregion

                    // The sheet number is the text before the first '|', trimmed and converted to
                    // a byte; for example, "3 | ..." gives 3. An entry without a leading number
                    // from 0 to 255 makes Convert.ToByte throw. Here FK_Uid is passed as the first
                    // filter for every user type.
                    var DT_BetMaster = await sqlDatabaseClass.GetBetDetailsJantriReportAnd(MainActivity.FK_Uid,
                                                                                            Convert.ToByte(sppinerSheettime.SelectedItem.ToString().Split('|').ElementAt(0).Trim()),
                                                                                            sppinerContest.SelectedItem + "_" + txtDate.Text.Replace("-", "/"),
                                                                                            MainActivity.IsJobUser ? MainActivity.FK_Uid : 0);
                    // As in the contest handler, an empty result hides the dialog, shows a toast
                    // and resets the sheet spinner. The cells were already cleared above.
                    if (DT_BetMaster.Tables[0].Rows.Count <= 0)
                    {
                        progress.Hide();
                        Toasty.Error(Context, "No Data Found.", 4).Show();
                        sppinerSheettime.SetSelection(0);
                        return;
                    }
                    // Fill first, then total, for the same reason as in the contest handler.
                    setValuesInTextFielsd(DT_BetMaster.Tables[0]);
                    calculateAmount();
                    progress.Hide();
                }
            };
        }
        /// <summary>
        /// Adds up all 120 cells, skips empty ones and writes the sum into the total label. For
        /// example, cell 12 holding 50, digit cell 3 holding 20 and cell 111 holding 10 give 80.
        /// Text that is not an integer would make Convert.ToInt32 throw, but setValuesInTextFielsd
        /// writes only integer strings.
        /// </summary>
        void calculateAmount()
        {
            TextView[] array = { txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09, txtNumber10,
                                 txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20,
                                 txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30,
                                 txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40,
                                 txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50,
                                 txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59, txtNumber60,
                                 txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69, txtNumber70,
                                 txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79, txtNumber80,
                                 txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90,
                                 txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99};

            // Order does not matter for the sum. These two arrays just cover the remaining twenty
            // cells.
            TextView[] arrayTenner = {txtNumber0,
                                      txtNumber1, txtNumber2, txtNumber3, txtNumber4, txtNumber5, txtNumber6, txtNumber7, txtNumber8, txtNumber9};
            TextView[] arrayToker = { txtNumber000,
                                      txtNumber111, txtNumber222, txtNumber333, txtNumber444, txtNumber555, txtNumber666, txtNumber777, txtNumber888, txtNumber999};

            int totalAmt = 0;
            for (int i = 0; i < array.Length; i++)
            {
                if (!string.IsNullOrEmpty(array[i].Text))
                {
                    totalAmt += Convert.ToInt32(array[i].Text);
                }
            }
            for (int i = 0; i < arrayTenner.Length; i++)
            {
                if (!string.IsNullOrEmpty(arrayTenner[i].Text))
                {
                    totalAmt += Convert.ToInt32(arrayTenner[i].Text);
                }
            }
            for (int i = 0; i < arrayToker.Length; i++)
            {
                if (!string.IsNullOrEmpty(arrayToker[i].Text))
                {
                    totalAmt += Convert.ToInt32(arrayToker[i].Text);
                }
            }

            // Looked up each time rather than kept in a field, through the root view v.
            TextView lblTotalContestAmount = v.FindViewById<TextView>(Resource.Id.lblTotalContestAmount);
            lblTotalContestAmount.Text = totalAmt.ToString();
        }
        /// <summary>
        /// Clears every cell. This is needed before each refill, because setValuesInTextFielsd
        /// writes only non-zero sums and would otherwise leave old figures in cells that now have
        /// none.
        /// </summary>
        void EmptyAllTextBoxes()
        {
            TextView[] array = { txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09, txtNumber10,
                                 txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20,
                                 txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30,
                                 txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40,
                                 txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50,
                                 txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59, txtNumber60,
                                 txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69, txtNumber70,
                                 txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79, txtNumber80,
                                 txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90,
                                 txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99};

            TextView[] arrayTenner = { txtNumber0,
                                      txtNumber1, txtNumber2, txtNumber3, txtNumber4, txtNumber5, txtNumber6, txtNumber7, txtNumber8, txtNumber9};
            TextView[] arrayToker = {txtNumber000,
                                      txtNumber111, txtNumber222, txtNumber333, txtNumber444, txtNumber555, txtNumber666, txtNumber777, txtNumber888, txtNumber999};

            for (int i = 0; i < array.Length; i++)
            {
                array[i].Text = string.Empty;
            }
            for (int i = 0; i < arrayTenner.Length; i++)
            {
                arrayTenner[i].Text = string.Empty;
            }
            for (int i = 0; i < arrayToker.Length; i++)
            {
                arrayToker[i].Text = string.Empty;
            }
        }
        /// <summary>
        /// Turns bet rows into per-cell sums. Each row's TypeID picks the rule, Number (and for
        /// some types NumberC) supplies digits, and Bet is the amount added. Sums collect in three
        /// int arrays and are copied to the cells at the end, and rows with a TypeID outside 1 to 7
        /// add nothing.
        /// </summary>
        void setValuesInTextFielsd(System.Data.DataTable DT_BetDetails)
        {
            // Index i is the view for number i, so array_int[n] lands in the cell for n; for
            // example, array_int[7] goes to txtNumber07.
            TextView[] array = { txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09, txtNumber10,
                                 txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20,
                                 txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30,
                                 txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40,
                                 txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50,
                                 txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59, txtNumber60,
                                 txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69, txtNumber70,
                                 txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79, txtNumber80,
                                 txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90,
                                 txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99 };

            TextView[] arrayTenner = { txtNumber0,
                                      txtNumber1, txtNumber2, txtNumber3, txtNumber4, txtNumber5, txtNumber6, txtNumber7, txtNumber8, txtNumber9};
            TextView[] arrayToker = { txtNumber000,
                                      txtNumber111, txtNumber222, txtNumber333, txtNumber444, txtNumber555, txtNumber666, txtNumber777, txtNumber888, txtNumber999};

            // Parallel sums for the three cell groups, same length and index meaning as the view
            // arrays above. C# zero-fills new arrays, so the loops below only restate that start.
            int[] array_int = new int[100];
            int[] arrayTenner_int = new int[10];
            int[] arrayToker_int = new int[10];
            for (int i = 0; i < array_int.Length; i++)
            {
                array_int[i] = 0;
            }
            for (int i = 0; i < arrayTenner_int.Length; i++)
            {
                arrayTenner_int[i] = 0;
                arrayToker_int[i] = 0;
            }
            // Rows accumulate with +=, so several rows for the same number add up in one cell.
            for (int mainIndex = 0; mainIndex < DT_BetDetails.Rows.Count; mainIndex++)
            {
                switch (Convert.ToByte(DT_BetDetails.Rows[mainIndex]["TypeID"]))
                {
                    // single 00 - 99
                    case 1:
                        // Number becomes a byte index into the 100 slots. A value above 99 falls
                        // outside the array and throws IndexOutOfRangeException.
                        array_int[Convert.ToByte(DT_BetDetails.Rows[mainIndex]["Number"])] += Convert.ToInt32(DT_BetDetails.Rows[mainIndex]["Bet"]);
                        break;
                    // single 0 - 9
                    case 2:
                        // Number must be 0 to 9 here, as it indexes the ten-slot digit array.
                        arrayTenner_int[Convert.ToByte(DT_BetDetails.Rows[mainIndex]["Number"])] += Convert.ToInt32(DT_BetDetails.Rows[mainIndex]["Bet"]);
                        break;
                    // single triple 0 - 9
                    case 3:
                        arrayToker_int[Convert.ToByte(DT_BetDetails.Rows[mainIndex]["Number"])] += Convert.ToInt32(DT_BetDetails.Rows[mainIndex]["Bet"]);
                        break;
                    // ardha
                    case 4:
                        string main1 = DT_BetDetails.Rows[mainIndex]["Number"].ToString();
                        // Pairs every digit of Number with every digit of Number, same position
                        // included, and adds the bet to each two-digit result. For example, "12"
                        // with Bet 10 adds 10 to 11, 12, 21 and 22. Convert.ToByte on pair text
                        // such as "05" gives 5.
                        for (int index1 = 0; index1 < main1.Length; index1++)
                        {
                            char item1 = main1[index1];
                            // Read again from the same column, so the inner loop walks the same
                            // digits as the outer one.
                            string sub1 = DT_BetDetails.Rows[mainIndex]["Number"].ToString();
                            for (int subIndex1 = 0; subIndex1 < sub1.Length; subIndex1++)
                            {
                                char subitem1 = sub1[subIndex1];
                                array_int[Convert.ToByte(item1.ToString() + subitem1.ToString())] += Convert.ToInt32(DT_BetDetails.Rows[mainIndex]["Bet"]);
                            }
                        }
                        break;
                    // cut
                    case 5:
                        // Same pairing as above, but pairs whose two characters are equal are
                        // skipped. For example, "123" with Bet 5 adds 5 to 12, 13, 21, 23, 31 and
                        // 32. With "112", both 1s pair with the 2, so 12 and 21 each receive the
                        // bet twice.
                        string main2 = DT_BetDetails.Rows[mainIndex]["Number"].ToString();
                        for (int index2 = 0; index2 < main2.Length; index2++)
                        {
                            char item2 = main2[index2];
                            string sub2 = DT_BetDetails.Rows[mainIndex]["Number"].ToString();
                            for (int subIndex2 = 0; subIndex2 < sub2.Length; subIndex2++)
                            {
                                char subitem2 = sub2[subIndex2];
                                if (item2.ToString() != subitem2.ToString())
                                {
                                    array_int[Convert.ToByte(item2.ToString() + subitem2.ToString())] += Convert.ToInt32(DT_BetDetails.Rows[mainIndex]["Bet"]);
                                }
                            }
                        }
                        break;
                    // ulata ardho
                    case 6:
                        // The first digit comes from Number and the second from NumberC, in every
                        // combination. For example, Number "12", NumberC "34" and Bet 10 add 10 to
                        // 13, 14, 23 and 24.
                        string main3 = DT_BetDetails.Rows[mainIndex]["Number"].ToString();
                        for (int index3 = 0; index3 < main3.Length; index3++)
                        {
                            char item3 = main3[index3];
                            string sub3 = DT_BetDetails.Rows[mainIndex]["NumberC"].ToString();
                            for (int subIndex3 = 0; subIndex3 < sub3.Length; subIndex3++)
                            {
                                char subitem3 = sub3[subIndex3];
                                array_int[Convert.ToByte(item3.ToString() + subitem3.ToString())] += Convert.ToInt32(DT_BetDetails.Rows[mainIndex]["Bet"]);
                            }
                        }
                        break;
                    // ulata cut
                    case 7:
                        // Like the previous case, but a pair whose two digits match is skipped.
                        // For example, Number "12" and NumberC "23" add the bet to 12, 13 and 23,
                        // while 22 is left out.
                        string main4 = DT_BetDetails.Rows[mainIndex]["Number"].ToString();
                        for (int index4 = 0; index4 < main4.Length; index4++)
                        {
                            char item4 = main4[index4];
                            string sub4 = DT_BetDetails.Rows[mainIndex]["NumberC"].ToString();
                            for (int subIndex4 = 0; subIndex4 < sub4.Length; subIndex4++)
                            {
                                char subitem4 = sub4[subIndex4];
                                if (item4.ToString() != subitem4.ToString())
                                {
                                    array_int[Convert.ToByte(item4.ToString() + subitem4.ToString())] += Convert.ToInt32(DT_BetDetails.Rows[mainIndex]["Bet"]);
                                }
                            }
                        }
                        break;
                }
            }

            // Only non-zero sums are written. Cells with no bets keep the empty text
            // EmptyAllTextBoxes left, which calculateAmount and the PDF treat as no amount.
            for (int i = 0; i < array_int.Length; i++)
            {
                if (array_int[i] != 0)
                {
                    array[i].Text = array_int[i].ToString();
                }
            }
            for (int i = 0; i < arrayTenner_int.Length; i++)
            {
                if (arrayTenner_int[i] != 0)
                {
                    arrayTenner[i].Text = arrayTenner_int[i].ToString();
                }
            }
            for (int i = 0; i < arrayToker_int.Length; i++)
            {
                if (arrayToker_int[i] != 0)
                {
                    arrayToker[i].Text = arrayToker_int[i].ToString();
                }
            }
        }

        /// <summary>
        /// Writes the report to filePath and then opens the share chooser. Any old file is deleted
        /// first. Only the three caught exception types are logged, and anything else propagates
        /// into the click handler.
        /// </summary>
        private void CreatePDFFile(string filePath)
        {
            if (File.Exists(filePath))
                File.Delete(filePath);

            try
            {
                Document document = new Document();
                // The writer is attached before Open so that iTextSharp streams the document's
                // content into this file.
                PdfWriter.GetInstance(document, new FileStream(filePath, FileMode.Create));

                document.Open();
                document.SetPageSize(PageSize.A4);

                document.AddCreationDate();
                document.AddAuthor("Report Author");
                document.AddCreator("Report Creator");

                // Courier is monospaced, so the space padding from pointSpaceManage lines the
                // figures up inside each cell.
                BaseFont urName = BaseFont.CreateFont("Courier", "UTF-8", BaseFont.EMBEDDED);
                Font fonttitle = new Font(urName, 20, Font.BOLD, iTextSharp.text.Color.BLACK);
                Spinner spinerContest = v.FindViewById<Spinner>(Resource.Id.sppinerContest);
                // Title line holding the selected contest, the date as shown and the user name in
                // capitals, in the form "NAME | dd-MM-yyyy, JANTRI - USER".
                AddNewItem(document, spinerContest.SelectedItem + " | "  + txtDate.Text + ", JANTRI - " + MainActivity.userName.ToUpper(), Element.ALIGN_LEFT, fonttitle);

                Font fontamt = new Font(urName, 20, Font.BOLD, iTextSharp.text.Color.BLACK);
                TextView lblTotalContestAmount = v.FindViewById<TextView>(Resource.Id.lblTotalContestAmount);
                // Second line: the export time on a 12-hour clock and the total label's text. The
                // label must be current, so calculateAmount must have run after the last fill.
                AddNewItem(document, DateTime.Now.ToString("dd-MMM-yyyy hh:mm") + ", TOTAL - " + lblTotalContestAmount.Text, Element.ALIGN_LEFT, fontamt);

                AddLineSeparator(document);

                // The three point tables follow the rule.
                PreparePointsDetails(document, urName);

                // Close finishes and writes out the file. PrintPDF runs after it so the shared
                // file is complete.
                document.Close();
                PrintPDF();
            }
            catch (FileNotFoundException fnfe)
            {
                Log.Debug("JantriReport", "", fnfe.Message);
            }
            catch (DocumentException de)
            {
                Log.Debug("JantriReport", "", de.Message);
            }
            catch (IOException ioe)
            {
                Log.Debug("JantriReport", "", ioe.Message);
            }
        }
        /// <summary>
        /// Renders three tables from the cell texts: a ten-row grid for 01 to 99 and 00 with a
        /// total in each eleventh column, then one row for each digit group with its total.
        /// PdfPTable starts a new row after every eleven cells, so ten figures plus one total cell
        /// close exactly one row.
        /// </summary>
        void PreparePointsDetails(Document document, BaseFont fontName)
        {
            // Starts at 01 and ends with 00, so index k shows number k+1 and index 99 shows 00,
            // matching the labels built below.
            TextView[] array = { txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09, txtNumber10,
                                 txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20,
                                 txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30,
                                 txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40,
                                 txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50,
                                 txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59, txtNumber60,
                                 txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69, txtNumber70,
                                 txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79, txtNumber80,
                                 txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90,
                                 txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99, txtNumber00};

            // The digit groups also put 0 last, so cell i shows digit i+1 and the tenth cell shows
            // 0.
            TextView[] arrayTenner = { txtNumber1, txtNumber2, txtNumber3, txtNumber4, txtNumber5, txtNumber6, txtNumber7, txtNumber8, txtNumber9, txtNumber0 };
            TextView[] arrayToker = { txtNumber111, txtNumber222, txtNumber333, txtNumber444, txtNumber555, txtNumber666, txtNumber777, txtNumber888, txtNumber999, txtNumber000};

            Font fonttext = new Font(fontName, 13, Font.NORMAL, iTextSharp.text.Color.BLACK);
            Font fonttextRed = new Font(fontName, 13, Font.NORMAL, iTextSharp.text.Color.RED);
            string str = string.Empty;
            string str1 = string.Empty;
            Font fonttext1 = new Font(fontName, 13, Font.NORMAL, iTextSharp.text.Color.BLUE);
            // A single red space takes the label's place in each total cell, so the total lines up
            // with the figures in the other cells of its row.
            Chunk chunkBlank = new Chunk(" ", fonttextRed);

            #region POINT TABLES
            PdfPTable table = new PdfPTable(11);
            table.WidthPercentage = 100;

            for (int i = 0; i < 10; i++)
            {
                // Row total, reset for each row of ten.
                int totAmt = 0;
                for (int j = 0; j < 10; j++)
                {
                    str = string.Empty;
                    str1 = string.Empty;
                     
                    // Number 100 is printed as "00". For example, i=9 and j=9 give 100, which is
                    // the last cell of the grid.
                    if ((i * 10) + j + 1 == 100)
                    {
                        str = str + "   00 ";
                    }
                    else
                    {
                        // One-digit numbers get a leading zero after the indent. For example, i=0
                        // and j=4 give "   05", and i=4 and j=4 give "   45".
                        str = str + ((((i * 10) + j + 1).ToString().Length == 1) ? "   0" : "   ") + ((i * 10) + j + 1).ToString();
                    }
                    // Empty cells add nothing to the row total, but they still get five spaces of
                    // padding, which keeps the cell height the same.
                    if (!string.IsNullOrEmpty(array[((i * 10) + j)].Text))
                    {
                        totAmt += Convert.ToInt32(array[(i * 10) + j].Text);
                    }
                    str1 = str1 + pointSpaceManage(array[(i * 10) + j].Text) + array[(i * 10) + j].Text;

                    // Red label on top, two line breaks, then the black amount below it.
                    Chunk chunk = new Chunk(str, fonttextRed);
                    Chunk chunk1 = new Chunk(str1, fonttext);
                    Phrase phrase = new Phrase(chunk);
                    phrase.Add(Chunk.NEWLINE);
                    phrase.Add(Chunk.NEWLINE);
                    phrase.Add(chunk1);
                    PdfPCell cell = new PdfPCell(phrase);
                    cell.PaddingBottom = 5f;
                    table.AddCell(cell);
                }
                // Row total in blue, padded like the amounts. For example, a total of 1250 gives "
                // 1250".
                Chunk chunk2 = new Chunk(pointSpaceManage(totAmt.ToString()) + totAmt.ToString(), fonttext1);
                Phrase phrase1 = new Phrase(chunkBlank);
                phrase1.Add(Chunk.NEWLINE);
                phrase1.Add(Chunk.NEWLINE);
                phrase1.Add(chunk2);
                PdfPCell cell1 = new PdfPCell(phrase1);
                cell1.PaddingBottom = 5f;
                table.AddCell(cell1);
            }

            document.Add(table);
            // This heading is printed after the number grid and before the first digit table,
            // followed by a blank line.
            AddNewItem(document, "HARUF ANDAR", Element.ALIGN_CENTER, fonttext);
            AddNewItem(document, " ", Element.ALIGN_CENTER, fonttext);
            table = new PdfPTable(11);
            table.WidthPercentage = 100;
            // A single total for all ten digits, because this table has only one row.
            int totAmt1 = 0;
            for (int i = 0; i < 10; i++)
            {
                str = string.Empty;
                str1 = string.Empty;
                if ((i + 1) == 10)
                {
                    // The tenth cell is labelled 0, matching arrayTenner's order.
                    str = str + "    0 ";
                }
                else
                {
                    str = str + "    " + (i + 1).ToString() + " ";
                }
                str1 = str1 + pointSpaceManage(arrayTenner[i].Text) + arrayTenner[i].Text + " ";
                if (!string.IsNullOrEmpty(arrayTenner[i].Text))
                {
                    totAmt1 += Convert.ToInt32(arrayTenner[i].Text);
                }
                Chunk chunk = new Chunk(str, fonttextRed);
                Chunk chunk1 = new Chunk(str1, fonttext);
                Phrase phrase = new Phrase(chunk);
                phrase.Add(Chunk.NEWLINE);
                phrase.Add(Chunk.NEWLINE);
                phrase.Add(chunk1);
                PdfPCell cell = new PdfPCell(phrase);
                cell.PaddingBottom = 5f;
                table.AddCell(cell);
            }
            // The eleventh cell completes the row.
            Chunk chunk3 = new Chunk(pointSpaceManage(totAmt1.ToString()) + totAmt1.ToString(), fonttext1);
            Phrase phrase2 = new Phrase(chunkBlank);
            phrase2.Add(Chunk.NEWLINE);
            phrase2.Add(Chunk.NEWLINE);
            phrase2.Add(chunk3);
            PdfPCell cell2 = new PdfPCell(phrase2);
            cell2.PaddingBottom = 5f;
            table.AddCell(cell2);

            document.Add(table);
            // Heading and spacer for the second digit group, built the same way as the first.
            AddNewItem(document, "HARUF BAHAR", Element.ALIGN_CENTER, fonttext);
            AddNewItem(document, " ", Element.ALIGN_CENTER, fonttext);
            table = new PdfPTable(11);
            table.WidthPercentage = 100;
            int totAmt2 = 0;
            for (int i = 0; i < 10; i++)
            {
                str = string.Empty;
                str1 = string.Empty;
                if ((i + 1) == 10)
                {
                    // The tenth cell is labelled 0, matching arrayToker's order.
                    str = str + "    0";
                }
                else
                {
                    str = str + "    " + (i + 1).ToString();
                }
                str1 = str1 + pointSpaceManage(arrayToker[i].Text) + arrayToker[i].Text;
                if (!string.IsNullOrEmpty(arrayToker[i].Text))
                {
                    totAmt2 += Convert.ToInt32(arrayToker[i].Text);
                }
                Chunk chunk = new Chunk(str, fonttextRed);
                Chunk chunk1 = new Chunk(str1, fonttext);
                Phrase phrase = new Phrase(chunk);
                phrase.Add(Chunk.NEWLINE);
                phrase.Add(Chunk.NEWLINE);
                phrase.Add(chunk1);
                PdfPCell cell = new PdfPCell(phrase);
                cell.PaddingBottom = 5f;
                table.AddCell(cell);
            }
            // Total for the second group, written into the eleventh cell of its single row.
            Chunk chunk4 = new Chunk(pointSpaceManage(totAmt2.ToString()) + totAmt2.ToString(), fonttext1);
            Phrase phrase3 = new Phrase(chunkBlank);
            phrase3.Add(Chunk.NEWLINE);
            phrase3.Add(Chunk.NEWLINE);
            phrase3.Add(chunk4);
            PdfPCell cell3 = new PdfPCell(phrase3);
            cell3.PaddingBottom = 5f;
            table.AddCell(cell3);

            document.Add(table);
            #endregion
        }
        /// <summary>
        /// Left-pads a figure to five characters in the monospaced font: five minus the text length
        /// in spaces. For example, "250" gets two spaces and "" gets five. Text of six or more
        /// characters gets no padding and runs wider.
        /// </summary>
        string pointSpaceManage(string point)
        {
            switch (point.Length)
            {
                case 0:
                    return "     ";
                case 1:
                    return "    ";
                case 2:
                    return "   ";
                case 3:
                    return "  ";
                case 4:
                    return " ";
                case 5:
                    return "";
                default:
                    return "";
            }
        }
        /// <summary>
        /// Shares the exported file through a chooser titled "Jantri". The URI is parsed from the
        /// same path CreatePDFFile wrote. The chooser is started from the application context,
        /// which is not an activity, and Android requires NewTask for that.
        /// </summary>
        private void PrintPDF()
        {
            Android.Net.Uri uri = Android.Net.Uri.Parse(PdfGeneratorClass.GetAppPath(Context) + "JantriReport.pdf");
            Intent intent = new Intent();
            intent.SetFlags(ActivityFlags.ClearTop);
            intent.SetFlags(ActivityFlags.NewTask);
            intent.SetAction(Intent.ActionSend);
            intent.SetType("*/*");
            intent.PutExtra(Intent.ExtraStream, uri);
            // Lets the receiving app read the URI passed in ExtraStream.
            intent.AddFlags(ActivityFlags.GrantReadUriPermission);

            Intent intent1 = Intent.CreateChooser(intent, "Jantri");

            intent1.SetFlags(ActivityFlags.ClearTop);
            intent1.SetFlags(ActivityFlags.NewTask);

            Android.App.Application.Context.StartActivity(intent1);
        }
        /// <summary>
        /// Places the horizontal rule between two empty paragraphs, separating the title lines from
        /// the tables.
        /// </summary>
        private void AddLineSeparator(Document document)
        {
            LineSeparator line = new LineSeparator();
            line.LineColor = new iTextSharp.text.Color(0, 0, 0, 68);
            AddLineSpace(document);
            document.Add(new Chunk(line));
            AddLineSpace(document);
        }
        private void AddLineSpace(Document document)
        {
            // Adds an empty Paragraph. AddLineSeparator calls it on both sides of the rule.
            document.Add(new Paragraph(""));
        }
        /// <summary>
        /// Wraps the text in one chunk inside a paragraph with the given alignment. This is used
        /// for the title lines and the section headings.
        /// </summary>
        private void AddNewItem(Document document, string text, int align, Font font)
        {
            Chunk chunk = new Chunk(text, font);
            Paragraph p1 = new Paragraph(chunk);
            p1.Alignment = align;

            document.Add(p1);
        }
    }
}
