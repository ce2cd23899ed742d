// Stand-in for SQL Server's client provider factory, registered by a calling program under the
// provider name that it gives the repository.
using System.Data.Common;

namespace System.Data.SqlClient
{
    public sealed class SqlClientFactory : DbProviderFactory
    {
        public static readonly SqlClientFactory Instance = new SqlClientFactory();

        public override DbConnection CreateConnection() => new SqlConnection();
    }
}
