/*
 * Groups the field descriptions of one dynamic entity under a title and a read-only flag. The list
 * is null until assigned.
 */
using System.Collections.Generic;

namespace TalsaTix.Tool.Abstractions.DynamicForm
{
    public class DynamicEntityMetadata
    {
        public string Title { get; set; }
        public bool IsUiReadOnly { get; set; }
        public List<DynamicEntityFieldMetadata> EntityFieldsMetadata { get; set; }
    }
}
