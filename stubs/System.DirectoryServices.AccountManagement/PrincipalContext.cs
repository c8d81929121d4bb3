// Stands in for System.DirectoryServices.AccountManagement.PrincipalContext and ContextType
// (framework assembly System.DirectoryServices.AccountManagement, missing in Mono): the directory
// that principals are looked up in. A Domain context is the LDAP server (or domain) given as its
// name, searched from the given container (a distinguished name) or from the server's default root,
// through Mono's own System.DirectoryServices.
using System.Text;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Machine = 0,
        Domain = 1,
        ApplicationDirectory = 2,
    }

    public class PrincipalContext
    {
        public PrincipalContext(ContextType contextType, string name)
            : this(contextType, name, null)
        {
        }

        public PrincipalContext(ContextType contextType, string name, string container)
        {
            if (contextType == ContextType.Machine)
            {
                throw new NotSupportedException("The local machine's account store is not available here; use a Domain context.");
            }
            ContextType = contextType;
            Name = name;
            Container = container;
        }

        public ContextType ContextType { get; }
        public string Name { get; }
        public string Container { get; }

        // Searches below the context's root with an LDAP filter. Without a container, the root is
        // the server's default naming context (its domain), read from its RootDSE.
        internal DirectorySearcher CreateSearcher(string filter)
        {
            string root = Container;
            if (string.IsNullOrEmpty(root))
            {
                using (var rootDse = new DirectorySearcher(new DirectoryEntry("LDAP://" + Name), "(objectClass=*)",
                    new[] { "defaultNamingContext", "namingContexts" }, SearchScope.Base))
                {
                    var entry = rootDse.FindOne();
                    var naming = entry?.Properties["defaultNamingContext"];
                    if (naming == null || naming.Count == 0)
                    {
                        naming = entry?.Properties["namingContexts"];
                    }
                    root = naming != null && naming.Count > 0 ? naming[0].ToString() : string.Empty;
                }
            }
            return new DirectorySearcher(new DirectoryEntry("LDAP://" + Name + "/" + root), filter);
        }

        // Escapes a value for an LDAP filter (RFC 4515); with keepWildcards, '*' stays a wildcard.
        internal static string Escape(string value, bool keepWildcards)
        {
            var escaped = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': escaped.Append(@"\5c"); break;
                    case '(': escaped.Append(@"\28"); break;
                    case ')': escaped.Append(@"\29"); break;
                    case '\0': escaped.Append(@"\00"); break;
                    case '*': escaped.Append(keepWildcards ? "*" : @"\2a"); break;
                    default: escaped.Append(c); break;
                }
            }
            return escaped.ToString();
        }
    }
}
