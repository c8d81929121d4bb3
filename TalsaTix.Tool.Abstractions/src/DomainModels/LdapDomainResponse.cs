/*
 * Pairs an integer domain id with the domain's name.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    public class LdapDomainResponse
    {
        public int DomainId { get; set; }
        public string DomainName { get; set; }
    }
}
