/*
 * Entity for a per-database record that pairs a label with a value and a CreatedOn time. Each
 * property is bound to its column by a Column attribute, and Id is the key.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_DatabaseEvent: BaseEntity
    {
        [Key]
        [Column("Id")]
        public int Id { get; set; }
        [Column("DataBaseName")]
        public string DataBaseName { get; set; }
        [Column("label")]
        public string label { get; set; }
        [Column("value")]
        public string value { get; set; }
        [Column("CreatedOn")]
        public DateTime CreatedOn { get; set; }

    }
}
