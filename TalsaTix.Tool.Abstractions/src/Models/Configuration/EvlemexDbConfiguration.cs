namespace TalsaTix.Tool.Abstractions.Models.Configuration
{
    /// <summary>
    /// Database initialisation settings read from the application's configuration.
    /// </summary>
    public class EvlemexDbConfiguration
    {
        public string DatabaseName { get; set; }
        public string SqlScriptsPath { get; set; }
        public string DefaultAdminUserName { get; set; }
        public int DefaultClaimsCacheExpirationDays { get; set; }
    }
}
