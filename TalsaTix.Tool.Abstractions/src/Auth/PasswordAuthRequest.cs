/*
 * Names a domain and user with the password given both as a SecureString and as a raw string.
 */
namespace TalsaTix.Tool.Abstractions.Auth
{
    using System.Security;

    public class PasswordAuthRequest
    {
        public string DomainName { get; set; }

        public string UserName { get; set; }

        public SecureString Password { get; set; }

        public string RawPassword { get; set; }
    }
}
