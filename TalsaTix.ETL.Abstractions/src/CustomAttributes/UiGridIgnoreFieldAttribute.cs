/*
 * Defines a data-free marker attribute that can go on any target, since it declares no
 * AttributeUsage.
 */
using System;

namespace TalsaTix.ETL.Abstractions.CustomAttributes
{
    public class UiGridIgnoreFieldAttribute : Attribute
    {
        public UiGridIgnoreFieldAttribute()
        {
        }
    }
}
