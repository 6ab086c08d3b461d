/*
 * Edits one saved bet sheet for a draw and a dealer. Numbers and amounts are entered in the main
 * fields or through pop-up helpers, held as rows of a table view, and then submitted, deleted, or
 * handed on to the Jantri editing fragment. Each row holds a number, its amount and an "X" remove
 * cell, and every entry path merges by number, so a number keeps one row whose amount is the sum
 * of what was entered for it. The total button is recomputed from the rows after each change.
 * Settings, credit balance and any earlier entries arrive in the fragment arguments, and the
 * earlier entries are laid out once in OnResume. Submission turns the rows into a DataTable, runs
 * the shared calculation helpers and sends the result to the database layer, then navigates away
 * when the status part of the reply is "1".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Data;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AccountingContestManagementSystem.DataBaseLayer;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;
using ES.DMoral.ToastyLib;
using Java.IO;
using Java.Util;
using Android.Content;
using Android.Media;
using AlertDialog = Android.App.AlertDialog;
using Fragment = Android.Support.V4.App.Fragment;
using Timer = System.Timers.Timer;

namespace AccountingContestManagementSystem
{
    /// <summary>
    /// Fragment hosted in the activity's nav_host_fragment container. It reaches its sibling
    /// screens only by replacing itself through a FragmentManager transaction, passing settings
    /// along in a Bundle.
    /// </summary>
    public class EditEntriesOpenGamePlay : Fragment
    {
        /// <summary>
        /// Main entry fields. Only the amount field's EditorAction is handled, so pressing Done on
        /// the amount triggers validation and adds the number typed in txtNumberM.
        /// </summary>
        private EditText txtAmountM, txtNumberM;
        /// <summary>
        /// Used as a display, not as a control. Its Text is the running total of all rows: the
        /// credit checks and the submit step parse it back with Convert.ToInt32, so it must always
        /// hold an integer string.
        /// </summary>
        private Button textTotalAmount;
        /// <summary>
        /// Countdown timer for the remaining time. It raises Elapsed on a worker thread, so
        /// Timer_Elapsed moves UI work onto the main thread.
        /// </summary>
        private Timer timer;
        private View v;
        /// <summary>
        /// Table of entry rows. Each child is a TableRow whose child 0 is the number, child 1 the
        /// amount and child 2 the remove cell, and every total and submit loop depends on that
        /// index layout.
        /// </summary>
        private TableLayout tblBetDetails;
        /// <summary>
        /// Scratch field reused for the row currently being built. It does not keep a lasting
        /// reference to any one row.
        /// </summary>
        private TableRow tblBetDetailsRow;
        private Button btnSheetList, txtTitle, buttonClear, textBalanceCreditPoints;
        private int FK_DrawId, FK_BetId;
        private string DrawName;
        private int FK_DealerId;
        private string DealerName;
        private TimeSpan time;
        /// <summary>
        /// Map of number to amount handed in through the arguments. OnResume turns it into rows
        /// once and then sets it to null, so a later resume does not add the same rows twice.
        /// </summary>
        private TreeMap dictContestDetails = new TreeMap();
        /// <summary>
        /// Filled with Convert.ToByte from an int argument, which throws OverflowException for
        /// values outside 0–255. Basis, Multiple and SheetNumber follow the same rule.
        /// </summary>
        private byte commission;
        /// <summary>
        /// Passed to the calculation model multiplied by 10 at submit time, and passed unchanged to
        /// the Jantri fragment.
        /// </summary>
        private float MultipleHaruf;
        private byte Basis;
        private byte Multiple;
        /// <summary>
        /// When true, the credit checks in the pop-up save methods are skipped and the balance
        /// button shows "N/A".
        /// </summary>
        private bool IsCreditUnlimited;

        /// <summary>
        /// Static, so it is shared by every instance of this fragment and overwritten each time
        /// OnCreateView reads the arguments.
        /// </summary>
        private static int BalanceCreditPoints;
        /// <summary>
        /// Static like BalanceCreditPoints. When true, OnCreateView starts the one-second
        /// countdown; otherwise the title shows "UNB" and the timer is never started.
        /// </summary>
        private static bool IsBlockingActiveClient;
        private byte SheetNumber;
        private int PK_SheetDetailsId;
        private string SheetDateTime;
        /// <summary>
        /// Single field shared by all four pop-ups. Each show method overwrites it, and each save
        /// or cancel method hides whichever dialog was stored last.
        /// </summary>
        private AlertDialog dialog;
        private ProgressDialog progress;
        /// <summary>
        /// Inflated pop-up roots kept so that the save methods can find the same EditText fields
        /// again after the user presses save.
        /// </summary>
        private View viewOpenGame,viewJodi,viewCrossing;

        //Crossing Button Declariation
        Button btnCrossingAndar1, btnCrossingAndar2, btnCrossingAndar3, btnCrossingAndar4, btnCrossingAndar5, btnCrossingAndar6, btnCrossingAndar7, btnCrossingAndar8, btnCrossingAndar9, btnCrossingAndar0,
               btnCrossingBahar1, btnCrossingBahar2, btnCrossingBahar3, btnCrossingBahar4, btnCrossingBahar5, btnCrossingBahar6, btnCrossingBahar7, btnCrossingBahar8, btnCrossingBahar9, btnCrossingBahar0;
        /// <summary>
        /// Crossing pop-up widgets, reassigned each time showCrossingPopUp inflates a fresh layout.
        /// The two text views carry the selected digits from calculateCrossing to saveCrossing.
        /// </summary>
        TextView txtViewAndar, txtViewBahar, txtViewCalculatedAmount;
        CheckBox chkIsJodiCut;
        EditText txtAmountCrossing;

        /// <summary>
        /// Root of the From-To pop-up, kept so saveFromTo can read its fields.
        /// </summary>
        View viewFromToNumberFregment;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Create your fragment here
        }

        /// <summary>
        /// Stops the timer, detaches Timer_Elapsed and disposes it before the view goes away, so no
        /// tick can reach views that no longer exist. The null check covers a view torn down before
        /// OnCreateView created the timer.
        /// </summary>
        public override void OnDestroyView()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Elapsed -= Timer_Elapsed;
                timer.Dispose();
            }
            base.OnDestroyView();
        }
        /// <summary>
        /// Handles the Done action on the amount field and sends the typed number down one of four
        /// paths. "aa.bb" adds every number from aa to bb, a longer even-length string is cut into
        /// pairs, and anything of three characters or fewer (a three-character value must repeat
        /// one digit) becomes a single row through onSubmitClick.
        /// </summary>
        private void HandleEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Starts as not handled so that other editor actions keep their default behaviour.
            // Only the Done branch marks the event handled.
            e.Handled = false;
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                // Both fields must be filled before any parsing. Each failure shows a toast, moves
                // focus to the empty field and consumes the action.
                if (String.IsNullOrEmpty(txtNumberM.Text))
                {
                    Toasty.Error(Context, "Enter Number.", 4).Show();
                    txtNumberM.RequestFocus();
                    e.Handled = true;
                    return;
                }

                if (String.IsNullOrEmpty(txtAmountM.Text))
                {
                    Toasty.Error(Context, "Enter Amount.", 4).Show();
                    txtAmountM.RequestFocus();
                    e.Handled = true;
                    return;
                }
                // Check 000 To 999 Seires 

                if (txtNumberM.Text.Length == 3)
                {
                    // A three-character number is accepted only when all three characters match,
                    // for example "555". "556" is rejected here before any other path runs.
                    if (txtNumberM.Text[0].ToString() != txtNumberM.Text[1].ToString() || txtNumberM.Text[1].ToString() != txtNumberM.Text[2].ToString())
                    {
                        Toasty.Error(Context, "Both three numbers should be same.", 4).Show();
                        txtNumberM.RequestFocus();
                        e.Handled = true;
                        return;
                    }
                }
                // Range form: "05.12" adds 05, 06 … 12, each with the typed amount. Each side must
                // be exactly two characters, so "5.12" fails the first check.
                if (txtNumberM.Text.Contains("."))
                {
                    if (txtNumberM.Text.Split('.').ElementAt(0).Length != 2)
                    {
                        Toasty.Error(Context, "From number must be in Jodi.", 4).Show();
                        return;
                    }
                    if (txtNumberM.Text.Split('.').ElementAt(1).Length != 2)
                    {
                        Toasty.Error(Context, "To number must be in Jodi.", 4).Show();
                        return;
                    }
                    // Convert.ToByte throws if either side is not a number in 0–255. If FromNumber
                    // is greater than ToNumber the loop body never runs, and only the total
                    // refresh and field clearing take place.
                    byte FromNumber = Convert.ToByte(txtNumberM.Text.Split('.').ElementAt(0));
                    byte ToNumber = Convert.ToByte(txtNumberM.Text.Split('.').ElementAt(1));
                    // Single-digit values get a leading zero so that they match two-character
                    // rows: 7 is added as "07", which merges with an existing "07" row.
                    for (int i = FromNumber; i <= ToNumber; i++)
                    {
                        if (i.ToString().Length == 1)
                        {
                            onAddCrossingAndJodi("0" + i.ToString(), txtAmountM.Text);
                        }
                        else
                        {
                            onAddCrossingAndJodi(i.ToString(), txtAmountM.Text);
                        }
                    }

                    // Totals are recomputed once after the whole range is added rather than once
                    // per number. The fields are then cleared for the next entry.
                    calculateTotal();
                    txtAmountM.Text = string.Empty;
                    txtNumberM.Text = string.Empty;
                    txtNumberM.RequestFocus();
                }
                else if (txtNumberM.Text.Length > 3)
                {
                    // The string must split into whole pairs. "123456" passes and becomes 12, 34
                    // and 56; "12345" is rejected.
                    if (txtNumberM.Text.Length % 2 != 0)
                    {
                        Toasty.Error(Context, "Number must be in Jodi.", 4).Show();
                        txtNumberM.RequestFocus();
                        return;
                    }
                    string numberOpenGame = txtNumberM.Text;
                    // Produces (Length + 1) / 2 chunks of up to two characters. Because the length
                    // is even at this point, every chunk has exactly two characters.
                    string[] arr = Enumerable.Range(0, (numberOpenGame.Length + 2 - 1) / 2)
                                .Select(i => numberOpenGame.Substring(i * 2, Math.Min(numberOpenGame.Length - i * 2, 2)))
                                .ToArray();
                    for (int i = 0; i < arr.Length; i++)
                    {
                        onAddCrossingAndJodi(arr[i],txtAmountM.Text);
                    }
                    calculateTotal();
                    txtAmountM.Text = string.Empty;
                    txtNumberM.Text = string.Empty;
                    txtNumberM.RequestFocus();
                }
                else
                {
                    // Length 1, 2, or a three-character repeated digit: the typed number is added
                    // as it stands and the total is refreshed inside onSubmitClick.
                    onSubmitClick();
                }
                // Reached only after one of the adding paths has run.
                e.Handled = true;
            }
        }
        /// <summary>
        /// Reads every setting from the arguments, wires the buttons, sets up the countdown and
        /// keeps any earlier entries for OnResume to draw. The arguments Bundle must be present and
        /// must hold a parseable "RemainingTime", or the method throws.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Use this to return your custom view for this Fragment

            Bundle bundle = this.Arguments;
            // These keys mirror the ones the Jantri button writes back, so moving between the two
            // screens keeps the same draw, dealer, sheet and limits.
            FK_BetId = bundle.GetInt("FK_BetId");
            FK_DrawId = bundle.GetInt("FK_DrawId");
            DrawName = bundle.GetString("DrawName");
            FK_DealerId = bundle.GetInt("FK_DealerId");
            DealerName = bundle.GetString("DealerName");
            commission = Convert.ToByte(bundle.GetInt("commission"));
            MultipleHaruf = bundle.GetFloat("MultipleHaruf");
            Basis = Convert.ToByte(bundle.GetInt("Basis"));
            Multiple = Convert.ToByte(bundle.GetInt("Multiple"));
            IsCreditUnlimited = bundle.GetBoolean("IsCreditUnlimited");
            // Writes the static balance, which then applies to every instance of this fragment.
            BalanceCreditPoints = bundle.GetInt("BalanceCreditPoints");
            IsBlockingActiveClient = bundle.GetBoolean("IsBlockingActiveClient");
            SheetNumber = Convert.ToByte(bundle.GetInt("SheetNumber"));
            PK_SheetDetailsId = bundle.GetInt("PK_SheetDetailsId");
            SheetDateTime = bundle.GetString("SheetDateTime");
            // Marks this screen as active on MainActivity. Every path that leaves the screen sets
            // it back to false.
            MainActivity.IsOpenSheetFregment = true;
            v = inflater.Inflate(Resource.Layout.JantriOpengameEditEntries, container, false);
            tblBetDetails = v.FindViewById<TableLayout>(Resource.Id.tblBetDetails);
            textTotalAmount = v.FindViewById<Button>(Resource.Id.textTotalAmount);

            btnSheetList = v.FindViewById<Button>(Resource.Id.btnSheetList);
            // Returns to the sheet list for the same draw and dealer, clearing both MainActivity
            // screen flags before the transaction.
            btnSheetList.Click += delegate
            {
                Bundle bundleSheetList = new Bundle();
                bundleSheetList.PutInt("FK_DrawId", FK_DrawId);
                bundleSheetList.PutInt("FK_DealerId", FK_DealerId);
                bundleSheetList.PutInt("FK_BetId", FK_BetId);
                bundleSheetList.PutString("DrawName", DrawName);
                bundleSheetList.PutString("DealerName", DealerName);
                MainActivity.IsJantriFregment = false;
                MainActivity.IsOpenSheetFregment = false;
                Android.Support.V4.App.Fragment frag = new DealerSheetNoListForEditEntries();
                frag.Arguments = bundle;
                Android.Support.V4.App.FragmentTransaction transaction = this.FragmentManager.BeginTransaction();
                transaction.Replace(Resource.Id.nav_host_fragment, frag);
                transaction.Commit();
            };

            buttonClear = v.FindViewById<Button>(Resource.Id.buttonClear);
            // Asks for confirmation and then drops every row and sets the total to "0". The
            // database is not touched until submit or delete.
            buttonClear.Click += delegate
            {
                new Android.Support.V7.App.AlertDialog.Builder(Context)
               .SetPositiveButton("CONFIRM", delegate (object sent, DialogClickEventArgs args) {
                   tblBetDetails.RemoveAllViews();
                   textTotalAmount.Text = "0";
               })
               .SetNegativeButton("CANCEL", delegate { })
               .SetMessage("Do you want to clear sheet?")
               .SetTitle("Transection Alert")
               .SetCancelable(false)
               .SetIcon(Resource.Drawable.padlock_3)
               .Show();
            };
            textBalanceCreditPoints = v.FindViewById<Button>(Resource.Id.textBalanceCreditPoints);
            textBalanceCreditPoints.Text = "0";
            // Limited credit shows the balance number and unlimited credit shows "N/A". The credit
            // checks read this button's text only for their error message; the comparison itself
            // uses BalanceCreditPoints.
            if (IsCreditUnlimited == false)
            {
                textBalanceCreditPoints.Text = BalanceCreditPoints.ToString();
            }
            else
            {
                textBalanceCreditPoints.Text = "N/A";
            }
            // TimeSpan.Parse throws FormatException for text it cannot read, and
            // ArgumentNullException if the key is missing.
            TimeSpan savedTime = TimeSpan.Parse(bundle.GetString("RemainingTime"));


            txtTitle = v.FindViewById<Button>(Resource.Id.txtTitle);
            txtAmountM = v.FindViewById<EditText>(Resource.Id.txtAmountM);
            txtNumberM = v.FindViewById<EditText>(Resource.Id.txtNumberM);
            // Asks the input method to show the keyboard for the number field so that typing can
            // start at once. A forced show follows later in this method.
            InputMethodManager imm = v.Context.GetSystemService(global::Android.Content.Context.InputMethodService) as InputMethodManager;
           
            imm.ShowSoftInput(txtNumberM, ShowFlags.Implicit);
            imm.ToggleSoftInput(ShowFlags.Implicit, HideSoftInputFlags.ImplicitOnly);
            txtNumberM.RequestFocus();
            
            Button btnJantri = v.FindViewById<Button>(Resource.Id.btnJantri);
            Button btnSubmit = v.FindViewById<Button>(Resource.Id.btnSubmit);
            Button btnCrossing = v.FindViewById<Button>(Resource.Id.btnCrossing);
            Button btnDelete = v.FindViewById<Button>(Resource.Id.btnDelete);
            // A confirmed dialog calls deleteAndMakeNewEntries, which removes this sheet's stored
            // bets on the server side. Cancel does nothing.
            btnDelete.Click += async delegate
            {
                new Android.Support.V7.App.AlertDialog.Builder(Context)
               .SetPositiveButton("CONFIRM", deleteAndMakeNewEntries)
               .SetNegativeButton("CANCEL", delegate { })
               .SetMessage("Do you want to submit?")
               .SetTitle("Transection Alert")
               .SetCancelable(false)
               .SetIcon(Resource.Drawable.padlock_3)
               .Show();
            };
            TextView btnOpenGame = v.FindViewById<TextView>(Resource.Id.btnOpenGame);
            btnOpenGame.PaintFlags = btnOpenGame.PaintFlags | PaintFlags.UnderlineText;
            btnCrossing.Click += delegate { showCrossingPopUp(); };
            // The catch only covers building and showing the dialog. modSheetsClosedState runs
            // later from the dialog's positive button, outside this try block.
            btnSubmit.Click += delegate
            {
                try
                {
                    new Android.Support.V7.App.AlertDialog.Builder(Context)
                   .SetPositiveButton("CONFIRM", modSheetsClosedState)
                   .SetNegativeButton("CANCEL", delegate { })
                   .SetMessage("Do you want to submit?")
                   .SetTitle("Transection Alert")
                   .SetCancelable(false)
                   .SetIcon(Resource.Drawable.padlock_3)
                   .Show();

                }
                catch (Exception ex)
                {
                    Toasty.Error(Context, ex.Message.ToString(), 4).Show();
                }
            };
            // Hands the current rows to the Jantri editing fragment. The timer stops first, and
            // the remaining time is passed on in "RemainingTime" so the next screen can continue
            // the countdown from where it stopped.
            btnJantri.Click += delegate
            {
                timer.Stop();
                var dictJantriDetails = new TreeMap();
                for (int i = 0; i < tblBetDetails.ChildCount; i++)
                {
                    TableRow row = (TableRow)tblBetDetails.GetChildAt(i);
                    // Each row becomes a key and its amount an int value. The rows hold unique
                    // numbers, so no key is overwritten. TreeMap keeps the keys sorted, so the
                    // next screen receives them in key order rather than entry order.
                    dictJantriDetails.Put(((TextView)row.GetChildAt(0)).Text, Convert.ToInt32(((TextView)row.GetChildAt(1)).Text));
                }
                Bundle bundleJantri = new Bundle();
                bundleJantri.PutInt("FK_BetId", FK_BetId);
                bundleJantri.PutInt("FK_DrawId", FK_DrawId);
                bundleJantri.PutString("DrawName", DrawName);
                bundleJantri.PutInt("FK_DealerId", FK_DealerId);
                bundleJantri.PutString("DealerName", DealerName);
                // When blocking is off the timer never ran, so this is still the value read from
                // the arguments.
                bundleJantri.PutString("RemainingTime", time.ToString());
                bundleJantri.PutSerializable("dictContestDetails", (ISerializable)dictJantriDetails);
                bundleJantri.PutInt("commission", commission);
                bundleJantri.PutFloat("MultipleHaruf", MultipleHaruf);
                bundleJantri.PutInt("Basis", Basis);
                bundleJantri.PutInt("Multiple", Multiple);
                bundleJantri.PutInt("BalanceCreditPoints", BalanceCreditPoints);
                bundleJantri.PutBoolean("IsCreditUnlimited", IsCreditUnlimited);
                bundleJantri.PutBoolean("IsBlockingActiveClient", IsBlockingActiveClient);
                bundleJantri.PutInt("SheetNumber", SheetNumber);
                bundleJantri.PutInt("PK_SheetDetailsId", PK_SheetDetailsId);
                bundleJantri.PutString("SheetDateTime", SheetDateTime);
                MainActivity.IsOpenSheetFregment = false;
                MainActivity.IsJantriFregment = true;
                Android.Support.V4.App.Fragment frag = new EditEntriesJantriSheetGamePlay();
                frag.Arguments = bundleJantri;
                Android.Support.V4.App.FragmentTransaction transaction = this.FragmentManager.BeginTransaction();
                transaction.Replace(Resource.Id.nav_host_fragment, frag);
                transaction.Commit();
            };
            ((AppCompatActivity)this.Activity).SupportActionBar.Title = DrawName + " | " + DealerName;
            time = savedTime;
            timer = new Timer();
            // Only a blocking client gets the ticking countdown. The timer object is created in
            // both cases so that OnDestroyView and the Jantri handler can call Stop on it without
            // a null check.
            if (IsBlockingActiveClient==true)
            {
                txtTitle.Text = time.ToString();
                timer.Interval = 1000;
                timer.Elapsed += Timer_Elapsed;
                timer.Start();
            }
            else
            {
                txtTitle.Text = "UNB";
                timer.Stop();
            }
            txtAmountM.EditorAction += HandleEditorAction;
            InputMethodManager inputMetohdManager = (InputMethodManager)v.Context.GetSystemService(global::Android.Content.Context.InputMethodService);
            inputMetohdManager.ShowSoftInput(txtNumberM, ShowFlags.Forced);

            // Replaces the empty map from the field initializer only when earlier entries were
            // passed in. Without the key the empty map stays, and OnResume draws no rows but still
            // sets the total.
            if (bundle.ContainsKey("dictContestDetails"))
            {
                dictContestDetails = ((TreeMap)(bundle.GetSerializable("dictContestDetails")));
            }

            return v;
        }

        /// <summary>
        /// Draws the rows held in dictContestDetails, sets the total, and clears the map so later
        /// resumes skip this step. Rows are appended in map order; entries typed later are inserted
        /// at the top instead.
        /// </summary>
        public override void OnResume()
        {
            // After the first resume the map is null, so returning to this fragment keeps the rows
            // already on screen.
            if (dictContestDetails == null)
            {
                base.OnResume();
                return;
            }
            string strNumber;
            string strAmount;

            // Wraps the same Java TreeMap handle so it can be walked with foreach. DoNotRegister
            // leaves ownership of the handle with dictContestDetails.
            var javaDict = new Android.Runtime.JavaDictionary<string, string>(dictContestDetails.Handle, Android.Runtime.JniHandleOwnership.DoNotRegister);
            foreach (var item in javaDict)
            {
                strNumber = Convert.ToString(item.Key);
                // The value is fetched again from the TreeMap by key and turned into text. It
                // works for int values such as those the Jantri button stores.
                strAmount = Convert.ToString(dictContestDetails.Get(strNumber));

                // Builds the same three-cell row layout as onAddCrossingAndJodi, because the total
                // and submit loops read the amount from child index 1.
                tblBetDetailsRow = new TableRow(Context);
                tblBetDetailsRow.WeightSum = 3;

                TableRow.LayoutParams par = new TableRow.LayoutParams(global::Android.Views.ViewGroup.LayoutParams.MatchParent, global::Android.Views.ViewGroup.LayoutParams.MatchParent);
                par.Weight = 1;
                par.LeftMargin = 3;
                par.TopMargin = 3;
                TextView ContestEntriesNumber = new TextView(Context);
                ContestEntriesNumber.Text = strNumber;
                ContestEntriesNumber.TextSize = 25;
                ContestEntriesNumber.SetWidth(300);
                ContestEntriesNumber.LayoutParameters = par;
                ContestEntriesNumber.SetBackgroundResource(Resource.Layout.ShapeLayoutLabel);
                ContestEntriesNumber.SetTypeface(null, TypefaceStyle.Bold);
                ContestEntriesNumber.SetTextColor(Color.Rgb(0, 0, 0));
                ContestEntriesNumber.Gravity = GravityFlags.CenterHorizontal;
                TextView ContestEntriesAmount = new TextView(Context);
                ContestEntriesAmount.Text = strAmount;
                ContestEntriesAmount.TextSize = 25;
                ContestEntriesAmount.SetWidth(300);
                ContestEntriesAmount.LayoutParameters = par;
                ContestEntriesAmount.Gravity = GravityFlags.CenterHorizontal;
                ContestEntriesAmount.SetTextColor(Color.Rgb(0, 0, 0));
                ContestEntriesAmount.SetTypeface(null, TypefaceStyle.Bold);
                ContestEntriesAmount.SetBackgroundResource(Resource.Layout.ShapeLayoutLabel);
                TextView remove = new TextView(Context);
                remove.Text = "X";
                remove.TextSize = 25;
                remove.SetWidth(100);
                remove.LayoutParameters = par;
                remove.SetTextColor(Color.White);
                remove.SetTypeface(null, TypefaceStyle.Bold);

                remove.Gravity = GravityFlags.CenterHorizontal;
                remove.SetBackgroundResource(Resource.Layout.ShapeLayoutRemove);
                remove.Click += (sender, e) =>
                {
                    onRemoveClick(sender, e);
                };
                tblBetDetailsRow.AddView(ContestEntriesNumber);
                tblBetDetailsRow.AddView(ContestEntriesAmount);
                tblBetDetailsRow.AddView(remove);

                // Added at the end of the table, so a map of "05", "12" produces those rows in
                // that order.
                tblBetDetails.AddView(tblBetDetailsRow);
            }
            // Sum of child 1 of every row, the same calculation that calculateTotal performs.
            int totalAmount = 0;
            for (int i = 0; i < tblBetDetails.ChildCount; i++)
            {
                TableRow row = (TableRow)tblBetDetails.GetChildAt(i);
                TextView txtAmount = (TextView)row.GetChildAt(1);
                totalAmount = totalAmount + Convert.ToInt32(txtAmount.Text);
            }
            textTotalAmount.Text = totalAmount.ToString();
            // Setting the map to null is what stops the next OnResume from redrawing these rows.
            dictContestDetails = null;
            base.OnResume();
        }
        /// <summary>
        /// Counts the remaining time down by one second per tick. At zero or below it shows "TIME
        /// UP" and stops the timer, so the time never keeps going negative.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // A tick can arrive after the fragment has been detached, when Activity is null. Such
            // a tick is dropped and time stays unchanged.
            var activity = Activity;
            if (activity == null)
            {
                return;
            }
            // The decrement runs on the UI thread together with the text update, so time is only
            // changed from that thread. For example, 00:00:02 becomes 00:00:01 and then "TIME UP".
            activity.RunOnUiThread(() =>
            {
                time = time - new TimeSpan(0, 0, 1);

                if (time <= new TimeSpan(0, 0, 0))
                {
                    txtTitle.Text = "TIME UP";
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
        /// Shows the OPEN GAME pop-up, which takes a digit string cut into pairs. Save runs
        /// saveOpenGame; its exceptions, such as a bad number format, become a toast and the dialog
        /// stays open.
        /// </summary>
        void showOpenGamePopUp()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(Context);
            viewOpenGame = LayoutInflater.Inflate(Resource.Layout.OpenGamePopUp, null);

            EditText txtNumberOpenGame = viewOpenGame.FindViewById<EditText>(Resource.Id.txtNumberOpenGame);
            EditText txtAmountOpenGame = viewOpenGame.FindViewById<EditText>(Resource.Id.txtAmountOpenGame);
            Button btnsave = viewOpenGame.FindViewById<Button>(Resource.Id.btnsaveOpenGame);
            Button btnCanclosve = viewOpenGame.FindViewById<Button>(Resource.Id.btnCancleOpenGame);
            txtNumberOpenGame.RequestFocus();
            btnsave.Click += delegate {
                                    try
                                    {
                                        saveOpenGame();
                                    }
                                    catch (Exception Ex)
                                    {
                                        Toasty.Error(Context, Ex.Message.ToString(), 4).Show();
                                    }
                                };
            btnCanclosve.Click += delegate { cancleOpenGame(); };
            alert.SetView(viewOpenGame);
            dialog = alert.Create();
            dialog.SetCancelable(false);
            dialog.Show();
        }
        /// <summary>
        /// Hides the dialog stored in the shared field, which is the pop-up shown most recently.
        /// </summary>
        private void cancleOpenGame()
        {
            dialog.Hide();
        }

        /// <summary>
        /// Shows the JODA pop-up, which takes a set of digits and expands them into two-digit pairs
        /// in saveJodi. Buttons reuse the open-game ids inside the jodiPopUp layout.
        /// </summary>
        void showJodiPopUp()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(Context);
           
            viewJodi = LayoutInflater.Inflate(Resource.Layout.jodiPopUp, null);
            
            EditText txtNumberJodi = viewJodi.FindViewById<EditText>(Resource.Id.txtNumberJodi);
            EditText txtAmountJodi = viewJodi.FindViewById<EditText>(Resource.Id.txtAmountJodi);
            Button btnsave = viewJodi.FindViewById<Button>(Resource.Id.btnsaveOpenGame);
            Button btnCancle = viewJodi.FindViewById<Button>(Resource.Id.btnCancleOpenGame);
            txtNumberJodi.RequestFocus();
            btnsave.Click += delegate {
                                    try
                                    {
                                        saveJodi();
                                    }
                                    catch (Exception Ex)
                                    {
                                        Toasty.Error(Context, Ex.Message.ToString(), 4).Show();
                                    }
                                };
            btnCancle.Click += delegate { cancleJodi(); };
            alert.SetView(viewJodi);
            dialog = alert.Create();
            dialog.SetCancelable(false);
            dialog.Show();
        }
        private void cancleJodi()
        {
            dialog.Hide();
        }

        /// <summary>
        /// Inflates a new crossing layout on every call and rebinds all twenty digit buttons plus
        /// the amount, check box and result views to the fields. calculateCrossing and saveCrossing
        /// always read the latest pop-up.
        /// </summary>
        void showCrossingPopUp()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(Context);

            viewCrossing = LayoutInflater.Inflate(Resource.Layout.crossingPopUp, null);
            btnCrossingAndar1 = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingAndar1);
            btnCrossingAndar2 = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingAndar2);
            btnCrossingAndar3 = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingAndar3);
            btnCrossingAndar4 = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingAndar4);
            btnCrossingAndar5 = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingAndar5);
            btnCrossingAndar6 = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingAndar6);
            btnCrossingAndar7 = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingAndar7);
            btnCrossingAndar8 = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingAndar8);
            btnCrossingAndar9 = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingAndar9);
            btnCrossingAndar0 = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingAndar0);
            btnCrossingBahar1 = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingBahar1);
            btnCrossingBahar2 = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingBahar2);
            btnCrossingBahar3 = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingBahar3);
            btnCrossingBahar4 = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingBahar4);
            btnCrossingBahar5 = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingBahar5);
            btnCrossingBahar6 = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingBahar6);
            btnCrossingBahar7 = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingBahar7);
            btnCrossingBahar8 = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingBahar8);
            btnCrossingBahar9 = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingBahar9);
            btnCrossingBahar0 = viewCrossing.FindViewById<Button>(Resource.Id.btnCrossingBahar0);
            txtViewAndar = viewCrossing.FindViewById<TextView>(Resource.Id.txtViewAndar);
            txtViewBahar = viewCrossing.FindViewById<TextView>(Resource.Id.txtViewBahar);
            chkIsJodiCut = viewCrossing.FindViewById<CheckBox>(Resource.Id.chkIsJodiCut);
            txtAmountCrossing = viewCrossing.FindViewById<EditText>(Resource.Id.txtAmountCrossing);
            txtViewCalculatedAmount = viewCrossing.FindViewById<TextView>(Resource.Id.txtViewCalculatedAmount);
            Button btnsave = viewCrossing.FindViewById<Button>(Resource.Id.btnsaveCrossing);
            Button btnCancle = viewCrossing.FindViewById<Button>(Resource.Id.btnCancleCrossing);
            // Starts unchecked, so the first preview counts every andar/bahar pair.
            chkIsJodiCut.Checked = false;
            // The preview total is recomputed on each amount edit and each change of the check
            // box.
            txtAmountCrossing.TextChanged += delegate {
                calculateCrossing();
            };
            chkIsJodiCut.CheckedChange += delegate {
                calculateCrossing();
            };
            //Andar Clicks
            btnCrossingAndar1.Click += delegate { selectionButtonClick(btnCrossingAndar1, null); };
            btnCrossingAndar2.Click += delegate { selectionButtonClick(btnCrossingAndar2, null); };
            btnCrossingAndar3.Click += delegate { selectionButtonClick(btnCrossingAndar3, null); };
            btnCrossingAndar4.Click += delegate { selectionButtonClick(btnCrossingAndar4, null); };
            btnCrossingAndar5.Click += delegate { selectionButtonClick(btnCrossingAndar5, null); };
            btnCrossingAndar6.Click += delegate { selectionButtonClick(btnCrossingAndar6, null); };
            btnCrossingAndar7.Click += delegate { selectionButtonClick(btnCrossingAndar7, null); };
            btnCrossingAndar8.Click += delegate { selectionButtonClick(btnCrossingAndar8, null); };
            btnCrossingAndar9.Click += delegate { selectionButtonClick(btnCrossingAndar9, null); };
            btnCrossingAndar0.Click += delegate { selectionButtonClick(btnCrossingAndar0, null); };

            //Bahar Clicks
            btnCrossingBahar1.Click += delegate { selectionButtonClick(btnCrossingBahar1, null); };
            btnCrossingBahar2.Click += delegate { selectionButtonClick(btnCrossingBahar2, null); };
            btnCrossingBahar3.Click += delegate { selectionButtonClick(btnCrossingBahar3, null); };
            btnCrossingBahar4.Click += delegate { selectionButtonClick(btnCrossingBahar4, null); };
            btnCrossingBahar5.Click += delegate { selectionButtonClick(btnCrossingBahar5, null); };
            btnCrossingBahar6.Click += delegate { selectionButtonClick(btnCrossingBahar6, null); };

            btnCrossingBahar7.Click += delegate { selectionButtonClick(btnCrossingBahar7, null); };
            btnCrossingBahar8.Click += delegate { selectionButtonClick(btnCrossingBahar8, null); };
            btnCrossingBahar9.Click += delegate { selectionButtonClick(btnCrossingBahar9, null); };
            btnCrossingBahar0.Click += delegate { selectionButtonClick(btnCrossingBahar0, null); };

            // Exceptions from saveCrossing are shown as a toast and the dialog stays open.
            btnsave.Click += delegate {
                try
                {
                    saveCrossing();
                }
                catch (Exception Ex)
                {
                    Toasty.Error(Context, Ex.Message.ToString(), 4).Show();
                }
            };
            btnCancle.Click += delegate { cancleCrossing(); };
            alert.SetView(viewCrossing);
            dialog = alert.Create();
            dialog.SetCancelable(false);
            dialog.Show();
        }

        /// <summary>
        /// Toggles one digit button between two background colours. A button not already in the
        /// unselected colour is set to it, so only the "#C30303" state counts as selected. The
        /// preview is recomputed after every toggle.
        /// </summary>
        public void selectionButtonClick(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            // The cast needs the button's background to be a ColorDrawable; any other drawable
            // throws InvalidCastException.
            if( ((ColorDrawable)(button.Background)).Color == Color.ParseColor("#B7C8A2") )
            {
                button.SetBackgroundColor(Color.ParseColor("#C30303"));
                button.SetTextColor(Color.ParseColor("#FFFFFF"));

            }
            else {
                button.SetBackgroundColor(Color.ParseColor("#B7C8A2"));
                button.SetTextColor(Color.ParseColor("#000000"));
            }
                
            calculateCrossing();
        }
        /// <summary>
        /// Collects the selected andar and bahar digits by checking each button's background
        /// colour, in button order 1–9 then 0, and shows them. It then previews the cost: amount
        /// times the number of andar × bahar pairs, leaving out same-digit pairs when the check box
        /// is ticked.
        /// </summary>
        void calculateCrossing()
        {
            string andarNumber = string.Empty;
            // Button text is appended as it stands. saveCrossing pairs the resulting strings
            // character by character, so each button contributes one character.
            if (((ColorDrawable)(btnCrossingAndar1.Background)).Color == Color.ParseColor("#C30303"))
            {
                andarNumber += btnCrossingAndar1.Text;
            }
            if (((ColorDrawable)(btnCrossingAndar2.Background)).Color == Color.ParseColor("#C30303"))
            {
                andarNumber += btnCrossingAndar2.Text;
            }
            if (((ColorDrawable)(btnCrossingAndar3.Background)).Color == Color.ParseColor("#C30303"))
            {
                andarNumber += btnCrossingAndar3.Text;
            }
            if (((ColorDrawable)(btnCrossingAndar4.Background)).Color == Color.ParseColor("#C30303"))
            {
                andarNumber += btnCrossingAndar4.Text;
            }
            if (((ColorDrawable)(btnCrossingAndar5.Background)).Color == Color.ParseColor("#C30303"))
            {
                andarNumber += btnCrossingAndar5.Text;
            }
            if (((ColorDrawable)(btnCrossingAndar6.Background)).Color == Color.ParseColor("#C30303"))
            {
                andarNumber += btnCrossingAndar6.Text;
            }
            if (((ColorDrawable)(btnCrossingAndar7.Background)).Color == Color.ParseColor("#C30303"))
            {
                andarNumber += btnCrossingAndar7.Text;
            }
            if (((ColorDrawable)(btnCrossingAndar8.Background)).Color == Color.ParseColor("#C30303"))
            {
                andarNumber += btnCrossingAndar8.Text;
            }
            if (((ColorDrawable)(btnCrossingAndar9.Background)).Color == Color.ParseColor("#C30303"))
            {
                andarNumber += btnCrossingAndar9.Text;
            }
            if (((ColorDrawable)(btnCrossingAndar0.Background)).Color == Color.ParseColor("#C30303"))
            {
                andarNumber += btnCrossingAndar0.Text;
            }
            string baharNumber = string.Empty;
            if (((ColorDrawable)(btnCrossingBahar1.Background)).Color == Color.ParseColor("#C30303"))
            {
                baharNumber += btnCrossingBahar1.Text;
            }
            if (((ColorDrawable)(btnCrossingBahar2.Background)).Color == Color.ParseColor("#C30303"))
            {
                baharNumber += btnCrossingBahar2.Text;
            }
            if (((ColorDrawable)(btnCrossingBahar3.Background)).Color == Color.ParseColor("#C30303"))
            {
                baharNumber += btnCrossingBahar3.Text;
            }
            if (((ColorDrawable)(btnCrossingBahar4.Background)).Color == Color.ParseColor("#C30303"))
            {
                baharNumber += btnCrossingBahar4.Text;
            }
            if (((ColorDrawable)(btnCrossingBahar5.Background)).Color == Color.ParseColor("#C30303"))
            {
                baharNumber += btnCrossingBahar5.Text;
            }
            if (((ColorDrawable)(btnCrossingBahar6.Background)).Color == Color.ParseColor("#C30303"))
            {
                baharNumber += btnCrossingBahar6.Text;
            }
            if (((ColorDrawable)(btnCrossingBahar7.Background)).Color == Color.ParseColor("#C30303"))
            {
                baharNumber += btnCrossingBahar7.Text;
            }
            if (((ColorDrawable)(btnCrossingBahar8.Background)).Color == Color.ParseColor("#C30303"))
            {
                baharNumber += btnCrossingBahar8.Text;
            }
            if (((ColorDrawable)(btnCrossingBahar9.Background)).Color == Color.ParseColor("#C30303"))
            {
                baharNumber += btnCrossingBahar9.Text;
            }
            if (((ColorDrawable)(btnCrossingBahar0.Background)).Color == Color.ParseColor("#C30303"))
            {
                baharNumber += btnCrossingBahar0.Text;
            }
            txtViewAndar.Text = andarNumber;
            txtViewBahar.Text = baharNumber;
            // Any empty part gives a preview of 0 without parsing the amount.
            if (string.IsNullOrEmpty(andarNumber) || string.IsNullOrEmpty(baharNumber) || string.IsNullOrEmpty(txtAmountCrossing.Text))
            {
                txtViewCalculatedAmount.Text = "Total: 0";
            }
            else
            {
                int totalCount = 0;
                // Example: andar "12", bahar "23", amount 10 gives 4 pairs, so "Total: 40".
                if (chkIsJodiCut.Checked == false)
                {
                    foreach (char andarNumberChar in andarNumber)
                    {
                        foreach (char baharNumberChar in baharNumber)
                        {
                            totalCount = totalCount + Convert.ToInt32(txtAmountCrossing.Text);
                        }
                    }
                }
                else
                {
                    // Same example with the box ticked: the pair 2-2 is skipped, so 3 pairs give
                    // "Total: 30".
                    foreach (char andarNumberChar in andarNumber)
                    {
                        foreach (char baharNumberChar in baharNumber)
                        {
                            if (andarNumberChar != baharNumberChar)
                            {
                                totalCount = totalCount + Convert.ToInt32(txtAmountCrossing.Text);
                            }
                        }
                    }
                }
                txtViewCalculatedAmount.Text = "Total: " + totalCount.ToString();
            }

        }
        /// <summary>
        /// Hides the shared dialog without adding anything. Selections are lost because the next
        /// open inflates a new layout.
        /// </summary>
        void cancleCrossing()
        {
            dialog.Hide();
        }

        /// <summary>
        /// Shows the FROM-TO pop-up, which adds every number in a range of two-digit values. Save
        /// runs saveFromTo inside a try/catch that turns exceptions into a toast.
        /// </summary>
        void showfromToNumberPopUp()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(Context);

            viewFromToNumberFregment = LayoutInflater.Inflate(Resource.Layout.FromToNumberPopUp, null);

            EditText fromNumber = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtFromNumber);
            EditText toNumber = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtToNumber);
            EditText txtAmountToFrom = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtAmountFromTo);
            Button btnsave = viewFromToNumberFregment.FindViewById<Button>(Resource.Id.btnsaveFromToNumber);
            Button btnCanclosve = viewFromToNumberFregment.FindViewById<Button>(Resource.Id.btnCancleFromToNumber);
            fromNumber.RequestFocus();
            btnsave.Click += delegate
            {
                try
                {
                    saveFromTo();
                }
                catch (Exception Ex)
                {
                    Toasty.Error(Context, Ex.Message.ToString(), 4).Show();
                }
            };
            btnCanclosve.Click += delegate { cancleFromTo(); };

            alert.SetView(viewFromToNumberFregment);
            dialog = alert.Create();
            dialog.SetCancelable(false);
            dialog.Show();
        }

        private void cancleFromTo()
        {
            dialog.Hide();
        }

        /// <summary>
        /// Validates the range, checks credit, and then adds each number from From to To with a
        /// leading zero below 10, refreshing the total before hiding the dialog. Example: 5 to 12
        /// with amount 10 adds "05" through "12", eight rows costing 80.
        /// </summary>
        void saveFromTo()
        {
            // The fields are looked up again from the stored pop-up root rather than kept from
            // showfromToNumberPopUp.
            EditText fromNumber = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtFromNumber);
            EditText toNumber = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtToNumber);
            EditText txtAmountToFrom = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtAmountFromTo);
            if (String.IsNullOrEmpty(fromNumber.Text))
            {
                Toasty.Error(Context, "Enter From Number.", 4).Show();
                fromNumber.RequestFocus();
                return;
            }
            if (String.IsNullOrEmpty(toNumber.Text))
            {
                Toasty.Error(Context, "Enter To Number.", 4).Show();
                toNumber.RequestFocus();
                return;
            }
            if (String.IsNullOrEmpty(txtAmountToFrom.Text))
            {
                Toasty.Error(Context, "Enter Amount.", 4).Show();
                txtAmountToFrom.RequestFocus();
                return;
            }
            // The order check runs before the length checks, so a non-numeric entry throws here
            // and is caught by the save handler's try/catch.
            if (Convert.ToInt32(fromNumber.Text) > Convert.ToInt32(toNumber.Text))
            {
                Toasty.Error(Context, "From Number should be less then To Number.", 4).Show();
                fromNumber.RequestFocus();
                return;
            }
            // Text of at most two characters keeps both ends within 0–99, which also fits in the
            // bytes below.
            if (fromNumber.Text.Length > 2)
            {
                Toasty.Error(Context, "From Number should be less then 99.", 4).Show();
                fromNumber.RequestFocus();
                return;
            }
            if (toNumber.Text.Length > 2)
            {
                Toasty.Error(Context, "From Number should be less the 99.", 4).Show();
                toNumber.RequestFocus();
                return;
            }
            byte FromNumber = Convert.ToByte(fromNumber.Text);
            byte ToNumber = Convert.ToByte(toNumber.Text);
            // The cost is (To − From + 1) × amount, because both branches of the loop add the same
            // amount.
            if (IsCreditUnlimited == false)
            {
                int tempTotal = 0;
                for (int i = FromNumber; i <= ToNumber; i++)
                {
                    if (i.ToString().Length == 1)
                    {
                        tempTotal = tempTotal + Convert.ToInt32(txtAmountToFrom.Text);
                    }
                    else
                    {
                        tempTotal = tempTotal + Convert.ToInt32(txtAmountToFrom.Text);
                    }
                }
                // Rejected when the new cost plus the current total exceeds the balance. Example:
                // balance 100, current total 30, range cost 80 gives 110 > 100, so nothing is
                // added.
                if ((tempTotal + Convert.ToInt32(textTotalAmount.Text)) > BalanceCreditPoints)
                {
                    Toasty.Error(Context, "You have " + textBalanceCreditPoints.Text + " Credit point left.Entering: " + tempTotal, 4).Show();
                    return;
                }
            }
            // Each value goes through onAddCrossingAndJodi, so a number already on the sheet gets
            // this amount added to its existing row.
            for (int i = FromNumber; i <= ToNumber; i++)
            {
                if (i.ToString().Length == 1)
                {
                    onAddCrossingAndJodi("0" + i.ToString(), txtAmountToFrom.Text);
                }
                else
                {
                    onAddCrossingAndJodi(i.ToString(), txtAmountToFrom.Text);
                }
            }

            calculateTotal();
            dialog.Hide();
        }

        /// <summary>
        /// Sums child 1 of every row into the total button. Call it after any batch of row changes
        /// so that the credit checks compare against the current sum.
        /// </summary>
        void calculateTotal()
        {
            int totalAmount = 0;
            for (int i = 0; i < tblBetDetails.ChildCount; i++)
            {
                TableRow row = (TableRow)tblBetDetails.GetChildAt(i);
                TextView txtAmount = (TextView)row.GetChildAt(1);
                totalAmount = totalAmount + Convert.ToInt32(txtAmount.Text);
            }
            textTotalAmount.Text = totalAmount.ToString();
        }

        /// <summary>
        /// Turns the preview strings shown by calculateCrossing into rows. Each andar character is
        /// joined with each bahar character into a two-character number, skipping same-digit pairs
        /// when the check box is ticked. The amount must be present and non-zero.
        /// </summary>
        void saveCrossing()
        {
            var andarString = txtViewAndar.Text;
            var baharString = txtViewBahar.Text;
            // The strings come from the text views and not from the buttons, so they match exactly
            // what the preview showed.
            if (string.IsNullOrEmpty(andarString))
            {
                Toasty.Error(Context, "Please select andar value.", 4).Show();
            }
            else if (string.IsNullOrEmpty(baharString))
            {
                Toasty.Error(Context, "Please select bahar value.", 4).Show();
            }
            else if (String.IsNullOrEmpty(txtAmountCrossing.Text) || (Convert.ToInt32(txtAmountCrossing.Text)) == 0)
            {
                // An amount of "0" is rejected here too. Non-numeric text throws from
                // Convert.ToInt32 and is caught by the save handler.
                Toasty.Error(Context, "Please entre amount.", 4).Show();
                txtAmountCrossing.RequestFocus();
            }
            else
            {
                // Example: andar "12", bahar "23" adds 12, 13, 22 and 23; with the box ticked, 22
                // is left out.
                if (chkIsJodiCut.Checked == false)
                {
                    for (int i = 0; i < andarString.Length; i++)
                    {
                        for (int j = 0; j < baharString.Length; j++)
                        {
                            onAddCrossingAndJodi(andarString[i].ToString() + baharString[j].ToString(), txtAmountCrossing.Text);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < andarString.Length; i++)
                    {
                        for (int j = 0; j < baharString.Length; j++)
                        {
                            if (andarString[i].ToString() != baharString[j].ToString())
                            {
                                onAddCrossingAndJodi(andarString[i].ToString() + baharString[j].ToString(), txtAmountCrossing.Text);
                            }
                        }
                    }
                }
                // The dialog closes only on success. On a validation message it stays open so the
                // selection can be corrected.
                calculateTotal();
                dialog.Hide();
            }
        }
        /// <summary>
        /// Splits the typed digits into pairs and adds each with the same amount, after an
        /// even-length check and a credit check.
        /// </summary>
        void saveOpenGame()
        {

            EditText txtNumber = viewOpenGame.FindViewById<EditText>(Resource.Id.txtNumberOpenGame);
            EditText txtAmount =viewOpenGame.FindViewById<EditText>(Resource.Id.txtAmountOpenGame);
            if (String.IsNullOrEmpty(txtNumber.Text))
            {
                Toasty.Error(Context, "Enter Number.", 4).Show();
                txtNumber.RequestFocus();
                return;
            }
            if (String.IsNullOrEmpty(txtAmount.Text))
            {
                Toasty.Error(Context, "Enter Amount.", 4).Show();
                txtAmount.RequestFocus();
                return;
            }
            // "1234" is accepted as 12 and 34; "123" is rejected.
            if(txtNumber.Text.Length%2 != 0)
            {
                Toasty.Error(Context, "Number must be in Jodi.", 4).Show();
                txtNumber.RequestFocus();
                return;
            }
            string numberOpenGame = txtNumber.Text;
            // Cost is the number of pairs times the amount: "123456" with amount 5 costs 3 × 5 =
            // 15.
            int totalEnteringAmount = ((txtNumber.Text.Length / 2) * Convert.ToInt32(txtAmount.Text));
            // Skipped entirely for unlimited credit. Otherwise the cost plus the current total
            // must not exceed the balance.
            if (IsCreditUnlimited == false && (totalEnteringAmount + Convert.ToInt32(textTotalAmount.Text)) > BalanceCreditPoints)
            {
                Toasty.Error(Context, "You have " + textBalanceCreditPoints.Text + " Credit point left.Entering: " + totalEnteringAmount, 4).Show();
                return;
            }
            // The same pair split used in HandleEditorAction. The length is even here, so every
            // chunk has two characters.
            string[] arr = Enumerable.Range(0, (numberOpenGame.Length + 2 - 1) / 2)
                          .Select(i => numberOpenGame.Substring(i * 2, Math.Min(numberOpenGame.Length - i * 2, 2)))
                          .ToArray();
            for (int i = 0; i < arr.Length; i++)
            {
                onAddCrossingAndJodi(arr[i],txtAmount.Text);
            }
            calculateTotal();
            dialog.Hide();
        }
        /// <summary>
        /// Builds every ordered pair of the typed digits, including a digit paired with itself
        /// unless the JODA pop-up's check box excludes such pairs. It checks credit for that count
        /// and then adds the pairs.
        /// </summary>
        void saveJodi()
        {
            EditText txtNumber = viewJodi.FindViewById<EditText>(Resource.Id.txtNumberJodi);
            EditText txtAmount = viewJodi.FindViewById<EditText>(Resource.Id.txtAmountJodi);
            // This local comes from the JODA layout and hides the crossing check box field inside
            // this method.
            CheckBox chkIsJodiCut = viewJodi.FindViewById<CheckBox>(Resource.Id.chkIsJodiCut);
            if (String.IsNullOrEmpty(txtNumber.Text))
            {
                Toasty.Error(Context, "Enter Number.", 4).Show();
                txtNumber.RequestFocus();
                return;
            }
            if (String.IsNullOrEmpty(txtAmount.Text))
            {
                Toasty.Error(Context, "Enter Amount.", 4).Show();
                txtAmount.RequestFocus();
                return;
            }
            string jodiNumber = txtNumber.Text;
            // The count here mirrors the adding loops below. Example: "123" with amount 10 gives 9
            // pairs costing 90, or 6 pairs costing 60 when same-digit pairs are excluded.
            if (IsCreditUnlimited == false)
            {
                int tempTotal = 0;
                if (chkIsJodiCut.Checked == false)
                {
                    for (int i = 0; i < jodiNumber.Length; i++)
                    {
                        for (int j = 0; j < jodiNumber.Length; j++)
                        {
                            tempTotal = tempTotal + Convert.ToInt32(txtAmount.Text);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < jodiNumber.Length; i++)
                    {
                        for (int j = 0; j < jodiNumber.Length; j++)
                        {
                            if (jodiNumber[i].ToString() != jodiNumber[j].ToString())
                            {
                                tempTotal = tempTotal + Convert.ToInt32(txtAmount.Text);
                            }
                        }
                    }
                }
                
                // Rejected when the pair cost plus the current total exceeds the balance. Nothing
                // is added in that case.
                if ((tempTotal + Convert.ToInt32(textTotalAmount.Text)) > BalanceCreditPoints)
                {
                    Toasty.Error(Context, "You have " + textBalanceCreditPoints.Text + " Credit point left.Entering: " + tempTotal, 4).Show();
                    return;
                }
            }
            // A repeated digit in the input produces the same pair more than once. For "112", "11"
            // comes up four times, and each repeat is merged into one row with the amounts summed.
            if (chkIsJodiCut.Checked == false)
            {
                for (int i = 0; i < jodiNumber.Length; i++)
                {
                    for (int j = 0; j < jodiNumber.Length; j++)
                    {
                        onAddCrossingAndJodi(jodiNumber[i].ToString() + jodiNumber[j].ToString(), txtAmount.Text);
                    }
                }
            }
            else{

                for (int i = 0; i < jodiNumber.Length; i++)
                {
                    for (int j = 0; j < jodiNumber.Length; j++)
                    {
                        if(jodiNumber[i].ToString() != jodiNumber[j].ToString())
                        {
                            onAddCrossingAndJodi(jodiNumber[i].ToString() + jodiNumber[j].ToString(), txtAmount.Text);
                        }
                    }
                }
            }
                // Totals are refreshed and the dialog closed only after every pair has been added.
                calculateTotal();
                dialog.Hide();
        }

        /// <summary>
        /// Opens the pop-up named by the selected spinner label and resets the spinner to position
        /// 0, so picking the same label again fires the selection event again. Unknown labels,
        /// including the one at position 0, do nothing.
        /// </summary>
        private void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {

            Spinner spinner = (Spinner)sender;
            string toast = spinner.SelectedItem.ToString();
            switch (toast)
            {
                case "JODA":
                    {
                        spinner.SetSelection(0);
                        showJodiPopUp();
                        break;
                    }
                case "CROSS":
                    {
                        spinner.SetSelection(0);
                        showCrossingPopUp();
                        break;
                    }
                case "FROM-TO":
                    {
                        spinner.SetSelection(0);
                        showfromToNumberPopUp();
                        break;
                    }
                case "OPEN GAME":
                    {
                        spinner.SetSelection(0);
                        showOpenGamePopUp();
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
        /// <summary>
        /// Adds an amount to a number while keeping one row per number. It removes any existing row
        /// for that number and inserts a fresh row at the top whose amount is the new amount plus
        /// the old one. Example: a row "12" with 30, then adding "12" with 10, leaves one row "12"
        /// with 40 at the top.
        /// </summary>
        public void onAddCrossingAndJodi(string txtNumberMain,string txtAmountMain)
        {
            int previousAmount = 0;
            // Relies on the table holding at most one row per number, so a single match is found
            // and removed.
            for (int i = 0; i < tblBetDetails.ChildCount; i++)
            {
                TableRow row = (TableRow)tblBetDetails.GetChildAt(i);
                TextView txtNumber = (TextView)row.GetChildAt(0);
                TextView txtAmount = (TextView)row.GetChildAt(1);
                TextView txtCancle = (TextView)row.GetChildAt(2);
                if (txtNumber.Text == txtNumberMain)
                {
                    previousAmount = Convert.ToInt32(txtAmount.Text);
                    // Removing the old row and building a new one also moves the merged entry to
                    // the top of the table.
                    tblBetDetails.RemoveView(row);
                }
            }
            tblBetDetailsRow = new TableRow(Context);
            tblBetDetailsRow.WeightSum = 3;

            TableRow.LayoutParams par = new TableRow.LayoutParams(global::Android.Views.ViewGroup.LayoutParams.MatchParent, global::Android.Views.ViewGroup.LayoutParams.MatchParent);
            par.Weight = 1;
            par.LeftMargin = 3;
            par.TopMargin = 3;
            TextView ContestEntriesNumber = new TextView(Context);
            ContestEntriesNumber.Text = txtNumberMain;
            ContestEntriesNumber.TextSize = 25;
            ContestEntriesNumber.SetWidth(300);
            ContestEntriesNumber.LayoutParameters = par;
            ContestEntriesNumber.SetBackgroundResource(Resource.Layout.ShapeLayoutLabel);
            ContestEntriesNumber.SetTypeface(null, TypefaceStyle.Bold);
            ContestEntriesNumber.SetTextColor(Color.Rgb(0, 0, 0));
            ContestEntriesNumber.Gravity = GravityFlags.CenterHorizontal;
            TextView ContestEntriesAmount = new TextView(Context);
            // Convert.ToInt32 throws on non-numeric amount text. The pop-up save handlers catch
            // that and show it as a toast.
            ContestEntriesAmount.Text = ((Convert.ToInt32(txtAmountMain)) + previousAmount).ToString();
            ContestEntriesAmount.TextSize = 25;
            ContestEntriesAmount.SetWidth(300);
            ContestEntriesAmount.LayoutParameters = par;
            ContestEntriesAmount.Gravity = GravityFlags.CenterHorizontal;
            ContestEntriesAmount.SetTextColor(Color.Rgb(0, 0, 0));
            ContestEntriesAmount.SetTypeface(null, TypefaceStyle.Bold);
            ContestEntriesAmount.SetBackgroundResource(Resource.Layout.ShapeLayoutLabel);
            TextView remove = new TextView(Context);
            remove.Text = "X";
            remove.TextSize = 25;
            remove.SetWidth(100);
            remove.LayoutParameters = par;
            remove.SetTextColor(Color.White);
            remove.SetTypeface(null, TypefaceStyle.Bold);
            remove.Gravity = GravityFlags.CenterHorizontal;
            remove.SetBackgroundResource(Resource.Layout.ShapeLayoutRemove);
            remove.Click += (sender, e) =>
            {
                onRemoveClick(sender, e);
            };
            tblBetDetailsRow.AddView(ContestEntriesNumber);
            tblBetDetailsRow.AddView(ContestEntriesAmount);
            tblBetDetailsRow.AddView(remove);

            // Index 0 places the newest entry first. The total is not updated here; callers run
            // calculateTotal after their batch of additions.
            tblBetDetails.AddView(tblBetDetailsRow,0);
        }

        /// <summary>
        /// Has the same merge effect as onAddCrossingAndJodi, but takes the number and amount from
        /// the main fields. It also refreshes the total and clears both fields ready for the next
        /// entry.
        /// </summary>
        public void onSubmitClick()
        { 
            int totalAmount = 0;
            int previousAmount = 0;
            for (int i = 0; i < tblBetDetails.ChildCount; i++)
            {
                TableRow row = (TableRow)tblBetDetails.GetChildAt(i);
                TextView txtNumber = (TextView)row.GetChildAt(0);
                TextView txtAmount = (TextView)row.GetChildAt(1);
                TextView txtCancle = (TextView)row.GetChildAt(2);
                // Matches on the exact text, so "7" and "07" are kept as different rows.
                if (txtNumber.Text == txtNumberM.Text)
                {
                    previousAmount = Convert.ToInt32(txtAmount.Text);
                    tblBetDetails.RemoveView(row);
                }
            }
            tblBetDetailsRow = new TableRow(Context);
            tblBetDetailsRow.WeightSum = 3;

            TableRow.LayoutParams par = new TableRow.LayoutParams(global::Android.Views.ViewGroup.LayoutParams.MatchParent, global::Android.Views.ViewGroup.LayoutParams.MatchParent);
            par.Weight = 1;
            par.LeftMargin = 3;
            par.TopMargin = 3;
            TextView ContestEntriesNumber = new TextView(Context);
            ContestEntriesNumber.Text = txtNumberM.Text;
            ContestEntriesNumber.TextSize = 25;
            ContestEntriesNumber.SetWidth(300);
            ContestEntriesNumber.LayoutParameters = par;
            ContestEntriesNumber.SetBackgroundResource(Resource.Layout.ShapeLayoutLabel);
            ContestEntriesNumber.SetTypeface(null, TypefaceStyle.Bold);
            ContestEntriesNumber.SetTextColor(Color.Rgb(0, 0, 0));
            ContestEntriesNumber.Gravity = GravityFlags.CenterHorizontal;
            TextView ContestEntriesAmount = new TextView(Context);
            ContestEntriesAmount.Text = (Convert.ToInt32(txtAmountM.Text) + previousAmount).ToString();
            ContestEntriesAmount.TextSize = 25;
            ContestEntriesAmount.SetWidth(300);
            ContestEntriesAmount.LayoutParameters = par;
            ContestEntriesAmount.Gravity = GravityFlags.CenterHorizontal;
            ContestEntriesAmount.SetTextColor(Color.Rgb(0, 0, 0));
            ContestEntriesAmount.SetTypeface(null, TypefaceStyle.Bold);
            ContestEntriesAmount.SetBackgroundResource(Resource.Layout.ShapeLayoutLabel);
            TextView remove = new TextView(Context);
            remove.Text = "X";
            remove.TextSize = 25;
            remove.SetWidth(100);
            remove.LayoutParameters = par;
            remove.SetTextColor(Color.White);
            remove.SetTypeface(null, TypefaceStyle.Bold);

            remove.Gravity = GravityFlags.CenterHorizontal;
            remove.SetBackgroundResource(Resource.Layout.ShapeLayoutRemove);
            remove.Click += (sender, e) =>
            {
                onRemoveClick(sender, e);
            };
            tblBetDetailsRow.AddView(ContestEntriesNumber);
            tblBetDetailsRow.AddView(ContestEntriesAmount);
            tblBetDetailsRow.AddView(remove);

            // Inserted at the top, the same as entries added through the pop-ups.
            tblBetDetails.AddView(tblBetDetailsRow,0);


            // The total is recomputed from all rows, not adjusted by the new amount, so it stays
            // correct after the merge.
            for (int i = 0; i < tblBetDetails.ChildCount; i++)
            {
                TableRow row = (TableRow)tblBetDetails.GetChildAt(i);
                TextView txtAmount = (TextView)row.GetChildAt(1);
                totalAmount = totalAmount + Convert.ToInt32(txtAmount.Text);
            }
            textTotalAmount.Text = totalAmount.ToString();
            // Clearing the fields and refocusing the number field lets the next number be typed
            // straight away.
            txtAmountM.Text = string.Empty;
            txtNumberM.Text = string.Empty;
            txtNumberM.RequestFocus();
        }

        /// <summary>
        /// Handler for a row's "X" cell. The sender's parent is the row itself, so that row is
        /// removed and the total is recomputed from the rows that remain.
        /// </summary>
        private void onRemoveClick(object sender, EventArgs e)
        {
            var txtCancle = (TextView)sender;
            var gridRow = (TableRow)txtCancle.Parent;
            tblBetDetails.RemoveView(gridRow);
            int totalAmount = 0;
            for (int i = 0; i < tblBetDetails.ChildCount; i++)
            {
                TableRow row = (TableRow)tblBetDetails.GetChildAt(i);
                TextView txtAmount = (TextView)row.GetChildAt(1);
                totalAmount = totalAmount + Convert.ToInt32(txtAmount.Text);
            }
            textTotalAmount.Text = totalAmount.ToString();
        }

        /// <summary>
        /// Deletes the stored bets for this bet, draw, dealer and sheet, with a blocking progress
        /// dialog shown while the call is awaited. On success it returns to the sheet list for the
        /// same draw and dealer.
        /// </summary>
        async void deleteAndMakeNewEntries(object sent, DialogClickEventArgs args)
        {
            
            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
            progress.SetMessage("Your transection is being processed, please wait...");
            progress.SetCancelable(false);
            progress.Show();

            // The reply is expected as "message|status". Without a '|', ElementAt(1) below throws.
            string resultString = (string)await sqlDatabaseClass.BMS_DeleteBetDetailsDrawDealerSheetWise(FK_BetId, FK_DrawId, FK_DealerId, SheetNumber, DrawName);
            string msgString = resultString.Split('|').ElementAt(1);
            // Only a status of "1" counts as success. Any other status shows the message part as
            // an error and keeps this screen open.
            if (msgString == "1")
            {
                Toasty.Success(Context, resultString.Split('|').ElementAt(0), 4).Show();
                Bundle bundle = new Bundle();
                bundle.PutInt("FK_DrawId", FK_DrawId);
                bundle.PutInt("FK_DealerId", FK_DealerId);
                bundle.PutInt("FK_BetId", FK_BetId);
                bundle.PutString("DrawName", DrawName);
                bundle.PutString("DealerName", DealerName);
                MainActivity.IsJantriFregment = false;
                MainActivity.IsOpenSheetFregment = false;
                Android.Support.V4.App.Fragment frag = new DealerSheetNoListForEditEntries();
                frag.Arguments = bundle;
                Android.Support.V4.App.FragmentTransaction transaction = this.FragmentManager.BeginTransaction();
                transaction.Replace(Resource.Id.nav_host_fragment, frag);
                transaction.Commit();
            }
            else
            {
                Toasty.Error(Context, resultString.Split('|').ElementAt(0), 4).Show();
            }
            // Hidden after both branches, so the spinner also disappears when the delete fails.
            progress.Hide();

        }
        /// <summary>
        /// Saves the sheet. It builds a DataTable from the rows, fills one value dictionary per
        /// calculation code, and runs the open-sheet calculation into an XML string. That string is
        /// sent with the user and sheet settings, and on a "1" status the screen goes back to the
        /// contest list.
        /// </summary>
        async void modSheetsClosedState(object sent, DialogClickEventArgs args)
        {
            // One specific user id, compared by upper-casing, is refused with an error before the
            // progress dialog or any database call.
            if (MainActivity.UserId.ToUpper()=="ELRANEX")
            {
                Toasty.Error(Context, "This User Account is for DEMO Perpose. Ask ELRANEX for Registration.", 4).Show();
                return;
            }
            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
            progress.SetMessage("Your transection is being processed, please wait...");
            progress.SetCancelable(false);
            progress.Show();
            // Column order matters: each Rows.Add call below passes its values positionally as
            // Number, Amount and BetTypeId.
            DataTable DT_Entries = new DataTable();
            DT_Entries.Columns.Add("Number", typeof(string));
            DT_Entries.Columns.Add("Amount", typeof(double));
            DT_Entries.Columns.Add("BetTypeId", typeof(byte));

            for (int i = 0; i < tblBetDetails.ChildCount; i++)
            {
                TableRow row = (TableRow)tblBetDetails.GetChildAt(i);
                // The number's length picks the row type. "12" becomes type 1, "7" type 2, and a
                // three-character "555" is stored as "5" with type 3, because the length test
                // still uses the original text.
                DT_Entries.Rows.Add(((TextView)row.GetChildAt(0)).Text.Length != 3 ? ((TextView)row.GetChildAt(0)).Text : ((TextView)row.GetChildAt(0)).Text[0].ToString()
                    , Convert.ToInt32(((TextView)row.GetChildAt(1)).Text)
                    ,(((TextView)row.GetChildAt(0)).Text.Length==2)?1:(((TextView)row.GetChildAt(0)).Text.Length==1)?2:3 );
                // 1 for Jodi , 2 for Haruf,   3 for Crossing
            }
            // An empty sheet is refused, and the progress dialog opened above is hidden before
            // returning.
            if (DT_Entries.Rows.Count <= 0)
            {
                Toasty.Error(Context, "Please do entry to submit.", 4).Show();
                progress.Hide();
                return;
            }

            // One dictionary per kind of value. JodiJodiCutCrossing fills each one from the same
            // DataTable according to the numeric code passed with it.
            Dictionary<byte, double> SingleBetValues, HarufAndarBetValues, HarufBaharBetValues, JodiBetValues, JodiCutBetValues, CrossingBetValues;
            SingleBetValues = new Dictionary<byte, double>();
            HarufAndarBetValues = new Dictionary<byte, double>();
            HarufBaharBetValues = new Dictionary<byte, double>();
            JodiBetValues = new Dictionary<byte, double>();
            JodiCutBetValues = new Dictionary<byte, double>();
            CrossingBetValues = new Dictionary<byte, double>();

            CalculationClass.JodiJodiCutCrossing(DT_Entries, SingleBetValues, 1);
            CalculationClass.JodiJodiCutCrossing(DT_Entries, HarufAndarBetValues, 2);
            CalculationClass.JodiJodiCutCrossing(DT_Entries, HarufBaharBetValues, 3);
            CalculationClass.JodiJodiCutCrossing(DT_Entries, JodiBetValues, 4);
            CalculationClass.JodiJodiCutCrossing(DT_Entries, JodiCutBetValues, 5);
            CalculationClass.JodiJodiCutCrossing(DT_Entries, CrossingBetValues, 6);
            // Codes 6 and 7 both write into CrossingBetValues, so that single dictionary carries
            // the results of both calls.
            CalculationClass.JodiJodiCutCrossing(DT_Entries, CrossingBetValues, 7);
            
            CalculationDetailsParamModelOpenSheet BetDetailsAndCalculationParamModel = new CalculationDetailsParamModelOpenSheet();
           
            BetDetailsAndCalculationParamModel.SingleBetValues = SingleBetValues;
            BetDetailsAndCalculationParamModel.HarufAndarBetValues = HarufAndarBetValues;
            BetDetailsAndCalculationParamModel.HarufBaharBetValues = HarufBaharBetValues;
            BetDetailsAndCalculationParamModel.JodiBetValues = JodiBetValues;
            BetDetailsAndCalculationParamModel.JodiCutBetValues = JodiCutBetValues;
            BetDetailsAndCalculationParamModel.CrossingBetValues = CrossingBetValues;
            BetDetailsAndCalculationParamModel.DT_Entries = DT_Entries;
            BetDetailsAndCalculationParamModel.multiple = Multiple;
            // The Haruf multiple goes to the model multiplied by 10, while the other multiple goes
            // in unchanged.
            BetDetailsAndCalculationParamModel.MultipleHaruf = MultipleHaruf * 10;
            BetDetailsAndCalculationParamModel.commission = commission;
            BetDetailsAndCalculationParamModel.basis = Basis;
            // TotalBet is read from the total button found through the root view. It equals the
            // sum of the rows as long as every change ended with a total refresh.
            BetDetailsAndCalculationParamModel.TotalBet = Convert.ToInt32(v.FindViewById<Button>(Resource.Id.textTotalAmount).Text);

            // The false argument is passed the same way it is in this screen's other calls to the
            // calculation helpers.
            string xmlString = CalculationClass.CalculationBetValuesOpenSheet(BetDetailsAndCalculationParamModel, false);
            // The XML together with the draw, dealer, basis, commission, sheet number, total and
            // MainActivity user flags is sent in one call. The reply follows the same
            // "message|status" format as the delete call.
            string resultAr = ((string)await sqlDatabaseClass.BetDetailsAndCalculationInsertUpdateAndroidAppWithCreditLimit(FK_DrawId, FK_DealerId, xmlString, Basis, MainActivity.isAdmin, MainActivity.IsJobUser, MainActivity.IsDealerUser, MainActivity.FK_Uid, MainActivity.userName,SheetNumber,false,commission,BetDetailsAndCalculationParamModel.TotalBet));
            string msgString = resultAr.Split('|').ElementAt(1);

            // Hidden before the status is checked, so both outcomes leave the screen interactive
            // again.
            progress.Hide();
            // Status "1" clears both screen flags and replaces this fragment with the contest list
            // without arguments. Any other status keeps the rows on screen so the sheet can be
            // submitted again.
            if (msgString == "1")
            {
                MainActivity.IsJantriFregment = false;
                MainActivity.IsOpenSheetFregment = false;
                Toasty.Success(Context, ((string)resultAr)
                                      .Split('|').ElementAt(0), 4).Show();

                Android.Support.V4.App.Fragment frag = new ContestListForEditEntries();
                Android.Support.V4.App.FragmentTransaction transaction = this.FragmentManager.BeginTransaction();
                transaction.Replace(Resource.Id.nav_host_fragment, frag);
                transaction.Commit();
            }
            else
            {
                
                Toasty.Error(Context, ((string)resultAr)
                                      .Split('|').ElementAt(0), 4).Show();
            }
        }


    }
}
