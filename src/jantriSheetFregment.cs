/*
 * Runs a number-entry sheet with 100 two-digit boxes (00–99), ten single-digit boxes and ten
 * triple-digit boxes, each holding a whole-number amount, and keeps a running total and remaining
 * credit on screen. OnCreateView reads all its context from the fragment's argument bundle,
 * inflates the layout, restores earlier amounts from a Java Hashtable, and then wires the
 * handlers, in that order. After loading, edits to a box call calculateAmount, which recomputes
 * the total and enforces the credit limit. The spinner opens one of four popups (open game, jodi,
 * crossing, from-to); each expands a short input into two-digit boxes after checking credit. Save
 * passes the amounts to a gameDealer fragment in a new bundle, and Submit turns the boxes into a
 * DataTable, runs CalculationClass on it and sends the resulting string through sqlDatabaseClass.
 */
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Java.Util;
using Android.Support.V7.App;
using System.Data;
using System.Collections.Generic;
using AccountingContestManagementSystem.DataBaseLayer;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;
using System.Linq;
using System.Threading.Tasks;
using System;
using Android.Content;
using System.Timers;
using ES.DMoral.ToastyLib;

namespace AccountingContestManagementSystem
{
    /// <summary>
    /// A support-library fragment that owns every box, the countdown timer and the shared popup
    /// dialog. All of its state is filled in by OnCreateView, so no other method may run before the
    /// view has been created.
    /// </summary>
    class jantriSheetFregment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Root view inflated in OnCreateView. calculateAmount, setContestValuesInNubers and the
        /// popup save methods look up the total and balance buttons through it, so they depend on
        /// OnCreateView having run first.
        /// </summary>
        View v;
        Spinner sppinerentrytype;
        /// <summary>
        /// Draw and dealer identity taken from the incoming bundle. The same values are written
        /// back under the same keys when Save builds the bundle for gameDealer, and FK_DrawId and
        /// FK_DealerId also go to the database call on Submit.
        /// </summary>
        int FK_DrawId = 0;
        string DrawName;
        int FK_DealerId = 0;
        string DealerName;
        /// <summary>
        /// Remaining time before closing. Timer_Elapsed subtracts one second per tick, and Save
        /// copies the current value into the outgoing bundle as a string, so the countdown does not
        /// restart from the value originally passed in.
        /// </summary>
        TimeSpan time;
        Button txtTitle;
        /// <summary>
        /// Displays the remaining credit, which is BalanceCreditPoints minus the current total, or
        /// "N/A" when credit is unlimited.
        /// </summary>
        Button textBalanceCreditPoints;
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread. For
        /// that reason Timer_Elapsed switches to the UI thread before it touches time or the title.
        /// </summary>
        System.Timers.Timer timer;
        /// <summary>
        /// The 100 two-digit boxes. Every array built from them elsewhere lists txtNumber00 first,
        /// so an array index equals the two-digit number the box stands for: index 7 is box 07 and
        /// index 42 is box 42.
        /// </summary>
        EditText txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09, txtNumber10,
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
        /// Single-digit and triple-digit boxes, followed by the settings read from the bundle.
        /// commission, Basis and Multiple are narrowed to byte with Convert.ToByte, which throws
        /// OverflowException for an int outside 0–255. progress is the wait dialog shown during
        /// Submit.
        /// </summary>
        EditText txtNumber1, txtNumber2, txtNumber3, txtNumber4, txtNumber5, txtNumber6, txtNumber7, txtNumber8, txtNumber9, txtNumber0,
            txtNumber111, txtNumber222, txtNumber333, txtNumber444, txtNumber555, txtNumber666, txtNumber777, txtNumber888, txtNumber999, txtNumber000; byte commission; float MultipleHaruf; byte Basis, Multiple; ProgressDialog progress;
        /// <summary>
        /// When true, calculateAmount and every popup save skip the credit checks, and the balance
        /// button shows "N/A" instead of a number.
        /// </summary>
        bool IsCreditUnlimited = false;
        /// <summary>
        /// Static, so one value is shared by all instances of this fragment and is overwritten by
        /// each OnCreateView. It is the limit that totals are compared against and the base that
        /// the displayed balance is computed from.
        /// </summary>
        static int BalanceCreditPoints = 0;
        /// <summary>
        /// Static flag read from the bundle. When true, the title shows a live countdown; otherwise
        /// it shows "UNB" and the timer is never started.
        /// </summary>
        static bool IsBlockingActiveClient = false;
        /// <summary>
        /// One dialog field is shared by all four popups, so save and cancel always hide whichever
        /// popup was created last. The view fields let each save method find its popup's inputs
        /// after the show method has returned.
        /// </summary>
        Android.App.AlertDialog dialog; View viewOpenGame, viewJodi, viewCrossing, viewFromToNumberFregment;

        /// <summary>
        /// Only calls the base; all setup is done in OnCreateView because it needs the inflated
        /// view.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        /// <summary>
        /// Builds the sheet in a fixed order. It reads the arguments, inflates the layout, starts
        /// or suppresses the countdown, sets up the spinner and Save, looks up all 120 boxes,
        /// attaches the TextChanged handlers, fills the boxes from the restored table, and only
        /// then enables recalculation and wires Submit.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Arguments must be set by whoever creates this fragment. Android's Bundle returns 0
            // or false for a missing int or boolean key, and null for a missing string.
            var bundle = Arguments;
            FK_DrawId = bundle.GetInt("FK_DrawId");
            DrawName = bundle.GetString("DrawName");
            FK_DealerId = bundle.GetInt("FK_DealerId");
            DealerName = bundle.GetString("DealerName");
            // The bundle stores commission, Basis and Multiple as ints, and each is narrowed to a
            // byte here. A stored value above 255 makes Convert.ToByte throw, and the view is then
            // never created.
            commission = Convert.ToByte(bundle.GetInt("commission"));
            MultipleHaruf = bundle.GetFloat("MultipleHaruf");
            Basis = Convert.ToByte(bundle.GetInt("Basis"));
            Multiple = Convert.ToByte(bundle.GetInt("Multiple"));
            IsCreditUnlimited = bundle.GetBoolean("IsCreditUnlimited");
            BalanceCreditPoints = bundle.GetInt("BalanceCreditPoints");
            IsBlockingActiveClient = bundle.GetBoolean("IsBlockingActiveClient");
            v = inflater.Inflate(Resource.Layout.jantriFregment, container, false);
            textBalanceCreditPoints = v.FindViewById<Button>(Resource.Id.textBalanceCreditPoints);
            // The "0" set here is replaced at once by one of the two branches below.
            textBalanceCreditPoints.Text = "0";
            if (!IsCreditUnlimited)
            {
                textBalanceCreditPoints.Text = BalanceCreditPoints.ToString();
            }
            else
            {
                textBalanceCreditPoints.Text = "N/A";
            }
            // RemainingTime must be a string in TimeSpan format, such as "01:30:00". If the key is
            // missing, GetString returns null and TimeSpan.Parse throws.
            var remainingTime = TimeSpan.Parse(bundle.GetString("RemainingTime"));
            Hashtable dictContestDetails = new Hashtable();
            // The empty table created on the previous line is replaced by the deserialized one. If
            // no table was put in the bundle, the result is null and the ContainsKey calls in
            // setContestValuesInNubers fail.
            dictContestDetails = (Hashtable)bundle.GetSerializable("dictContestDetails");
            txtTitle = v.FindViewById<Button>(Resource.Id.txtTitle);
            ((AppCompatActivity)Activity).SupportActionBar.Title = DrawName + " | " + DealerName;
            this.time = remainingTime;
            timer = new System.Timers.Timer();
            // The countdown runs only for blocking clients. For example, a remaining time of
            // "00:00:05" shows five more ticks before the title turns to CLOSED.
            if (IsBlockingActiveClient)
            {
                txtTitle.Text = time.ToString();
                timer.Interval = 1000;
                timer.Elapsed += Timer_Elapsed;
                timer.Start();
            }
            else
            {
                // Non-blocking clients see "UNB" in the title. Stop is called on a timer that was
                // never started, so no tick ever arrives.
                txtTitle.Text = "UNB";
                timer.Stop();
            }
            sppinerentrytype = v.FindViewById<Spinner>(Resource.Id.sppinerentrytype);
            // The handler is attached before the adapter is set, so the spinner's first selection
            // callback also reaches spinner_ItemSelected. That method acts only on four exact
            // labels.
            sppinerentrytype.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spinner_ItemSelected);
            // Entries come from the entryType string-array resource, and spinner_ItemSelected
            // compares the selected text against them literally.
            var adapter = ArrayAdapter.CreateFromResource(
                   this.Context, Resource.Array.entryType, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            sppinerentrytype.Adapter = adapter;
            var txtSave = v.FindViewById<Button>(Resource.Id.txtSave);
            txtSave.PaintFlags |= PaintFlags.UnderlineText;
            // Save leaves the sheet without submitting anything. It copies every filled box into a
            // new Hashtable and swaps in a gameDealer fragment that receives the table and the
            // current settings.
            txtSave.Click += delegate
            {
                // The countdown is stopped because this fragment is about to be replaced. The
                // remaining time travels on in the bundle.
                timer.Stop();
                // Reassigns the local captured from OnCreateView. Keys use the same formats that
                // setContestValuesInNubers reads back: "00"–"99" for two-digit boxes, "0"–"9" for
                // singles and "000"–"999" for triples. Because the key lengths differ, box 07,
                // single 7 and triple 777 never collide.
                dictContestDetails = new Hashtable();
                // The arrays are built when the button is clicked, not when the handler is
                // attached, because the box fields are only assigned further down in OnCreateView.
                EditText[] txtNumberdouble = new EditText[] { txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08,
                txtNumber09, txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20,
                txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30,
                txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40,
                txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50,
                txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59, txtNumber60,
                txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69, txtNumber70,
                txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79, txtNumber80,
                txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90,
                txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99 };

                EditText[] _txtNumberSingle = new EditText[] { txtNumber0, txtNumber1, txtNumber2, txtNumber3, txtNumber4, txtNumber5, txtNumber6, txtNumber7, txtNumber8, txtNumber9 };

                EditText[] _txtNumberTriple = new EditText[] { txtNumber000, txtNumber111, txtNumber222, txtNumber333, txtNumber444, txtNumber555, txtNumber666, txtNumber777, txtNumber888, txtNumber999 };

                for (int i = 0; i < txtNumberdouble.Length; i++)
                {
                    // Empty boxes are left out of the table, so restoring it later leaves them
                    // blank.
                    if (!string.IsNullOrEmpty(txtNumberdouble[i].Text))
                    {
                        // Indexes 0–9 are padded to two characters. For example, box 05 holding
                        // "30" is stored under "05", not "5", which is the key
                        // setContestValuesInNubers looks for.
                        if (i.ToString().Length == 1)
                        {
                            dictContestDetails.Put("0" + i.ToString(), txtNumberdouble[i].Text);
                        }
                        else
                        {
                            dictContestDetails.Put(i.ToString(), txtNumberdouble[i].Text);
                        }
                    }
                }
                for (int i = 0; i < _txtNumberSingle.Length; i++)
                {
                    if (!string.IsNullOrEmpty(_txtNumberSingle[i].Text))
                    {
                        dictContestDetails.Put(i.ToString(), _txtNumberSingle[i].Text);
                    }
                }
                for (int i = 0; i < _txtNumberTriple.Length; i++)
                {
                    if (!string.IsNullOrEmpty(_txtNumberTriple[i].Text))
                    {
                        // A triple key is the index digit repeated three times: index 3 gives
                        // "333", so box 333 holding "20" is stored as "333" → "20".
                        dictContestDetails.Put(i.ToString() + i.ToString() + i.ToString(), _txtNumberTriple[i].Text);
                    }
                }

                // Uses the same keys that OnCreateView reads at the top, carrying forward the
                // settings unchanged, the time left now, and the freshly collected table.
                Bundle bundleOpenSheet = new Bundle();
                bundleOpenSheet.PutInt("FK_DrawId", FK_DrawId);
                bundleOpenSheet.PutString("DrawName", DrawName);
                bundleOpenSheet.PutInt("FK_DealerId", FK_DealerId);
                bundleOpenSheet.PutString("DealerName", DealerName);
                bundleOpenSheet.PutString("RemainingTime", time.ToString());
                bundleOpenSheet.PutSerializable("dictContestDetails", dictContestDetails);
                bundleOpenSheet.PutInt("commission", commission);
                bundleOpenSheet.PutFloat("MultipleHaruf", MultipleHaruf);
                bundleOpenSheet.PutInt("Basis", Basis);
                bundleOpenSheet.PutInt("Multiple", Multiple);
                bundleOpenSheet.PutInt("BalanceCreditPoints", BalanceCreditPoints);
                bundleOpenSheet.PutBoolean("IsCreditUnlimited", IsCreditUnlimited);
                bundleOpenSheet.PutBoolean("IsBlockingActiveClient", IsBlockingActiveClient);
                // Switches the MainActivity static flags from the jantri state to the open-sheet
                // state before the fragment swap.
                MainActivity.IsJantriFregment = false;
                MainActivity.IsOpenSheetFregment = true;
                var fragment = new gameDealer();
                fragment.Arguments = bundleOpenSheet;
                // Replaces whatever is in content_frame with gameDealer. This fragment's view,
                // timer and handlers stop being shown once the transaction commits.
                var transaction = FragmentManager.BeginTransaction();
                transaction.Replace(Resource.Id.content_frame, fragment);
                transaction.Commit();
            };

            // Each field is bound to the view id that has the same name, so the
            // index-equals-number rule for the arrays depends on the layout giving these ids to
            // the matching boxes.
            txtNumber01 = v.FindViewById<EditText>(Resource.Id.txtNumber01); txtNumber02 = v.FindViewById<EditText>(Resource.Id.txtNumber02);
            txtNumber03 = v.FindViewById<EditText>(Resource.Id.txtNumber03); txtNumber04 = v.FindViewById<EditText>(Resource.Id.txtNumber04);
            txtNumber05 = v.FindViewById<EditText>(Resource.Id.txtNumber05); txtNumber06 = v.FindViewById<EditText>(Resource.Id.txtNumber06);
            txtNumber07 = v.FindViewById<EditText>(Resource.Id.txtNumber07); txtNumber08 = v.FindViewById<EditText>(Resource.Id.txtNumber08);
            txtNumber09 = v.FindViewById<EditText>(Resource.Id.txtNumber09); txtNumber10 = v.FindViewById<EditText>(Resource.Id.txtNumber10);
            txtNumber11 = v.FindViewById<EditText>(Resource.Id.txtNumber11); txtNumber12 = v.FindViewById<EditText>(Resource.Id.txtNumber12);
            txtNumber13 = v.FindViewById<EditText>(Resource.Id.txtNumber13); txtNumber14 = v.FindViewById<EditText>(Resource.Id.txtNumber14);
            txtNumber15 = v.FindViewById<EditText>(Resource.Id.txtNumber15); txtNumber16 = v.FindViewById<EditText>(Resource.Id.txtNumber16);
            txtNumber17 = v.FindViewById<EditText>(Resource.Id.txtNumber17); txtNumber18 = v.FindViewById<EditText>(Resource.Id.txtNumber18);
            txtNumber19 = v.FindViewById<EditText>(Resource.Id.txtNumber19); txtNumber20 = v.FindViewById<EditText>(Resource.Id.txtNumber20);
            txtNumber21 = v.FindViewById<EditText>(Resource.Id.txtNumber21); txtNumber22 = v.FindViewById<EditText>(Resource.Id.txtNumber22);
            txtNumber23 = v.FindViewById<EditText>(Resource.Id.txtNumber23); txtNumber24 = v.FindViewById<EditText>(Resource.Id.txtNumber24);
            txtNumber25 = v.FindViewById<EditText>(Resource.Id.txtNumber25); txtNumber26 = v.FindViewById<EditText>(Resource.Id.txtNumber26);
            txtNumber27 = v.FindViewById<EditText>(Resource.Id.txtNumber27); txtNumber28 = v.FindViewById<EditText>(Resource.Id.txtNumber28);
            txtNumber29 = v.FindViewById<EditText>(Resource.Id.txtNumber29); txtNumber30 = v.FindViewById<EditText>(Resource.Id.txtNumber30);
            txtNumber31 = v.FindViewById<EditText>(Resource.Id.txtNumber31); txtNumber32 = v.FindViewById<EditText>(Resource.Id.txtNumber32);
            txtNumber33 = v.FindViewById<EditText>(Resource.Id.txtNumber33); txtNumber34 = v.FindViewById<EditText>(Resource.Id.txtNumber34);
            txtNumber35 = v.FindViewById<EditText>(Resource.Id.txtNumber35); txtNumber36 = v.FindViewById<EditText>(Resource.Id.txtNumber36);
            txtNumber37 = v.FindViewById<EditText>(Resource.Id.txtNumber37); txtNumber38 = v.FindViewById<EditText>(Resource.Id.txtNumber38);
            txtNumber39 = v.FindViewById<EditText>(Resource.Id.txtNumber39); txtNumber40 = v.FindViewById<EditText>(Resource.Id.txtNumber40);
            txtNumber41 = v.FindViewById<EditText>(Resource.Id.txtNumber41); txtNumber42 = v.FindViewById<EditText>(Resource.Id.txtNumber42);
            txtNumber43 = v.FindViewById<EditText>(Resource.Id.txtNumber43); txtNumber44 = v.FindViewById<EditText>(Resource.Id.txtNumber44);
            txtNumber45 = v.FindViewById<EditText>(Resource.Id.txtNumber45); txtNumber46 = v.FindViewById<EditText>(Resource.Id.txtNumber46);
            txtNumber47 = v.FindViewById<EditText>(Resource.Id.txtNumber47); txtNumber48 = v.FindViewById<EditText>(Resource.Id.txtNumber48);
            txtNumber49 = v.FindViewById<EditText>(Resource.Id.txtNumber49); txtNumber50 = v.FindViewById<EditText>(Resource.Id.txtNumber50);
            txtNumber51 = v.FindViewById<EditText>(Resource.Id.txtNumber51); txtNumber52 = v.FindViewById<EditText>(Resource.Id.txtNumber52);
            txtNumber53 = v.FindViewById<EditText>(Resource.Id.txtNumber53); txtNumber54 = v.FindViewById<EditText>(Resource.Id.txtNumber54);
            txtNumber55 = v.FindViewById<EditText>(Resource.Id.txtNumber55); txtNumber56 = v.FindViewById<EditText>(Resource.Id.txtNumber56);
            txtNumber57 = v.FindViewById<EditText>(Resource.Id.txtNumber57); txtNumber58 = v.FindViewById<EditText>(Resource.Id.txtNumber58);
            txtNumber59 = v.FindViewById<EditText>(Resource.Id.txtNumber59); txtNumber60 = v.FindViewById<EditText>(Resource.Id.txtNumber60);
            txtNumber61 = v.FindViewById<EditText>(Resource.Id.txtNumber61); txtNumber62 = v.FindViewById<EditText>(Resource.Id.txtNumber62);
            txtNumber63 = v.FindViewById<EditText>(Resource.Id.txtNumber63); txtNumber64 = v.FindViewById<EditText>(Resource.Id.txtNumber64);
            txtNumber65 = v.FindViewById<EditText>(Resource.Id.txtNumber65); txtNumber66 = v.FindViewById<EditText>(Resource.Id.txtNumber66);
            txtNumber67 = v.FindViewById<EditText>(Resource.Id.txtNumber67); txtNumber68 = v.FindViewById<EditText>(Resource.Id.txtNumber68);
            txtNumber69 = v.FindViewById<EditText>(Resource.Id.txtNumber69); txtNumber70 = v.FindViewById<EditText>(Resource.Id.txtNumber70);
            txtNumber71 = v.FindViewById<EditText>(Resource.Id.txtNumber71); txtNumber72 = v.FindViewById<EditText>(Resource.Id.txtNumber72);
            txtNumber73 = v.FindViewById<EditText>(Resource.Id.txtNumber73); txtNumber74 = v.FindViewById<EditText>(Resource.Id.txtNumber74);
            txtNumber75 = v.FindViewById<EditText>(Resource.Id.txtNumber75); txtNumber76 = v.FindViewById<EditText>(Resource.Id.txtNumber76);
            txtNumber77 = v.FindViewById<EditText>(Resource.Id.txtNumber77); txtNumber78 = v.FindViewById<EditText>(Resource.Id.txtNumber78);
            txtNumber79 = v.FindViewById<EditText>(Resource.Id.txtNumber79); txtNumber80 = v.FindViewById<EditText>(Resource.Id.txtNumber80);
            txtNumber81 = v.FindViewById<EditText>(Resource.Id.txtNumber81); txtNumber82 = v.FindViewById<EditText>(Resource.Id.txtNumber82);
            txtNumber83 = v.FindViewById<EditText>(Resource.Id.txtNumber83); txtNumber84 = v.FindViewById<EditText>(Resource.Id.txtNumber84);
            txtNumber85 = v.FindViewById<EditText>(Resource.Id.txtNumber85); txtNumber86 = v.FindViewById<EditText>(Resource.Id.txtNumber86);
            txtNumber87 = v.FindViewById<EditText>(Resource.Id.txtNumber87); txtNumber88 = v.FindViewById<EditText>(Resource.Id.txtNumber88);
            txtNumber89 = v.FindViewById<EditText>(Resource.Id.txtNumber89); txtNumber90 = v.FindViewById<EditText>(Resource.Id.txtNumber90);
            txtNumber91 = v.FindViewById<EditText>(Resource.Id.txtNumber91); txtNumber92 = v.FindViewById<EditText>(Resource.Id.txtNumber92);
            txtNumber93 = v.FindViewById<EditText>(Resource.Id.txtNumber93); txtNumber94 = v.FindViewById<EditText>(Resource.Id.txtNumber94);
            txtNumber95 = v.FindViewById<EditText>(Resource.Id.txtNumber95); txtNumber96 = v.FindViewById<EditText>(Resource.Id.txtNumber96);
            txtNumber97 = v.FindViewById<EditText>(Resource.Id.txtNumber97); txtNumber98 = v.FindViewById<EditText>(Resource.Id.txtNumber98);
            txtNumber99 = v.FindViewById<EditText>(Resource.Id.txtNumber99); txtNumber00 = v.FindViewById<EditText>(Resource.Id.txtNumber00);

            txtNumber1 = v.FindViewById<EditText>(Resource.Id.txtNumber1); txtNumber2 = v.FindViewById<EditText>(Resource.Id.txtNumber2);
            txtNumber3 = v.FindViewById<EditText>(Resource.Id.txtNumber3); txtNumber4 = v.FindViewById<EditText>(Resource.Id.txtNumber4);
            txtNumber5 = v.FindViewById<EditText>(Resource.Id.txtNumber5); txtNumber6 = v.FindViewById<EditText>(Resource.Id.txtNumber6);
            txtNumber7 = v.FindViewById<EditText>(Resource.Id.txtNumber7); txtNumber8 = v.FindViewById<EditText>(Resource.Id.txtNumber8);
            txtNumber9 = v.FindViewById<EditText>(Resource.Id.txtNumber9); txtNumber0 = v.FindViewById<EditText>(Resource.Id.txtNumber0);

            txtNumber111 = v.FindViewById<EditText>(Resource.Id.txtNumber111); txtNumber222 = v.FindViewById<EditText>(Resource.Id.txtNumber222);
            txtNumber333 = v.FindViewById<EditText>(Resource.Id.txtNumber333); txtNumber444 = v.FindViewById<EditText>(Resource.Id.txtNumber444);
            txtNumber555 = v.FindViewById<EditText>(Resource.Id.txtNumber555); txtNumber666 = v.FindViewById<EditText>(Resource.Id.txtNumber666);
            txtNumber777 = v.FindViewById<EditText>(Resource.Id.txtNumber777); txtNumber888 = v.FindViewById<EditText>(Resource.Id.txtNumber888);
            txtNumber999 = v.FindViewById<EditText>(Resource.Id.txtNumber999); txtNumber000 = v.FindViewById<EditText>(Resource.Id.txtNumber000);
            // A local captured by the TextChanged lambdas below. While it is true, the handlers
            // that test it skip calculateAmount, so filling 120 boxes from the restored table does
            // not run a full recount and credit check per box. It is cleared once the fill has
            // finished.
            bool IsDataLoad = true;
            // Each handler passes its own box as sender. That lets calculateAmount clear just the
            // box whose entry pushed the total over the credit limit.
            txtNumber01.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber02.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber03.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber04.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber05.TextChanged += (sender, args) => { calculateAmount((sender as EditText)); }; txtNumber06.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber07.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber08.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber09.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber10.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber11.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber12.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber13.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber14.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber15.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber16.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber17.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber18.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber19.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber20.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber21.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber22.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber23.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber24.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber25.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber26.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber27.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber28.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber29.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber30.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber31.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber32.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber33.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber34.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber35.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber36.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber37.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber38.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber39.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber40.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber41.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber42.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber43.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber44.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber45.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber46.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber47.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber48.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber49.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber50.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber51.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber52.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber53.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber54.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber55.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber56.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber57.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber58.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber59.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber60.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber61.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber62.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber63.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber64.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber65.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber66.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber67.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber68.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber69.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber70.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber71.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber72.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber73.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber74.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber75.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber76.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber77.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber78.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber79.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber80.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber81.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber82.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber83.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber84.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber85.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber86.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber87.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber88.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber89.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber90.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber91.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber92.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber93.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber94.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber95.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber96.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber97.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber98.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber99.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber00.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };

            // Single-digit boxes use the same pattern, so typing into them also updates the total
            // and balance.
            txtNumber1.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber2.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber3.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber4.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber5.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber6.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber7.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber8.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber9.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber0.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };

            // Triple boxes use the same pattern as well, and their amounts count toward the same
            // total.
            txtNumber111.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber222.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber333.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber444.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber555.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber666.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber777.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber888.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };
            txtNumber999.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } }; txtNumber000.TextChanged += (sender, args) => { if (!IsDataLoad) { calculateAmount((sender as EditText)); } };

            // Restores earlier amounts and then computes the total and balance once. This runs
            // before recalculation is enabled, so restored values are shown without any
            // credit-limit trimming.
            setContestValuesInNubers(dictContestDetails);
            // From here on, every edit to a box, whether typed or written by a popup, triggers
            // calculateAmount.
            IsDataLoad = false;
            var txtSubmit = v.FindViewById<Button>(Resource.Id.txtSubmit);
            // Submit asks for confirmation and then sends the whole sheet to the database. Only
            // CONFIRM does any work; CANCEL closes the dialog without changes.
            txtSubmit.Click += delegate
            {
                // This try only covers building and showing the dialog. The CONFIRM callback runs
                // later, outside it, which is why that callback has its own try.
                try
                {
                    var dialog = new Android.Support.V7.App.AlertDialog.Builder(Context)
                        .SetPositiveButton("CONFIRM", async (sent, args) =>
                        {
                            // The demo account is matched case-insensitively through ToUpper, and
                            // it is turned away before any progress dialog or network work starts.
                            if (MainActivity.UserId.ToUpper() == "SAMPLEHOUSE")
                            {
                                Toasty.Error(Context, "This User Account is for DEMO Perpose. Ask Sample House for Registration.", ToastLength.Short).Show();
                                return;
                            }
                            // A non-cancellable spinner blocks the screen while the submit runs.
                            // Each way out of the try below hides it, either directly or in the
                            // catch.
                            progress = new ProgressDialog(Context);
                            progress.Indeterminate = true;
                            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                            progress.SetMessage("Your transection is being processed, please wait...");
                            progress.SetCancelable(false);
                            progress.Show();
                            try
                            {

                            // Builds the entry table on a background task. The continuation after
                            // the await is what shows toasts and replaces fragments.
                            var dacontestdetails = await getBetEntriesInDatatable();
                            var dt = dacontestdetails;
                            // With no filled boxes there is nothing to submit, so the user is told
                            // and the sheet stays as it is.
                            if (dt.Rows.Count <= 0)
                            {
                                Toasty.Error(Context, "Please do entry to submit.", ToastLength.Short).Show();
                                progress.Hide();
                                return;
                            }
                            // Six byte-to-double maps are filled by
                            // CalculationClass.JodiJodiCutCrossing from the same table, using
                            // codes 1 to 7. Codes 6 and 7 both write into CrossingBetValues, so
                            // that map receives two passes.
                            Dictionary<byte, double> SingleBetValues = new Dictionary<byte, double>(); Dictionary<byte, double> HarufAndarBetValues = new Dictionary<byte, double>();
                            Dictionary<byte, double> HarufBaharBetValues = new Dictionary<byte, double>(); Dictionary<byte, double> JodiBetValues = new Dictionary<byte, double>();
                            Dictionary<byte, double> JodiCutBetValues = new Dictionary<byte, double>(); Dictionary<byte, double> CrossingBetValues = new Dictionary<byte, double>();
                            CalculationClass.JodiJodiCutCrossing(dt, SingleBetValues, 1); CalculationClass.JodiJodiCutCrossing(dt, HarufAndarBetValues, 2); CalculationClass.JodiJodiCutCrossing(dt, HarufBaharBetValues, 3);
                            CalculationClass.JodiJodiCutCrossing(dt, JodiBetValues, 4); CalculationClass.JodiJodiCutCrossing(dt, JodiCutBetValues, 5); CalculationClass.JodiJodiCutCrossing(dt, CrossingBetValues, 6);
                            CalculationClass.JodiJodiCutCrossing(dt, CrossingBetValues, 7);

                            CalculationDetailsParamModelOpenSheet calculationDetailsParamModel = new CalculationDetailsParamModelOpenSheet();
                            calculationDetailsParamModel.SingleBetValues = SingleBetValues;
                            calculationDetailsParamModel.HarufAndarBetValues = HarufAndarBetValues;
                            calculationDetailsParamModel.HarufBaharBetValues = HarufBaharBetValues;
                            calculationDetailsParamModel.JodiBetValues = JodiBetValues;
                            calculationDetailsParamModel.JodiCutBetValues = JodiCutBetValues;
                            calculationDetailsParamModel.CrossingBetValues = CrossingBetValues;
                            calculationDetailsParamModel.DT_Entries = dt;
                            calculationDetailsParamModel.multiple = Multiple;
                            // MultipleHaruf is sent multiplied by ten, so a bundle value of 9.5
                            // arrives in the model as 95.
                            calculationDetailsParamModel.MultipleHaruf = MultipleHaruf * 10;
                            calculationDetailsParamModel.commission = commission;
                            calculationDetailsParamModel.basis = Basis;
                            // The bet total is parsed from the text of the on-screen total button
                            // rather than recomputed from the table, so it reflects the last
                            // calculateAmount or setContestValuesInNubers result.
                            calculationDetailsParamModel.TotalBet = Convert.ToInt32((v.FindViewById<Button>(Resource.Id.txtTotalBetAmount).Text));
                            // CalculationClass reduces the model to a single string, and that
                            // string is what the database call receives.
                            string CalculationString = CalculationClass.CalculationBetValuesOpenSheet(calculationDetailsParamModel, false);

                            // Zero is passed as the bet type for the whole submission, together
                            // with the user flags and identity held on MainActivity.
                            byte BetTypeId = 0;

                            string Result = await sqlDatabaseClass.BetDetailsAndCalculationInsertUpdateAndroidAppWithCreditLimit(FK_DrawId, FK_DealerId, CalculationString, Basis,
                                MainActivity.isAdmin, MainActivity.IsJobUser, MainActivity.IsDealerUser, MainActivity.FK_Uid, MainActivity.userName, BetTypeId, true, commission, calculationDetailsParamModel.TotalBet);

                            progress.Hide();
                            // The reply is read as "message|status", where status "1" means
                            // success. For example, "Saved|1" shows a success toast reading
                            // "Saved". A reply with no '|' makes ElementAt throw, and the catch
                            // below reports that error.
                            if (Result.Split('|').ElementAt(1) == "1")
                            {
                                Toasty.Success(Context, Result.Split('|').ElementAt(0), ToastLength.Short).Show();
                                // On success both MainActivity sheet flags are cleared and the
                                // countdown is stopped before leaving the sheet.
                                MainActivity.IsJantriFregment = false;
                                MainActivity.IsOpenSheetFregment = false;
                                timer.Stop();
                                Bundle bundleDealer = new Bundle();
                                // Dealer users go to ContestMasterFregment with no arguments.
                                // Other users go to dealerList, which is given `bundle`, this
                                // fragment's own incoming Arguments.
                                if (MainActivity.IsDealerUser)
                                {
                                    var fragment = new ContestMasterFregment();
                                    var transaction = FragmentManager.BeginTransaction();
                                    transaction.Replace(Resource.Id.content_frame, fragment);
                                    transaction.Commit();
                                }
                                else
                                {
                                    bundleDealer.PutInt("FK_DrawId", FK_DrawId);
                                    bundleDealer.PutString("DrawName", DrawName);
                                    var fragment = new dealerList()
                                    {
                                        Arguments = bundle
                                    };
                                    var transaction = FragmentManager.BeginTransaction();
                                    transaction.Replace(Resource.Id.content_frame, fragment);
                                    transaction.Commit();
                                }
                            }
                            else
                            {
                                // On failure the server's message is shown and the sheet stays
                                // open with every box intact, so the user can change the entries
                                // and submit again.
                                Toasty.Error(Context, Result.Split('|').ElementAt(0), ToastLength.Short).Show();
                            }
                            }
                            catch (Exception exc)
                            {
                                // Any exception from building the table, calculating or the
                                // database call hides the spinner and shows the exception message.
                                progress.Hide();
                                Toasty.Error(Context, exc.Message.ToString(), ToastLength.Short).Show();
                            }
                            System.GC.Collect(); })
                        .SetNegativeButton("CANCEL", (sent, args) => { })
                        .SetMessage("Do you want to submit?")
                        .SetTitle("Transection Alert")
                        .SetCancelable(false)
                        .SetIcon(Resource.Drawable.panda)
                        .Show();

                }
                catch (Exception exi)
                {
                    Toasty.Error(Context, exi.Message.ToString(), ToastLength.Short).Show();
                }
            };
            // Puts the cursor in box 01 when the sheet opens.
            txtNumber01.RequestFocus();
            return v;
        }
        /// <summary>
        /// Runs in Task.Run and returns a table with one row per filled box. The columns are Number
        /// as a string, Amount as a double and BetTypeId as a byte: 1 for two-digit boxes, 2 for
        /// singles and 3 for triples.
        /// </summary>
        private Task<DataTable> getBetEntriesInDatatable()
        {
            return Task.Run(() =>
            {
                #region CreateDatatable
                // Built in the same order as the other copies, with 00 first, so index i stands
                // for the two-digit number i.
                EditText[] txtNumberdouble = new EditText[] { txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08,
                txtNumber09, txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20,
                txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30,
                txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40,
                txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50,
                txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59, txtNumber60,
                txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69, txtNumber70,
                txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79, txtNumber80,
                txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90,
                txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99 };

                EditText[] _txtNumberSingle = new EditText[] { txtNumber0, txtNumber1, txtNumber2, txtNumber3, txtNumber4, txtNumber5, txtNumber6, txtNumber7, txtNumber8, txtNumber9 };

                EditText[] _txtNumberTriple = new EditText[] { txtNumber000, txtNumber111, txtNumber222, txtNumber333, txtNumber444, txtNumber555, txtNumber666, txtNumber777, txtNumber888, txtNumber999 };


                // An empty table is returned when no box has text, and the Submit path checks for
                // exactly that case.
                DataTable dt = new DataTable();
                dt.Columns.Add("Number", typeof(string));
                dt.Columns.Add("Amount", typeof(double));
                dt.Columns.Add("BetTypeId", typeof(byte));

                for (int i = 0; i < txtNumberdouble.Length; i++)
                {
                    if (!string.IsNullOrEmpty(txtNumberdouble[i].Text))
                    {
                        // Number is the unpadded index, so box 07 holding "50" becomes the row
                        // ("7", 50, 1). Convert.ToInt32 means non-numeric text throws, and the
                        // error surfaces through the awaiting Submit catch.
                        dt.Rows.Add(i.ToString(), Convert.ToInt32(txtNumberdouble[i].Text), 1);
                    }
                }
                for (int i = 0; i < _txtNumberSingle.Length; i++)
                {
                    if (!string.IsNullOrEmpty(_txtNumberSingle[i].Text))
                    {
                        // A single-digit box adds a row such as ("4", 25, 2) for box 4 holding
                        // "25".
                        dt.Rows.Add(i.ToString(), Convert.ToInt32(_txtNumberSingle[i].Text), 2);
                    }
                }
                for (int i = 0; i < _txtNumberTriple.Length; i++)
                {
                    if (!string.IsNullOrEmpty(_txtNumberTriple[i].Text))
                    {
                        // A triple box also stores just the index digit, so box 333 holding "20"
                        // becomes ("3", 20, 3). The row is told apart from single 3 only by its
                        // BetTypeId.
                        dt.Rows.Add(i.ToString(), Convert.ToInt32(_txtNumberTriple[i].Text), 3);
                    }
                }
                #endregion CreateDatatable
                return dt;
            });
        }
        /// <summary>
        /// Recounts every box after an edit. It writes the total and, when credit is limited, the
        /// remaining balance; if the edited box is non-empty and the new total exceeds
        /// BalanceCreditPoints, it blanks that box with a toast.
        /// </summary>
        void calculateAmount(EditText editText)
        {
            try
            {
                // Looks up the total button through v each time. Both the Submit path and the
                // popup credit checks parse its text.
                var TotalAmount = v.FindViewById<Button>(Resource.Id.txtTotalBetAmount);
                EditText[] txtNumberdouble = new EditText[] { txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08,
                txtNumber09, txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20,
                txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30,
                txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40,
                txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50,
                txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59, txtNumber60,
                txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69, txtNumber70,
                txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79, txtNumber80,
                txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90,
                txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99 };

                EditText[] _txtNumberSingle = new EditText[] { txtNumber0, txtNumber1, txtNumber2, txtNumber3, txtNumber4, txtNumber5, txtNumber6, txtNumber7, txtNumber8, txtNumber9 };

                EditText[] _txtNumberTriple = new EditText[] { txtNumber000, txtNumber111, txtNumber222, txtNumber333, txtNumber444, txtNumber555, txtNumber666, txtNumber777, txtNumber888, txtNumber999 };

                // The sum is an int. Convert.ToInt32 throws on non-numeric text or on values
                // beyond int range, and the catch below reports that without changing any box.
                int totalAmount = 0;
                for (int i = 0; i < txtNumberdouble.Length; i++)
                {
                    if (!string.IsNullOrEmpty(txtNumberdouble[i].Text))
                    {
                        totalAmount += Convert.ToInt32(txtNumberdouble[i].Text);
                    }
                }
                for (int i = 0; i < _txtNumberSingle.Length; i++)
                {
                    if (!string.IsNullOrEmpty(_txtNumberSingle[i].Text))
                    {
                        totalAmount += Convert.ToInt32(_txtNumberSingle[i].Text);
                    }
                }
                for (int i = 0; i < _txtNumberTriple.Length; i++)
                {
                    if (!string.IsNullOrEmpty(_txtNumberTriple[i].Text))
                    {
                        totalAmount += Convert.ToInt32(_txtNumberTriple[i].Text);
                    }
                }
                TotalAmount.Text = totalAmount.ToString();
                // With unlimited credit only the total is updated, and no entry is ever rejected.
                if (!IsCreditUnlimited)
            {
                textBalanceCreditPoints = v.FindViewById<Button>(Resource.Id.textBalanceCreditPoints);
                // Balance shown equals the limit minus the total. For example, a limit of 500 and
                // a total of 120 shows 380. It is written before the limit check, so for a moment
                // it can show a negative number.
                textBalanceCreditPoints.Text = (Convert.ToInt32(BalanceCreditPoints.ToString()) -
                     Convert.ToInt32(totalAmount.ToString())).ToString();
                // The check only runs when the edited box has text, so clearing a box never raises
                // the credit error.
                if (!string.IsNullOrEmpty(editText.Text))
                {
                    // A total exactly equal to BalanceCreditPoints is allowed; only a total above
                    // it is rejected.
                    if (Convert.ToInt32(TotalAmount.Text) > BalanceCreditPoints)
                    {
                        Toasty.Error(Context, "You are exeeding your credit limit. Please check your credit", ToastLength.Short).Show();
                        // Blanking the box fires its TextChanged again. That second call sees an
                        // empty box, recomputes the total and balance without it, and skips the
                        // check, which leaves the display consistent.
                        editText.Text = string.Empty;
                        return;
                    }
                }
            }
            }
            catch (Exception exc)
            {
                // Any parse or overflow error becomes a toast, and the box keeps the text the user
                // typed.
                Toasty.Error(Context, exc.Message.ToString(), ToastLength.Short).Show();
            }
            System.GC.Collect();
        }

        /// <summary>
        /// Writes each box from the Hashtable keys built by Save, then computes the total and
        /// balance once. It runs during OnCreateView while the load flag is still set, so it does
        /// not go through calculateAmount.
        /// </summary>
        void setContestValuesInNubers(Hashtable dictContestDetails)
        {
            EditText[] txtNumberdouble = new EditText[] { txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08,
                txtNumber09, txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20,
                txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30,
                txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40,
                txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50,
                txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59, txtNumber60,
                txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69, txtNumber70,
                txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79, txtNumber80,
                txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90,
                txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99 };

            EditText[] txtNumberSingle = new EditText[] { txtNumber0, txtNumber1, txtNumber2, txtNumber3, txtNumber4, txtNumber5, txtNumber6, txtNumber7, txtNumber8, txtNumber9 };

            EditText[] txtNumberTriple = new EditText[] { txtNumber000, txtNumber111, txtNumber222, txtNumber333, txtNumber444, txtNumber555, txtNumber666, txtNumber777, txtNumber888, txtNumber999 };


            for (int i = 0; i < txtNumberdouble.Count(); i++)
            {
                // Pads 0–9 to two characters, so index 5 reads key "05", matching how Save writes
                // two-digit keys.
                string a = (i.ToString().Length > 1) ? i.ToString() : "0" + i.ToString();
                // A box with no key is set to an empty string, so any earlier content is cleared.
                // Values are shown through ToString exactly as they were stored.
                txtNumberdouble[i].Text = dictContestDetails.ContainsKey(a) == true ? dictContestDetails.Get(a).ToString() : "";
            }

            for (int i = 0; i < txtNumberSingle.Count(); i++)
            {
                // Single-digit boxes use the unpadded digit as their key, "0" to "9".
                txtNumberSingle[i].Text = dictContestDetails.ContainsKey(i.ToString()) == true ? dictContestDetails.Get(i.ToString()).ToString() : "";
            }

            for (int i = 0; i < txtNumberTriple.Count(); i++)
            {
                // Triple keys repeat the digit three times, such as "777" for index 7.
                string a = i.ToString() + i.ToString() + i.ToString();
                txtNumberTriple[i].Text = dictContestDetails.ContainsKey(a) == true ? dictContestDetails.Get(a).ToString() : "";
            }
            // Same summing as calculateAmount, but with no limit check. A restored table worth
            // more than the balance is shown with a negative balance rather than trimmed.
            int totalAmount = 0;
            for (int i = 0; i < txtNumberdouble.Length; i++)
            {
                if (!string.IsNullOrEmpty(txtNumberdouble[i].Text))
                {
                    totalAmount += Convert.ToInt32(txtNumberdouble[i].Text);
                }
            }
            for (int i = 0; i < txtNumberSingle.Length; i++)
            {
                if (!string.IsNullOrEmpty(txtNumberSingle[i].Text))
                {
                    totalAmount += Convert.ToInt32(txtNumberSingle[i].Text);
                }
            }
            for (int i = 0; i < txtNumberTriple.Length; i++)
            {
                if (!string.IsNullOrEmpty(txtNumberTriple[i].Text))
                {
                    totalAmount += Convert.ToInt32(txtNumberTriple[i].Text);
                }
            }
            var TotalAmount = v.FindViewById<Button>(Resource.Id.txtTotalBetAmount);
            TotalAmount.Text = totalAmount.ToString();
            if (!IsCreditUnlimited)
            {
                // Uses the balance button found at the start of OnCreateView, with the same
                // formula as calculateAmount.
                textBalanceCreditPoints.Text = (Convert.ToInt32(BalanceCreditPoints.ToString()) -
                     Convert.ToInt32(totalAmount.ToString())).ToString();
            }
            System.GC.Collect();
        }

        /// <summary>
        /// Opens the popup that matches the chosen entry type.
        /// </summary>
        void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var spinner = (Spinner)sender;
            // Compares the selected item's text literally and case-sensitively against four
            // labels. Any other entry does nothing.
            switch (spinner.SelectedItem.ToString())
            {
                case "JODA":
                    // Resetting to the first entry means that choosing the same type again later
                    // is a real change, so ItemSelected fires again. Android's spinner does not
                    // report a reselection of the current item.
                    spinner.SetSelection(0);
                    #region JOTA
                    showJodiPopUp();
                    #endregion JOTA
                    break;
                case "CROSS":
                    spinner.SetSelection(0);
                    #region CROSS
                    showCrossingPopUp();
                    #endregion CROSS
                    break;
                case "FROM-TO":
                    spinner.SetSelection(0);
                    #region FROM-TO
                    showfromToNumberPopUp();
                    #endregion FROM-TO
                    break;
                case "OPEN GAME":
                    spinner.SetSelection(0);
                    #region OPEN GAME
                    showOpenGamePopUp();
                    #endregion OPEN GAME
                    break;
            }
        }
        /// <summary>
        /// Inflates a fresh popupOpenGame view, stores it in viewOpenGame for saveOpenGame, and
        /// shows it as the shared non-cancellable dialog. Its buttons use the btnJodiOk and
        /// btnJodiCancel ids from that layout.
        /// </summary>
        void showOpenGamePopUp()
        {
            var builder = new Android.App.AlertDialog.Builder(Context);
            viewOpenGame = LayoutInflater.Inflate(Resource.Layout.popupOpenGame, null);
            var txtOpenGameNumber = viewOpenGame.FindViewById<EditText>(Resource.Id.txtOpenGameNumber);
            var txtOpenGameAmount = viewOpenGame.FindViewById<EditText>(Resource.Id.txtOpenGameAmount);
            var btnOpenGameOk = viewOpenGame.FindViewById<Button>(Resource.Id.btnJodiOk);
            var btnOpenGameCancel = viewOpenGame.FindViewById<Button>(Resource.Id.btnJodiCancel);
            // Exceptions from saveOpenGame, such as non-digit input, become a toast, and the popup
            // stays open so the input can be corrected.
            btnOpenGameOk.Click += delegate
            {
                try
                {
                    saveOpenGame();
                }
                catch (Exception exc)
                {
                    Toasty.Error(Context, exc.Message.ToString(), ToastLength.Short).Show();
                }
            };
            btnOpenGameCancel.Click += delegate
            {
                cancleOpenGame();
            };
            // SetCancelable(false) means the popup can only be closed through its own buttons,
            // each of which ends in dialog.Hide.
            builder.SetView(viewOpenGame);
            dialog = builder.Create();
            dialog.SetCancelable(false);
            dialog.Show();
        }
        /// <summary>
        /// Treats the entered digits as consecutive two-digit numbers and adds the amount to each
        /// matching box. It first checks that the whole entry fits within the remaining credit.
        /// </summary>
        void saveOpenGame()
        {
            var txtOpenGameNumber = viewOpenGame.FindViewById<EditText>(Resource.Id.txtOpenGameNumber);
            var txtOpenGameAmount = viewOpenGame.FindViewById<EditText>(Resource.Id.txtOpenGameAmount);
            #region Validation
            if (string.IsNullOrEmpty(txtOpenGameNumber.Text))
            {
                Toasty.Error(Context, "Enter Number.", ToastLength.Short).Show();
                txtOpenGameNumber.RequestFocus();
                return;
            }
            if (string.IsNullOrEmpty(txtOpenGameAmount.Text))
            {
                Toasty.Error(Context, "Enter Amount.", ToastLength.Short).Show();
                txtOpenGameAmount.RequestFocus();
                return;
            }


            // An odd digit count cannot be cut into pairs. For example, "123" is rejected while
            // "1234" is accepted.
            if (txtOpenGameNumber.Text.Length % 2 != 0)
            {
                Toasty.Error(Context, "Number must be in Jodi.", ToastLength.Short).Show();
                txtOpenGameNumber.RequestFocus();
                return;
            }

            #endregion Validation
            string numberOpenGame = txtOpenGameNumber.Text;
            // Cost is number of pairs times amount. For example, "1234" with amount 10 gives 2
            // pairs and 20 points.
            var noJodi = txtOpenGameNumber.Text.Length / 2;
            var totalValue = noJodi * Convert.ToInt32(txtOpenGameAmount.Text);

            #region CreditPointsValidation
            if (!IsCreditUnlimited)
            {
                var TotalAmount = v.FindViewById<Button>(Resource.Id.txtTotalBetAmount);
                // Compares the current displayed total plus the new cost against
                // BalanceCreditPoints. The message quotes the balance text as currently shown.
                if (totalValue + Convert.ToInt32(TotalAmount.Text) > BalanceCreditPoints)
                {
                    Toasty.Error(Context, "You have " + textBalanceCreditPoints.Text + " Credit point left." +
                     "Entering: " + totalValue.ToString(), ToastLength.Short).Show();
                    return;
                }
            }
            #endregion CreditPointsValidation

            // Index equals the two-digit value, so the pair "07" lands in txtNumber07.
            EditText[] _txtNumberDataDouble = new EditText[] { txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08,
                txtNumber09, txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20,
                txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30,
                txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40,
                txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50,
                txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59, txtNumber60,
                txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69, txtNumber70,
                txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79, txtNumber80,
                txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90,
                txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99 };
            // Cuts the number into (length + 1) / 2 pieces of at most two characters. Since odd
            // lengths were rejected, every piece is a full pair: "1234" becomes "12" and "34".
            var numberOpenGameInJodi = Enumerable.Range(0, (numberOpenGame.Length + 2 - 1) / 2).Select(byt => numberOpenGame.Substring(byt * 2,
                Math.Min(numberOpenGame.Length - (byt * 2), 2))).ToArray();
            foreach (var i in numberOpenGameInJodi)
            {
                // Adds to any amount already in the box, so "1212" with amount 10 puts 20 into box
                // 12. Setting Text fires that box's TextChanged, which updates the total and can
                // still blank the box if the credit limit is exceeded.
                _txtNumberDataDouble[Convert.ToInt32(i)].Text = string.IsNullOrEmpty(_txtNumberDataDouble[Convert.ToInt32(i)].Text) ? txtOpenGameAmount.Text :
                      (Convert.ToInt32(_txtNumberDataDouble[Convert.ToInt32(i)].Text) + Convert.ToInt32(txtOpenGameAmount.Text)).ToString();
            }
            // Only reached after every pair has been written; an exception above leaves the popup
            // open.
            dialog.Hide();
        }
        /// <summary>
        /// Hides the shared dialog, which at this point is the open-game popup.
        /// </summary>
        void cancleOpenGame()
        {
            dialog.Hide();
        }
        /// <summary>
        /// Forms two-digit numbers from every ordered pair of the entered digits and adds the
        /// amount to each matching box, after the same credit check as the other popups.
        /// </summary>
        void saveJodi()
        {
            var txtJodiNumber = viewJodi.FindViewById<EditText>(Resource.Id.txtJodiNumber);
            var txtJodiAmount = viewJodi.FindViewById<EditText>(Resource.Id.txtJodiAmount);
            var cboxJodiRepeat = viewJodi.FindViewById<CheckBox>(Resource.Id.cboxJodiRepeat);
            #region Validation
            // Number and amount must both be present; nothing else in the number is validated
            // before the loops run.
            if (string.IsNullOrEmpty(txtJodiNumber.Text))
            {
                Toasty.Error(Context, "Enter Number.", ToastLength.Short).Show();
                txtJodiNumber.RequestFocus();
                return;
            }
            if (string.IsNullOrEmpty(txtJodiAmount.Text))
            {
                Toasty.Error(Context, "Enter Amount.", ToastLength.Short).Show();
                txtJodiAmount.RequestFocus();
                return;
            }
            #endregion Validation
            String numberJodi = txtJodiNumber.Text;
            #region CreditPointsValidation
            if (!IsCreditUnlimited)
            {
                int totalAmount = 0;
                // With the box unchecked, every ordered pair counts, including a digit paired with
                // itself. For example, "123" with amount 5 gives 9 pairs and 45 points.
                if (!cboxJodiRepeat.Checked)
                {
                    for (int i = 0; i < numberJodi.Length; i++)
                    {
                        for (int j = 0; j < numberJodi.Length; j++)
                        {
                            totalAmount += Convert.ToInt32(txtJodiAmount.Text);
                        }
                    }
                }
                else
                {
                    // With the box checked, pairs of equal digits are skipped. For example, "123"
                    // gives 6 pairs, which is 30 points at amount 5.
                    for (int i = 0; i < numberJodi.Length; i++)
                    {
                        for (int j = 0; j < numberJodi.Length; j++)
                        {
                            if (numberJodi[i].ToString() != numberJodi[j].ToString())
                            {
                                totalAmount += Convert.ToInt32(txtJodiAmount.Text);
                            }
                        }
                    }
                }
                // Same limit test as the other popups: the new cost plus the displayed total must
                // not exceed BalanceCreditPoints.
                var TotalAmount = v.FindViewById<Button>(Resource.Id.txtTotalBetAmount);
                if (totalAmount + Convert.ToInt32(TotalAmount.Text) > BalanceCreditPoints)
                {
                    Toasty.Error(Context, "You have " + textBalanceCreditPoints.Text + " Credit point left." +
                     "Entering: " + totalAmount.ToString(), ToastLength.Short).Show();
                    return;
                }
            }
            #endregion CreditPointsValidation
            EditText[] _txtNumberDataDouble = new EditText[] { txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08,
                txtNumber09, txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20,
                txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30,
                txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40,
                txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50,
                txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59, txtNumber60,
                txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69, txtNumber70,
                txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79, txtNumber80,
                txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90,
                txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99 };
            // Writes exactly the pairs that were counted above. For example, "12" unchecked adds
            // the amount to boxes 11, 12, 21 and 22.
            if (!cboxJodiRepeat.Checked)
            {
                for (int i = 0; i < numberJodi.Length; i++)
                {
                    for (int j = 0; j < numberJodi.Length; j++)
                    {
                        // Joining two digits and parsing them gives the box index, so "0" and "5"
                        // become 5, which is box 05. A non-digit character throws here, and boxes
                        // written earlier in the loop keep their added amounts.
                        var CheckNumber = Convert.ToInt32(numberJodi[i].ToString() + numberJodi[j].ToString());
                        _txtNumberDataDouble[CheckNumber].Text = string.IsNullOrEmpty(_txtNumberDataDouble[CheckNumber].Text) ? txtJodiAmount.Text :
                            (Convert.ToInt32(_txtNumberDataDouble[CheckNumber].Text) + Convert.ToInt32(txtJodiAmount.Text)).ToString();
                    }
                }
            }
            else
            {
                // Checked mode leaves out doubles. For example, "12" adds only to boxes 12 and 21.
                for (int i = 0; i < numberJodi.Length; i++)
                {
                    for (int j = 0; j < numberJodi.Length; j++)
                    {
                        if (numberJodi[i].ToString() != numberJodi[j].ToString())
                        {
                            var CheckNumber = Convert.ToInt32(numberJodi[i].ToString() + numberJodi[j].ToString());
                            // Repeated digits in the input yield repeated pairs. For example,
                            // "112" unchecked adds to box 11 four times, and the credit count
                            // above includes each of those repeats.
                            _txtNumberDataDouble[CheckNumber].Text = string.IsNullOrEmpty(_txtNumberDataDouble[CheckNumber].Text) ? txtJodiAmount.Text :
                            (Convert.ToInt32(_txtNumberDataDouble[CheckNumber].Text) + Convert.ToInt32(txtJodiAmount.Text)).ToString();
                        }
                    }
                }
            }
            dialog.Hide();
        }
        /// <summary>
        /// Pairs each Andar digit with each Bahar digit to form two-digit numbers and adds the
        /// amount to each matching box, after a credit check.
        /// </summary>
        void saveCrossing()
        {
            var txtAndarNumber = viewCrossing.FindViewById<EditText>(Resource.Id.txtAndarNumber);
            var txtBaharNumber = viewCrossing.FindViewById<EditText>(Resource.Id.txtBaharNumber);
            var txtCrossingAmount = viewCrossing.FindViewById<EditText>(Resource.Id.txtCrossingAmount);
            var cboxCrossingRepeat = viewCrossing.FindViewById<CheckBox>(Resource.Id.cboxCrossingRepeat);
            #region Validation
            if (string.IsNullOrEmpty(txtAndarNumber.Text))
            {
                Toasty.Error(Context, "Enter Andar Number.", ToastLength.Short).Show();
                txtAndarNumber.RequestFocus();
                return;
            }
            if (string.IsNullOrEmpty(txtBaharNumber.Text))
            {
                Toasty.Error(Context, "Enter Bahar Number.", ToastLength.Short).Show();
                txtBaharNumber.RequestFocus();
                return;
            }
            if (string.IsNullOrEmpty(txtCrossingAmount.Text))
            {
                Toasty.Error(Context, "Enter Amount.", ToastLength.Short).Show();
                txtCrossingAmount.RequestFocus();
                return;
            }
            #endregion Validation
            String numberAndar = txtAndarNumber.Text;
            String numberBahar = txtBaharNumber.Text;
            #region CreditPointsValidation
            if (!IsCreditUnlimited)
            {
                int totalAmount = 0;
                // Here a checked box includes every pair, and showCrossingPopUp checks it by
                // default. For example, Andar "12" and Bahar "34" give 4 pairs: 13, 14, 23 and 24.
                if (cboxCrossingRepeat.Checked)
                {
                    for (int i = 0; i < numberAndar.Length; i++)
                    {
                        for (int j = 0; j < numberBahar.Length; j++)
                        {
                            totalAmount += Convert.ToInt32(txtCrossingAmount.Text);
                        }
                    }
                }
                else
                {
                    // Unchecked, a pair of the same digit is skipped. For example, Andar "12" and
                    // Bahar "23" give 12, 13 and 23, with 22 left out.
                    for (int i = 0; i < numberAndar.Length; i++)
                    {
                        for (int j = 0; j < numberBahar.Length; j++)
                        {
                            if (numberAndar[i].ToString() != numberBahar[j].ToString())
                            {
                                totalAmount += Convert.ToInt32(txtCrossingAmount.Text);
                            }
                        }
                    }
                }
                // The cost counted above plus the displayed total must not exceed
                // BalanceCreditPoints, or the popup stays open with an error.
                var TotalAmount = v.FindViewById<Button>(Resource.Id.txtTotalBetAmount);
                if (totalAmount + Convert.ToInt32(TotalAmount.Text) > BalanceCreditPoints)
                {
                    Toasty.Error(Context, "You have " + textBalanceCreditPoints.Text + " Credit point left." +
                     "Entering: " + totalAmount.ToString(), ToastLength.Short).Show();
                    return;
                }
            }
            #endregion CreditPointsValidation
            EditText[] _txtNumberDataDouble = new EditText[] { txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08,
                txtNumber09, txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20,
                txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30,
                txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40,
                txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50,
                txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59, txtNumber60,
                txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69, txtNumber70,
                txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79, txtNumber80,
                txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90,
                txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99 };
            // Writes the same pairs that the credit count used, in the same order.
            if (cboxCrossingRepeat.Checked)
            {
                for (int i = 0; i < numberAndar.Length; i++)
                {
                    for (int j = 0; j < numberBahar.Length; j++)
                    {
                        // The Andar digit is the tens place and the Bahar digit is the ones place,
                        // so Andar "3" with Bahar "0" goes to box 30.
                        var CheckNumber = Convert.ToInt32(numberAndar[i].ToString() + numberBahar[j].ToString());
                        _txtNumberDataDouble[CheckNumber].Text = string.IsNullOrEmpty(_txtNumberDataDouble[CheckNumber].Text) ? txtCrossingAmount.Text :
                            (Convert.ToInt32(_txtNumberDataDouble[CheckNumber].Text) + Convert.ToInt32(txtCrossingAmount.Text)).ToString();
                    }
                }
            }
            else
            {
                for (int i = 0; i < numberAndar.Length; i++)
                {
                    for (int j = 0; j < numberBahar.Length; j++)
                    {
                        if (numberAndar[i].ToString() != numberBahar[j].ToString())
                        {
                            var CheckNumber = Convert.ToInt32(numberAndar[i].ToString() + numberBahar[j].ToString());
                            // Adds to any existing amount. Each write fires that box's
                            // TextChanged, which keeps the total and balance up to date.
                            _txtNumberDataDouble[CheckNumber].Text = string.IsNullOrEmpty(_txtNumberDataDouble[CheckNumber].Text) ? txtCrossingAmount.Text :
                            (Convert.ToInt32(_txtNumberDataDouble[CheckNumber].Text) + Convert.ToInt32(txtCrossingAmount.Text)).ToString();
                        }
                    }
                }
            }
            dialog.Hide();
        }
        /// <summary>
        /// Hides the shared dialog, which at this point is the jodi popup.
        /// </summary>
        void cancleJodi()
        {
            dialog.Hide();
        }

        /// <summary>
        /// Each call inflates a new popupJodi view and stores it in viewJodi, so saveJodi reads the
        /// inputs of the popup most recently shown.
        /// </summary>
        void showJodiPopUp()
        {
            var builder = new Android.App.AlertDialog.Builder(Context);
            viewJodi = LayoutInflater.Inflate(Resource.Layout.popupJodi, null);
            var txtJodiNumber = viewJodi.FindViewById<EditText>(Resource.Id.txtJodiNumber);
            var txtJodiAmount = viewJodi.FindViewById<EditText>(Resource.Id.txtJodiAmount);
            var btnJodiOk = viewJodi.FindViewById<Button>(Resource.Id.btnJodiOk);
            var btnJodiCancel = viewJodi.FindViewById<Button>(Resource.Id.btnJodiCancel);
            // Errors from saveJodi, such as a non-digit number or an amount that does not parse,
            // are shown as a toast while the popup stays open.
            btnJodiOk.Click += delegate
            {
                try
                {
                    saveJodi();
                }
                catch (Exception exc)
                {
                    Toasty.Error(Context, exc.Message.ToString(), ToastLength.Short).Show();
                }
            };
            btnJodiCancel.Click += delegate
            {
                try
                {
                    cancleJodi();
                }
                catch (Exception exc)
                {
                    Toasty.Error(Context, exc.Message.ToString(), ToastLength.Short).Show();
                }
            };
            builder.SetView(viewJodi);
            dialog = builder.Create();
            dialog.SetCancelable(false);
            dialog.Show();
        }
        /// <summary>
        /// Builds the crossing popup. Its repeat box starts checked, which makes saveCrossing
        /// include same-digit pairs unless the user unticks it.
        /// </summary>
        void showCrossingPopUp()
        {
            var builder = new Android.App.AlertDialog.Builder(Context);
            viewCrossing = LayoutInflater.Inflate(Resource.Layout.popupCrossing, null);
            var txtAndarNumber = viewCrossing.FindViewById<EditText>(Resource.Id.txtAndarNumber);
            var txtBaharNumber = viewCrossing.FindViewById<EditText>(Resource.Id.txtBaharNumber);
            var txtCrossingAmount = viewCrossing.FindViewById<EditText>(Resource.Id.txtCrossingAmount);
            var btnCrossingOk = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingOk);
            var btnCrossingCancel = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingCancel);
            var cboxCrossing = viewCrossing.FindViewById<CheckBox>(Resource.Id.cboxCrossingRepeat);
            cboxCrossing.Checked = true;
            // Exceptions from saveCrossing are caught here and shown as a toast, and the dialog is
            // left open.
            btnCrossingOk.Click += delegate
            {
                try
                {
                    saveCrossing();
                }
                catch (Exception exc)
                {
                    Toasty.Error(Context, exc.Message.ToString(), ToastLength.Short).Show();
                }
            };
            btnCrossingCancel.Click += delegate
            {
                cancleCrossing();
            };
            builder.SetView(viewCrossing);
            dialog = builder.Create();
            dialog.SetCancelable(false);
            dialog.Show();
        }
        /// <summary>
        /// Hides the shared dialog, which at this point is the crossing popup.
        /// </summary>
        void cancleCrossing()
        {
            dialog.Hide();
        }
        /// <summary>
        /// Builds the from-to popup, stores its view for saveFromTo, and shows it as the shared
        /// non-cancellable dialog.
        /// </summary>
        void showfromToNumberPopUp()
        {
            var builder = new Android.App.AlertDialog.Builder(Context);
            viewFromToNumberFregment = LayoutInflater.Inflate(Resource.Layout.popupFromTo, null);
            var txtFromNumber = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtFromNumber);
            var txtToNumber = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtToNumber);
            var txtFromToAmount = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtFromToAmount);
            var btnFromToOk = viewFromToNumberFregment.FindViewById<Button>(Resource.Id.btnFromToOk);
            var btnFromToCancel = viewFromToNumberFregment.FindViewById<Button>(Resource.Id.btnFromToCancel);
            // Parse or overflow errors from saveFromTo are reported here, and the popup remains
            // open.
            btnFromToOk.Click += delegate
            {
                try
                {
                    saveFromTo();
                }
                catch(Exception ex)
                {
                    Toasty.Error(Context, ex.Message.ToString(), ToastLength.Short).Show();
                }
            };
            btnFromToCancel.Click += delegate
            {
                cancleFromTo();
            };
            builder.SetView(viewFromToNumberFregment);
            dialog = builder.Create();
            dialog.SetCancelable(false);
            dialog.Show();
        }
        void cancleFromTo()
        {
            dialog.Hide();
        }
        /// <summary>
        /// Ticks once per second on a pool thread. It does nothing if the fragment is no longer
        /// attached, in which case time is not decremented for that tick.
        /// </summary>
        void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            var activity = Activity;
            if (activity == null) return;
            // Updating time and the title inside RunOnUiThread keeps every change to them on the
            // UI thread, the same thread that Save reads time on.
            activity.RunOnUiThread(() => {
                time -= new TimeSpan(0, 0, 1);
                // Uses less-than-or-equal so the sheet closes on the tick that reaches zero. For
                // example, "00:00:02" shows "00:00:01" and then CLOSED in dark red, after which
                // the timer stops.
                if (time <= new TimeSpan(0, 0, 0))
                {
                    txtTitle.Text = "CLOSED";
                    txtTitle.SetTextColor(Color.DarkRed);
                    timer.Stop();
                }
                else
                {
                    txtTitle.Text = time.ToString();
                }
            });
        }

        /// <summary>
        /// Adds the amount to every two-digit box from the From number through the To number
        /// inclusive, after validating the range and checking credit.
        /// </summary>
        void saveFromTo()
        {
            var txtFromNumber = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtFromNumber);
            var txtToNumber = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtToNumber);
            var txtFromToAmount = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtFromToAmount);
            #region Validation
            if (string.IsNullOrEmpty(txtFromNumber.Text))
            {
                Toasty.Error(Context, "Enter From Number.", ToastLength.Short).Show();
                txtFromNumber.RequestFocus();
                return;
            }
            if (string.IsNullOrEmpty(txtToNumber.Text))
            {
                Toasty.Error(Context, "Enter To Number.", ToastLength.Short).Show();
                txtToNumber.RequestFocus();
                return;
            }
            if (string.IsNullOrEmpty(txtFromToAmount.Text))
            {
                Toasty.Error(Context, "Enter Amount.", ToastLength.Short).Show();
                txtFromToAmount.RequestFocus();
                return;
            }
            // The numeric comparison runs before the length checks. Text that is not a number
            // throws here, and the OK handler reports it; a range such as 20 to 10 is rejected
            // with a message.
            if (Convert.ToInt32(txtFromNumber.Text) > Convert.ToInt32(txtToNumber.Text))
            {
                Toasty.Error(Context, "From Number should be less then To Number.", ToastLength.Short).Show();
                txtFromNumber.RequestFocus();
                return;
            }
            // More than two characters is rejected; for example, "100" fails. "-1" passes this
            // check but makes Convert.ToByte throw further down.
            if (txtFromNumber.Text.Length > 2)
            {
                Toasty.Error(Context, "From Number should be less then 99.", ToastLength.Short).Show();
                txtFromNumber.RequestFocus();
                return;
            }
            if (txtToNumber.Text.Length > 2)
            {
                Toasty.Error(Context, "From Number should be less the 99.", ToastLength.Short).Show();
                txtToNumber.RequestFocus();
                return;
            }
            #endregion
            // Both ends become bytes. This step is reached only with one- or two-character text
            // whose From value is not above its To value.
            byte fromNumber = Convert.ToByte(txtFromNumber.Text); byte toNumber = Convert.ToByte(txtToNumber.Text);

            #region CreditPointsValidation
            if (!IsCreditUnlimited)
            {
                int totalAmount = 0;
                // Both branches add the same amount, so the cost is (to − from + 1) × amount. For
                // example, 10 to 15 at amount 5 gives 6 boxes and 30 points.
                for (int i = fromNumber; i <= toNumber; i++)
                {
                    if (i.ToString().Length == 1)
                    {
                        totalAmount += Convert.ToInt32(txtFromToAmount.Text);
                    }
                    else
                    {
                        totalAmount += Convert.ToInt32(txtFromToAmount.Text);
                    }
                }
                var TotalAmount = v.FindViewById<Button>(Resource.Id.txtTotalBetAmount);
                if (totalAmount + Convert.ToInt32(TotalAmount.Text) > BalanceCreditPoints)
                {
                    Toasty.Error(Context, "You have " + textBalanceCreditPoints.Text + " Credit point left." +
                     "Entering: " + totalAmount.ToString(), ToastLength.Short).Show();
                    return;
                }
            }
            #endregion CreditPointsValidation

            EditText[] _txtNumberDataDouble = new EditText[] { txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08,
                txtNumber09, txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20,
                txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30,
                txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40,
                txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50,
                txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59, txtNumber60,
                txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69, txtNumber70,
                txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79, txtNumber80,
                txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90,
                txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99 };
            // Index equals number, so From "5" and To "7" add the amount to boxes 05, 06 and 07.
            // Each write updates the total through that box's TextChanged.
            for (int i = fromNumber; i <= toNumber; i++)
            {
                _txtNumberDataDouble[i].Text = string.IsNullOrEmpty(_txtNumberDataDouble[i].Text) ? txtFromToAmount.Text :
                    (Convert.ToInt32(_txtNumberDataDouble[i].Text) + Convert.ToInt32(txtFromToAmount.Text)).ToString();
            }

            // The popup closes only once every box in the range has been written.
            dialog.Hide();
        }
    }
}
