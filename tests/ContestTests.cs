/*
 * Drives the contest admin screens as the admin user. Contests are added, renamed with a new draw
 * date, deleted, and refused when they have no name. A contest's draw blocking times and the
 * minimum winning amount are then saved and read back. Each check reads the text that Run returns,
 * or a single database value from Scalar.
 */
using Xunit;

namespace AccountingContestManagementSystem.Tests
{
    public class ContestTests : AppTest
    {
        public ContestTests()
        {
            LogIn("admin", "admin");
        }


        [Fact]
        public void ContestMasterAddsEditsAndDeletesContests()
        {
            AddContest("MORNING");
            string list = AddContest("EVENING");
            Assert.Contains("| EVENING | ✎EDIT | X DELETE |", list);
            Assert.Contains("| MORNING | ✎EDIT | X DELETE |", list);

            // The #1 suffix picks the first ✎EDIT on the list. MORNING survives this step and is
            // removed by X DELETE#2, so that first row is EVENING. The stored draw name joins the
            // contest name and its date, so renaming to NIGHT dated 20-12-2026 gives
            // NIGHT_20/12/2026.
            list = Run("tap ✎EDIT#1", "type txtContestName NIGHT", "tap txtA", "date 20-12-2026", "tap btnSave", "screen");
            Assert.Contains("TOAST: Contest updated successfully.", list);
            Assert.Contains("| NIGHT |", list);
            Assert.Equal("20/12/2026", Scalar("SELECT drawdate FROM lt_drawmaster WHERE name = 'NIGHT_20/12/2026'"));

            list = Run("tap X DELETE#2", "ok", "screen");
            Assert.Contains("TOAST: Contest deleted successfully.", list);
            Assert.DoesNotContain("MORNING", list);

            string refused = Run("tap btnAddNew", "tap btnSave", "screen");
            Assert.Contains("TOAST: Please enter contest name.", refused);
            // A refused save leaves the create/update form open instead of returning to the list.
            Assert.Contains("TITLE: CREATE/UPDATE CONTEST", refused);
        }

        [Fact]
        public void DrawBlockingIsSavedForTheContest()
        {
            AddContest("NIGHT");
            Assert.Contains("TOAST: Please Select contest.", Run("menu DRAW BLOCKING", "tap btnEndTimeWindow"));

            Run("pick sppinerContest NIGHT", "check cbWinBlocking", "check cbAndBlocking", "tap btnEndTimeWindow", "time 21:30",
                "check rbEndTimeTomorrowWindows", "tap btnEndTimeAndroid", "time 10:15");
            Assert.Contains("TOAST: Blocking saved successfully.", Run("tap btnSave"));

            // Leaving for another menu and coming back makes the screen show the saved blocking,
            // not what was just typed.
            string saved = Run("menu MIN AMOUNT CONFIG", "menu DRAW BLOCKING", "pick sppinerContest NIGHT", "screen");
            Assert.Contains("checkbox cbWinBlocking: [x]", saved);
            Assert.Contains("radio rbEndTimeTomorrowWindows: (o)", saved);
            // 21:30 is shown in 12-hour form as 09:30 PM. The Android end time was never moved off
            // its today radio.
            Assert.Contains("button btnEndTimeWindow: 09:30 PM", saved);
            Assert.Contains("checkbox cbAndBlocking: [x]", saved);
            Assert.Contains("radio rbEndTimeTodayAndroid: (o)", saved);
            Assert.Contains("button btnEndTimeAndroid: 10:15 AM", saved);
        }

        [Fact]
        public void MinimumAmountIsSaved()
        {
            Assert.Contains("TOAST: Please enter amount.", Run("menu MIN AMOUNT CONFIG", "tap btnSave"));
            Run("type txtWinningAmount 500", "tap btnSave");
            Assert.Contains("edit txtWinningAmount: 500", Run("menu DRAW BLOCKING", "menu MIN AMOUNT CONFIG", "screen"));
        }
    }
}
