/*
 * Plain holder for database initialization settings, with GetDefault supplying the starting
 * values.
 */
using System;
using System.IO;
using System.Reflection;

namespace TalsaTix.Tool.Infrastructure
{
    public class EvlemexDbInitParams
    {
        public string DatabaseName { get; set; }

        public string ApplicationName { get; set; }

        public string DbServerName { get; set; }

        public string BaseReportsFolder { get; set; }

        public bool DatebaseUpdateRequired { get; set; }

        public string SqlScriptsPath { get; set; }

        public string DefaultAdminUserName { get; set; }

        internal static EvlemexDbInitParams GetDefault()
        {
            var defaultConfig = new EvlemexDbInitParams
            {
                DatabaseName = null,
                DbServerName = null,
                BaseReportsFolder = "/Evlemex",
                DatebaseUpdateRequired = false,
                SqlScriptsPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().EscapedCodeBase).LocalPath) + "\\sql",
                ApplicationName = "Automation Framework Management Tool",
                DefaultAdminUserName = "UserAdmin"
            };

            return defaultConfig;
        }
    }
}
