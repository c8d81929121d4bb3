namespace TalsaTix.Tool.Abstractions
{
    using System.Data.SqlClient;
    using System.Security;

    using TalsaTix.Tool.Abstractions.CustomAttributes;

    /// <summary>
    /// Service to test database connection
    /// </summary>
    public interface IDatabaseConnectionTester
    {
        /// <summary>
        /// Determines whether [is database connection is impersonated] is successful with given parameters.
        /// </summary>
        /// <param name="databaseServer">The database server.</param>
        /// <param name="database">The database.</param>
        /// <param name="domain">The domain.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <returns>Return connection response object</returns>
        ConnectionResponse CanConnectWithImpersonation(
            string databaseServer,
            string database,
            string domain,
            string userName,
            SecureString password);

        /// <summary>
        /// Determines whether [can connect with integrated security].
        /// </summary>
        /// <param name="databaseServer">The database server.</param>
        /// <param name="database">The database.</param>
        /// <returns>Return connection response object</returns>
        ConnectionResponse CanConnectWithIntegratedSecurity(string databaseServer, string database);

        /// <summary>
        /// Determines whether [can connect with sql authentication] [the specified database server].
        /// </summary>
        /// <param name="databaseServer">The database server.</param>
        /// <param name="database">The database.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <returns>Return connection response object</returns>
        ConnectionResponse CanConnectWithSqlAuthentication(
            string databaseServer,
            string database,
            string userName,
            SecureString password);

        /// <summary>
        /// Determines whether [is database exists] [the specified database server].
        /// </summary>
        /// <param name="databaseServer">The database server.</param>
        /// <param name="databaseName">Name of the database.</param>
        /// <returns><c>true</c> if [is database exists] [the specified database server]; otherwise, <c>false</c>.</returns>
        bool DatabaseExists(string databaseServer, string databaseName);
    }
}
