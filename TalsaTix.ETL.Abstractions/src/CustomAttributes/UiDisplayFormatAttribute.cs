/*
 * Defines an attribute holding one display-format string; the private setter leaves the
 * constructor as its only writer.
 */
using System;

namespace TalsaTix.ETL.Abstractions.CustomAttributes
{
    public class UiDisplayFormatAttribute : Attribute
    {
        public string DisplayFormat { get; private set; }

        public UiDisplayFormatAttribute(string displayFormat)
        {
            DisplayFormat = displayFormat;
        }
    }
}
