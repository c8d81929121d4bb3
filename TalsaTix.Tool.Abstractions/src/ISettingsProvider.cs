namespace TalsaTix.Tool.Abstractions
{
    using System.Diagnostics.CodeAnalysis;

    using TalsaTix.Tool.Abstractions.CustomAttributes;

    /// <summary>
    /// Settings provider to pull settings
    /// </summary>
    public interface ISettingsProvider
    {
        /// <summary>
        /// Gets the cache duration in minutes.
        /// </summary>
        /// <value>
        /// The cache duration in minutes.
        /// </value>
        int CacheDurationInMinutes { get;  }

        /// <summary>
        /// Gets a value indicating whether [enable user impersonation for test].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enable user impersonation for test]; otherwise, <c>false</c>.
        /// </value>
        bool EnableUserImpersonationForTest { get; }

        /// <summary>
        /// Gets a value indicating whether [propagate error detail to client].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [propagate error detail to client]; otherwise, <c>false</c>.
        /// </value>
        bool PropagateErrorDetailToClient { get; }

        /// <summary>
        /// Gets the name of the API authorization token keyname.
        /// </summary>
        /// <value>
        /// The name of the API authorization token keyname.
        /// </value>
        string ApiAuthorizationTokenKeyname { get; }

        /// <summary>
        /// Gets the session timeout in minutes.
        /// </summary>
        /// <value>
        /// The session timeout in minutes.
        /// </value>
        int SessionTimeoutInMinutes { get; }

        /// <summary>
        /// Gets the name of the environment.
        /// </summary>
        /// <value>
        /// The name of the environment.
        /// </value>
        string EnvironmentName { get; }

        /// <summary>
        /// Gets the email password.
        /// </summary>
        /// <value>
        /// The email password.
        /// </value>
        string EmailPassword { get; }

        /// <summary>
        /// Gets the sotf sample file path.
        /// </summary>
        /// <value>
        /// The sotf sample file path.
        /// </value>
        string SotfSampleFilePath { get; }

        /// <summary>
        /// Gets a value indicating whether [use LDAP authentication].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use LDAP authentication]; otherwise, <c>false</c>.
        /// </value>
        bool UseLdapAuthentication { get; }

        /// <summary>
        /// Gets the India LDAP connection.
        /// </summary>
        /// <value>
        /// The India LDAP connection.
        /// </value>
        string EvlemexIndiaLdapConnection { get; }

        /// <summary>
        /// Gets the name of the LDAP group.
        /// </summary>
        /// <value>
        /// The name of the LDAP group.
        /// </value>
        string LdapGroupName { get; }

        /// <summary>
        /// Gets the Hyderabad LDAP connection.
        /// </summary>
        /// <value>
        /// The Hyderabad LDAP connection.
        /// </value>
        string EvlemexHydLdapConnection { get; }

        /// <summary>
        /// Gets the US LDAP connection.
        /// </summary>
        /// <value>
        /// The US LDAP connection.
        /// </value>
        string EvlemexUsLdapConnection { get; }
    }
}
