using System;
using System.Configuration;

namespace TalsaTix.Tool.Infrastructure.Configuration
{
    /// <summary>
    /// Reads the tool's settings from the appSettings section of the application's configuration.
    /// </summary>
    public static class EvlemexEtlToolConfigSection
    {
        /// <summary>
        /// The value of the key, converted to the type of the default; the default when the key is absent.
        /// </summary>
        public static T ReadSettingsValue<T>(string key, T defaultValue)
        {
            var value = ConfigurationManager.AppSettings[key];
            return string.IsNullOrEmpty(value) ? defaultValue : (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
