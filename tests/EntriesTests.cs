/*
 * Exercises sheet entry for a contest. The admin enters a dealer's sheet number by number, and a
 * dealer's sheet is filled through the jantri grid with its jodi, cross and from-to helpers. Entry
 * is also refused for a dealer who is not assigned, is past the blocking time, or exceeds his
 * credit. The first two tests submit and read back the stored bets, where TypeID 1 holds two-digit
 * numbers, 2 andar digits and 3 bahar digits.
 */
using Xunit;

namespace AccountingContestManagementSystem.Tests
{
    public class EntriesTests : AppTest
    {
        public EntriesTests()
        {
            LogIn("admin", "admin");
        }

        /// <summary>The dealer's stored bets as TypeID:Number:Bet.</summary>
        static object Bets(string dealer)
        {
            return Scalar("SELECT GROUP_CONCAT(d.TypeID, ':', d.Number, ':', d.Bet ORDER BY d.TypeID, d.Number SEPARATOR ' ') FROM BMS_BetDetails d " +
                "JOIN BMS_SheetDetails s ON s.PK_SheetDetailsId = d.FK_SheetDetailsId JOIN BMS_BetMaster m ON m.PK_BetId = s.FK_BetId " +
                $"JOIN BMS_DealerMaster r ON r.PK_DealerId = m.FK_DealerId WHERE r.DealerName = '{dealer}'");
        }

        string Enter(string number, string amount)
        {
            // The done key on the amount field is what commits the pair, and the entry's
            // validation toasts show up in the text it returns.
            return Run($"type txtNumberM {number}", $"type txtAmountM {amount}", "key txtAmountM done");
        }

        [Fact]
        public void AdminEntersADealersSheet()
        {
            AddContest("MORNING");
            AddDealer("RAM", "r");
            SetMultiplier("RAM", "MORNING");

            Assert.Contains("| MORNING | ND |", Run("menu CONTESTS", "screen"));
            Run("tap MORNING", "tap RAM");
            Assert.Contains("TOAST: Please do entry to submit.", Run("tap btnSubmit", "ok"));
            // A three-digit number enters a bahar digit and must repeat one digit three times, as
            // 777 does for 7.
            Assert.Contains("TOAST: Both three numbers should be same.", Enter("778", "10"));
            Assert.Contains("TOAST: Enter Amount.", Enter("45", ""));
            Enter("07", "50");
            Enter("3", "20");
            Enter("777", "10");
            // A four-digit entry splits into two jodis: 4567 gives 45 and 67 at 5 each. 20.21
            // likewise gives 20 and 21 at 4 each.
            Enter("4567", "5");
            Enter("20.21", "4");
            Run("tap btnSpecial", "tap btnCrossingAndar1", "tap btnCrossingBahar8", "tap btnCrossingBahar9",
                "type txtAmountCrossing 10", "tap btnSubmitCrossing");
            // 118 = 50 (07) + 20 (andar 3) + 10 (bahar 7) + 2 x 5 + 2 x 4 + 2 x 10, the last from
            // crossing andar 1 with bahar 8 and 9, which gives 18 and 19.
            Assert.Contains("button textTotalAmount: 118", Run("screen"));

            string submitted = Run("tap btnSubmit", "ok", "screen");
            Assert.Contains("TOAST: Sheet 1 submitted successfully.", submitted);
            Assert.Contains("TITLE: MORNING\n", submitted);
            Assert.Equal("1:7:50 1:18:10 1:19:10 1:20:4 1:21:4 1:45:5 1:67:5 2:3:20 3:7:10", Bets("RAM"));
            // 118 less 10% commission, 50 x 90 on the single and 10 x 9 on the bahar 7.
            Assert.Equal(-4483.8, (double)Scalar("SELECT c.TotalCalculativeValue FROM BMS_CalculationDetails c JOIN BMS_SheetDetails s " +
                "ON s.PK_SheetDetailsId = c.FK_SheetDetailsId WHERE s.TotalBet = 118 AND c.Number = 7"), 6);
        }

        [Fact]
        public void JantriSheetIsSubmitted()
        {
            AddContest("NOON");
            AddDealer("GOPI", "g");
            SetMultiplier("GOPI", "NOON");

            Run("menu CONTESTS", "tap NOON", "tap GOPI", "tap btnTransfer", "type txtNumber05 30", "type txtNumber3 10",
                "type txtNumber888 5", "pick sppinerentrytype JODA", "type txtJodiNumber 45", "type txtJodiAmount 10", "tap btnJodiOk",
                "pick sppinerentrytype CROSS", "type txtAndarNumber 1", "type txtBaharNumber 2", "type txtCrossingAmount 2", "tap btnCrossingOk",
                "pick sppinerentrytype FROM-TO", "type txtFromNumber 20", "type txtToNumber 22", "type txtFromToAmount 4", "tap btnFromToOk");
            // 99 = 30 (05) + 10 (andar 3) + 5 (bahar 8) + 40 (JODA 45 gives 44, 45, 54 and 55 at
            // 10 each) + 2 (cross 12) + 12 (20 to 22 at 4 each).
            Assert.Contains("button txtTotalBetAmount: 99", Run("screen"));

            Assert.Contains("TOAST: Sheet 1 submitted successfully.", Run("tap txtSubmit", "ok"));
            Assert.Equal("1:5:30 1:12:2 1:20:4 1:21:4 1:22:4 1:44:10 1:45:10 1:54:10 1:55:10 2:3:10 3:8:5", Bets("GOPI"));
        }

        [Fact]
        public void ADealerPlaysOnlyWhereHeMay()
        {
            AddContest("DAY");
            AddContest("NIGHT");
            AddContest("LATE");
            AddDealer("HARI", "h", unlimitedWallet: false);
            SetMultiplier("HARI", "DAY");
            SetMultiplier("HARI", "LATE");
            // With Android blocking ending at 00:00, LATE answers that its time is up.
            Run("menu DRAW BLOCKING", "pick sppinerContest LATE", "check cbAndBlocking", "tap btnEndTimeAndroid", "time 00:00", "tap btnSave");
            Scalar("UPDATE BMS_DealerMaster SET CreditPoints = 100 WHERE DealerName = 'HARI'");
            Run("menu Sign out");
            LogIn("hari", "h");

            Run("menu CONTESTS");
            // HARI has multipliers only for DAY and LATE, so NIGHT is refused as not assigned.
            Assert.Contains("TOAST: YOU ARE NOT ASSIGNED TO THIS CONTEST. PLEASE CONTACT ADMIN.", Run("tap NIGHT"));
            Assert.Contains("TOAST: TIME UP FOR THIS CONTEST.", Run("tap LATE"));

            string sheet = Run("tap DAY", "screen");
            Assert.Contains("TITLE: DAY | HARI", sheet);
            Assert.Contains("button textBalanceCreditPoints: 100", sheet);
            // With unlimitedWallet false and 100 credit points, 101 on a single number goes over
            // the limit.
            Assert.Contains("TOAST: You are exeeding your credit limit. Please check your credit", Run("tap btnTransfer", "type txtNumber05 101"));
        }
    }
}
