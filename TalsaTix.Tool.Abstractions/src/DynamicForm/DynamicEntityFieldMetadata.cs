/*
 * Describes one field of a dynamically built form or grid, covering its key, type, labels,
 * validation rules and display hints. IgnoreGridField and IgnoreFormField are independent, so a
 * field can be kept out of one view and shown in the other.
 */
using System;

namespace TalsaTix.Tool.Abstractions.DynamicForm
{
    public class DynamicEntityFieldMetadata
    {
        public string Type { get; set; }
        public string DataType { get; set; }
        public string Key { get; set; }
        public bool IsKeyField { get; set; }
        public bool IsUiDisplayKeyField { get; set; }
        public string Label { get; set; }
        public string Title { get; set; }
        public bool Required { get; set; }
        public string Pattern { get; set; }
        /// <summary>
        /// Maxlength is nullable, so null means no limit was given, which is distinct from zero.
        /// </summary>
        public int? Maxlength { get; set; }
        /// <summary>
        /// Order is a plain int with no uniqueness check.
        /// </summary>
        public int Order { get; set; }
        public bool IgnoreGridField { get; set; }
        public bool IgnoreFormField { get; set; }
        public string UiHint { get; set; }
        public string DisplayFormat { get; set; }
    }
}
