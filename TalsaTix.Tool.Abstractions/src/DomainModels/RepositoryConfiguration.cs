/*
 * Connection settings for a version repository: tool version name, URL, user name, password and
 * framework path.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    public class RepositoryConfiguration
    {
        public string ToolVersionName { get; set; }
        public string Url { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string FrameworkPath { get; set; }
    }
}
