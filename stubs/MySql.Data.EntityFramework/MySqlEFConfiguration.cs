// Stand-in for the MySQL EF6 provider package (MySql.Data.EntityFramework), written for this project:
// code-based registration of the provider, and a connection factory for raw connection strings.
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using MySql.Data.MySqlClient;

namespace MySql.Data.EntityFramework
{
    public class MySqlEFConfiguration : DbConfiguration
    {
        public MySqlEFConfiguration()
        {
            SetProviderServices(MySqlProviderServices.ProviderInvariantName, MySqlProviderServices.Instance);
            SetProviderFactory(MySqlProviderServices.ProviderInvariantName, MySqlClientFactory.Instance);
            SetMigrationSqlGenerator(MySqlProviderServices.ProviderInvariantName, () => new MySqlMigrationSqlGenerator());
            SetDefaultConnectionFactory(new MySqlConnectionFactory());
        }
    }

    /// <summary>Makes a MySqlConnection when a context is given a connection string rather than a name.</summary>
    public class MySqlConnectionFactory : IDbConnectionFactory
    {
        public DbConnection CreateConnection(string nameOrConnectionString) => new MySqlConnection(nameOrConnectionString);
    }
}
