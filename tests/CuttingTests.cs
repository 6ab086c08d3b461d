/*
 * Drives the cutting screens, the dealer's sheet of his clients' entries, the consolidated point
 * report and the jantri report through typed device commands, then checks the printed screen
 * lines, toasts, shared PDFs and database rows. Most classes build on the MORNING contest that
 * ResultsTest sets up, with dealers ALPHA and BETA. CuttingTest adds the cut dealer CUTTER, and
 * SearchPoints loads ALPHA's and BETA's points onto the cut screen for the tests that follow. Each
 * test class gets its own fresh database through the AppTest fixture.
 */
using Xunit;

namespace AccountingContestManagementSystem.Tests
{
    /// <summary>The contest of ResultsTest with a cut dealer: CUTTER, marked for dena work, multiplier 85 and basis 5.</summary>
    public abstract class CuttingTest : ResultsTest
    {
        /// <summary>
        /// Runs after ResultsTest's constructor, so MORNING already exists when it is picked for
        /// CUTTER; the basis is typed here, but no haruf multiplier as in SetMultiplier.
        /// </summary>
        protected CuttingTest()
        {
            Run("menu DEALER MASTER", "tap btnAdd", "type txtDealerName CUTTER", "type txtUserId cutter", "type txtPassword c",
                "type txtPhoneNumbers 9999999999", "type txtCommission 10", "type txtPhoneNoSMS 9999999999", "check cbIsDenaWork", "tap btnSave",
                "menu SET MULTIPLIER", "type txtSearchDealer CUTTER", "tap ✎MODIFY", "pick sppinerContest MORNING", "type txtMultiplier 85",
                "type txtBasis 5", "tap btnSave");
        }

        /// <summary>Searches ALPHA's and BETA's points on the cutting screen: 07=80, 35=23 and the haruf spread, 130 in all.</summary>
        protected string SearchPoints()
        {
            // Check-all takes every dealer that btnCheckDealers lists; the closing screen command
            // prints the fields that callers read.
            return Run("menu CUT", "pick sppinerContest MORNING", "pick sppinerCutDealer CUTTER", "tap btnCheckDealers", "check cbCheckAll",
                "tap btnDealerSubmit", "screen");
        }
    }

    /// <summary>
    /// Derives from AppTest alone, so no contest exists when the three cutting screens are opened.
    /// </summary>
    public class NoContestTests : AppTest
    {
        [Fact]
        public void TheCuttingScreensOpenWithoutContests()
        {
            LogIn("admin", "admin");
            Assert.DoesNotContain("ERROR:", Run("menu CUT", "menu CUT RPT", "menu CUT - CLIENTS' ENTRIES"));
        }
    }

    public class CuttingTests : CuttingTest
    {
        [Fact]
        public void EntriesAreCutToACutDealer()
        {
            // Confirming with no cut dealer picked is refused first; with a dealer but no search
            // yet, a second toast follows.
            Assert.Contains("TOAST: Please select cut dealer.", Run("menu CUT", "tap btnConfirm"));
            Assert.Contains("TOAST: Please search entries first.", Run("pick sppinerContest MORNING",
                "pick sppinerCutDealer CUTTER", "tap btnConfirm", "ok"));
            string points = SearchPoints();
            Assert.Contains("edit txtNumber07: 80", points);
            Assert.Contains("edit txtNumber35: 23", points);
            Assert.Contains("text txtResult: 130", points);
            // In the MAX 20 POINTS view a row reads number, points, points.
            Assert.Contains("| 07 | 80 | 80 |", Run("pick sppinerentrytype MAX 20 POINTS", "screen"));

            // Adding 10% rounds down to a multiple of 5: 80 -> 85, 23 -> 25, the ones and twos -> 0.
            string added = Run("tap btnCancelMax20Point", "pick sppinerentrytype ADD(%)/CUT POINTS", "type txtCutAmount 10", "tap btnAddValue", "screen");
            Assert.Contains("edit txtNumber07: 85", added);
            Assert.Contains("text txtResult: 110", added);
            // A cut of 25 takes 25 from each number and stops at zero: 85 becomes 60, 25 becomes
            // 0, so the total is 60.
            Assert.Contains("text txtResult: 60", Run("pick sppinerentrytype ADD(%)/CUT POINTS", "type txtCutAmount 25", "tap btnSubmitCutValue", "screen"));

            Assert.Contains("TOAST: Entries cut to CUTTER successfully.", Run("tap btnConfirm", "ok"));
            // After confirming, number 7 with 60 is the only cut detail that is not zero.
            Assert.Equal("7:60", Scalar("SELECT GROUP_CONCAT(Number, ':', PointValue) FROM BMS_CutEntryDetails WHERE PointValue <> 0"));
            // Cut dealer rows exist only for ALPHA and BETA, the dealers whose entries were cut.
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM BMS_CutEntryDealer WHERE FK_DealerId NOT IN " +
                "(SELECT PK_DealerId FROM BMS_DealerMaster WHERE DealerName IN ('ALPHA', 'BETA'))"));
        }
    }

    public class CuttingReportTests : CuttingTest
    {
        [Fact]
        public void TheCuttingReportShowsAndSharesTheCutPoints()
        {
            SearchPoints();
            // Cutting 50 from number 07's 80 leaves 30, the value the report must show.
            Run("pick sppinerentrytype ADD(%)/CUT POINTS", "type txtCutAmount 50", "tap btnSubmitCutValue", "tap btnConfirm", "ok");

            string report = Run("menu CUT RPT", "pick spinner_cuttingreport_contest MORNING", "pick spinner_cuttingreport_cutdealer CUTTER", "screen");
            Assert.Contains("text txtNumber07: 30", report);
            Assert.Contains("text txt_CuttingReport_total: 30", report);
            string pdf = PdfText(Run("tap btn_CuttingReport_Share"));
            Assert.Contains("TOTAL - 30", pdf);
            // The shared PDF's page stream draws the padded 30 with a Tj text operator.
            Assert.Contains("   30)Tj", pdf);

            // On a date with no cut entries the report only toasts.
            Assert.Contains("TOAST: No Record Found for selected date.", Run("tap txtCuttingReportdate", "date 01-01-2020"));
        }
    }

    public class SubmitClientEntriesTests : ResultsTest
    {
        [Fact]
        public void ADealerSubmitsHisClientsEntriesAsASheet()
        {
            // The client screens are used as dealer alpha, not as the admin.
            Run("menu Sign out");
            LogIn("alpha", "a");
            Run("menu CLIENT MASTER", "tap btnAddClient", "type txtClientName C1", "type txtPhoneNumbers 9876543210", "tap btnSave",
                "tap MAP RATE", "pick sppinerContest MORNING", "type txtMultiplier 80", "tap btnSave",
                "menu CONTEST - CLIENT PLAY", "tap MORNING", "tap C1", "type txtNumberM 35", "type txtAmountM 5", "key txtAmountM done",
                "type txtNumberM 2", "type txtAmountM 10", "key txtAmountM done", "tap txtRemainingTime", "tap btnSubmit", "ok");

            // C1 played 35 for 5 and 2 for 10 in MORNING; these are the values the cut screen must
            // carry over.
            string entries = Run("menu CUT - CLIENTS' ENTRIES", "pick sppinerContest MORNING", "tap btnCut", "check C1", "tap btnSubmit", "screen");
            Assert.Contains("edit txtNumber35: 5", entries);
            Assert.Contains("edit txtNumber2: 10", entries);
            Assert.Contains("TOAST: Entries submitted as sheet 2 successfully.", Run("tap btnSubmit", "ok"));
            // Number 35 is stored as type 1 and the single digit 2 as type 2.
            Assert.Equal("1:35:5 2:2:10", Scalar("SELECT GROUP_CONCAT(d.TypeID, ':', d.Number, ':', d.Bet ORDER BY d.TypeID SEPARATOR ' ') " +
                "FROM BMS_BetDetails d JOIN BMS_SheetDetails s ON s.PK_SheetDetailsId = d.FK_SheetDetailsId WHERE s.FK_BetId IS NOT NULL AND s.SheetNumber = 2"));
            // Once submitted, C1 is no longer offered for cutting.
            Assert.DoesNotContain("C1", Run("tap btnCut", "screen"));
        }
    }

    public class ConsolidatedPointReportTests : ResultsTest
    {
        [Fact]
        public void TheConsolidatedPointReportShowsTheChosenDealersPoints()
        {
            // With ALPHA alone checked, number 07 shows 50 of the 80 that ALPHA and BETA hold
            // together.
            string points = Run("menu CP-RPT", "pick sppinerContest MORNING", "tap btnCutting", "check ALPHA", "tap btnCutSearch", "screen");
            Assert.Contains("text txtNumber07: 50", points);
            Assert.Contains("text txtTotalCollection: 80", points);
            Assert.Contains("| 07 | 50 | 50 |", Run("pick sppinerentrytype MAX 20 POINTS", "screen"));
            // Changing to a date with no entries gives the no-record toast.
            Assert.Contains("TOAST: No Record Found for selected date.", Run("tap btnCancelMax20Point", "pick sppinerentrytype CHANGE DATE", "date 01-01-2020"));
        }
    }

    public class JantriReportTests : ResultsTest
    {
        [Fact]
        public void TheJantriReportShowsAndSharesTheEntries()
        {
            string report = Run("menu JANTRI REPORT", "pick sppinerContest MORNING", "screen");
            Assert.Contains("text txtNumber07: 80", report);
            Assert.Contains("text txtNumber35: 20", report);
            Assert.Contains("text txtNumber3: 20", report);
            Assert.Contains("text txtNumber555: 10", report);
            Assert.Contains("text lblTotalContestAmount: 130", report);
            // The shared jantri PDF carries the contest total of 130.
            Assert.Contains("130", PdfText(Run("tap btnShare")));
        }
    }
}
