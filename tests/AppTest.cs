using System.Diagnostics;
using System.Text;
using iTextSharp.text.pdf;
using AndroidDevice;
using MySqlConnector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AccountingContestManagementSystem.Tests
{
    /// <summary>Loads db/schema.sql anew into a fresh database, once for each test class.</summary>
    public sealed class FreshDatabase
    {
        public static readonly string Root = FindRoot();

        public FreshDatabase()
        {
            var start = Process.Start(new ProcessStartInfo("bash", $"\"{Path.Combine(Root, "stubs", "mariadb", "start")}\" reload") { RedirectStandardError = true });
            string error = start.StandardError.ReadToEnd();
            start.WaitForExit();
            Assert.True(start.ExitCode == 0, error);
        }

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "AccountingContestManagementSystem.sln")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }
    }

    /// <summary>
    /// A test drives the app from its start on the device, as a user types, and reads what the
    /// device prints and what the database holds.
    /// </summary>
    public abstract class AppTest : IClassFixture<FreshDatabase>, IDisposable
    {
        readonly string dataFolder = Directory.CreateTempSubdirectory("device-").FullName;
        protected Device Device;

        protected AppTest()
        {
            Device = new Device(dataFolder);
            Device.Start();
        }

        /// <summary>Runs the commands one after another and returns all that the device printed.</summary>
        protected string Run(params string[] commands)
        {
            return string.Concat(commands.Select(command => Device.Run(command)));
        }

        protected string LogIn(string userId, string password)
        {
            return Run($"type editUserId {userId}", $"type editPassword {password}", "tap btnVarifyUser");
        }

        /// <summary>Adds a contest for today through the contest master (signed in as the admin).</summary>
        protected string AddContest(string name)
        {
            return Run("menu CONTESTS MASTER LIST", "tap btnAddNew", $"type txtContestName {name}", "tap btnSave", "screen");
        }

        /// <summary>Adds a dealer whose user id is his name in lower case (signed in as the admin).</summary>
        protected string AddDealer(string name, string password, bool unlimitedWallet = true)
        {
            return Run("menu DEALER MASTER", "tap btnAdd", $"type txtDealerName {name}", $"type txtUserId {name.ToLower()}",
                $"type txtPassword {password}", "type txtPhoneNumbers 9999999999", "type txtCommission 10",
                "type txtPhoneNoSMS 9999999999", unlimitedWallet ? "screen" : "check cbWalletUnlimitedStatus", "tap btnSave", "screen");
        }

        /// <summary>Assigns a dealer to a contest with a multiplier of 90 and a haruf multiplier of 9.</summary>
        protected string SetMultiplier(string dealer, string contest)
        {
            return Run("menu SET MULTIPLIER", $"type txtSearchDealer {dealer}", "tap ✎MODIFY", $"pick sppinerContest {contest}",
                "type txtMultiplier 90", "type txtMultiplierHaruf 9", "tap btnSave");
        }

        /// <summary>The first page's content of the PDF that a SHARE line of the output names.</summary>
        protected static string PdfText(string output)
        {
            string path = output.Split("STREAM=")[1].Split('\n')[0];
            return Encoding.Latin1.GetString(new PdfReader(path).GetPageContent(1));
        }

        protected static object Scalar(string sql)
        {
            using var connection = new MySqlConnection("Server=127.0.0.1;Database=acms;User ID=acms;Password=acms");
            connection.Open();
            return new MySqlCommand(sql, connection).ExecuteScalar();
        }

        public void Dispose()
        {
            Device.Dispose();
            Directory.Delete(dataFolder, true);
        }
    }
}
