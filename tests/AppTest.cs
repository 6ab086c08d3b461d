using System.Diagnostics;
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
