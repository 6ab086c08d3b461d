/*
 * Hosts an amount-entry grid of 120 fields for one draw and one client, with a running total shown
 * on the txtTotalBet button. The fields are the two-digit numbers 00 to 99, the single digits 0 to
 * 9 and the triples 000 to 999. OnCreateView reads the draw, client, rate settings, remaining time
 * and earlier entries from Arguments, fills the grid through setContestValuesInNubers, and wires
 * each field's TextChanged to calculateAmount. The entry-type spinner opens one of four pop-ups
 * whose save methods add one amount to many two-digit fields at once, and all of them share the
 * dialog1 field. Submit turns the grid into a DataTable, runs it through CalculationClass to get
 * XML and sends that to sqlDatabaseClass, while the go-back button packs the grid into a Hashtable
 * for ClientGamePlayPage. A System.Timers countdown, started only when IsBlockingActiveClient is
 * set, shows the remaining time in txtTitle.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using AccountingContestManagementSystem.DataBaseLayer;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;
using ES.DMoral.ToastyLib;
using Java.IO;
using Java.Util;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using System.Collections.Generic;
using Android.Graphics;
using System.Timers;

namespace AccountingContestManagementSystem
{
    /// <summary>
    /// Support-library fragment whose state lives in fields assigned in OnCreateView. Every other
    /// method dereferences v, the txtNumber fields or dialog1, so they expect OnCreateView, or the
    /// matching show method for the pop-up views, to have run first.
    /// </summary>
    internal class ClientJantriGamePlayPage : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Root view inflated in OnCreateView. calculateAmount and setContestValuesInNubers look up
        /// the txtTotalBet button through it each time they run, rather than keeping the button in
        /// a field.
        /// </summary>
        private View v;

        /// <summary>
        /// Entry-type selector. Its ItemSelected handler opens the bulk-entry pop-ups and then
        /// resets the selection back to position 0.
        /// </summary>
        private Spinner sppinerentrytype;

        /// <summary>
        /// Draw key read from Arguments. It is written back unchanged into the go-back bundle and
        /// passed as the first argument of the insert call on submit.
        /// </summary>
        private int FK_DrawId;
        private string DrawName;
        /// <summary>
        /// Client key read from Arguments. Like FK_DrawId it is forwarded on go-back and sent with
        /// the submitted entries.
        /// </summary>
        private int FK_ClientId;
        private string ClientName;
        /// <summary>
        /// Countdown still remaining. Timer_Elapsed lowers it by one second per tick, and the
        /// go-back handler forwards it as RemainingTime, so the next page starts from the value as
        /// it stands at that moment.
        /// </summary>
        private TimeSpan time;
        /// <summary>
        /// The btnTimer button used as a label. It shows the countdown, or "UNB" when no countdown
        /// runs, or "CLOSED" once the time reaches zero.
        /// </summary>
        private Button txtTitle;
        /// <summary>
        /// Created in every OnCreateView call, whether or not it is started. The go-back and submit
        /// handlers can therefore call Stop on it without a null check.
        /// </summary>
        private System.Timers.Timer timer;
        /// <summary>
        /// The 120 grid fields. In every array built below, index i maps to the field for number i:
        /// txtNumber00 sits at index 0 and txtNumber99 at 99, txtNumber0 at index 0 of the
        /// single-digit array, and txtNumber000 at index 0 and txtNumber111 at index 1 of the
        /// triple array. Changing any array's order breaks the key and row mapping used by the
        /// go-back handler, getBetEntriesInDatatable and setContestValuesInNubers.
        /// </summary>
        private EditText txtNumber01 = null, txtNumber02 = null, txtNumber03 = null, txtNumber04 = null, txtNumber05 = null, txtNumber06 = null, txtNumber07 = null, txtNumber08 = null, txtNumber09 = null, txtNumber10 = null, txtNumber11 = null, txtNumber12 = null, txtNumber13 = null, txtNumber14 = null, txtNumber15 = null, txtNumber16 = null, txtNumber17 = null, txtNumber18 = null, txtNumber19 = null, txtNumber20 = null, txtNumber21 = null, txtNumber22 = null, txtNumber23 = null, txtNumber24 = null, txtNumber25 = null, txtNumber26 = null, txtNumber27 = null, txtNumber28 = null, txtNumber29 = null, txtNumber30 = null, txtNumber31 = null, txtNumber32 = null, txtNumber33 = null, txtNumber34 = null, txtNumber35 = null, txtNumber36 = null, txtNumber37 = null, txtNumber38 = null, txtNumber39 = null, txtNumber40 = null, txtNumber41 = null, txtNumber42 = null, txtNumber43 = null, txtNumber44 = null, txtNumber45 = null, txtNumber46 = null, txtNumber47 = null, txtNumber48 = null, txtNumber49 = null, txtNumber50 = null, txtNumber51 = null, txtNumber52 = null, txtNumber53 = null, txtNumber54 = null, txtNumber55 = null, txtNumber56 = null, txtNumber57 = null, txtNumber58 = null, txtNumber59 = null, txtNumber60 = null, txtNumber61 = null, txtNumber62 = null, txtNumber63 = null, txtNumber64 = null, txtNumber65 = null, txtNumber66 = null, txtNumber67 = null, txtNumber68 = null, txtNumber69 = null, txtNumber70 = null, txtNumber71 = null, txtNumber72 = null, txtNumber73 = null, txtNumber74 = null, txtNumber75 = null, txtNumber76 = null, txtNumber77 = null, txtNumber78 = null, txtNumber79 = null, txtNumber80 = null, txtNumber81 = null, txtNumber82 = null, txtNumber83 = null, txtNumber84 = null, txtNumber85 = null, txtNumber86 = null, txtNumber87 = null, txtNumber88 = null, txtNumber89 = null, txtNumber90 = null, txtNumber91 = null, txtNumber92 = null, txtNumber93 = null, txtNumber94 = null, txtNumber95 = null, txtNumber96 = null, txtNumber97 = null, txtNumber98 = null, txtNumber99 = null, txtNumber00 = null,
                                    txtNumber1 = null, txtNumber2 = null, txtNumber3 = null, txtNumber4 = null, txtNumber5 = null, txtNumber6 = null, txtNumber7 = null, txtNumber8 = null, txtNumber9 = null, txtNumber0 = null,
                                    txtNumber111 = null, txtNumber222 = null, txtNumber333 = null, txtNumber444 = null, txtNumber555 = null, txtNumber666 = null, txtNumber777 = null, txtNumber888 = null, txtNumber999 = null, txtNumber000 = null;
        /// <summary>
        /// commission, Basis and Multiple are bytes. Convert.ToByte in OnCreateView throws
        /// OverflowException for argument values outside 0 to 255, and the view is then never
        /// returned.
        /// </summary>
        private byte commission;
        /// <summary>
        /// Read as a float. Submit multiplies it by 10 before it goes into the calculation, so 0.9
        /// becomes 9.
        /// </summary>
        private float MultipleHaruf;
        private byte Basis;

        private byte Multiple;

        /// <summary>
        /// Kept as a field, not a local, so the submit handler's catch block can hide whatever
        /// progress dialog is on screen.
        /// </summary>
        private ProgressDialog progress;
        /// <summary>
        /// Static, so one value is shared by every instance of this fragment class. Each
        /// OnCreateView overwrites it from its own Arguments, and the go-back handler forwards the
        /// current value.
        /// </summary>
        private static bool IsBlockingActiveClient;

        /// <summary>
        /// Adds nothing to the base call; all setup happens in OnCreateView, where Arguments are
        /// read.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        /// <summary>
        /// Step order matters here. The spinner and go-back button are wired first, then the 120
        /// fields are looked up, then their TextChanged handlers are attached. Only after that are
        /// the saved values loaded with the IsDataLoad guard set, and finally the guard is cleared
        /// so typing updates the total.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Arguments must be set by the code that creates this fragment. Every read below
            // dereferences the bundle, so a fragment created without arguments throws
            // NullReferenceException here.
            var bundle = Arguments;
            this.FK_DrawId = bundle.GetInt("FK_DrawId");
            this.DrawName = bundle.GetString("DrawName");
            this.FK_ClientId = bundle.GetInt("FK_ClientId");
            this.ClientName = bundle.GetString("ClientName");
            // Bundle ints are narrowed to byte. For example, a commission of 5 stays 5, while 300
            // throws OverflowException.
            this.commission = Convert.ToByte(bundle.GetInt("commission"));
            this.MultipleHaruf = bundle.GetFloat("MultipleHaruf");
            this.Basis = Convert.ToByte(bundle.GetInt("Basis"));
            this.Multiple = Convert.ToByte(bundle.GetInt("Multiple"));
            // Decides below whether a countdown runs at all. Because the field is static, this
            // also changes the value any other live instance of this fragment would read.
            IsBlockingActiveClient = bundle.GetBoolean("IsBlockingActiveClient");
            v = inflater.Inflate(Resource.Layout.ClientGamePlayPage, container, false);
            // Expected in the format TimeSpan.Parse accepts, such as the output of
            // TimeSpan.ToString from the go-back handler; for example, "01:30:00" parses to one
            // hour thirty. A null or malformed string makes Parse throw.
            var remainingTime = bundle.GetString("RemainingTime");
            // This local shadows the time field. It is copied into this.time a few lines below,
            // once the title button has been found.
            TimeSpan time = TimeSpan.Parse(remainingTime);
            // Hashtable here is Java.Util.Hashtable, as its Put and Get calls show. That type is
            // serializable, so it can travel in a Bundle. The empty instance is replaced at once
            // by the one stored under dictContestDetails.
            Hashtable dictContestDetails = new Hashtable();
            dictContestDetails = (Hashtable)bundle.GetSerializable("dictContestDetails");
            // The timer button is found before the countdown branch below writes its first text
            // into it.
            this.txtTitle = v.FindViewById<Button>(Resource.Id.btnTimer);
            ((AppCompatActivity)base.Activity).SupportActionBar.Title = $"{this.DrawName} | {this.ClientName}";
            var button = v.FindViewById<Button>(Resource.Id.btnGoBack);
            // The bitwise OR adds underlining while keeping every paint flag the button already
            // had.
            button.PaintFlags = button.PaintFlags | PaintFlags.UnderlineText;
            this.time = time;

            this.timer = new System.Timers.Timer();
            // The countdown runs only for blocking-active clients. Otherwise the title shows "UNB"
            // and Timer_Elapsed is never subscribed.
            if (IsBlockingActiveClient)
            {
                // Shows the starting time at once, so the title is not blank for the first second
                // before the first tick.
                this.txtTitle.Text = this.time.ToString();

                // A 1000 ms interval matches the one-second step Timer_Elapsed subtracts. Elapsed
                // is raised on a thread-pool thread, which is why the handler marshals its view
                // updates to the UI thread.
                this.timer.Interval = 1000;
                this.timer.Elapsed += Timer_Elapsed; ;
                this.timer.Start();
            }
            else
            {
                // Without a countdown, the timer is stopped even though it was never started. The
                // call has no effect beyond that.
                this.txtTitle.Text = "UNB";
                this.timer.Stop();
            }

            // The entry-type spinner. Picking JODA, CROSS, FROM-TO or OPEN GAME opens the matching
            // pop-up; any other item text is ignored by the handler's switch.
            this.sppinerentrytype = v.FindViewById<Spinner>(Resource.Id.sppinerentrytype);
            this.sppinerentrytype.ItemSelected += spinner_ItemSelected;
            // Items come from the sppinerentrytype_array string array. The text of the selected
            // item is what spinner_ItemSelected compares against its case labels.
            var adapter = ArrayAdapter.CreateFromResource(this.Context, Resource.Array.sppinerentrytype_array, Android.Resource.Layout.SimpleSpinnerItem);

            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            this.sppinerentrytype.Adapter = adapter;
            // Go-back handler. It snapshots the grid into a new Hashtable, rebuilds the full
            // argument bundle and replaces this fragment with ClientGamePlayPage in
            // container_frame. No database call is made on this path.
            button.Click += ((sender, e) =>
            {
                // Stops the countdown before leaving. Otherwise the timer would keep ticking and
                // writing into this fragment's title button after the fragment is replaced.
                timer.Stop();
                // Reassigns the captured local, so only fields that are non-empty at click time go
                // forward. Entries the user cleared are not carried over from the dictionary this
                // page was loaded with.
                dictContestDetails = new Hashtable();
                // Same number-to-index order as the field declaration: txtNumber00 first, then
                // txtNumber01 through txtNumber99.
                EditText[] txtNumberArray = new EditText[] { txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09, txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20, txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30, txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40, txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50, txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59,
                                                   txtNumber60, txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69, txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79, txtNumber80, txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90, txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99};
                EditText[] txtNumberArray1 = new EditText[] { txtNumber0, txtNumber1, txtNumber2,
                                                   txtNumber3, txtNumber4, txtNumber5, txtNumber6, txtNumber7, txtNumber8, txtNumber9 };
                EditText[] txtNumberArray2 = new EditText[] { txtNumber000, txtNumber111, txtNumber222,
                                                   txtNumber333, txtNumber444, txtNumber555, txtNumber666, txtNumber777, txtNumber888,
                                                   txtNumber999 };

                // Stores each non-empty two-digit field under its number as the key, with the
                // field's raw text as the value. Empty fields get no key at all.
                for (int i = 0; i < txtNumberArray.Length; i++)
                {
                    if (!string.IsNullOrEmpty(txtNumberArray[i].Text))
                    {
                        // Single-digit indexes are zero-padded so the key matches what
                        // setContestValuesInNubers looks up: index 5 becomes "05", while index 42
                        // stays "42". This also keeps these keys apart from the single-digit keys
                        // written next.
                        if (i.ToString().Length == 1)
                            dictContestDetails.Put("0" + i.ToString(), txtNumberArray[i].Text);
                        else
                            dictContestDetails.Put(i.ToString(), txtNumberArray[i].Text);
                    }
                }
                // Single-digit fields use unpadded keys "0" to "9". These cannot collide with the
                // padded two-digit keys "00" to "09".
                for (int i = 0; i < txtNumberArray1.Length; i++)
                {
                    if (!string.IsNullOrEmpty(txtNumberArray1[i].Text))
                        dictContestDetails.Put(i.ToString(), txtNumberArray1[i].Text);
                }

                // Triple fields repeat the digit three times as the key: index 3 becomes "333",
                // and index 0 becomes "000".
                for (int i = 0; i < txtNumberArray2.Length; i++)
                {
                    if (!string.IsNullOrEmpty(txtNumberArray2[i].Text))
                        dictContestDetails.Put(i.ToString() + i.ToString() + i.ToString(), txtNumberArray2[i].Text);
                }
                // Rebuilds every argument OnCreateView reads, so the receiving page gets the same
                // draw, client and rate settings this page was given.
                var bundle1 = new Bundle();

                bundle1.PutInt("FK_DrawId", this.FK_DrawId);
                bundle1.PutString("DrawName", this.DrawName);
                bundle1.PutInt("FK_ClientId", this.FK_ClientId);
                bundle1.PutString("ClientName", this.ClientName);
                // TimeSpan.ToString output round-trips through the TimeSpan.Parse call in
                // OnCreateView.
                bundle1.PutString("RemainingTime", this.time.ToString());
                // The snapshot dictionary goes into the bundle as a Java serializable.
                bundle1.PutSerializable("dictContestDetails", dictContestDetails);
                bundle1.PutInt("commission", this.commission);
                bundle1.PutFloat("MultipleHaruf", this.MultipleHaruf);
                bundle1.PutInt("Basis", this.Basis);
                bundle1.PutInt("Multiple", this.Multiple);
                bundle1.PutBoolean("IsBlockingActiveClient", IsBlockingActiveClient);

                // Flips the two MainActivity page flags before the transaction, so
                // IsClientOpenSheetPage is true and IsClientJantriPage is false once
                // ClientGamePlayPage is shown.
                MainActivity.IsClientJantriPage = false;
                MainActivity.IsClientOpenSheetPage = true;

                // The target page gets the rebuilt bundle as its Arguments. It then replaces this
                // fragment in container_frame; the transaction is not added to the back stack.
                var frag = new ClientGamePlayPage();
                frag.Arguments = bundle1;
                var trans = FragmentManager.BeginTransaction();
                trans.Replace(Resource.Id.container_frame, frag);
                trans.Commit();
            });

            // Each lookup needs a matching id in the ClientGamePlayPage layout. FindViewById
            // returns null for a missing id, and the TextChanged subscription below would then
            // throw NullReferenceException.
            this.txtNumber01 = v.FindViewById<EditText>(Resource.Id.txtNumber01);
            this.txtNumber02 = v.FindViewById<EditText>(Resource.Id.txtNumber02);
            this.txtNumber03 = v.FindViewById<EditText>(Resource.Id.txtNumber03);
            this.txtNumber04 = v.FindViewById<EditText>(Resource.Id.txtNumber04);
            this.txtNumber05 = v.FindViewById<EditText>(Resource.Id.txtNumber05);
            this.txtNumber06 = v.FindViewById<EditText>(Resource.Id.txtNumber06);
            this.txtNumber07 = v.FindViewById<EditText>(Resource.Id.txtNumber07);
            this.txtNumber08 = v.FindViewById<EditText>(Resource.Id.txtNumber08);
            this.txtNumber09 = v.FindViewById<EditText>(Resource.Id.txtNumber09);
            this.txtNumber10 = v.FindViewById<EditText>(Resource.Id.txtNumber10);
            this.txtNumber11 = v.FindViewById<EditText>(Resource.Id.txtNumber11);
            this.txtNumber12 = v.FindViewById<EditText>(Resource.Id.txtNumber12);
            this.txtNumber13 = v.FindViewById<EditText>(Resource.Id.txtNumber13);
            this.txtNumber14 = v.FindViewById<EditText>(Resource.Id.txtNumber14);
            this.txtNumber15 = v.FindViewById<EditText>(Resource.Id.txtNumber15);
            this.txtNumber16 = v.FindViewById<EditText>(Resource.Id.txtNumber16);
            this.txtNumber17 = v.FindViewById<EditText>(Resource.Id.txtNumber17);
            this.txtNumber18 = v.FindViewById<EditText>(Resource.Id.txtNumber18);
            this.txtNumber19 = v.FindViewById<EditText>(Resource.Id.txtNumber19);
            this.txtNumber20 = v.FindViewById<EditText>(Resource.Id.txtNumber20);
            this.txtNumber21 = v.FindViewById<EditText>(Resource.Id.txtNumber21);
            this.txtNumber22 = v.FindViewById<EditText>(Resource.Id.txtNumber22);
            this.txtNumber23 = v.FindViewById<EditText>(Resource.Id.txtNumber23);
            this.txtNumber24 = v.FindViewById<EditText>(Resource.Id.txtNumber24);
            this.txtNumber25 = v.FindViewById<EditText>(Resource.Id.txtNumber25);
            this.txtNumber26 = v.FindViewById<EditText>(Resource.Id.txtNumber26);
            this.txtNumber27 = v.FindViewById<EditText>(Resource.Id.txtNumber27);
            this.txtNumber28 = v.FindViewById<EditText>(Resource.Id.txtNumber28);
            this.txtNumber29 = v.FindViewById<EditText>(Resource.Id.txtNumber29);
            this.txtNumber30 = v.FindViewById<EditText>(Resource.Id.txtNumber30);
            this.txtNumber31 = v.FindViewById<EditText>(Resource.Id.txtNumber31);
            this.txtNumber32 = v.FindViewById<EditText>(Resource.Id.txtNumber32);
            this.txtNumber33 = v.FindViewById<EditText>(Resource.Id.txtNumber33);
            this.txtNumber34 = v.FindViewById<EditText>(Resource.Id.txtNumber34);
            this.txtNumber35 = v.FindViewById<EditText>(Resource.Id.txtNumber35);
            this.txtNumber36 = v.FindViewById<EditText>(Resource.Id.txtNumber36);
            this.txtNumber37 = v.FindViewById<EditText>(Resource.Id.txtNumber37);
            this.txtNumber38 = v.FindViewById<EditText>(Resource.Id.txtNumber38);
            this.txtNumber39 = v.FindViewById<EditText>(Resource.Id.txtNumber39);
            this.txtNumber40 = v.FindViewById<EditText>(Resource.Id.txtNumber40);
            this.txtNumber41 = v.FindViewById<EditText>(Resource.Id.txtNumber41);
            this.txtNumber42 = v.FindViewById<EditText>(Resource.Id.txtNumber42);
            this.txtNumber43 = v.FindViewById<EditText>(Resource.Id.txtNumber43);
            this.txtNumber44 = v.FindViewById<EditText>(Resource.Id.txtNumber44);
            this.txtNumber45 = v.FindViewById<EditText>(Resource.Id.txtNumber45);
            this.txtNumber46 = v.FindViewById<EditText>(Resource.Id.txtNumber46);
            this.txtNumber47 = v.FindViewById<EditText>(Resource.Id.txtNumber47);
            this.txtNumber48 = v.FindViewById<EditText>(Resource.Id.txtNumber48);
            this.txtNumber49 = v.FindViewById<EditText>(Resource.Id.txtNumber49);
            this.txtNumber50 = v.FindViewById<EditText>(Resource.Id.txtNumber50);
            this.txtNumber51 = v.FindViewById<EditText>(Resource.Id.txtNumber51);
            this.txtNumber52 = v.FindViewById<EditText>(Resource.Id.txtNumber52);
            this.txtNumber53 = v.FindViewById<EditText>(Resource.Id.txtNumber53);
            this.txtNumber54 = v.FindViewById<EditText>(Resource.Id.txtNumber54);
            this.txtNumber55 = v.FindViewById<EditText>(Resource.Id.txtNumber55);
            this.txtNumber56 = v.FindViewById<EditText>(Resource.Id.txtNumber56);
            this.txtNumber57 = v.FindViewById<EditText>(Resource.Id.txtNumber57);
            this.txtNumber58 = v.FindViewById<EditText>(Resource.Id.txtNumber58);
            this.txtNumber59 = v.FindViewById<EditText>(Resource.Id.txtNumber59);
            this.txtNumber60 = v.FindViewById<EditText>(Resource.Id.txtNumber60);
            this.txtNumber61 = v.FindViewById<EditText>(Resource.Id.txtNumber61);
            this.txtNumber62 = v.FindViewById<EditText>(Resource.Id.txtNumber62);
            this.txtNumber63 = v.FindViewById<EditText>(Resource.Id.txtNumber63);
            this.txtNumber64 = v.FindViewById<EditText>(Resource.Id.txtNumber64);
            this.txtNumber65 = v.FindViewById<EditText>(Resource.Id.txtNumber65);
            this.txtNumber66 = v.FindViewById<EditText>(Resource.Id.txtNumber66);
            this.txtNumber67 = v.FindViewById<EditText>(Resource.Id.txtNumber67);
            this.txtNumber68 = v.FindViewById<EditText>(Resource.Id.txtNumber68);
            this.txtNumber69 = v.FindViewById<EditText>(Resource.Id.txtNumber69);
            this.txtNumber70 = v.FindViewById<EditText>(Resource.Id.txtNumber70);
            this.txtNumber71 = v.FindViewById<EditText>(Resource.Id.txtNumber71);
            this.txtNumber72 = v.FindViewById<EditText>(Resource.Id.txtNumber72);
            this.txtNumber73 = v.FindViewById<EditText>(Resource.Id.txtNumber73);
            this.txtNumber74 = v.FindViewById<EditText>(Resource.Id.txtNumber74);
            this.txtNumber75 = v.FindViewById<EditText>(Resource.Id.txtNumber75);
            this.txtNumber76 = v.FindViewById<EditText>(Resource.Id.txtNumber76);
            this.txtNumber77 = v.FindViewById<EditText>(Resource.Id.txtNumber77);
            this.txtNumber78 = v.FindViewById<EditText>(Resource.Id.txtNumber78);
            this.txtNumber79 = v.FindViewById<EditText>(Resource.Id.txtNumber79);
            this.txtNumber80 = v.FindViewById<EditText>(Resource.Id.txtNumber80);
            this.txtNumber81 = v.FindViewById<EditText>(Resource.Id.txtNumber81);
            this.txtNumber82 = v.FindViewById<EditText>(Resource.Id.txtNumber82);
            this.txtNumber83 = v.FindViewById<EditText>(Resource.Id.txtNumber83);
            this.txtNumber84 = v.FindViewById<EditText>(Resource.Id.txtNumber84);
            this.txtNumber85 = v.FindViewById<EditText>(Resource.Id.txtNumber85);
            this.txtNumber86 = v.FindViewById<EditText>(Resource.Id.txtNumber86);
            this.txtNumber87 = v.FindViewById<EditText>(Resource.Id.txtNumber87);
            this.txtNumber88 = v.FindViewById<EditText>(Resource.Id.txtNumber88);
            this.txtNumber89 = v.FindViewById<EditText>(Resource.Id.txtNumber89);
            this.txtNumber90 = v.FindViewById<EditText>(Resource.Id.txtNumber90);
            this.txtNumber91 = v.FindViewById<EditText>(Resource.Id.txtNumber91);
            this.txtNumber92 = v.FindViewById<EditText>(Resource.Id.txtNumber92);
            this.txtNumber93 = v.FindViewById<EditText>(Resource.Id.txtNumber93);
            this.txtNumber94 = v.FindViewById<EditText>(Resource.Id.txtNumber94);
            this.txtNumber95 = v.FindViewById<EditText>(Resource.Id.txtNumber95);
            this.txtNumber96 = v.FindViewById<EditText>(Resource.Id.txtNumber96);
            this.txtNumber97 = v.FindViewById<EditText>(Resource.Id.txtNumber97);
            this.txtNumber98 = v.FindViewById<EditText>(Resource.Id.txtNumber98);
            this.txtNumber99 = v.FindViewById<EditText>(Resource.Id.txtNumber99);

            // txtNumber00 is looked up after 01 to 99, but it sits at index 0 in every array the
            // other methods build.
            this.txtNumber00 = v.FindViewById<EditText>(Resource.Id.txtNumber00);
            // The single digits, 0 to 9. They feed the second array in each method and appear in
            // getBetEntriesInDatatable's rows with BetTypeId 2.
            this.txtNumber1 = v.FindViewById<EditText>(Resource.Id.txtNumber1);
            this.txtNumber2 = v.FindViewById<EditText>(Resource.Id.txtNumber2);
            this.txtNumber3 = v.FindViewById<EditText>(Resource.Id.txtNumber3);
            this.txtNumber4 = v.FindViewById<EditText>(Resource.Id.txtNumber4);
            this.txtNumber5 = v.FindViewById<EditText>(Resource.Id.txtNumber5);
            this.txtNumber6 = v.FindViewById<EditText>(Resource.Id.txtNumber6);
            this.txtNumber7 = v.FindViewById<EditText>(Resource.Id.txtNumber7);
            this.txtNumber8 = v.FindViewById<EditText>(Resource.Id.txtNumber8);
            this.txtNumber9 = v.FindViewById<EditText>(Resource.Id.txtNumber9);
            this.txtNumber0 = v.FindViewById<EditText>(Resource.Id.txtNumber0);

            // The triples. In the arrays, txtNumber000 is placed first, so index i always means
            // the digit i repeated three times.
            this.txtNumber111 = v.FindViewById<EditText>(Resource.Id.txtNumber111);
            this.txtNumber222 = v.FindViewById<EditText>(Resource.Id.txtNumber222);
            this.txtNumber333 = v.FindViewById<EditText>(Resource.Id.txtNumber333);
            this.txtNumber444 = v.FindViewById<EditText>(Resource.Id.txtNumber444);
            this.txtNumber555 = v.FindViewById<EditText>(Resource.Id.txtNumber555);
            this.txtNumber666 = v.FindViewById<EditText>(Resource.Id.txtNumber666);
            this.txtNumber777 = v.FindViewById<EditText>(Resource.Id.txtNumber777);
            this.txtNumber888 = v.FindViewById<EditText>(Resource.Id.txtNumber888);
            this.txtNumber999 = v.FindViewById<EditText>(Resource.Id.txtNumber999);

            this.txtNumber000 = v.FindViewById<EditText>(Resource.Id.txtNumber000);

            // A local captured by every TextChanged lambda below. While it is true, text set by
            // setContestValuesInNubers does not trigger calculateAmount, which would re-sum all
            // 120 fields once per field filled. setContestValuesInNubers computes the total once
            // itself instead. The lambdas see the later change to false because they capture the
            // variable, not its value.
            bool IsDataLoad = true;

            // Each handler passes the changed field to calculateAmount. That method re-sums the
            // whole grid no matter which field raised the event.
            this.txtNumber01.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber02.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber03.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber04.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber05.TextChanged += (sender, args) =>
            {
                this.calculateAmount((EditText)sender);
            };
            this.txtNumber06.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber07.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber08.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber09.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber10.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber11.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber12.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber13.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber14.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber15.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber16.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber17.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber18.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber19.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber20.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber21.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber22.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber23.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber24.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber25.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber26.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber27.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber28.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber29.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber30.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber31.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber32.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber33.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber34.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber35.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber36.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber37.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber38.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber39.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber40.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber41.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber42.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber43.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber44.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber45.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber46.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber47.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber48.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber49.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber50.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber51.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber52.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber53.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber54.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber55.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber56.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber57.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber58.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber59.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber60.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber61.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber62.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber63.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber64.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber65.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber66.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber67.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber68.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber69.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber70.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber71.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber72.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber73.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber74.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber75.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber76.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber77.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber78.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber79.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber80.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber81.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber82.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber83.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber84.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber85.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber86.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber87.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber88.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber89.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber90.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber91.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber92.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber93.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber94.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber95.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber96.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber97.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber98.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber99.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };

            // txtNumber00 gets the same guarded handler, so editing it also refreshes the total.
            this.txtNumber00.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            // Single-digit fields take part in the same total as the two-digit grid.
            this.txtNumber1.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber2.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber3.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber4.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber5.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber6.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber7.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber8.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber9.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };

            this.txtNumber0.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };

            // Triple fields are also summed into the shared total by calculateAmount.
            this.txtNumber111.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber222.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber333.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber444.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber555.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber666.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber777.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber888.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };
            this.txtNumber999.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };

            this.txtNumber000.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                    this.calculateAmount((EditText)sender);
            };

            // Fills the grid from the dictionary passed in Arguments and writes the total. It has
            // to run after all field lookups and handler subscriptions, and before IsDataLoad is
            // cleared.
            this.setContestValuesInNubers(dictContestDetails);
            // From here on, every text change, whether typed or written by a pop-up's save method,
            // recomputes the total.
            IsDataLoad = false;


            // Submit button. Nothing is sent until the user confirms in the dialog built below.
            Button btnSubmit = v.FindViewById<Button>(Resource.Id.btnSubmit);
            btnSubmit.Click += (sender, e) =>
            {
                try
                {
                    // Confirmation dialog. Only its CONFIRM button does any work; CANCEL closes it
                    // without changes.
                    var builder = new Android.Support.V7.App.AlertDialog.Builder(Context);
                    // Async so it can await the DataTable build and the database insert.
                    // Everything inside is wrapped in try, so a failure from either await ends in
                    // the catch toast rather than an unhandled exception.
                    builder.SetPositiveButton("CONFIRM", async (sent, args) =>
                    {
                        try
                        {
                        // The DEMOVENDOR account, compared case-insensitively through ToUpper, is
                        // stopped here, before any progress dialog, table build or database call.
                        if (MainActivity.UserId.ToUpper() == "DEMOVENDOR")
                        {
                           
                            Toasty.Error(Context, ("This User Account is for DEMO Perpose. Ask Demo Vendor for Registration."), 4).Show();
                            return;
                        }

                        // A fresh non-cancelable spinner dialog is shown for each submit. It
                        // blocks further input until it is hidden on every path below.
                        progress = new ProgressDialog(Context);
                        progress.Indeterminate = true;
                        progress.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
                        progress.SetMessage("Your transection is being processed, please wait...");
                        progress.SetCancelable(false);
                        progress.Show();

                        // Builds the rows on a worker thread. Bad text in a field, such as letters
                        // or a value beyond int range, faults the task, and awaiting it rethrows
                        // the exception into the catch below.
                        var sous = await getBetEntriesInDatatable();
                        var DT_Entries = sous;

                        // A grid with no non-empty field gives zero rows. The user is told to
                        // enter something, and the dialog is hidden before returning.
                        if (DT_Entries.Rows.Count <= 0)
                        {
                            Toasty.Error(Context, ("Please do entry to submit."), 4).Show();
                            progress.Hide();
                            return;
                        }


                        // Six accumulators keyed by byte. Each is filled from the same DataTable
                        // by CalculationClass.JodiJodiCutCrossing, which receives a type code from
                        // 1 to 7.
                        var JodiBetValues = new Dictionary<byte, double>();
                        var HarufAndarBetValues = new Dictionary<byte, double>();
                        var HarufBaharBetValues = new Dictionary<byte, double>();
                        var CrossingBetValues = new Dictionary<byte, double>();
                        var SingleBetValues = new Dictionary<byte, double>();
                        var JodiCutBetValues = new Dictionary<byte, double>();
                        CalculationClass.JodiJodiCutCrossing(DT_Entries, SingleBetValues, 1);
                        CalculationClass.JodiJodiCutCrossing(DT_Entries, HarufAndarBetValues, 2);
                        CalculationClass.JodiJodiCutCrossing(DT_Entries, HarufBaharBetValues, 3);
                        CalculationClass.JodiJodiCutCrossing(DT_Entries, JodiBetValues, 4);
                        CalculationClass.JodiJodiCutCrossing(DT_Entries, JodiCutBetValues, 5);
                        CalculationClass.JodiJodiCutCrossing(DT_Entries, CrossingBetValues, 6);
                        // Codes 6 and 7 both write into CrossingBetValues, so that one dictionary
                        // receives results from two calls.
                        CalculationClass.JodiJodiCutCrossing(DT_Entries, CrossingBetValues, 7);

                        // Bundles the accumulators, the raw rows and this page's rate settings
                        // into one parameter object for CalculationBetValuesOpenSheet.
                        var objCalculationDetails = new CalculationDetailsParamModelOpenSheet();
                        objCalculationDetails.SingleBetValues = SingleBetValues;
                        objCalculationDetails.HarufAndarBetValues = HarufAndarBetValues;
                        objCalculationDetails.HarufBaharBetValues = HarufBaharBetValues;
                        objCalculationDetails.JodiBetValues = JodiBetValues;
                        objCalculationDetails.JodiCutBetValues = JodiCutBetValues;
                        objCalculationDetails.CrossingBetValues = CrossingBetValues;
                        objCalculationDetails.DT_Entries = DT_Entries;
                        objCalculationDetails.multiple = this.Multiple;
                        // The stored MultipleHaruf is scaled by 10 here. For example, a bundle
                        // value of 0.9 reaches the calculation as 9.
                        objCalculationDetails.MultipleHaruf = this.MultipleHaruf * 10;
                        objCalculationDetails.commission = this.commission;
                        objCalculationDetails.basis = this.Basis;
                        // The total is read back from the button text that calculateAmount and
                        // setContestValuesInNubers keep up to date, not recomputed from the rows.
                        objCalculationDetails.TotalBet = Convert.ToInt32(v.FindViewById<Button>(Resource.Id.txtTotalBet).Text);
                        // The second argument, false, is passed with the calculation details. The
                        // XML it returns is what gets stored.
                        string Xml = CalculationClass.CalculationBetValuesOpenSheet(objCalculationDetails, false);
                        byte Is2D3D = 0;
                        // Sends the XML with the draw, the logged-in user from
                        // MainActivity.FK_Uid, the client, basis, commission and total. Is2D3D is
                        // passed as 0 and the flag after it as true.
                        string result = await sqlDatabaseClass.BMSD_BetDetailsAndCalculationInsertUpdateAnd(this.FK_DrawId, MainActivity.FK_Uid, this.FK_ClientId, Xml, this.Basis, Is2D3D, true, this.commission, objCalculationDetails.TotalBet);
                        progress.Hide();
                        // The result is read as "message|status", and status "1" means success. A
                        // result with no '|' makes ElementAt(1) throw, and the catch shows that
                        // exception's message instead.
                        if (result.Split('|').ElementAt(1) == "1")
                        {
                            Toasty.Success(Context, (result.Split('|').ElementAt(0)), 4).Show();
                            // On success the countdown is stopped, so its ticks no longer write
                            // into this page's title. The page is then replaced with
                            // ClientContestListForPlay.
                            this.timer.Stop();
                            var fragContestSelection = new ClientContestListForPlay();
                            var transmaster = FragmentManager.BeginTransaction();
                            transmaster.Replace(Resource.Id.container_frame, fragContestSelection);
                            transmaster.Commit();
                        }
                        else
                        {
                            // On failure the server message is shown and the page stays as it is,
                            // with every entry kept, so the user can submit again.
                            Toasty.Error(Context, (result.Split('|').ElementAt(0)), 4).Show();
                        }

                        // Requests a full garbage collection after each submit attempt that
                        // reaches this point.
                        GC.Collect();
                        }
                        catch (Exception ex)
                        {
                            // The null-conditional covers a failure before any progress dialog has
                            // been created, for example if MainActivity.UserId is null on the
                            // first submit.
                            progress?.Hide();
                            Toasty.Error(Context, (ex.Message).ToString(), 4).Show();
                        }
                    })
                .SetNegativeButton("CANCEL", (sent, args) =>
                {;
                })
                .SetMessage("Do you want to submit?")
                .SetTitle("Transection Alert")
                .SetCancelable(false)
                .SetIcon(Resource.Drawable.F20BB)
                .Show();
                }
                catch (Exception ex)
                {
                    // Catches failures while building or showing the confirmation dialog.
                    // Exceptions inside the CONFIRM handler are caught by that handler's own
                    // catch.
                    Toasty.Error(Context, (ex.Message).ToString(), 4).Show();
                }
            };
            // Puts the cursor in field 01 when the page opens.
            this.txtNumber01.RequestFocus();
            return v;
        }
        /// <summary>
        /// Turns the grid into a DataTable of Number, Amount and BetTypeId on a Task.Run worker.
        /// BetTypeId is 1 for the two-digit grid, 2 for single digits and 3 for triples. Number is
        /// the array index as unpadded text, so field 07 holding "50" becomes the row ("7", 50, 1).
        /// Field 333 holding "20" becomes ("3", 20, 3), because the triple's digit is stored only
        /// once.
        /// </summary>
        private Task<DataTable> getBetEntriesInDatatable()
        {
            return Task.Run(() =>
            {
                var txtNumberArray = new EditText[] { txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09, txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20, txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30, txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40, txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50, txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59,
                                                   txtNumber60, txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69, txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79, txtNumber80, txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90, txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99};
                var txtNumberArray1 = new EditText[] { txtNumber0, txtNumber1, txtNumber2,
                                                   txtNumber3, txtNumber4, txtNumber5, txtNumber6, txtNumber7, txtNumber8, txtNumber9 };
                var txtNumberArray2 = new EditText[] { txtNumber000, txtNumber111, txtNumber222,
                                                   txtNumber333, txtNumber444, txtNumber555, txtNumber666, txtNumber777, txtNumber888,
                                                   txtNumber999 };

                // Column types: the int amounts and the int literal type ids passed to Rows.Add
                // are converted by the DataTable to double and byte.
                System.Data.DataTable DT_Entries = new DataTable();
                DT_Entries.Columns.Add("Number", typeof(string));
                DT_Entries.Columns.Add("Amount", typeof(double));
                DT_Entries.Columns.Add("BetTypeId", typeof(byte));

                for (int i = 0; i < txtNumberArray.Length; i++)
                {
                    if (!string.IsNullOrEmpty(txtNumberArray[i].Text))
                    {
                        // Convert.ToInt32 rejects text that is not a whole number within int
                        // range. The task faults on the first such field, and no table is
                        // returned.
                        DT_Entries.Rows.Add(i.ToString(), Convert.ToInt32(txtNumberArray[i].Text), 1);

                    }
                }
                for (int i = 0; i < txtNumberArray1.Length; i++)
                {
                    if (!string.IsNullOrEmpty(txtNumberArray1[i].Text))
                        DT_Entries.Rows.Add(i.ToString(), Convert.ToInt32(txtNumberArray1[i].Text), 2);
                }

                for (int i = 0; i < txtNumberArray2.Length; i++)
                {
                    if (!string.IsNullOrEmpty(txtNumberArray2[i].Text))
                        DT_Entries.Rows.Add(i.ToString(), Convert.ToInt32(txtNumberArray2[i].Text), 3);
                }

                return DT_Entries;
            });
        }

        /// <summary>
        /// Recomputes the page total from scratch on each call by summing every non-empty field in
        /// all three groups. The editText argument is not read, so the result does not depend on
        /// which field changed. For example, fields holding 10, 20 and 5 give 35.
        /// </summary>
        private void calculateAmount(EditText editText)
        {
            try
            {
                // The total button is looked up on each call through the root view v.
                Button btnTotalSum = v.FindViewById<Button>(Resource.Id.txtTotalBet);

                var txtNumberArray = new EditText[] { txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09, txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20, txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30, txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40, txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50, txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59,
                                                   txtNumber60, txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69, txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79, txtNumber80, txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90, txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99};
                var txtNumberArray1 = new EditText[] { txtNumber0, txtNumber1, txtNumber2,
                                                   txtNumber3, txtNumber4, txtNumber5, txtNumber6, txtNumber7, txtNumber8, txtNumber9 };
                var txtNumberArray2 = new EditText[] { txtNumber000, txtNumber111, txtNumber222,
                                                   txtNumber333, txtNumber444, txtNumber555, txtNumber666, txtNumber777, txtNumber888,
                                                   txtNumber999 };





                // Summed as int. A field that does not parse as int throws, and the catch shows
                // the error while the button keeps its previous total.
                int totalSum = 0;

                for (int i = 0; i < txtNumberArray.Length; i++)
                {
                    if (!string.IsNullOrEmpty(txtNumberArray[i].Text))
                        totalSum += Convert.ToInt32(txtNumberArray[i].Text);
                }
                for (int i = 0; i < txtNumberArray1.Length; i++)
                {
                    if (!string.IsNullOrEmpty(txtNumberArray1[i].Text))
                        totalSum += Convert.ToInt32(txtNumberArray1[i].Text);
                }

                for (int i = 0; i < txtNumberArray2.Length; i++)
                {
                    if (!string.IsNullOrEmpty(txtNumberArray2[i].Text))
                        totalSum += Convert.ToInt32(txtNumberArray2[i].Text);
                }


                // Submit later reads this text back as TotalBet, so it must stay a plain integer
                // string.
                btnTotalSum.Text = totalSum.ToString();
            }
            catch (Exception ex)
            {
                // A parse error is reported as a toast instead of escaping the TextChanged
                // handler.
                Toasty.Error(Context, (ex.Message).ToString(), 4).Show();
            }
            // Forces a garbage collection on every recomputation. This runs on each keystroke once
            // IsDataLoad is false.
            GC.Collect();
        }
        /// <summary>
        /// Loads the grid from a Hashtable keyed as the go-back handler writes it: "00" to "99",
        /// "0" to "9", and "000" to "999". Any field whose key is absent is set to empty, so the
        /// call replaces the grid's contents rather than merging into them. It then writes the
        /// total itself, because the TextChanged guard is still on. Unlike calculateAmount it has
        /// no try, so a stored value that is not an integer throws out of OnCreateView.
        /// </summary>
        private void setContestValuesInNubers(Hashtable dictContestDetails)
        {
            EditText[] txtNumberArray = new EditText[] { txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09, txtNumber10, txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20, txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30, txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40, txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50, txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59,
                                                   txtNumber60, txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69, txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79, txtNumber80, txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90, txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99};
            EditText[] txtNumberArray1 = new EditText[] { txtNumber0, txtNumber1, txtNumber2,
                                                   txtNumber3, txtNumber4, txtNumber5, txtNumber6, txtNumber7, txtNumber8, txtNumber9 };
            EditText[] txtNumberArray2 = new EditText[] { txtNumber000, txtNumber111, txtNumber222,
                                                   txtNumber333, txtNumber444, txtNumber555, txtNumber666, txtNumber777, txtNumber888,
                                                   txtNumber999 };

            for (int i = 0; i < txtNumberArray.Count(); i++)
            {
                // Pads to two characters to match the go-back keys: index 7 looks up "07", and
                // index 42 looks up "42".
                string key = i.ToString().Length > 1 ? i.ToString() : "0" + i.ToString();
                // Values are written with ToString, so any object type stored in the Hashtable
                // ends up as its text form.
                txtNumberArray[i].Text = dictContestDetails.ContainsKey(key) ? dictContestDetails.Get(key).ToString() : "";
            }
            for (int i = 0; i < txtNumberArray1.Count(); i++)
            {
                // Single-digit keys are unpadded, "0" to "9", which keeps them separate from the
                // padded "00" to "09".
                string key = i.ToString();
                txtNumberArray1[i].Text = dictContestDetails.ContainsKey(key) ? dictContestDetails.Get(key).ToString() : "";
            }
            for (int i = 0; i < txtNumberArray2.Count(); i++)
            {
                // The triple key repeats the index digit three times: index 4 looks up "444".
                string key = i.ToString() + i.ToString() + i.ToString();
                txtNumberArray2[i].Text = dictContestDetails.ContainsKey(key) ? dictContestDetails.Get(key).ToString() : "";
            }

            // Same summing logic as calculateAmount. It is done once here because the per-field
            // handlers are held back by IsDataLoad while the fields are filled.
            int totalSum = 0;

            for (int i = 0; i < txtNumberArray.Length; i++)
            {
                if (!string.IsNullOrEmpty(txtNumberArray[i].Text))
                    totalSum += Convert.ToInt32(txtNumberArray[i].Text);
            }
            for (int i = 0; i < txtNumberArray1.Length; i++)
            {
                if (!string.IsNullOrEmpty(txtNumberArray1[i].Text))
                    totalSum += Convert.ToInt32(txtNumberArray1[i].Text);
            }

            for (int i = 0; i < txtNumberArray2.Length; i++)
            {
                if (!string.IsNullOrEmpty(txtNumberArray2[i].Text))
                    totalSum += Convert.ToInt32(txtNumberArray2[i].Text);
            }

            // Writes the starting total that submit will later parse as TotalBet.
            Button btnTotalSum = v.FindViewById<Button>(Resource.Id.txtTotalBet);
            btnTotalSum.Text = totalSum.ToString();
        }

        /// <summary>
        /// Routes a spinner choice, compared by the item's text, to the matching bulk-entry pop-up.
        /// </summary>
        private void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The sender is the spinner this handler was attached to in OnCreateView.
            Spinner spinner = (Spinner)sender;

            var type = spinner.SelectedItem.ToString();

            switch (type)
            {
                case "JODA":
                    {
                        // Resets the selection to position 0 before opening the pop-up. Spinner
                        // only raises ItemSelected when the selection changes, so without the
                        // reset, choosing the same option a second time would not reopen it.
                        spinner.SetSelection(0);
                        this.showJodiPopUp();
                    }

                    break;
                case "CROSS":
                    {
                        spinner.SetSelection(0);
                        this.showCrossingPopUp();
                    }
                    break;
                case "FROM-TO":
                    {
                        spinner.SetSelection(0);
                        this.showfromToNumberPopUp();
                    }
                    break;
                case "OPEN GAME":
                    {
                        spinner.SetSelection(0);
                        this.showOpenGamePopUp();
                    }
                    break;
                // Any other text, including whatever item sits at position 0, does nothing.
                default:
                    break;
            }
        }
        /// <summary>
        /// Inflated pop-up content kept as a field, so saveOpenGame can find the same input views
        /// the dialog shows.
        /// </summary>
        private View viewOpenGame;
        /// <summary>
        /// Shows the open-game pop-up: a string of two-digit pairs plus one amount, added to each
        /// pair's grid field. The dialog is stored in the shared dialog1 field that every save and
        /// cancel method hides. It is built non-cancelable, so only its buttons close it.
        /// </summary>
        private void showOpenGamePopUp()
        {
            var dialog = new Android.App.AlertDialog.Builder(this.Context);

            this.viewOpenGame = base.LayoutInflater.Inflate(Resource.Layout.ContentOpengame, null);

            var numberOpenGame = this.viewOpenGame.FindViewById<EditText>(Resource.Id.txtOpenGame);
            var amountOpenGame = this.viewOpenGame.FindViewById<EditText>(Resource.Id.txtamountOpenGame);
            // This layout's save and back buttons reuse the btnJodiOk and btnJodiBack ids, scoped
            // to viewOpenGame.
            var btnSave = this.viewOpenGame.FindViewById<Button>(Resource.Id.btnJodiOk);
            var btncancle = this.viewOpenGame.FindViewById<Button>(Resource.Id.btnJodiBack);

            // Validation errors and bad input from saveOpenGame are shown as toasts, and the
            // dialog stays open.
            btnSave.Click += (sender, e) =>
            {
                try
                {
                    this.saveOpenGame();
                }
                catch (Exception ex)
                {
                    Toasty.Error(Context, (ex.Message).ToString(), 4).Show();
                }
            };

            btncancle.Click += (sender, e) =>
            {
                this.cancleOpenGame();
            };
            dialog.SetView(this.viewOpenGame);
            // Overwrites dialog1, so cancel and save act on whichever pop-up was shown most
            // recently.
            dialog1 = dialog.Create();
            dialog1.SetCancelable(false);
            dialog1.Show();
        }
        /// <summary>
        /// Splits the entered digits into two-digit pairs and adds the amount to each pair's grid
        /// field. Each write raises TextChanged, which refreshes the page total through
        /// calculateAmount.
        /// </summary>
        private void saveOpenGame()
        {
            var numberOpenGame = this.viewOpenGame.FindViewById<EditText>(Resource.Id.txtOpenGame);
            var amountOpenGame = this.viewOpenGame.FindViewById<EditText>(Resource.Id.txtamountOpenGame);


            // An empty number or amount is reported, and focus moves to the empty input. The
            // dialog stays open.
            if (string.IsNullOrEmpty(numberOpenGame.Text))
            {
                Toasty.Error(Context, ("Enter Number."), 4).Show();
                numberOpenGame.RequestFocus();
                return;
            }

            if (string.IsNullOrEmpty(amountOpenGame.Text))
            {
                Toasty.Error(Context, ("Enter Amount."), 4).Show();
                amountOpenGame.RequestFocus();
                return;
            }

            // Odd-length input is rejected because it cannot be split into whole pairs. "123"
            // fails here, while "1234" passes.
            if (numberOpenGame.Text.Length % 2 != 0)
            {
                Toasty.Error(Context, ("Number must be in Jodi."), 4).Show();
                numberOpenGame.RequestFocus();
                return;
            }

            // Cuts the text into chunks of two; the chunk count (len + 1) / 2 equals len / 2 for
            // the even lengths allowed here. For example, "071245" gives "07", "12" and "45".
            var numberGrp = Enumerable.Range(0, (numberOpenGame.Text.Length + 2 - 1) / 2).Select(i => numberOpenGame.Text.Substring(i * 2, Math.Min(numberOpenGame.Text.Length - i * 2, 2))).ToArray();


            int totalSum = (numberOpenGame.Text.Length / 2) * Convert.ToInt32(amountOpenGame.Text);
            var txtNumberArray = new EditText[] {
                              txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09, txtNumber10,
                                                   txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20,
                                                   txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30,
                                                   txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40,
                                                   txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50,
                                                   txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59,
                                                   txtNumber60, txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69,
                                                   txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79,
                                                   txtNumber80, txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89,
                                                   txtNumber90, txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99
            };

            // A pair that appears twice adds the amount twice: "1212" with amount 5 raises field
            // 12 by 10.
            foreach (var item in numberGrp)
            {
                // The pair is parsed to its grid index, so "07" becomes 7 and lands on
                // txtNumber07. A pair with a non-digit throws FormatException; pairs before it
                // keep their new amounts and the dialog stays open.
                int i = Convert.ToInt32(item);

                // An empty field takes the amount as typed, and otherwise the two are added as
                // ints. For example, a field holding "10" with amount "5" becomes "15".
                txtNumberArray[i].Text = string.IsNullOrEmpty(txtNumberArray[i].Text) ? amountOpenGame.Text : (Convert.ToInt32(txtNumberArray[i].Text) + Convert.ToInt32(amountOpenGame.Text)).ToString();
            }
            // Reached only when every pair was applied.
            dialog1.Hide();
        }
        /// <summary>
        /// Closes the open-game pop-up through dialog1 without touching the grid.
        /// </summary>
        private void cancleOpenGame()
        {
            dialog1.Hide();
        }

        /// <summary>
        /// Jodi pop-up content, set by showJodiPopUp and read back by saveJodi.
        /// </summary>
        private View viewJodi;
        /// <summary>
        /// Builds two-digit numbers from every ordered pair of characters in the entered text and
        /// adds the amount to each. The chkjodha box decides whether pairs of the same digit are
        /// included.
        /// </summary>
        private void saveJodi()
        {
            var number = this.viewJodi.FindViewById<EditText>(Resource.Id.txtjodhaNumberValue);
            var amount = this.viewJodi.FindViewById<EditText>(Resource.Id.txtjodhaAmountValue);
            var jantriType = this.viewJodi.FindViewById<CheckBox>(Resource.Id.chkjodha);

            // An empty number or amount is reported, and that input gets focus.
            if (string.IsNullOrEmpty(number.Text))
            {
                Toasty.Error(Context, ("Enter Number."), 4).Show();
                number.RequestFocus();
                return;
            }

            if (string.IsNullOrEmpty(amount.Text))
            {
                Toasty.Error(Context, ("Enter Amount."), 4).Show();
                amount.RequestFocus();
                return;
            }


            // Each character of the text is treated as one digit; the pairs below are formed from
            // these characters.
            var numberGrp = number.Text;

            var txtNumberArray = new EditText[] {
                              txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09, txtNumber10,
                                                   txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20,
                                                   txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30,
                                                   txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40,
                                                   txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50,
                                                   txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59,
                                                   txtNumber60, txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69,
                                                   txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79,
                                                   txtNumber80, txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89,
                                                   txtNumber90, txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99
            };

            // Unchecked includes same-digit pairs: "12" adds the amount to 11, 12, 21 and 22. A
            // repeated digit in the input repeats pairs, so "112" adds it four times to 11, twice
            // to 12 and 21, and once to 22.
            if (jantriType.Checked == false)
            {
                for (int i = 0; i < numberGrp.Length; i++)
                {
                    for (int j = 0; j < numberGrp.Length; j++)
                    {
                        // Two characters joined and parsed give the grid index, so '3' and '7'
                        // give 37. A non-digit character throws FormatException; fields already
                        // updated keep their new amounts.
                        int num = Convert.ToInt32(numberGrp[i].ToString() + numberGrp[j].ToString());

                        txtNumberArray[num].Text = string.IsNullOrEmpty(txtNumberArray[num].Text) ? amount.Text : (Convert.ToInt32(txtNumberArray[num].Text) + Convert.ToInt32(amount.Text)).ToString();
                    }
                }
            }
            else
            {
                // Checked skips pairs whose two characters are equal, so "12" adds the amount only
                // to 12 and 21.
                for (int i = 0; i < numberGrp.Length; i++)
                {
                    for (int j = 0; j < numberGrp.Length; j++)
                    {
                        if (numberGrp[i].ToString() != numberGrp[j].ToString())
                        {
                            int num = Convert.ToInt32(numberGrp[i].ToString() + numberGrp[j].ToString());

                            txtNumberArray[num].Text = string.IsNullOrEmpty(txtNumberArray[num].Text) ? amount.Text : (Convert.ToInt32(txtNumberArray[num].Text) + Convert.ToInt32(amount.Text)).ToString();
                        }
                    }
                }
            }
            // Closes the pop-up only when every pair was applied; an exception above leaves it
            // open.
            dialog1.Hide();
        }
        /// <summary>
        /// Pairs each digit of the andar text with each digit of the bahar text, in that order, and
        /// adds the amount to every resulting grid field. For example, andar "12" with bahar "34"
        /// updates 13, 14, 23 and 24.
        /// </summary>
        private void saveCrossing()
        {
            var aNumber = this.viewCrossing.FindViewById<EditText>(Resource.Id.txtcrossingAndarNumberValue);
            var bNumber = this.viewCrossing.FindViewById<EditText>(Resource.Id.txtcrossingBaharNumberValue);
            var amount = this.viewCrossing.FindViewById<EditText>(Resource.Id.txtcrossingAmountValue);
            var jantriType = this.viewCrossing.FindViewById<CheckBox>(Resource.Id.chkcrossing);

            // Each of the three inputs is required in turn; the first empty one is reported and
            // focused.
            if (string.IsNullOrEmpty(aNumber.Text))
            {
                Toasty.Error(Context, ("Enter Andar Number."), 4).Show();
                aNumber.RequestFocus();
                return;
            }

            if (string.IsNullOrEmpty(bNumber.Text))
            {
                Toasty.Error(Context, ("Enter Bahar Number."), 4).Show();
                bNumber.RequestFocus();
                return;
            }

            if (string.IsNullOrEmpty(amount.Text))
            {
                Toasty.Error(Context, ("Enter Amount."), 4).Show();
                amount.RequestFocus();
                return;
            }

            var aNumberGrp = aNumber.Text;
            var bNumberGrp = bNumber.Text;
            var txtNumberArray = new EditText[] {
                              txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09, txtNumber10,
                                                   txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20,
                                                   txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30,
                                                   txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40,
                                                   txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50,
                                                   txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59,
                                                   txtNumber60, txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69,
                                                   txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79,
                                                   txtNumber80, txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89,
                                                   txtNumber90, txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99
            };


            // The chkcrossing box starts checked in showCrossingPopUp. When checked, every
            // andar-bahar pair is used, including same-digit ones: andar "12" with bahar "23"
            // updates 12, 13, 22 and 23. Note the polarity is the reverse of saveJodi's checkbox.
            if (jantriType.Checked)
            {
                for (int i = 0; i < aNumberGrp.Length; i++)
                {
                    for (int j = 0; j < bNumberGrp.Length; j++)
                    {
                        // Andar supplies the tens digit and bahar the units digit, so andar '4'
                        // with bahar '9' gives field 49.
                        int num = Convert.ToInt32(aNumberGrp[i].ToString() + bNumberGrp[j].ToString());
                        txtNumberArray[num].Text = string.IsNullOrEmpty(txtNumberArray[num].Text) ? amount.Text : (Convert.ToInt32(txtNumberArray[num].Text) + Convert.ToInt32(amount.Text)).ToString();
                    }
                }
            }
            else
            {
                for (int i = 0; i < aNumberGrp.Length; i++)
                {
                    for (int j = 0; j < bNumberGrp.Length; j++)
                    {
                        // Unchecked drops pairs with equal digits: andar "12" with bahar "23" then
                        // updates 12, 13 and 23, skipping 22.
                        if (aNumberGrp[i].ToString() != bNumberGrp[j].ToString())
                        {
                            int num = Convert.ToInt32(aNumberGrp[i].ToString() + bNumberGrp[j].ToString());
                            txtNumberArray[num].Text = string.IsNullOrEmpty(txtNumberArray[num].Text) ? amount.Text : (Convert.ToInt32(txtNumberArray[num].Text) + Convert.ToInt32(amount.Text)).ToString();
                        }
                    }
                }
            }

            // Closes the pop-up after all pairs were applied.
            dialog1.Hide();
        }
        /// <summary>
        /// Adds the amount to every two-digit field from the From number to the To number, both
        /// ends included.
        /// </summary>
        private void saveFromTo()
        {
            var fromNumber = this.viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtfromToNumberValueFrom);
            var toNumber = this.viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtfromToNumberValueTo);
            var amount = this.viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtfromToNumberAmountValue);

            // Empty From, To or amount is reported, and that input gets focus.
            if (string.IsNullOrEmpty(fromNumber.Text))
            {
                Toasty.Error(Context, ("Enter From Number."), 4).Show();
                fromNumber.RequestFocus();
                return;
            }

            if (string.IsNullOrEmpty(toNumber.Text))
            {
                Toasty.Error(Context, ("Enter To Number."), 4).Show();
                toNumber.RequestFocus();
                return;
            }

            if (string.IsNullOrEmpty(amount.Text))
            {
                Toasty.Error(Context, ("Enter Amount."), 4).Show();
                amount.RequestFocus();
                return;
            }


            // The order check runs before the length checks, so both texts must already parse as
            // int here, or the caller's catch shows the error.
            if (Convert.ToInt32(fromNumber.Text) > Convert.ToInt32(toNumber.Text))
            {
                Toasty.Error(Context, ("From Number should be less then To Number."), 4).Show();
                fromNumber.RequestFocus();
                return;
            }

            // Lengths above two are rejected, which keeps both ends within 0 to 99, the index
            // range of the grid array.
            if (fromNumber.Text.Length > 2)
            {
                Toasty.Error(Context, ("From Number should be less then 99."), 4).Show();
                fromNumber.RequestFocus();
                return;
            }

            if (toNumber.Text.Length > 2)
            {
                Toasty.Error(Context, ("From Number should be less the 99."), 4).Show();
                toNumber.RequestFocus();
                return;
            }

            // Converting to byte rejects negatives. For example, "-1" passes the length check but
            // throws OverflowException here.
            byte fromNo = Convert.ToByte(fromNumber.Text);
            byte toNo = Convert.ToByte(toNumber.Text);
            var txtNumberArray = new EditText[] { txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06, txtNumber07, txtNumber08, txtNumber09, txtNumber10,
                                                   txtNumber11, txtNumber12, txtNumber13, txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20,
                                                   txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27, txtNumber28, txtNumber29, txtNumber30,
                                                   txtNumber31, txtNumber32, txtNumber33, txtNumber34, txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40,
                                                   txtNumber41, txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48, txtNumber49, txtNumber50,
                                                   txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55, txtNumber56, txtNumber57, txtNumber58, txtNumber59,
                                                   txtNumber60, txtNumber61, txtNumber62, txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69,
                                                   txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76, txtNumber77, txtNumber78, txtNumber79,
                                                   txtNumber80, txtNumber81, txtNumber82, txtNumber83, txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89,
                                                   txtNumber90, txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97, txtNumber98, txtNumber99
            };

            // The loop is inclusive: From 10 to 15 updates six fields, 10 through 15, and equal
            // ends update just one.
            for (int i = fromNo; i <= toNo; i++)
            {
                txtNumberArray[i].Text = string.IsNullOrEmpty(txtNumberArray[i].Text) ? amount.Text : (Convert.ToInt32(txtNumberArray[i].Text) + Convert.ToInt32(amount.Text)).ToString();
            }
            dialog1.Hide();
        }
        /// <summary>
        /// One dialog slot shared by all four pop-ups. Each show method overwrites it, and each
        /// save or cancel method hides whatever it currently holds.
        /// </summary>
        private Android.App.AlertDialog dialog1;
        /// <summary>
        /// Shows the jodi pop-up from the ContentJodha layout and wires OK to saveJodi and back to
        /// cancleJodi. Unlike the crossing pop-up, its checkbox keeps the layout's default state.
        /// </summary>
        private void showJodiPopUp()
        {
            var dialog = new Android.App.AlertDialog.Builder(this.Context);

            this.viewJodi = base.LayoutInflater.Inflate(Resource.Layout.ContentJodha, null);

            var number = this.viewJodi.FindViewById<EditText>(Resource.Id.txtjodhaNumberValue);
            var amount = this.viewJodi.FindViewById<EditText>(Resource.Id.txtjodhaAmountValue);
            var btnOk = this.viewJodi.FindViewById<Button>(Resource.Id.btnJodiOk);
            var btnCancle = this.viewJodi.FindViewById<Button>(Resource.Id.btnJodiBack);

            // A validation message or parse error from saveJodi is shown as a toast, and the
            // dialog stays open.
            btnOk.Click += (sender, e) =>
            {
                try
                {
                    this.saveJodi();
                }
                catch (Exception ex)
                {
                    Toasty.Error(Context, (ex.Message).ToString(), 4).Show();
                }
            };

            btnCancle.Click += (sender, e) =>
            {
                try
                {
                    this.cancleJodi();
                }
                catch (Exception ex)
                {
                    Toasty.Error(Context, (ex.Message).ToString(), 4).Show();
                }
            };
            dialog.SetView(this.viewJodi);
            dialog1 = dialog.Create();
            dialog1.SetCancelable(false);
            dialog1.Show();
        }
        /// <summary>
        /// Closes the jodi pop-up through dialog1, leaving the grid as it was.
        /// </summary>
        private void cancleJodi()
        {
            dialog1.Hide();
        }

        /// <summary>
        /// Crossing pop-up content, set by showCrossingPopUp and read back by saveCrossing.
        /// </summary>
        private View viewCrossing;
        /// <summary>
        /// Shows the crossing pop-up from the ContentCrossing layout, with OK wired to saveCrossing
        /// and back to cancleCrossing.
        /// </summary>
        private void showCrossingPopUp()
        {
            var dialog = new Android.App.AlertDialog.Builder(this.Context);

            this.viewCrossing = base.LayoutInflater.Inflate(Resource.Layout.ContentCrossing, null);

            var aNumber = this.viewCrossing.FindViewById<EditText>(Resource.Id.txtcrossingAndarNumberValue);
            var bNumber = this.viewCrossing.FindViewById<EditText>(Resource.Id.txtcrossingBaharNumberValue);
            var amount = this.viewCrossing.FindViewById<EditText>(Resource.Id.txtcrossingAmountValue);
            var jantriType = this.viewCrossing.FindViewById<CheckBox>(Resource.Id.chkcrossing);
            var btnOk = this.viewCrossing.FindViewById<Button>(Resource.Id.btncrossingOk);
            var btnCancle = this.viewCrossing.FindViewById<Button>(Resource.Id.btncrossingBack);

            // Starts checked, which makes saveCrossing include same-digit pairs unless the user
            // unticks it.
            jantriType.Checked = true;
            btnOk.Click += (sender, e) =>
            {
                try
                {
                    this.saveCrossing();
                }
                catch (Exception ex)
                {
                    Toasty.Error(Context, (ex.Message).ToString(), 4).Show();
                }
            };

            btnCancle.Click += (sender, e) =>
            {
                this.cancleCrossing();
            };
            dialog.SetView(this.viewCrossing);
            dialog1 = dialog.Create();
            dialog1.SetCancelable(false);
            dialog1.Show();
        }
        /// <summary>
        /// Closes the crossing pop-up without changing any field.
        /// </summary>
        private void cancleCrossing()
        {
            dialog1.Hide();
        }

        /// <summary>
        /// From-to pop-up content, set by showfromToNumberPopUp and read back by saveFromTo.
        /// </summary>
        private View viewFromToNumberFregment;
        /// <summary>
        /// Shows the from-to pop-up from the ContentFromtonumber layout, with OK wired to
        /// saveFromTo and back to cancleFromTo.
        /// </summary>
        private void showfromToNumberPopUp()
        {
            var dialog = new Android.App.AlertDialog.Builder(this.Context);

            this.viewFromToNumberFregment = base.LayoutInflater.Inflate(Resource.Layout.ContentFromtonumber, null);
            var fromNumber = this.viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtfromToNumberValueFrom);
            var toNumber = this.viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtfromToNumberValueTo);
            var amount = this.viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtfromToNumberAmountValue);
            var btnOk = this.viewFromToNumberFregment.FindViewById<Button>(Resource.Id.btnfromToNumberOk);
            var btnCancle = this.viewFromToNumberFregment.FindViewById<Button>(Resource.Id.btnfromToNumberBack);

            // Parse and conversion exceptions from saveFromTo, such as a negative From, are shown
            // as toasts here.
            btnOk.Click += (sender, e) =>
            {
                try
                {
                    this.saveFromTo();
                }
                catch (Exception ex)
                {
                    Toasty.Error(Context, (ex.Message).ToString(), 4).Show();
                }
            };

            btnCancle.Click += (sender, e) =>
            {
                this.cancleFromTo();
            };

            dialog.SetView(this.viewFromToNumberFregment);
            dialog1 = dialog.Create();
            dialog1.SetCancelable(false);
            dialog1.Show();
        }
        /// <summary>
        /// Closes the from-to pop-up without changing any field.
        /// </summary>
        private void cancleFromTo()
        {
            dialog1.Hide();
        }
        /// <summary>
        /// Runs on a thread-pool thread once per second while the timer is started. The view work
        /// is posted to the UI thread with RunOnUiThread, because views may only be touched there.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            base.Activity.RunOnUiThread(() =>
            {
                // Steps the remaining time down by one second per tick.
                this.time -= (new TimeSpan(0, 0, 1));
                // At zero or below, the title shows CLOSED in dark red and the timer stops, so no
                // further ticks arrive. For example, a start of 00:00:02 shows 00:00:01 after the
                // first tick and CLOSED after the second.
                if (this.time <= new TimeSpan(0, 0, 0))
                {
                    this.txtTitle.Text = "CLOSED";
                    this.txtTitle.SetTextColor(Color.DarkRed);
                    this.timer.Stop();
                }
                else
                    this.txtTitle.Text = this.time.ToString();
            });
        }
    }
}
