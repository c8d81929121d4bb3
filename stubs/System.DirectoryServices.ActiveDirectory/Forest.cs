// Stand-in for System.DirectoryServices.ActiveDirectory.Forest, Domain and DomainCollection, whose
// Mono copies throw NotImplementedException. Compiled into TalsaTix.Tool.Core (a type in the
// compilation takes precedence over Mono's). A plain stand-in: no Active Directory forest is
// rebuilt; the current forest holds the machine's own DNS domain, if it has one.
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace System.DirectoryServices.ActiveDirectory
{
    public class Forest
    {
        private Forest(DomainCollection domains)
        {
            Domains = domains;
        }

        public DomainCollection Domains { get; }

        public static Forest GetCurrentForest()
        {
            var domainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            var domains = new List<Domain>();
            // Linux reports "(none)" for a machine without a domain.
            if (!string.IsNullOrEmpty(domainName) && domainName != "(none)")
                domains.Add(new Domain(domainName));
            return new Forest(new DomainCollection(domains));
        }
    }

    public class Domain
    {
        internal Domain(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class DomainCollection : IEnumerable
    {
        private readonly List<Domain> _domains;

        internal DomainCollection(List<Domain> domains)
        {
            _domains = domains;
        }

        public IEnumerator GetEnumerator() => _domains.GetEnumerator();
    }
}
