/*
 * Checks that a submitted sheet can be changed afterwards through the edit-entries lists, in both
 * the open-game view and the jantri view, and that a sheet can be deleted. TwoSheets submits two
 * sheets for one dealer, and OpenSheet reopens one of them from the list. Bets then reads back
 * what is stored for that sheet as TypeID:Number:Bet, so each test compares the database after the
 * change.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace AccountingContestManagementSystem.Tests
{
    public class EditEntriesTests : AppTest
    {
        public EditEntriesTests()
        {
            LogIn("admin", "admin");
        }

        /// <summary>Two sheets of the dealer in the contest: 12=50, 3=20, 777=5 and 45=10.</summary>
        void TwoSheets(string contest, string dealer)
        {
            AddContest(contest);
            AddDealer(dealer, "d");
            SetMultiplier(dealer, contest);
            Run("menu CONTESTS", $"tap {contest}", $"tap {dealer}", "type txtNumberM 12", "type txtAmountM 50", "key txtAmountM done",
                "type txtNumberM 3", "type txtAmountM 20", "key txtAmountM done", "type txtNumberM 777", "type txtAmountM 5",
                "key txtAmountM done", "tap btnSubmit", "ok", $"tap {dealer}", "type txtNumberM 45", "type txtAmountM 10",
                "key txtAmountM done", "tap btnSubmit", "ok");
        }

        /// <summary>Opens the dealer's sheet in the open-game view, through the edit-entries lists.</summary>
        string OpenSheet(string contest, string dealer, int sheet)
        {
            string sheets = Run("menu CONTESTS - EDIT ENTRIES", $"tap {contest}", $"tap {dealer}", "screen");
            // The sheet button's label runs from SHEET n to its AM or PM time and stops before a
            // table bar or line end. The regex recovers that full label so it can be tapped.
            string button = Regex.Match(sheets, $@"SHEET {sheet} - [^|\n]*[AP]M").Value;
            return Run($"tap {button}", "screen");
        }

        static object Bets(string dealer, int sheet)
        {
            // GROUP_CONCAT over no rows gives NULL, which reaches the delete test as DBNull.Value.
            return Scalar("SELECT GROUP_CONCAT(d.TypeID, ':', d.Number, ':', d.Bet ORDER BY d.TypeID, d.Number SEPARATOR ' ') FROM BMS_BetDetails d " +
                "JOIN BMS_SheetDetails s ON s.PK_SheetDetailsId = d.FK_SheetDetailsId JOIN BMS_BetMaster m ON m.PK_BetId = s.FK_BetId " +
                $"JOIN BMS_DealerMaster r ON r.PK_DealerId = m.FK_DealerId WHERE r.DealerName = '{dealer}' AND s.SheetNumber = {sheet}");
        }

        [Fact]
        public void ASheetIsChangedInTheOpenGameView()
        {
            TwoSheets("MORNING", "RAM");
            string sheet = OpenSheet("MORNING", "RAM", 1);
            Assert.Contains("| 12 | 50 | X |", sheet);
            Assert.Contains("| 777 | 5 | X |", sheet);

            Run("type txtNumberM 3", "type txtAmountM 10", "key txtAmountM done", "type txtNumberM 67", "type txtAmountM 8",
                "key txtAmountM done", "tap X#3");
            Assert.Contains("TOAST: Sheet 1 submitted successfully.", Run("tap btnSubmit", "ok"));
            Assert.Equal("1:67:8 2:3:30 3:7:5", Bets("RAM", 1));
            // TotalBet is the sum of the remaining entries: 8 + 30 + 5 = 43.
            Assert.Equal(43.0, Scalar("SELECT TotalBet FROM BMS_SheetDetails WHERE SheetNumber = 1 AND FK_BetId = (SELECT PK_BetId FROM BMS_BetMaster b " +
                "JOIN BMS_DealerMaster d ON d.PK_DealerId = b.FK_DealerId WHERE d.DealerName = 'RAM')"));
            Assert.Equal("1:45:10", Bets("RAM", 2));
        }

        [Fact]
        public void ASheetIsChangedInTheJantriViewAndDeleted()
        {
            TwoSheets("NOON", "GOPI");
            OpenSheet("NOON", "GOPI", 1);
            string jantri = Run("tap btnJantri", "screen");
            Assert.Contains("edit txtNumber12: 50", jantri);
            Assert.Contains("edit txtNumber777: 5", jantri);
            // Jantri fields are named by number. Typing 60 into txtNumber12 replaces its 50 rather
            // than adding to it.
            Assert.Contains("TOAST: Sheet 1 submitted successfully.", Run("type txtNumber12 60", "tap btnSave", "ok"));
            Assert.Equal("1:12:60 2:3:20 3:7:5", Bets("GOPI", 1));

            OpenSheet("NOON", "GOPI", 2);
            string sheets = Run("tap btnDelete", "ok", "screen");
            Assert.Contains("TOAST: Sheet 2 deleted successfully.", sheets);
            Assert.DoesNotContain("SHEET 2", sheets);
            Assert.Equal(DBNull.Value, Bets("GOPI", 2));
        }
    }
}
