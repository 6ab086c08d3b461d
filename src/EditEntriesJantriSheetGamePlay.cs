/*
 * Lets a user edit an existing bet sheet on a grid of 120 amount boxes: 100 two-digit boxes
 * (00–99), ten single-digit boxes and ten triple boxes (000, 111 … 999). OnCreateView reads the
 * sheet and account settings from the fragment arguments and binds every box. It fills the boxes
 * from the passed TreeMap and starts a one-second countdown when blocking is active. After the
 * initial fill, any change to a box recomputes the running total and, with limited credit, the
 * remaining balance. The entry-type spinner opens one of four pop-ups (open game, jodi, crossing,
 * from-to), which add one amount to many two-digit boxes after a credit check; all four share the
 * one dialog field. Review Jantri packs the grid back into a TreeMap for the review fragment,
 * while Save turns the grid into a DataTable, runs the calculation helpers, sends the result to
 * the database layer and returns to the contest list on success.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using AccountingContestManagementSystem.DataBaseLayer;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;
using ES.DMoral.ToastyLib;
using Java.Util;
using Timer = System.Timers.Timer;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;
using AlertDialog = Android.App.AlertDialog;

namespace AccountingContestManagementSystem
{
    /// <summary>
    /// Fragment that keeps all editing state in instance fields. The 120 box fields are bound once
    /// in OnCreateView, and each method that reads them rebuilds them into ordered arrays. In those
    /// arrays a two-digit box's index equals its number, and a single or triple box's index equals
    /// its digit.
    /// </summary>
    class EditEntriesJantriSheetGamePlay : Fragment
    {

        /// <summary>
        /// Root view inflated in OnCreateView. calculateAmount, setContestValuesInNubers and the
        /// pop-up save methods all find the total and balance buttons through it, so none of them
        /// may run before it is set.
        /// </summary>
        View v;
        /// <summary>
        /// Entry-type spinner; selecting one of its four entry types opens the matching bulk-entry
        /// pop-up through spinner_ItemSelected.
        /// </summary>
        Spinner sppinerentrytype;
        /// <summary>
        /// Identifiers and display names received through the arguments. They are passed unchanged
        /// to the review fragment, and FK_DrawId and FK_DealerId also go to the database call on
        /// save.
        /// </summary>
        int FK_BetId;
        int FK_DrawId;
        string DrawName;
        int FK_DealerId;
        string DealerName;
        /// <summary>
        /// Countdown value. It starts from the RemainingTime argument and is decremented once a
        /// second by Timer_Elapsed on the UI thread. It is written back as RemainingTime when
        /// moving to the review fragment, so the next screen continues from the same point.
        /// </summary>
        TimeSpan time;
        /// <summary>
        /// Title button that shows the ticking countdown, the fixed text "UNB" when blocking is
        /// off, or "CLOSED" in dark red once the countdown reaches zero.
        /// </summary>
        Button txtTitle;
        /// <summary>
        /// Shows the starting credit minus the current grid total, or "N/A" when credit is
        /// unlimited. The shown value can go below zero for a moment before calculateAmount empties
        /// the box that went over the limit.
        /// </summary>
        Button textBalanceCreditPoints;

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a pool thread, which is why Timer_Elapsed posts
        /// its work to the UI thread. The timer is stopped before leaving for review, after a
        /// successful save, and when the countdown reaches zero.
        /// </summary>
        Timer timer;

        /// <summary>
        /// One box per number: txtNumber00–txtNumber99 for two-digit bets, txtNumber0–txtNumber9
        /// for single digits, and txtNumber000–txtNumber999 for the ten repeated-digit triples.
        /// Each box holds a whole-number amount as text, and an empty box means no bet on that
        /// number.
        /// </summary>
        EditText txtNumber01; EditText txtNumber02; EditText txtNumber03;
        EditText txtNumber04; EditText txtNumber05; EditText txtNumber06;
        EditText txtNumber07; EditText txtNumber08; EditText txtNumber09;
        EditText txtNumber10; EditText txtNumber11; EditText txtNumber12;
        EditText txtNumber13; EditText txtNumber14; EditText txtNumber15;
        EditText txtNumber16; EditText txtNumber17; EditText txtNumber18;
        EditText txtNumber19; EditText txtNumber20; EditText txtNumber21;
        EditText txtNumber22; EditText txtNumber23; EditText txtNumber24;
        EditText txtNumber25; EditText txtNumber26; EditText txtNumber27;
        EditText txtNumber28; EditText txtNumber29; EditText txtNumber30;
        EditText txtNumber31; EditText txtNumber32; EditText txtNumber33;
        EditText txtNumber34; EditText txtNumber35; EditText txtNumber36;
        EditText txtNumber37; EditText txtNumber38; EditText txtNumber39;
        EditText txtNumber40; EditText txtNumber41; EditText txtNumber42;
        EditText txtNumber43; EditText txtNumber44; EditText txtNumber45;
        EditText txtNumber46; EditText txtNumber47; EditText txtNumber48;
        EditText txtNumber49; EditText txtNumber50; EditText txtNumber51;
        EditText txtNumber52; EditText txtNumber53; EditText txtNumber54;
        EditText txtNumber55; EditText txtNumber56; EditText txtNumber57;
        EditText txtNumber58; EditText txtNumber59; EditText txtNumber60;
        EditText txtNumber61; EditText txtNumber62; EditText txtNumber63;
        EditText txtNumber64; EditText txtNumber65; EditText txtNumber66;
        EditText txtNumber67; EditText txtNumber68; EditText txtNumber69;
        EditText txtNumber70; EditText txtNumber71; EditText txtNumber72;
        EditText txtNumber73; EditText txtNumber74; EditText txtNumber75;
        EditText txtNumber76; EditText txtNumber77; EditText txtNumber78;
        EditText txtNumber79; EditText txtNumber80; EditText txtNumber81;
        EditText txtNumber82; EditText txtNumber83; EditText txtNumber84;
        EditText txtNumber85; EditText txtNumber86; EditText txtNumber87;
        EditText txtNumber88; EditText txtNumber89; EditText txtNumber90;
        EditText txtNumber91; EditText txtNumber92; EditText txtNumber93;
        EditText txtNumber94; EditText txtNumber95; EditText txtNumber96;
        EditText txtNumber97; EditText txtNumber98; EditText txtNumber99;
        EditText txtNumber00; EditText txtNumber1; EditText txtNumber2;
        EditText txtNumber3; EditText txtNumber4; EditText txtNumber5;
        EditText txtNumber6; EditText txtNumber7; EditText txtNumber8;
        EditText txtNumber9; EditText txtNumber0; EditText txtNumber111;
        EditText txtNumber222; EditText txtNumber333; EditText txtNumber444;
        EditText txtNumber555; EditText txtNumber666; EditText txtNumber777;
        EditText txtNumber888; EditText txtNumber999; EditText txtNumber000;


        /// <summary>
        /// Sheet settings from the arguments. commission, Basis and Multiple arrive as ints and are
        /// narrowed to bytes, so Convert.ToByte throws OverflowException for values outside 0–255.
        /// On save all four are copied into the calculation parameters, and on review all four are
        /// handed back out.
        /// </summary>
        byte commission;
        float MultipleHaruf;
        byte Basis;
        byte Multiple;

        /// <summary>
        /// Non-cancelable spinner dialog shown while a save runs. Once shown, it is hidden on every
        /// exit of the confirm handler: empty grid, finished database call, or any exception.
        /// </summary>
        ProgressDialog progress = null;

        /// <summary>
        /// When true, no credit checks run and the balance shows "N/A". When false, every entry
        /// path compares the would-be grid total with BalanceCreditPoints before accepting an
        /// amount.
        /// </summary>
        bool IsCreditUnlimited;
        /// <summary>
        /// Static, so one value is shared by every instance of this fragment and is overwritten by
        /// each OnCreateView. It is the credit available before any grid entries. The displayed
        /// balance is this value minus the grid total, and nothing here reduces the value itself.
        /// </summary>
        static int BalanceCreditPoints;
        /// <summary>
        /// Static like BalanceCreditPoints. When true the countdown runs; when false the title
        /// shows "UNB" and the timer never ticks.
        /// </summary>
        static bool IsBlockingActiveClient;
        /// <summary>
        /// Identify the sheet being edited. SheetNumber is passed to the database call on save, and
        /// all three values are handed on to the review fragment.
        /// </summary>
        int PK_SheetDetailsId;
        byte SheetNumber;
        string SheetDateTime;
        /// <summary>
        /// The one open pop-up dialog. Each show method replaces it with a new dialog, and each
        /// save or cancel method hides whatever it holds, so only the most recently opened pop-up
        /// can be closed through it.
        /// </summary>
        AlertDialog dialog;
        /// <summary>
        /// Inflated pop-up layouts, one per entry type. Each is assigned by its show method and
        /// read by the matching save method, so a save method must not run before its pop-up has
        /// been shown.
        /// </summary>
        View viewOpenGame;
        View viewJodi;
        View viewCrossing;
        View viewFromToNumberFregment;
        /// <summary>
        /// Only defers to the base class; all setup happens in OnCreateView, where the view exists.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        /// <summary>
        /// Builds the screen from the fragment arguments, and the order of steps matters. The root
        /// view and balance button come first, then the countdown is started or left idle, and the
        /// review handler is attached. Next all 120 boxes are bound and get their TextChanged
        /// handlers. Only then are the saved amounts written in, with IsDataLoad still true, so the
        /// initial fill does not run calculateAmount for each box.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The arguments must hold every key read below. The review handler writes exactly the
            // same set of keys, taking RemainingTime from the live countdown and
            // dictContestDetails from the current boxes.
            Bundle bundle = this.Arguments;
            FK_BetId = bundle.GetInt("FK_BetId");
            FK_DrawId = bundle.GetInt("FK_DrawId");
            DrawName = bundle.GetString("DrawName");
            FK_DealerId = bundle.GetInt("FK_DealerId");
            DealerName = bundle.GetString("DealerName");
            // Arguments are stored as ints and narrowed here; for example commission 5 stays 5,
            // while 300 would throw OverflowException and stop the view from being built.
            commission = Convert.ToByte(bundle.GetInt("commission"));
            MultipleHaruf = bundle.GetFloat("MultipleHaruf");
            Basis = Convert.ToByte(bundle.GetInt("Basis"));
            Multiple = Convert.ToByte(bundle.GetInt("Multiple"));
            IsCreditUnlimited = bundle.GetBoolean("IsCreditUnlimited");
            // Assigns the static field, so the latest fragment's credit value wins for every
            // instance.
            BalanceCreditPoints = bundle.GetInt("BalanceCreditPoints");
            IsBlockingActiveClient = bundle.GetBoolean("IsBlockingActiveClient");
            SheetNumber = Convert.ToByte(bundle.GetInt("SheetNumber"));
            PK_SheetDetailsId = bundle.GetInt("PK_SheetDetailsId");
            SheetDateTime = bundle.GetString("SheetDateTime");
            // The layout is inflated without attaching it to the container; the fragment manager
            // attaches the returned view itself.
            v = inflater.Inflate(Resource.Layout.EditEntriesOpenGamePlayFregment, container, false);
            textBalanceCreditPoints = v.FindViewById<Button>(Resource.Id.BalanceCreditPoints);
            // Placeholder that is replaced at once: limited credit shows the starting credit,
            // unlimited shows "N/A". Later only calculateAmount and setContestValuesInNubers
            // change it, and only when credit is limited.
            textBalanceCreditPoints.Text = "0";
            if (!IsCreditUnlimited) { textBalanceCreditPoints.Text = BalanceCreditPoints.ToString(); }
            else { textBalanceCreditPoints.Text = "N/A"; }

            // TimeSpan.Parse expects text such as "00:14:59" and throws FormatException otherwise.
            // The review handler stores the countdown with TimeSpan.ToString, which produces
            // exactly this form.
            string str = bundle.GetString("RemainingTime");
            TimeSpan remainingtime = TimeSpan.Parse(str);

            // Saved entries keyed by number text: "00"–"99" for two-digit boxes, "0"–"9" for
            // single digits and "000"–"999" for triples, each mapped to its amount. The review
            // button's lambda captures this same local and replaces it with a freshly built map.
            TreeMap dictContestDetails = new TreeMap();
            dictContestDetails = (TreeMap)bundle.GetSerializable("dictContestDetails");

            txtTitle = v.FindViewById<Button>(Resource.Id.txtGameTitle);
            ((AppCompatActivity)Activity).SupportActionBar.Title = DrawName + " | " +DealerName;
            time = remainingtime;
            // The timer is created in both branches, so later Stop calls always have an instance
            // to act on; it only ticks when blocking is active.
            timer = new System.Timers.Timer();
            if (IsBlockingActiveClient)
            {
                // Shows the starting value before the first tick. For example, "00:02:00" appears
                // first, then "00:01:59" one second later, and "CLOSED" after 120 ticks.
                txtTitle.Text = time.ToString();
                timer.Interval = 1000;
                timer.Elapsed += Timer_Elapsed;
                timer.Start();
            }
            else
            {
                // With blocking off there is no countdown: the title shows the fixed text "UNB",
                // and the timer, never started, stays idle.
                txtTitle.Text = "UNB";
                timer.Stop();
            }
            
            // The adapter lists entry types from the entry_array resource. spinner_ItemSelected
            // acts only on the four type texts in its switch and ignores every other item.
            sppinerentrytype = v.FindViewById<Spinner>(Resource.Id.sppinerentrytype);
            sppinerentrytype.ItemSelected += spinner_ItemSelected;
            var adapter = ArrayAdapter.CreateFromResource(
                    this.Context, Resource.Array.entry_array, Android.Resource.Layout.SimpleSpinnerItem);

            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            sppinerentrytype.Adapter = adapter;

            Button reviewJantri = v.FindViewById<Button>(Resource.Id.txtReviewJantri);
            // The underline flag is OR-ed into the existing paint flags, so the button's other
            // text styling is kept.
            reviewJantri.PaintFlags = reviewJantri.PaintFlags | PaintFlags.UnderlineText;
            // Moves to the review fragment. It stops the countdown so it does not tick while away,
            // then turns the current boxes into a new TreeMap. That map is passed along with every
            // argument this fragment received, with the remaining time taken from the live field.
            reviewJantri.Click += delegate
            {
                timer.Stop();
                // A new map, so amounts cleared since loading do not linger from the passed one;
                // only non-empty boxes become entries.
                dictContestDetails = new TreeMap();
                // txtNumber00 is listed first, so index i holds the box for two-digit number i,
                // although txtNumber00 is declared and bound among the single digits.
                EditText[] allNumbers01_99 = {
                   txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04,
                   txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09,
                   txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14,
                   txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19,
                   txtNumber20, txtNumber21, txtNumber22, txtNumber23, txtNumber24,
                   txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29,
                   txtNumber30, txtNumber31, txtNumber32, txtNumber33, txtNumber34,
                   txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39,
                   txtNumber40, txtNumber41, txtNumber42, txtNumber43, txtNumber44,
                   txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49,
                   txtNumber50, txtNumber51, txtNumber52, txtNumber53, txtNumber54,
                   txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59,
                   txtNumber60, txtNumber61, txtNumber62, txtNumber63, txtNumber64,
                   txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69,
                   txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74,
                   txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79,
                   txtNumber80, txtNumber81, txtNumber82, txtNumber83, txtNumber84,
                   txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89,
                   txtNumber90, txtNumber91, txtNumber92, txtNumber93, txtNumber94,
                   txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99 };
                EditText[] allNumbers0_9 = { txtNumber0, txtNumber1, txtNumber2, txtNumber3, txtNumber4, txtNumber5, txtNumber6, txtNumber7, txtNumber8, txtNumber9 };
                EditText[] allNumbers000_999 = { txtNumber000, txtNumber111, txtNumber222, txtNumber333, txtNumber444, txtNumber555, txtNumber666, txtNumber777, txtNumber888, txtNumber999 };


                // Two-digit keys are zero-padded: index 7 becomes "07" and index 42 stays "42", so
                // they never clash with the single-digit keys "0"–"9".
                for (int i = 0; i < allNumbers01_99.Length; i++)
                {
                    if (!string.IsNullOrEmpty(allNumbers01_99[i].Text))
                    {
                        if (i.ToString().Length == 1)
                        {
                            dictContestDetails.Put("0" + i.ToString(), allNumbers01_99[i].Text);
                        }
                        else
                        {
                            dictContestDetails.Put(i.ToString(), allNumbers01_99[i].Text);
                        }
                    }
                }
                // Single-digit keys are the bare digit; for example, index 4 gives "4".
                for (int i = 0; i < allNumbers0_9.Length; i++)
                {
                    if (!string.IsNullOrEmpty(allNumbers0_9[i].Text))
                    {
                        dictContestDetails.Put(i.ToString(), allNumbers0_9[i].Text);
                    }
                }
                // Triple keys repeat the digit three times: index 3 gives "333" and index 0 gives
                // "000".
                for (int i = 0; i < allNumbers000_999.Length; i++)
                {
                    if (!string.IsNullOrEmpty(allNumbers000_999[i].Text))
                    {
                        dictContestDetails.Put(i.ToString() + i.ToString() + i.ToString(), allNumbers000_999[i].Text);
                    }
                }

                // Mirrors the argument keys read in OnCreateView one for one, with int conversions
                // for the byte settings.
                Bundle bundleSend = new Bundle();
                bundleSend.PutInt("FK_BetId", FK_BetId);
                bundleSend.PutInt("FK_DrawId", FK_DrawId);
                bundleSend.PutString("DrawName", DrawName);
                bundleSend.PutInt("FK_DealerId", FK_DealerId);
                bundleSend.PutString("DealerName", DealerName);
                // Stored with TimeSpan.ToString, e.g. "00:09:41", so the receiving screen can
                // parse it back with TimeSpan.Parse.
                bundleSend.PutString("RemainingTime", time.ToString());
                // TreeMap is a Java serializable, so it can be put into the Bundle directly; its
                // keys are kept in sorted order.
                bundleSend.PutSerializable("dictContestDetails", dictContestDetails);
                bundleSend.PutInt("commission", (int)commission);
                bundleSend.PutFloat("MultipleHaruf", MultipleHaruf);
                bundleSend.PutInt("Basis", (int)Basis);
                bundleSend.PutInt("Multiple", (int)Multiple);
                bundleSend.PutInt("BalanceCreditPoints", BalanceCreditPoints);
                bundleSend.PutBoolean("IsCreditUnlimited", IsCreditUnlimited);
                bundleSend.PutBoolean("IsBlockingActiveClient", IsBlockingActiveClient);
                bundleSend.PutInt("SheetNumber",SheetNumber);
                bundleSend.PutInt("PK_SheetDetailsId",PK_SheetDetailsId);
                bundleSend.PutString("SheetDateTime", SheetDateTime);

                // Both screen flags are set on MainActivity before the transaction: the jantri
                // screen is marked inactive and the open-sheet screen active.
                MainActivity.IsJantriFregment = false;
                MainActivity.IsOpenSheetFregment = true;
                Fragment fragment = new EditEntriesOpenGamePlay();
                fragment.Arguments = bundleSend;
                // Replace, not add: this fragment leaves content_frame, and no back-stack entry is
                // recorded here.
                FragmentTransaction ft = FragmentManager.BeginTransaction();
                ft.Replace(Resource.Id.content_frame, fragment);
                ft.Commit();


            };
            // Binds each box to its layout id. These lookups must finish before the TextChanged
            // handlers below are attached and before setContestValuesInNubers reads the fields.
            txtNumber01 = v.FindViewById<EditText>(Resource.Id.txtNumber01); txtNumber02 = v.FindViewById<EditText>(Resource.Id.txtNumber02); txtNumber03 = v.FindViewById<EditText>(Resource.Id.txtNumber03);
            txtNumber04 = v.FindViewById<EditText>(Resource.Id.txtNumber04); txtNumber05 = v.FindViewById<EditText>(Resource.Id.txtNumber05); txtNumber06 = v.FindViewById<EditText>(Resource.Id.txtNumber06);
            txtNumber07 = v.FindViewById<EditText>(Resource.Id.txtNumber07); txtNumber08 = v.FindViewById<EditText>(Resource.Id.txtNumber08); txtNumber09 = v.FindViewById<EditText>(Resource.Id.txtNumber09);
            txtNumber10 = v.FindViewById<EditText>(Resource.Id.txtNumber10); txtNumber11 = v.FindViewById<EditText>(Resource.Id.txtNumber11); txtNumber12 = v.FindViewById<EditText>(Resource.Id.txtNumber12);
            txtNumber13 = v.FindViewById<EditText>(Resource.Id.txtNumber13); txtNumber14 = v.FindViewById<EditText>(Resource.Id.txtNumber14); txtNumber15 = v.FindViewById<EditText>(Resource.Id.txtNumber15);
            txtNumber16 = v.FindViewById<EditText>(Resource.Id.txtNumber16); txtNumber17 = v.FindViewById<EditText>(Resource.Id.txtNumber17); txtNumber18 = v.FindViewById<EditText>(Resource.Id.txtNumber18);
            txtNumber19 = v.FindViewById<EditText>(Resource.Id.txtNumber19); txtNumber20 = v.FindViewById<EditText>(Resource.Id.txtNumber20); txtNumber21 = v.FindViewById<EditText>(Resource.Id.txtNumber21);
            txtNumber22 = v.FindViewById<EditText>(Resource.Id.txtNumber22); txtNumber23 = v.FindViewById<EditText>(Resource.Id.txtNumber23); txtNumber24 = v.FindViewById<EditText>(Resource.Id.txtNumber24);
            txtNumber25 = v.FindViewById<EditText>(Resource.Id.txtNumber25); txtNumber26 = v.FindViewById<EditText>(Resource.Id.txtNumber26); txtNumber27 = v.FindViewById<EditText>(Resource.Id.txtNumber27);
            txtNumber28 = v.FindViewById<EditText>(Resource.Id.txtNumber28); txtNumber29 = v.FindViewById<EditText>(Resource.Id.txtNumber29); txtNumber30 = v.FindViewById<EditText>(Resource.Id.txtNumber30);
            txtNumber31 = v.FindViewById<EditText>(Resource.Id.txtNumber31); txtNumber32 = v.FindViewById<EditText>(Resource.Id.txtNumber32); txtNumber33 = v.FindViewById<EditText>(Resource.Id.txtNumber33);
            txtNumber34 = v.FindViewById<EditText>(Resource.Id.txtNumber34); txtNumber35 = v.FindViewById<EditText>(Resource.Id.txtNumber35); txtNumber36 = v.FindViewById<EditText>(Resource.Id.txtNumber36);
            txtNumber37 = v.FindViewById<EditText>(Resource.Id.txtNumber37); txtNumber38 = v.FindViewById<EditText>(Resource.Id.txtNumber38); txtNumber39 = v.FindViewById<EditText>(Resource.Id.txtNumber39);
            txtNumber40 = v.FindViewById<EditText>(Resource.Id.txtNumber40); txtNumber41 = v.FindViewById<EditText>(Resource.Id.txtNumber41); txtNumber42 = v.FindViewById<EditText>(Resource.Id.txtNumber42);
            txtNumber43 = v.FindViewById<EditText>(Resource.Id.txtNumber43); txtNumber44 = v.FindViewById<EditText>(Resource.Id.txtNumber44); txtNumber45 = v.FindViewById<EditText>(Resource.Id.txtNumber45);
            txtNumber46 = v.FindViewById<EditText>(Resource.Id.txtNumber46); txtNumber47 = v.FindViewById<EditText>(Resource.Id.txtNumber47); txtNumber48 = v.FindViewById<EditText>(Resource.Id.txtNumber48);
            txtNumber49 = v.FindViewById<EditText>(Resource.Id.txtNumber49); txtNumber50 = v.FindViewById<EditText>(Resource.Id.txtNumber50); txtNumber51 = v.FindViewById<EditText>(Resource.Id.txtNumber51);
            txtNumber52 = v.FindViewById<EditText>(Resource.Id.txtNumber52); txtNumber53 = v.FindViewById<EditText>(Resource.Id.txtNumber53); txtNumber54 = v.FindViewById<EditText>(Resource.Id.txtNumber54);
            txtNumber55 = v.FindViewById<EditText>(Resource.Id.txtNumber55); txtNumber56 = v.FindViewById<EditText>(Resource.Id.txtNumber56); txtNumber57 = v.FindViewById<EditText>(Resource.Id.txtNumber57);
            txtNumber58 = v.FindViewById<EditText>(Resource.Id.txtNumber58); txtNumber59 = v.FindViewById<EditText>(Resource.Id.txtNumber59); txtNumber60 = v.FindViewById<EditText>(Resource.Id.txtNumber60);
            txtNumber61 = v.FindViewById<EditText>(Resource.Id.txtNumber61); txtNumber62 = v.FindViewById<EditText>(Resource.Id.txtNumber62); txtNumber63 = v.FindViewById<EditText>(Resource.Id.txtNumber63);
            txtNumber64 = v.FindViewById<EditText>(Resource.Id.txtNumber64); txtNumber65 = v.FindViewById<EditText>(Resource.Id.txtNumber65); txtNumber66 = v.FindViewById<EditText>(Resource.Id.txtNumber66);
            txtNumber67 = v.FindViewById<EditText>(Resource.Id.txtNumber67); txtNumber68 = v.FindViewById<EditText>(Resource.Id.txtNumber68); txtNumber69 = v.FindViewById<EditText>(Resource.Id.txtNumber69);
            txtNumber70 = v.FindViewById<EditText>(Resource.Id.txtNumber70); txtNumber71 = v.FindViewById<EditText>(Resource.Id.txtNumber71); txtNumber72 = v.FindViewById<EditText>(Resource.Id.txtNumber72);
            txtNumber73 = v.FindViewById<EditText>(Resource.Id.txtNumber73); txtNumber74 = v.FindViewById<EditText>(Resource.Id.txtNumber74); txtNumber75 = v.FindViewById<EditText>(Resource.Id.txtNumber75);
            txtNumber76 = v.FindViewById<EditText>(Resource.Id.txtNumber76); txtNumber77 = v.FindViewById<EditText>(Resource.Id.txtNumber77); txtNumber78 = v.FindViewById<EditText>(Resource.Id.txtNumber78);
            txtNumber79 = v.FindViewById<EditText>(Resource.Id.txtNumber79); txtNumber80 = v.FindViewById<EditText>(Resource.Id.txtNumber80); txtNumber81 = v.FindViewById<EditText>(Resource.Id.txtNumber81);
            txtNumber82 = v.FindViewById<EditText>(Resource.Id.txtNumber82); txtNumber83 = v.FindViewById<EditText>(Resource.Id.txtNumber83); txtNumber84 = v.FindViewById<EditText>(Resource.Id.txtNumber84);
            txtNumber85 = v.FindViewById<EditText>(Resource.Id.txtNumber85); txtNumber86 = v.FindViewById<EditText>(Resource.Id.txtNumber86); txtNumber87 = v.FindViewById<EditText>(Resource.Id.txtNumber87);
            txtNumber88 = v.FindViewById<EditText>(Resource.Id.txtNumber88); txtNumber89 = v.FindViewById<EditText>(Resource.Id.txtNumber89); txtNumber90 = v.FindViewById<EditText>(Resource.Id.txtNumber90);
            txtNumber91 = v.FindViewById<EditText>(Resource.Id.txtNumber91); txtNumber92 = v.FindViewById<EditText>(Resource.Id.txtNumber92); txtNumber93 = v.FindViewById<EditText>(Resource.Id.txtNumber93);
            txtNumber94 = v.FindViewById<EditText>(Resource.Id.txtNumber94); txtNumber95 = v.FindViewById<EditText>(Resource.Id.txtNumber95); txtNumber96 = v.FindViewById<EditText>(Resource.Id.txtNumber96);
            txtNumber97 = v.FindViewById<EditText>(Resource.Id.txtNumber97); txtNumber98 = v.FindViewById<EditText>(Resource.Id.txtNumber98); txtNumber99 = v.FindViewById<EditText>(Resource.Id.txtNumber99);
            txtNumber00 = v.FindViewById<EditText>(Resource.Id.txtNumber00); txtNumber1 = v.FindViewById<EditText>(Resource.Id.txtNumber1); txtNumber2 = v.FindViewById<EditText>(Resource.Id.txtNumber2);
            txtNumber3 = v.FindViewById<EditText>(Resource.Id.txtNumber3); txtNumber4 = v.FindViewById<EditText>(Resource.Id.txtNumber4); txtNumber5 = v.FindViewById<EditText>(Resource.Id.txtNumber5);
            txtNumber6 = v.FindViewById<EditText>(Resource.Id.txtNumber6); txtNumber7 = v.FindViewById<EditText>(Resource.Id.txtNumber7); txtNumber8 = v.FindViewById<EditText>(Resource.Id.txtNumber8);
            txtNumber9 = v.FindViewById<EditText>(Resource.Id.txtNumber9); txtNumber0 = v.FindViewById<EditText>(Resource.Id.txtNumber0); txtNumber111 = v.FindViewById<EditText>(Resource.Id.txtNumber111);
            txtNumber222 = v.FindViewById<EditText>(Resource.Id.txtNumber222); txtNumber333 = v.FindViewById<EditText>(Resource.Id.txtNumber333); txtNumber444 = v.FindViewById<EditText>(Resource.Id.txtNumber444);
            txtNumber555 = v.FindViewById<EditText>(Resource.Id.txtNumber555); txtNumber666 = v.FindViewById<EditText>(Resource.Id.txtNumber666); txtNumber777 = v.FindViewById<EditText>(Resource.Id.txtNumber777);
            txtNumber888 = v.FindViewById<EditText>(Resource.Id.txtNumber888); txtNumber999 = v.FindViewById<EditText>(Resource.Id.txtNumber999); txtNumber000 = v.FindViewById<EditText>(Resource.Id.txtNumber000);
            // Captured by all 120 handlers. While true, text written by setContestValuesInNubers
            // does not trigger calculateAmount. It is cleared right after the initial fill, so
            // every later change recomputes the totals, including changes written by the pop-ups.
            bool IsDataLoad = true;
            // Each handler passes the box that changed, so calculateAmount can empty that box if
            // it pushes the total over the credit limit. All 120 handlers are the same except for
            // the box they are attached to.
            txtNumber01.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber02.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber03.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber04.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber05.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber06.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber07.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber08.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber09.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber10.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber11.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber12.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber13.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber14.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber15.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber16.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber17.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber18.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber19.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber20.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber21.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber22.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber23.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber24.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber25.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber26.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber27.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber28.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber29.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber30.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber31.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber32.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber33.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber34.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber35.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber36.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber37.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber38.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber39.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber40.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber41.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber42.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber43.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber44.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber45.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber46.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber47.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber48.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber49.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber50.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber51.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber52.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber53.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber54.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber55.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber56.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber57.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber58.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber59.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber60.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber61.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber62.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber63.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber64.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber65.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber66.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber67.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber68.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber69.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber70.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber71.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber72.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber73.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber74.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber75.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber76.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber77.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber78.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber79.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber80.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber81.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber82.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber83.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber84.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber85.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber86.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber87.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber88.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber89.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber90.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber91.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber92.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber93.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber94.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber95.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber96.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber97.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber98.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber99.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            // txtNumber00 is bound with the single digits above, but it belongs to the two-digit
            // grid at index 0 and is saved with bet type 1.
            txtNumber00.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            // Single-digit boxes recompute in the same way; on save they become rows with bet type
            // 2.
            txtNumber1.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber2.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber3.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber4.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber5.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber6.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber7.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber8.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber9.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber0.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            // Triple boxes recompute in the same way; on save they become rows with bet type 3.
            txtNumber111.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber222.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber333.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber444.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber555.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber666.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber777.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber888.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber999.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            txtNumber000.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                if (!IsDataLoad) { calculateAmount((EditText)sender); }
            };
            // Writes the saved amounts into the boxes and sets the total and balance directly,
            // since calculateAmount stays suppressed during this call.
            setContestValuesInNubers(dictContestDetails);
            // From here on, every text change in any box, typed or written by a pop-up, runs
            // calculateAmount.
            IsDataLoad = false;

            Button btnSave = v.FindViewById<Button>(Resource.Id.btnSave);
            // Asks for confirmation first: all of the work runs in the async CONFIRM handler, and
            // CANCEL only closes the dialog. The outer try covers building and showing the dialog;
            // the awaited work has its own try inside the handler.
            btnSave.Click += delegate {
                try
                {
                    new Android.Support.V7.App.AlertDialog.Builder(this.Context)
                    .SetPositiveButton("CONFIRM", async (sent, args) =>
                    {
                        // A fixed demo account, compared without regard to case through ToUpper,
                        // is refused before any progress dialog or database work begins.
                        if (MainActivity.UserId.ToUpper() == "VELSAVO")
                        {
                            Toasty.Error(this.Context, "This User Account is for DEMO Perpose. Ask VelsaVo for Registration.", ToastLength.Long).Show();
                            return;
                        }
                        // The progress dialog is non-cancelable, so the user cannot act on the
                        // screen until one of the paths below hides it.
                        progress = new ProgressDialog(this.Context);
                        progress.Indeterminate = true;
                        progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                        progress.SetMessage("Your transection is being processed, please wait...");
                        progress.SetCancelable(false);
                        progress.Show();
                        try
                        {

                        // Awaited, so the UI thread is not blocked while rows are built. The table
                        // has one row per non-empty box, and an empty grid stops here with an
                        // error.
                        DataTable dt = await getBetEntriesInDatatable();
                        if (dt.Rows.Count <= 0)
                        {
                            Toasty.Error(this.Context, "Please do entry to submit.", ToastLength.Long).Show();
                            progress.Hide();
                            return;
                        }
                        // One dictionary per bet group, filled by
                        // CalculationClass.JodiJodiCutCrossing from the entry table. The last
                        // argument is a code from 1 to 7, and codes 6 and 7 both fill
                        // CrossingBetValues.
                        Dictionary<byte, double> SingleBetValues = new Dictionary<byte, double>();
                        Dictionary<byte, double> HarufAndarBetValues = new Dictionary<byte, double>();
                        Dictionary<byte, double> HarufBaharBetValues = new Dictionary<byte, double>();
                        Dictionary<byte, double> JodiBetValues = new Dictionary<byte, double>();
                        Dictionary<byte, double> JodiCutBetValues = new Dictionary<byte, double>();
                        Dictionary<byte, double> CrossingBetValues = new Dictionary<byte, double>();

                        CalculationClass.JodiJodiCutCrossing(dt, SingleBetValues, 1);
                        CalculationClass.JodiJodiCutCrossing(dt, HarufAndarBetValues, 2);
                        CalculationClass.JodiJodiCutCrossing(dt, HarufBaharBetValues, 3);
                        CalculationClass.JodiJodiCutCrossing(dt, JodiBetValues, 4);
                        CalculationClass.JodiJodiCutCrossing(dt, JodiCutBetValues, 5);
                        CalculationClass.JodiJodiCutCrossing(dt, CrossingBetValues, 6);
                        CalculationClass.JodiJodiCutCrossing(dt, CrossingBetValues, 7);

                        // Bundles the grouped values, the raw entry table and the sheet settings
                        // for CalculationClass.CalculationBetValuesOpenSheet.
                        CalculationDetailsParamModelOpenSheet CalculationDetailsParam = new CalculationDetailsParamModelOpenSheet();

                        CalculationDetailsParam.SingleBetValues = SingleBetValues;
                        CalculationDetailsParam.HarufAndarBetValues = HarufAndarBetValues;
                        CalculationDetailsParam.HarufBaharBetValues = HarufBaharBetValues;
                        CalculationDetailsParam.JodiBetValues = JodiBetValues;
                        CalculationDetailsParam.JodiCutBetValues = JodiCutBetValues;
                        CalculationDetailsParam.CrossingBetValues = CrossingBetValues;
                        CalculationDetailsParam.DT_Entries = dt;
                        CalculationDetailsParam.multiple = Multiple;
                        // The stored value is scaled by 10 here; for example, 9.5 becomes 95.
                        CalculationDetailsParam.MultipleHaruf = MultipleHaruf * 10;
                        CalculationDetailsParam.commission = commission;
                        CalculationDetailsParam.basis = Basis;
                        // TotalBet is read back from the total button, so it equals the sum that
                        // calculateAmount or setContestValuesInNubers last wrote there.
                        CalculationDetailsParam.TotalBet = Convert.ToInt32(v.FindViewById<Button>(Resource.Id.txtTotalAmount).Text);
                        // The returned string is the payload for the database call below. That
                        // call also receives the draw and dealer ids, the user details held on
                        // MainActivity, the sheet number, the commission and the total.
                        string Lastresult = CalculationClass.CalculationBetValuesOpenSheet(CalculationDetailsParam, false);

                        String LstSaveResult = await sqlDatabaseClass.BetDetailsAndCalculationInsertUpdateAndroidAppWithCreditLimit(FK_DrawId, FK_DealerId, Lastresult,
                        Basis, MainActivity.isAdmin, MainActivity.IsJobUser, MainActivity.IsDealerUser, MainActivity.FK_Uid, MainActivity.userName, SheetNumber, false, commission, CalculationDetailsParam.TotalBet);
                        // Hidden before the reply is inspected, so the success or error toast
                        // appears without the spinner over it.
                        progress.Hide();

                        // The reply is read as "message|status": status "1" is success, and the
                        // message part is shown in both cases. A reply without a '|' makes
                        // ElementAt(1) throw, which lands in the catch below and is shown as an
                        // error.
                        if (LstSaveResult.Split('|').ElementAt(1) == "1")
                        {
                            // On success the countdown stops, both screen flags are cleared, and
                            // the contest list replaces this fragment in content_frame.
                            timer.Stop();
                            MainActivity.IsJantriFregment = false;
                            MainActivity.IsOpenSheetFregment = false;
                            Toasty.Success(this.Context, LstSaveResult.Split('|').ElementAt(0), ToastLength.Long).Show();
                            Fragment fragment = new ContestListForEditEntries();
                            FragmentTransaction ft1 = FragmentManager.BeginTransaction();
                            ft1.Replace(Resource.Id.content_frame, fragment);
                            ft1.Commit();
                        }
                        else
                        {
                            // On any other status the sheet stays on screen with the entered
                            // amounts, so the user can adjust and submit again.
                            Toasty.Error(this.Context, LstSaveResult.Split('|').ElementAt(0), ToastLength.Long).Show();
                        }
                        // Forces a full garbage collection after each completed save attempt.
                        System.GC.Collect();
                        }
                        catch (Exception ex)
                        {
                            // Any failure after the progress dialog is shown, whether from
                            // building the table, the calculation or the database call, hides the
                            // dialog and shows the exception message.
                            progress.Hide();
                            Toasty.Error(this.Context, ex.Message.ToString(), ToastLength.Long).Show();
                        }
                    })
                    .SetNegativeButton("CANCEL", (sent, args) =>
                    {

                    })
                    .SetMessage("Do you want to submit?")
                    .SetTitle("Transection Alert")
                    .SetCancelable(false)
                    .SetIcon(Android.Resource.Drawable.IcDialogAlert)
                    .Show();
                }
                catch (Exception ex)
                {
                    Toasty.Error(this.Context, ex.Message.ToString(), ToastLength.Long).Show();
                }
            };
            // Puts the cursor in box 01, so typing starts at the top of the grid.
            txtNumber01.RequestFocus();
            return v;
        }

        /// <summary>
        /// Turns the grid into a table with one row per non-empty box: Number, Amount, and
        /// BetTypeId 1 for two-digit, 2 for single and 3 for triple boxes. Number holds the array
        /// index without padding, so "5" can appear under all three types and only BetTypeId tells
        /// them apart; for a triple box, index 5 stands for 555. The work runs inside Task.Run and
        /// is awaited by the save handler.
        /// </summary>
        Task<DataTable> getBetEntriesInDatatable()
        {
            return Task.Run(() => {
                EditText[] allNumbers01_99 = {
                   txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04,
                   txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09,
                   txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14,
                   txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19,
                   txtNumber20, txtNumber21, txtNumber22, txtNumber23, txtNumber24,
                   txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29,
                   txtNumber30, txtNumber31, txtNumber32, txtNumber33, txtNumber34,
                   txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39,
                   txtNumber40, txtNumber41, txtNumber42, txtNumber43, txtNumber44,
                   txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49,
                   txtNumber50, txtNumber51, txtNumber52, txtNumber53, txtNumber54,
                   txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59,
                   txtNumber60, txtNumber61, txtNumber62, txtNumber63, txtNumber64,
                   txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69,
                   txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74,
                   txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79,
                   txtNumber80, txtNumber81, txtNumber82, txtNumber83, txtNumber84,
                   txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89,
                   txtNumber90, txtNumber91, txtNumber92, txtNumber93, txtNumber94,
                   txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99 };
                EditText[] allNumbers0_9 = { txtNumber0, txtNumber1, txtNumber2, txtNumber3, txtNumber4, txtNumber5, txtNumber6, txtNumber7, txtNumber8, txtNumber9 };
                EditText[] allNumbers000_999 = { txtNumber000, txtNumber111, txtNumber222, txtNumber333, txtNumber444, txtNumber555, txtNumber666, txtNumber777, txtNumber888, txtNumber999 };

                // Amount is typed as double; the int values added below are converted by the
                // DataTable when each row is stored.
                DataTable dt = new DataTable();
                dt.Columns.Add("Number", typeof(string));
                dt.Columns.Add("Amount", typeof(double));
                dt.Columns.Add("BetTypeId", typeof(byte));
                // Convert.ToInt32 throws FormatException on text that is not a whole number. The
                // exception surfaces through the awaited task into the save handler's catch.
                for (int i = 0; i < allNumbers01_99.Length; i++)
                {
                    if (!string.IsNullOrEmpty(allNumbers01_99[i].Text))
                    {
                        // Two-digit box 07 is stored as Number "7", not "07", with BetTypeId 1.
                        dt.Rows.Add(i.ToString(), Convert.ToInt32(allNumbers01_99[i].Text), 1);
                    }
                }
                for (int i = 0; i < allNumbers0_9.Length; i++)
                {
                    if (!string.IsNullOrEmpty(allNumbers0_9[i].Text))
                    {
                        dt.Rows.Add(i.ToString(), Convert.ToInt32(allNumbers0_9[i].Text), 2);
                    }
                }
                for (int i = 0; i < allNumbers000_999.Length; i++)
                {
                    if (!string.IsNullOrEmpty(allNumbers000_999[i].Text))
                    {
                        // Triple box 444 is stored as Number "4" with BetTypeId 3; the digit is
                        // not repeated here as it is in the review map keys.
                        dt.Rows.Add(i.ToString(), Convert.ToInt32(allNumbers000_999[i].Text), 3);
                    }
                }
                return dt;
            });

        }

        /// <summary>
        /// Recomputes the grid total from all 120 boxes on every change rather than adjusting it,
        /// so it stays correct however many boxes change. With limited credit it also refreshes the
        /// balance. If the changed box is non-empty and the total now exceeds the credit, it
        /// empties that box. Emptying raises TextChanged again, which reruns this method without
        /// that amount.
        /// </summary>
        void calculateAmount(EditText editText)
        {
            try
            {
                // The total button is looked up through the root view on each call, so this only
                // works after OnCreateView has set v.
                Button txtTotalAmount = v.FindViewById<Button>(Resource.Id.txtTotalAmount);
                EditText[] allNumbers01_99 = {
                       txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04,
                       txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09,
                       txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14,
                       txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19,
                       txtNumber20, txtNumber21, txtNumber22, txtNumber23, txtNumber24,
                       txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29,
                       txtNumber30, txtNumber31, txtNumber32, txtNumber33, txtNumber34,
                       txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39,
                       txtNumber40, txtNumber41, txtNumber42, txtNumber43, txtNumber44,
                       txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49,
                       txtNumber50, txtNumber51, txtNumber52, txtNumber53, txtNumber54,
                       txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59,
                       txtNumber60, txtNumber61, txtNumber62, txtNumber63, txtNumber64,
                       txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69,
                       txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74,
                       txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79,
                       txtNumber80, txtNumber81, txtNumber82, txtNumber83, txtNumber84,
                       txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89,
                       txtNumber90, txtNumber91, txtNumber92, txtNumber93, txtNumber94,
                       txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99 };
                EditText[] allNumbers0_9 = { txtNumber0, txtNumber1, txtNumber2, txtNumber3, txtNumber4, txtNumber5, txtNumber6, txtNumber7, txtNumber8, txtNumber9 };
                EditText[] allNumbers000_999 = { txtNumber000, txtNumber111, txtNumber222, txtNumber333, txtNumber444, txtNumber555, txtNumber666, txtNumber777, txtNumber888, txtNumber999 };

                // Example: credit 500 and other boxes totaling 480. Typing 50 gives total 530,
                // balance -30 and an error. The box is then emptied, and the rerun shows total 480
                // and balance 20.
                int total = 0;
                for (int i = 0; i < allNumbers01_99.Length; i++)
                {
                    if (!string.IsNullOrEmpty(allNumbers01_99[i].Text))
                    {
                        total += Convert.ToInt32(allNumbers01_99[i].Text);
                    }
                }
                for (int i = 0; i < allNumbers0_9.Length; i++)
                {
                    if (!string.IsNullOrEmpty(allNumbers0_9[i].Text))
                    {
                        total += Convert.ToInt32(allNumbers0_9[i].Text);
                    }
                }
                for (int i = 0; i < allNumbers000_999.Length; i++)
                {
                    if (!string.IsNullOrEmpty(allNumbers000_999[i].Text))
                    {
                        total += Convert.ToInt32(allNumbers000_999[i].Text);
                    }
                }
                // The total is written before the credit check, so it briefly includes an amount
                // that may be removed just below.
                txtTotalAmount.Text = total.ToString();
                if (!IsCreditUnlimited)
                {
                    // The button is fetched again here, although the same field was already set in
                    // OnCreateView.
                    textBalanceCreditPoints = v.FindViewById<Button>(Resource.Id.BalanceCreditPoints);
                    textBalanceCreditPoints.Text = (Convert.ToInt32(BalanceCreditPoints.ToString()) - Convert.ToInt32(total.ToString())).ToString();
                    // The non-empty test means that deleting a box's text never raises the error,
                    // even if the total is still above the credit.
                    if (!string.IsNullOrEmpty(editText.Text) && Convert.ToInt32(txtTotalAmount.Text) > BalanceCreditPoints)
                    {
                        Toasty.Error(this.Context, "You are exeeding your credit limit. Please check your credit", ToastLength.Long).Show();
                        // Emptying the box re-enters this method through TextChanged, and that
                        // rerun restores the total and balance without this amount.
                        editText.Text = string.Empty;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Parse errors, such as text that is not a whole number or one too large for an
                // int, are shown as an error toast and the box keeps its text.
                Toasty.Error(this.Context, ex.Message.ToString(), ToastLength.Long).Show();
            }
            // Forces a garbage collection after every recalculation, whether or not an error
            // occurred.
            System.GC.Collect();
        }

        /// <summary>
        /// Fills every box from the map, writing an empty string where a key is missing, so no box
        /// keeps an old amount. It then totals the boxes and updates the total and balance buttons.
        /// Keys follow the review handler's scheme: zero-padded two-digit keys, bare single digits
        /// and repeated-digit triples. It is called while IsDataLoad is true, so these writes do
        /// not trigger calculateAmount and no credit check runs on the loaded amounts.
        /// </summary>
        void setContestValuesInNubers(TreeMap dictContestDetails)
        {
            EditText[] allNumbers01_99 = {
                   txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04,
                   txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09,
                   txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14,
                   txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19,
                   txtNumber20, txtNumber21, txtNumber22, txtNumber23, txtNumber24,
                   txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29,
                   txtNumber30, txtNumber31, txtNumber32, txtNumber33, txtNumber34,
                   txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39,
                   txtNumber40, txtNumber41, txtNumber42, txtNumber43, txtNumber44,
                   txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49,
                   txtNumber50, txtNumber51, txtNumber52, txtNumber53, txtNumber54,
                   txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59,
                   txtNumber60, txtNumber61, txtNumber62, txtNumber63, txtNumber64,
                   txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69,
                   txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74,
                   txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79,
                   txtNumber80, txtNumber81, txtNumber82, txtNumber83, txtNumber84,
                   txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89,
                   txtNumber90, txtNumber91, txtNumber92, txtNumber93, txtNumber94,
                   txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99 };
            EditText[] allNumbers0_9 = { txtNumber0, txtNumber1, txtNumber2, txtNumber3, txtNumber4, txtNumber5, txtNumber6, txtNumber7, txtNumber8, txtNumber9 };
            EditText[] allNumbers000_999 = { txtNumber000, txtNumber111, txtNumber222, txtNumber333, txtNumber444, txtNumber555, txtNumber666, txtNumber777, txtNumber888, txtNumber999 };

            for (int i = 0; i < allNumbers01_99.Count(); i++)
            {
                // Pads one-digit indexes to match the map keys: index 7 gives "07", and index 23
                // stays "23".
                string mystr = i.ToString().Length > 1 ? i.ToString() : "0" + i.ToString();
                // Get returns a Java object, and ToString gives back the amount text that was put
                // in.
                allNumbers01_99[i].Text = dictContestDetails.ContainsKey(mystr) ? dictContestDetails.Get(mystr).ToString() : "";
            }
            for (int i = 0; i < allNumbers0_9.Count(); i++)
            {
                string mystr = i.ToString();
                allNumbers0_9[i].Text = dictContestDetails.ContainsKey(mystr) ? dictContestDetails.Get(mystr).ToString() : "";
            }
            for (int i = 0; i < allNumbers000_999.Count(); i++)
            {
                // Index 2 looks up "222", index 0 looks up "000".
                string mystr = i.ToString() + i.ToString() + i.ToString();
                allNumbers000_999[i].Text = dictContestDetails.ContainsKey(mystr) ? dictContestDetails.Get(mystr).ToString() : "";
            }
            // The total is summed from the box texts just written, not from the map, so it matches
            // exactly what the boxes show.
            int total = 0;
            for (int i = 0; i < allNumbers01_99.Length; i++)
            {
                if (!string.IsNullOrEmpty(allNumbers01_99[i].Text))
                {
                    total += Convert.ToInt32(allNumbers01_99[i].Text);
                }
            }
            for (int i = 0; i < allNumbers0_9.Length; i++)
            {
                if (!string.IsNullOrEmpty(allNumbers0_9[i].Text))
                {
                    total += Convert.ToInt32(allNumbers0_9[i].Text);
                }
            }
            for (int i = 0; i < allNumbers000_999.Length; i++)
            {
                if (!string.IsNullOrEmpty(allNumbers000_999[i].Text))
                {
                    total += Convert.ToInt32(allNumbers000_999[i].Text);
                }
            }
            Button txtTotalAmount = v.FindViewById<Button>(Resource.Id.txtTotalAmount);
            txtTotalAmount.Text = total.ToString();
            if (!IsCreditUnlimited)
            {
                // Balance shown is the starting credit minus the loaded total, e.g. 1000 − 350 =
                // 650; it is left as "N/A" when credit is unlimited.
                textBalanceCreditPoints.Text = (Convert.ToInt32(BalanceCreditPoints.ToString()) - total).ToString();
            }

            // Forces a garbage collection once the initial fill is done.
            System.GC.Collect();
        }
        /// <summary>
        /// Opens the pop-up for the chosen entry type, first moving the spinner back to position 0.
        /// That way, choosing the same type again later counts as a new selection and raises
        /// ItemSelected again. Any other item text falls through the switch and does nothing.
        /// </summary>
        private void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            string type = spinner.SelectedItem.ToString();
            switch (type)
            {
                case "JODA":
                    spinner.SetSelection(0);
                    showJodiPopUp();
                    break;
                case "CROSS":
                    spinner.SetSelection(0);
                    showCrossingPopUp();
                    break;
                case "FROM-TO":
                    spinner.SetSelection(0);
                    showfromToNumberPopUp();
                    break;
                case "OPEN GAME":
                    spinner.SetSelection(0);
                    showOpenGamePopUp();
                    break;
            }
        }

        /// <summary>
        /// Inflates a fresh open-game layout into viewOpenGame, so the pop-up always opens empty.
        /// OK is wired to saveOpenGame, with errors shown as a toast, and Cancel only hides the
        /// dialog. The new dialog replaces whatever the shared dialog field held.
        /// </summary>
        void showOpenGamePopUp()
        {
            Android.App.AlertDialog.Builder dialogBuilder = new Android.App.AlertDialog.Builder(this.Context);
            viewOpenGame = base.LayoutInflater.Inflate(Resource.Layout.OpenGameFregment, null);

            EditText txtSeriesNumber = viewOpenGame.FindViewById<EditText>(Resource.Id.txtOpenGameNumber);
            EditText txtOpenGameAmount = viewOpenGame.FindViewById<EditText>(Resource.Id.txtOpenGameAmount);
            Button btnSave = viewOpenGame.FindViewById<Button>(Resource.Id.btnOpenGameOk);
            Button btnCancle = viewOpenGame.FindViewById<Button>(Resource.Id.btnOpenGameCancle);
            btnSave.Click += delegate
            {
                try
                {
                    saveOpenGame();
                }
                catch (Exception ex)
                {
                    Toasty.Error(this.Context, ex.Message.ToString(), ToastLength.Long).Show();
                }
            };

            btnCancle.Click += delegate
            {
                cancleOpenGame();
            };

            dialogBuilder.SetView(viewOpenGame);
            dialog = dialogBuilder.Create();
            // Not cancelable: back or an outside tap does not close it, so only OK with valid
            // input, or Cancel, hides it.
            dialog.SetCancelable(false);
            dialog.Show();
        }

        /// <summary>
        /// Adds one amount to each two-digit number written back to back in a single string. The
        /// text is cut into pairs: "123456" gives 12, 34 and 56, and at amount 10 the entry costs 3
        /// × 10 = 30. A repeated pair adds again, so "1212" puts 20 on box 12.
        /// </summary>
        void saveOpenGame()
        {
            EditText txtOpenGameNumber = viewOpenGame.FindViewById<EditText>(Resource.Id.txtOpenGameNumber);
            EditText txtOpenGameAmount = viewOpenGame.FindViewById<EditText>(Resource.Id.txtOpenGameAmount);
            // Number and amount are both required; each failed check keeps the pop-up open and
            // moves focus to the field that needs input.
            if (string.IsNullOrEmpty(txtOpenGameNumber.Text))
            {
                Toasty.Error(this.Context, "Enter Number.", ToastLength.Long).Show();
                txtOpenGameNumber.RequestFocus();
                return;
            }
            if (string.IsNullOrEmpty(txtOpenGameAmount.Text))
            {
                Toasty.Error(this.Context, "Enter Amount.", ToastLength.Long).Show();
                txtOpenGameAmount.RequestFocus();
                return;
            }
            // Odd lengths are refused, so every piece is exactly two characters; for example,
            // "123" is rejected with the jodi message.
            if (txtOpenGameNumber.Text.Length % 2 != 0)
            {
                Toasty.Error(this.Context, "Number must be in Jodi.", ToastLength.Long).Show();
                txtOpenGameNumber.RequestFocus();
                return;
            }

            // Splits the text into pieces of two. The piece count is (length + 1) / 2, and
            // Math.Min trims a last odd piece, which cannot occur after the check above.
            var resullist = Enumerable
                .Range(0, (txtOpenGameNumber.Text.Length + 2 - 1) / 2)
                .Select(i => txtOpenGameNumber.Text.Substring(i * 2, Math.Min(txtOpenGameNumber.Text.Length - i * 2, 2)))
                .ToArray();

            // Cost is pairs times amount: eight characters at amount 25 gives 4 × 25 = 100.
            int total = (txtOpenGameNumber.Text.Length / 2) * Convert.ToInt32(txtOpenGameAmount.Text);

            if (!IsCreditUnlimited)
            {
                Button txtTotalAmount2 = v.FindViewById<Button>(Resource.Id.txtTotalAmount);

                // Rejects the whole entry if the current grid total plus this cost would exceed
                // the credit. For example, credit 500, total 480 and cost 30 give 510 > 500, so
                // nothing is added. A sum exactly equal to the credit is accepted.
                if ( (total + Convert.ToInt32(txtTotalAmount2.Text)) > BalanceCreditPoints)
                {
                    // The message shows the balance already net of the grid, followed by this
                    // entry's cost alone.
                    Toasty.Error(this.Context, "You have " + textBalanceCreditPoints.Text + " Credit point left." + "Entering: " + total.ToString(), ToastLength.Long).Show();
                    return;
                }
            }

            EditText[] allNumbers01_99 = {
                   txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04,
                   txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09,
                   txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14,
                   txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19,
                   txtNumber20, txtNumber21, txtNumber22, txtNumber23, txtNumber24,
                   txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29,
                   txtNumber30, txtNumber31, txtNumber32, txtNumber33, txtNumber34,
                   txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39,
                   txtNumber40, txtNumber41, txtNumber42, txtNumber43, txtNumber44,
                   txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49,
                   txtNumber50, txtNumber51, txtNumber52, txtNumber53, txtNumber54,
                   txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59,
                   txtNumber60, txtNumber61, txtNumber62, txtNumber63, txtNumber64,
                   txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69,
                   txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74,
                   txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79,
                   txtNumber80, txtNumber81, txtNumber82, txtNumber83, txtNumber84,
                   txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89,
                   txtNumber90, txtNumber91, txtNumber92, txtNumber93, txtNumber94,
                   txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99 };

            // Each pair indexes the two-digit array directly. A pair that is not two digits makes
            // Convert.ToInt32 throw, which the OK handler shows as a toast; pairs handled before
            // it keep their added amounts.
            foreach (var lst in resullist.ToArray())
            {
                int lsttos = Convert.ToInt32(lst);
                // An empty box takes the typed amount as is; otherwise the two amounts are added,
                // e.g. 20 + 10 gives "30". Each write raises TextChanged, so calculateAmount
                // refreshes the total and balance after every box.
                allNumbers01_99[lsttos].Text = string.IsNullOrEmpty(allNumbers01_99[lsttos].Text) ? txtOpenGameAmount.Text : (Convert.ToInt32(allNumbers01_99[lsttos].Text) + Convert.ToInt32(txtOpenGameAmount.Text)).ToString();
            }
            // Hiding closes the pop-up; the next show call creates a new dialog and layout.
            dialog.Hide();
        }

        private void cancleOpenGame()
        {
            dialog.Hide();
        }

        /// <summary>
        /// Adds the amount to every two-digit number formed by taking the typed digits in ordered
        /// pairs, first digit i and second digit j. chkJodisetAPoint decides whether pairs of equal
        /// digits are included.
        /// </summary>
        private void saveJodi()
        {
            EditText txtJodiNumber = viewJodi.FindViewById<EditText>(Resource.Id.txtJodiNumber);
            EditText txtJodiAmount = viewJodi.FindViewById<EditText>(Resource.Id.txtJodiAmount);
            CheckBox chkJodiAPoint = viewJodi.FindViewById<CheckBox>(Resource.Id.chkJodisetAPoint);
            if (string.IsNullOrEmpty(txtJodiNumber.Text))
            {
                Toasty.Error(this.Context, "Enter Number.", ToastLength.Long).Show();
                txtJodiNumber.RequestFocus();
                return;
            }
            if (string.IsNullOrEmpty(txtJodiAmount.Text))
            {
                Toasty.Error(this.Context, "Enter Amount.", ToastLength.Long).Show();
                txtJodiAmount.RequestFocus();
                return;
            }

            // The same nested loops run twice: once to price the entry for the credit check, and
            // once to write the boxes, so cost and writes always match.
            string str = txtJodiNumber.Text;

            if (!IsCreditUnlimited)
            {
                int total = 0;
                // Unchecked, every ordered pair counts, including a digit with itself. "123" gives
                // 11, 12, 13, 21, 22, 23, 31, 32 and 33, so the cost is 9 × amount.
                if (chkJodiAPoint.Checked == false)
                {
                    for (int i = 0; i < str.Length; i++)
                    {
                        for (int j = 0; j < str.Length; j++)
                        {
                            total += Convert.ToInt32(txtJodiAmount.Text);
                        }
                    }
                }
                else if (chkJodiAPoint.Checked == true)
                {
                    // Checked, pairs of equal digits are skipped: "123" gives 12, 13, 21, 23, 31
                    // and 32, so the cost is 6 × amount.
                    for (int i = 0; i < str.Length; i++)
                    {
                        for (int j = 0; j < str.Length; j++)
                        {
                            // Characters are compared, not positions, so a repeated digit is
                            // skipped against its twin too. "112" gives 12, 12, 21 and 21, i.e. 4
                            // × amount, with boxes 12 and 21 each getting twice the amount.
                            if (str[i].ToString() != str[j].ToString())
                            {
                                total += Convert.ToInt32(txtJodiAmount.Text);
                            }
                        }
                    }
                }
                Button txtTotalAmount2 = v.FindViewById<Button>(Resource.Id.txtTotalAmount);

                // Same limit rule as the other pop-ups: the current grid total plus this cost must
                // not exceed the credit, or nothing is written.
                if ( (total + Convert.ToInt32(txtTotalAmount2.Text)) > BalanceCreditPoints)
                {
                    Toasty.Error(this.Context, "You have " + textBalanceCreditPoints.Text + " Credit point left." + "Entering: " + total.ToString(), ToastLength.Long).Show();
                    return;
                }
            }

            EditText[] allNumbers01_99 = {
                   txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04,
                   txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09,
                   txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14,
                   txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19,
                   txtNumber20, txtNumber21, txtNumber22, txtNumber23, txtNumber24,
                   txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29,
                   txtNumber30, txtNumber31, txtNumber32, txtNumber33, txtNumber34,
                   txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39,
                   txtNumber40, txtNumber41, txtNumber42, txtNumber43, txtNumber44,
                   txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49,
                   txtNumber50, txtNumber51, txtNumber52, txtNumber53, txtNumber54,
                   txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59,
                   txtNumber60, txtNumber61, txtNumber62, txtNumber63, txtNumber64,
                   txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69,
                   txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74,
                   txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79,
                   txtNumber80, txtNumber81, txtNumber82, txtNumber83, txtNumber84,
                   txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89,
                   txtNumber90, txtNumber91, txtNumber92, txtNumber93, txtNumber94,
                   txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99 };
            if (chkJodiAPoint.Checked == false)
            {
                for (int i = 0; i < str.Length; i++)
                {
                    for (int j = 0; j < str.Length; j++)
                    {
                        // Two characters form the index, e.g. '3' and '7' give 37. A non-digit
                        // character makes Convert.ToInt32 throw, which the OK handler shows as a
                        // toast.
                        int convertnumber = Convert.ToInt32(str[i].ToString() + str[j].ToString());
                        // Adds to any amount already in the box, and the write triggers
                        // calculateAmount through TextChanged.
                        allNumbers01_99[convertnumber].Text = string.IsNullOrEmpty(allNumbers01_99[convertnumber].Text) ? txtJodiAmount.Text : (Convert.ToInt32(allNumbers01_99[convertnumber].Text) + Convert.ToInt32(txtJodiAmount.Text)).ToString();
                    }
                }
            }
            else if (chkJodiAPoint.Checked == true)
            {
                for (int i = 0; i < str.Length; i++)
                {
                    for (int j = 0; j < str.Length; j++)
                    {
                        if (str[i].ToString() != str[j].ToString())
                        {
                            int convertnumber = Convert.ToInt32(str[i].ToString() + str[j].ToString());
                            allNumbers01_99[convertnumber].Text = string.IsNullOrEmpty(allNumbers01_99[convertnumber].Text) ? txtJodiAmount.Text : (Convert.ToInt32(allNumbers01_99[convertnumber].Text) + Convert.ToInt32(txtJodiAmount.Text)).ToString();
                        }
                    }
                }
            }
            // Reached only when every write succeeded; after an early return or an exception the
            // pop-up stays open with its input.
            dialog.Hide();
        }
        /// <summary>
        /// Adds the amount to every number whose first digit comes from the Andar string and whose
        /// second digit comes from the Bahar string. For example, Andar "12" and Bahar "34" give
        /// 13, 14, 23 and 24, i.e. 4 × amount. Here the checked state of chkCrossingsetAPoint
        /// includes pairs of equal digits and the unchecked state leaves them out, the reverse of
        /// saveJodi; showCrossingPopUp starts it checked.
        /// </summary>
        private void saveCrossing()
        {
            EditText txtCrossingAndarNumber = viewCrossing.FindViewById<EditText>(Resource.Id.txtCrossingAndarNumber);
            EditText txtCrossingBaharNumber = viewCrossing.FindViewById<EditText>(Resource.Id.txtCrossingBaharNumber);
            EditText txtCrossingAmount = viewCrossing.FindViewById<EditText>(Resource.Id.txtCrossingAmount);
            CheckBox ChkCrossing = viewCrossing.FindViewById<CheckBox>(Resource.Id.chkCrossingsetAPoint);
            // All three inputs are required; each failed check keeps the pop-up open and focuses
            // the empty field.
            if (string.IsNullOrEmpty(txtCrossingAndarNumber.Text))
            {
                Toasty.Error(this.Context, "Enter Andar Number.", ToastLength.Long).Show();
                txtCrossingAndarNumber.RequestFocus();
                return;
            }
            if (string.IsNullOrEmpty(txtCrossingBaharNumber.Text))
            {
                Toasty.Error(this.Context, "Enter Bahar Number.", ToastLength.Long).Show();
                txtCrossingBaharNumber.RequestFocus();
                return;
            }
            if (string.IsNullOrEmpty(txtCrossingAmount.Text))
            {
                Toasty.Error(this.Context, "Enter Amount.", ToastLength.Long).Show();
                txtCrossingAmount.RequestFocus();
                return;
            }

            string AndarNumer = txtCrossingAndarNumber.Text;
            string BaharNumber = txtCrossingBaharNumber.Text;

            if (!IsCreditUnlimited)
            {
                int total = 0;

                // Checked: every Andar digit pairs with every Bahar digit, so the cost is Andar
                // length × Bahar length × amount.
                if (ChkCrossing.Checked == true)
                {

                    for (int i = 0; i < AndarNumer.Length; i++)
                    {
                        for (int j = 0; j < BaharNumber.Length; j++)
                        {
                            total += Convert.ToInt32(txtCrossingAmount.Text);
                        }
                    }
                }
                else if (ChkCrossing.Checked == false)
                {

                    // Unchecked: pairs of equal digits are skipped. Andar "12" and Bahar "23" give
                    // 12, 13 and 23, while 2 with 2 is left out, so the cost is 3 × amount.
                    for (int i = 0; i < AndarNumer.Length; i++)
                    {
                        for (int j = 0; j < BaharNumber.Length; j++)
                        {
                            if (AndarNumer[i].ToString() != BaharNumber[j].ToString())
                            {
                                total += Convert.ToInt32(txtCrossingAmount.Text);
                            }
                        }
                    }
                }
                Button txtTotalAmount2 = v.FindViewById<Button>(Resource.Id.txtTotalAmount);
                // Same limit rule: the grid total plus this cost may equal but not exceed the
                // credit, or nothing is written.
                if ((total + Convert.ToInt32(txtTotalAmount2.Text)) > BalanceCreditPoints)
                {
                    Toasty.Error(this.Context, "You have " + textBalanceCreditPoints.Text + " Credit point left." + "Entering: " + total.ToString(), ToastLength.Long).Show();
                    return;
                }
            }

            EditText[] allNumbers01_99 = {
                   txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04,
                   txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09,
                   txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14,
                   txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19,
                   txtNumber20, txtNumber21, txtNumber22, txtNumber23, txtNumber24,
                   txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29,
                   txtNumber30, txtNumber31, txtNumber32, txtNumber33, txtNumber34,
                   txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39,
                   txtNumber40, txtNumber41, txtNumber42, txtNumber43, txtNumber44,
                   txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49,
                   txtNumber50, txtNumber51, txtNumber52, txtNumber53, txtNumber54,
                   txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59,
                   txtNumber60, txtNumber61, txtNumber62, txtNumber63, txtNumber64,
                   txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69,
                   txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74,
                   txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79,
                   txtNumber80, txtNumber81, txtNumber82, txtNumber83, txtNumber84,
                   txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89,
                   txtNumber90, txtNumber91, txtNumber92, txtNumber93, txtNumber94,
                   txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99 };
            if (ChkCrossing.Checked == true)
            {

                for (int i = 0; i < AndarNumer.Length; i++)
                {
                    for (int j = 0; j < BaharNumber.Length; j++)
                    {
                        // The first digit comes from Andar and the second from Bahar, e.g. '2' and
                        // '4' give box 24, not 42.
                        int convertnumber = Convert.ToInt32(AndarNumer[i].ToString() + BaharNumber[j].ToString());
                        allNumbers01_99[convertnumber].Text = string.IsNullOrEmpty(allNumbers01_99[convertnumber].Text) ? txtCrossingAmount.Text : (Convert.ToInt32(allNumbers01_99[convertnumber].Text) + Convert.ToInt32(txtCrossingAmount.Text)).ToString();
                    }
                }
            }
            else if (ChkCrossing.Checked == false)
            {

                for (int i = 0; i < AndarNumer.Length; i++)
                {
                    for (int j = 0; j < BaharNumber.Length; j++)
                    {
                        if (AndarNumer[i].ToString() != BaharNumber[j].ToString())
                        {
                            // Only pairs with different digits reach this point, matching the cost
                            // counted in the unchecked branch above.
                            int convertnumber = Convert.ToInt32(AndarNumer[i].ToString() + BaharNumber[j].ToString());
                            allNumbers01_99[convertnumber].Text = string.IsNullOrEmpty(allNumbers01_99[convertnumber].Text) ? txtCrossingAmount.Text : (Convert.ToInt32(allNumbers01_99[convertnumber].Text) + Convert.ToInt32(txtCrossingAmount.Text)).ToString();
                        }
                    }

                }
            }
            // Hidden only after all boxes are written; an exception part-way leaves the pop-up
            // open.
            dialog.Hide();
        }

        /// <summary>
        /// Adds the amount to every two-digit number from From to To inclusive. For example, 10 to
        /// 15 at amount 5 adds 5 to six boxes, costing 30.
        /// </summary>
        private void saveFromTo()
        {
            EditText txtFromNumber = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtFromNumber);
            EditText txtToNumber = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtToNumber);
            EditText txtFromToNumberfregAmount = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtFromToNumberfregAmount);
            if (string.IsNullOrEmpty(txtFromNumber.Text))
            {
                Toasty.Error(this.Context, "Enter From Number.", ToastLength.Long).Show();
                txtFromNumber.RequestFocus();
                return;
            }
            if (string.IsNullOrEmpty(txtToNumber.Text))
            {
                Toasty.Error(this.Context, "Enter To Number.", ToastLength.Long).Show();
                txtToNumber.RequestFocus();
                return;
            }
            if (string.IsNullOrEmpty(txtFromToNumberfregAmount.Text))
            {
                Toasty.Error(this.Context, "Enter Amount.", ToastLength.Long).Show();
                txtFromToNumberfregAmount.RequestFocus();
                return;
            }
            // The numeric comparison runs before the length checks. Text that is not a number
            // throws here, and the OK handler shows it as a toast. Equal values are allowed and
            // select a single box.
            if (Convert.ToInt32(txtFromNumber.Text) > Convert.ToInt32(txtToNumber.Text))
            {
                Toasty.Error(this.Context, "From Number should be less then To Number.", ToastLength.Long).Show();
                txtFromNumber.RequestFocus();
                return;
            }
            // Each value is limited to two characters, so indexes stay within 0–99; "05" and "5"
            // both pass and both mean box 05.
            if (txtFromNumber.Text.Length > 2)
            {
                Toasty.Error(this.Context, "From Number should be less then 99.", ToastLength.Long).Show();
                txtFromNumber.RequestFocus();
                return;
            }
            if (txtToNumber.Text.Length > 2)
            {
                Toasty.Error(this.Context, "From Number should be less the 99.", ToastLength.Long).Show();
                txtToNumber.RequestFocus();
                return;
            }

            // Two-character negative text such as "-1" passes the checks above but throws
            // OverflowException here, which the OK handler shows as a toast.
            byte From = Convert.ToByte(txtFromNumber.Text);
            byte To = Convert.ToByte(txtToNumber.Text);
            if (!IsCreditUnlimited)
            {
                int total = 0;

                // Both branches add the same amount, so the cost is (To − From + 1) × amount, e.g.
                // 0 to 9 at amount 10 costs 100.
                for (int i = From; i <= To; i++)
                {
                    if (i.ToString().Length == 1)
                    {
                        total += Convert.ToInt32(txtFromToNumberfregAmount.Text);
                    }
                    else
                    {
                        total += Convert.ToInt32(txtFromToNumberfregAmount.Text);
                    }
                }
                Button txtTotalAmount2 = v.FindViewById<Button>(Resource.Id.txtTotalAmount);
                // Same limit rule as the other pop-ups: the grid total plus the range cost must
                // not exceed the credit.
                if ((total + Convert.ToInt32(txtTotalAmount2.Text)) > BalanceCreditPoints)
                {
                    Toasty.Error(this.Context, "You have " + textBalanceCreditPoints.Text + " Credit point left." + "Entering: " + total.ToString(), ToastLength.Long).Show();
                    return;
                }
            }

            EditText[] allNumbers01_99 = {
                   txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04,
                   txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09,
                   txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14,
                   txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19,
                   txtNumber20, txtNumber21, txtNumber22, txtNumber23, txtNumber24,
                   txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29,
                   txtNumber30, txtNumber31, txtNumber32, txtNumber33, txtNumber34,
                   txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39,
                   txtNumber40, txtNumber41, txtNumber42, txtNumber43, txtNumber44,
                   txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49,
                   txtNumber50, txtNumber51, txtNumber52, txtNumber53, txtNumber54,
                   txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59,
                   txtNumber60, txtNumber61, txtNumber62, txtNumber63, txtNumber64,
                   txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69,
                   txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74,
                   txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79,
                   txtNumber80, txtNumber81, txtNumber82, txtNumber83, txtNumber84,
                   txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89,
                   txtNumber90, txtNumber91, txtNumber92, txtNumber93, txtNumber94,
                   txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99 };

            // The byte bounds are widened to int for the loop. Each box write adds to any amount
            // already there and triggers calculateAmount.
            for (int i = From; i <= To; i++)
            {
                allNumbers01_99[i].Text = string.IsNullOrEmpty(allNumbers01_99[i].Text) ? txtFromToNumberfregAmount.Text : (Convert.ToInt32(allNumbers01_99[i].Text) + Convert.ToInt32(txtFromToNumberfregAmount.Text)).ToString();
            }

            dialog.Hide();
        }

        /// <summary>
        /// Inflates a fresh jodi layout into viewJodi, wires OK to saveJodi and Cancel to
        /// cancleJodi (both with errors shown as a toast), and stores the new non-cancelable dialog
        /// in the shared dialog field.
        /// </summary>
        void showJodiPopUp()
        {
            Android.App.AlertDialog.Builder dialogBuilder = new Android.App.AlertDialog.Builder(this.Context);
            viewJodi = base.LayoutInflater.Inflate(Resource.Layout.AddJodiFregment, null);

            EditText txtSeriesNumber = viewJodi.FindViewById<EditText>(Resource.Id.txtJodiNumber);
            EditText txtSeriesAmount = viewJodi.FindViewById<EditText>(Resource.Id.txtJodiAmount);
            Button btnSave = viewJodi.FindViewById<Button>(Resource.Id.btnJodiOk);
            Button btntCancle = viewJodi.FindViewById<Button>(Resource.Id.btnJodiCancle);

            btnSave.Click += delegate {
                try
                {
                    saveJodi();
                }
                catch (Exception ex)
                {
                    Toasty.Error(this.Context, ex.Message.ToString(), ToastLength.Long).Show();
                }

            };

            btntCancle.Click += delegate
            {
                try
                {
                    cancleJodi();
                }
                catch (Exception ex)
                {
                    Toasty.Error(this.Context, ex.Message.ToString(), ToastLength.Long).Show();
                }
            };

            dialogBuilder.SetView(viewJodi);
            dialog = dialogBuilder.Create();
            dialog.SetCancelable(false);
            dialog.Show();
        }
        /// <summary>
        /// Hides whichever dialog the shared field holds, which is the jodi pop-up as long as no
        /// other pop-up has been opened since.
        /// </summary>
        private void cancleJodi()
        {
            dialog.Hide();
        }

        /// <summary>
        /// Inflates a fresh crossing layout into viewCrossing and wires OK to saveCrossing and
        /// Cancel to cancleCrossing. It stores the new non-cancelable dialog in the shared dialog
        /// field.
        /// </summary>
        void showCrossingPopUp()
        {
            Android.App.AlertDialog.Builder dialogBuilder = new Android.App.AlertDialog.Builder(this.Context);
            viewCrossing = base.LayoutInflater.Inflate(Resource.Layout.AddCrossingFragment, null);
            EditText txtSeriesNumberAndar = viewCrossing.FindViewById<EditText>(Resource.Id.txtCrossingAndarNumber);
            EditText txtSeriesNumberBahar = viewCrossing.FindViewById<EditText>(Resource.Id.txtCrossingBaharNumber);
            EditText txtPnelAmount = viewCrossing.FindViewById<EditText>(Resource.Id.txtCrossingAmount);
            CheckBox chkcross = viewCrossing.FindViewById<CheckBox>(Resource.Id.chkCrossingsetAPoint);
            Button btnSave = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingOk);
            Button btnCancle = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingCancle);
            // Starts checked, so by default pairs of equal digits such as 22 are included in a
            // crossing.
            chkcross.Checked = true;
            btnSave.Click += delegate
            {
                try
                {
                    saveCrossing();
                }
                catch (Exception ex)
                {
                    Toasty.Error(this.Context, ex.Message.ToString(), ToastLength.Long).Show();
                }
            };

            btnCancle.Click += delegate
            {
                cancleCrossing();
            };

            dialogBuilder.SetView(viewCrossing);
            dialog = dialogBuilder.Create();
            dialog.SetCancelable(false);
            dialog.Show();
        }
        /// <summary>
        /// Hides the dialog in the shared field without reading any input.
        /// </summary>
        private void cancleCrossing()
        {
            dialog.Hide();
        }
        /// <summary>
        /// Inflates a fresh from-to layout into viewFromToNumberFregment and wires OK to saveFromTo
        /// and Cancel to cancleFromTo. It stores the new non-cancelable dialog in the shared dialog
        /// field.
        /// </summary>
        void showfromToNumberPopUp()
        {
            Android.App.AlertDialog.Builder dialogBuilder = new Android.App.AlertDialog.Builder(this.Context);
            viewFromToNumberFregment = base.LayoutInflater.Inflate(Resource.Layout.fromToNumberFregment, null);

            EditText txtfromto1 = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtFromNumber);
            EditText txtfromto2 = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtToNumber);
            EditText txtfromtoAmunt = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtFromToNumberfregAmount);
            Button btnSave = viewFromToNumberFregment.FindViewById<Button>(Resource.Id.btnFromToNumberOk);
            Button btnCancle = viewFromToNumberFregment.FindViewById<Button>(Resource.Id.btnFromToNumberCancle);

            btnSave.Click += delegate
            {
                try
                {
                    saveFromTo();
                }
                catch (Exception ex)
                {
                    Toasty.Error(this.Context, ex.Message.ToString(), ToastLength.Long).Show();
                }
            };

            btnCancle.Click += delegate
            {
                cancleFromTo();
            };

            dialogBuilder.SetView(viewFromToNumberFregment);
            dialog = dialogBuilder.Create();
            dialog.SetCancelable(false);
            dialog.Show();
        }
        /// <summary>
        /// Hides the dialog in the shared field without reading any input.
        /// </summary>
        private void cancleFromTo()
        {
            dialog.Hide();
        }

        /// <summary>
        /// Runs on a timer thread once a second and posts its work to the UI thread, where both
        /// time and txtTitle are changed. Each tick subtracts one second. At zero or below it shows
        /// "CLOSED" in dark red and stops the timer; otherwise it shows the new time, e.g.
        /// 00:00:02, then 00:00:01, then CLOSED.
        /// </summary>
        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Activity.RunOnUiThread(() =>
            {
                time -= new System.TimeSpan(0, 0, 1);
                // The less-or-equal test also covers a starting value of zero or less: the first
                // tick drops below zero and closes at once.
                if (time <= new System.TimeSpan(0, 0, 0))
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
    }
}
