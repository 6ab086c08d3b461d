// Stand-in for System.Data.SqlClient.SqlDataAdapter: Fill(DataTable) takes the first result set, Fill(DataSet) each
// result set into Tables[0..n]; a closed connection is opened for the fill and closed again (DbDataAdapter does both).
using System.Data.Common;

namespace System.Data.SqlClient
{
    public sealed class SqlDataAdapter : DbDataAdapter
    {
        public SqlDataAdapter() { }
        public SqlDataAdapter(SqlCommand selectCommand) { SelectCommand = selectCommand; }
        public SqlDataAdapter(string selectCommandText, SqlConnection selectConnection) { SelectCommand = new SqlCommand(selectCommandText, selectConnection); }
        public SqlDataAdapter(string selectCommandText, string selectConnectionString)
        { SelectCommand = new SqlCommand(selectCommandText, new SqlConnection(selectConnectionString)); }

        public new SqlCommand SelectCommand { get => (SqlCommand)base.SelectCommand; set => base.SelectCommand = value; }
    }
}
