using System;
using System.Data.SqlClient;

namespace ToolsFun
{
    /// <summary>
    /// Numbering helpers that run on the caller's connection and transaction.
    /// </summary>
    public static class MsDbFun
    {
        /// <summary>
        /// Raises the year's number in pTable by pStep and returns the new number; a year with no
        /// row yet gets one, starting from pStep. pOption is kept for the callers' signature.
        /// </summary>
        public static int GetDbTableYearInc(string pTable, string pYearField, int pYear, string pNoField, int pStep, bool pOption, ref SqlConnection pConnection, ref SqlTransaction pTransaction)
        {
            SqlConnection connection = pConnection;
            SqlTransaction transaction = pTransaction;
            Func<string, SqlCommand> command = sql =>
            {
                SqlCommand ret = new SqlCommand(sql, connection, transaction);
                ret.Parameters.Add(new SqlParameter("@Year", pYear));
                ret.Parameters.Add(new SqlParameter("@Step", pStep));
                return ret;
            };
            using (SqlCommand update = command("UPDATE " + pTable + " SET " + pNoField + " = " + pNoField + " + @Step WHERE " + pYearField + " = @Year"))
            {
                if (update.ExecuteNonQuery() == 0)
                {
                    using (SqlCommand insert = command("INSERT INTO " + pTable + " (" + pYearField + ", " + pNoField + ") VALUES (@Year, @Step)"))
                    {
                        insert.ExecuteNonQuery();
                    }
                }
            }
            using (SqlCommand select = command("SELECT " + pNoField + " FROM " + pTable + " WHERE " + pYearField + " = @Year"))
            {
                return Convert.ToInt32(select.ExecuteScalar());
            }
        }
    }
}
