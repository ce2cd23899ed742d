// Stand-in for SQL Server and its client (System.Data.SqlClient), built on Microsoft.Data.Sqlite:
// the connection string is SQLite's ("Data Source=file"). It does not enlist in a TransactionScope.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlConnection : SqliteConnection
    {
        public SqlConnection()
        {
        }

        public SqlConnection(string connectionString) : base(connectionString)
        {
        }

        /// <summary>
        /// Closing or disposing the connection before Commit rolls the transaction back.
        /// </summary>
        public new SqlTransaction BeginTransaction()
        {
            return new SqlTransaction(this, base.BeginTransaction());
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlCommand(null, this);
        }
    }
}
