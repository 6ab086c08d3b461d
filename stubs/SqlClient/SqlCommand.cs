// Stand-in for System.Data.SqlClient.SqlCommand: runs text or a stored procedure through MySqlConnector.
// Text: the T-SQL forms found in the app's given SQL are rewritten into MariaDB's (TSql.Rewrite).
// StoredProcedure: "@name" parameters are handed on as "name", MariaDB's procedure parameter names.
using System.Data.Common;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using MySqlConnector;

namespace System.Data.SqlClient
{
    public sealed class SqlCommand : DbCommand
    {
        private readonly SqlParameterCollection parameters = new SqlParameterCollection();

        public SqlCommand() { }
        public SqlCommand(string cmdText) { CommandText = cmdText; }
        public SqlCommand(string cmdText, SqlConnection connection) { CommandText = cmdText; Connection = connection; }

        public override string CommandText { get; set; } = "";
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public new SqlConnection Connection { get; set; }
        protected override DbConnection DbConnection { get => Connection; set => Connection = (SqlConnection)value; }
        public new SqlParameterCollection Parameters => parameters;
        protected override DbParameterCollection DbParameterCollection => parameters;
        /// <summary>
        /// Setting a non-null transaction throws in this stub, where SqlCommand enlists the command
        /// in it, and getting one always gives null.
        /// </summary>
        protected override DbTransaction DbTransaction { get => null; set { if (value != null) throw new NotSupportedException("transactions: not used by the app"); } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        /// <summary>
        /// Cancel does nothing in this stub, unlike SqlCommand, which tries to stop a command that
        /// is running.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() => new SqlParameter();

        // A MySqlConnector command for this one execution.
        private MySqlCommand Build()
        {
            if (Connection == null) throw new InvalidOperationException("ExecuteReader: Connection property has not been initialized.");
            bool proc = CommandType == CommandType.StoredProcedure;
            var cmd = new MySqlCommand(proc ? CommandText : TSql.Rewrite(CommandText), Connection.Inner)
            {
                CommandType = proc ? CommandType.StoredProcedure : CommandType.Text,
                CommandTimeout = CommandTimeout,
            };
            foreach (SqlParameter p in parameters)
            {
                string name = p.ParameterName ?? "";
                if (proc) name = name.TrimStart('@');
                else if (!name.StartsWith("@")) name = "@" + name;
                // Each execution copies the parameter into a new MySqlParameter, so output and
                // return values are not written back to the SqlParameter the way SqlCommand writes
                // them after it executes.
                cmd.Parameters.Add(new MySqlParameter(name, p.Value ?? DBNull.Value) { Direction = p.Direction });
            }
            return cmd;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Build().ExecuteReader(behavior);
        protected override async Task<DbDataReader> ExecuteDbDataReaderAsync(CommandBehavior behavior, CancellationToken cancellationToken)
            => await Build().ExecuteReaderAsync(behavior, cancellationToken);
        public override int ExecuteNonQuery() { using var cmd = Build(); return cmd.ExecuteNonQuery(); }
        public override async Task<int> ExecuteNonQueryAsync(CancellationToken cancellationToken) { using var cmd = Build(); return await cmd.ExecuteNonQueryAsync(cancellationToken); }
        public override object ExecuteScalar() { using var cmd = Build(); return cmd.ExecuteScalar(); }
        public override async Task<object> ExecuteScalarAsync(CancellationToken cancellationToken) { using var cmd = Build(); return await cmd.ExecuteScalarAsync(cancellationToken); }
    }

    // The T-SQL forms that the app's given SQL holds and MariaDB does not read; only these.
    internal static class TSql
    {
        // convert(varchar, x) / convert(varchar(n), x) → CAST(x AS CHAR); an alias written right after it stays the column name.
        private static readonly Regex ConvertVarchar = new Regex(
            @"\bconvert\s*\(\s*n?varchar\s*(?:\(\s*(?:\d+|max)\s*\))?\s*,\s*((?:[^()]|\((?:[^()]|\([^()]*\))*\))+?)\s*\)",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        internal static string Rewrite(string sql)
            => sql == null ? null : ConvertVarchar.Replace(sql, m => "CAST(" + m.Groups[1].Value + " AS CHAR)");
    }
}
