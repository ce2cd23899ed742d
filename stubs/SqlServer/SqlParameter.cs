// Stand-in for SQL Server's client parameter: a SQLite parameter under the SqlClient name.
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlParameter : SqliteParameter
    {
        public SqlParameter(string parameterName, object value) : base(parameterName, value)
        {
        }
    }
}
