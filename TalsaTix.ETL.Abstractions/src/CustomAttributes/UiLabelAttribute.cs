/*
 * Defines an attribute holding one label string, set by the constructor and read back through
 * Label.
 */
using System;

namespace TalsaTix.ETL.Abstractions.CustomAttributes
{
    public class UiLabelAttribute : Attribute
    {
        private readonly string _label;

        public UiLabelAttribute(string label)
        {
            _label = label;
        }

        public string Label => _label;
    }
}
