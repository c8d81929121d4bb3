/*
 * Exposes appSettings entries from the configuration file as typed properties. Nothing is cached:
 * each property get reads ConfigurationManager again. Strings come back unchanged, or null when
 * the key is absent; integers are parsed on every read; flags are exact string comparisons.
 */
namespace TalsaTix.Tool.Api.Context
{
    using System.Configuration;

    using TalsaTix.Tool.Abstractions;

    public class SettingsProvider : ISettingsProvider
    {
        public int CacheDurationInMinutes
        {
            get
            {
                // int.Parse throws ArgumentNullException if the key is missing and FormatException
                // for text such as "30m"; "30" yields 30.
                var result = int.Parse(ConfigurationManager.AppSettings["CacheDurationInMinutes"]);
                return result;
            }
        }

        public bool EnableUserImpersonationForTest
        {
            // Case-sensitive match: only "yes" enables it; "Yes", "true" or a missing key all
            // yield false.
            get { return ConfigurationManager.AppSettings["EnableUserImpersonationForTest"] == "yes"; }
        }

        public bool PropagateErrorDetailToClient
        {
            get { return ConfigurationManager.AppSettings["PropagateErrorDetailToClient"] == "yes"; }
        }

        public string ApiAuthorizationTokenKeyname
        {
            // Property and key names differ: this reads the AuthorizationTokenKeyName key.
            get { return ConfigurationManager.AppSettings["AuthorizationTokenKeyName"]; }
        }

        public string TradeIndexEntryFields
        {
            get { return ConfigurationManager.AppSettings["BloombergFieldsTradeEntry"]; }
        }

        public string DailyRiskSummaryIndexFields
        {
            get { return ConfigurationManager.AppSettings["BloombergFieldsForDailyRiskSummary"]; }
        }

        public int SessionTimeoutInMinutes
        {
            get
            {
                // Parsed like CacheDurationInMinutes, with the same exceptions on a missing or
                // non-numeric value.
                var result = int.Parse(ConfigurationManager.AppSettings["SessionTimeoutInMinutes"]);
                return result;
            }
        }

        public string EnvironmentName
        {
            get
            {
                return ConfigurationManager.AppSettings["Environment"];
            }
        }
        public string EmailPassword
        {
            get
            {
                return ConfigurationManager.AppSettings["EmailPassword"];
            }
        }

        public string SotfSampleFilePath
        {
            get
            {
                return ConfigurationManager.AppSettings["SotfSampleFilePath"];
            }
        }

        public bool UseLdapAuthentication
        {
            get
            {
                // Unlike the other flags, this one expects the exact text "true", not "yes".
                return ConfigurationManager.AppSettings["UseLDAPAuthentication"] == "true";
            }
        }
        /// <summary>
        /// The LDAP connection and group properties return the raw configured strings; no format is
        /// checked here.
        /// </summary>
        public string EvlemexIndiaLdapConnection
        {
            get
            {
                return ConfigurationManager.AppSettings["EvlemexIndiaLDAPConnection"];
            }
        }
        public string LdapGroupName
        {
            get
            {
                return ConfigurationManager.AppSettings["LDAPGroupName"];
            }
        }
        public string EvlemexHydLdapConnection
        {
            get
            {
                return ConfigurationManager.AppSettings["EvlemexHydLDAPConnection"];
            }
        }
        public string EvlemexUsLdapConnection
        {
            get
            {
                return ConfigurationManager.AppSettings["EvlemexUS_LDAPConnection"];
            }
        }
    }
}
