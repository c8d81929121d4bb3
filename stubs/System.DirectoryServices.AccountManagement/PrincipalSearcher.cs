// Stands in for System.DirectoryServices.AccountManagement.PrincipalSearcher and
// PrincipalSearchResult<T> (framework assembly System.DirectoryServices.AccountManagement, missing in
// Mono): finds the users that match a query-by-example UserPrincipal, in its context. The search
// runs when the result is enumerated.
using System.Collections;
using System.Collections.Generic;

namespace System.DirectoryServices.AccountManagement
{
    public class PrincipalSearcher
    {
        public PrincipalSearcher(Principal queryFilter)
        {
            QueryFilter = queryFilter;
        }

        public Principal QueryFilter { get; set; }

        public PrincipalSearchResult<Principal> FindAll()
        {
            var query = QueryFilter;
            if (query == null)
            {
                throw new InvalidOperationException("A QueryFilter must be set before searching.");
            }
            string filter = "(&" + UserPrincipal.UserFilter + string.Concat(query.FilterTerms()) + ")";
            return new PrincipalSearchResult<Principal>(() => UserPrincipal.Search(query.Context, filter, r => new UserPrincipal(query.Context, r)));
        }
    }

    public class PrincipalSearchResult<T> : IEnumerable<T>
    {
        private readonly Func<IEnumerable<T>> _search;

        internal PrincipalSearchResult(Func<IEnumerable<T>> search)
        {
            _search = search;
        }

        public IEnumerator<T> GetEnumerator() => _search().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
