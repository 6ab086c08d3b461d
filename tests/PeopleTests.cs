/*
 * Tests the people the admin keeps: users and their dealer mapping, dealers with commission and
 * deletion, dealer multipliers per contest, and clients with their own rates per contest. After
 * creating someone, several tests sign out and log in as that person. They then read the role or
 * the name on MY PROFILE to show the new record works.
 */
using Xunit;

namespace AccountingContestManagementSystem.Tests
{
    public class PeopleTests : AppTest
    {
        public PeopleTests()
        {
            LogIn("admin", "admin");
        }

        /// <summary>
        /// For an admin user the fifth step is only a screen read, which leaves cbIsAdminRights
        /// untouched. A job user has the box checked, and later shows the role JOB USER.
        /// </summary>
        string AddUser(string name, string password, bool admin)
        {
            return Run("menu USER MASTER LIST", "tap btnAddNew", $"type txtUserName {name}", $"type txtPassword {password}",
                admin ? "screen" : "check cbIsAdminRights", "tap btnSave", "screen");
        }


        [Fact]
        public void UsersAreKeptAndMappedToDealers()
        {
            Assert.Contains("TOAST: Please enter User Name", Run("menu USER MASTER LIST", "tap btnAddNew", "tap btnSave"));
            AddDealer("HARI", "h");
            AddDealer("GOPI", "g");
            AddUser("boss", "b", true);
            string list = AddUser("job1", "j", false);
            Assert.Contains("| job1 | ✎EDIT | MAPPING |", list);
            // Only the job user gets a MAPPING button; the admin row leaves that cell empty.
            Assert.Contains("| boss | ✎EDIT |  |", list);

            // The #2 edit opens boss, whose new password is read back. The same row is then opened
            // again for deletion.
            Run("tap ✎EDIT#2", "type txtPassword b2", "tap btnSave");
            Assert.Equal("b2", Scalar("SELECT Password FROM BMS_UserMaster WHERE UserName = 'boss'"));
            list = Run("tap ✎EDIT#2", "tap btnDelete", "ok", "screen");
            Assert.Contains("TOAST: User deleted successfully.", list);
            Assert.DoesNotContain("boss", list);

            Run("tap MAPPING", "check HARI", "check GOPI", "tap btnUpdateDealerMap");
            string mapping = Run("tap MAPPING", "screen");
            Assert.Contains("[x] HARI |", mapping);
            Assert.Contains("[x] GOPI |", mapping);

            // cancel closes the mapping screen that was reopened to read the ticks.
            Run("cancel", "menu Sign out");
            Assert.Contains("TOAST: Authentication Successfull.", LogIn("job1", "j"));
            Assert.Contains("| ROLE | JOB USER |", Run("menu MY PROFILE", "screen"));
        }

        [Fact]
        public void DealersAreKeptAndLogIn()
        {
            Assert.Contains("TOAST: Please fill Dealer Name.", Run("menu DEALER MASTER", "tap btnAdd", "tap btnSave"));
            AddDealer("RAM", "r");
            string list = AddDealer("SHYAM", "s");
            Assert.Contains("| RAM | ✎EDIT | X DELETE |", list);
            Assert.Contains("| SHYAM | ✎EDIT | X DELETE |", list);

            // The search leaves one row, so ✎EDIT needs no index.
            Run("type txtSearchDealer SHYAM", "tap ✎EDIT", "type txtCommission 7", "tap btnSave");
            // Scalar returns commission as a byte, so the expected value must be a byte for
            // Assert.Equal to match.
            Assert.Equal((byte)7, Scalar("SELECT commission FROM BMS_DealerMaster WHERE DealerName = 'SHYAM'"));

            AddContest("MORNING");
            SetMultiplier("RAM", "MORNING");
            list = Run("menu DEALER MASTER", "type txtSearchDealer RAM", "tap X DELETE", "ok", "screen");
            Assert.DoesNotContain("RAM", list);
            // Deleting RAM also removes his multiplier for MORNING. COUNT(*) comes back as a long.
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM BMS_DealerMultiplier WHERE DrawName = 'MORNING'"));

            Run("menu Sign out");
            // A dealer logs in with his name in lower case and the password given to AddDealer.
            Assert.Contains("TOAST: Authentication Successfull.", LogIn("shyam", "s"));
            Assert.Contains("| DEALER NAME | SHYAM |", Run("menu MY PROFILE", "screen"));
        }

        [Fact]
        public void DealerMultipliersAreSetForAContest()
        {
            AddDealer("KANHA", "k");
            AddContest("NOON");
            // Saving without a contest is refused, and the same form is then filled in and saved.
            Assert.Contains("TOAST: Please Select Contest.", Run("menu SET MULTIPLIER", "type txtSearchDealer KANHA", "tap ✎MODIFY", "tap btnSave"));
            string list = Run("pick sppinerContest NOON", "type txtMultiplier 90", "type txtBasis 5", "type txtMultiplierHaruf 9",
                "tap btnSave", "screen");
            // The row shows contest, multiplier 90, basis 5, haruf 9 and status.
            Assert.Contains("| 1 | NOON | 90 | 5 | 9 | ACTIVE |", list);
        }

        [Fact]
        public void ClientsAreKeptWithTheirMultipliers()
        {
            AddContest("EVENING");
            Assert.Contains("TOAST: Phone no should be 10 digit long.", Run("menu CLIENT MASTER", "tap btnAddClient",
                "type txtClientName C1", "type txtPhoneNumbers 12345", "tap btnSave"));
            // The refused form stays open, so only the phone number is retyped before C1 is saved.
            Run("type txtPhoneNumbers 9876543210", "tap btnSave", "tap btnAddClient", "type txtClientName C2",
                "type txtPhoneNumbers 9876543211", "tap btnSave");
            string list = Run("tap ✎EDIT#2", "type txtClientName C2X", "tap btnSave", "screen");
            Assert.Contains("| C1 | MAP RATE | ✎EDIT |", list);
            Assert.Contains("| C2X | MAP RATE | ✎EDIT |", list);

            list = Run("tap ✎EDIT#1", "tap btnDelete", "ok", "screen");
            Assert.DoesNotContain("C1", list);

            list = Run("tap MAP RATE", "pick sppinerContest EVENING", "type txtMultiplier 80", "type txtMultiplierHaruf 8",
                "tap btnSave", "screen");
            // No basis is typed for a client, so it shows 0.
            Assert.Contains("| 1 | EVENING | 80 | 0 | 8 | ACTIVE |", list);

            // A contest without a rate starts active, even after one saved inactive was shown.
            AddContest("NIGHT");
            // Checking cbstatus on EVENING saves that rate as inactive before NIGHT is picked.
            list = Run("menu CLIENT MASTER", "type txtSearchClient C2", "tap MAP RATE", "pick sppinerContest EVENING", "check cbstatus",
                "tap btnSave", "pick sppinerContest NIGHT", "type txtMultiplier 70", "tap btnSave", "screen");
            Assert.Contains("| 1 | EVENING | 80 | 0 | 8 | INACTIVE |", list);
            Assert.Contains("| 2 | NIGHT | 70 | 0 | 0 | ACTIVE |", list);

            // Another dealer's client of the same name opens as itself.
            Scalar("INSERT INTO BMSD_ClientMaster (FK_DealerId, ClientName, UserId, Password, PhoneNumbers, Commission, IsActive, AvailableCreditPoints) " +
                   "VALUES (7, 'C2X', 'C2X', '12345', '9000000007', 0, 1, 0)");
            Assert.Contains("edit txtPhoneNumbers: 9000000007", Run("menu CLIENT MASTER", "tap ✎EDIT#2", "screen"));
        }
    }
}
