/*
 * Stores a user's report graph: a name and type, the SQL query it draws from, its axes, its
 * selected and available fields, a filter logic string, and visibility flags; its filter
 * conditions are UserReportFilterDetail rows keyed by GraphId.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    /// <summary>
    /// A saved report graph of one user; GraphYaxis, SelectedReportView and SelectedUserId hold
    /// comma-separated lists.
    /// </summary>
    public class UserReportGraphDetail : BaseEntity
    {
        [Key]
        public long GraphId { get; set; }

        [ForeignKey("User")]
        public long UserId { get; set; }
        public virtual User User { get; set; }

        public string GraphName { get; set; }
        public string GraphType { get; set; }
        public string GraphSourceSqlQueryString { get; set; }
        public string GraphXaxis { get; set; }
        public string GraphYaxis { get; set; }
        public string SelectedField { get; set; }
        public string AvailableField { get; set; }
        public string FilterLogicString { get; set; }
        public string SelectedReportView { get; set; }
        public string SelectedUserId { get; set; }
        /// <summary>
        /// IsPublic, IsPrivate and IsDashboard are separate flags, so nothing in this entity keeps
        /// two of them from being set at once.
        /// </summary>
        public bool IsPublic { get; set; }
        public bool IsPrivate { get; set; }
        public bool IsDashboard { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
    }
}
