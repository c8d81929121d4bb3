/*
 * Names the field kinds a dynamic form can render, from text inputs to dropdowns; each constant's
 * value is identical to its own name, so callers compare against these strings rather than
 * literals.
 */
namespace TalsaTix.Tool.Abstractions.DynamicForm
{
    public static class DynamicFieldTypes
    {
        public const string FieldTextbox = "FieldTextbox";

        public const string FieldTextarea = "FieldTextarea";

        public const string FieldReadonly = "FieldReadonly";

        public const string FieldHidden = "FieldHidden";

        public const string FieldDatepicker = "FieldDatepicker";

        public const string FieldDropdown = "FieldDropdown";

        public const string FieldBooleanDropdown = "FieldBooleanDropdown";

        public const string FieldLookupDropdown = "FieldLookupDropdown";
    }
}
