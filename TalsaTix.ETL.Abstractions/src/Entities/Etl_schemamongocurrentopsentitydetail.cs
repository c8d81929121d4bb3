/*
 * Holds one detail row for a schema entity as EF Core columns, linked to ETL_schemaentity through
 * SchemaEntityId and the schemaentity navigation. Its fields cover an operation's identity values,
 * timing, lock and wait state, copy and oplog progress, and status. Every value is a string,
 * including counters, durations and flags such as IsActive and KillPending, so readers must parse
 * them, and nothing here checks their format. Each [Column] attribute fixes its column name apart
 * from the property name; IsDeleted is the only bool and is mapped by convention.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class Etl_schemamongocurrentopsentitydetail : BaseEntity
    {
        /// <summary>
        /// By EF Core convention the single int key is generated on insert unless configured
        /// otherwise, so new rows leave it at 0.
        /// </summary>
        [Key]
        [Column("SchemaMongoCurrentOpsEntityDetailId")]
        public int SchemaMongoCurrentOpsEntityDetailId { get; set; }

        /// <summary>
        /// Names the schemaentity navigation, so EF uses this int as the foreign key for that link;
        /// a row can be attached by setting either one.
        /// </summary>
        [ForeignKey("schemaentity")]
        public int SchemaEntityId { get; set; }
        public virtual ETL_schemaentity schemaentity { get; set; }

        [Column("Type")]
        public string Type { get; set; }

        [Column("Host")]
        public string Host { get; set; }

        [Column("Description")]
        public string Description { get; set; }

        [Column("ConnectionID")]
        public string ConnectionID { get; set; }

        [Column("Client")]
        public string Client { get; set; }

        [Column("AppName")]
        public string AppName { get; set; }

        [Column("ClientMetaData")]
        public string ClientMetaData { get; set; }

        /// <summary>
        /// IsActive and KillPending are strings, not bools, so a check like IsActive == "true"
        /// depends on the exact text the writer stored, including its case.
        /// </summary>
        [Column("IsActive")]
        public string IsActive { get; set; }

        [Column("CurrentOpTime")]
        public string CurrentOpTime { get; set; }

        [Column("EffectiveUsers")]
        public string EffectiveUsers { get; set; }

        [Column("OPID")]
        public string OPID { get; set; }

        [Column("LSID")]
        public string LSID { get; set; }

        [Column("RunningSeconds")]
        public string RunningSeconds { get; set; }

        [Column("RunningMicroSeconds")]
        public string RunningMicroSeconds { get; set; }

        [Column("OP")]
        public string OP { get; set; }

        [Column("NS")]
        public string NS { get; set; }

        [Column("Command")]
        public string Command { get; set; }

        [Column("PlanSummary")]
        public string PlanSummary { get; set; }

        [Column("Cursor")]
        public string Cursor { get; set; }

        [Column("MSG")]
        public string MSG { get; set; }

        [Column("Progress")]
        public string Progress { get; set; }

        [Column("KillPending")]
        public string KillPending { get; set; }

        [Column("NumYields")]
        public string NumYields { get; set; }

        [Column("DataThroughputLastSecond")]
        public string DataThroughputLastSecond { get; set; }

        [Column("DataThroughputAverage")]
        public string DataThroughputAverage { get; set; }

        [Column("WaitingForLatch")]
        public string WaitingForLatch { get; set; }

        [Column("Locks")]
        public string Locks { get; set; }

        [Column("WaitingForLock")]
        public string WaitingForLock { get; set; }

        [Column("LockStats")]
        public string LockStats { get; set; }

        [Column("WaitingForFlowControl")]
        public string WaitingForFlowControl { get; set; }

        [Column("RemainingOperationTimeEstimated")]
        public string RemainingOperationTimeEstimated { get; set; }

        /// <summary>
        /// Copy progress values such as ApproxDocumentsToCopy and DocumentsCopied are strings, so a
        /// percentage needs both parsed first. For example, "200" and "50" give 25 percent, and a
        /// "0" total must be handled before dividing.
        /// </summary>
        [Column("ApproxDocumentsToCopy")]
        public string ApproxDocumentsToCopy { get; set; }

        [Column("DocumentsCopied")]
        public string DocumentsCopied { get; set; }

        [Column("ApproxBytesToCopy")]
        public string ApproxBytesToCopy { get; set; }

        [Column("BytesCopied")]
        public string BytesCopied { get; set; }

        [Column("TotalCopyTimeElapsed")]
        public string TotalCopyTimeElapsed { get; set; }

        [Column("OplogEntriesFetched")]
        public string OplogEntriesFetched { get; set; }

        [Column("OplogEntriesApplied")]
        public string OplogEntriesApplied { get; set; }

        [Column("TotalApplyTimeElapsed")]
        public string TotalApplyTimeElapsed { get; set; }

        [Column("CountWritesDuringCriticalSection")]
        public string CountWritesDuringCriticalSection { get; set; }

        [Column("TotalCriticalSectionTimeElapsed")]
        public string TotalCriticalSectionTimeElapsed { get; set; }

        [Column("DonorState")]
        public string DonorState { get; set; }

        [Column("RecipientState")]
        public string RecipientState { get; set; }

        [Column("CoordinatorState")]
        public string CoordinatorState { get; set; }

        [Column("OpStatus")]
        public string OpStatus { get; set; }

        [Column("FlowControlStats")]
        public string FlowControlStats { get; set; }

        [Column("TotalOperationTimeElapsed")]
        public string TotalOperationTimeElapsed { get; set; }

        [Column("FsyncLock")]
        public string FsyncLock { get; set; }

        [Column("Info")]
        public string Info { get; set; }

        [Column("Ok")]
        public string Ok { get; set; }

        /// <summary>
        /// IsSelected is text while IsDeleted is a bool, so set and compare IsSelected as a string.
        /// </summary>
        [Column("IsSelected")]
        public string IsSelected { get; set; }

        /// <summary>
        /// With no [Column] attribute, EF Core maps this by convention to a column named IsDeleted,
        /// so renaming it changes the expected column.
        /// </summary>
        public bool IsDeleted { get; set; }

       
    }
}
