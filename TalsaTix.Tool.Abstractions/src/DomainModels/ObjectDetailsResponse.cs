/*
 * Describes one object with its page, its own and the page's image names, its properties, a colour
 * code, and creation and modification stamps.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    using System;

    /// <summary>
    /// ObjectProperties holds a list of CustomObject.
    /// </summary>
    public class ObjectDetailsResponse
    {
        public long ObjectId { get; set; }
        public string ObjectName { get; set; }
        public long PageId { get; set; }
        public string PageName { get; set; }
        public string ImageName { get; set; }
        public string ObjectImageName { get; set; }
        public object ObjectProperties { get; set; }
        public int ColorCode { get; set; }
        public long CreatedByUserId { get; set; }
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// Only a user id marks the last change; no modified date is carried.
        /// </summary>
        public long ModifiedByUserId { get; set; }
        public string CreatedBy { get; set; }
        public string ModifiedBy { get; set; }
        public bool IsDeleted { get; set; }
    }
}
