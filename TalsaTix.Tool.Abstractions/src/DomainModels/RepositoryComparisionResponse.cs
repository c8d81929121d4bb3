/*
 * Holds two lists of PageDetailsResponse pages, LHRepositoryPages and RHRepositoryPages, one for
 * each repository being compared.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    using System.Collections.Generic;

    public class RepositoryComparisionResponse
    {
        public IEnumerable<PageDetailsResponse> LHRepositoryPages { get; set; }
        public IEnumerable<PageDetailsResponse> RHRepositoryPages { get; set; }
    }
}
