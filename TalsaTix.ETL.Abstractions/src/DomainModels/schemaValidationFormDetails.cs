/*
 * Holds one column's schema details for a table, keeping data type, length and nullability all as
 * strings.
 */
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions.CustomAttributes;


namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class schemaValidationFormDetails
    {
        public int Id { get; set; }
        public int TableId { get; set; }
        public string sourceConnection { get; set; }

        public string PropHie { get; set; }

        public string TableName { get; set; }
        public string ColumnName { get; set; }
        /// <summary>
        /// ColumnName and OriginalColumnName are independent, so setting one leaves the other as it
        /// was.
        /// </summary>
        public string OriginalColumnName { get; set; }


        public string DataType { get; set; }
        public string Length { get; set; }

        public string IsNull { get; set; }

        public string Constraints { get; set; }

    }
}
