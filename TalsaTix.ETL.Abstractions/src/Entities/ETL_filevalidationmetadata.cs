/*
 * Entity linking a file validation, through ValidationId and the testfilevalidation navigation, to
 * a connection id; here ConnectionId is an int with no navigation.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_filevalidationmetadata: BaseEntity
    {
        [Key]
        [Column("Id")]
        public int Id { get; set; }
        [ForeignKey("testfilevalidation")]
        public int ValidationId { get; set; }
        public virtual ETL_filevalidationdetail testfilevalidation { get; set; }
        [Column("ConnectionId")]
        public int ConnectionId { get; set; }
    }
}
