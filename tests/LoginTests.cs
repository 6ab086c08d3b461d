/*
 * Covers signing in and out. The tests check that the start screen offers only login, that a
 * correct admin login succeeds and a wrong one is refused, and that a restart signs the stored
 * user in again while sign-out clears that user. They also check changing the password and its
 * refusals. No constructor logs in here, so each test begins at the login screen.
 */
using Xunit;

namespace AccountingContestManagementSystem.Tests
{
    public class LoginTests : AppTest
    {
        [Fact]
        public void StartShowsTheLoginScreenAndOnlyLogin()
        {
            string screen = Run("screen", "menu");
            Assert.Contains("button btnVarifyUser: LOGIN", screen);
            Assert.Contains("MENU: Login\n", screen);
        }

        [Fact]
        public void AdminLogsInAndSeesTheSignedInMenu()
        {
            // The menu differs by state, so reading it after LogIn shows whether the sign-in took
            // effect.
            string output = LogIn("admin", "admin") + Run("menu");
            Assert.Contains("TOAST: Authentication Successfull.", output);
            Assert.Contains("MENU: Sign out | Dealer ledger | Account | Transaction report | Change password", output);
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            string output = LogIn("admin", "wrong") + Run("menu");
            Assert.Contains("TOAST: Wrong User Id or Password.", output);
            Assert.Contains("MENU: Login\n", output);
        }

        [Fact]
        public void RestartSignsTheStoredUserInAgain()
        {
            LogIn("admin", "admin");
            Assert.Contains("MENU: Sign out |", Run("restart", "menu"));
        }

        [Fact]
        public void SignOutForgetsTheUser()
        {
            LogIn("admin", "admin");
            string output = Run("menu Sign out", "screen", "menu");
            Assert.Contains("button btnVarifyUser: LOGIN", output);
            Assert.Contains("MENU: Login\n", output);
            // A restart after sign-out stays at login, so signing out also clears what restart
            // would reuse.
            Assert.Contains("MENU: Login\n", Run("restart", "menu"));
        }

        string ChangePassword(string current, string newPassword, string again)
        {
            return Run("menu Change password", $"type txtCurrentPassword {current}", $"type txtNewPassword {newPassword}",
                $"type txtNewPasswordAgain {again}", "tap btnChangePassword", "ok");
        }

        [Fact]
        public void ChangePasswordChecksAndStoresTheNewPassword()
        {
            LogIn("admin", "admin");
            // Both refusals leave the old password in place, so admin is still the current
            // password for the final change.
            Assert.Contains("TOAST: Both new password does not match.", ChangePassword("admin", "secret", "other"));
            Assert.Contains("TOAST: Current password is wrong.", ChangePassword("wrong", "secret", "secret"));
            Assert.Contains("TOAST: Password changed successfully.", ChangePassword("admin", "secret", "secret"));

            Run("menu Sign out");
            Assert.Contains("TOAST: Wrong User Id or Password.", LogIn("admin", "admin"));
            Assert.Contains("TOAST: Authentication Successfull.", LogIn("admin", "secret"));
            // The new password is read back from BMS_UserMaster exactly as typed.
            Assert.Equal("secret", Scalar("SELECT Password FROM BMS_UserMaster WHERE UserName = 'admin'"));
        }
    }
}
