/*
 * Defines a data-free marker attribute, and no AttributeUsage limits its targets.
 */
using System;

namespace TalsaTix.ETL.Abstractions.CustomAttributes
{
    public class UiReadOnlyAttribute : Attribute
    {
        public UiReadOnlyAttribute()
        {
        }
    }
}
