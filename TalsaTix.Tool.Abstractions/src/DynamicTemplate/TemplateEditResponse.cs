namespace TalsaTix.Tool.Abstractions.DynamicTemplate
{
    using System.Collections.Generic;

    /// <summary>
    /// A saved form for editing: the layout of its template and its values keyed by field or table
    /// column name, shaped as Save and Update take them in "data" (a text, a list for several
    /// values, a list of {"ColumnContent": value} rows for a table column).
    /// </summary>
    public class TemplateEditResponse
    {
        public long TemplateId { get; set; }
        public long TemplateFormId { get; set; }
        public string TemplateJson { get; set; }
        public Dictionary<string, object> Data { get; set; }
    }
}
