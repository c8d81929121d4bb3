// Stands in for System.DirectoryServices.AccountManagement.Principal, UserPrincipal and
// GroupPrincipal (framework assembly System.DirectoryServices.AccountManagement, missing in Mono):
// directory users and groups, read from the LDAP entries found in a PrincipalContext. A new
// UserPrincipal(context) with some properties set is a query-by-example filter for PrincipalSearcher
// ("*" in a value is a wildcard).
using System.Collections.Generic;
using System.Linq;

namespace System.DirectoryServices.AccountManagement
{
    public abstract class Principal
    {
        private readonly DirectoryEntry _entry;

        protected Principal(PrincipalContext context)
        {
            Context = context;
        }

        internal Principal(PrincipalContext context, SearchResult result)
        {
            Context = context;
            // An entry of its own: the search's connection is closed when the search is disposed.
            _entry = new DirectoryEntry(result.Path);
            Name = Read(result, "name") ?? Read(result, "cn");
            SamAccountName = Read(result, "sAMAccountName");
            DistinguishedName = Read(result, "distinguishedName");
        }

        public PrincipalContext Context { get; }
        public string Name { get; private set; }
        public string SamAccountName { get; set; }
        internal string DistinguishedName { get; }

        public object GetUnderlyingObject()
        {
            if (_entry == null)
            {
                throw new InvalidOperationException("The principal has not been read from the directory.");
            }
            return _entry;
        }

        // The LDAP filter terms of the properties set on this principal used as a query filter.
        internal virtual IEnumerable<string> FilterTerms()
        {
            if (SamAccountName != null)
            {
                yield return "(sAMAccountName=" + PrincipalContext.Escape(SamAccountName, true) + ")";
            }
        }

        internal static string Read(SearchResult result, string property)
        {
            var values = result.Properties[property];
            return values != null && values.Count > 0 ? values[0]?.ToString() : null;
        }
    }

    public class UserPrincipal : Principal
    {
        internal const string UserFilter = "(objectCategory=person)(objectClass=user)";

        public UserPrincipal(PrincipalContext context)
            : base(context)
        {
        }

        internal UserPrincipal(PrincipalContext context, SearchResult result)
            : base(context, result)
        {
            EmailAddress = Read(result, "mail");
        }

        public string EmailAddress { get; set; }

        // Finds the user whose account name ("name" or "DOMAIN\name"), user principal name,
        // distinguished name or name is identityValue; null when there is none.
        public static UserPrincipal FindByIdentity(PrincipalContext context, string identityValue)
        {
            string account = identityValue.Substring(identityValue.IndexOf('\\') + 1);
            string filter = "(&" + UserFilter + "(|" +
                "(sAMAccountName=" + PrincipalContext.Escape(account, false) + ")" +
                "(userPrincipalName=" + PrincipalContext.Escape(identityValue, false) + ")" +
                "(distinguishedName=" + PrincipalContext.Escape(identityValue, false) + ")" +
                "(name=" + PrincipalContext.Escape(identityValue, false) + ")))";
            using (var searcher = context.CreateSearcher(filter))
            {
                var result = searcher.FindOne();
                return result == null ? null : new UserPrincipal(context, result);
            }
        }

        // The security groups the user belongs to, directly or through nested groups (Active
        // Directory's in-chain matching rule on the groups' member attribute).
        public PrincipalSearchResult<Principal> GetAuthorizationGroups()
        {
            string filter = "(&(objectClass=group)(groupType:1.2.840.113556.1.4.803:=2147483648)" +
                "(member:1.2.840.113556.1.4.1941:=" + PrincipalContext.Escape(DistinguishedName ?? string.Empty, false) + "))";
            return new PrincipalSearchResult<Principal>(() => Search(Context, filter, r => new GroupPrincipal(Context, r)));
        }

        internal override IEnumerable<string> FilterTerms()
        {
            foreach (var term in base.FilterTerms())
            {
                yield return term;
            }
            if (EmailAddress != null)
            {
                yield return "(mail=" + PrincipalContext.Escape(EmailAddress, true) + ")";
            }
        }

        internal static IEnumerable<Principal> Search(PrincipalContext context, string filter, Func<SearchResult, Principal> create)
        {
            using (var searcher = context.CreateSearcher(filter))
            using (var results = searcher.FindAll())
            {
                return results.Cast<SearchResult>().Select(create).ToList();
            }
        }
    }

    public class GroupPrincipal : Principal
    {
        internal GroupPrincipal(PrincipalContext context, SearchResult result)
            : base(context, result)
        {
        }
    }
}
