using System.Data;
using System.Data.SqlClient;

namespace ADO
{
    /// <summary>
    /// Runs SQL text on the module's database, whose connection string a calling program sets once at start.
    /// </summary>
    public static class DataBaseExt
    {
        public static string ConnectionString { get; set; }

        /// <summary>
        /// Runs the text with its parameters and returns the rows that it selects.
        /// </summary>
        public static DataTable SelectQueryData(string pSQL, SqlParameter[] pParameters)
        {
            DataTable ret = new DataTable();
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            using (SqlCommand command = new SqlCommand(pSQL, connection))
            {
                foreach (SqlParameter parameter in pParameters ?? new SqlParameter[0]) command.Parameters.Add(parameter);
                connection.Open();
                using (IDataReader reader = command.ExecuteReader())
                {
                    ret.Load(reader);
                }
            }
            return ret;
        }
    }
}
