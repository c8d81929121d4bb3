/*
 * Gathers the fields a validation request may carry into one settable class, covering files,
 * tables, schemas, mappings and columns, and adds three small types for column pairs, column rules
 * and table mappings. The nested arrays stay null until assigned, so readers have to handle null
 * as well as empty.
 */
using System.ComponentModel.DataAnnotations;
using TalsaTix.ETL.Abstractions.CustomAttributes;
using TalsaTix.Tool.Abstractions.DomainModels;


namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class ValidationInformation
    {
        public int ModelId { get; set; }
        public int FileValidationId { get; set; }
        public int schemaValidationId { get; set; }
        public int Id { get; set; }
        public int ProjectId { get; set; }
        public int DataSource { get; set; }
        /// <summary>
        /// Several names repeat with only their case changed: ValidationId and validationId, path
        /// and Path, sourceConnection and SourceConnection. Each pair is two unrelated properties,
        /// so a value set through one spelling is not visible through the other.
        /// </summary>
        public int ValidationId { get; set; }
        public int ForeignId { get; set; }
        public string ValidationType { get; set; }
        public string Folder { get; set; }
        public string FileAndTableName { get; set; }
        public int FilePathDetailsId { get; set; }
        public bool IsSelected { get; set; }
        public int FileTableDetailsId { get; set; }
        public string path { get; set; }
        public string FileName { get; set; }
        public string CaseId { get; set; }
        public string sourceDataSource { get; set; }
        public string targetDataSource { get; set; }
        public string CaseName { get; set; }
        public string TestCaseId { get; set; }
        public string TestCaseName { get; set; }
        /// <summary>
        /// TableId is a string here, while TableNameInformation and schemaValidationFormDetails
        /// type it as int, so moving an id between them needs a conversion.
        /// </summary>
        public string TableId { get; set; }
        public string TableName { get; set; }
        public int SourceId { get; set; }
        public int TargetId { get; set; }
        /// <summary>
        /// source and target are ints here, whereas Column_name and Table_Mapping hold source and
        /// target as strings.
        /// </summary>
        public int source { get; set; }

        public string columnValidation { get; set; }
        public string Path { get; set; }
        public string validationRule { get; set; }

        public int target { get; set; }
        public int sourceConnection { get; set; }
        public int TargetConnection { get; set; }
        public string ConnectionId { get; set; }
        public int validationId { get; set; }

        public int SourceConnection { get; set; }

        public string MappingName { get; set; }

        public string MappingType { get; set; }
        public string SourceTableName { get; set; }
        public string TargetTableName { get; set; }
        public string SourceColumns { get; set; }
        public string TargetColumns { get; set; }
        public string SourceQuery { get; set; }
        public string TargetQuery { get; set; }
        public string TargetConstraints { get; set; }
        public string SourceConstraints { get; set; }
        public bool caseSensitive { get; set; }
        public string SourceConnectionName { get; set; }
        public string TargetConnectionName { get; set; }

		public string Entity { get; set; }

        /// <summary>
        /// Named the same as its element type Column_name, which C# permits.
        /// </summary>
        public Column_name[] Column_name { get; set; }

        public Table_Mapping[] table_Mappings { get; set; }

        public SchemaEntity[] SchemaEntity { get; set; }

        public ColumnValidationData[] ColumnValidationData { get; set; }



    }

    /// <summary>
    /// Holds one column pair twice over, once as Source_Column and Target_Column and once as source
    /// and target; the two pairs are independent properties.
    /// </summary>
    public class Column_name

    {
        public string Source_Column { get; set; }
        public string Target_Column { get; set; }

        public string source { get; set; }
        public string target { get; set; }


    }
    /// <summary>
    /// Holds one column's rule with a selection flag that defaults to false.
    /// </summary>
    public class ColumnValidationData

    {
        public string MappingName { get; set; }
        public string columnName { get; set; }
        public string validationRule { get; set; }

        public bool IsSelected { get; set; }


    }

    public class Table_Mapping

    {
        public string source { get; set; }
        public string target { get; set; }


    }


}
