/*
 * Lets a user enter bets for one client in one draw, shows them as rows of a table, and sends them
 * as one submission. Numbers and amounts come from two fields or from popup dialogs, and each
 * entry becomes a TableLayout row holding the number, the amount and a remove "X". That table is
 * the only store of entries: adding an existing number merges the amounts, totals are rebuilt by
 * summing the amount column, and submission reads the rows back into a DataTable. CalculationClass
 * turns that table into per-type dictionaries and an XML string, which sqlDatabaseClass sends.
 * Arguments give the ids, rates and remaining time, and a one-second timer counts down on the
 * title when the blocking flag is set. Rows can be passed to ClientJantriGamePlayPage in a
 * Hashtable, and any Hashtable that arrives under the same key is rebuilt into rows in OnResume.
 */
using Android.App;
using Android.Content;
using Android.Views;
using AccountingContestManagementSystem.DataBaseLayer;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;
using Android.Widget;
using Android.Support.V4.App;
using System.Data;
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Graphics.Drawables;
using ES.DMoral.ToastyLib;
using Android.OS;
using Java.Util;
using Android.Views.InputMethods;
using static Android.Views.View;
using Android.Support.V7.App;
using static Android.Widget.AdapterView;
using System.Linq;
using System.Timers;
using Android.Text;
using static Android.Graphics.Color;
using Android.Content.Res;

namespace AccountingContestManagementSystem
{
    /// <summary>
    /// Every helper that adds, merges or removes an entry edits tblBetDetails directly and expects
    /// each row to hold exactly three TextViews, in order: number, integer amount and the "X"
    /// remove cell.
    /// </summary>
    public class ClientGamePlayPage : Android.Support.V4.App.Fragment
    {
        #region all global variable declaration
        /// <summary>
        /// Duration argument passed to every Toasty call in this class.
        /// </summary>
        private const int ToastDuration = 4;
        private EditText txtAmountM;
        private EditText txtNumberM;
        private Button textTotalAmount;
        /// <summary>
        /// A System.Timers.Timer raises Elapsed off the UI thread, which is why Timer_Elapsed
        /// marshals its view updates through RunOnUiThread; it is stopped on successful submit and
        /// before navigating to the Jantri page.
        /// </summary>
        private System.Timers.Timer timer;
        private Android.Views.View v;
        private TableLayout tblBetDetails;
        /// <summary>
        /// Static, so it is shared by every instance of this fragment; OnCreateView overwrites it
        /// from the arguments and it is passed on unchanged when navigating.
        /// </summary>
        private static bool IsBlockingActiveClient;
        /// <summary>
        /// Holds the most recently built row; each add or rebuild reassigns it, so it does not
        /// track a particular entry.
        /// </summary>
        private TableRow tblBetDetailsRow;

        private int FK_DrawId;
        private string DrawName;
        private int FK_ClientId;
        private string ClientName;
        /// <summary>
        /// Remaining countdown; Timer_Elapsed reduces it by one second per tick and the Jantri
        /// navigation passes its current value on.
        /// </summary>
        private TimeSpan time;
        private Button txtTitle;
        /// <summary>
        /// Commission, Basis and Multiple arrive as bundle ints and are narrowed with
        /// Convert.ToByte, which throws OverflowException for values outside 0 to 255.
        /// </summary>
        private byte commission;
        /// <summary>
        /// Passed on as received when navigating, but multiplied by 10 before it goes into the
        /// submission model.
        /// </summary>
        private float MultipleHaruf;
        private byte Basis;
        private byte Multiple;
        /// <summary>
        /// Shared by all four popups: each show method overwrites it, so the save and cancel
        /// methods hide whichever popup was opened last.
        /// </summary>
        private Android.App.AlertDialog dialog;
        private ProgressDialog progress;
        /// <summary>
        /// Java.Util.Hashtable of number to amount; it starts empty, may be replaced from the
        /// arguments, and is consumed then set to null in OnResume so the rows are rebuilt only
        /// once.
        /// </summary>
        private Hashtable dictContestDetails = new Hashtable();

        /// <summary>
        /// Root views of the popups; the save methods look up their input fields through these, so
        /// each must be inflated by its show method first.
        /// </summary>
        private Android.Views.View viewOpenGame;
        private Android.Views.View viewJodi;
        private Android.Views.View viewCrossing;
        /// <summary>
        /// Digit buttons for the first position of a crossing pair; a button counts as selected
        /// only by its background colour, which selectionButtonClick toggles and calculateCrossing
        /// reads.
        /// </summary>
        private Button btnCrossingAndar1;
        private Button btnCrossingAndar2;
        private Button btnCrossingAndar3;
        private Button btnCrossingAndar4;
        private Button btnCrossingAndar5;
        private Button btnCrossingAndar6;
        private Button btnCrossingAndar7;
        private Button btnCrossingAndar8;
        private Button btnCrossingAndar9;
        private Button btnCrossingAndar0;

        /// <summary>
        /// Digit buttons for the second position of a crossing pair, selected the same way as the
        /// first set.
        /// </summary>
        private Button btnCrossingBahar1;
        private Button btnCrossingBahar2;
        private Button btnCrossingBahar3;
        private Button btnCrossingBahar4;
        private Button btnCrossingBahar5;
        private Button btnCrossingBahar6;
        private Button btnCrossingBahar7;
        private Button btnCrossingBahar8;
        private Button btnCrossingBahar9;
        private Button btnCrossingBahar0;

        /// <summary>
        /// Preview labels holding the selected digits as one concatenated string; saveCrossing
        /// reads its pairs from these labels, not from the buttons.
        /// </summary>
        private TextView txtViewAndar;
        private TextView txtViewBahar;
        private TextView txtViewCalculatedAmount;
        private CheckBox chkIsJodiCut;
        private EditText txtAmountCrossing;
        private Android.Views.View viewFromToNumberFregment;
        #endregion
        /// <summary>
        /// Only defers to the base class; all view setup and argument reading happen in
        /// OnCreateView.
        /// </summary>
        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        /// <summary>
        /// Keyboard route for adding entries, attached to the amount field; only the Done action is
        /// handled. The number text chooses the path: "aa.bb" adds a range, an even length above 3
        /// is split into pairs, and anything shorter adds one entry through onSubmitClick.
        /// </summary>
        private void HandleEditorAction(object sender, Android.Widget.TextView.EditorActionEventArgs e)
        {
            // Starts unhandled so IME actions other than Done keep their default behaviour.
            e.Handled = false;
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                if (string.IsNullOrEmpty(txtNumberM.Text))
                {
                    ES.DMoral.ToastyLib.Toasty.Error(Context, "Enter Number.", ToastDuration).Show();
                    txtNumberM.RequestFocus();
                    e.Handled = true; return;
                }
                if (string.IsNullOrEmpty(txtAmountM.Text))
                {
                    ES.DMoral.ToastyLib.Toasty.Error(Context, "Enter Amount.", ToastDuration).Show();
                    txtAmountM.RequestFocus();
                    e.Handled = true; return;
                }

                // A three-character number is accepted only when all digits match, e.g. "555"
                // passes and "556" is rejected; on submit such entries are sent as their first
                // digit with bet type 3.
                if (txtNumberM.Text.Length == 3)
                {
                    if (!(txtNumberM.Text[0].ToString() == txtNumberM.Text[1].ToString() && txtNumberM.Text[1].ToString() == txtNumberM.Text[2].ToString()))
                    {
                        ES.DMoral.ToastyLib.Toasty.Error(Context, "Both three numbers should be same.", ToastDuration).Show();
                        txtNumberM.RequestFocus();
                        e.Handled = true; return;
                    }
                }
                // Range form: both halves must be exactly two characters, e.g. "05.12" adds 05, 06
                // and so on through 12, each with the typed amount.
                if (txtNumberM.Text.Contains("."))
                {
                    if (txtNumberM.Text.Split('.').ElementAt(0).Length != 2)
                    {
                        ES.DMoral.ToastyLib.Toasty.Error(Context, "From number must be in Jodi.", ToastDuration).Show();
                        return;
                    }
                    if (txtNumberM.Text.Split('.').ElementAt(1).Length != 2)
                    {
                        ES.DMoral.ToastyLib.Toasty.Error(Context, "To number must be in Jodi.", ToastDuration).Show();
                        return;
                    }
                    // Convert.ToByte throws FormatException if a half is not numeric; no catch
                    // surrounds this handler.
                    byte fromNumber = Convert.ToByte(txtNumberM.Text.Split('.').ElementAt(0));
                    byte toNumber = Convert.ToByte(txtNumberM.Text.Split('.').ElementAt(1));

                    // If the from value is greater than the to value, the loop adds nothing, but
                    // the fields are still cleared below.
                    for (int i = fromNumber; i <= toNumber; i++)
                    {
                        // Pads single digits so 5 becomes "05", matching the two-character numbers
                        // already stored in the table.
                        if (i.ToString().Length == 1)
                        {
                            onAddCrossingAndJodi("0" + i.ToString(), txtAmountM.Text);
                        }
                        else
                        {
                            onAddCrossingAndJodi(i.ToString(), txtAmountM.Text);
                        }
                    }
                    calculateTotal();
                    txtAmountM.Text = string.Empty;
                    txtNumberM.Text = string.Empty;
                    txtNumberM.RequestFocus();
                }
                else if (txtNumberM.Text.Length > 3)
                {
                    // Odd lengths cannot be cut into pairs, e.g. "12345" is rejected while
                    // "123456" becomes 12, 34 and 56.
                    if (txtNumberM.Text.Length % 2 != 0)
                    {
                        ES.DMoral.ToastyLib.Toasty.Error(Context, "Number must be in Jodi.", ToastDuration).Show();
                        txtNumberM.RequestFocus();
                        return;
                    }
                    string numberOpenGame = txtNumberM.Text;
                    // Cuts the text into ceil(length / 2) chunks of up to two characters; the
                    // even-length check above means each chunk has two, e.g. "1234" gives Range(0,
                    // 2), which yields "12" and "34".
                    var Numbers = Enumerable.Range(0, (numberOpenGame.Length + 2 - 1) / 2).Select(i => numberOpenGame.Substring(i * 2, Math.Min(numberOpenGame.Length - i * 2, 2))).ToArray();

                    for (int i = 0; i < Numbers.Length; i++)
                    {
                        onAddCrossingAndJodi(Numbers[i], txtAmountM.Text);
                    }
                    calculateTotal();
                    txtAmountM.Text = string.Empty;
                    txtNumberM.Text = string.Empty;
                    txtNumberM.RequestFocus();
                }
                else
                {
                    // Lengths 1 and 2, and the three matching digits accepted above, are added as
                    // a single entry taken directly from the two input fields.
                    onSubmitClick();
                }
                e.Handled = true;
            }
        }
        /// <summary>
        /// Reads every value from Arguments, so the bundle must be present; "RemainingTime" must
        /// hold a string that TimeSpan.Parse accepts, or parsing throws before the view is
        /// returned.
        /// </summary>
        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var bundle = Arguments;
            FK_DrawId = bundle.GetInt("FK_DrawId");
            DrawName = bundle.GetString("DrawName");
            FK_ClientId = bundle.GetInt("FK_ClientId");
            ClientName = bundle.GetString("ClientName");
            commission = Convert.ToByte(bundle.GetInt("commission"));
            MultipleHaruf = bundle.GetFloat("MultipleHaruf");
            Basis = Convert.ToByte(bundle.GetInt("Basis"));
            Multiple = Convert.ToByte(bundle.GetInt("Multiple"));
            IsBlockingActiveClient = bundle.GetBoolean("IsBlockingActiveClient");

            // Static flag on MainActivity marking this page as active; the Jantri navigation below
            // clears it and sets the Jantri flag instead.
            MainActivity.IsClientOpenSheetPage = true;
            v = inflater.Inflate(Resource.Layout.ClientGamePlayPage, container, false);
            tblBetDetails = v.FindViewById<TableLayout>(Resource.Id.tblBetDetails);
            textTotalAmount = v.FindViewById<Button>(Resource.Id.textTotalAmount);
            TextView buttonReset = v.FindViewById<TextView>(Resource.Id.textViewReset);
            // The reset label and the remaining-time button are underlined so they look clickable.
            buttonReset.PaintFlags = buttonReset.PaintFlags | PaintFlags.UnderlineText;
            Button txtRemainingTime = v.FindViewById<Button>(Resource.Id.txtRemainingTime);
            txtRemainingTime.PaintFlags = txtRemainingTime.PaintFlags | PaintFlags.UnderlineText;
            TimeSpan TimeAfterLoad = TimeSpan.Parse(bundle.GetString("RemainingTime"));
            txtTitle = v.FindViewById<Button>(Resource.Id.txtTitle);
            txtAmountM = v.FindViewById<EditText>(Resource.Id.txtAmountM);
            txtNumberM = v.FindViewById<EditText>(Resource.Id.txtNumberM);

            // Requests the soft keyboard for the number field as soon as the view is built.
            InputMethodManager mgr = v.Context.GetSystemService(Android.Content.Context.InputMethodService) as InputMethodManager;
            mgr.ShowSoftInput(txtNumberM, ShowFlags.Implicit);
            mgr.ToggleSoftInput(ShowFlags.Implicit, HideSoftInputFlags.ImplicitOnly);
            txtNumberM.RequestFocus();

            Button btnSubmit = v.FindViewById<Button>(Resource.Id.btnSubmit);
            Button btnShowMenu = v.FindViewById<Button>(Resource.Id.btnShowMenu);

            // The menu button opens the crossing popup directly.
            btnShowMenu.Click += delegate
            {
                showCrossingPopUp();
            };

            // Submission runs in the async positive-button handler of a confirm dialog; the
            // surrounding try only covers building and showing the dialog, since the handler runs
            // later when CONFIRM is pressed.
            btnSubmit.Click += delegate
            {
                try
                {
                    new Android.Support.V7.App.AlertDialog.Builder(this.Context)
                        .SetPositiveButton("CONFIRM", async (sent, args) =>
                        {
                            // One fixed demo account id, compared in upper case, is refused before
                            // any processing or progress dialog starts.
                            if (MainActivity.UserId.ToUpper() == "ELRANEX")
                            {
                                ES.DMoral.ToastyLib.Toasty.Error(Context, "This User Account is for DEMO Perpose. Ask ELRANEX for Registration.", ToastDuration).Show();
                                return;
                            }
                            // Non-cancelable spinner that stays up during the server call; every
                            // exit path below hides it.
                            progress = new ProgressDialog(Context);
                            progress.Indeterminate = true;
                            progress.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
                            progress.SetMessage("Your transection is being processed, please wait...");
                            progress.SetCancelable(false);
                            progress.Show();
                            #region Calculation Code
                            // Each table row becomes a DataTable row. A three-character number is
                            // sent as its first digit, and BetTypeId is 1 for two characters, 2
                            // for one and 3 otherwise, e.g. "47" gives ("47", amt, 1), "7" gives
                            // ("7", amt, 2) and "555" gives ("5", amt, 3).
                            DataTable dt = new DataTable();
                            dt.Columns.Add("Number", typeof(string));
                            dt.Columns.Add("Amount", typeof(double));
                            dt.Columns.Add("BetTypeId", typeof(byte));

                            for (int i = 0; i < tblBetDetails.ChildCount; i++)
                            {
                                TableRow childRow = (TableRow)tblBetDetails.GetChildAt(i);
                                dt.Rows.Add(
                                        ((TextView)childRow.GetChildAt(0)).Text.Length == 3 ? ((TextView)childRow.GetChildAt(0)).Text[0].ToString() : ((TextView)childRow.GetChildAt(0)).Text,
                                        Convert.ToInt32(((TextView)childRow.GetChildAt(1)).Text),
                                        ((TextView)childRow.GetChildAt(0)).Text.Length == 2 ? (byte)1 : ((TextView)childRow.GetChildAt(0)).Text.Length == 1 ? (byte)2 : (byte)3);
                            }
                            // An empty table stops here with a toast, after hiding the progress
                            // dialog.
                            if (dt.Rows.Count <= 0)
                            {
                                ES.DMoral.ToastyLib.Toasty.Error(Context, "Please do entry to submit.", ToastDuration).Show();
                                progress.Hide();
                                return;
                            }
                            // CalculationClass.JodiJodiCutCrossing fills one dictionary per call
                            // from dt, selected by the code 1 to 7; codes 6 and 7 both write into
                            // the crossing dictionary.
                            Dictionary<byte, double> dictSingleBetValues = new Dictionary<byte, double>();
                            Dictionary<byte, double> dictHarufAndarBetValues = new Dictionary<byte, double>();
                            Dictionary<byte, double> dictHarufBaharBetValues = new Dictionary<byte, double>();
                            Dictionary<byte, double> dictJodiBetValues = new Dictionary<byte, double>();
                            Dictionary<byte, double> dictJodiCutBetValues = new Dictionary<byte, double>();
                            Dictionary<byte, double> dictCrossingBetValues = new Dictionary<byte, double>();
                            CalculationClass.JodiJodiCutCrossing(dt, dictSingleBetValues, 1);
                            CalculationClass.JodiJodiCutCrossing(dt, dictHarufAndarBetValues, 2);
                            CalculationClass.JodiJodiCutCrossing(dt, dictHarufBaharBetValues, 3);
                            CalculationClass.JodiJodiCutCrossing(dt, dictJodiBetValues, 4);
                            CalculationClass.JodiJodiCutCrossing(dt, dictJodiCutBetValues, 5);
                            CalculationClass.JodiJodiCutCrossing(dt, dictCrossingBetValues, 6);
                            CalculationClass.JodiJodiCutCrossing(dt, dictCrossingBetValues, 7);
                            CalculationDetailsParamModelOpenSheet calculationDetailsParamModel = new CalculationDetailsParamModelOpenSheet();
                            calculationDetailsParamModel.SingleBetValues = dictSingleBetValues;
                            calculationDetailsParamModel.HarufAndarBetValues = dictHarufAndarBetValues;
                            calculationDetailsParamModel.HarufBaharBetValues = dictHarufBaharBetValues;
                            calculationDetailsParamModel.JodiBetValues = dictJodiBetValues;
                            calculationDetailsParamModel.JodiCutBetValues = dictJodiCutBetValues;
                            calculationDetailsParamModel.CrossingBetValues = dictCrossingBetValues;
                            calculationDetailsParamModel.DT_Entries = dt;

                            calculationDetailsParamModel.multiple = Multiple;
                            // The stored MultipleHaruf is scaled by 10 here only, e.g. 9.5 is sent
                            // as 95; the navigation bundle keeps the unscaled value.
                            calculationDetailsParamModel.MultipleHaruf = MultipleHaruf * 10;
                            calculationDetailsParamModel.commission = commission;
                            calculationDetailsParamModel.basis = Basis;
                            // TotalBet is read back from the total button's text, so it is correct
                            // only if calculateTotal or onRemoveClick ran after the last table
                            // change.
                            calculationDetailsParamModel.TotalBet = Convert.ToInt32(v.FindViewById<Button>(Resource.Id.textTotalAmount).Text);
                            // The XML string built here is what goes to the server, together with
                            // the ids, Basis, commission and total.
                            string xmlCalculation = CalculationClass.CalculationBetValuesOpenSheet(calculationDetailsParamModel, false);

                            // winType is always 0 from this page.
                            byte winType = 0;
                            string[] insertUpdateResult;
                            try
                            {
                                // The server reply is split on '|': element 0 is the message to
                                // show and element 1 is the status, so "Saved|1" counts as
                                // success.
                                insertUpdateResult = (await sqlDatabaseClass.BMSD_BetDetailsAndCalculationInsertUpdateAnd(FK_DrawId, MainActivity.FK_Uid, FK_ClientId, xmlCalculation, Basis, winType, true, commission, calculationDetailsParamModel.TotalBet))
                                  .Split('|');
                            }
                            catch (Exception ex)
                            {
                                progress.Hide();
                                ES.DMoral.ToastyLib.Toasty.Error(Context, ex.Message.ToString(), ToastDuration).Show();
                                return;
                            }
                            progress.Hide();

                            // A response without the '|' separator is treated as a failure.
                            if (insertUpdateResult.Length > 1 && insertUpdateResult.ElementAt(1) == "1")
                            {
                                // Stopping the countdown first keeps the timer from running after
                                // this page is replaced.
                                timer.Stop();
                                ES.DMoral.ToastyLib.Toasty.Success(Context, insertUpdateResult.ElementAt(0), ToastDuration).Show();

                                // Success replaces this page with ClientContestListForPlay, with
                                // no arguments and no back-stack entry.
                                Android.Support.V4.App.Fragment clientGamerList = new ClientContestListForPlay();
                                Android.Support.V4.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                                ft.Replace(Resource.Id.contentContainer, clientGamerList);
                                ft.Commit();
                            }
                            else
                            {
                                // Any reply whose status is not "1" shows its first part as an
                                // error and leaves the entries in place so the user can retry.
                                ES.DMoral.ToastyLib.Toasty.Error(Context, insertUpdateResult.ElementAt(0), ToastDuration).Show();
                            }
                            #endregion

                        })
                        .SetNegativeButton("CANCEL", (sent, args) => { })
                        .SetMessage("Do you want to submit?")
                        .SetTitle("Transection Alert")
                        .SetCancelable(false)
                        .SetIcon(Resource.Drawable.iconWarning).Show();
                }
                catch (Exception ex)
                {
                    ES.DMoral.ToastyLib.Toasty.Error(Context, ex.Message.ToString(), ToastDuration).Show();
                }
            };
            // Hands the current entries to ClientJantriGamePlayPage: stops the timer, snapshots
            // each row as number to amount, and passes every argument this page received plus the
            // live remaining time.
            txtRemainingTime.Click += delegate
            {
                timer.Stop();
                // This local Hashtable shadows the field; the numbers are unique keys because
                // every add path merges duplicates into one row.
                Hashtable dictContestDetails = new Hashtable();
                for (int i = 0; i < tblBetDetails.ChildCount; i++)
                {
                    TableRow childRow = (TableRow)tblBetDetails.GetChildAt(i);
                    dictContestDetails.Put(((TextView)childRow.GetChildAt(0)).Text
                                      , Convert.ToInt32(((TextView)childRow.GetChildAt(1)).Text));
                }
                var fragContestName = new Bundle();
                fragContestName.PutInt("FK_DrawId", FK_DrawId);
                fragContestName.PutString("DrawName", DrawName);
                fragContestName.PutInt("FK_ClientId", FK_ClientId);
                fragContestName.PutString("ClientName", ClientName);
                // TimeSpan.ToString produces text such as "00:04:59" that TimeSpan.Parse reads
                // back on the receiving page.
                fragContestName.PutString("RemainingTime", time.ToString());
                fragContestName.PutSerializable("dictContestDetails", dictContestDetails);
                fragContestName.PutInt("commission", commission);
                fragContestName.PutFloat("MultipleHaruf", MultipleHaruf);
                fragContestName.PutInt("Basis", Basis);
                fragContestName.PutInt("Multiple", Multiple);
                fragContestName.PutBoolean("IsBlockingActiveClient", IsBlockingActiveClient);

                MainActivity.IsClientOpenSheetPage = false;
                MainActivity.IsClientJantriPage = true;
                Android.Support.V4.App.Fragment clientGamerList = new ClientJantriGamePlayPage();
                clientGamerList.Arguments = fragContestName;
                Android.Support.V4.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                ft.Replace(Resource.Id.contentContainer, clientGamerList);
                ft.Commit();
            };

            ((AppCompatActivity)this.Activity).SupportActionBar.Title = DrawName + " | " + ClientName;
            // The countdown runs only when IsBlockingActiveClient is true; otherwise the title
            // shows "UNB" and the timer is never started.
            time = TimeAfterLoad;
            timer = new System.Timers.Timer();
            if (IsBlockingActiveClient)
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

            // Only the amount field gets the editor handler, so Done is handled only when it is
            // pressed while the amount field has focus.
            txtAmountM.EditorAction += HandleEditorAction; ;
            Android.Views.InputMethods.InputMethodManager inputMethodManager = (Android.Views.InputMethods.InputMethodManager)v.Context.GetSystemService(Android.Content.Context.InputMethodService);
            inputMethodManager.ShowSoftInput(txtNumberM, Android.Views.InputMethods.ShowFlags.Forced);
            // Restored entries are only stored here; OnResume builds their rows, because it runs
            // after the view and table exist.
            if (bundle.ContainsKey("dictContestDetails"))
            {
                dictContestDetails = (Hashtable)bundle.GetSerializable("dictContestDetails");
            }
            return v;
        }
        /// <summary>
        /// Rebuilds rows from dictContestDetails, then recomputes the total; the field is set to
        /// null afterwards so a later resume does not add the same rows again.
        /// </summary>
        public override void OnResume()
        {
            if (dictContestDetails == null)
            {
                base.OnResume();
                return;
            }
            var enumerator = dictContestDetails.Keys();

            // Rows are appended in the Hashtable's key enumeration order, unlike
            // onAddCrossingAndJodi, which inserts at the top.
            while (enumerator.HasMoreElements)
            {
                string key = Convert.ToString(enumerator.NextElement());
                string value = Convert.ToString(dictContestDetails.Get(key));

                tblBetDetailsRow = new TableRow(this.Context);
                // Weight sum 3 with one shared LayoutParams of weight 1 gives the three cells
                // equal shares of the row.
                tblBetDetailsRow.WeightSum = 3;
                TableRow.LayoutParams layoutParams1 = new TableRow
                    .LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                layoutParams1.Weight = 1; layoutParams1.LeftMargin = 3; layoutParams1.TopMargin = 3;

                TextView textView1 = new TextView(this.Context);
                textView1.Text = key; textView1.TextSize = 25; textView1.SetWidth(300);
                textView1.LayoutParameters = layoutParams1;
                textView1.SetBackgroundResource(Resource.Color.oddNumber);
                textView1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                textView1.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));
                textView1.Gravity = GravityFlags.CenterHorizontal;

                TextView textView2 = new TextView(this.Context);
                textView2.Text = value; textView2.TextSize = 25; textView2.SetWidth(300);
                textView2.LayoutParameters = layoutParams1;
                textView2.Gravity = GravityFlags.CenterHorizontal;
                textView2.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));
                textView2.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                textView2.SetBackgroundResource(Resource.Color.oddNumber);

                TextView textView3 = new TextView(this.Context);
                textView3.Text = "X"; textView3.TextSize = 25; textView3.SetWidth(100);
                textView3.LayoutParameters = layoutParams1;
                textView3.SetTextColor(Android.Graphics.Color.White);
                textView3.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                textView3.Gravity = GravityFlags.CenterHorizontal;
                textView3.SetBackgroundResource(Resource.Color.evenNumber);
                // The "X" cell is the sender that onRemoveClick uses to find and remove its row.
                textView3.Click += delegate (object sender, EventArgs e) { onRemoveClick(sender, e); };

                tblBetDetailsRow.AddView(textView1);
                tblBetDetailsRow.AddView(textView2);
                tblBetDetailsRow.AddView(textView3);
                tblBetDetails.AddView(tblBetDetailsRow);
            }
            // Same sum as calculateTotal, so the total button matches the rebuilt table.
            int c = 0;
            for (int i = 0; i < tblBetDetails.ChildCount; i++)
            {
                TableRow childRow = (TableRow)tblBetDetails.GetChildAt(i);
                TextView childView2 = (TextView)childRow.GetChildAt(1);
                c = c + Convert.ToInt32(childView2.Text);
            }
            textTotalAmount.Text = c.ToString();
            // Set to null here; the null check above makes later resumes skip the rebuild.
            dictContestDetails = null;
            base.OnResume();
        }
        /// <summary>
        /// Runs on a timer thread once per second; after the fragment detaches, Activity is null
        /// and the tick is dropped instead of touching views.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            var activity = this.Activity;
            if (activity == null)
            {
                return;
            }
            activity.RunOnUiThread(() =>
            {
                // Interval is 1000 ms, so each tick subtracts one second, e.g. 00:00:02 shows
                // 00:00:01, then the next tick reaches zero and shows "TIME UP".
                time = time - new TimeSpan(0, 0, 1);
                if (time <= new TimeSpan(0, 0, 0))
                {
                    txtTitle.Text = "TIME UP";
                    txtTitle.SetTextColor(Android.Graphics.Color.DarkRed);
                    timer.Stop();
                }
                else
                {
                    txtTitle.Text = time.ToString();
                }
            });
        }
        /// <summary>
        /// Each call inflates a fresh layout and replaces viewOpenGame and dialog; the popup is not
        /// cancelable, so only its Save or Cancel button closes it, and any exception from saving
        /// appears as a toast.
        /// </summary>
        private void showOpenGamePopUp()
        {
            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this.Context);
            viewOpenGame = base.LayoutInflater.Inflate(Resource.Layout.openGameFragment, null);
            var numberOpenGame = viewOpenGame.FindViewById<EditText>(Resource.Id.text_edit_number);
            var amountOpenGame = viewOpenGame.FindViewById<EditText>(Resource.Id.text_edit_amount);
            Button submitClick = viewOpenGame.FindViewById<Button>(Resource.Id.buttonSave);
            Button closeClick = viewOpenGame.FindViewById<Button>(Resource.Id.buttonCancel);
            numberOpenGame.RequestFocus();
            submitClick.Click += delegate { try { saveOpenGame(); } catch (Exception ex) { ES.DMoral.ToastyLib.Toasty.Error(this.Context, ex.Message.ToString(), ToastDuration).Show(); } };
            closeClick.Click += delegate { cancleOpenGame(); };

            alert.SetView(viewOpenGame);
            dialog = alert.Create();
            dialog.SetCancelable(false);
            dialog.Show();
        }
        /// <summary>
        /// Hides the dialog currently held in the shared field.
        /// </summary>
        private void cancleOpenGame()
        {
            dialog.Hide();
        }
        /// <summary>
        /// Same pattern as the open-game popup; saveJodi reads the number, the amount and the
        /// jodi-cut checkbox from viewJodi.
        /// </summary>
        private void showJodiPopUp()
        {
            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this.Context);
            viewJodi = base.LayoutInflater.Inflate(Resource.Layout.jodiFragment, null);
            var numberJodi = viewJodi.FindViewById<EditText>(Resource.Id.text_number_jodi);
            var amountJodi = viewJodi.FindViewById<EditText>(Resource.Id.text_amount_jodi);
            Button submitJodi = viewJodi.FindViewById<Button>(Resource.Id.buttonSave);
            Button closeJodi = viewJodi.FindViewById<Button>(Resource.Id.buttonCancel);
            numberJodi.RequestFocus();

            submitJodi.Click += delegate { try { saveJodi(); } catch (Exception ex) { ES.DMoral.ToastyLib.Toasty.Error(this.Context, ex.Message.ToString(), ToastDuration).Show(); } };
            closeJodi.Click += delegate { cancleJodi(); };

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
        /// Rebinds all twenty digit-button fields to the newly inflated layout, so each opening
        /// starts with that layout's colours. The preview is recalculated on every amount edit,
        /// checkbox change and button toggle.
        /// </summary>
        private void showCrossingPopUp()
        {

            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this.Context);
            viewCrossing = base.LayoutInflater.Inflate(Resource.Layout.crossingFragment, null);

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

            Button submitCrossing = viewCrossing.FindViewById<Button>(Resource.Id.buttonSaveCrossing);
            Button closeCrossing = viewCrossing.FindViewById<Button>(Resource.Id.buttonCancelCrossing);
            // Set before the handlers are attached, so no calculation runs while the popup is
            // being built.
            chkIsJodiCut.Checked = false;

            txtAmountCrossing.TextChanged += delegate { calculateCrossing(); };
            chkIsJodiCut.CheckedChange += delegate { calculateCrossing(); };
            btnCrossingAndar1.Click += delegate (object sender, EventArgs e) { selectionButtonClick(sender, e); };
            btnCrossingAndar2.Click += delegate (object sender, EventArgs e) { selectionButtonClick(sender, e); };
            btnCrossingAndar3.Click += delegate (object sender, EventArgs e) { selectionButtonClick(sender, e); };
            btnCrossingAndar4.Click += delegate (object sender, EventArgs e) { selectionButtonClick(sender, e); };
            btnCrossingAndar5.Click += delegate (object sender, EventArgs e) { selectionButtonClick(sender, e); };
            btnCrossingAndar6.Click += delegate (object sender, EventArgs e) { selectionButtonClick(sender, e); };
            btnCrossingAndar7.Click += delegate (object sender, EventArgs e) { selectionButtonClick(sender, e); };
            btnCrossingAndar8.Click += delegate (object sender, EventArgs e) { selectionButtonClick(sender, e); };
            btnCrossingAndar9.Click += delegate (object sender, EventArgs e) { selectionButtonClick(sender, e); };
            btnCrossingAndar0.Click += delegate (object sender, EventArgs e) { selectionButtonClick(sender, e); };

            btnCrossingBahar1.Click += delegate (object sender, EventArgs e) { selectionButtonClick(sender, e); };
            btnCrossingBahar2.Click += delegate (object sender, EventArgs e) { selectionButtonClick(sender, e); };
            btnCrossingBahar3.Click += delegate (object sender, EventArgs e) { selectionButtonClick(sender, e); };
            btnCrossingBahar4.Click += delegate (object sender, EventArgs e) { selectionButtonClick(sender, e); };
            btnCrossingBahar5.Click += delegate (object sender, EventArgs e) { selectionButtonClick(sender, e); };
            btnCrossingBahar6.Click += delegate (object sender, EventArgs e) { selectionButtonClick(sender, e); };
            btnCrossingBahar7.Click += delegate (object sender, EventArgs e) { selectionButtonClick(sender, e); };
            btnCrossingBahar8.Click += delegate (object sender, EventArgs e) { selectionButtonClick(sender, e); };
            btnCrossingBahar9.Click += delegate (object sender, EventArgs e) { selectionButtonClick(sender, e); };
            btnCrossingBahar0.Click += delegate (object sender, EventArgs e) { selectionButtonClick(sender, e); };

            submitCrossing.Click += delegate { try { saveCrossing(); } catch (Exception ex) { ES.DMoral.ToastyLib.Toasty.Error(this.Context, ex.Message.ToString(), ToastDuration).Show(); } };
            closeCrossing.Click += delegate { cancleCrossing(); };

            alert.SetView(viewCrossing);
            dialog = alert.Create();
            dialog.SetCancelable(false);
            dialog.Show();
        }
        /// <summary>
        /// Toggles a digit button between two background colours, then refreshes the preview. Any
        /// colour other than the unselected one switches to unselected, so a button selects on its
        /// first tap only if the layout starts it in the unselected colour.
        /// </summary>
        public void selectionButtonClick(object sender, EventArgs e)
        {
            Button btnCrossingNumber = (Button)sender;
            // The cast needs a plain colour background; a drawable of another type throws
            // InvalidCastException.
            if (((ColorDrawable)btnCrossingNumber.Background).Color == ParseColor("#B7C8A2"))
            {
                btnCrossingNumber.SetBackgroundColor(ParseColor("#C30303"));
                btnCrossingNumber.SetTextColor(ParseColor("#FFFFFF"));
            }
            else
            {
                btnCrossingNumber.SetBackgroundColor(ParseColor("#B7C8A2"));
                btnCrossingNumber.SetTextColor(ParseColor("#000000"));
            }
            calculateCrossing();
        }
        /// <summary>
        /// Collects the selected digits of each set, in button order 1 to 9 then 0, into the
        /// preview labels and shows amount × pair count. For example, first "12", second "23" and
        /// amount 10 give 4 pairs, or 40; with jodi-cut the pair 22 is skipped, giving 30.
        /// </summary>
        private void calculateCrossing()
        {
            string txtAndarListMain = string.Empty;

            if (((ColorDrawable)btnCrossingAndar1.Background).Color == ParseColor("#C30303"))
            {
                txtAndarListMain += btnCrossingAndar1.Text;
            }
            if (((ColorDrawable)btnCrossingAndar2.Background).Color == ParseColor("#C30303"))
            {
                txtAndarListMain += btnCrossingAndar2.Text;
            }
            if (((ColorDrawable)btnCrossingAndar3.Background).Color == ParseColor("#C30303"))
            {
                txtAndarListMain += btnCrossingAndar3.Text;
            }
            if (((ColorDrawable)btnCrossingAndar4.Background).Color == ParseColor("#C30303"))
            {
                txtAndarListMain += btnCrossingAndar4.Text;
            }
            if (((ColorDrawable)btnCrossingAndar5.Background).Color == ParseColor("#C30303"))
            {
                txtAndarListMain += btnCrossingAndar5.Text;
            }
            if (((ColorDrawable)btnCrossingAndar6.Background).Color == ParseColor("#C30303"))
            {
                txtAndarListMain += btnCrossingAndar6.Text;
            }
            if (((ColorDrawable)btnCrossingAndar7.Background).Color == ParseColor("#C30303"))
            {
                txtAndarListMain += btnCrossingAndar7.Text;
            }
            if (((ColorDrawable)btnCrossingAndar8.Background).Color == ParseColor("#C30303"))
            {
                txtAndarListMain += btnCrossingAndar8.Text;
            }
            if (((ColorDrawable)btnCrossingAndar9.Background).Color == ParseColor("#C30303"))
            {
                txtAndarListMain += btnCrossingAndar9.Text;
            }
            if (((ColorDrawable)btnCrossingAndar0.Background).Color == ParseColor("#C30303"))
            {
                txtAndarListMain += btnCrossingAndar0.Text;
            }

            string txtBaharListMain = string.Empty;

            if (((ColorDrawable)btnCrossingBahar1.Background).Color == ParseColor("#C30303"))
            {
                txtBaharListMain += btnCrossingBahar1.Text;
            }
            if (((ColorDrawable)btnCrossingBahar2.Background).Color == ParseColor("#C30303"))
            {
                txtBaharListMain += btnCrossingBahar2.Text;
            }
            if (((ColorDrawable)btnCrossingBahar3.Background).Color == ParseColor("#C30303"))
            {
                txtBaharListMain += btnCrossingBahar3.Text;
            }
            if (((ColorDrawable)btnCrossingBahar4.Background).Color == ParseColor("#C30303"))
            {
                txtBaharListMain += btnCrossingBahar4.Text;
            }
            if (((ColorDrawable)btnCrossingBahar5.Background).Color == ParseColor("#C30303"))
            {
                txtBaharListMain += btnCrossingBahar5.Text;
            }
            if (((ColorDrawable)btnCrossingBahar6.Background).Color == ParseColor("#C30303"))
            {
                txtBaharListMain += btnCrossingBahar6.Text;
            }
            if (((ColorDrawable)btnCrossingBahar7.Background).Color == ParseColor("#C30303"))
            {
                txtBaharListMain += btnCrossingBahar7.Text;
            }
            if (((ColorDrawable)btnCrossingBahar8.Background).Color == ParseColor("#C30303"))
            {
                txtBaharListMain += btnCrossingBahar8.Text;
            }
            if (((ColorDrawable)btnCrossingBahar9.Background).Color == ParseColor("#C30303"))
            {
                txtBaharListMain += btnCrossingBahar9.Text;
            }
            if (((ColorDrawable)btnCrossingBahar0.Background).Color == ParseColor("#C30303"))
            {
                txtBaharListMain += btnCrossingBahar0.Text;
            }

            txtViewAndar.Text = txtAndarListMain;
            txtViewBahar.Text = txtBaharListMain;

            // Until both sets have a digit and an amount is typed, the preview shows 0.
            if (string.IsNullOrEmpty(txtAndarListMain) || string.IsNullOrEmpty(txtBaharListMain) || string.IsNullOrEmpty(txtAmountCrossing.Text))
            {
                txtViewCalculatedAmount.Text = "Total: 0";
                return;
            }
            // TryParse keeps partial or non-numeric input while typing from throwing; such input
            // simply shows 0.
            if (!int.TryParse(txtAmountCrossing.Text, out _))
            {
                txtViewCalculatedAmount.Text = "Total: 0";
                return;
            }
            int total = 0;
            if (!chkIsJodiCut.Checked)
            {
                foreach (char andarItem in txtAndarListMain)
                {
                    foreach (char baharItem in txtBaharListMain)
                    {
                        total = total + Convert.ToInt32(txtAmountCrossing.Text);
                    }
                }
            }
            else
            {
                foreach (char andarItem in txtAndarListMain)
                {
                    foreach (char baharItem in txtBaharListMain)
                    {
                        if (andarItem != baharItem)
                        {
                            total = total + Convert.ToInt32(txtAmountCrossing.Text);
                        }
                    }
                }
            }
            txtViewCalculatedAmount.Text = "Total: " + total.ToString();
        }
        private void cancleCrossing()
        {
            dialog.Hide();
        }
        /// <summary>
        /// Same pattern as the other popups; saveFromTo reads the from, to and amount fields from
        /// viewFromToNumberFregment.
        /// </summary>
        private void showfromToNumberPopUp()
        {
            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this.Context);
            viewFromToNumberFregment = base.LayoutInflater.Inflate(Resource.Layout.fromtoFragment, null);
            var fromNumber = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.text_number_from);
            var toNumber = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.text_number_to);
            var amoutMain = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.text_amount_main);
            Button Submit = viewFromToNumberFregment.FindViewById<Button>(Resource.Id.buttonSaveFromTo);
            Button Close = viewFromToNumberFregment.FindViewById<Button>(Resource.Id.buttonCancelFromTo);
            fromNumber.RequestFocus();

            Submit.Click += delegate { try { saveFromTo(); } catch (Exception ex) { ES.DMoral.ToastyLib.Toasty.Error(this.Context, ex.Message.ToString(), ToastDuration).Show(); } };
            Close.Click += delegate { cancleFromTo(); };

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
        /// Adds every number from the from value to the to value with one amount, padding single
        /// digits, e.g. from 8 to 12 adds 08, 09, 10, 11 and 12. Non-numeric input throws inside
        /// Convert and the Save click handler shows the message as a toast.
        /// </summary>
        private void saveFromTo()
        {
            EditText fromNumber = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.text_number_from);
            EditText toNumber = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.text_number_to);
            EditText txtAmountMain = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.text_amount_main);
            if (string.IsNullOrEmpty(fromNumber.Text))
            {
                ES.DMoral.ToastyLib.Toasty.Error(this.Context, "Enter From Number.", ToastDuration).Show();
                fromNumber.RequestFocus();
                return;
            }
            if (string.IsNullOrEmpty(toNumber.Text))
            {
                ES.DMoral.ToastyLib.Toasty.Error(this.Context, "Enter To Number.", ToastDuration).Show();
                toNumber.RequestFocus();
                return;
            }
            if (string.IsNullOrEmpty(txtAmountMain.Text))
            {
                ES.DMoral.ToastyLib.Toasty.Error(this.Context, "Enter Amount.", ToastDuration).Show();
                txtAmountMain.RequestFocus();
                return;
            }

            // The order check runs before the length checks, so "100" to "5" reports the order
            // message first.
            int txtFromNumberMain = Convert.ToInt32(fromNumber.Text);
            int txttoNumberMain = Convert.ToInt32(toNumber.Text);
            if (txtFromNumberMain > txttoNumberMain)
            {
                ES.DMoral.ToastyLib.Toasty.Error(this.Context, "From Number should be less then To Number.", ToastDuration).Show();
                fromNumber.RequestFocus();
                return;
            }
            // Two characters at most, so "100" is rejected; "-5" passes this check but makes
            // Convert.ToByte throw, and that error appears as a toast.
            if (fromNumber.Text.Length > 2)
            {
                ES.DMoral.ToastyLib.Toasty.Error(this.Context, "From Number should be less then 99.", ToastDuration).Show();
                fromNumber.RequestFocus();
                return;
            }
            if (toNumber.Text.Length > 2)
            {
                ES.DMoral.ToastyLib.Toasty.Error(this.Context, "From Number should be less the 99.", ToastDuration).Show();
                toNumber.RequestFocus();
                return;
            }
            byte fromNumberFinal = Convert.ToByte(fromNumber.Text);
            byte toNumberFinal = Convert.ToByte(toNumber.Text);

            for (int i = fromNumberFinal; i <= toNumberFinal; i++)
            {
                if (i.ToString().Length == 1)
                {
                    onAddCrossingAndJodi("0" + i.ToString(), txtAmountMain.Text);
                }
                else
                {
                    onAddCrossingAndJodi(i.ToString(), txtAmountMain.Text);
                }
            }
            calculateTotal();
            dialog.Hide();
        }

        /// <summary>
        /// Sums the amount column of every row into the total button; each amount cell must hold
        /// integer text, which every add path writes.
        /// </summary>
        private void calculateTotal()
        {

            int total = 0;
            for (int i = 0; i < tblBetDetails.ChildCount; i++)
            {
                TableRow childRow = (TableRow)tblBetDetails.GetChildAt(i);
                TextView Col3Text = (TextView)childRow.GetChildAt(1);
                total = total + Convert.ToInt32(Col3Text.Text);
            }
            textTotalAmount.Text = total.ToString();
        }
        /// <summary>
        /// Adds every first-digit and second-digit pair from the preview labels, e.g. "12" with
        /// "34" adds 13, 14, 23 and 24; with jodi-cut, pairs of the same digit are skipped.
        /// Existing numbers accumulate through onAddCrossingAndJodi.
        /// </summary>
        private void saveCrossing()
        {
            string txtAndarList = txtViewAndar.Text;
            string txtBaharList = txtViewBahar.Text;
            if (string.IsNullOrEmpty(txtAndarList))
            {
                ES.DMoral.ToastyLib.Toasty.Error(this.Context, "Please select andar value.", ToastDuration).Show();
                return;
            }
            if (string.IsNullOrEmpty(txtBaharList))
            {
                ES.DMoral.ToastyLib.Toasty.Error(this.Context, "Please select bahar value.", ToastDuration).Show();
                return;
            }
            // An amount of 0 is refused; non-numeric text makes Convert.ToInt32 throw, which the
            // Save click handler shows as a toast.
            if (string.IsNullOrEmpty(txtAmountCrossing.Text) || (Convert.ToInt32(txtAmountCrossing.Text) == 0))
            {
                ES.DMoral.ToastyLib.Toasty.Error(this.Context, "Please entre amount.", ToastDuration).Show();
                txtAmountCrossing.RequestFocus();
                return;
            }
            if (!chkIsJodiCut.Checked)
            {
                for (int i = 0; i < txtAndarList.Length; i++)
                {
                    for (int j = 0; j < txtBaharList.Length; j++)
                    {
                        onAddCrossingAndJodi(txtAndarList[i].ToString() + txtBaharList[j].ToString(), txtAmountCrossing.Text);
                    }
                }
            }
            else
            {
                for (int i = 0; i < txtAndarList.Length; i++)
                {
                    for (int j = 0; j < txtBaharList.Length; j++)
                    {
                        if (txtAndarList[i].ToString() != txtBaharList[j].ToString())
                        {
                            onAddCrossingAndJodi(txtAndarList[i].ToString() + txtBaharList[j].ToString(), txtAmountCrossing.Text);
                        }
                    }
                }
            }
            calculateTotal();
            dialog.Hide();
        }

        /// <summary>
        /// Splits an even-length number into two-character entries, each with the full amount, e.g.
        /// "1234" with amount 5 adds 12 and 34 at 5 each.
        /// </summary>
        private void saveOpenGame()
        {
            EditText txtNumberMain = viewOpenGame.FindViewById<EditText>(Resource.Id.text_edit_number);
            EditText txtAmountMain = viewOpenGame.FindViewById<EditText>(Resource.Id.text_edit_amount);
            if (string.IsNullOrEmpty(txtNumberMain.Text))
            {
                ES.DMoral.ToastyLib.Toasty.Error(this.Context, "Enter Number.", ToastDuration).Show();
                txtNumberMain.RequestFocus();
                return;
            }
            if (string.IsNullOrEmpty(txtAmountMain.Text))
            {
                ES.DMoral.ToastyLib.Toasty.Error(this.Context, "Enter Amount.", ToastDuration).Show();
                txtAmountMain.RequestFocus();
                return;
            }

            if (txtNumberMain.Text.Length % 2 != 0)
            {
                ES.DMoral.ToastyLib.Toasty.Error(this.Context, "Number must be in Jodi.", ToastDuration).Show();
                txtNumberMain.RequestFocus();
                return;
            }
            string numberOpenGame = txtNumberMain.Text;
            int amountOpenGame = (txtNumberMain.Text.Length / 2) * Convert.ToInt32(txtAmountMain.Text);
            // Same chunking as in HandleEditorAction: ceil(length / 2) pieces of two characters.
            var Numbers = Enumerable.Range(0, (numberOpenGame.Length + 2 - 1) / 2).Select(i => numberOpenGame.Substring(i * 2, Math.Min(numberOpenGame.Length - i * 2, 2))).ToArray();

            for (int i = 0; i < Numbers.Length; i++)
            {
                onAddCrossingAndJodi(Numbers[i], txtAmountMain.Text);
            }
            calculateTotal();
            dialog.Hide();
        }
        /// <summary>
        /// Adds every ordered pair of the typed digits, including a digit paired with itself, e.g.
        /// "12" gives 11, 12, 21 and 22, or only 12 and 21 with jodi-cut. Repeated input digits
        /// repeat pairs, so "11" adds "11" four times and the merge stores 4 × amount.
        /// </summary>
        private void saveJodi()
        {
            EditText txtNumberMain = viewJodi.FindViewById<EditText>(Resource.Id.text_number_jodi);
            EditText txtAmountMain = viewJodi.FindViewById<EditText>(Resource.Id.text_amount_jodi);
            CheckBox chkIsJodiCutMain = viewJodi.FindViewById<CheckBox>(Resource.Id.chkIsJodiCutJodi);
            if (string.IsNullOrEmpty(txtNumberMain.Text))
            {
                ES.DMoral.ToastyLib.Toasty.Error(this.Context, "Enter Number.", ToastDuration).Show();
                txtNumberMain.RequestFocus();
                return;
            }
            if (string.IsNullOrEmpty(txtAmountMain.Text))
            {
                ES.DMoral.ToastyLib.Toasty.Error(this.Context, "Enter Amount.", ToastDuration).Show();
                txtAmountMain.RequestFocus();
                return;
            }
            string numberJodi = txtNumberMain.Text;
            if (!chkIsJodiCutMain.Checked)
            {
                for (int i = 0; i < numberJodi.Length; i++)
                {
                    for (int j = 0; j < numberJodi.Length; j++)
                    {
                        onAddCrossingAndJodi(numberJodi[i].ToString() + numberJodi[j].ToString(), txtAmountMain.Text);
                    }
                }
            }
            else
            {
                for (int i = 0; i < numberJodi.Length; i++)
                {
                    for (int j = 0; j < numberJodi.Length; j++)
                    {
                        if (numberJodi[i].ToString() != numberJodi[j].ToString())
                        {
                            onAddCrossingAndJodi(numberJodi[i].ToString() + numberJodi[j].ToString(), txtAmountMain.Text);
                        }
                    }
                }
            }
            calculateTotal();
            dialog.Hide();
        }

        /// <summary>
        /// Maps the selected item text to its popup; resetting the spinner to position 0 first lets
        /// the same item be chosen again.
        /// </summary>
        private void spinner_ItemSelected(object sender, ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;

            string toast = spinner.SelectedItem.ToString();
            switch (toast)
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
        /// Merges one entry into the table: a row with the same number text is removed and its
        /// amount added to the new one, then the row is rebuilt at the top. For example, an
        /// existing "12" at 50 plus 20 gives "12" at 70. The caller must refresh the total
        /// afterwards.
        /// </summary>
        public void onAddCrossingAndJodi(string txtNumberMain, string txtAmountMain)
        {
            int oldAmount = 0;
            for (int i = 0; i < tblBetDetails.ChildCount; i++)
            {
                TableRow childRow = (TableRow)tblBetDetails.GetChildAt(i);
                TextView Col1Text = (TextView)childRow.GetChildAt(0);
                TextView Col2Text = (TextView)childRow.GetChildAt(1);
                TextView Col3Text = (TextView)childRow.GetChildAt(2);
                // Matching is by exact text, so "5" and "05" are separate entries.
                if (Col1Text.Text == txtNumberMain)
                {
                    oldAmount = Convert.ToInt32(Col2Text.Text);
                    tblBetDetails.RemoveView(childRow);
                }
            }

            tblBetDetailsRow = new TableRow(this.Context);
            tblBetDetailsRow.WeightSum = 3;
            TableRow.LayoutParams layoutParams1 = new TableRow
                .LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            layoutParams1.Weight = 1; layoutParams1.LeftMargin = 3; layoutParams1.TopMargin = 3;

            TextView textView1 = new TextView(this.Context);
            textView1.Text = txtNumberMain; textView1.TextSize = 25; textView1.SetWidth(300);
            textView1.LayoutParameters = layoutParams1;
            textView1.SetBackgroundResource(Resource.Color.oddNumber);
            textView1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
            textView1.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));
            textView1.Gravity = GravityFlags.CenterHorizontal;

            TextView textView2 = new TextView(this.Context);
            // Convert.ToInt32 throws for non-numeric amounts; the popup save paths catch this
            // through their click handlers.
            textView2.Text = (oldAmount + Convert.ToInt32(txtAmountMain)).ToString(); textView2.TextSize = 25; textView2.SetWidth(300);
            textView2.LayoutParameters = layoutParams1;
            textView2.Gravity = GravityFlags.CenterHorizontal;
            textView2.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));
            textView2.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
            textView2.SetBackgroundResource(Resource.Color.oddNumber);

            TextView textView3 = new TextView(this.Context);
            textView3.Text = "X"; textView3.TextSize = 25; textView3.SetWidth(100);
            textView3.LayoutParameters = layoutParams1;
            textView3.SetTextColor(Android.Graphics.Color.White);
            textView3.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
            textView3.Gravity = GravityFlags.CenterHorizontal;
            textView3.SetBackgroundResource(Resource.Color.evenNumber);
            textView3.Click += delegate (object sender, EventArgs e) { onRemoveClick(sender, e); };

            tblBetDetailsRow.AddView(textView1);
            tblBetDetailsRow.AddView(textView2);
            tblBetDetailsRow.AddView(textView3);

            // Inserting at index 0 keeps the newest or most recently merged entry at the top.
            tblBetDetails.AddView(tblBetDetailsRow, 0);
        }
        /// <summary>
        /// Adds the number and amount from the main input fields as one merged entry, then
        /// recomputes the total and clears both fields so the next entry starts at the number
        /// field.
        /// </summary>
        public void onSubmitClick()
        {
            int total = 0;
            int oldAmount = 0;
            for (int i = 0; i < tblBetDetails.ChildCount; i++)
            {
                TableRow childRow = (TableRow)tblBetDetails.GetChildAt(i);
                TextView Col1Text = (TextView)childRow.GetChildAt(0);
                TextView Col2Text = (TextView)childRow.GetChildAt(1);
                TextView Col3Text = (TextView)childRow.GetChildAt(2);
                // Same merge rule as onAddCrossingAndJodi: an existing row's amount is added to
                // the new amount, e.g. 30 plus 10 gives 40.
                if (Col1Text.Text == txtNumberM.Text)
                {
                    oldAmount = Convert.ToInt32(Col2Text.Text);
                    tblBetDetails.RemoveView(childRow);
                }
            }

            tblBetDetailsRow = new TableRow(this.Context);
            tblBetDetailsRow.WeightSum = 3;
            TableRow.LayoutParams layoutParams1 = new TableRow
                .LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            layoutParams1.Weight = 1; layoutParams1.LeftMargin = 3; layoutParams1.TopMargin = 3;

            TextView textView1 = new TextView(this.Context);
            textView1.Text = txtNumberM.Text; textView1.TextSize = 25; textView1.SetWidth(300);
            textView1.LayoutParameters = layoutParams1;
            textView1.SetBackgroundResource(Resource.Color.oddNumber);
            textView1.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
            textView1.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));
            textView1.Gravity = GravityFlags.CenterHorizontal;

            TextView textView2 = new TextView(this.Context);
            textView2.Text = (oldAmount + Convert.ToInt32(txtAmountM.Text)).ToString(); textView2.TextSize = 25; textView2.SetWidth(300);
            textView2.LayoutParameters = layoutParams1;
            textView2.Gravity = GravityFlags.CenterHorizontal;
            textView2.SetTextColor(Android.Graphics.Color.Rgb(0, 0, 0));
            textView2.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
            textView2.SetBackgroundResource(Resource.Color.oddNumber);

            TextView textView3 = new TextView(this.Context);
            textView3.Text = "X"; textView3.TextSize = 25; textView3.SetWidth(100);
            textView3.LayoutParameters = layoutParams1;
            textView3.SetTextColor(Android.Graphics.Color.White);
            textView3.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
            textView3.Gravity = GravityFlags.CenterHorizontal;
            textView3.SetBackgroundResource(Resource.Color.evenNumber);
            textView3.Click += delegate (object sender, EventArgs e) { onRemoveClick(sender, e); };

            tblBetDetailsRow.AddView(textView1);
            tblBetDetailsRow.AddView(textView2);
            tblBetDetailsRow.AddView(textView3);

            tblBetDetails.AddView(tblBetDetailsRow, 0);

            // The total is recomputed inline here, giving the same result as calculateTotal.
            for (int i = 0; i < tblBetDetails.ChildCount; i++)
            {
                TableRow childRow = (TableRow)tblBetDetails.GetChildAt(i);
                TextView Col3Text = (TextView)childRow.GetChildAt(1);
                total = total + Convert.ToInt32(Col3Text.Text);
            }
            textTotalAmount.Text = total.ToString();
            txtAmountM.Text = string.Empty;
            txtNumberM.Text = string.Empty;
            txtNumberM.RequestFocus();
        }
        /// <summary>
        /// The sender is the "X" cell, whose parent row is removed; the total is then rebuilt from
        /// the remaining rows, and an empty table gives 0.
        /// </summary>
        private void onRemoveClick(object sender, EventArgs e)
        {
            TextView Col0Text = (TextView)sender;
            TableRow childRow = (TableRow)Col0Text.Parent;
            tblBetDetails.RemoveView(childRow);
            int total = 0;
            for (int i = 0; i < tblBetDetails.ChildCount; i++)
            {
                TableRow childRow2 = (TableRow)tblBetDetails.GetChildAt(i);
                TextView Col3Text2 = (TextView)childRow2.GetChildAt(1);
                total = total + Convert.ToInt32(Col3Text2.Text);
            }
            textTotalAmount.Text = total.ToString();
        }
    }
}
