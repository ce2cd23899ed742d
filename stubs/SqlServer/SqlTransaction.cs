// Stand-in for SQL Server's client transaction: wraps the SQLite transaction of a SqlConnection.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    /// <summary>
    /// Disposing this stub leaves Inner open, unlike SqlClient, which rolls back uncommitted work.
    /// </summary>
    public class SqlTransaction : DbTransaction
    {
        private readonly SqlConnection _connection;

        internal SqlTransaction(SqlConnection connection, SqliteTransaction transaction)
        {
            _connection = connection;
            Inner = transaction;
        }

        internal SqliteTransaction Inner { get; }

        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;

        protected override DbConnection DbConnection => _connection;

        public override void Commit() => Inner.Commit();

        public override void Rollback() => Inner.Rollback();
    }
}
