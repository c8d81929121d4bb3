/*
 * One filter condition given by module, field, operator and value, with a logical operator string
 * beside it.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    public class ReportFilterDetail
    {
        public string ModuleName { get; set; }
        public string FieldName { get; set; }
        public string Operator { get; set; }
        public string Value { get; set; }
        public string LogicalOperator { get; set; }
    }
}
