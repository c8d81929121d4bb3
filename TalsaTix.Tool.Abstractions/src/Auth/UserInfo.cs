/*
 * A user name with its group names, the input for building a principal.
 */
namespace TalsaTix.Tool.Abstractions.Auth
{
    public class UserInfo
    {
        public string UserName { get; set; }

        public string[] Groups { get; set; }
    }
}
