/*
 * Holds a user name, a password and a domain name as plain strings.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    public class Credential
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string DomainName { get; set; }
    }
}
