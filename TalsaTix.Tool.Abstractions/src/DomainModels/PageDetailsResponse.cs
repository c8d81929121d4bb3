/*
 * Describes one page of a repository with its image name, its properties, its objects as
 * ObjectDetailsResponse items, a colour code, and creation and modification stamps.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// PageProperties holds a list of CustomObject.
    /// </summary>
    public class PageDetailsResponse
    {
        public long PageId { get; set; }
        public string PageName { get; set; }
        public string ImageName { get; set; }
        public long RepositoryId { get; set; }
        public object PageProperties { get; set; }
        /// <summary>
        /// Nests the page's objects, so one response carries the page together with everything on
        /// it.
        /// </summary>
        public IEnumerable<ObjectDetailsResponse> PageObjects { get; set; }
        public int ColorCode { get; set; }
        public long CreatedByUserId { get; set; }
        public DateTime CreatedDate { get; set; }
        public long ModifiedByUserId { get; set; }
        public string CreatedBy { get; set; }
        public string ModifiedBy { get; set; }
        public bool IsDeleted { get; set; }
    }
}
