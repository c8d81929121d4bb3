/*
 * Links a table id and name to a source connection, which is stored as a string.
 */
using TalsaTix.ETL.Abstractions.DomainModels;

namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class TableNameInformation

    {
        public int TableId { get; set; }
        public string sourceConnection { get; set; }

        public string TableName { get; set; }


    }

}
