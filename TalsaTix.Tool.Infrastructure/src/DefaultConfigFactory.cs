/*
 * Builds configuration objects from EvlemexEtlToolConfigSection settings, falling back to the
 * literal default given beside each key. Every call creates new objects, so each setting is read
 * again each time rather than cached.
 */
using TalsaTix.Tool.Abstractions.Models.Configuration;
using TalsaTix.Tool.Infrastructure.Configuration;
using System.Collections.Generic;

namespace TalsaTix.Tool.Infrastructure
{
    /// <summary>
    /// Used at Data models and Services as Default params
    /// </summary>
    public class DefaultConfigFactory
    {
        public static EvlemexDbConfiguration GetEvlemexDatabaseInitParams()
        {
            //Default configuration
            return new EvlemexDbConfiguration()
            {
                DatabaseName = EvlemexEtlToolConfigSection.ReadSettingsValue("DatabaseName", "Evlemex_AFMA_DB"),
                SqlScriptsPath = EvlemexEtlToolConfigSection.ReadSettingsValue("SqlScriptsPath", "AFMA_MySql_Scripts"),
                DefaultAdminUserName = EvlemexEtlToolConfigSection.ReadSettingsValue("DefaultAdminUserName", "EvlemexAdmin"),
                DefaultClaimsCacheExpirationDays = EvlemexEtlToolConfigSection.ReadSettingsValue("DefaultClaimsCacheExpirationDays", 5)
            };
        }

        /// <summary>
        /// The language ids 1 and 2 and the cultures en-US and ar-EG are fixed here; only the
        /// display names come from settings.
        /// </summary>
        public static IEnumerable<Language> GetEvlemexLanguages()
        {
            //Default configuration
            return new List<Language>()
            {
               new Language() { Id = 1, Name = EvlemexEtlToolConfigSection.ReadSettingsValue("DefaultLanguageName", "English"), Culture = "en-US" },
               new Language() { Id = 2, Name = EvlemexEtlToolConfigSection.ReadSettingsValue("DefaultLanguageName2", "Arabic"), Culture = "ar-EG" },
            };
        }

        /// <summary>
        /// This must stay the same as the Id 1 entry in GetEvlemexLanguages.
        /// </summary>
        public static Language GetDefaultLanguage() 
        {
            // Returns a fresh object rather than the first list entry, so it is never the same
            // reference as the Id 1 language that GetEvlemexLanguages returns.
            return new Language() { Id = 1, Name = EvlemexEtlToolConfigSection.ReadSettingsValue("DefaultLanguageName", "English"), Culture = "en-US" };
        }
    }  
}
