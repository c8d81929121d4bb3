/*
 * Holds named display-format keys for dynamic form fields: date patterns in month-first and
 * day-first order, each with or without a time part, plus short codes for boolean and
 * thousand-separated number output.
 */
namespace TalsaTix.Tool.Abstractions.DynamicForm
{
    public static class DisplayFormat
    {
        public const string DateTime_mmddyyyyAmPm = "MM/DD/YYYY h:mm:ss a";
        public const string DateTime_mmddyyyy = "MM/DD/YYYY";
        
        public const string DateTime_ddmmyyyyAmPm = "DD/MM/YYYY h:mm:ss a";
        public const string DateTime_ddmmyyyy = "DD/MM/YYYY";
        public const string Boolean_YesNo = "YN";
        public const string Boolean_TrueFalseUpperCase = "TF";
        public const string Number_ThousandSeparator = "ThousandSeparatorFormat";
        public const string Decimal_ThousandSeparator = "DecimalThousandSeparatorFormat";
    }
}
