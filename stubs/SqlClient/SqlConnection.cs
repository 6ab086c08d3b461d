// Stand-in for System.Data.SqlClient.SqlConnection: takes a SQL Server connection string
// (Data Source, Initial Catalog, User ID, Password) and hands on to a MySqlConnector connection to MariaDB.
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using MySqlConnector;

namespace System.Data.SqlClient
{
    public sealed class SqlConnection : DbConnection
    {
        private string connectionString = "";
        internal MySqlConnection Inner { get; private set; } = new MySqlConnection();

        public SqlConnection() { }
        public SqlConnection(string connectionString) { ConnectionString = connectionString; }

        // The SQL Server form as the app set it; MariaDB gets its translation.
        public override string ConnectionString
        {
            get => connectionString;
            set { connectionString = value ?? ""; Inner.ConnectionString = Translate(connectionString); }
        }

        internal static string Translate(string sqlServer)
        {
            var given = new DbConnectionStringBuilder { ConnectionString = sqlServer };
            var my = new MySqlConnectionStringBuilder();
            foreach (string key in given.Keys)
            {
                string value = Convert.ToString(given[key]);
                switch (key.Replace(" ", "").ToLowerInvariant())
                {
                    case "datasource": case "server": case "address": case "addr":
                        // SQL Server writes a port as "host,port"; a "tcp:" prefix may stand before the host.
                        if (value.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase)) value = value.Substring(4);
                        int comma = value.IndexOf(',');
                        if (comma >= 0) { my.Port = uint.Parse(value.Substring(comma + 1).Trim()); value = value.Substring(0, comma); }
                        my.Server = value.Trim();
                        break;
                    case "initialcatalog": case "database": my.Database = value; break;
                    case "userid": case "uid": case "user": my.UserID = value; break;
                    case "password": case "pwd": my.Password = value; break;
                    case "connecttimeout": case "connectiontimeout": case "timeout": my.ConnectionTimeout = uint.Parse(value); break;
                    case "pooling": my.Pooling = bool.Parse(value); break;
                    default: break; // Integrated Security, MultipleActiveResultSets, TrustServerCertificate...: nothing to hand on
                }
            }
            my.AllowUserVariables = true;       // procedures' and scripts' @variables pass through
            my.GuidFormat = MySqlGuidFormat.None; // CHAR(36)/BINARY(16) stay string/byte[], as SQL Server's (var)char does
            my.TreatTinyAsBoolean = true;       // BOOLEAN (TINYINT(1)) → bool, like bit; TINYINT UNSIGNED → byte
            my.ConvertZeroDateTime = true;
            my.SslMode = MySqlSslMode.None;
            my.CharacterSet = "utf8mb4";
            return my.ConnectionString;
        }

        public override string Database => Inner.Database;
        public override string DataSource => Inner.DataSource;
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;
        public override void Open() => Inner.Open();
        public override Task OpenAsync(CancellationToken cancellationToken) => Inner.OpenAsync(cancellationToken);
        public override void Close() => Inner.Close();
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new NotSupportedException("transactions: not used by the app");
        protected override DbCommand CreateDbCommand() => new SqlCommand { Connection = this };
        public new SqlCommand CreateCommand() => new SqlCommand { Connection = this };

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
