/*
 * Runs one bet-entry sheet for a draw and a dealer as a support-library fragment. OnCreateView
 * reads the draw, dealer, rate and credit settings from Arguments, wires the buttons and may start
 * a one-second countdown, and OnResume then draws any rows handed back in a Hashtable. Each way of
 * entering bets funnels into onAddCrossingAndJodi or onSubmitClick: the keyboard Done action and
 * the jodi, crossing, from-to and open-game popups. Those two methods merge amounts per number
 * into the shared TableLayout, and the sheet total is then recomputed from the rows. The
 * TableLayout is the only store of entries: submit turns its rows into a DataTable for the
 * calculation and database layer, and transfer packs them into a Hashtable for another fragment.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Timers;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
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
using AlertDialog = Android.App.AlertDialog;

namespace AccountingContestManagementSystem
{
    /// <summary>
    /// Each table row holds three TextViews: the number at child 0, the integer amount at child 1
    /// and an X remove view at child 2. Every total, merge, submit and transfer loop reads them by
    /// these positions, so the row layout must keep that order.
    /// </summary>
    public class gameDealer : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Starts as an empty Hashtable. OnCreateView replaces it with the bundle's copy when one
        /// is present. OnResume draws it once and then sets it to null, so later resumes add no
        /// rows twice.
        /// </summary>
        Java.Util.Hashtable dictContestDetails = new Java.Util.Hashtable();
        private EditText txtAmountM, txtNumberM;
        /// <summary>
        /// A button used as a label for the sheet total, held as integer text. The credit checks
        /// and submit parse it back with Convert.ToInt32, so it must always hold a whole number.
        /// </summary>
        private Button textTotalAmount;
        /// <summary>
        /// A System.Timers timer: its Elapsed event fires off the UI thread, which is why
        /// Timer_Elapsed does all its work through RunOnUiThread.
        /// </summary>
        private System.Timers.Timer timer;
        private View v;

        TableLayout tblBetDetails;
        /// <summary>
        /// Holds the last row built by onAddCrossingAndJodi, onSubmitClick or OnResume, and each
        /// new row overwrites it. The submit and transfer loops declare locals of the same name
        /// instead of using it.
        /// </summary>
        TableRow tblBetDetailsRow;

        int FK_DrawId;
        string DrawName;
        int FK_DealerId;
        string DealerName;
        /// <summary>
        /// Remaining draw time. Timer_Elapsed lowers it by one second per tick, and the transfer
        /// button sends its current value onward as text.
        /// </summary>
        TimeSpan time;
        Button txtTitle, buttonClear, btnDealerList, textBalanceCreditPoints;
        /// <summary>
        /// Rate settings read from Arguments through Convert.ToByte, which throws OverflowException
        /// for values outside 0 to 255. Here they are only forwarded to the calculation model and
        /// the transfer bundle.
        /// </summary>
        byte commission;
        float MultipleHaruf;
        byte Basis, Multiple;
        /// <summary>
        /// When true, the popup credit checks are skipped and the balance button shows N/A instead
        /// of a number.
        /// </summary>
        bool IsCreditUnlimited;

        /// <summary>
        /// Static, so it is shared by every instance of this fragment, and OnCreateView overwrites
        /// it each time. The popup credit checks compare against it but never reduce it as rows are
        /// added.
        /// </summary>
        static int BalanceCreditPoints;
        /// <summary>
        /// Static flag read in OnCreateView: true starts the countdown, while false shows UNB and
        /// leaves the timer idle.
        /// </summary>
        static bool IsBlockingActiveClient;

        /// <summary>
        /// Shared by all four popups. Each show method replaces it, so the cancel and save methods
        /// hide whichever popup was created last.
        /// </summary>
        AlertDialog dialog;
        /// <summary>
        /// Created fresh for each confirmed submit and hidden once the empty-sheet check or the
        /// server call finishes.
        /// </summary>
        ProgressDialog progress;

        //Popup component
        
        //Open Game
        View viewOpenGame;
        //Jodi
        View viewJodi;
        //Crossing
        View viewCrossing;
        /// <summary>
        /// Crossing digit buttons, rebound each time the crossing popup opens. A digit's selection
        /// is stored only in its button's background colour, which calculateCrossing reads back.
        /// </summary>
        Button btnCrossingAndar1, btnCrossingAndar2, btnCrossingAndar3, btnCrossingAndar4, btnCrossingAndar5, btnCrossingAndar6, btnCrossingAndar7, btnCrossingAndar8, btnCrossingAndar9, btnCrossingAndar0;
        Button btnCrossingBahar1, btnCrossingBahar2, btnCrossingBahar3, btnCrossingBahar4, btnCrossingBahar5, btnCrossingBahar6, btnCrossingBahar7, btnCrossingBahar8, btnCrossingBahar9, btnCrossingBahar0;
        /// <summary>
        /// Show the selected andar and bahar digit strings and the preview total. saveCrossing
        /// takes its pairs from txtViewAndar and txtViewBahar, so calculateCrossing must have
        /// filled them first.
        /// </summary>
        TextView txtViewAndar, txtViewBahar, txtViewCalculatedAmount;
        CheckBox chkIsJodiCut;
        EditText txtAmountCrossing;
        //From To
        View viewFromToNumberFregment;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Create your fragment here
        }
        /// <summary>
        /// Keyboard action handler, attached only to the amount field, so pressing Done in the
        /// number field does not submit. Only the Done action is processed: it validates both
        /// fields, then sends the entry down one of three paths. A dotted entry is a from-to range,
        /// text longer than three characters is a run of jodis, and anything shorter becomes a
        /// single row.
        /// </summary>
        void HandleEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Starts unhandled so actions other than Done reach the system's default processing.
            e.Handled = false;
            if (e.ActionId == ImeAction.Done)
            {
                // Both fields must be non-empty before any parsing; the empty field gets focus so
                // the user can fill it.
                if (string.IsNullOrEmpty(txtNumberM.Text))
                {
                    Toasty.Error(Context, "Enter Number.", ToastLength.Short).Show();
                    txtNumberM.RequestFocus();
                    e.Handled = true;
                    return;
                }
                if(string.IsNullOrEmpty(txtAmountM.Text))
                {
                    Toasty.Error(Context, "Enter Amount.", ToastLength.Short).Show();
                    txtAmountM.RequestFocus();
                    e.Handled = true;
                    return;
                }
                // A three-character number is accepted only as a triple of one digit, such as 555,
                // while 556 is rejected. One- and two-character numbers skip this test and reach
                // the final branch.
                if (txtNumberM.Text.Length == 3)
                {
                    if(txtNumberM.Text[0].ToString()!=txtNumberM.Text[1].ToString() || txtNumberM.Text[1].ToString() != txtNumberM.Text[2].ToString())
                    {
                        Toasty.Error(Context, "Both three numbers should be same.", ToastLength.Short).Show();
                        txtNumberM.RequestFocus();
                        e.Handled = true;
                        return;
                    }
                }
                //FROM TO PROCESSING
                if (txtNumberM.Text.Contains("."))
                {
                    //jodi checking start
                    if (txtNumberM.Text.Split('.')[0].Length != 2)
                    {
                        // A dotted entry is read as a from-to range of two two-digit parts, such
                        // as 05.08. A part of any other length stops here, and e.Handled keeps its
                        // false value.
                        Toasty.Error(Context, "From number must be in Jodi.", ToastLength.Short).Show();
                        return;
                    }
                    if (txtNumberM.Text.Split('.')[1].Length != 2)
                    {
                        Toasty.Error(Context, "To number must be in Jodi.", ToastLength.Short).Show();
                        return;
                    }
                    //jodi check end

                    byte fromNumber = Convert.ToByte(txtNumberM.Text.Split('.')[0]);
                    // Convert.ToByte parses 05 as 5, so the loop below has to restore the leading
                    // zero.
                    byte toNumber = Convert.ToByte(txtNumberM.Text.Split('.')[1]);

                    // Adds the amount to every jodi in the range, both ends included: 05.08 with
                    // amount 10 adds 10 to 05, 06, 07 and 08. If the from part is larger than the
                    // to part, the loop adds nothing.
                    for (int i = fromNumber; i <= toNumber; i++)
                    {
                        // Single-digit values are padded so 5 becomes 05 and merges with a row
                        // typed as 05; onAddCrossingAndJodi matches on exact text.
                        if (i.ToString().Length == 1)
                        {
                            onAddCrossingAndJodi("0" + i.ToString(), txtAmountM.Text);
                        }
                        else
                        {
                            onAddCrossingAndJodi(i.ToString(), txtAmountM.Text);
                        }
                    }

                    //REcalculate to and add to row
                    calculateTotal();
                    // The total was already recomputed from the rows, so the fields can be cleared
                    // and the number field refocused for the next entry.
                    txtAmountM.Text = string.Empty;
                    txtNumberM.Text = string.Empty;
                    txtNumberM.RequestFocus();
                }
                else if(txtNumberM.Text.Length > 3)
                {
                    // Undotted text longer than three characters is read as consecutive jodis and
                    // must have an even length: 123456 passes, 12345 is rejected.
                    if (txtNumberM.Text.Length%2 != 0)
                    {
                        Toasty.Error(Context, "Number must be in Jodi.", ToastLength.Short).Show();
                        txtNumberM.RequestFocus();
                        return;
                    }
                    
                    var numberOpenGame = txtNumberM.Text;
                    // Groups characters by index/2, so each chunk is two consecutive characters:
                    // 123456 gives 12, 34 and 56, each added with the same amount.
                    var chunks = numberOpenGame.Select((x, i) => new { Index = i, Value = x })
                       .GroupBy(x => x.Index / 2)
                       .Select(g => string.Join("", g.Select(x => x.Value.ToString())))
                       .ToArray();

                    for (int i = 0; i < chunks.Length; i++)
                    {
                        onAddCrossingAndJodi(chunks[i], txtAmountM.Text);
                    }
                    calculateTotal();
                    txtAmountM.Text = string.Empty;
                    txtNumberM.Text = string.Empty;
                    txtNumberM.RequestFocus();
                }
                else
                {                    
                    // One- to three-character numbers become a single row. onSubmitClick
                    // recomputes the total and clears the inputs itself, so no calculateTotal call
                    // is needed here.
                    onSubmitClick();
                }
                e.Handled = true;
            }
        }


        //Create view and set action performance ;Jantri Entry
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            // All settings come from Arguments, so the caller must supply every key read below. A
            // missing RemainingTime string, for example, makes TimeSpan.Parse throw.
            Bundle param = Arguments;
            FK_DrawId = param.GetInt("FK_DrawId");
            DrawName = param.GetString("DrawName");

            FK_DealerId = param.GetInt("FK_DealerId");
            DealerName = param.GetString("DealerName");

            // The bundle stores these as ints, and Convert.ToByte throws if a value falls outside
            // 0 to 255.
            commission = Convert.ToByte(param.GetInt("commission"));
            MultipleHaruf = param.GetFloat("MultipleHaruf");
            Basis = Convert.ToByte(param.GetInt("Basis"));
            Multiple = Convert.ToByte(param.GetInt("Multiple"));

            // Credit settings for this dealer. BalanceCreditPoints and IsBlockingActiveClient go
            // into static fields and replace whatever an earlier instance stored.
            IsCreditUnlimited = param.GetBoolean("IsCreditUnlimited");
            BalanceCreditPoints = param.GetInt("BalanceCreditPoints");
            IsBlockingActiveClient = param.GetBoolean("IsBlockingActiveClient");


            // Marks the sheet as open in MainActivity's static flags. The dealer-list button, a
            // successful submit and transfer each reset it when they navigate away.
            MainActivity.IsOpenSheetFregment = true;
            // Use this to return your custom view for this Fragment
            v = inflater.Inflate(Resource.Layout.gameDealer, container, false);

            tblBetDetails = v.FindViewById<TableLayout>(Resource.Id.tblBetDetails);
            btnDealerList = v.FindViewById<Button>(Resource.Id.btnDealerList);
            // Returns to the dealer list. The new fragment receives this fragment's own Arguments
            // bundle, and rows on the sheet are not carried over.
            btnDealerList.Click += (sender, e) =>
            {
                Bundle prams = new Bundle();
                prams.PutInt("FK_DrawId", FK_DrawId);
                prams.PutString("DrawName", DrawName);

                MainActivity.IsJantriFregment = false;
                MainActivity.IsOpenSheetFregment = false;
                Android.Support.V4.App.Fragment fragment = new dealerList();
                fragment.Arguments = param;
                Android.Support.V4.App.FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                fragmentTransaction.Replace(Resource.Id.flContent, fragment);
                fragmentTransaction.Commit();
            };
            buttonClear = v.FindViewById<Button>(Resource.Id.buttonClear);
            // Clearing asks for confirmation first. It then removes every row and sets the total
            // text to 0 directly rather than recomputing it.
            buttonClear.Click += (sender, e) =>
            {
                new Android.Support.V7.App.AlertDialog.Builder(Context)
                .SetPositiveButton("CONFIRM", (sent, args) =>
                {
                    tblBetDetails.RemoveAllViews();
                    textTotalAmount.Text = "0";
                })
                .SetNegativeButton("CANCEL", (sent, args) =>
                {
                })
                .SetMessage("Do you want to clear sheet?")
                .SetTitle("Transection Alert")
                .SetCancelable(false)
                .SetIcon(Resource.Drawable.AppIcon)
                .Show();
            };
            textTotalAmount = v.FindViewById<Button>(Resource.Id.textTotalAmount);
            textBalanceCreditPoints = v.FindViewById<Button>(Resource.Id.textBalanceCreditPoints);
            // Balance shows the numeric credit only when credit is limited; otherwise it shows
            // N/A.
            textBalanceCreditPoints.Text = "0";
            if (!IsCreditUnlimited)
            {
                textBalanceCreditPoints.Text = BalanceCreditPoints.ToString();
            }
            else
            {
                textBalanceCreditPoints.Text = "N/A";
            }

            // RemainingTime must be TimeSpan text such as 01:30:00, the same form that
            // time.ToString() writes into the transfer bundle.
            TimeSpan a = TimeSpan.Parse(param.GetString("RemainingTime"));
            txtTitle = v.FindViewById<Button>(Resource.Id.txtTitle);
            txtAmountM = v.FindViewById<EditText>(Resource.Id.txtAmountM);
            txtNumberM = v.FindViewById<EditText>(Resource.Id.txtNumberM);

            //Keep cursor on number text box
            
            InputMethodManager imm = v.Context.GetSystemService(Context.InputMethodService) as InputMethodManager;
            // Asks for the soft keyboard on the number field and toggles it. A forced request
            // follows later, once the editor listener is attached.
            imm.ShowSoftInput(txtNumberM, ShowFlags.Implicit);
            imm.ToggleSoftInput(ShowFlags.Implicit, HideSoftInputFlags.ImplicitOnly);            
            txtNumberM.RequestFocus();
            //Keep cursor on number text box

            Button btnSubmit = v.FindViewById<Button>(Resource.Id.btnSubmit);
            Button btnTransfer = v.FindViewById<Button>(Resource.Id.btnTransfer);
            Button btnSpecial = v.FindViewById<Button>(Resource.Id.btnSpecial);
            TextView txtLabelHelp = v.FindViewById<TextView>(Resource.Id.txtLabelHelp);
            // Adds the underline flag with a bitwise OR so the label's existing paint flags are
            // kept.
            txtLabelHelp.PaintFlags=txtLabelHelp.PaintFlags | PaintFlags.UnderlineText;

            // The special button opens the crossing popup directly. The jodi, from-to and
            // open-game popups are reached only through spinner_ItemSelected.
            btnSpecial.Click += (sender, e) =>
            {
                showCrossingPopUp();
            };

            

            //Submitting all sheets entry 
            btnSubmit.Click += (sender, e) =>
            {
                // Submit runs in two steps: a confirm dialog, then an async handler that converts
                // the rows, computes the result string and sends it to the database layer. The
                // outer try covers only building and showing the dialog. The async lambda has its
                // own catch, but only around the database call.
                try
                {
                    //Generate confilrmation message
                    new Android.Support.V7.App.AlertDialog.Builder(Context)
                    .SetPositiveButton("CONFIRM", async (sent, args) =>
                    {
                        //Check for demo user and not allowed to insert.
                        if (MainActivity.UserId.ToUpper() == "ELRANEX")
                        {
                            Toasty.Error(Context, "This User Account is for DEMO Perpose. Ask ELRANEX for Registration.", ToastLength.Short).Show();
                            return;
                        }

                        //show progress bar
                        progress = new ProgressDialog(Context);
                        progress.Indeterminate = true;
                        progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                        progress.SetMessage("Your transection is being processed, please wait...");
                        progress.SetCancelable(false);
                        progress.Show();
                        //End show progress bar
                       

                        //Data of child that is added in tablelayout

                        DataTable DT_Entries = new DataTable();
                        DT_Entries.Columns.Add("Number", typeof(string));
                        DT_Entries.Columns.Add("Amount", typeof(double));
                        DT_Entries.Columns.Add("BetTypeId", typeof(byte));

                        for (int i = 0; i < tblBetDetails.ChildCount; i++)
                        {
                            TableRow tblBetDetailsRow = (TableRow)tblBetDetails.GetChildAt(i);
                            DT_Entries.Rows.Add(new object[]{(((TextView)tblBetDetailsRow.GetChildAt(0)).Text.Length==3)? ((TextView)tblBetDetailsRow.GetChildAt(0)).Text[0].ToString(): ((TextView)tblBetDetailsRow.GetChildAt(0)).Text.ToString()
                                , Convert.ToInt32(((TextView)tblBetDetailsRow.GetChildAt(1)).Text),
                                (((TextView)tblBetDetailsRow.GetChildAt(0)).Text.Length==2)?(byte)1: ((TextView)tblBetDetailsRow.GetChildAt(0)).Text.Length==1?(byte)2:(byte)3});
                        }
                        //End Data of child that is added in tablelayout

                        if (DT_Entries.Rows.Count <= 0)
                        {
                            Toasty.Error(Context, "Please do entry to submit.", ToastLength.Short).Show();
                            progress.Hide();
                            return;
                        }

                        //Assiging local dictionary
                        Dictionary<byte, double>  SingleBetValues = new Dictionary<byte, double>();
                        Dictionary<byte, double> HarufAndarBetValues = new Dictionary<byte, double>();
                        Dictionary<byte, double> HarufBaharBetValues = new Dictionary<byte, double>();
                        Dictionary<byte, double> JodiBetValues = new Dictionary<byte, double>();
                        Dictionary<byte, double> JodiCutBetValues = new Dictionary<byte, double>();
                        Dictionary<byte, double> CrossingBetValues = new Dictionary<byte, double>();


                        //Gathering bet level information and filling the Dictionary accordingly
                        CalculationClass.JodiJodiCutCrossing(DT_Entries, SingleBetValues, 1);
                        CalculationClass.JodiJodiCutCrossing(DT_Entries, HarufAndarBetValues, 2);
                        CalculationClass.JodiJodiCutCrossing(DT_Entries, HarufBaharBetValues, 3);
                        CalculationClass.JodiJodiCutCrossing(DT_Entries, JodiBetValues, 4);
                        CalculationClass.JodiJodiCutCrossing(DT_Entries, JodiCutBetValues, 5);
                        CalculationClass.JodiJodiCutCrossing(DT_Entries, CrossingBetValues, 6);
                        CalculationClass.JodiJodiCutCrossing(DT_Entries, CrossingBetValues, 7);



                        //Paramater to pass in CalculationClass.CalculationBetValuesOpenSheet
                        CalculationDetailsParamModelOpenSheet calculationDetailsParamModel = new CalculationDetailsParamModelOpenSheet();

                        //indexed positions
                        //Please do sure that sequence should be as it is
                        calculationDetailsParamModel.SingleBetValues = SingleBetValues;
                        calculationDetailsParamModel.HarufAndarBetValues = HarufAndarBetValues;
                        calculationDetailsParamModel.HarufBaharBetValues = HarufBaharBetValues;
                        calculationDetailsParamModel.JodiBetValues = JodiBetValues;
                        calculationDetailsParamModel.JodiCutBetValues = JodiCutBetValues;
                        calculationDetailsParamModel.CrossingBetValues = CrossingBetValues;
                        calculationDetailsParamModel.DT_Entries = DT_Entries;

                        calculationDetailsParamModel.multiple = Multiple;
                        // MultipleHaruf is passed to the calculation scaled by ten; the transfer
                        // bundle carries the unscaled value.
                        calculationDetailsParamModel.MultipleHaruf = MultipleHaruf * 10;
                        calculationDetailsParamModel.commission = commission;
                        calculationDetailsParamModel.basis = Basis;

                        // TotalBet is parsed from the total button's text, so that text must be
                        // the current integer total. It is also passed to the server call with the
                        // result.
                        calculationDetailsParamModel.TotalBet = Convert.ToInt32(v.FindViewById<Button>(Resource.Id.textTotalAmount).Text);
                        //end parameter
                        
                        //Calculate input acording to the multipliar, commission, basis   
                        string result = CalculationClass.CalculationBetValuesOpenSheet(calculationDetailsParamModel, false);

                        // Passed as the updating-draw argument of the insert call, always 0 from
                        // this screen.
                        byte updatingDraw = 0;

                        try
                        {
                        // The awaited call returns text of the form message|flag: the message part
                        // is toasted, and flag 1 means success. A reply without a bar makes
                        // Split('|')[1] throw, and the catch below shows that as a toast.
                        string submittedResult = await sqlDatabaseClass.BetDetailsAndCalculationInsertUpdateAndroidAppWithCreditLimit(FK_DrawId, FK_DealerId, result, Basis, MainActivity.isAdmin, MainActivity.IsJobUser, MainActivity.IsDealerUser, MainActivity.FK_Uid, MainActivity.userName, updatingDraw, true, commission, calculationDetailsParamModel.TotalBet);

                        
                        progress.Hide();
                        // On success the countdown stops and the screen moves on. Dealer users go
                        // to ContestMasterFregment, and other users go to dealerList with this
                        // fragment's Arguments.
                        if (submittedResult.Split('|')[1] == "1")
                        {
                            Toasty.Success(Context, submittedResult.Split('|')[0], ToastLength.Short).Show();
                            MainActivity.IsJantriFregment = false;
                            MainActivity.IsOpenSheetFregment = false;
                            // The timer object always exists by now because OnCreateView creates
                            // it whether or not the countdown runs.
                            timer.Stop();

                            Bundle prams = new Bundle();
                            Android.Support.V4.App.Fragment fragment;
                            if (MainActivity.IsDealerUser)
                            {
                                fragment = new ContestMasterFregment();
                                Android.Support.V4.App.FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                                fragmentTransaction.Replace(Resource.Id.flContent, fragment);
                                fragmentTransaction.Commit();
                            }
                            else
                            {
                                prams.PutInt("FK_DrawId", FK_DrawId);
                                prams.PutString("DrawName", DrawName);
                                fragment = new dealerList();
                                fragment.Arguments = param;
                                Android.Support.V4.App.FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                                fragmentTransaction.Replace(Resource.Id.flContent, fragment);
                                fragmentTransaction.Commit();
                            }
                            
                        }
                        else
                        {
                            //Show erroe message
                            Toasty.Error(Context, submittedResult.Split('|')[0], ToastLength.Short).Show();
                        }
                        }
                        catch (Exception exc)
                        {
                            progress.Hide();
                            Toasty.Error(Context, exc.Message.ToString(), ToastLength.Short).Show();
                        }
                        // Forces a generation-0 collection and then a full collection after every
                        // confirmed submit that reaches this point.
                        GC.Collect(0);
                        GC.Collect();
                       

                    })
                    .SetNegativeButton("CANCEL", (sent, args) =>
                    {
                    })
                    .SetMessage("Do you want to submit?")
                    .SetTitle("Transection Alert")
                    .SetCancelable(false)
                    .SetIcon(Resource.Drawable.AppIcon)
                    .Show();
                }
                catch (Exception ex)
                {
                    Toasty.Error(Context, ex.Message.ToString(), ToastLength.Short).Show();
                }
            };


            // Transfer stops the countdown and hands the rows, the remaining time and every
            // setting to jantriSheetFregment through a bundle.
            btnTransfer.Click += (sender, e) =>
            {
                timer.Stop();
                //Parameter for next activity
                Java.Util.Hashtable dictContestDetails = new Java.Util.Hashtable();
                // Rows become number-to-amount pairs with int values. The Hashtable keeps no
                // order, so the row order is not preserved.
                for (int i = 0; i < tblBetDetails.ChildCount; i++)
                {
                    TableRow tblBetDetailsRow = (TableRow)tblBetDetails.GetChildAt(i);
                    dictContestDetails.Put(((TextView)tblBetDetailsRow.GetChildAt(0)).Text,Convert.ToInt32(((TextView)tblBetDetailsRow.GetChildAt(1)).Text));
                }
                Bundle prams = new Bundle();
               
                prams.PutInt("FK_DrawId", FK_DrawId);
                prams.PutString("DrawName", DrawName);
                prams.PutInt("FK_DealerId", FK_DealerId);
                prams.PutString("DealerName", DealerName);
                // The remaining time travels as TimeSpan text, the form OnCreateView reads back
                // with TimeSpan.Parse.
                prams.PutString("RemainingTime", time.ToString());
                // Stored under the key that OnCreateView checks for, so a sheet opened with this
                // bundle redraws these rows in OnResume.
                prams.PutSerializable("dictContestDetails", dictContestDetails);
                //For Additional calculation and formation
                prams.PutInt("commission", commission);
                prams.PutFloat("MultipleHaruf", MultipleHaruf);
                prams.PutInt("Basis", Basis);
                prams.PutInt("Multiple", Multiple);

                prams.PutInt("BalanceCreditPoints", BalanceCreditPoints);
                prams.PutBoolean("IsCreditUnlimited", IsCreditUnlimited);
                prams.PutBoolean("IsBlockingActiveClient", IsBlockingActiveClient);
                // Switches MainActivity's flags from this sheet to the jantri sheet before the
                // fragment is replaced.
                MainActivity.IsOpenSheetFregment = false;
                MainActivity.IsJantriFregment = true;
                //Fragment method for transaction
                Android.Support.V4.App.Fragment fragment = new jantriSheetFregment();
                fragment.Arguments = prams;
                Android.Support.V4.App.FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                fragmentTransaction.Replace(Resource.Id.flContent, fragment);
                fragmentTransaction.Commit();

                
            };

            //Set Title upper toolbar
            ((AppCompatActivity)Activity).SupportActionBar.Title = DrawName+" | "+DealerName;

            //Bind time to main screen and keep running.
           time = a;
           // A timer object is created even when the countdown is off, so the Stop calls in submit
           // and transfer always have an object to act on.
           timer = new System.Timers.Timer();

            // Only blocking-active clients get a running countdown. Other clients see UNB, and no
            // Elapsed handler is attached.
            if (IsBlockingActiveClient)
            {
                txtTitle.Text = time.ToString();

                // Ticks once a second, and each tick lowers time by one second in Timer_Elapsed.
                timer.Interval = 1000; // 1 S
                timer.Elapsed += Timer_Elapsed;
                timer.Start();
            }
            else
            {
                txtTitle.Text = "UNB";
                timer.Stop();
            }
            //Bind timer to upper textbox

            //Handle to show soft keyboard soon opening fregment
            txtAmountM.EditorAction += HandleEditorAction;
            // A forced soft-keyboard request for the number field, on top of the implicit one made
            // earlier.
            InputMethodManager inputMethodManager = (InputMethodManager)v.Context.GetSystemService(Context.InputMethodService);
            inputMethodManager.ShowSoftInput(txtNumberM, ShowFlags.Forced);
            //Handle to show soft keyboard soon opening fregment

            //retrive params from bundle
            if (param.ContainsKey("dictContestDetails"))
            {
                // Rows handed back through the bundle replace the empty initial table. OnResume,
                // which runs after OnCreateView, draws them.
                dictContestDetails = (Java.Util.Hashtable)param.GetSerializable("dictContestDetails");
            }
            return v;
        }


        /// <summary>
        /// Draws the rows held in dictContestDetails, recomputes the total, then sets the field to
        /// null. When Arguments carried no table, the field still holds its initial empty
        /// Hashtable, so no rows are added but the total is still recomputed. Every later resume
        /// hits the null check and only calls the base method.
        /// </summary>
        public override void OnResume()
        {
            if(dictContestDetails==null)
            {
                base.OnResume();
                return;
            }
            // Hashtable keys come in no set order. Each key and value is turned into text and
            // drawn with the same three-view layout as onAddCrossingAndJodi.
            IEnumeration enumeration = dictContestDetails.Keys();
            while (enumeration.HasMoreElements)
            {
                //adding data to child of tablelayot i.e method-1;
                string key = Convert.ToString(enumeration.NextElement());
                string value = Convert.ToString(dictContestDetails.Get(key));
                //Data binding to cross check (Previous va current entry) InTable - it's a child of tablelayout
                tblBetDetailsRow = new TableRow(Context);
                // Three views share the weight sum of 3, each with weight 1, so the number, amount
                // and X columns split the row width evenly.
                tblBetDetailsRow.WeightSum = 3;
                TableRow.LayoutParams tbllwp1 = new TableRow.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                tbllwp1.Weight = 1;
                tbllwp1.LeftMargin = 3;
                tbllwp1.TopMargin = 3;

                TextView tvBetDetailsRow1 = new TextView(Context);
                tvBetDetailsRow1.Text = key;
                tvBetDetailsRow1.TextSize = 25;
                tvBetDetailsRow1.SetWidth(300);
                tvBetDetailsRow1.LayoutParameters = tbllwp1;
                tvBetDetailsRow1.SetBackgroundResource(Resource.Drawable.border);
                tvBetDetailsRow1.SetTypeface(null, TypefaceStyle.Bold);

                tvBetDetailsRow1.SetTextColor(Color.Rgb(0, 0, 0));
                tvBetDetailsRow1.Gravity = GravityFlags.CenterHorizontal;

                TextView tvBetDetailsRow2 = new TextView(Context);
                tvBetDetailsRow2.Text = value;
                tvBetDetailsRow2.TextSize = 25;
                tvBetDetailsRow2.SetWidth(300);
                tvBetDetailsRow2.LayoutParameters = tbllwp1;
                tvBetDetailsRow2.Gravity = GravityFlags.CenterHorizontal;
                tvBetDetailsRow2.SetTextColor(Color.Rgb(0, 0, 0));
                tvBetDetailsRow2.SetTypeface(null, TypefaceStyle.Bold);
                tvBetDetailsRow2.SetBackgroundResource(Resource.Drawable.border);

                TextView tvBetDetailsRow3 = new TextView(Context);
                tvBetDetailsRow3.Text = "X";
                tvBetDetailsRow3.TextSize = 25;
                tvBetDetailsRow3.SetWidth(100);
                tvBetDetailsRow3.LayoutParameters = tbllwp1;
                tvBetDetailsRow3.SetTextColor(Color.White);
                tvBetDetailsRow3.SetTypeface(null, TypefaceStyle.Bold);
                tvBetDetailsRow3.Gravity = GravityFlags.CenterHorizontal;
                tvBetDetailsRow3.SetBackgroundResource(Resource.Drawable.borderbluewithfill);
                // The X view removes its own row through onRemoveClick, which also recomputes the
                // total.
                tvBetDetailsRow3.Click += (sender, e) =>
                {
                    onRemoveClick(sender, e);
                };

                //adding child to table layout
                tblBetDetailsRow.AddView(tvBetDetailsRow1);
                tblBetDetailsRow.AddView(tvBetDetailsRow2);
                tblBetDetailsRow.AddView(tvBetDetailsRow3);

                // Restored rows are appended at the bottom, while onAddCrossingAndJodi inserts new
                // rows at the top.
                tblBetDetails.AddView(tblBetDetailsRow);
            }
             

            //calculate amount form child of tablelayot ;method-2
            int total = 0;
            for (int r = 0; r < tblBetDetails.ChildCount; r++)
            {
                TableRow tblBetDetails = (TableRow)this.tblBetDetails.GetChildAt(r);
                TextView t = (TextView)tblBetDetails.GetChildAt(1);
                total = total + Convert.ToInt32(t.Text);
            }


            textTotalAmount.Text = total.ToString();

            // Nulling the table makes the restore happen only once for this instance.
            dictContestDetails = null;

            base.OnResume();
        }



        /// <summary>
        /// Fires on a thread-pool thread, so the decrement and the title updates run through
        /// RunOnUiThread. This way time and txtTitle are only touched on the UI thread.
        /// </summary>
        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Activity.RunOnUiThread(() =>
            {
                // One second is taken off per tick. Starting from 00:00:02, the title shows
                // 00:00:01, and on the next tick TIME UP.
                time = time.Subtract(new TimeSpan(0, 0, 1));
                if (time <= new TimeSpan(0, 0, 0))
                {
                    // At zero or below the title switches to TIME UP and the timer stops. No entry
                    // or submit control is disabled here.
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

        
        //Open Game PopUp start
        private void showOpenGamePopUp()
        {
            // Builds the open-game popup from its own layout. saveOpenGame looks its fields up
            // again through viewOpenGame, so that field must still point at this popup's view.
            AlertDialog.Builder builder = new AlertDialog.Builder(Context);
            viewOpenGame = base.LayoutInflater.Inflate(Resource.Layout.gameOpen, null);
            EditText txtNumberOpenGame = viewOpenGame.FindViewById<EditText>(Resource.Id.txtNumberOpenGame);
            EditText txtAmountOpenGame = viewOpenGame.FindViewById<EditText>(Resource.Id.txtAmountOpenGame);


            //buttom events
            Button btnSubmitOpenGame = viewOpenGame.FindViewById<Button>(Resource.Id.btnSubmitOpenGame);
            Button btnCancelOpenGame = viewOpenGame.FindViewById<Button>(Resource.Id.btnCancelOpenGame);
            txtNumberOpenGame.RequestFocus();
            // Save errors, such as a non-numeric amount failing Convert.ToInt32, are caught and
            // toasted while the popup stays open.
            btnSubmitOpenGame.Click += (sender, e) =>
            {
                try
                {
                    saveOpenGame();
                }
                catch (Exception c)
                {
                    Toasty.Error(Context, c.Message.ToString(), ToastLength.Short).Show();
                }

            };

            btnCancelOpenGame.Click += (sender, e) =>
            {
                cancleOpenGame();
            };

            builder.SetView(viewOpenGame);
            dialog = builder.Create();
            // Not cancelable, so the popup closes only through its own cancel button or a
            // successful save.
            dialog.SetCancelable(false);
            //Show dialog
            dialog.Show();

        }
        /// <summary>
        /// Hides the dialog held in the shared field, which is the most recently created popup.
        /// </summary>
        private void cancleOpenGame()
        {
            dialog.Hide();
        }
        //Open Game PopUp end

        //Jodi PopUp start
        private void showJodiPopUp()
        {
            // Same pattern as the open-game popup. saveJodi also reads the jodi-cut checkbox from
            // viewJodi.
            AlertDialog.Builder builder = new AlertDialog.Builder(Context);
            viewJodi = base.LayoutInflater.Inflate(Resource.Layout.gameJodi, null);
            EditText txtNumberJodi = viewJodi.FindViewById<EditText>(Resource.Id.txtNumberJodi);
            EditText txtAmountJodi = viewJodi.FindViewById<EditText>(Resource.Id.txtAmountJodi);


            //buttom events
            Button btnSubmitJodi = viewJodi.FindViewById<Button>(Resource.Id.btnSubmitJodi);
            Button btnCancelJodi = viewJodi.FindViewById<Button>(Resource.Id.btnCancelJodi);
            txtNumberJodi.RequestFocus();
            btnSubmitJodi.Click += (sender, e) =>
            {
                try
                {
                    saveJodi();
                }
                catch (Exception c)
                {
                    Toasty.Error(Context, c.Message.ToString(), ToastLength.Short).Show();
                }

            };

            btnCancelJodi.Click += (sender, e) =>
            {
                cancleJodi();
            };

            builder.SetView(viewJodi);
            dialog = builder.Create();
            dialog.SetCancelable(false);
            //Show dialog
            dialog.Show();

        }
        private void cancleJodi()
        {
            dialog.Hide();
        }
        //Jodi PopUp end



        //Crossing PopUp with rotating button
        private void showCrossingPopUp()
        {
            // Each opening inflates a fresh layout and rebinds all twenty digit buttons and the
            // display fields to it, so selections from an earlier opening are not kept.
            AlertDialog.Builder builder = new AlertDialog.Builder(Context);
            viewCrossing = base.LayoutInflater.Inflate(Resource.Layout.gameCrossing, null);

            //selection button occurance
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
            //End selecion button occurance

            txtViewAndar = viewCrossing.FindViewById<TextView>(Resource.Id.txtViewAndar);
            txtViewBahar = viewCrossing.FindViewById<TextView>(Resource.Id.txtViewBahar);
            chkIsJodiCut = viewCrossing.FindViewById<CheckBox>(Resource.Id.chkIsJodiCut);
            txtAmountCrossing = viewCrossing.FindViewById<EditText>(Resource.Id.txtAmountCrossing);
            txtViewCalculatedAmount = viewCrossing.FindViewById<TextView>(Resource.Id.txtViewCalculatedAmount);

            Button btnSubmitCrossing = viewCrossing.FindViewById<Button>(Resource.Id.btnSubmitCrossing);
            Button btnCancelCrossing = viewCrossing.FindViewById<Button>(Resource.Id.btnCancelCrossing);

            //Set checkbox default value
            chkIsJodiCut.Checked = false;

            // The preview total is recomputed on every keystroke in the amount field and on every
            // jodi-cut change.
            txtAmountCrossing.TextChanged += (sender, e) =>
            {
                calculateCrossing();
            };

            chkIsJodiCut.CheckedChange += (sender, e) =>
            {
                calculateCrossing();
            };

            //Set button listingner
            btnCrossingAndar1.Click += (sender, e) =>
            {
                // All twenty digit buttons share selectionButtonClick, which toggles the clicked
                // button and refreshes the preview.
                selectionButtonClick(sender, e);
            };

            btnCrossingAndar2.Click += (sender, e) =>
            {
                selectionButtonClick(sender, e);
            };

            btnCrossingAndar3.Click += (sender, e) =>
            {
                selectionButtonClick(sender, e);
            };

            btnCrossingAndar4.Click += (sender, e) =>
            {
                selectionButtonClick(sender, e);
            };

            btnCrossingAndar5.Click += (sender, e) =>
            {
                selectionButtonClick(sender, e);
            };

            btnCrossingAndar6.Click += (sender, e) =>
            {
                selectionButtonClick(sender, e);
            };

            btnCrossingAndar7.Click += (sender, e) =>
            {
                selectionButtonClick(sender, e);
            };

            btnCrossingAndar8.Click += (sender, e) =>
            {
                selectionButtonClick(sender, e);
            };

            btnCrossingAndar9.Click += (sender, e) =>
            {
                selectionButtonClick(sender, e);
            };

            btnCrossingAndar0.Click += (sender, e) =>
            {
                selectionButtonClick(sender, e);
            };

            btnCrossingBahar1.Click += (sender, e) =>
            {
                selectionButtonClick(sender, e);
            };

            btnCrossingBahar2.Click += (sender, e) =>
            {
                selectionButtonClick(sender, e);
            };

            btnCrossingBahar3.Click += (sender, e) =>
            {
                selectionButtonClick(sender, e);
            };

            btnCrossingBahar4.Click += (sender, e) =>
            {
                selectionButtonClick(sender, e);
            };

            btnCrossingBahar5.Click += (sender, e) =>
            {
                selectionButtonClick(sender, e);
            };

            btnCrossingBahar6.Click += (sender, e) =>
            {
                selectionButtonClick(sender, e);
            };

            btnCrossingBahar7.Click += (sender, e) =>
            {
                selectionButtonClick(sender, e);
            };

            btnCrossingBahar8.Click += (sender, e) =>
            {
                selectionButtonClick(sender, e);
            };

            btnCrossingBahar9.Click += (sender, e) =>
            {
                selectionButtonClick(sender, e);
            };

            btnCrossingBahar0.Click += (sender, e) =>
            {
                selectionButtonClick(sender, e);
            };
            //END Set button listingner

            btnSubmitCrossing.Click += (sender, e) =>
            {
                try
                {
                    // Save errors are toasted, and the popup stays open for correction.
                    saveCrossing();
                }
                catch (Exception c)
                {
                    Toasty.Error(Context, c.Message.ToString(), ToastLength.Short).Show();
                }

            };

            btnCancelCrossing.Click += (sender, e) =>
            {
                cancleCrossing();
            };

            builder.SetView(viewCrossing);
            dialog = builder.Create();
            dialog.SetCancelable(false);
            //Show dialog
            dialog.Show();

        }

        /// <summary>
        /// Toggles a digit button between the unselected colour #B7C8A2 and the selected colour
        /// #C30303. Any background colour other than #B7C8A2 is treated as selected and flips to
        /// unselected. The cast requires the button's background to be a plain colour drawable.
        /// </summary>
        public void selectionButtonClick(object sender, EventArgs e)
        {
            Button btnSender = (Button)sender;
            if (((ColorDrawable)btnSender.Background).Color == Color.ParseColor("#B7C8A2"))
            {
                btnSender.SetBackgroundColor(Color.ParseColor("#C30303"));
                btnSender.SetTextColor(Color.ParseColor("#FFFFFF"));
            }
            else
            {
                btnSender.SetBackgroundColor(Color.ParseColor("#B7C8A2"));
                btnSender.SetTextColor(Color.ParseColor("#000000"));
            }

            // Refreshes the andar and bahar strings and the preview after every toggle.
            calculateCrossing();
        }

        /// <summary>
        /// Reads selection back from the button colours, building the andar and bahar digit strings
        /// in button order 1 to 9, then 0. For example, selecting andar 0 and 3 gives 30.
        /// </summary>
        private void calculateCrossing()
        {
            string andar = string.Empty;
            if (((ColorDrawable)btnCrossingAndar1.Background).Color == Color.ParseColor("#C30303"))
            {
                andar = andar + btnCrossingAndar1.Text;
            }
            if (((ColorDrawable)btnCrossingAndar2.Background).Color == Color.ParseColor("#C30303"))
            {
                andar = andar + btnCrossingAndar2.Text;
            }
            if (((ColorDrawable)btnCrossingAndar3.Background).Color == Color.ParseColor("#C30303"))
            {
                andar = andar + btnCrossingAndar3.Text;
            }
            if (((ColorDrawable)btnCrossingAndar4.Background).Color == Color.ParseColor("#C30303"))
            {
                andar = andar + btnCrossingAndar4.Text;
            }
            if (((ColorDrawable)btnCrossingAndar5.Background).Color == Color.ParseColor("#C30303"))
            {
                andar = andar + btnCrossingAndar5.Text;
            }
            if (((ColorDrawable)btnCrossingAndar6.Background).Color == Color.ParseColor("#C30303"))
            {
                andar = andar + btnCrossingAndar6.Text;
            }
            if (((ColorDrawable)btnCrossingAndar7.Background).Color == Color.ParseColor("#C30303"))
            {
                andar = andar + btnCrossingAndar7.Text;
            }
            if (((ColorDrawable)btnCrossingAndar8.Background).Color == Color.ParseColor("#C30303"))
            {
                andar = andar + btnCrossingAndar8.Text;
            }
            if (((ColorDrawable)btnCrossingAndar9.Background).Color == Color.ParseColor("#C30303"))
            {
                andar = andar + btnCrossingAndar9.Text;
            }
            if (((ColorDrawable)btnCrossingAndar0.Background).Color == Color.ParseColor("#C30303"))
            {
                andar = andar + btnCrossingAndar0.Text;
            }


            string bahar = string.Empty;
            if (((ColorDrawable)btnCrossingBahar1.Background).Color == Color.ParseColor("#C30303"))
            {
                bahar = bahar + btnCrossingBahar1.Text;
            }
            if (((ColorDrawable)btnCrossingBahar2.Background).Color == Color.ParseColor("#C30303"))
            {
                bahar = bahar + btnCrossingBahar2.Text;
            }
            if (((ColorDrawable)btnCrossingBahar3.Background).Color == Color.ParseColor("#C30303"))
            {
                bahar = bahar + btnCrossingBahar3.Text;
            }
            if (((ColorDrawable)btnCrossingBahar4.Background).Color == Color.ParseColor("#C30303"))
            {
                bahar = bahar + btnCrossingBahar4.Text;
            }
            if (((ColorDrawable)btnCrossingBahar5.Background).Color == Color.ParseColor("#C30303"))
            {
                bahar = bahar + btnCrossingBahar5.Text;
            }
            if (((ColorDrawable)btnCrossingBahar6.Background).Color == Color.ParseColor("#C30303"))
            {
                bahar = bahar + btnCrossingBahar6.Text;
            }
            if (((ColorDrawable)btnCrossingBahar7.Background).Color == Color.ParseColor("#C30303"))
            {
                bahar = bahar + btnCrossingBahar7.Text;
            }
            if (((ColorDrawable)btnCrossingBahar8.Background).Color == Color.ParseColor("#C30303"))
            {
                bahar = bahar + btnCrossingBahar8.Text;
            }
            if (((ColorDrawable)btnCrossingBahar9.Background).Color == Color.ParseColor("#C30303"))
            {
                bahar = bahar + btnCrossingBahar9.Text;
            }
            if (((ColorDrawable)btnCrossingBahar0.Background).Color == Color.ParseColor("#C30303"))
            {
                bahar = bahar + btnCrossingBahar0.Text;
            }

            // saveCrossing reads these two views, so they always reflect the current selection
            // after any toggle, keystroke or checkbox change.
            txtViewAndar.Text = andar;
            txtViewBahar.Text = bahar;
            // The preview shows 0 until both sides have at least one digit and the amount field is
            // non-empty.
            if (string.IsNullOrEmpty(andar) || string.IsNullOrEmpty(bahar) || string.IsNullOrEmpty(txtAmountCrossing.Text))
            {
                txtViewCalculatedAmount.Text = "Total: 0";
            }
            else
            {
                int total = 0;
                // Without jodi cut the total is amount × andar count × bahar count: andar 12 and
                // bahar 23 at 10 give 4 pairs, or 40.
                if (!chkIsJodiCut.Checked)
                {
                    foreach (char andarValue in andar)
                    {
                        foreach (char baharValue in bahar)
                        {
                            total = total + Convert.ToInt32(txtAmountCrossing.Text);
                        }
                    }
                }
                else
                {
                    // With jodi cut, same-digit pairs are skipped: the same example drops 22 and
                    // gives 30.
                    foreach (char andarValue in andar)
                    {
                        foreach (char baharValue in bahar)
                        {
                            if (andarValue != baharValue)
                                total = total + Convert.ToInt32(txtAmountCrossing.Text);
                        }
                    }
                }
                txtViewCalculatedAmount.Text = "Total: " + total.ToString();
            }
        }

        private void cancleCrossing()
        {
            dialog.Hide();
        }
        //Crossing PopUp end


        //From number to number start
        private void showfromToNumberPopUp()
        {
            // Builds the from-to popup. saveFromTo finds the three fields again through
            // viewFromToNumberFregment.
            AlertDialog.Builder builder = new AlertDialog.Builder(Context);
            viewFromToNumberFregment = base.LayoutInflater.Inflate(Resource.Layout.fromToNumberFregment, null);
            EditText txtFromNumber = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtFromNumber);
            EditText txtToNumber = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtToNumber);
            EditText txtAmount = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtAmount);


            //buttom events
            Button btnSubmitfromTo = viewFromToNumberFregment.FindViewById<Button>(Resource.Id.btnSubmitfromTo);

            Button btnCancelfromTo = viewFromToNumberFregment.FindViewById<Button>(Resource.Id.btnCancelfromTo);
            txtFromNumber.RequestFocus();
            btnSubmitfromTo.Click += (sender, e) =>
            {
                try
                {
                    // Errors thrown in saveFromTo, such as non-numeric input failing
                    // Convert.ToInt32, are caught and toasted.
                    saveFromTo();
                }
                catch (Exception c)
                {
                    Toasty.Error(Context, c.Message.ToString(), ToastLength.Short).Show();
                }

            };

            btnCancelfromTo.Click += (sender, e) =>
            {
                cancleFromTo();
            };

            builder.SetView(viewFromToNumberFregment);
            dialog = builder.Create();
            dialog.SetCancelable(false);
            //Show dialog
            dialog.Show();

        }
        private void cancleFromTo()
        {
            dialog.Hide();
        }

        /// <summary>
        /// Validates the range, checks credit when credit is limited, then adds the amount to every
        /// jodi from the first number to the last, both included. The ordering check runs before
        /// the length checks, so both numbers are parsed as int before their lengths are tested.
        /// </summary>
        private void saveFromTo()
        {
            EditText txtFromNumber = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtFromNumber);
            EditText txtToNumber = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtToNumber);
            EditText txtAmount = viewFromToNumberFregment.FindViewById<EditText>(Resource.Id.txtAmount);
            if(string.IsNullOrEmpty(txtFromNumber.Text))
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
            if (string.IsNullOrEmpty(txtAmount.Text))
            {
                Toasty.Error(Context, "Enter Amount.", ToastLength.Short).Show();
                txtAmount.RequestFocus();
                return;
            }
            // From greater than To is refused: 12 to 5 fails, while 5 to 12 passes.
            if(Convert.ToInt32(txtFromNumber.Text) > Convert.ToInt32(txtToNumber.Text))
            {
                Toasty.Error(Context, "From Number should be less then To Number.", ToastLength.Short).Show();
                txtFromNumber.RequestFocus();
                return;
            }
            // Only one- or two-character numbers pass, so 100 is rejected.
            if(txtFromNumber.Text.Length > 2)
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

            byte fromNumber = Convert.ToByte(txtFromNumber.Text);
            byte toNumber = Convert.ToByte(txtToNumber.Text);

            #region Comparing Credit Points
            if(!IsCreditUnlimited)
            {
                // Both branches add the same amount, so the projected spend is count × amount: 10
                // to 19 at 5 gives 10 × 5 = 50.
                int totalEntryOfCurrentSixSize = 0;
                for (int i = fromNumber; i <= toNumber; i++)
                {
                    if (i.ToString().Length == 1)
                    {
                        totalEntryOfCurrentSixSize = totalEntryOfCurrentSixSize + Convert.ToInt32(txtAmount.Text);
                    }
                    else
                    {
                        totalEntryOfCurrentSixSize = totalEntryOfCurrentSixSize + Convert.ToInt32(txtAmount.Text);
                    }
                }

                //entry of total amount of 6 deight also should be checked.
                if (totalEntryOfCurrentSixSize + Convert.ToInt32(textTotalAmount.Text) > BalanceCreditPoints)
                {
                    // Refuses when the new spend plus the current sheet total exceeds
                    // BalanceCreditPoints. With a balance of 100 and a sheet total of 60, the 50
                    // above is refused because 110 > 100.
                    Toasty.Error(Context, "You have " + textBalanceCreditPoints.Text + " Credit point left.Entering: " + totalEntryOfCurrentSixSize.ToString(), ToastLength.Short).Show();
                    return;
                }
            }
            #endregion end

            // Single digits are padded to two characters, so 5 becomes 05, as in the keyboard
            // range path.
            for (int i= fromNumber; i<=toNumber; i++)
            {
                if(i.ToString().Length == 1)
                {
                    onAddCrossingAndJodi("0" + i.ToString(), txtAmount.Text);
                }
                else
                {
                    onAddCrossingAndJodi(i.ToString(), txtAmount.Text);
                }
            }
            
            //REcalculate to and add to row
            calculateTotal();
            // The popup is hidden only after a successful add; any validation failure leaves it
            // open.
            dialog.Hide();
        }


        /// <summary>
        /// Recomputes the total from column 1 of every row rather than adjusting it step by step,
        /// so merges and removals need no separate bookkeeping. The loop's local variable shadows
        /// the field, which is why the field is reached through this.
        /// </summary>
        private void calculateTotal()
        {
            int total = 0;
            for (int r = 0; r < tblBetDetails.ChildCount; r++)
            {
                TableRow tblBetDetails = (TableRow)this.tblBetDetails.GetChildAt(r);
                TextView t = (TextView)tblBetDetails.GetChildAt(1);
                total = total + Convert.ToInt32(t.Text);
            }

            textTotalAmount.Text = total.ToString();
        }

        /// <summary>
        /// Uses the digit strings calculateCrossing left in txtViewAndar and txtViewBahar. Each
        /// pair has the andar digit first, so andar 12 and bahar 3 add 13 and 23.
        /// </summary>
        private void saveCrossing()
        {
            string andar = txtViewAndar.Text;
            string bahar = txtViewBahar.Text;
            if (string.IsNullOrEmpty(andar))
            {
                Toasty.Error(Context, "Please select andar value.", ToastLength.Short).Show();
                return;
            }

            if (string.IsNullOrEmpty(bahar))
            {
                Toasty.Error(Context, "Please select bahar value.", ToastLength.Short).Show();
                return;
            }

            // An empty or zero amount is refused. The || short-circuits, so Convert.ToInt32 runs
            // only on non-empty text.
            if (string.IsNullOrEmpty(txtAmountCrossing.Text) || Convert.ToInt32(txtAmountCrossing.Text) == 0)
            {
                Toasty.Error(Context, "Please entre amount.", ToastLength.Short).Show();
                txtAmountCrossing.RequestFocus();

                return;
            }


            if(!chkIsJodiCut.Checked)
            {
                for (int i = 0; i < andar.Length; i++)
                {
                    for (int j = 0; j < bahar.Length; j++)
                    {
                        onAddCrossingAndJodi(andar[i].ToString() + bahar[j].ToString(), txtAmountCrossing.Text);
                    }
                }
            }
            else
            {
                for (int i = 0; i < andar.Length; i++)
                {
                    for (int j = 0; j < bahar.Length; j++)
                    {
                        // Jodi cut skips same-digit pairs such as 11, matching the preview count
                        // in calculateCrossing.
                        if(andar[i].ToString() != bahar[j].ToString())
                        {
                            onAddCrossingAndJodi(andar[i].ToString() + bahar[j].ToString(), txtAmountCrossing.Text);
                        }
                    }
                }
            }
            // The total is recomputed before the popup hides, so the sheet shows the new sum at
            // once.
            calculateTotal();
            dialog.Hide();
        }

        /// <summary>
        /// Splits an even-length digit string into two-character jodis and adds the same amount to
        /// each.
        /// </summary>
        private void saveOpenGame()
        {
            EditText txtNumberOpenGame = viewOpenGame.FindViewById<EditText>(Resource.Id.txtNumberOpenGame);
            EditText txtAmountOpenGame = viewOpenGame.FindViewById<EditText>(Resource.Id.txtAmountOpenGame);

            if (string.IsNullOrEmpty(txtNumberOpenGame.Text))
            {
                Toasty.Error(Context, "Enter Number.", ToastLength.Short).Show();
                txtNumberOpenGame.RequestFocus();
                return;
            }

            if (string.IsNullOrEmpty(txtAmountOpenGame.Text))
            {
                Toasty.Error(Context, "Enter Amount.", ToastLength.Short).Show();
                txtAmountOpenGame.RequestFocus();
                return;
            }

            // An odd length would leave a one-character chunk, so it is refused: 12345 fails.
            if (txtNumberOpenGame.Text.Length % 2 != 0)
            {
                Toasty.Error(Context, "Number must be in Jodi.", ToastLength.Short).Show();
                txtNumberOpenGame.RequestFocus();
                return;
            }

            #region Comparing Credit Points
            if (!IsCreditUnlimited)
            {
                // Projected spend is pairs × amount: 123456 at 10 gives 3 × 10 = 30, and that is
                // checked against the balance together with the current sheet total.
                int totalEntryOfCurrentSixSize = txtNumberOpenGame.Text.Length / 2 * Convert.ToInt32(txtAmountOpenGame.Text);

                if (totalEntryOfCurrentSixSize + Convert.ToInt32(textTotalAmount.Text) > BalanceCreditPoints)
                {
                    Toasty.Error(Context, "You have " + textBalanceCreditPoints.Text + " Credit point left.Entering: " + totalEntryOfCurrentSixSize.ToString(), ToastLength.Short).Show();
                    return;
                }
            }
            #endregion

            //Dividing the entry into jodi pairs.
            var numberOpenGame = txtNumberOpenGame.Text;
            // Same index/2 grouping as the keyboard path: 1234 gives 12 and 34.
            var chunks = numberOpenGame.Select((x, i) => new { Index = i, Value = x })
               .GroupBy(x => x.Index / 2)
               .Select(g => string.Join("", g.Select(x => x.Value.ToString())))
               .ToArray();

            for (int i = 0; i < chunks.Length; i++)
            {
                onAddCrossingAndJodi(chunks[i], txtAmountOpenGame.Text);
            }
            calculateTotal();
            dialog.Hide();
        }

        /// <summary>
        /// Adds every ordered pair of the typed digits, including a digit paired with itself unless
        /// jodi cut is checked. For 123 at 10 that is 9 pairs, or 90, and with jodi cut 6 pairs, or
        /// 60. Repeated digits give repeated pairs: 112 yields 11 four times, which
        /// onAddCrossingAndJodi merges into one row of 40.
        /// </summary>
        private void saveJodi()
        {
            EditText txtNumberJodi = viewJodi.FindViewById<EditText>(Resource.Id.txtNumberJodi);
            EditText txtAmountJodi = viewJodi.FindViewById<EditText>(Resource.Id.txtAmountJodi);
            CheckBox chkJodiCut = viewJodi.FindViewById<CheckBox>(Resource.Id.chkJodiCut);

            if (string.IsNullOrEmpty(txtNumberJodi.Text))
            {
                Toasty.Error(Context, "Enter Number.", ToastLength.Short).Show();
                txtNumberJodi.RequestFocus();
                return;
            }

            if (string.IsNullOrEmpty(txtAmountJodi.Text))
            {
                Toasty.Error(Context, "Enter Amount.", ToastLength.Short).Show();
                txtAmountJodi.RequestFocus();
                return;
            }

            #region Comparing Credit Points

            var numberJodi = txtNumberJodi.Text;
            if (!IsCreditUnlimited)
            {
                int totalEntryOfCurrentSixSize = 0;
                // The credit count mirrors the add loops below pair for pair, so the projected
                // spend equals what is actually added.
                if (!chkJodiCut.Checked)
                {
                    for (int i = 0; i < numberJodi.Length; i++)
                    {
                        for (int j = 0; j < numberJodi.Length; j++)
                        {
                            totalEntryOfCurrentSixSize = totalEntryOfCurrentSixSize + Convert.ToInt32(txtAmountJodi.Text);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < numberJodi.Length; i++)
                    {
                        for (int j = 0; j < numberJodi.Length; j++)
                        {
                            if(numberJodi[i].ToString()!= numberJodi[j].ToString())
                                totalEntryOfCurrentSixSize = totalEntryOfCurrentSixSize + Convert.ToInt32(txtAmountJodi.Text);
                        }
                    }
                }

                // Same rule as the other popups: the new spend plus the sheet total must not
                // exceed BalanceCreditPoints.
                if (totalEntryOfCurrentSixSize + Convert.ToInt32(textTotalAmount.Text) > BalanceCreditPoints)
                {
                    Toasty.Error(Context, "You have " + textBalanceCreditPoints.Text + " Credit point left.Entering: " + totalEntryOfCurrentSixSize.ToString(), ToastLength.Short).Show();
                    return;
                }
            }
            #endregion end

            
            if(!chkJodiCut.Checked)
            {
                for (int i = 0; i < numberJodi.Length; i++)
                {
                    for (int j = 0; j < numberJodi.Length; j++)
                    {
                        // Pair text is the i-th digit followed by the j-th, so 12 and 21 are
                        // separate jodis.
                        onAddCrossingAndJodi(numberJodi[i].ToString() + numberJodi[j].ToString(), txtAmountJodi.Text);
                    }
                }
            }
            else
            {
                for (int i = 0; i < numberJodi.Length; i++)
                {
                    for (int j = 0; j < numberJodi.Length; j++)
                    {
                        if(numberJodi[i].ToString() != numberJodi[j].ToString())
                        {
                            onAddCrossingAndJodi(numberJodi[i].ToString() + numberJodi[j].ToString(), txtAmountJodi.Text);
                        }
                    }
                }
            }
            calculateTotal();
            dialog.Hide();
        }

        
        //from to number end
       
        //popup end Crossing and others


        //Spinner selection option pop up
        private void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Dispatches on the selected item's text. Setting the selection back to index 0 first
            // lets the same option be chosen again, and text matching no case does nothing.
            Spinner spinner = (Spinner)sender;
            switch (spinner.SelectedItem.ToString())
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
        //END Spinner selection option pop up

        //Adding open game every single six digit entry 
        //Also used for from to number entry
        public void onAddCrossingAndJodi(string txtNumberMain, string txtAmountMain)
        {
            // Merges one number and amount into the table. A row with the same number text is
            // removed, and its amount is added to the new one: 12 at 50 followed by 12 at 20 gives
            // a single row 12/70. Matching is on exact text, so 5 and 05 stay separate rows. The
            // caller must recompute the total.
            int previousData = 0;
            //loop over child of tablelayout if matching data then remove and store previous value in "previousData" variable
            //method-1
            for (int i = 0; i < tblBetDetails.ChildCount; i++)
            {
                TableRow row = (TableRow)tblBetDetails.GetChildAt(i);
                TextView txtViewNumber = (TextView)row.GetChildAt(0);
                TextView txtViewTxtAmount = (TextView)row.GetChildAt(1);
                TextView txtViewDelete = (TextView)row.GetChildAt(2);
                if (txtViewNumber.Text == txtNumberMain)
                {
                    // previousData keeps the amount of the last matching row and stays 0 when none
                    // match.
                    previousData = Convert.ToInt32(txtViewTxtAmount.Text);
                    tblBetDetails.RemoveView(row);
                }
            }
            //end removing data and stroing previous data


            //Adding child into tablelayout child-. adding previous and current entry
            tblBetDetailsRow = new TableRow(Context);
            tblBetDetailsRow.WeightSum = 3;
            TableRow.LayoutParams tbllwp1 = new TableRow.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            tbllwp1.Weight = 1;
            tbllwp1.LeftMargin = 3;
            tbllwp1.TopMargin = 3;

            TextView tvBetDetailsRow1 = new TextView(Context);
            tvBetDetailsRow1.Text = txtNumberMain;
            tvBetDetailsRow1.TextSize = 25;
            tvBetDetailsRow1.SetWidth(300);
            tvBetDetailsRow1.LayoutParameters = tbllwp1;
            tvBetDetailsRow1.SetBackgroundResource(Resource.Drawable.border);
            tvBetDetailsRow1.SetTypeface(null, TypefaceStyle.Bold);

            tvBetDetailsRow1.SetTextColor(Color.Rgb(0, 0, 0));
            tvBetDetailsRow1.Gravity = GravityFlags.CenterHorizontal;

            TextView tvBetDetailsRow2 = new TextView(Context);
            // The new amount is the old row's amount plus this entry, so adding 20 to a row of 50
            // shows 70.
            tvBetDetailsRow2.Text = (previousData + Convert.ToInt32(txtAmountMain)).ToString();
            tvBetDetailsRow2.TextSize = 25;
            tvBetDetailsRow2.SetWidth(300);
            tvBetDetailsRow2.LayoutParameters = tbllwp1;
            tvBetDetailsRow2.Gravity = GravityFlags.CenterHorizontal;
            tvBetDetailsRow2.SetTextColor(Color.Rgb(0, 0, 0));
            tvBetDetailsRow2.SetTypeface(null, TypefaceStyle.Bold);
            tvBetDetailsRow2.SetBackgroundResource(Resource.Drawable.border);

            TextView tvBetDetailsRow3 = new TextView(Context);
            tvBetDetailsRow3.Text = "X";
            tvBetDetailsRow3.TextSize = 25;
            tvBetDetailsRow3.SetWidth(100);
            tvBetDetailsRow3.LayoutParameters = tbllwp1;
            tvBetDetailsRow3.SetTextColor(Color.White);
            tvBetDetailsRow3.SetTypeface(null, TypefaceStyle.Bold);
            tvBetDetailsRow3.Gravity = GravityFlags.CenterHorizontal;
            tvBetDetailsRow3.SetBackgroundResource(Resource.Drawable.borderbluewithfill);
            // The X view removes its own row through onRemoveClick, which also recomputes the
            // total.
            tvBetDetailsRow3.Click += (sender, e) =>
            {
                onRemoveClick(sender, e);
            };

            //adding child to table layout
            tblBetDetailsRow.AddView(tvBetDetailsRow1);
            tblBetDetailsRow.AddView(tvBetDetailsRow2);
            tblBetDetailsRow.AddView(tvBetDetailsRow3);

            // Index 0 puts the merged or new row at the top, so the latest entry shows first.
            tblBetDetails.AddView(tblBetDetailsRow, 0);
        }






        //Adding Submit click Events
        public void onSubmitClick()
        {
            // Keyboard single-entry version of onAddCrossingAndJodi. It merges txtAmountM into the
            // row for txtNumberM, puts that row on top, recomputes the total inline and clears
            // both fields for the next entry.
            int total = 0;
            int previousData = 0;
            //loop over child of tablelayout if matching data then remove and store previous value in "previousData" variable
            //method-1
            for (int i = 0; i < tblBetDetails.ChildCount; i++)
            {
                TableRow row = (TableRow)tblBetDetails.GetChildAt(i);
                TextView txtViewNumber = (TextView)row.GetChildAt(0);
                TextView txtViewTxtAmount = (TextView)row.GetChildAt(1);
                TextView txtViewDelete = (TextView)row.GetChildAt(2);
                // Exact text match, so a three-character entry like 555 merges only with an
                // earlier 555.
                if (txtViewNumber.Text == txtNumberM.Text)
                {
                    previousData = Convert.ToInt32(txtViewTxtAmount.Text);
                    tblBetDetails.RemoveView(row);
                }
            }
            //end removing data and stroing previous data


            //Adding child into tablelayout child-. adding previous and current entry
            tblBetDetailsRow = new TableRow(Context);
            tblBetDetailsRow.WeightSum = 3;
            TableRow.LayoutParams tbllwp1 = new TableRow.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            tbllwp1.Weight = 1;
            tbllwp1.LeftMargin = 3;
            tbllwp1.TopMargin = 3;

            TextView tvBetDetailsRow1 = new TextView(Context);
            tvBetDetailsRow1.Text = txtNumberM.Text;
            tvBetDetailsRow1.TextSize = 25;
            tvBetDetailsRow1.SetWidth(300);
            tvBetDetailsRow1.LayoutParameters = tbllwp1;
            tvBetDetailsRow1.SetBackgroundResource(Resource.Drawable.border);
            tvBetDetailsRow1.SetTypeface(null, TypefaceStyle.Bold);

            tvBetDetailsRow1.SetTextColor(Color.Rgb(0,0,0));
            tvBetDetailsRow1.Gravity = GravityFlags.CenterHorizontal;

            TextView tvBetDetailsRow2 = new TextView(Context);
            // The amount comes straight from the field, which HandleEditorAction has already
            // checked is non-empty.
            tvBetDetailsRow2.Text = (previousData + Convert.ToInt32(txtAmountM.Text)).ToString();
            tvBetDetailsRow2.TextSize = 25;
            tvBetDetailsRow2.SetWidth(300);
            tvBetDetailsRow2.LayoutParameters = tbllwp1;
            tvBetDetailsRow2.Gravity = GravityFlags.CenterHorizontal;
            tvBetDetailsRow2.SetTextColor(Color.Rgb(0, 0, 0));
            tvBetDetailsRow2.SetTypeface(null, TypefaceStyle.Bold);
            tvBetDetailsRow2.SetBackgroundResource(Resource.Drawable.border);

            TextView tvBetDetailsRow3 = new TextView(Context);
            tvBetDetailsRow3.Text = "X";
            tvBetDetailsRow3.TextSize = 25;
            tvBetDetailsRow3.SetWidth(100);
            tvBetDetailsRow3.LayoutParameters = tbllwp1;
            tvBetDetailsRow3.SetTextColor(Color.White);
            tvBetDetailsRow3.SetTypeface(null, TypefaceStyle.Bold);
            tvBetDetailsRow3.Gravity = GravityFlags.CenterHorizontal;
            tvBetDetailsRow3.SetBackgroundResource(Resource.Drawable.borderbluewithfill);
            tvBetDetailsRow3.Click += (sender, e) =>
            {
                onRemoveClick(sender, e);
            };

            //adding child to table layout
            tblBetDetailsRow.AddView(tvBetDetailsRow1);
            tblBetDetailsRow.AddView(tvBetDetailsRow2);
            tblBetDetailsRow.AddView(tvBetDetailsRow3);

            tblBetDetails.AddView(tblBetDetailsRow, 0);


            //calculate amount form child of tablelayot ;method-2
            for (int r = 0; r < tblBetDetails.ChildCount; r++)
            {
                TableRow tblBetDetails = (TableRow)this.tblBetDetails.GetChildAt(r);
                TextView t = (TextView)tblBetDetails.GetChildAt(1);
                total = total + Convert.ToInt32(t.Text);
            }

            textTotalAmount.Text = total.ToString();


            // Clears the inputs and returns focus to the number field so the next entry can be
            // typed at once.
            txtAmountM.Text = string.Empty;
            txtNumberM.Text = string.Empty;
            txtNumberM.RequestFocus();
        }
        //End Submit Click

        //Remove entry from queue
        private void onRemoveClick(object sender, EventArgs e)
        {
            // The clicked X view's parent is its row. The row is removed, then the total is
            // recomputed from the remaining rows, so removing the last row gives 0.
            TextView tvBtn = (TextView)sender;
            TableRow tblRow = (TableRow)tvBtn.Parent;
            tblBetDetails.RemoveView(tblRow);
            int total = 0;
            for (int r = 0; r < tblBetDetails.ChildCount; r++)
            {
                TableRow tblBetDetails = (TableRow)this.tblBetDetails.GetChildAt(r);
                TextView t = (TextView)tblBetDetails.GetChildAt(1);
                total = total + Convert.ToInt32(t.Text);
            }

            textTotalAmount.Text = total.ToString();
        }
        //End remove entry from queue
    }
}
