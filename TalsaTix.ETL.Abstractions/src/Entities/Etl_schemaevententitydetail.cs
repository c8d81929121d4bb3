/*
 * Holds one event detail row for a schema entity as EF Core columns, keyed by an int id and linked
 * to ETL_schemaentity through SchemaEntityId and the schemaentity navigation. Schedule values such
 * as ExecuteAt, Starts, Ends and IntervalValue are all strings, so any date or number parsing
 * happens in the code that reads them.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class Etl_schemaevententitydetail : BaseEntity
    {
        [Key]
        [Column("SchemaEventEntityDetailId")]
        public int SchemaEventEntityDetailId { get; set; }

        [ForeignKey("schemaentity")]
        public int SchemaEntityId { get; set; }
        /// <summary>
        /// Marked virtual so EF Core lazy-loading proxies, when enabled, can load it on access;
        /// otherwise it is null unless it was included in the query or is already tracked.
        /// </summary>
        public virtual ETL_schemaentity schemaentity { get; set; }

        /// <summary>
        /// The property and column are both spelled EvenSchema, so a rename must keep the [Column]
        /// value matching the existing database column.
        /// </summary>
        [Column("EvenSchema")]
        public string EvenSchema { get; set; }

        [Column("Definer")]
        public string Definer { get; set; }

        [Column("TimeZone")]
        public string TimeZone { get; set; }

        [Column("EventBody")]
        public string EventBody { get; set; }

        [Column("EventDefinition")]
        public string EventDefinition { get; set; }

        [Column("EventType")]
        public string EventType { get; set; }

        [Column("ExecuteAt")]
        public string ExecuteAt { get; set; }

        [Column("IntervalValue")]
        public string IntervalValue { get; set; }

        [Column("IntervalField")]
        public string IntervalField { get; set; }

        [Column("SqlMode")]
        public string SqlMode { get; set; }

        [Column("Starts")]
        public string Starts { get; set; }

        [Column("Ends")]
        public string Ends { get; set; }

        [Column("Status")]
        public string Status { get; set; }

        [Column("OnCompletion")]
        public string OnCompletion { get; set; }

        [Column("Filter")]
        public string Filter { get; set; }

        [Column("IsSelected")]
        public string IsSelected { get; set; }

        [Column("IsDeleted")]
        public bool IsDeleted { get; set; }

      

       
    }
}
