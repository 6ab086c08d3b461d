/*
 * Builds a shared declared-contest setup and tests what follows from it. The tests cover a
 * temporary result with its profit and loss, declaring, rolling back and declaring again, and the
 * profit-and-loss reports for dealers and for a dealer's client. The ResultsTest constructor logs
 * in as admin and sets up the contest, dealers, rates, commission and two sheets. Declare then
 * runs the declare screen for a number and returns its report and toast. The derived classes here
 * and in LedgerTests build on that state.
 */
using Xunit;

namespace AccountingContestManagementSystem.Tests
{
    /// <summary>
    /// One test a class, each on a fresh database: a contest of today with two dealers' sheets, entered by the admin:
    /// ALPHA (multiplier 90, haruf 9, commission 10): 07=50, andar 3=20, bahar 5=10, total 80;
    /// BETA (multiplier 95, basis 10, commission 5): 35=20, 07=30, total 50.
    /// If 35 wins: ALPHA 80 - 8 - (20 + 10) x 9 = -198 (K 0(0), H 30(270));
    /// BETA (50 - 2.5 - 20 x 95) less 10% basis = -1667.25 (K 20(1900), H 0(0)), -1852.5 without basis.
    /// </summary>
    public abstract class ResultsTest : AppTest
    {
        /// <summary>
        /// dd-MM-yyyy is the form the date command takes. Stored and listed dates use slashes, so
        /// tests replace the dashes before comparing.
        /// </summary>
        protected static readonly string Today = DateTime.Now.ToString("dd-MM-yyyy");

        protected ResultsTest()
        {
            LogIn("admin", "admin");
            AddContest("MORNING");
            AddDealer("ALPHA", "a");
            AddDealer("BETA", "b");
            SetMultiplier("ALPHA", "MORNING");
            // BETA is set by hand to multiplier 95, basis 10 and haruf 9, while ALPHA gets his
            // rates from SetMultiplier.
            Run("menu SET MULTIPLIER", "type txtSearchDealer BETA", "tap ✎MODIFY", "pick sppinerContest MORNING", "type txtMultiplier 95",
                "type txtBasis 10", "type txtMultiplierHaruf 9", "tap btnSave");
            Run("menu DEALER MASTER", "type txtSearchDealer BETA", "tap ✎EDIT", "type txtCommission 5", "tap btnSave");
            // ALPHA's 555 is the bahar 5 of the summary, so when 35 wins his andar 3 and bahar 5
            // both pay at haruf 9.
            Run("menu CONTESTS", "tap MORNING", "tap ALPHA", "type txtNumberM 07", "type txtAmountM 50", "key txtAmountM done",
                "type txtNumberM 3", "type txtAmountM 20", "key txtAmountM done", "type txtNumberM 555", "type txtAmountM 10",
                "key txtAmountM done", "tap btnSubmit", "ok", "tap BETA", "type txtNumberM 35", "type txtAmountM 20", "key txtAmountM done",
                "type txtNumberM 07", "type txtAmountM 30", "key txtAmountM done", "tap btnSubmit", "ok");
        }

        protected string Declare(string number)
        {
            // The screen step after btnSeeReport puts the report table into the returned text
            // before the declaration.
            return Run("menu DECLARE CONTEST", "pick sppinerContest MORNING", $"type txtnumber {number}", "tap btnSeeReport", "screen",
                "tap btnDeclareContest", "ok");
        }
    }

    public class TemporaryResultTests : ResultsTest
    {
        [Fact]
        public void ATemporaryResultShowsItsProfitAndLoss()
        {
            // The field shown as -- takes 5, which is refused as not two digits. The field is then
            // addressed as 5 and given 35.
            Assert.Contains("TOAST: Entered number should be 2 Digit long.", Run("menu TEMPORARY RESULT", "type -- 5", "tap ✔DECLARE", "ok"));
            Assert.Contains("| MORNING | 35 | X REMOVE |", Run("type 5 35", "tap ✔DECLARE", "ok", "screen"));

            string pl = Run("menu TEMPORARY PL", "pick sppinerContest MORNING", "screen");
            Assert.Contains("| ALPHA | 80 | 0 | 30 | -198 |", pl);
            Assert.Contains("| BETA | 50 | 20 | 0 | -1667.25 |", pl);
            Assert.Contains("text txtViewTotal: -1865.25", pl);

            // Removing the temporary result puts the row back to -- with a declare button.
            Assert.Contains("| MORNING | -- | ✔DECLARE |", Run("menu TEMPORARY RESULT", "tap X REMOVE", "ok", "screen"));
        }
    }

    public class DeclareTests : ResultsTest
    {
        [Fact]
        public void AResultIsDeclaredRolledBackAndDeclaredAgain()
        {
            // An active auto credit of 500 starting today, for both dealers, is booked by the
            // declaration after the results.
            Scalar("INSERT INTO BMS_DealerAutoAccountCreditSettings (FK_DealerId, CreditAmount, StartDate, IsActive) " +
                   "SELECT PK_DealerId, 500, CURDATE(), 1 FROM BMS_DealerMaster WHERE DealerName IN ('ALPHA', 'BETA')");
            Assert.Contains("TOAST: Please Enter Number to declare.", Run("menu DECLARE CONTEST", "tap btnDeclareContest"));

            string declared = Declare("35");
            Assert.Contains("| 1 | ALPHA | 80 | 0(0) | 30(270) | -198 |", declared);
            Assert.Contains("| 2 | BETA | 50 | 20(1900) | 0(0) | -1667.25 |", declared);
            Assert.Contains("TOAST: Contest result declared successfully.", declared);
            const string ledger = "SELECT GROUP_CONCAT(d.DealerName, ':', b.amt_received, ':', b.balance_amt ORDER BY b.sno SEPARATOR ' ') " +
                                  "FROM lt_dealer_balance b JOIN BMS_DealerMaster d ON d.PK_DealerId = b.dealer_sno";
            // Each auto credit row lowers the balance by its amount: ALPHA -198 - 500 = -698, and
            // BETA -1667.25 - 500 = -2167.25.
            Assert.Equal("ALPHA:-198.00:-198.00 BETA:-1667.25:-1667.25 ALPHA:500.00:-698.00 BETA:500.00:-2167.25", Scalar(ledger));
            Assert.Equal(Today.Replace('-', '/'), Scalar("SELECT GROUP_CONCAT(DISTINCT drawdate) FROM lt_dealer_balance"));
            Assert.Equal("ALPHA:-198.00:-198.00 BETA:-1667.25:-1852.50", Scalar(
                "SELECT GROUP_CONCAT(dealer_name, ':', pl, ':', pl_calpoints ORDER BY dealer_name SEPARATOR ' ') FROM lt_pl_details"));
            string tomorrow = DateTime.Now.AddDays(1).ToString("dd/MM/yyyy");
            // Declaring opens the contest's draw for the next day, named MORNING with tomorrow's
            // date.
            Assert.Equal(1L, Scalar($"SELECT COUNT(*) FROM lt_drawmaster WHERE name = 'MORNING_{tomorrow}' AND status = 1"));
            Assert.Contains($"| MORNING | 35 |", Run("menu DECLARED RESULTS", "screen"));

            Assert.Contains("TOAST: Result rolled back successfully.", Run("menu DECLARE CONTEST", "pick sppinerContest MORNING",
                "tap txtddlDate", $"date {Today}", "tap btnRollback", "ok"));
            // Rollback removes every ledger row, so GROUP_CONCAT gives NULL.
            Assert.Equal(DBNull.Value, Scalar(ledger));
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM lt_pl_details"));
            // Exactly one open draw without a result number remains, which lets MORNING be
            // declared again.
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM lt_drawmaster WHERE status = 1 AND number IS NULL"));

            Assert.Contains("| 2 | BETA | 50 | 20(1900) | 0(0) | -1667.25 |", Declare("35"));
            // Declaring again gives the same ledger rows as the first time, so the rollback left
            // nothing behind.
            Assert.Equal("ALPHA:-198.00:-198.00 BETA:-1667.25:-1667.25 ALPHA:500.00:-698.00 BETA:500.00:-2167.25", Scalar(ledger));
        }
    }

    public class ProfitLossReportTests : ResultsTest
    {
        [Fact]
        public void TheReportsShowADeclaredContestsProfitAndLoss()
        {
            Run("menu Sign out");
            LogIn("alpha", "a");
            // ALPHA creates client C1 at multiplier 80 and plays 35 for 5 for him before the admin
            // declares.
            Run("menu CLIENT MASTER", "tap btnAddClient", "type txtClientName C1", "type txtPhoneNumbers 9876543210", "tap btnSave",
                "tap MAP RATE", "pick sppinerContest MORNING", "type txtMultiplier 80", "tap btnSave",
                "menu CONTEST - CLIENT PLAY", "tap MORNING", "tap C1", "type txtNumberM 35", "type txtAmountM 5", "key txtAmountM done",
                "tap txtRemainingTime", "tap btnSubmit", "ok", "menu Sign out");
            LogIn("admin", "admin");
            Declare("35");

            Assert.Contains("TOAST: Please select contest.", Run("menu PL REPORT", "tap btnSeeReport"));
            string report = Run("pick sppinerContest MORNING", "tap btnSeeReport", "screen");
            Assert.Contains("text txtNumber: 35", report);
            Assert.Contains("| 1 | ALPHA | 80 | 0(0) | 30(270) | -198 |", report);
            // The client's play leaves ALPHA's row and the total unchanged at -1865.25.
            Assert.Contains("text txtTotalPL: -1865.25", report);

            Run("menu Sign out");
            LogIn("alpha", "a");
            // C1 (multiplier 80, commission 10): 5 - 0.5 - 5 x 80 = -395.5
            string client = Run("menu CLIENT PROFIT LOSS", "pick sppinerContest MORNING", "tap btnSeeReport", "screen");
            // 5(400) is the winning 5 paid at 80.
            Assert.Contains("| C1 | 5 | 5(400) | 0(0) | -395.5 |", client);
        }
    }
}
