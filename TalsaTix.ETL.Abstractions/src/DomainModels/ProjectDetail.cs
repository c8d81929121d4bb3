/*
 * Project record with name, type, methodology, client, active flag and optional start and end
 * dates that are null when unset. IsActiveDesc is a separate string, not derived from IsActive, so
 * the two can disagree.
 */
using System;

namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class ProjectDetail
    {
        public long ProjectId { get; set; }
        public string ProjectName { get; set; }
        public string ProjectType { get; set; }
        public string ProjectMethodology { get; set; }
        public string ClientName { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool IsActive { get; set; }
        public string IsActiveDesc { get; set; }
        public string CreatedBy { get; set; }
    }
}
