/*
 * Shows a 100-cell cutting-points grid for a contest picked from a spinner, optionally narrowed to
 * one cut dealer, keeps a running total, and exports the grid as a PDF shared through an Android
 * send chooser. OnCreateView binds the hundred number fields and wires every listener. OnResume,
 * or a date picked through OnDateSet, loads the contest list into the contest spinner via
 * fillContestSpinner. Choosing a contest queries its points and dealers, and choosing a dealer
 * queries again for that dealer; both write the grid through GetCutPointDetailsAndSetToTextFields.
 * All of these share the IsDataLoad flag, which silences the per-field TextChanged handlers during
 * bulk writes, and both spinners map position p to list element p - 1 because position 0 holds a
 * placeholder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.Util;
using Android.Widget;
using AccountingContestManagementSystem.DataBaseLayer;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;
using ES.DMoral.ToastyLib;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;
using static Android.App.DatePickerDialog;
using AAV = Android.Views;
using Font = iTextSharp.text.Font;

namespace AccountingContestManagementSystem
{
    /// <summary>
    /// Fragment that also receives date picker results through IOnDateSetListener; it passes itself
    /// as this to DatePickerDialogFragment when the date label is tapped, so the picked date
    /// arrives in OnDateSet.
    /// </summary>
    internal class CuttingReport : Android.Support.V4.App.Fragment, IOnDateSetListener
    {

        /// <summary>
        /// Root view inflated in OnCreateView. Every later FindViewById in this class goes through
        /// it, so none of the other methods may run before OnCreateView has assigned it.
        /// </summary>
        Android.Views.View v;

        /// <summary>
        /// One field per grid number 00 to 99, bound in OnCreateView. Methods build arrays from
        /// them in two orders. GetCutPointDetailsAndSetToTextFields, calculateAmount and
        /// EmptyAllTextBoxes put txtNumber00 first, so the array index equals the number.
        /// PreparePointsDetails puts txtNumber00 last to match the PDF's 01-to-100 layout.
        /// </summary>
        TextView txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06
            , txtNumber07, txtNumber08, txtNumber09, txtNumber10, txtNumber11, txtNumber12, txtNumber13
            , txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20
            , txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27
            , txtNumber28, txtNumber29, txtNumber30, txtNumber31, txtNumber32, txtNumber33, txtNumber34
            , txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40, txtNumber41
            , txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48
            , txtNumber49, txtNumber50, txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55
            , txtNumber56, txtNumber57, txtNumber58, txtNumber59, txtNumber60, txtNumber61, txtNumber62
            , txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69
            , txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76
            , txtNumber77, txtNumber78, txtNumber79, txtNumber80, txtNumber81, txtNumber82, txtNumber83
            , txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90
            , txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97
            , txtNumber98, txtNumber99, txtNumber00;

        /// <summary>
        /// Replaced by a new dialog at the start of each load; the load that created it hides it
        /// when the work returns.
        /// </summary>
        ProgressDialog progress;
        /// <summary>
        /// Becomes true once a non-empty contest list has been loaded, either in OnResume or in
        /// OnDateSet. OnResume skips its query while it is true, so returning to the fragment keeps
        /// the contests already shown.
        /// </summary>
        bool IsContestPopulated = false;
        /// <summary>
        /// Contests behind the contest spinner; spinner position k maps to element k - 1 because
        /// position 0 holds the placeholder text.
        /// </summary>
        List<sqlDatabaseClass.CurrentContest> currentContests;
        /// <summary>
        /// Dealers behind the cut dealer spinner, rebuilt from the second result table each time a
        /// contest is chosen; the same minus-one offset applies.
        /// </summary>
        List<CutDealerDetails> CutDealerDetailsList;
        /// <summary>
        /// While true, the hundred TextChanged handlers do nothing, so bulk clears and fills do not
        /// recalculate the total once per field. Callers raise it before such writes and lower it
        /// afterwards; the two spinner load handlers lower it in a finally block.
        /// </summary>
        bool IsDataLoad;
        TextView txtDate;
        Button btnShare;
        /// <summary>
        /// Most recent query result. Table 0 holds the points rows and, after a contest query,
        /// table 1 holds the dealer rows.
        /// </summary>
        DataSet dsCutting;
        private AlertDialog dialog;

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Shows a non-cancelable spinner dialog, loads the current contest list only while no
        /// non-empty list has been loaded yet, and fills the contest spinner from it.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();

            // Built and shown on every resume, so it also appears briefly when the contest list is
            // already populated and no query runs.
            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(Resource.Drawable.ic_authentication);
            progress.SetCancelable(false);
            progress.Show();

            if (!IsContestPopulated)
            {
                currentContests = new List<sqlDatabaseClass.CurrentContest>();
                currentContests = await sqlDatabaseClass.GetCurrentContestAsync();

                // Only a non-empty result marks the list as populated, so an empty answer leads to
                // another query on the next resume.
                if (currentContests.Count > 0)
                {
                    IsContestPopulated = true;
                }

                // With an empty list, fillContestSpinner still runs and shows only the
                // placeholder.
                fillContestSpinner(currentContests);
            }

            // Reached only after the awaited query and the spinner fill complete, so the dialog
            // covers the whole load.
            progress.Hide();
        }

        /// <summary>
        /// Builds the contest spinner items as a placeholder followed by each contest's DrawName,
        /// then resets the total and clears the grid under IsDataLoad. Worked example: two contests
        /// give a three-item array with the placeholder at 0 and the contests at 1 and 2, and
        /// selecting position 2 later reads currentContests[1].
        /// </summary>
        private void fillContestSpinner(List<sqlDatabaseClass.CurrentContest> currentContests)
        {
            Spinner spinnerContest = v.FindViewById<Spinner>(Resource.Id.spinner_cuttingreport_contest);

            // One extra slot for the placeholder; with an empty list the array has length 1 and
            // holds only the placeholder.
            string[] places = new string[currentContests.Count + 1];

            places[0] = "--CONTEST--";

            for (int i = 0; i < currentContests.Count; i++)
            {
                places[i + 1] = currentContests[i].DrawName;
            }

            var typeItems = new ArrayAdapter<string>(Context, Resource.Layout.support_simple_spinner_dropdown_item, places);

            spinnerContest.Adapter = typeItems;

            TextView txtTotal = v.FindViewById<TextView>(Resource.Id.txt_CuttingReport_total);

            txtTotal.Text = "0";

            // Raised around the clear so the field handlers skip recalculation; the total has
            // already been set to 0 directly.
            IsDataLoad = true;

            EmptyAllTextBoxes();

            IsDataLoad = false;

            // The action bar title and the date label take the first contest's DrawDate. When the
            // list is empty, both keep their previous values.
            if (currentContests.Count > 0)
            {
                ((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar.Title = "CUT RPT | " + currentContests[0].DrawDate;

                // Slashes become dashes so the label matches the dd-MM-yyyy pattern that the date
                // label's click handler parses with ParseExact.
                txtDate.Text = currentContests[0].DrawDate.Replace("/", "-");
            }
        }

        /// <summary>
        /// Wires the contest spinner. Position 0 clears the grid and total; any other position
        /// loads that contest's points and its dealer list.
        /// </summary>
        private void initializeItemchange()
        {
            Spinner sppinerContest = v.FindViewById<Spinner>(Resource.Id.spinner_cuttingreport_contest);

            Spinner sppinerCutDealer = v.FindViewById<Spinner>(Resource.Id.spinner_cuttingreport_cutdealer);

            sppinerContest.ItemSelected += async (sender, args) =>
            {
                TextView txtTotal = v.FindViewById<TextView>(Resource.Id.txt_CuttingReport_total);

                txtTotal.Text = "0";

                // Placeholder selected: clear the grid and return without querying.
                if (sppinerContest.SelectedItemPosition == 0)
                {
                    IsDataLoad = true;

                    EmptyAllTextBoxes();

                    IsDataLoad = false;

                    return;
                }

                // A fresh non-cancelable dialog is created per selection and stored in the shared
                // field, which the later Hide calls use.
                progress = new ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.SetMessage("Loading is Progress...");
                progress.SetCancelable(false);
                progress.Show();

                // Stays true through the clear and the fill below until the finally block, so
                // writes from the query result never trigger per-field recalculation; the fill
                // computes the total once itself.
                IsDataLoad = true;

                EmptyAllTextBoxes();

                try
                {

                    // The spinner position minus one selects the contest. The second argument is 0
                    // here, while the dealer handler passes the chosen dealer's PK_CutDealerId.
                    var result = await sqlDatabaseClass.GetCutPointsDeatilsDrawOrCutDealerWise(currentContests[sppinerContest.SelectedItemPosition - 1].PK_DrawId, 0);

                    dsCutting = result;
                    //Get the Cutting Points and display to txt Fields
                    GetCutPointDetailsAndSetToTextFields(dsCutting.Tables[0]);

                    //Prepare the Cut Dealer List
                    CutDealerDetailsList = new List<CutDealerDetails>();

                    // Each row of table 1 becomes a CutDealerDetails in row order, which is also
                    // the order the dealer spinner shows them in.
                    for (int i = 0; i < dsCutting.Tables[1].Rows.Count; i++)
                    {
                        CutDealerDetails cutDealer = new CutDealerDetails();

                        // Convert.ToInt32 throws on a DBNull or non-numeric id; the catch below
                        // reports any such failure as a toast.
                        cutDealer.PK_CutDealerId = Convert.ToInt32(dsCutting.Tables[1].Rows[i]["PK_CutDealerId"]);
                        cutDealer.CutDealerName = dsCutting.Tables[1].Rows[i]["CutDealerName"].ToString();

                        CutDealerDetailsList.Add(cutDealer);

                    }

                    // Placeholder at index 0 followed by the dealer names, so spinner position p
                    // maps to CutDealerDetailsList[p - 1].
                    string[] cutDealerNames = new string[CutDealerDetailsList.Count + 1];

                    cutDealerNames[0] = "--CUT DEALER--";

                    for (int i = 0; i < CutDealerDetailsList.Count; i++)
                    {
                        cutDealerNames[i + 1] = CutDealerDetailsList[i].CutDealerName;
                    }

                    //Fill Cut Dealer Spinner
                    var typeItems = new ArrayAdapter<string>(Context, Resource.Layout.support_simple_spinner_dropdown_item, cutDealerNames);

                    // From here on, the dealer spinner lists only the dealers returned for the
                    // chosen contest.
                    sppinerCutDealer.Adapter = typeItems;
                }
                catch (Exception ex)
                {
                    // Any failure in the query or in reading the tables ends up here. The grid
                    // keeps whatever was written before the failure.
                    Toasty.Error(Context, ex.Message.ToString(), 4).Show();
                    progress.Hide();
                }
                finally
                {
                    IsDataLoad = false;
                }

                progress.Hide();

            };
        }

        /// <summary>
        /// Wires the cut dealer spinner to reload the grid for the chosen contest and dealer pair.
        /// </summary>
        private void initializeCutDealerItemChange()
        {
            Spinner sppinerCutDealer = v.FindViewById<Spinner>(Resource.Id.spinner_cuttingreport_cutdealer);

            Spinner sppinerContest = v.FindViewById<Spinner>(Resource.Id.spinner_cuttingreport_contest);

            sppinerCutDealer.ItemSelected += async (s, a) =>
            {
                // Both spinners must be past their placeholders, because each position is used
                // minus one as a list index. Otherwise nothing is queried and the grid is left as
                // it is.
                if (sppinerCutDealer.SelectedItemPosition == 0 || sppinerContest.SelectedItemPosition == 0)
                {
                    return;
                }

                TextView txtTotal = v.FindViewById<TextView>(Resource.Id.txt_CuttingReport_total);

                txtTotal.Text = "0";

                // Same dialog setup as the contest handler; it replaces whatever dialog the shared
                // field held.
                progress = new ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.SetMessage("Loading is Progress...");
                progress.SetCancelable(false);
                progress.Show();

                IsDataLoad = true;

                EmptyAllTextBoxes();

                try
                {
                    // Positions from both spinners are turned into ids through currentContests and
                    // CutDealerDetailsList, which were loaded together with the adapters those
                    // spinners now show.
                    var result = await sqlDatabaseClass.GetCutPointsDeatilsDrawOrCutDealerWise(
                        currentContests[sppinerContest.SelectedItemPosition - 1].PK_DrawId,
                        CutDealerDetailsList[sppinerCutDealer.SelectedItemPosition - 1].PK_CutDealerId);

                    // Only table 0 is read here. The dealer list built by the contest handler is
                    // kept, so the dealer spinner does not change.
                    dsCutting = result;
                    //Get the Cutting Points and display to txt Fields
                    GetCutPointDetailsAndSetToTextFields(dsCutting.Tables[0]);
                }
                catch (Exception ex)
                {
                    // On failure the grid stays cleared and the total remains 0.
                    Toasty.Error(Context, ex.Message.ToString(), 4).Show();
                }
                finally
                {
                    // As in the contest handler, IsDataLoad is lowered even when the query fails.
                    IsDataLoad = false;
                }

                progress.Hide();

            };
        }

        /// <summary>
        /// Writes the report to filePath and then opens the share chooser. The layout is a title
        /// line with contest, date, dealer and the upper-cased MainActivity.userName, then a line
        /// with the current time and the on-screen total, then a separator, then the points grid
        /// from PreparePointsDetails.
        /// </summary>
        private void CreatePDFFile(string filePath)
        {
            // Any earlier report at the same path is deleted first, so each share writes a fresh
            // file.
            if (new Java.IO.File(filePath).Exists())
            {
                new Java.IO.File(filePath).Delete();
            }
            try
            {

                Document document = new Document();
                // The writer streams into a FileStream opened in Create mode; the document must be
                // opened before any content is added.
                PdfWriter.GetInstance(document, new FileStream(filePath, FileMode.Create));
                document.Open();
                document.SetPageSize(PageSize.A4);
                document.AddCreationDate();
                document.AddAuthor("Report Author");
                document.AddCreator("Report Creator");

                // Courier is monospaced, so the space padding from pointSpaceManage lines up
                // values of different lengths within the grid cells.
                var fontName = BaseFont.CreateFont(iTextSharp.text.pdf.BaseFont.COURIER, "UTF-8", BaseFont.EMBEDDED);

                Font titleFont = new Font(fontName, 20.0f, Font.BOLD, Color.BLACK);
                Spinner sppinerContest = v.FindViewById<Spinner>(Resource.Id.spinner_cuttingreport_contest);
                Spinner sppinerCutDealer = v.FindViewById<Spinner>(Resource.Id.spinner_cuttingreport_cutdealer);
                // SelectedItem can be null on a spinner with no items, hence the null-conditional.
                // With both spinners on their placeholders, the title carries the placeholder
                // texts.
                AddNewItem(document, sppinerContest.SelectedItem?.ToString() + " | " + txtDate.Text + "," + sppinerCutDealer.SelectedItem?.ToString() + " CUTTING - " + MainActivity.userName.ToUpper(), Element.ALIGN_LEFT, titleFont);

                Font totalFont = new Font(fontName, 20.0f, Font.BOLD, Color.BLACK);
                TextView txtTotal = v.FindViewById<TextView>(Resource.Id.txt_CuttingReport_total);
                // The total is copied from the on-screen total field rather than recalculated, so
                // it reflects the last calculateAmount run.
                AddNewItem(document, DateTime.Now.ToString("dd-MMM-yyyy hh:mm") + ", TOTAL - " + txtTotal.Text, Element.ALIGN_LEFT, totalFont);

                AddLineSeparator(document);

                PreparePointsDetails(document, fontName);

                // Closing flushes the document to the file; PrintPDF must come after this so the
                // shared file is complete.
                document.Close();

                PrintPDF();
            }
            catch (FileNotFoundException fileNotFoundException)
            {
                // Failures are only written to the debug log under the tag ReportLog. The chooser
                // is not shown in that case, because PrintPDF sits inside the try.
                Log.Debug("ReportLog", "", fileNotFoundException.Message);
            }
            catch (DocumentException documentException)
            {
                Log.Debug("ReportLog", "", documentException.Message);
            }
            catch (System.IO.IOException ioException)
            {
                Log.Debug("ReportLog", "", ioException.Message);
            }
        }

        /// <summary>
        /// Builds an 11-column table with ten rows: each row has ten cells for the numbers and a
        /// last cell with that row's sum. Each number cell stacks a red two-digit label and, two
        /// line breaks below, the black padded point value.
        /// </summary>
        private void PreparePointsDetails(Document document, BaseFont fontName)
        {

            // Ordered 01 to 99 and then 00, so index (i * 10) + j is the field for label (i * 10)
            // + j + 1, and index 99 is txtNumber00, printed as 00 in the last cell.
            TextView[] allTextViews = {txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06,
        txtNumber07, txtNumber08, txtNumber09, txtNumber10, txtNumber11, txtNumber12, txtNumber13,
        txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20,
        txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27,
        txtNumber28, txtNumber29, txtNumber30, txtNumber31, txtNumber32, txtNumber33, txtNumber34,
        txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40, txtNumber41,
        txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48,
        txtNumber49, txtNumber50, txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55,
        txtNumber56, txtNumber57, txtNumber58, txtNumber59, txtNumber60, txtNumber61, txtNumber62,
        txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69,
        txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76,
        txtNumber77, txtNumber78, txtNumber79, txtNumber80, txtNumber81, txtNumber82, txtNumber83,
        txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90,
        txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97,
        txtNumber98, txtNumber99, txtNumber00,};
            Font numberFont = new Font(fontName, 14.0f, Font.NORMAL, Color.BLACK);

            Font pointFont = new Font(fontName, 14.0f, Font.NORMAL, Color.RED);

            string numberText = string.Empty;
            string pointText = string.Empty;
            int columnTotal = 0;
            // Blue font used only for the row-sum cells.
            Font horizonalTotalFont = new Font(fontName, 13.0f, Font.NORMAL, Color.BLUE);
            Chunk newLineChunk = new Chunk(" ", pointFont);
            //Table
            PdfPTable table = new PdfPTable(11);
            // The table spans the full text width between the page margins.
            table.WidthPercentage = 100;

            //Rows
            for (int i = 0; i < 10; i++)
            {
                // Reset per row, so the sum covers the ten cells of one table row; for example,
                // numbers 11 to 20 when i is 1.
                columnTotal = 0;

                for (int j = 0; j < 10; j++)
                {
                    numberText = string.Empty;
                    pointText = string.Empty;

                    // The hundredth cell, with i = 9 and j = 9, is labelled 00 instead of 100.
                    if (((i * 10) + j + 1) == 100)
                    {
                        numberText = numberText + "   00 ";
                    }
                    else
                    {

                        // Single-digit numbers get a leading zero, and every label gets three
                        // leading spaces. For example, i = 0 and j = 4 give 5 and the label "
                        // 05", while i = 2 and j = 6 give "   27".
                        numberText = numberText + (((i * 10) + j + 1).ToString().Length == 1 ? "   0" + ((i * 10) + j + 1).ToString() : "   " + ((i * 10) + j + 1).ToString());

                    }

                    // Empty fields add nothing to the row sum. Any non-empty text goes through
                    // Convert.ToInt32, which throws FormatException on non-numeric text.
                    if (!string.IsNullOrEmpty(allTextViews[(i * 10) + j].Text))
                    {
                        columnTotal = columnTotal + Convert.ToInt32(allTextViews[(i * 10) + j].Text);
                    }

                    // Left-pads the value to five characters; an empty field becomes five spaces,
                    // so the cell still gets a second line of the same width.
                    pointText = pointText + pointSpaceManage(allTextViews[(i * 10) + j].Text) + allTextViews[(i * 10) + j].Text;

                    Chunk numberChunk = new Chunk(numberText, pointFont);
                    Chunk pointChunk = new Chunk(pointText, numberFont);

                    Phrase phraseVMerge = new Phrase(numberChunk);
                    // The two line breaks between label and value place them one above the other
                    // inside a single cell.
                    phraseVMerge.Add(Chunk.NEWLINE);  //******* here vertical merging the 2 phrases
                    phraseVMerge.Add(Chunk.NEWLINE);
                    phraseVMerge.Add(pointChunk);

                    PdfPCell newCell = new PdfPCell(phraseVMerge);
                    newCell.PaddingBottom = 5;
                    table.AddCell(newCell);
                }

                //Columnwise Total in sperate table cell
                Chunk totalChunk = new Chunk(pointSpaceManage(columnTotal.ToString()) + columnTotal.ToString(), horizonalTotalFont);

                // The leading space chunk and two line breaks put the sum level with the values in
                // the numbered cells beside it.
                Phrase newLineMerge = new Phrase(newLineChunk);  //******* here vertical merging the 2 phrases
                newLineMerge.Add(Chunk.NEWLINE);
                newLineMerge.Add(Chunk.NEWLINE);
                newLineMerge.Add(totalChunk);

                PdfPCell totalCell = new PdfPCell(newLineMerge);
                totalCell.PaddingBottom = 5;
                table.AddCell(totalCell);
            }

            // The table is added only after all 110 cells exist; 11 columns times 10 rows fills it
            // exactly, so no row is left incomplete.
            document.Add(table);
        }

        /// <summary>
        /// Returns the spaces that right-align a value in a five-character slot; the result length
        /// is 5 minus the value length. Example: "7" gets four spaces, "1250" one, and a value of
        /// five or more characters gets none and is printed unpadded. A null argument throws on
        /// Length.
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
                    return string.Empty;
            }
        }

        /// <summary>
        /// Shares the report file through a send intent wrapped in a chooser titled Jantri. The Uri
        /// is parsed from the same GetAppPath-plus-file-name string that the share click passes to
        /// CreatePDFFile, so the two must stay in step.
        /// </summary>
        private void PrintPDF()
        {
            Android.Net.Uri uri = Android.Net.Uri.Parse(PdfGeneratorClass.GetAppPath(Context) + "CuttingReport.pdf");

            Intent emailIntent = new Intent();

            emailIntent.SetFlags(ActivityFlags.ClearTop);
            emailIntent.SetFlags(ActivityFlags.NewTask);
            emailIntent.SetAction(Android.Content.Intent.ActionSend);

            // A wildcard MIME type lets any app that accepts a send with a stream appear in the
            // chooser.
            emailIntent.SetType("*/*");

            emailIntent.PutExtra(Android.Content.Intent.ExtraStream, uri);
            // Grants the receiving app read access to the Uri it gets through ExtraStream.
            emailIntent.AddFlags(ActivityFlags.GrantReadUriPermission);

            Intent emailMsg = Intent.CreateChooser(emailIntent, "Jantri");

            emailMsg.SetFlags(ActivityFlags.ClearTop);
            emailMsg.SetFlags(ActivityFlags.NewTask);

            // The chooser is started from the application context rather than an activity, which
            // Android allows only with the NewTask flag set just above.
            Android.App.Application.Context.StartActivity(emailMsg);

        }

        /// <summary>
        /// Places a horizontal rule between two empty paragraphs, spacing it away from the header
        /// lines and the grid.
        /// </summary>
        private void AddLineSeparator(Document document)
        {
            LineSeparator linesep = new LineSeparator();
            // The four-argument color is red, green, blue and alpha, so the rule is black at
            // partial opacity.
            linesep.LineColor = new Color(0, 0, 0, 68);
            AddLineSpace(document);
            document.Add(new Chunk(linesep));
            AddLineSpace(document);
        }

        /// <summary>
        /// Adds an empty paragraph used as vertical spacing.
        /// </summary>
        private void AddLineSpace(Document document)
        {
            document.Add(new Paragraph(""));
        }

        /// <summary>
        /// Wraps text in a chunk and a paragraph so it can take the given alignment and font; used
        /// for both header lines.
        /// </summary>
        private void AddNewItem(Document document, String text, int align, Font font)
        {
            Chunk chunk = new Chunk(text, font);
            Paragraph p1 = new Paragraph(chunk);
            p1.Alignment = align;
            document.Add(p1);
        }

        /// <summary>
        /// Writes each points row into the field whose index equals the row's number column, then
        /// computes the total once. Callers clear the grid and hold IsDataLoad true beforehand, so
        /// numbers absent from the table stay empty and the per-field handlers stay silent.
        /// </summary>
        private void GetCutPointDetailsAndSetToTextFields(DataTable dtCuttingPoints)
        {
            // Ordered 00 to 99, so the array index equals the grid number.
            TextView[] allTextViews = {txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06,
        txtNumber07, txtNumber08, txtNumber09, txtNumber10, txtNumber11, txtNumber12, txtNumber13,
        txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20,
        txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27,
        txtNumber28, txtNumber29, txtNumber30, txtNumber31, txtNumber32, txtNumber33, txtNumber34,
        txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40, txtNumber41,
        txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48,
        txtNumber49, txtNumber50, txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55,
        txtNumber56, txtNumber57, txtNumber58, txtNumber59, txtNumber60, txtNumber61, txtNumber62,
        txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69,
        txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76,
        txtNumber77, txtNumber78, txtNumber79, txtNumber80, txtNumber81, txtNumber82, txtNumber83,
        txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90,
        txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97,
        txtNumber98, txtNumber99};

            if (dtCuttingPoints.Rows.Count > 0)
            {
                for (int i = 0; i < dtCuttingPoints.Rows.Count; i++)
                {
                    // Example: a row with number 7 and PointValue 150 sets txtNumber07 to "150",
                    // while a PointValue of "0" shows as an empty field. A number outside 0 to 99
                    // throws IndexOutOfRangeException, which both load handlers catch and show as
                    // a toast.
                    allTextViews[Convert.ToInt32(dtCuttingPoints.Rows[i]["number"])].Text = dtCuttingPoints.Rows[i]["PointValue"].ToString() == "0" ? string.Empty : dtCuttingPoints.Rows[i]["PointValue"].ToString();
                }

                // Needed because the writes above ran while IsDataLoad was true and so did not
                // update the total; a null argument is accepted because the total is summed over
                // all fields.
                calculateAmount(null);
            }
            else
            {
                // An empty table leaves the already cleared grid and the total of 0 in place.
                Toasty.Error(Context, "No Record Found.", 4).Show();
            }

        }

        /// <summary>
        /// Inflates the layout, binds the date label, the share button and all hundred number
        /// fields, wires their listeners and both spinner handlers, and gives the dealer spinner
        /// its placeholder. Everything that later reads v or the txtNumber fields depends on this
        /// having run first.
        /// </summary>
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var args = Arguments;

            v = inflater.Inflate(Resource.Layout.layout_cutting_report, container, false);

            txtDate = v.FindViewById<TextView>(Resource.Id.txtCuttingReportdate);

            btnShare = v.FindViewById<Button>(Resource.Id.btn_CuttingReport_Share);
            // Requires the WriteExternalStorage permission to be granted already; this handler
            // only checks it and shows a toast when it is missing.
            btnShare.Click += (a, e) =>
            {

                if (Context.CheckSelfPermission(Manifest.Permission.WriteExternalStorage) != Permission.Granted)
                {
                    Toasty.Error(Context, "Permission not granted.", 4).Show();
                    return;
                }
                else
                {
                    CreatePDFFile(PdfGeneratorClass.GetAppPath(Context) + "CuttingReport.pdf");
                }
            };

            txtDate.Click += (a, e) =>
            {
                // txtDate.Text must be in dd-MM-yyyy form here, as written by fillContestSpinner
                // or OnDateSet; ParseExact throws on any other text. Passing this routes the
                // picked date to OnDateSet.
                DatePickerDialogFragment frag = new DatePickerDialogFragment(Activity, DateTime.ParseExact(txtDate.Text, "dd-MM-yyyy", CultureInfo.InvariantCulture), this);
                frag.Show(FragmentManager, "date");
            };


            // Each lookup must find its view in the inflated layout. FindViewById returns null for
            // a missing id, which would fail at the field's first use.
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
            // Raised while the handlers are attached and lowered again after the last one.
            IsDataLoad = true;

            // Every number field gets the same handler: outside bulk loads, any edit recomputes
            // the grand total over all hundred fields through calculateAmount.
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
            txtNumber00.TextChanged += (sender, args) =>
            {
                if (!IsDataLoad)
                {
                    calculateAmount((TextView)sender);
                }
            };
            // From here on, edits to the fields update the total until a load raises the flag
            // again.
            IsDataLoad = false;

            // Both spinner handlers are attached after the fields are bound, because they clear
            // and fill those fields.
            initializeItemchange();

            initializeCutDealerItemChange();

            // Until a contest is chosen, the dealer spinner holds only its placeholder, so its
            // handler returns early on position 0.
            Spinner sppinerCutDealer = v.FindViewById<Spinner>(Resource.Id.spinner_cuttingreport_cutdealer);
            string[] CutDealerDetails = new string[1];

            CutDealerDetails[0] = "--CUT DEALER--";

            var typeItems = new ArrayAdapter<string>(Context, Resource.Layout.support_simple_spinner_dropdown_item, CutDealerDetails);

            sppinerCutDealer.Adapter = typeItems;

            return v;
        }

        /// <summary>
        /// Sums all hundred number fields and writes the result to the total field. Example: fields
        /// holding "100", "" and "250", with the rest empty, give "350". Text that Convert.ToInt32
        /// cannot parse, or a single value beyond Int32 range, throws; the catch shows a toast and
        /// the total keeps its previous value.
        /// </summary>
        private void calculateAmount(TextView editText)
        {
            try
            {
                TextView txtTotal = v.FindViewById<TextView>(Resource.Id.txt_CuttingReport_total);

                TextView[] allTextViews = {txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06,
            txtNumber07, txtNumber08, txtNumber09, txtNumber10, txtNumber11, txtNumber12, txtNumber13,
            txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20,
            txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27,
            txtNumber28, txtNumber29, txtNumber30, txtNumber31, txtNumber32, txtNumber33, txtNumber34,
            txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40, txtNumber41,
            txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48,
            txtNumber49, txtNumber50, txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55,
            txtNumber56, txtNumber57, txtNumber58, txtNumber59, txtNumber60, txtNumber61, txtNumber62,
            txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69,
            txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76,
            txtNumber77, txtNumber78, txtNumber79, txtNumber80, txtNumber81, txtNumber82, txtNumber83,
            txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90,
            txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97,
            txtNumber98, txtNumber99};

                int subTotal = 0;

                // Walks the array ordered 00 to 99, so all hundred fields are included,
                // txtNumber00 among them.
                for (int i = 0; i < allTextViews.Length; i++)
                {
                    if (!string.IsNullOrEmpty(allTextViews[i].Text))
                    {
                        subTotal = subTotal + Convert.ToInt32(allTextViews[i].Text);
                    }
                }

                txtTotal.Text = subTotal.ToString();
            }
            catch (Exception er)
            {
                Toasty.Error(Context, er.Message.ToString(), 4).Show();
            }

            GC.Collect();
        }

        /// <summary>
        /// Sets all hundred number fields to empty text. Callers raise IsDataLoad first, because
        /// each assignment fires that field's TextChanged handler.
        /// </summary>
        void EmptyAllTextBoxes()
        {
            TextView[] allTextViews = {txtNumber00, txtNumber01, txtNumber02, txtNumber03, txtNumber04, txtNumber05, txtNumber06,
        txtNumber07, txtNumber08, txtNumber09, txtNumber10, txtNumber11, txtNumber12, txtNumber13,
        txtNumber14, txtNumber15, txtNumber16, txtNumber17, txtNumber18, txtNumber19, txtNumber20,
        txtNumber21, txtNumber22, txtNumber23, txtNumber24, txtNumber25, txtNumber26, txtNumber27,
        txtNumber28, txtNumber29, txtNumber30, txtNumber31, txtNumber32, txtNumber33, txtNumber34,
        txtNumber35, txtNumber36, txtNumber37, txtNumber38, txtNumber39, txtNumber40, txtNumber41,
        txtNumber42, txtNumber43, txtNumber44, txtNumber45, txtNumber46, txtNumber47, txtNumber48,
        txtNumber49, txtNumber50, txtNumber51, txtNumber52, txtNumber53, txtNumber54, txtNumber55,
        txtNumber56, txtNumber57, txtNumber58, txtNumber59, txtNumber60, txtNumber61, txtNumber62,
        txtNumber63, txtNumber64, txtNumber65, txtNumber66, txtNumber67, txtNumber68, txtNumber69,
        txtNumber70, txtNumber71, txtNumber72, txtNumber73, txtNumber74, txtNumber75, txtNumber76,
        txtNumber77, txtNumber78, txtNumber79, txtNumber80, txtNumber81, txtNumber82, txtNumber83,
        txtNumber84, txtNumber85, txtNumber86, txtNumber87, txtNumber88, txtNumber89, txtNumber90,
        txtNumber91, txtNumber92, txtNumber93, txtNumber94, txtNumber95, txtNumber96, txtNumber97,
        txtNumber98, txtNumber99};

            foreach (var item in allTextViews)
            {
                item.Text = string.Empty;
            }

        }

        /// <summary>
        /// Date picker callback: loads the contests for the picked date and, when any exist, swaps
        /// them in, clears the grid, resets the dealer spinner and refills the contest spinner.
        /// With no contests, the previous list, grid and labels stay unchanged and only a toast is
        /// shown.
        /// </summary>
        public async void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {

            // Non-cancelable, so the user cannot interact until the lookup returns.
            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(Resource.Drawable.ic_authentication);
            progress.SetCancelable(false);
            progress.Show();

            List<sqlDatabaseClass.CurrentContest> clsCurrentContest = new List<sqlDatabaseClass.CurrentContest>();

            // Android's DatePicker month is zero-based, hence month + 1; the date is sent to the
            // query as dd-MM-yyyy text.
            List<sqlDatabaseClass.CurrentContest> result = await sqlDatabaseClass.GetContestListByDate(new DateTime(year, month + 1, dayOfMonth).ToString("dd-MM-yyyy"));

            clsCurrentContest = result;

            if (clsCurrentContest.Count > 0)
            {
                IsContestPopulated = true;

                ((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar.Title = "CUT RPT | " + new DateTime(year, month + 1, dayOfMonth).ToString("dd/MM/yyyy");

                IsDataLoad = true;

                EmptyAllTextBoxes();

                IsDataLoad = false;

                // Also overwritten by fillContestSpinner from the first contest's DrawDate, with
                // slashes turned into dashes.
                txtDate.Text = new DateTime(year, month + 1, dayOfMonth).ToString("dd-MM-yyyy");

                // The new list replaces currentContests before the spinner is refilled, keeping
                // spinner positions and list indexes in step.
                currentContests = clsCurrentContest;

                // Resetting the dealer spinner to its placeholder matters because the previous
                // CutDealerDetailsList belongs to the old contest list; the dealer handler returns
                // early on position 0.
                Spinner sppinerCutDealer = v.FindViewById<Spinner>(Resource.Id.spinner_cuttingreport_cutdealer);

                string[] CutDealerDetails = new string[1];

                CutDealerDetails[0] = "--CUT DEALER--";

                var typeItems = new ArrayAdapter<string>(Context, Resource.Layout.support_simple_spinner_dropdown_item, CutDealerDetails);

                sppinerCutDealer.Adapter = typeItems;

                fillContestSpinner(currentContests);
            
            }
            else
            {
                Toasty.Error(Context, "No Record Found for selected date.", 4).Show();
            }

            progress.Hide();
        }
    }
}
