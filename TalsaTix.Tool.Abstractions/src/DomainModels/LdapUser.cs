/*
 * Holds a user's login name, first name, last name and email address.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    public class LdapUser
    {
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
    }
}
