/*
 * Defines string constants for dynamic form field kinds and display formats, and a generic CRUD
 * contract whose entity type must derive from BaseAbstractEntity and which also supplies
 * DynamicEntityMetadata.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System;
using System.Collections.Generic;

namespace TalsaTix.ETL.Abstractions.DynamicForm
{
    /// <summary>
    /// The values are plain string tokens; the two number entries hold names rather than format
    /// patterns, with the intended output shown beside them.
    /// </summary>
    public static class DisplayFormat
    {
        public const string DateTime_mmddyyyyAmPm = "MM/DD/YYYY h:mm:ss a";
        public const string DateTime_mmddyyyy = "MM/DD/YYYY";
        public const string DateTime_ddmmyyyyAmPm = "DD/MM/YYYY h:mm:ss a";
        public const string DateTime_ddmmyyyy = "DD/MM/YYYY";

        public const string Boolean_YesNo = "YN";
        public const string Boolean_TrueFalseUpperCase = "TF";

        public const string Number_ThousandSeparator = "ThousandSeparatorFormat"; //eg: 30,000
        public const string Decimal_ThousandSeparator = "DecimalThousandSeparatorFormat";//eg: 30,000.00
    }

    public static class DynamicFieldTypes
    {
        public const string FieldTextbox = "FieldTextbox";
        public const string FieldTextarea = "FieldTextarea";
        public const string FieldReadonly = "FieldReadonly";
        public const string FieldHidden = "FieldHidden";
        public const string FieldDatepicker = "FieldDatepicker"; //use DisplayFormat for DateTime
        public const string FieldDropdown = "FieldDropdown";
        public const string FieldBooleanDropdown = "FieldBooleanDropdown"; //use DisplayFormat for boolean value and boolean model value
        public const string FieldLookupDropdown = "FieldLookupDropdown";
    }

    public interface IDynamicEntityCrudService<T> where T : BaseAbstractEntity
    {
        IEnumerable<T> GetAll();

        DynamicEntityMetadata GetEntityMetadata();

        T Add(T entity);

        T Update(T entity);

        /// <summary>
        /// Get accepts an object key while Delete takes an int, so a key used with Get must also be
        /// an int before the same entity can be deleted.
        /// </summary>
        T Get(object id);

        bool Delete(int id);
    }
}
