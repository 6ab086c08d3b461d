/*
 * Runs an Android fragment in which a dealer picks a contest, fills 120 numeric entry boxes and
 * submits them to the database layer. The boxes are 100 two-digit, ten single-digit and ten
 * triple-digit. Choosing a contest loads the dealer's commission, basis, multiples, credit balance
 * and remaining time, and starts a one-second countdown when blocking applies. The Cut button
 * lists clients with remaining entries; the checked client ids are joined into checkedClientsId,
 * their saved entries are loaded into the boxes, and that same id string is sent with the
 * submission. The IsDataLoad flag must be true around any bulk write to the boxes, so their
 * TextChanged handlers skip recalculating the two-digit total after every single change.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;

using AccountingContestManagementSystem.DataBaseLayer;
using static AccountingContestManagementSystem.DataBaseLayer.sqlDatabaseClass;
using System.Collections.Generic;
using ES.DMoral.ToastyLib;
using System.Data;

namespace AccountingContestManagementSystem
{
    /// <summary>
    /// Holds all entry boxes and per-contest settings as instance fields. Handlers attached in
    /// OnCreateView and fillContestSpinner read and write these fields, so viewMain and the boxes
    /// must be bound before OnResume calls fillContestSpinner.
    /// </summary>
    class SubmitEntriesOfClientsByDealer : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Two-digit entry boxes. The methods below group them into editTextJantriArr in numeric
        /// order with txtNumber00 first, so array index i is the box for number i: index 5 is
        /// txtNumber05 and index 99 is txtNumber99. These are the only boxes that calculateAmount
        /// sums into txtDebit_Credit.
        /// </summary>
        EditText txtNumber01;
        EditText txtNumber02;
        EditText txtNumber03;
        EditText txtNumber04;
        EditText txtNumber05;
        EditText txtNumber06;
        EditText txtNumber07;
        EditText txtNumber08;
        EditText txtNumber09;
        EditText txtNumber10;
        EditText txtNumber11;
        EditText txtNumber12;
        EditText txtNumber13;
        EditText txtNumber14;
        EditText txtNumber15;
        EditText txtNumber16;
        EditText txtNumber17;
        EditText txtNumber18;
        EditText txtNumber19;
        EditText txtNumber20;
        EditText txtNumber21;
        EditText txtNumber22;
        EditText txtNumber23;
        EditText txtNumber24;
        EditText txtNumber25;
        EditText txtNumber26;
        EditText txtNumber27;
        EditText txtNumber28;
        EditText txtNumber29;
        EditText txtNumber30;
        EditText txtNumber31;
        EditText txtNumber32;
        EditText txtNumber33;
        EditText txtNumber34;
        EditText txtNumber35;
        EditText txtNumber36;
        EditText txtNumber37;
        EditText txtNumber38;
        EditText txtNumber39;
        EditText txtNumber40;
        EditText txtNumber41;
        EditText txtNumber42;
        EditText txtNumber43;
        EditText txtNumber44;
        EditText txtNumber45;
        EditText txtNumber46;
        EditText txtNumber47;
        EditText txtNumber48;
        EditText txtNumber49;
        EditText txtNumber50;
        EditText txtNumber51;
        EditText txtNumber52;
        EditText txtNumber53;
        EditText txtNumber54;
        EditText txtNumber55;
        EditText txtNumber56;
        EditText txtNumber57;
        EditText txtNumber58;
        EditText txtNumber59;
        EditText txtNumber60;
        EditText txtNumber61;
        EditText txtNumber62;
        EditText txtNumber63;
        EditText txtNumber64;
        EditText txtNumber65;
        EditText txtNumber66;
        EditText txtNumber67;
        EditText txtNumber68;
        EditText txtNumber69;
        EditText txtNumber70;
        EditText txtNumber71;
        EditText txtNumber72;
        EditText txtNumber73;
        EditText txtNumber74;
        EditText txtNumber75;
        EditText txtNumber76;
        EditText txtNumber77;
        EditText txtNumber78;
        EditText txtNumber79;
        EditText txtNumber80;
        EditText txtNumber81;
        EditText txtNumber82;
        EditText txtNumber83;
        EditText txtNumber84;
        EditText txtNumber85;
        EditText txtNumber86;
        EditText txtNumber87;
        EditText txtNumber88;
        EditText txtNumber89;
        EditText txtNumber90;
        EditText txtNumber91;
        EditText txtNumber92;
        EditText txtNumber93;
        EditText txtNumber94;
        EditText txtNumber95;
        EditText txtNumber96;
        EditText txtNumber97;
        EditText txtNumber98;
        EditText txtNumber99;
        /// <summary>
        /// Declared last in this group, yet it sits at index 0 of every editTextJantriArr built
        /// below, so index and number stay equal.
        /// </summary>
        EditText txtNumber00;

        /// <summary>
        /// Single-digit boxes, grouped as editTextHarufAndar or editTextHarufAndarArr with
        /// txtNumber0 at index 0 and txtNumberN at index N. Their rows carry BetTypeId 2 in
        /// getBetEntriesInDatatable.
        /// </summary>
        EditText txtNumber1;
        EditText txtNumber2;
        EditText txtNumber3;
        EditText txtNumber4;
        EditText txtNumber5;
        EditText txtNumber6;
        EditText txtNumber7;
        EditText txtNumber8;
        EditText txtNumber9;
        EditText txtNumber0;

        /// <summary>
        /// Triple-digit boxes, grouped as editTextHarufBahar or editTextHarufBaharArr with
        /// txtNumber000 at index 0 and txtNumber111 to txtNumber999 at indexes 1 to 9. Their rows
        /// carry BetTypeId 3.
        /// </summary>
        EditText txtNumber111;
        EditText txtNumber222;
        EditText txtNumber333;
        EditText txtNumber444;
        EditText txtNumber555;
        EditText txtNumber666;
        EditText txtNumber777;
        EditText txtNumber888;
        EditText txtNumber999;
        EditText txtNumber000;

        /// <summary>
        /// Each operation assigns a new ProgressDialog here before showing it, and every Hide call
        /// acts on whichever instance the field holds at that moment.
        /// </summary>
        ProgressDialog progress;
        private static DataTable bet_details = new DataTable();
        /// <summary>
        /// Set to false in OnCreateView and to true in OnResume only after a load that returned at
        /// least one contest. While it is false, each OnResume queries the contests again.
        /// </summary>
        private bool IsContestPopulated;
        /// <summary>
        /// Contests in the order GetCurrentContestAsync returns them. Spinner position p maps to
        /// currentContests[p - 1], because position 0 holds the placeholder text.
        /// </summary>
        private List<CurrentContest> currentContests;
        private List<CutDealerDetails> cutDealerDetails;
        /// <summary>
        /// Settings returned for the chosen contest. A new instance is created on each
        /// non-placeholder selection, and its RemainingTime and IsBlockingActiveClient decide the
        /// countdown and the time-up check.
        /// </summary>
        private RemainingTimeBasisMultipleHarufMultiple rtBMHm = new RemainingTimeBasisMultipleHarufMultiple();
        /// <summary>
        /// Created and subscribed in OnCreateView with a 1000 ms interval, then stopped,
        /// unsubscribed and disposed in OnDestroyView. Its Elapsed event runs off the UI thread, so
        /// Timer_Elapsed posts its work to the UI thread.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// Countdown value. It is seeded from the parsed RemainingTime on contest selection and
        /// reduced by one second per tick.
        /// </summary>
        private TimeSpan time;
        private TextView txtTitle, textBalanceCreditPoints;
        private Spinner sppinerContest;
        /// <summary>
        /// These identity fields and the four numeric settings below them are written only in the
        /// dealer-user branch of the contest handler, and the submit handler sends them. A later
        /// selection overwrites them.
        /// </summary>
        private int FK_DrawId;
        private string DrawName;
        private int FK_DealerId;
        private string DealerName;
        private byte commission;
        private float MultipleHaruf;
        private byte Basis;
        private byte Multiple;
        /// <summary>
        /// Comma-joined client ids from the last popup load, with a leading comma: checking ids 12
        /// and 15 gives ",12,15". It is sent with the submission, used to pre-check popup rows, and
        /// emptied on every contest change.
        /// </summary>
        private string checkedClientsId = string.Empty;
        private bool IsCreditUnlimited;
        /// <summary>
        /// Static, so every instance of this fragment shares the value. It is displayed only when
        /// credit is limited.
        /// </summary>
        private static int BalanceCreditPoints;
        /// <summary>
        /// Static like BalanceCreditPoints. When it is true the countdown runs; otherwise the title
        /// shows UNB and the timer stays stopped.
        /// </summary>
        private static bool IsBlockingActiveClient;
        private Spinner sppinerCutDealer;
        /// <summary>
        /// Copy of the row picked in sppinerCutDealer. It is replaced by a new empty object on
        /// every selection, including the placeholder.
        /// </summary>
        private CutDealerDetails cutDealerMultipleDtl;
        /// <summary>
        /// Guard read by every entry box's TextChanged handler. While it is true, writes to the
        /// boxes do not trigger calculateAmount, so bulk fills and clears recalculate once at the
        /// end instead of up to 120 times.
        /// </summary>
        private bool IsDataLoad;
        /// <summary>
        /// Client-list popup view. delarClicked inflates it anew on each Cut click, so its table
        /// starts with no rows each time.
        /// </summary>
        private View CutDealerList;
        private View viewMain;
        private TableLayout tblDealerDetails;
        private TableRow tblDealerDetailsRow;
        private View cutValues;
        /// <summary>
        /// Single dialog slot shared by the client-list popup and the cut-amount popup. The buttons
        /// of both call Hide on whichever dialog was assigned here last.
        /// </summary>
        private Android.App.AlertDialog dialog;
        /// <summary>
        /// Entries loaded for the checked clients. It is null until a popup load runs and is reset
        /// to null on each contest change; spinner_ItemSelected refuses to open the cut popup while
        /// it is null.
        /// </summary>
        private DataSet dsEntries;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        /// <summary>
        /// Undoes the timer setup from OnCreateView in reverse order: stop ticking, drop the
        /// Timer_Elapsed subscription, then release the timer. OnCreateView creates a new timer if
        /// the view is built again.
        /// </summary>
        public override void OnDestroyView()
        {
            this.timer.Stop();
            this.timer.Elapsed -= new ElapsedEventHandler(this.Timer_Elapsed);
            this.timer.Dispose();
            base.OnDestroyView();
        }
        /// <summary>
        /// Runs on every resume. The contest list and its spinner handler are set up once per
        /// view after a non-empty load.
        /// </summary>
        async public override void OnResume()
        {
            base.OnResume();
            // The progress dialog cannot be cancelled, so the screen stays blocked until the
            // contest load below finishes and Hide runs.
            this.progress = new ProgressDialog(this.Context);
            this.progress.Indeterminate = true;
            this.progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            this.progress.SetMessage("Please wait...");
            this.progress.SetIcon(Resource.Mipmap.icon);
            this.progress.SetCancelable(false);
            this.progress.Show();

            if (!this.IsContestPopulated)
            {
                // The empty list is replaced by the awaited result before it is used.
                this.currentContests = new List<CurrentContest>();
                this.currentContests = await sqlDatabaseClass.GetCurrentContestAsync();
                if (this.currentContests.Count > 0)
                {
                    this.IsContestPopulated = true;
                }
                // Called even for an empty result, so the spinner still gets its placeholder item
                // and its selection handler.
                this.fillContestSpinner(this.currentContests);
            }
            // Hides the dialog created at the top of this method whether or not a load was needed.
            this.progress.Hide();
        }
        /// <summary>
        /// Builds the contest spinner and attaches its selection handler. Contests has one more
        /// slot than the list: slot 0 is the placeholder and slot i + 1 holds
        /// currentContests[i].DrawName. With three contests the array has four items, and selecting
        /// position 2 means currentContests[1].
        /// </summary>
        private void fillContestSpinner(List<CurrentContest> currentContests)
        {
            this.sppinerContest = viewMain.FindViewById<Spinner>(Resource.Id.sppinerContest);
            string[] Contests = new string[currentContests.Count + 1];
            Contests[0] = "--CONTEST--";
            for (int i = 0; i < currentContests.Count; i++)
            {
                Contests[i + 1] = currentContests[i].DrawName;
            }
            // The adapter is bound to the array, so spinner positions match array slots one to
            // one.
            ArrayAdapter<string> drawSpinnerArrayAdapter = new ArrayAdapter<string>(base.Context, Resource.Layout.support_simple_spinner_dropdown_item, Contests);
            this.sppinerContest.Adapter = drawSpinnerArrayAdapter;
            // Selection handler. It first resets every piece of per-contest state, then, for a
            // real contest, loads that contest's settings and starts or stops the countdown.
            // SetSelection(0) inside the handler raises it again at position 0, which repeats the
            // reset.
            this.sppinerContest.ItemSelected += async (sender, args) =>
            {
                // IsDataLoad stays true while the boxes are cleared, so the 120 TextChanged
                // handlers do not each run calculateAmount.
                this.IsDataLoad = true;
                this.EmptyAllTextBoxes();
                this.IsDataLoad = false;
                // With dsEntries cleared, spinner_ItemSelected demands a new client load for the
                // new contest before it opens the cut popup.
                dsEntries = null;                
                // With every box empty, the recalculated total is 0.
                calculateAmount(null);
                checkedClientsId = string.Empty;
                this.textBalanceCreditPoints.Text = "N/A";
                timer.Stop();
                // TimeSpan.Parse("00:00:00").ToString() yields "00:00:00", so the title shows a
                // zeroed clock until a countdown starts.
                this.txtTitle.Text = TimeSpan.Parse("00:00:00").ToString();
                // Position 0 is the placeholder. For it the handler stops after the reset, and the
                // final Hide acts on whatever dialog the progress field holds.
                if (this.sppinerContest.SelectedItemPosition != 0)
                {
                    // A new dialog is shown for the settings load; each early return below hides
                    // it before leaving.
                    this.progress = new ProgressDialog(this.Context);
                    this.progress.Indeterminate = true;
                    this.progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                    this.progress.SetMessage("Please wait...");
                    this.progress.SetCancelable(false);
                    this.progress.Show();

                    // A new empty settings object is created for every real selection, so values
                    // from the previous contest are not read by mistake.
                    this.rtBMHm = new RemainingTimeBasisMultipleHarufMultiple();
                    TimeSpan remaining;

                    // Settings are fetched only for dealer users. For other users rtBMHm stays the
                    // new empty object, and the identity and settings fields keep their earlier
                    // values.
                    if (MainActivity.IsDealerUser)
                    {
                        // SelectedItemPosition - 1 turns the spinner position back into a
                        // currentContests index. The call also passes the logged-in user's id and
                        // role flags.
                        this.rtBMHm = await sqlDatabaseClass.GetRemainingTimeAndBasisMultipleHarufMultiple(this.currentContests[this.sppinerContest.SelectedItemPosition - 1].DrawName, this.currentContests[this.sppinerContest.SelectedItemPosition - 1].PK_DrawId, MainActivity.FK_Uid, MainActivity.isAdmin, MainActivity.IsJobUser, MainActivity.IsDealerUser);
                        // A dealer who is not assigned to the contest is sent back to the
                        // placeholder before any field is changed.
                        if (!this.rtBMHm.IsAssigendForContest)
                        {
                            Toasty.Error(this.Context, "YOU ARE NOT ASSIGNED TO THIS CONTEST. PLEASE CONTACT ADMIN. - " + this.currentContests[this.sppinerContest.SelectedItemPosition - 1].DrawName, 8).Show();
                            this.sppinerContest.SetSelection(0);
                            this.progress.Hide();
                            return;
                        }

                        // Stores the chosen contest's id and name, this dealer's id and name, and
                        // the returned settings. The submit handler and the Cut flow read these
                        // later.
                        this.FK_DrawId = this.currentContests[this.sppinerContest.SelectedItemPosition - 1].PK_DrawId;
                        this.DrawName = this.currentContests[this.sppinerContest.SelectedItemPosition - 1].DrawName;
                        this.FK_DealerId = MainActivity.FK_Uid;
                        this.DealerName = MainActivity.userName;
                        this.commission = this.rtBMHm.commission;
                        this.MultipleHaruf = this.rtBMHm.MultipleHaruf;
                        this.Basis = this.rtBMHm.Basis;
                        this.Multiple = this.rtBMHm.Multiple;
                        this.IsCreditUnlimited = this.rtBMHm.IsCreditUnlimited;
                        // These go to the static fields, so any other instance of this fragment
                        // sees the latest contest's balance and blocking mode.
                        BalanceCreditPoints = this.rtBMHm.BalanceCreditPoints;
                        IsBlockingActiveClient = this.rtBMHm.IsBlockingActiveClient;

                        // Unlimited credit has no balance to display, so the label shows N/A in
                        // that case.
                        if (!this.IsCreditUnlimited)
                        {
                            this.textBalanceCreditPoints.Text = BalanceCreditPoints.ToString();
                        }
                        else
                        {
                            this.textBalanceCreditPoints.Text = "N/A";
                        }
                    }
                    // RemainingTime must be text that TimeSpan.Parse accepts, such as "01:30:00";
                    // any other text makes Parse throw FormatException.
                    remaining = TimeSpan.Parse(this.rtBMHm.RemainingTime);
                    (base.Activity as AppCompatActivity).SupportActionBar.Title = this.DrawName + " | " + this.DealerName;

                    // Seeds the countdown; Timer_Elapsed subtracts one second from this value per
                    // tick.
                    this.time = remaining;
                    // The timer is stopped again before the blocking choice below, so a countdown
                    // from the previous contest never carries over.
                    this.timer.Stop();
                    this.txtTitle.Text = TimeSpan.Parse("00:00:00").ToString();
                    
                    // Reads the static flag set in the dealer branch. When it is true the title
                    // shows the remaining time and ticks down; otherwise it shows UNB and the
                    // clock stays stopped.
                    if (IsBlockingActiveClient)
                    {
                        this.txtTitle.Text = this.time.ToString();
                        this.timer.Start();
                    }
                    else
                    {
                        this.txtTitle.Text = "UNB";
                        this.timer.Stop();
                    }

                    // The time-up check reads the flag on rtBMHm rather than the static field.
                    // With blocking on, a remaining time of zero or less, for example "00:00:00",
                    // rejects the contest and returns to the placeholder.
                    if (this.rtBMHm.IsBlockingActiveClient)
                    {
                        if (remaining <= new TimeSpan(0, 0, 0))
                        {
                            // The countdown started just above is stopped again by the handler run
                            // that SetSelection(0) triggers, because that run resets the timer.
                            Toasty.Error(this.Context, this.currentContests[this.sppinerContest.SelectedItemPosition - 1].DrawName + " - TIME UP FOR THIS CONTEST.", 4).Show();
                            this.sppinerContest.SetSelection(0);
                            this.progress.Hide();
                            return;
                        }
                    }
                }
                this.progress.Hide();
            };

            // The total label starts at 0 before any entry is typed.
            TextView txtDebit_Credit = viewMain.FindViewById<TextView>(Resource.Id.txtDebit_Credit);
            txtDebit_Credit.Text = "0";


            // Clears every box with recalculation suppressed, then restores the flag so that
            // typing updates the total again.
            this.IsDataLoad = true;
            this.EmptyAllTextBoxes();
            this.IsDataLoad = false;

            // The title shows the DrawDate of the first contest in the list, whichever contest is
            // selected later.
            if (this.currentContests.Count > 0)
            {
                (base.Activity as AppCompatActivity).SupportActionBar.Title = "CUT | " + this.currentContests[0].DrawDate;
            }
        }
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the work is posted to the
        /// UI thread. The null-conditional operator skips the tick when the fragment is no longer
        /// attached to an activity.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {

            base.Activity?.RunOnUiThread(() =>
            {

                // Each tick removes one second. Starting from 00:00:02, the first tick shows
                // 00:00:01; the second reaches 00:00:00, which shows CLOSED and stops the timer.
                this.time -= new TimeSpan(0, 0, 1);
                if (this.time <= new TimeSpan(0, 0, 0))
                {
                    this.txtTitle.Text = "CLOSED";
                    this.txtTitle.SetTextColor(Android.Graphics.Color.DarkRed);
                    // Stopping here keeps the countdown from continuing below zero.
                    timer.Stop();
                    return;
                }
                // The title shows the remaining time in TimeSpan's default format, for example
                // 00:04:59.
                this.txtTitle.Text = this.time.ToString();

            });
        }
        /// <summary>
        /// Fills sppinerCutDealer from cutDealerDetails with the same placeholder-at-0 layout as
        /// the contest spinner, so position p maps to cutDealerDetails[p - 1]. cutDealerDetails
        /// must be set before this runs, because its Count sizes the array.
        /// </summary>
        private void fillCutDealerSpinner()
        {
            this.sppinerCutDealer = viewMain.FindViewById<Spinner>(Resource.Id.sppinerCutDealer);
            string[] cuttingDealers = new string[cutDealerDetails.Count + 1];
            cuttingDealers[0] = "--CUT DEALER--";
            for (int i = 0; i < cutDealerDetails.Count; i++)
            {
                cuttingDealers[i + 1] = cutDealerDetails[i].CutDealerName;
            }
            // The adapter is bound to the array, so position 0 is the "--CUT DEALER--"
            // placeholder.
            ArrayAdapter<string> cutDealerSpinnerArrayAdapter = new ArrayAdapter<string>(base.Context, Resource.Layout.support_simple_spinner_dropdown_item, cuttingDealers);
            this.sppinerCutDealer.Adapter = cutDealerSpinnerArrayAdapter;
            // Each selection starts from a new empty CutDealerDetails. Choosing the placeholder
            // therefore leaves cutDealerMultipleDtl with default values rather than the previous
            // dealer's values.
            this.sppinerCutDealer.ItemSelected += (sender, args) =>
            {
                this.cutDealerMultipleDtl = new CutDealerDetails();
                // For a real dealer, the title pairs the dealer name with the first contest's
                // DrawDate, so currentContests must be non-empty here.
                if (this.sppinerCutDealer.SelectedItemPosition != 0)
                {
                    (base.Activity as AppCompatActivity).SupportActionBar.Title = this.cutDealerDetails[this.sppinerCutDealer.SelectedItemPosition - 1].CutDealerName + " | " + this.currentContests[0].DrawDate;

                    // Copies the five fields one by one into the new object instead of keeping a
                    // reference to the list item.
                    this.cutDealerMultipleDtl.basis = this.cutDealerDetails[this.sppinerCutDealer.SelectedItemPosition - 1].basis;
                    this.cutDealerMultipleDtl.commission = this.cutDealerDetails[this.sppinerCutDealer.SelectedItemPosition - 1].commission;
                    this.cutDealerMultipleDtl.CutDealerName = this.cutDealerDetails[this.sppinerCutDealer.SelectedItemPosition - 1].CutDealerName;
                    this.cutDealerMultipleDtl.multiple = this.cutDealerDetails[this.sppinerCutDealer.SelectedItemPosition - 1].multiple;
                    this.cutDealerMultipleDtl.PK_CutDealerId = this.cutDealerDetails[this.sppinerCutDealer.SelectedItemPosition - 1].PK_CutDealerId;
                }
                else
                {
                    (base.Activity as AppCompatActivity).SupportActionBar.Title = "CUT | " + this.currentContests[0].DrawDate;
                }
            };
        }
        /// <summary>
        /// Builds the view and wires it once per view: the timer, the box lookups, the TextChanged
        /// handlers, the submit button and the Cut button. IsContestPopulated is reset so that the
        /// following OnResume loads contests and attaches the contest handler for this new view.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var mine = Arguments;
            this.IsContestPopulated = false;
            // A new timer per view, paired with the Stop and Dispose in OnDestroyView.
            this.timer = new Timer();
            this.timer.Interval = 1000;
            this.timer.Elapsed += new ElapsedEventHandler(this.Timer_Elapsed);

            // viewMain is kept as a field because later handlers look up txtDebit_Credit and the
            // spinners through it.
            viewMain = inflater.Inflate(Resource.Layout.fragment_submit_enntries_of_clients_by_dealer, container, false);
            // Both labels are looked up once here and written by the contest handler and
            // Timer_Elapsed.
            this.textBalanceCreditPoints = viewMain.FindViewById<TextView>(Resource.Id.textBalanceCreditPoints);
            this.txtTitle = viewMain.FindViewById<TextView>(Resource.Id.txtTitle);

            // Each field is bound to the layout view with the matching id. None is checked for
            // null, so the layout must define all 120 ids.
            this.txtNumber01 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber01);
            this.txtNumber02 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber02);
            this.txtNumber03 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber03);
            this.txtNumber04 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber04);
            this.txtNumber05 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber05);
            this.txtNumber06 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber06);
            this.txtNumber07 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber07);
            this.txtNumber08 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber08);
            this.txtNumber09 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber09);

            this.txtNumber10 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber10);
            this.txtNumber11 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber11);

            this.txtNumber12 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber12);
            this.txtNumber13 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber13);
            this.txtNumber14 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber14);
            this.txtNumber15 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber15);
            this.txtNumber16 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber16);
            this.txtNumber17 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber17);
            this.txtNumber18 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber18);
            this.txtNumber19 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber19);

            this.txtNumber20 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber20);
            this.txtNumber21 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber21);
            this.txtNumber22 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber22);
            this.txtNumber23 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber23);
            this.txtNumber24 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber24);
            this.txtNumber25 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber25);
            this.txtNumber26 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber26);
            this.txtNumber27 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber27);
            this.txtNumber28 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber28);
            this.txtNumber29 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber29);

            this.txtNumber30 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber30);
            this.txtNumber31 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber31);
            this.txtNumber32 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber32);
            this.txtNumber33 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber33);
            this.txtNumber34 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber34);
            this.txtNumber35 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber35);
            this.txtNumber36 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber36);
            this.txtNumber37 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber37);
            this.txtNumber38 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber38);
            this.txtNumber39 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber39);

            this.txtNumber40 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber40);
            this.txtNumber41 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber41);
            this.txtNumber42 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber42);
            this.txtNumber43 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber43);
            this.txtNumber44 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber44);
            this.txtNumber45 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber45);
            this.txtNumber46 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber46);
            this.txtNumber47 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber47);
            this.txtNumber48 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber48);
            this.txtNumber49 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber49);

            this.txtNumber50 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber50);
            this.txtNumber51 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber51);
            this.txtNumber52 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber52);
            this.txtNumber53 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber53);
            this.txtNumber54 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber54);
            this.txtNumber55 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber55);
            this.txtNumber56 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber56);
            this.txtNumber57 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber57);
            this.txtNumber58 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber58);
            this.txtNumber59 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber59);

            this.txtNumber60 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber60);
            this.txtNumber61 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber61);
            this.txtNumber62 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber62);
            this.txtNumber63 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber63);
            this.txtNumber64 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber64);
            this.txtNumber65 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber65);
            this.txtNumber66 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber66);
            this.txtNumber67 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber67);
            this.txtNumber68 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber68);
            this.txtNumber69 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber69);

            this.txtNumber70 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber70);
            this.txtNumber71 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber71);
            this.txtNumber72 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber72);
            this.txtNumber73 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber73);
            this.txtNumber74 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber74);
            this.txtNumber75 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber75);
            this.txtNumber76 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber76);
            this.txtNumber77 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber77);
            this.txtNumber78 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber78);
            this.txtNumber79 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber79);

            this.txtNumber80 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber80);
            this.txtNumber81 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber81);
            this.txtNumber82 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber82);
            this.txtNumber83 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber83);
            this.txtNumber84 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber84);
            this.txtNumber85 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber85);
            this.txtNumber86 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber86);
            this.txtNumber87 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber87);
            this.txtNumber88 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber88);
            this.txtNumber89 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber89);

            this.txtNumber90 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber90);
            this.txtNumber91 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber91);
            this.txtNumber92 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber92);
            this.txtNumber93 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber93);
            this.txtNumber94 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber94);
            this.txtNumber95 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber95);
            this.txtNumber96 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber96);
            this.txtNumber97 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber97);
            this.txtNumber98 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber98);
            this.txtNumber99 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber99);

            this.txtNumber00 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber00);

            this.txtNumber1 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber1);
            this.txtNumber2 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber2);
            this.txtNumber3 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber3);
            this.txtNumber4 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber4);
            this.txtNumber5 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber5);
            this.txtNumber6 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber6);
            this.txtNumber7 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber7);
            this.txtNumber8 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber8);
            this.txtNumber9 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber9);

            this.txtNumber0 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber0);
            this.txtNumber111 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber111);
            this.txtNumber222 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber222);
            this.txtNumber333 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber333);
            this.txtNumber444 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber444);
            this.txtNumber555 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber555);
            this.txtNumber666 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber666);
            this.txtNumber777 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber777);
            this.txtNumber888 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber888);
            this.txtNumber999 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber999);
            this.txtNumber000 = viewMain.FindViewById<EditText>(Resource.Id.txtNumber000);

            // IsDataLoad is true while the handlers are attached and set back to false after the
            // last one. The 120 handlers below are identical and differ only in the box they are
            // attached to.
            this.IsDataLoad = true;
            // Recalculates the two-digit total after each edit unless a bulk write is in progress.
            // The edited box is passed as the sender.
            this.txtNumber01.TextChanged += (sender, args) => {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber02.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber03.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber04.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber05.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber06.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber07.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber08.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber09.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber10.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };

            this.txtNumber11.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber12.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber13.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber14.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber15.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber16.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber17.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber18.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber19.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber20.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };

            this.txtNumber21.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber22.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber23.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber24.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber25.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber26.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber27.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber28.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber29.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber30.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };

            this.txtNumber31.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber32.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber33.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber34.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber35.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber36.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber37.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber38.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber39.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber40.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };


            this.txtNumber41.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber42.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber43.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber44.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber45.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber46.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber47.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber48.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber49.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber50.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };

            this.txtNumber51.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber52.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber53.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber54.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber55.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber56.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber57.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber58.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber59.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber60.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };

            this.txtNumber61.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber62.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber63.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber64.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber65.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber66.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber67.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber68.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber69.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber70.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };

            this.txtNumber71.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber72.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber73.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber74.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber75.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber76.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber77.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber78.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber79.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber80.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };

            this.txtNumber81.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber82.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber83.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber84.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber85.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber86.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber87.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber88.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber89.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber90.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };

            this.txtNumber91.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber92.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber93.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber94.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber95.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber96.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber97.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber98.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber99.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber00.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };

            // Single-digit boxes also call calculateAmount, but its total counts only the
            // two-digit boxes, so an edit here leaves txtDebit_Credit unchanged.
            this.txtNumber1.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber2.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber3.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber4.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber5.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber6.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber7.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber8.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber9.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber0.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };

            // As with the single-digit boxes, an edit here reruns calculateAmount without changing
            // the two-digit total.
            this.txtNumber111.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber222.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber333.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber444.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber555.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber666.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber777.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber888.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber999.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.txtNumber000.TextChanged += (sender, args) =>
            {
                if (!this.IsDataLoad)
                {
                    this.calculateAmount((EditText)sender);
                }
            };
            this.IsDataLoad = false;

            // Submit asks for confirmation first; all the work happens in the CONFIRM handler.
            Button btnSubmit = viewMain.FindViewById<Button>(Resource.Id.btnSubmit);
            btnSubmit.Click += (object sender, EventArgs e) =>
            {
                // The try covers building and showing the dialog. The CONFIRM handler runs later,
                // when the button is pressed, and is not inside this try.
                try
                {
                    new Android.Support.V7.App.AlertDialog.Builder(this.Context)
                  .SetPositiveButton("CONFIRM", async (sent, args) =>
                  {
                      // The contest check comes after this dialog is shown, so each early return
                      // below hides it.
                      this.progress = new ProgressDialog(this.Context);
                      this.progress.Indeterminate = true;
                      this.progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                      this.progress.SetMessage("Your transection is being processed, please wait...");
                      this.progress.SetCancelable(false);
                      this.progress.Show();
                      if (this.sppinerContest.SelectedItemPosition == 0)
                      {
                          Toasty.Error(this.Context, "Please select contest.", 4).Show();
                          this.progress.Hide();
                          return;
                      }

                    
                      // Collects the non-empty boxes into rows of Number, Amount and BetTypeId.
                      // This local table is the one used below, not the static field of the same
                      // name.
                      DataTable bet_details = await this.getBetEntriesInDatatable();
                      bool isEntriesFilled = false;
                      // Stops at the first non-zero Amount. If every filled box holds 0, or no box
                      // is filled, the submission is refused.
                      for (int i = 0; i < bet_details.Rows.Count; i++)
                      {
                          if (Convert.ToInt32(bet_details.Rows[i]["Amount"]) != 0)
                          {
                              isEntriesFilled = true;
                              break;
                          }
                      }
                      if (!isEntriesFilled)
                      {
                          Toasty.Error(this.Context, "Please do entry to submit.", 4).Show();
                          this.progress.Hide();
                          return;
                      }

                      // CALCULATION CLASS
                      Dictionary<byte, double> SingleBetValues = new Dictionary<byte, double>();
                      Dictionary<byte, double> HarufAndarBetValues = new Dictionary<byte, double>();
                      Dictionary<byte, double> HarufBaharBetValues = new Dictionary<byte, double>();
                      Dictionary<byte, double> JodiBetValues = new Dictionary<byte, double>();
                      Dictionary<byte, double> JodiCutBetValues = new Dictionary<byte, double>();
                      Dictionary<byte, double> CrossingBetValues = new Dictionary<byte, double>();

                      // Each call is given the whole entry table, one target dictionary and a type
                      // number from 1 to 7; numbers 6 and 7 both write into CrossingBetValues. The
                      // rows built by getBetEntriesInDatatable carry only BetTypeId 1, 2 or 3.
                      CalculationClass.JodiJodiCutCrossing(bet_details, SingleBetValues, 1);
                      CalculationClass.JodiJodiCutCrossing(bet_details, HarufAndarBetValues, 2);
                      CalculationClass.JodiJodiCutCrossing(bet_details, HarufBaharBetValues, 3);
                      CalculationClass.JodiJodiCutCrossing(bet_details, JodiBetValues, 4);
                      CalculationClass.JodiJodiCutCrossing(bet_details, JodiCutBetValues, 5);
                      CalculationClass.JodiJodiCutCrossing(bet_details, CrossingBetValues, 6);
                      CalculationClass.JodiJodiCutCrossing(bet_details, CrossingBetValues, 7);

                      // Bundles the dictionaries, the raw entries and the contest settings loaded
                      // on selection into one parameter object for the calculation.
                      CalculationDetailsParamModelOpenSheet cdpOpenSheet = new CalculationDetailsParamModelOpenSheet();
                      cdpOpenSheet.SingleBetValues = SingleBetValues;
                      cdpOpenSheet.HarufAndarBetValues = HarufAndarBetValues;
                      cdpOpenSheet.HarufBaharBetValues = HarufBaharBetValues;
                      cdpOpenSheet.JodiBetValues = JodiBetValues;
                      cdpOpenSheet.JodiCutBetValues = JodiCutBetValues;
                      cdpOpenSheet.CrossingBetValues = CrossingBetValues;
                      cdpOpenSheet.DT_Entries = bet_details;
                      cdpOpenSheet.multiple = this.Multiple;
                      // MultipleHaruf is scaled by 10 before the calculation, so a stored 1.5 is
                      // sent as 15.
                      cdpOpenSheet.MultipleHaruf = this.MultipleHaruf * 10;
                      cdpOpenSheet.commission = this.commission;
                      cdpOpenSheet.basis = this.Basis;
                      // TotalBet is read back from the label that calculateAmount fills, so it is
                      // the sum of the two-digit boxes only. For example, 50 in txtNumber07 and 20
                      // in txtNumber3 give a TotalBet of 50.
                      cdpOpenSheet.TotalBet = Convert.ToInt32(viewMain.FindViewById<TextView>(Resource.Id.txtDebit_Credit).Text);

                      // The calculation returns a string that is passed unchanged to the database
                      // call below.
                      string bet_details_CalculationStringType = CalculationClass.CalculationBetValuesOpenSheet(cdpOpenSheet, false);
                      // CALCULATION CLASS END

                      byte isUserAdmin = 0;

                      // Sends the draw, dealer, calculation string, basis, the caller's role flags
                      // and identity, commission and checked client ids. The reply is read as a
                      // message and a code separated by '|'.
                      string return_value = await sqlDatabaseClass.BMSD_BetDetailsAndCalculationForSubmittingEntriesInsertUpdateAnd(this.FK_DrawId, this.FK_DealerId, bet_details_CalculationStringType, this.Basis, MainActivity.isAdmin, MainActivity.IsJobUser, MainActivity.IsDealerUser, MainActivity.FK_Uid, MainActivity.userName, isUserAdmin, true, this.commission, this.checkedClientsId);
                      // The progress dialog is hidden before the reply is inspected, so it closes
                      // on both success and error.
                      this.progress.Hide();
                      // A code of "1" in the second segment means success; the first segment is
                      // the message shown either way, so a reply of "Done|1" shows Done as a
                      // success. The reply must contain at least one '|', because ElementAt(1)
                      // throws otherwise.
                      if (return_value.Split('|').ElementAt(1) == "1")
                      {
                          Toasty.Success(this.Context, return_value.Split('|').ElementAt(0), 10).Show();
                          // Returning to the placeholder fires the contest handler, which clears
                          // the boxes, the total, the client ids and the balance.
                          this.sppinerContest.SetSelection(0);
                          this.timer.Stop();
                          this.txtTitle.Text = TimeSpan.Parse("00:00:00").ToString();
                      }
                      else
                      {
                          // On a non-"1" code the entries stay in the boxes, so the dealer can
                          // adjust them and submit again.
                          Toasty.Error(this.Context, return_value.Split('|').ElementAt(0), 4).Show();
                      }
                  })
                  .SetNegativeButton("CANCEL", (sent, args) =>
                  {
                  })
                  .SetMessage("Do you want to submit?")
                  .SetTitle("Transection Alert")
                  .SetCancelable(false).SetIcon(Resource.Mipmap.icon)
                  .Show();
                }
                catch (Exception ex)
                {
                    // Reports exceptions raised while the confirmation dialog is built or shown.
                    Toasty.Error(this.Context, ex.Message.ToString(), 4).Show();
                }
            };

            // Focus goes to the first two-digit box so the dealer can type straight away.
            this.txtNumber01.RequestFocus();

            // Attached once per view, like the submit handler above.
            this.initializeDealerClick();
            return viewMain;
        }
        /// <summary>
        /// Inflates the client-list popup and wires its check-all, submit and close buttons. It
        /// does not show the popup; initializeDealerClick fills the table and shows it in
        /// this.dialog.
        /// </summary>
        private void delarClicked()
        {
            this.CutDealerList = LayoutInflater.Inflate(Resource.Layout.dealer_bet_submit_clients, null);

            Button btnSubmit = CutDealerList.FindViewById<Button>(Resource.Id.btnSubmit);
            Button btnClose = CutDealerList.FindViewById<Button>(Resource.Id.btnClose);
            CheckBox cbCheckAll = this.CutDealerList.FindViewById<CheckBox>(Resource.Id.cbCheckAll);
            // Each table row holds a hidden id TextView at child 0 and a CheckBox at child 1, as
            // built in initializeDealerClick. Check-all copies its own state to every row's
            // CheckBox.
            cbCheckAll.Click += (object sender, EventArgs e) => {
                for (int row = 0; row < tblDealerDetails.ChildCount; row++)
                {
                    var tableRow = (TableRow)this.tblDealerDetails.GetChildAt(row);
                    var cb = (CheckBox)tableRow.GetChildAt(1);
                    cb.Checked = cbCheckAll.Checked;
                }
            };

            // Loads the saved entries of the checked clients into the boxes, replacing whatever
            // was typed before.
            btnSubmit.Click += async (object sender, EventArgs e) =>
            {
                try
                {
                    this.progress = new ProgressDialog(this.Context);
                    this.progress.Indeterminate = true;
                    this.progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                    this.progress.SetMessage("Loading is Progress...");
                    this.progress.SetCancelable(false);
                    this.progress.Show();

                    // Rebuilt from scratch on each submit. Each checked row appends a comma and
                    // then its id, so checking ids 12 and 15 gives ",12,15".
                    this.checkedClientsId = string.Empty;

                    for (int row = 0; row < tblDealerDetails.ChildCount; row++)
                    {
                        var tableRow = (TableRow)tblDealerDetails.GetChildAt(row);
                        TextView tr_ts = (TextView)tableRow.GetChildAt(0);
                        CheckBox cb = (CheckBox)tableRow.GetChildAt(1);
                        if (cb.Checked)
                        {
                            checkedClientsId = checkedClientsId + "," + tr_ts.Text;
                        }
                    }

                    // If no row is checked the string stays empty and the load is skipped.
                    if (string.IsNullOrEmpty(checkedClientsId))
                    {
                        Toasty.Error(this.Context, "No Record Found.", 4).Show();
                        this.progress.Hide();
                        return;
                    }

                    // IsDataLoad stays true through the clear and the fill, so no per-box
                    // recalculation runs. It is reset at the end of both the success path and the
                    // error path.
                    this.IsDataLoad = true;
                    this.EmptyAllTextBoxes();

                    // These arrays map a number to its box: Number 7 from table 0 goes to
                    // txtNumber07, from table 1 to txtNumber7, and from table 2 to txtNumber777.
                    EditText[] editTextJantriArr = new EditText[] { this.txtNumber00, this.txtNumber01, this.txtNumber02, this.txtNumber03, this.txtNumber04, this.txtNumber05, this.txtNumber06, this.txtNumber07, this.txtNumber08, this.txtNumber09, this.txtNumber10, this.txtNumber11, this.txtNumber12, this.txtNumber13, this.txtNumber14, this.txtNumber15, this.txtNumber16, this.txtNumber17, this.txtNumber18, this.txtNumber19, this.txtNumber20, this.txtNumber21, this.txtNumber22, this.txtNumber23, this.txtNumber24, this.txtNumber25, this.txtNumber26, this.txtNumber27, this.txtNumber28, this.txtNumber29, this.txtNumber30, this.txtNumber31, this.txtNumber32, this.txtNumber33, this.txtNumber34, this.txtNumber35, this.txtNumber36, this.txtNumber37, this.txtNumber38, this.txtNumber39, this.txtNumber40, this.txtNumber41, this.txtNumber42, this.txtNumber43, this.txtNumber44, this.txtNumber45, this.txtNumber46, this.txtNumber47, this.txtNumber48, this.txtNumber49, this.txtNumber50, this.txtNumber51, this.txtNumber52, this.txtNumber53, this.txtNumber54, this.txtNumber55, this.txtNumber56, this.txtNumber57, this.txtNumber58, this.txtNumber59, this.txtNumber60, this.txtNumber61, this.txtNumber62, this.txtNumber63, this.txtNumber64, this.txtNumber65, this.txtNumber66, this.txtNumber67, this.txtNumber68, this.txtNumber69, this.txtNumber70, this.txtNumber71, this.txtNumber72, this.txtNumber73, this.txtNumber74, this.txtNumber75, this.txtNumber76, this.txtNumber77, this.txtNumber78, this.txtNumber79, this.txtNumber80, this.txtNumber81, this.txtNumber82, this.txtNumber83, this.txtNumber84, this.txtNumber85, this.txtNumber86, this.txtNumber87, this.txtNumber88, this.txtNumber89, this.txtNumber90, this.txtNumber91, this.txtNumber92, this.txtNumber93, this.txtNumber94, this.txtNumber95, this.txtNumber96, this.txtNumber97, this.txtNumber98, this.txtNumber99 };
                    EditText[] editTextHarufAndar = new EditText[] { this.txtNumber0, this.txtNumber1, this.txtNumber2, this.txtNumber3, this.txtNumber4, this.txtNumber5, this.txtNumber6, this.txtNumber7, this.txtNumber8, this.txtNumber9 };
                    EditText[] editTextHarufBahar = new EditText[] { this.txtNumber000, this.txtNumber111, this.txtNumber222, this.txtNumber333, this.txtNumber444, this.txtNumber555, this.txtNumber666, this.txtNumber777, this.txtNumber888, this.txtNumber999 };

                    // The reply is read as three tables, holding two-digit, single-digit and
                    // triple-digit entries in that order, each with Number and Bet columns.
                    this.dsEntries = await sqlDatabaseClass.BMSD_GetBetDetailsForSubmittingEntriesAnd(this.currentContests[this.sppinerContest.SelectedItemPosition - 1].PK_DrawId, MainActivity.FK_Uid, checkedClientsId);

                    // The boxes are filled when any of the three tables has rows; if all three are
                    // empty, the boxes stay cleared and an error toast is shown.
                    if (this.dsEntries.Tables[0].Rows.Count > 0 || this.dsEntries.Tables[1].Rows.Count > 0 || this.dsEntries.Tables[2].Rows.Count > 0)
                    {
                        for (int i = 0; i < this.dsEntries.Tables[0].Rows.Count; i++)
                        {
                            // Number must be 0 to 99 here, or the array index throws and the catch
                            // below reports it. A Bet of "0" leaves the box empty instead of
                            // showing 0.
                            editTextJantriArr[Convert.ToInt32(this.dsEntries.Tables[0].Rows[i]["Number"])].Text = (this.dsEntries.Tables[0].Rows[i]["Bet"].ToString() == "0" ? string.Empty : this.dsEntries.Tables[0].Rows[i]["Bet"].ToString());
                        }

                        for (int i = 0; i < this.dsEntries.Tables[1].Rows.Count; i++)
                        {
                            // Number must be 0 to 9 for the ten single-digit boxes.
                            editTextHarufAndar[Convert.ToInt32(this.dsEntries.Tables[1].Rows[i]["Number"])].Text = (this.dsEntries.Tables[1].Rows[i]["Bet"].ToString() == "0" ? string.Empty : this.dsEntries.Tables[1].Rows[i]["Bet"].ToString());
                        }

                        for (int i = 0; i < this.dsEntries.Tables[2].Rows.Count; i++)
                        {
                            // Number must be 0 to 9 here as well; 0 selects txtNumber000.
                            editTextHarufBahar[Convert.ToInt32(this.dsEntries.Tables[2].Rows[i]["Number"])].Text = (this.dsEntries.Tables[2].Rows[i]["Bet"].ToString() == "0" ? string.Empty : this.dsEntries.Tables[2].Rows[i]["Bet"].ToString());
                        }
                        // One recalculation after the fill, because the flag kept the box handlers
                        // from running it.
                        this.calculateAmount(null);
                    }
                    else
                    {
                        Toasty.Error(this.Context, "No Record Found.", 4).Show();
                    }

                    this.progress.Hide();
                    // Hides this.dialog, which initializeDealerClick set to the client-list popup.
                    this.dialog.Hide();
                    this.IsDataLoad = false;
                }
                catch (Exception ex)
                {
                    // On any error the boxes may be partly filled; the progress dialog and the
                    // popup are still hidden and the flag is cleared.
                    Toasty.Error(this.Context, ex.Message.ToString(), 4).Show();
                    this.progress.Hide();
                    this.dialog.Hide();
                    this.IsDataLoad = false;
                }
            };
            // Close removes the table rows. The empty catch swallows removal errors, such as a
            // table that was never looked up, so the dialog still hides.
            btnClose.Click += (object sender, EventArgs e) =>
            {
                try
                {
                    tblDealerDetails.RemoveAllViews();
                }
                catch (Exception)
                {
                }
                this.dialog.Hide();
            };
        }
        /// <summary>
        /// Shows a small non-cancellable popup with one amount box. Submit subtracts that amount
        /// from each filled two-digit box, Add raises each by that percentage, and Close only hides
        /// the popup. It replaces this.dialog, so the dialog field then refers to this popup.
        /// </summary>
        private void cutValueViewPopUp()
        {
            this.cutValues = LayoutInflater.Inflate(Resource.Layout.submit_clients_cut_amount, null);

            EditText txtCutAmount = this.cutValues.FindViewById<EditText>(Resource.Id.txtCutAmount);

            Button btnSubmit = this.cutValues.FindViewById<Button>(Resource.Id.btnSubmit);
            Button btnClose = this.cutValues.FindViewById<Button>(Resource.Id.btnClose);
            Button btnAdd = this.cutValues.FindViewById<Button>(Resource.Id.btnAdd);

            btnSubmit.Click += (object sender, EventArgs e) =>
            {
                // Empty input is refused. Text that is not an integer reaches Convert.ToInt32 and
                // throws.
                if (string.IsNullOrEmpty(txtCutAmount.Text))
                {
                    Toasty.Error(this.Context, "Please enter cut amount.", 4).Show();
                    return;
                }
                this.cuttingFromTextBoxes(Convert.ToInt32(txtCutAmount.Text));
                this.dialog.Hide();
            };
            // Add treats the same amount as a percentage rather than as points.
            btnAdd.Click += (object sender, EventArgs e) =>
            {
                if (string.IsNullOrEmpty(txtCutAmount.Text))
                {
                    Toasty.Error(this.Context, "Please enter cut amount.", 4).Show();
                    return;
                }
                this.addingInTextBoxes(Convert.ToInt32(txtCutAmount.Text));
                this.dialog.Hide();
            };
            btnClose.Click += (object sender, EventArgs e) =>
            {
                this.dialog.Hide();
            };
            
            // The builder wraps the inflated view; setting it as non-cancellable means only the
            // three buttons close it.
            Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this.Context);
            builder.SetView(this.cutValues);
            this.dialog = builder.Create();
            this.dialog.SetCancelable(false);
            this.dialog.Show();
            // Focus goes to the amount box so a value can be typed at once.
            txtCutAmount.RequestFocus();
        }
        /// <summary>
        /// Raises every filled two-digit box that is not "0" by addAmount percent with integer
        /// arithmetic, then rounds down to a multiple of 5. Single-digit and triple-digit boxes are
        /// not touched.
        /// </summary>
        private void addingInTextBoxes(int addAmount)
        {
            EditText[] editTextJantriArr = new EditText[] { this.txtNumber00, this.txtNumber01, this.txtNumber02, this.txtNumber03, this.txtNumber04, this.txtNumber05, this.txtNumber06, this.txtNumber07, this.txtNumber08, this.txtNumber09, this.txtNumber10, this.txtNumber11, this.txtNumber12, this.txtNumber13, this.txtNumber14, this.txtNumber15, this.txtNumber16, this.txtNumber17, this.txtNumber18, this.txtNumber19, this.txtNumber20, this.txtNumber21, this.txtNumber22, this.txtNumber23, this.txtNumber24, this.txtNumber25, this.txtNumber26, this.txtNumber27, this.txtNumber28, this.txtNumber29, this.txtNumber30, this.txtNumber31, this.txtNumber32, this.txtNumber33, this.txtNumber34, this.txtNumber35, this.txtNumber36, this.txtNumber37, this.txtNumber38, this.txtNumber39, this.txtNumber40, this.txtNumber41, this.txtNumber42, this.txtNumber43, this.txtNumber44, this.txtNumber45, this.txtNumber46, this.txtNumber47, this.txtNumber48, this.txtNumber49, this.txtNumber50, this.txtNumber51, this.txtNumber52, this.txtNumber53, this.txtNumber54, this.txtNumber55, this.txtNumber56, this.txtNumber57, this.txtNumber58, this.txtNumber59, this.txtNumber60, this.txtNumber61, this.txtNumber62, this.txtNumber63, this.txtNumber64, this.txtNumber65, this.txtNumber66, this.txtNumber67, this.txtNumber68, this.txtNumber69, this.txtNumber70, this.txtNumber71, this.txtNumber72, this.txtNumber73, this.txtNumber74, this.txtNumber75, this.txtNumber76, this.txtNumber77, this.txtNumber78, this.txtNumber79, this.txtNumber80, this.txtNumber81, this.txtNumber82, this.txtNumber83, this.txtNumber84, this.txtNumber85, this.txtNumber86, this.txtNumber87, this.txtNumber88, this.txtNumber89, this.txtNumber90, this.txtNumber91, this.txtNumber92, this.txtNumber93, this.txtNumber94, this.txtNumber95, this.txtNumber96, this.txtNumber97, this.txtNumber98, this.txtNumber99 };
            // The flag suppresses the box handlers while values are rewritten; one recalculation
            // runs at the end.
            this.IsDataLoad = true;
            for (int i = 0; i < editTextJantriArr.Length; i++)
            {
                if (!string.IsNullOrEmpty(editTextJantriArr[i].Text))
                {
                    if (editTextJantriArr[i].Text != "0")
                    {
                        int currentVal = Convert.ToInt32(editTextJantriArr[i].Text);
                        // Integer division drops the fraction: 47 with addAmount 10 gives 47 +
                        // 470/100 = 47 + 4 = 51, and the next line turns 51 into 50. Likewise 73
                        // gives 73 + 7 = 80.
                        int newValue = currentVal + ((currentVal * addAmount) / 100);
                        // Subtracting the remainder rounds positive values down to a multiple of
                        // 5, so 51 becomes 50 and 80 stays 80.
                        editTextJantriArr[i].Text = (newValue - (newValue % 5)).ToString();

                        // A result of zero or less, possible with a percentage of -100 or lower
                        // (20 with -100 gives 0), clears the box.
                        if (Convert.ToInt32(editTextJantriArr[i].Text) <= 0)
                        {
                            editTextJantriArr[i].Text = string.Empty;
                        }
                    }
                }
            }
            // A single recalculation after the loop, because IsDataLoad kept the per-box handlers
            // from running it.
            this.calculateAmount(null);
            this.IsDataLoad = false;
        }
        /// <summary>
        /// Subtracts a flat cutAmount from every filled two-digit box that is not "0", then rounds
        /// the result toward zero to a multiple of 5. Single-digit and triple-digit boxes are not
        /// touched.
        /// </summary>
        private void cuttingFromTextBoxes(int cutAmount)
        {
            EditText[] editTextJantriArr = new EditText[] { this.txtNumber00, this.txtNumber01, this.txtNumber02, this.txtNumber03, this.txtNumber04, this.txtNumber05, this.txtNumber06, this.txtNumber07, this.txtNumber08, this.txtNumber09, this.txtNumber10, this.txtNumber11, this.txtNumber12, this.txtNumber13, this.txtNumber14, this.txtNumber15, this.txtNumber16, this.txtNumber17, this.txtNumber18, this.txtNumber19, this.txtNumber20, this.txtNumber21, this.txtNumber22, this.txtNumber23, this.txtNumber24, this.txtNumber25, this.txtNumber26, this.txtNumber27, this.txtNumber28, this.txtNumber29, this.txtNumber30, this.txtNumber31, this.txtNumber32, this.txtNumber33, this.txtNumber34, this.txtNumber35, this.txtNumber36, this.txtNumber37, this.txtNumber38, this.txtNumber39, this.txtNumber40, this.txtNumber41, this.txtNumber42, this.txtNumber43, this.txtNumber44, this.txtNumber45, this.txtNumber46, this.txtNumber47, this.txtNumber48, this.txtNumber49, this.txtNumber50, this.txtNumber51, this.txtNumber52, this.txtNumber53, this.txtNumber54, this.txtNumber55, this.txtNumber56, this.txtNumber57, this.txtNumber58, this.txtNumber59, this.txtNumber60, this.txtNumber61, this.txtNumber62, this.txtNumber63, this.txtNumber64, this.txtNumber65, this.txtNumber66, this.txtNumber67, this.txtNumber68, this.txtNumber69, this.txtNumber70, this.txtNumber71, this.txtNumber72, this.txtNumber73, this.txtNumber74, this.txtNumber75, this.txtNumber76, this.txtNumber77, this.txtNumber78, this.txtNumber79, this.txtNumber80, this.txtNumber81, this.txtNumber82, this.txtNumber83, this.txtNumber84, this.txtNumber85, this.txtNumber86, this.txtNumber87, this.txtNumber88, this.txtNumber89, this.txtNumber90, this.txtNumber91, this.txtNumber92, this.txtNumber93, this.txtNumber94, this.txtNumber95, this.txtNumber96, this.txtNumber97, this.txtNumber98, this.txtNumber99 };
            // As in addingInTextBoxes, the flag suppresses the per-box handlers during the
            // rewrite.
            this.IsDataLoad = true;
            for (int i = 0; i < editTextJantriArr.Length; i++)
            {
                if (!string.IsNullOrEmpty(editTextJantriArr[i].Text))
                {
                    if (editTextJantriArr[i].Text != "0")
                    {
                        int currentVal = Convert.ToInt32(editTextJantriArr[i].Text);
                        // C#'s % operator keeps the sign of the dividend, so results round toward
                        // zero. 73 cut by 10 gives 63 - 3 = 60; 8 cut by 10 gives -2 - (-2) = 0.
                        editTextJantriArr[i].Text = (currentVal - cutAmount - ((currentVal - cutAmount) % 5)).ToString();

                        // Zero or negative results, as in the 8-cut-by-10 case, leave the box
                        // empty.
                        if (Convert.ToInt32(editTextJantriArr[i].Text) <= 0)
                        {
                            editTextJantriArr[i].Text = string.Empty;
                        }
                    }
                }
            }
            // Recalculates the total once the loop has finished.
            this.calculateAmount(null);
            this.IsDataLoad = false;
        }
        /// <summary>
        /// Wires the Cut button. A click prepares the popup, checks that a contest is chosen,
        /// fetches the clients with remaining entries for this contest and user, and shows one
        /// checkbox row per client.
        /// </summary>
        private void initializeDealerClick()
        {
            Button btnDelarClick = viewMain.FindViewById<Button>(Resource.Id.btnCut);
            btnDelarClick.Click += async (object sender, EventArgs e) =>
            {
                // The dialog is shown before the contest check, so each early return below hides
                // it.
                this.progress = new ProgressDialog(this.Context);
                this.progress.Indeterminate = true;
                this.progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                this.progress.SetMessage("Loading is Progress...");
                this.progress.SetCancelable(false);
                this.progress.Show();
                // The popup is inflated before the contest check, so CutDealerList and its
                // handlers exist even on the early returns; the dialog itself is shown only at the
                // end.
                delarClicked();

                if (this.sppinerContest.SelectedItemPosition == 0)
                {
                    Toasty.Error(this.Context, "Please select contest.", 4).Show();
                    this.progress.Hide();
                    return;
                }

                List<DealerListForCutting> dealerList = new List<DealerListForCutting>();

                // Queried with the selected contest's id and the logged-in user's id.
                dealerList = await sqlDatabaseClass.BMSD_GetRemainingClientListForSubmittingEntries(this.currentContests[this.sppinerContest.SelectedItemPosition - 1].PK_DrawId, MainActivity.FK_Uid);

                // An empty list leaves the popup unshown.
                if (dealerList.Count <= 0)
                {
                    Toasty.Error(this.Context, "No Entry Found For Dealer(s).", 4).Show();
                    this.progress.Hide();
                    return;
                }

                // Cutting clients popup
                this.tblDealerDetails = this.CutDealerList.FindViewById<TableLayout>(Resource.Id.tblDealerDetails);
                // The table is looked up in the popup that was just inflated, so rows from an
                // earlier opening are not carried over.
                for (int i = 0; i < dealerList.Count; i++)
                {
                    // One row per client. The child order, id first and CheckBox second, is what
                    // the popup's check-all and submit loops rely on.
                    this.tblDealerDetailsRow = new TableRow(this.Context);
                    this.tblDealerDetailsRow.WeightSum = 1;
                    // One layout-parameter object is shared by both children of the row, each with
                    // weight 1.
                    TableRow.LayoutParams layoutParam = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                    layoutParam.Weight = 1;

                    // The id is kept in a TextView with zero size and zero text size, so the
                    // submit loop can read it while it stays invisible.
                    TextView tvDealerId = new TextView(this.Context);
                    tvDealerId.Text = dealerList[i].PK_DealerId.ToString();
                    tvDealerId.SetWidth(0);
                    tvDealerId.SetHeight(0);
                    tvDealerId.TextSize = 0;
                    tvDealerId.LayoutParameters = layoutParam;

                    CheckBox cb = new CheckBox(this.Context);
                    cb.Text = dealerList[i].DealerName;
                    cb.SetWidth(1000);
                    cb.SetHeight(100);
                    cb.TextSize = 23;
                    cb.LayoutParameters = layoutParam;
                    // Splitting ",12,15" on commas yields an empty first item plus "12" and "15".
                    // Contains compares whole items, so id 1 does not match "12", and rows checked
                    // in an earlier load open already checked.
                    if (this.checkedClientsId.Split(",").Contains(dealerList[i].PK_DealerId.ToString()))
                    {
                        cb.Checked = true;
                    }
                    cb.SetTextColor(Color.Black);

                    this.tblDealerDetailsRow.AddView(tvDealerId);
                    this.tblDealerDetailsRow.AddView(cb);
                    this.tblDealerDetailsRow.SetBackgroundColor(Color.Rgb(215, 235, 216));
                    this.tblDealerDetails.AddView(this.tblDealerDetailsRow);
                }
                // The progress dialog is hidden before the popup appears.
                this.progress.Hide();

                // The popup is not cancellable, so it closes only through its Submit or Close
                // buttons.
                Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this.Context);
                builder.SetView(this.CutDealerList);
                this.dialog = builder.Create();
                this.dialog.SetCancelable(false);
                this.dialog.Show();
            };
        }
        /// <summary>
        /// Builds the entry table on a worker thread through Task.Run: one row per non-empty box,
        /// with Number, Amount and BetTypeId, where 1 marks two-digit, 2 single-digit and 3
        /// triple-digit boxes.
        /// </summary>
        private Task<DataTable> getBetEntriesInDatatable()
        {
            return Task.Run(() =>
            {
                EditText[] editTextJantriArr = new EditText[] { this.txtNumber00, this.txtNumber01, this.txtNumber02, this.txtNumber03, this.txtNumber04, this.txtNumber05, this.txtNumber06, this.txtNumber07, this.txtNumber08, this.txtNumber09, this.txtNumber10, this.txtNumber11, this.txtNumber12, this.txtNumber13, this.txtNumber14, this.txtNumber15, this.txtNumber16, this.txtNumber17, this.txtNumber18, this.txtNumber19, this.txtNumber20, this.txtNumber21, this.txtNumber22, this.txtNumber23, this.txtNumber24, this.txtNumber25, this.txtNumber26, this.txtNumber27, this.txtNumber28, this.txtNumber29, this.txtNumber30, this.txtNumber31, this.txtNumber32, this.txtNumber33, this.txtNumber34, this.txtNumber35, this.txtNumber36, this.txtNumber37, this.txtNumber38, this.txtNumber39, this.txtNumber40, this.txtNumber41, this.txtNumber42, this.txtNumber43, this.txtNumber44, this.txtNumber45, this.txtNumber46, this.txtNumber47, this.txtNumber48, this.txtNumber49, this.txtNumber50, this.txtNumber51, this.txtNumber52, this.txtNumber53, this.txtNumber54, this.txtNumber55, this.txtNumber56, this.txtNumber57, this.txtNumber58, this.txtNumber59, this.txtNumber60, this.txtNumber61, this.txtNumber62, this.txtNumber63, this.txtNumber64, this.txtNumber65, this.txtNumber66, this.txtNumber67, this.txtNumber68, this.txtNumber69, this.txtNumber70, this.txtNumber71, this.txtNumber72, this.txtNumber73, this.txtNumber74, this.txtNumber75, this.txtNumber76, this.txtNumber77, this.txtNumber78, this.txtNumber79, this.txtNumber80, this.txtNumber81, this.txtNumber82, this.txtNumber83, this.txtNumber84, this.txtNumber85, this.txtNumber86, this.txtNumber87, this.txtNumber88, this.txtNumber89, this.txtNumber90, this.txtNumber91, this.txtNumber92, this.txtNumber93, this.txtNumber94, this.txtNumber95, this.txtNumber96, this.txtNumber97, this.txtNumber98, this.txtNumber99 };

                EditText[] editTextHarufAndarArr = new EditText[] { this.txtNumber0, this.txtNumber1, this.txtNumber2, this.txtNumber3, this.txtNumber4, this.txtNumber5, this.txtNumber6, this.txtNumber7, this.txtNumber8, this.txtNumber9 };
                EditText[] editTextHarufBaharArr = new EditText[] { this.txtNumber000, this.txtNumber111, this.txtNumber222, this.txtNumber333, this.txtNumber444, this.txtNumber555, this.txtNumber666, this.txtNumber777, this.txtNumber888, this.txtNumber999 };

                DataTable bet_detailsInsideTask = new DataTable();

                // Column order matters, because Rows.Add below passes its values by position as
                // Number, Amount and BetTypeId.
                bet_detailsInsideTask.Columns.Add("Number", typeof(string));
                bet_detailsInsideTask.Columns.Add("Amount", typeof(double));
                bet_detailsInsideTask.Columns.Add("BetTypeId", typeof(byte));

                for (int i = 0; i < editTextJantriArr.Length; i++)
                {
                    if (!string.IsNullOrEmpty(editTextJantriArr[i].Text))
                    {
                        // Number is the array index as text, so txtNumber05 gives "5" and
                        // txtNumber00 gives "0". The int amount is stored in the double column.
                        // Text that is not an integer makes Convert.ToInt32 throw, which faults
                        // the returned task.
                        bet_detailsInsideTask.Rows.Add(i.ToString(), Convert.ToInt32(editTextJantriArr[i].Text), 1    //Jantri
                        );
                    }
                }

                for (int i = 0; i < editTextHarufAndarArr.Length; i++)
                {
                    if (!string.IsNullOrEmpty(editTextHarufAndarArr[i].Text))
                    {
                        // Again Number is the index, so txtNumber7 gives "7".
                        bet_detailsInsideTask.Rows.Add(i.ToString(), Convert.ToInt32(editTextHarufAndarArr[i].Text), 2   // Haruf Andar
                    );
                    }
                }

                for (int i = 0; i < editTextHarufBaharArr.Length; i++)
                {
                    if (!string.IsNullOrEmpty(editTextHarufBaharArr[i].Text))
                    {
                        // Number is the index, not the box text: txtNumber777 gives "7" and
                        // txtNumber000 gives "0".
                        bet_detailsInsideTask.Rows.Add(i.ToString(), Convert.ToInt32(editTextHarufBaharArr[i].Text), 3   // Haruf Bahar
                    );
                    }
                }

                // Rows appear in the order two-digit, then single-digit, then triple-digit, each
                // in ascending index order.
                return bet_detailsInsideTask;
            });
        }

        /// <summary>
        /// Rebuilds the two-digit total in txtDebit_Credit from all 100 boxes, whether the caller
        /// passes null or the edited box. Empty boxes count as 0.
        /// </summary>
        private void calculateAmount(EditText editText)
        {
            try
            {
                TextView txtDebit_Credit = viewMain.FindViewById<TextView>(Resource.Id.txtDebit_Credit);
                EditText[] editTextJantriArr = new EditText[] { this.txtNumber00, this.txtNumber01, this.txtNumber02, this.txtNumber03, this.txtNumber04, this.txtNumber05, this.txtNumber06, this.txtNumber07, this.txtNumber08, this.txtNumber09, this.txtNumber10, this.txtNumber11, this.txtNumber12, this.txtNumber13, this.txtNumber14, this.txtNumber15, this.txtNumber16, this.txtNumber17, this.txtNumber18, this.txtNumber19, this.txtNumber20, this.txtNumber21, this.txtNumber22, this.txtNumber23, this.txtNumber24, this.txtNumber25, this.txtNumber26, this.txtNumber27, this.txtNumber28, this.txtNumber29, this.txtNumber30, this.txtNumber31, this.txtNumber32, this.txtNumber33, this.txtNumber34, this.txtNumber35, this.txtNumber36, this.txtNumber37, this.txtNumber38, this.txtNumber39, this.txtNumber40, this.txtNumber41, this.txtNumber42, this.txtNumber43, this.txtNumber44, this.txtNumber45, this.txtNumber46, this.txtNumber47, this.txtNumber48, this.txtNumber49, this.txtNumber50, this.txtNumber51, this.txtNumber52, this.txtNumber53, this.txtNumber54, this.txtNumber55, this.txtNumber56, this.txtNumber57, this.txtNumber58, this.txtNumber59, this.txtNumber60, this.txtNumber61, this.txtNumber62, this.txtNumber63, this.txtNumber64, this.txtNumber65, this.txtNumber66, this.txtNumber67, this.txtNumber68, this.txtNumber69, this.txtNumber70, this.txtNumber71, this.txtNumber72, this.txtNumber73, this.txtNumber74, this.txtNumber75, this.txtNumber76, this.txtNumber77, this.txtNumber78, this.txtNumber79, this.txtNumber80, this.txtNumber81, this.txtNumber82, this.txtNumber83, this.txtNumber84, this.txtNumber85, this.txtNumber86, this.txtNumber87, this.txtNumber88, this.txtNumber89, this.txtNumber90, this.txtNumber91, this.txtNumber92, this.txtNumber93, this.txtNumber94, this.txtNumber95, this.txtNumber96, this.txtNumber97, this.txtNumber98, this.txtNumber99 };

                int totalAmount = 0;
                for (int i = 0; i < editTextJantriArr.Length; i++)
                {
                    if (!string.IsNullOrEmpty(editTextJantriArr[i].Text))
                    {
                        // For example, 50 in txtNumber07 and 25 in txtNumber42 give 75. Text that
                        // is not an integer, or is too large for an int, makes Convert.ToInt32
                        // throw; the catch shows the message and the label keeps its previous
                        // value.
                        totalAmount = totalAmount + Convert.ToInt32(editTextJantriArr[i].Text);
                    }
                }

                txtDebit_Credit.Text = totalAmount.ToString();
            }
            catch (Exception ex)
            {
                Toasty.Error(this.Context, ex.Message.ToString(), 4).Show();
            }
            // Forces a full garbage collection after every recalculation, including the one run
            // for each typed character.
            GC.Collect();
        }
        /// <summary>
        /// Handles an options spinner on which only the "ADD(%)/CUT POINTS" item acts. That item
        /// opens the cut-amount popup once client entries are loaded, meaning dsEntries is not
        /// null; any other item does nothing.
        /// </summary>
        private void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            string selectedValue = spinner.SelectedItem.ToString();

            if (selectedValue == "ADD(%)/CUT POINTS")   // cut option
            {
                if (this.dsEntries != null)
                {
                    cutValueViewPopUp();
                }
                else
                {
                    Toasty.Error(this.Context, "Please search entries first.", 4).Show();
                }

                // Returning to position 0 lets the same option be picked again and fire a new
                // selection.
                spinner.SetSelection(0);
            }
        }
        /// <summary>
        /// Clears all 120 boxes. Each assignment raises that box's TextChanged, so callers set
        /// IsDataLoad to true around this call and recalculate once afterwards when needed.
        /// </summary>
        private void EmptyAllTextBoxes()
        {
            EditText[] editTextJantriArr = new EditText[] { this.txtNumber00, this.txtNumber01, this.txtNumber02, this.txtNumber03, this.txtNumber04, this.txtNumber05, this.txtNumber06, this.txtNumber07, this.txtNumber08, this.txtNumber09, this.txtNumber10, this.txtNumber11, this.txtNumber12, this.txtNumber13, this.txtNumber14, this.txtNumber15, this.txtNumber16, this.txtNumber17, this.txtNumber18, this.txtNumber19, this.txtNumber20, this.txtNumber21, this.txtNumber22, this.txtNumber23, this.txtNumber24, this.txtNumber25, this.txtNumber26, this.txtNumber27, this.txtNumber28, this.txtNumber29, this.txtNumber30, this.txtNumber31, this.txtNumber32, this.txtNumber33, this.txtNumber34, this.txtNumber35, this.txtNumber36, this.txtNumber37, this.txtNumber38, this.txtNumber39, this.txtNumber40, this.txtNumber41, this.txtNumber42, this.txtNumber43, this.txtNumber44, this.txtNumber45, this.txtNumber46, this.txtNumber47, this.txtNumber48, this.txtNumber49, this.txtNumber50, this.txtNumber51, this.txtNumber52, this.txtNumber53, this.txtNumber54, this.txtNumber55, this.txtNumber56, this.txtNumber57, this.txtNumber58, this.txtNumber59, this.txtNumber60, this.txtNumber61, this.txtNumber62, this.txtNumber63, this.txtNumber64, this.txtNumber65, this.txtNumber66, this.txtNumber67, this.txtNumber68, this.txtNumber69, this.txtNumber70, this.txtNumber71, this.txtNumber72, this.txtNumber73, this.txtNumber74, this.txtNumber75, this.txtNumber76, this.txtNumber77, this.txtNumber78, this.txtNumber79, this.txtNumber80, this.txtNumber81, this.txtNumber82, this.txtNumber83, this.txtNumber84, this.txtNumber85, this.txtNumber86, this.txtNumber87, this.txtNumber88, this.txtNumber89, this.txtNumber90, this.txtNumber91, this.txtNumber92, this.txtNumber93, this.txtNumber94, this.txtNumber95, this.txtNumber96, this.txtNumber97, this.txtNumber98, this.txtNumber99 };
            EditText[] editTextHarufAndarArr = new EditText[] { this.txtNumber0, this.txtNumber1, this.txtNumber2, this.txtNumber3, this.txtNumber4, this.txtNumber5, this.txtNumber6, this.txtNumber7, this.txtNumber8, this.txtNumber9 };
            EditText[] editTextHarufBaharArr = new EditText[] { this.txtNumber000, this.txtNumber111, this.txtNumber222, this.txtNumber333, this.txtNumber444, this.txtNumber555, this.txtNumber666, this.txtNumber777, this.txtNumber888, this.txtNumber999 };

            for (int i = 0; i < editTextJantriArr.Length; i++)
            {
                editTextJantriArr[i].Text = string.Empty;
            }
            for (int i = 0; i < editTextHarufAndarArr.Length; i++)
            {
                editTextHarufAndarArr[i].Text = string.Empty;
            }
            for (int i = 0; i < editTextHarufBaharArr.Length; i++)
            {
                editTextHarufBaharArr[i].Text = string.Empty;
            }
        }
    }
}
