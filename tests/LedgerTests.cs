/*
 * Checks the reports that read a declared result. These are the admin's dealer ledger by date, the
 * ledger as seen by a job user mapped to one dealer and by a dealer himself, the balance sheet,
 * and a dealer's transaction report. Every class derives from DeclaredContestTest, whose
 * constructor runs after the ResultsTest setup and declares 35, so each test starts from the same
 * declared contest.
 */
using Xunit;

namespace AccountingContestManagementSystem.Tests
{
    /// <summary>The contest of ResultsTest declared with 35: ALPHA -198, BETA -1667.25.</summary>
    public abstract class DeclaredContestTest : ResultsTest
    {
        protected DeclaredContestTest()
        {
            Declare("35");
        }
    }

    public class AdminLedgerTests : DeclaredContestTest
    {
        [Fact]
        public void TheAdminReadsADealersLedgerOfADate()
        {
            string ledger = Run("menu Dealer ledger", "pick sppinDealerName ALPHA", "screen");
            // The bracketed columns are the K and H figures of the ResultsTest summary. ALPHA's 30
            // of haruf pays 30 x 9 = 270.
            Assert.Contains("| 1 | MORNING | 80 | 0(0) | 30(270) | -198 |", ledger);
            Assert.Contains("|  | TOTAL = | 80 | 0 | 30 | -198 |", ledger);
            Assert.Contains("text txtPreviousBalDMS: Previous Bal: 0.00", ledger);
            Assert.Contains("text txtFinalBalABC: Final Bal: -198.00", ledger);

            // A date with no declared contest finds nothing for the dealer.
            Assert.Contains("TOAST: No data found.", Run("tap txtActionDate", "date 01-01-2020", "pick sppinDealerName ALPHA"));
        }
    }

    public class JobUserAndDealerLedgerTests : DeclaredContestTest
    {
        [Fact]
        public void AJobUserSeesHisDealersAndADealerHisOwnLedger()
        {
            // As in PeopleTests, checking cbIsAdminRights here creates a job user, and only BETA
            // is mapped to him.
            Run("menu USER MASTER LIST", "tap btnAddNew", "type txtUserName job1", "type txtPassword j", "check cbIsAdminRights", "tap btnSave",
                "tap MAPPING", "check BETA", "tap btnUpdateDealerMap", "menu Sign out");
            LogIn("job1", "j");
            string ledger = Run("menu Dealer ledger", "screen", "pick sppinerdealer BETA", "screen");
            // The dealer spinner lists only the mapped dealer after its placeholder.
            Assert.Contains("spinner sppinerdealer: --DEALER-- [--DEALER--, BETA]", ledger);
            Assert.Contains("| 1 | MORNING | 50 | 20(1900) | 0(0) | -1667.25 |", ledger);
            Assert.Contains("text txtFinalBalanceAmt: Final Bal: -1667.25", ledger);

            Run("menu Sign out");
            LogIn("alpha", "a");
            // Logged in as ALPHA, the ledger is generated without picking any dealer.
            ledger = Run("menu Dealer ledger", "tap btnGenerateLedger", "screen");
            Assert.Contains("| 1 | MORNING | 80 | 0(0) | 30(270) | -198 |", ledger);
            Assert.Contains("text txtFinalBalanceAmt: Final Bal: -198.00", ledger);
        }
    }

    public class BalanceSheetTests : DeclaredContestTest
    {
        [Fact]
        public void TheBalanceSheetShowsEachDealersBalance()
        {
            string sheet = Run("menu Account", "tap btnSeeReport", "screen");
            Assert.Contains("| 1 | ALPHA |  | -198.00 | -198.00 |", sheet);
            Assert.Contains("| 2 | BETA |  | -1667.25 | -1667.25 |", sheet);
            // -1865.25 = -198 + -1667.25, the two dealers' balances.
            Assert.Contains("text txtViewTotal: -1865.25", sheet);
        }
    }

    public class TransactionReportTests : DeclaredContestTest
    {
        [Fact]
        public void ADealerSeesHisLastTransactions()
        {
            Run("menu Sign out");
            LogIn("beta", "b");
            Assert.Contains($"| 1 | {Today.Replace('-', '/')} | -1667.25 | -1667.25 | MORNING {Today.Replace('-', '/')} RESULT 35 |",
                Run("menu Transaction report", "screen"));
        }
    }
}
