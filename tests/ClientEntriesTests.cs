/*
 * Runs a dealer's session on the device end to end. The admin creates a contest and a dealer and
 * sets his multiplier, then the dealer signs in and may add a client with rates. The tests then
 * play or try to play, checking both the device output and the rows saved in the database.
 * FreshDatabase reloads the schema once per test class, so both tests share one database and use
 * their own contest and dealer names.
 */
using Xunit;

namespace AccountingContestManagementSystem.Tests
{
    public class ClientEntriesTests : AppTest
    {
        /// <summary>Signs in as a new dealer assigned to the contest, with a client who has rates for it.</summary>
        void DealerWithClient(string contest, string dealer, string client = null)
        {
            LogIn("admin", "admin");
            AddContest(contest);
            AddDealer(dealer, "d");
            SetMultiplier(dealer, contest);
            Run("menu Sign out");
            // AddDealer gives the dealer a user id that is his name in lower case, with the
            // password "d", hence this login.
            LogIn(dealer.ToLower(), "d");
            if (client == null)
            {
                return;
            }
            Run("menu CLIENT MASTER", "tap btnAddClient", $"type txtClientName {client}", "type txtPhoneNumbers 9876543210", "tap btnSave",
                "tap MAP RATE", $"pick sppinerContest {contest}", "type txtMultiplier 80",
                "type txtMultiplierHaruf 8", "tap btnSave");
        }

        /// <summary>
        /// Joins the client's bets as TypeID:Number:Bet, ordered by type and then number and
        /// separated by spaces, so a test compares one string. GROUP_CONCAT gives NULL when there
        /// are no bets.
        /// </summary>
        static object Bets(string client)
        {
            return Scalar("SELECT GROUP_CONCAT(d.TypeID, ':', d.Number, ':', d.Bet ORDER BY d.TypeID, d.Number SEPARATOR ' ') FROM BMS_BetDetails d " +
                "JOIN BMS_SheetDetails s ON s.PK_SheetDetailsId = d.FK_SheetDetailsId JOIN BMSD_ClientMaster c ON c.PK_ClientId = s.FK_ClientId " +
                $"WHERE c.ClientName = '{client}'");
        }

        [Fact]
        public void ADealerPlaysForAClientAndModifiesHisSheet()
        {
            DealerWithClient("MORNING", "RAM", "C1");
            Run("menu CONTEST - CLIENT PLAY", "tap MORNING", "tap C1");
            // Pressing done on the amount field while it is still empty brings up the Enter Amount
            // toast.
            Assert.Contains("TOAST: Enter Amount.", Run("type txtNumberM 12", "key txtAmountM done"));
            Run("type txtAmountM 50", "key txtAmountM done", "type txtNumberM 3", "type txtAmountM 20", "key txtAmountM done",
                "tap btnShowMenu", "tap btnCrossingAndar4", "tap btnCrossingBahar5", "type txtAmountCrossing 10", "tap buttonSaveCrossing");
            string jantri = Run("tap txtRemainingTime", "type txtNumber999 5", "screen");
            Assert.Contains("edit txtNumber12: 50", jantri);
            // 85 is 50 on 12, plus 20 andar on 3, plus 10 for crossing 4 × 5 (one pair, 45), plus
            // the 5 typed into txtNumber999, which is saved below as bahar 9.
            Assert.Contains("button txtTotalBet: 85", jantri);

            Assert.Contains("TOAST: Entries submitted successfully.", Run("tap btnSubmit", "ok"));
            Assert.Equal("1:12:50 1:45:10 2:3:20 3:9:5", Bets("C1"));
            // Exactly one calculation row is expected for a client sheet with number 12 and a
            // total bet of 85.
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM BMS_CalculationDetails c JOIN BMS_SheetDetails s ON s.PK_SheetDetailsId = c.FK_SheetDetailsId " +
                "WHERE s.FK_ClientId IS NOT NULL AND c.Number = 12 AND c.TotalBetValue = 85"));

            Run("menu CONTEST - JANTRI SHEET MODIFY", "tap MORNING", "tap C1", "tap txtRemainingTime",
                "type txtNumber12 40", "type txtNumber3 15", "tap btnSubmit", "ok");
            // After the modify, only the two edited fields remain, and the crossing and bahar bets
            // are gone from the saved sheet.
            Assert.Equal("1:12:40 2:3:15", Bets("C1"));
        }

        [Fact]
        public void AClientPlaysOnlyInTheDealersOpenContests()
        {
            // No client is needed here. GOPI is tied first only to NOON, then LATE is added for
            // him and NIGHT is not.
            DealerWithClient("NOON", "GOPI");
            Run("menu Sign out");
            LogIn("admin", "admin");
            AddContest("LATE");
            AddContest("NIGHT");
            SetMultiplier("GOPI", "LATE");
            // Blocking LATE with an end time of 00:00 leaves no time to play, so tapping it gives
            // the time-up toast rather than the not-assigned one.
            Run("menu DRAW BLOCKING", "pick sppinerContest LATE", "check cbAndBlocking", "tap btnEndTimeAndroid", "time 00:00", "tap btnSave",
                "menu Sign out");
            LogIn("gopi", "d");

            Run("menu CONTEST - CLIENT PLAY");
            Assert.Contains("TOAST: YOU ARE NOT ASSIGNED TO THIS CONTEST. PLEASE CONTACT ADMIN.", Run("tap NIGHT"));
            Assert.Contains("TOAST: TIME UP FOR THIS CONTEST.", Run("tap LATE"));
        }
    }
}
