// Stand-in for SQL Server's client command: rewrites the T-SQL forms that the project's SQL uses
// into SQLite's and leaves the rest of the text to SQLite.
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlCommand : SqliteCommand
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            Connection = connection;
            CommandText = cmdText;
        }

        public SqlCommand(string cmdText, SqlConnection connection, SqlTransaction transaction) : this(cmdText, connection)
        {
            Transaction = transaction?.Inner;
        }

        public override string CommandText
        {
            get => base.CommandText;
            set => base.CommandText = value == null ? null : ToSqlite(value);
        }

        private static string ToSqlite(string sql)
        {
            sql = Regex.Replace(sql, @"\bdbo\.", string.Empty, Options);
            sql = Regex.Replace(sql, @"\bTOP\s+100\s+PERCENT\b", string.Empty, Options);
            // SQLite's scalar subquery yields its first row, as TOP 1 does.
            sql = Regex.Replace(sql, @"(\(\s*SELECT\s+)TOP\s+1\s+", "$1", Options);
            // DELETE alias FROM table [AS] alias [JOIN …] [WHERE …]: the rows of table that the
            // same FROM clause selects.
            sql = Regex.Replace(sql, @"\bDELETE\s+(\w+)\s+FROM\s+(\w+)\s+(AS\s+)?\1\b(.*?)(?=;|$)",
                m => "DELETE FROM " + m.Groups[2].Value + " WHERE rowid IN (SELECT " + m.Groups[1].Value + ".rowid FROM "
                    + m.Groups[2].Value + " AS " + m.Groups[1].Value + m.Groups[4].Value + "\n)", Options);
            // UPDATE alias SET … FROM table [AS] alias: the alias moves onto the updated table.
            sql = Regex.Replace(sql, @"\bUPDATE\s+(\w+)\s+SET\b(.*?)\bFROM\s+(\w+)\s+(AS\s+)?\1\b",
                "UPDATE $3 AS $1 SET$2", Options);
            return sql;
        }
    }
}
