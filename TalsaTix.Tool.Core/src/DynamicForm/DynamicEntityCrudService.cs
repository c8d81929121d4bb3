/*
 * Exposes generic create, read, update and delete operations for any BaseAbstractEntity type
 * through the unit of work, plus a reflection-based description of the entity's properties for
 * building forms and grids. Each write fetches the repository for T, performs the change, then
 * calls Save followed by Commit on the shared unit of work. Reads skip Save and Commit.
 * GetEntityMetadata walks the public properties of T, turns their attributes into field metadata,
 * and refuses to return anything unless a key property and a display key property are both marked.
 */
using System.Collections.Generic;
using TalsaTix.Tool.Abstractions.Repositories;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.CustomAttributes;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using TalsaTix.Tool.Abstractions.DynamicForm;
using System;
using System.Text.RegularExpressions;
using TalsaTix.Tool.Abstractions.Entities;
using System.Reflection;

namespace TalsaTix.Tool.Core.DynamicForm
{
    /// <summary>
    /// Generic service bound to one entity type; every repository it uses comes from the injected
    /// unit of work, so its calls share that unit's transaction.
    /// </summary>
    public class DynamicEntityCrudService<T> : IDynamicEntityCrudService<T> where T : BaseAbstractEntity
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;

        public DynamicEntityCrudService(IUnitOfWork unitOfWork, ILogger logger)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
        }

        /// <summary>
        /// Inserts the entity, then saves and commits before returning the same instance that was
        /// passed in.
        /// </summary>
        public virtual T Add(T entity)
        {
            _logger.Debug("GenericEntityCrudService.Add method calling.");
            var genericRepository = _unitOfWork.GetRepository<T>();
            genericRepository.Insert(entity);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            _logger.Debug("GenericEntityCrudService.Add method called.");
            return entity;
        }

        /// <summary>
        /// Applies the changes through the repository and persists them with Save followed by
        /// Commit, returning the instance it was given.
        /// </summary>
        public virtual T Update(T entity)
        {
            _logger.Debug("GenericEntityCrudService.Update method calling.");
            var genericRepository = _unitOfWork.GetRepository<T>();
            genericRepository.Update(entity);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            _logger.Debug("GenericEntityCrudService.Update method called.");
            return entity;
        }

        /// <summary>
        /// Loads the entity by id before deleting it, then saves and commits; the result is true
        /// whenever the method returns without an exception.
        /// </summary>
        public virtual bool Delete(int id)
        {
            _logger.Debug("GenericEntityCrudService.Delete method calling.");
            var genericRepository = _unitOfWork.GetRepository<T>();
            T entity = genericRepository.GetById(id);
            genericRepository.Delete(entity);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            _logger.Debug("GenericEntityCrudService.Delete method called.");
            return true;
        }

        /// <summary>
        /// Returns the repository's Get result without Save or Commit, so it only reads.
        /// </summary>
        public virtual IEnumerable<T> GetAll()
        {
            _logger.Debug("GenericEntityCrudService.GetAll method calling.");
            var genericRepository = _unitOfWork.GetRepository<T>();
            var result = genericRepository.Get();
            _logger.Debug("GenericEntityCrudService.GetAll method called.");
            return result;
        }

        /// <summary>
        /// Looks the entity up by any id type the repository accepts and returns whatever GetById
        /// yields.
        /// </summary>
        public T Get(object id)
        {
            _logger.Debug("GenericEntityCrudService.Get method calling.");
            var genericRepository = _unitOfWork.GetRepository<T>();
            var entity = genericRepository.GetById(id);
            _logger.Debug("GenericEntityCrudService.Get method called.");
            return entity;
        }

        /// <summary>
        /// Builds one field entry per public property of T, with Order set to the property's
        /// position in the array from GetProperties, then checks that a key and a display key field
        /// were found.
        /// </summary>
        public DynamicEntityMetadata GetEntityMetadata()
        {
            _logger.Debug("GenericEntityCrudService.GetEntityMetadata method calling.");
            var metadata = new DynamicEntityMetadata();
            var type = typeof(T);
            var readOnly = type.GetCustomAttribute(typeof(UiReadOnlyAttribute)) as UiReadOnlyAttribute;
            // The entity counts as read-only in the UI whenever the UiReadOnly attribute is
            // present on the class.
            metadata.IsUiReadOnly = readOnly != null;
            var properties = type.GetProperties();
            var fields = new List<DynamicEntityFieldMetadata>();
            // Counts properties as they are visited, so the first property gets Order 0, the
            // second 1, and so on.
            var i = 0;
            bool isKeyDefined = false;
            bool isDisplayFieldDefined = false;

            foreach (PropertyInfo p in properties)
            {
                var fullName = p.PropertyType;
                var requiredAttr = p.GetCustomAttribute(typeof(RequiredAttribute));
                var maxlength = p.GetCustomAttribute(typeof(StringLengthAttribute)) as StringLengthAttribute;
                var description = p.GetCustomAttribute(typeof(DescriptionAttribute)) as DescriptionAttribute;
                var pattern = p.GetCustomAttribute(typeof(RegularExpressionAttribute)) as RegularExpressionAttribute;
                var ignoreGridField = p.GetCustomAttribute(typeof(UiGridIgnoreFieldAttribute)) as UiGridIgnoreFieldAttribute;
                var ignoreFormField = p.GetCustomAttribute(typeof(UiFormIgnoreFieldAttribute)) as UiFormIgnoreFieldAttribute;
                var isEmail = p.GetCustomAttribute(typeof(EmailAddressAttribute)) as EmailAddressAttribute;
                var uiHint = p.GetCustomAttribute(typeof(UIHintAttribute)) as UIHintAttribute;
                var uiLabel = p.GetCustomAttribute(typeof(UiLabelAttribute)) as UiLabelAttribute;
                var keyField = p.GetCustomAttribute(typeof(KeyAttribute)) as KeyAttribute;
                var displayKeyField = p.GetCustomAttribute(typeof(UiDisplayKeyFieldAttribute)) as UiDisplayKeyFieldAttribute;
                var displayFormat = p.GetCustomAttribute(typeof(UiDisplayFormatAttribute)) as UiDisplayFormatAttribute;

                if (keyField != null)
                {
                    isKeyDefined = true;
                }

                if (displayKeyField != null)
                {
                    isDisplayFieldDefined = true;
                }

                // The data type is matched against the lower-cased full type name, so System.Int32
                // becomes "system.int32" and maps to "number".
                var datatype = GetDataType(fullName.FullName.ToLowerInvariant());
                // Labels default to the humanized property name, and Type is "email" only when
                // EmailAddress is present. A property is required if it has [Required] or its type
                // name starts with neither "String" nor "Nullable". For example, an int Count is
                // required, while a string Name or a nullable int, whose type name is
                // "Nullable`1", is not.
                var field = new DynamicEntityFieldMetadata()
                {
                    Key = p.Name,
                    IsKeyField = keyField != null,
                    IsUiDisplayKeyField = displayKeyField != null,
                    Label = uiLabel == null ? Humanize(p.Name) : uiLabel.Label,
                    Title = description == null ? "" : description.Description,
                    Type = isEmail == null ? "text" : "email",
                    Order = i,
                    Required = requiredAttr != null || !(fullName.Name.StartsWith("String") || fullName.Name.StartsWith("Nullable")),
                    DataType = datatype,
                    Maxlength = maxlength == null ? (int?)null : maxlength.MaximumLength,
                    Pattern = pattern == null ? null : pattern.Pattern,
                    IgnoreGridField = ignoreGridField == null ? false : true,
                    IgnoreFormField = ignoreFormField == null ? false : true,
                    UiHint = uiHint == null ? null : uiHint.UIHint,
                    DisplayFormat = displayFormat == null ? null : displayFormat.DisplayFormat,
                };
                i++;
                fields.Add(field);
            }

            // Both checks run only after every property has been visited, and the field list is
            // attached to the metadata only when both pass.
            if (!isKeyDefined)
            {
                var message = "The entity " + type.Name + " doesn't have a Key defined";
                _logger.Debug(message);
                throw new KeyNotFoundException(message);
            }

            if (!isDisplayFieldDefined)
            {
                var message = "The entity " + type.Name + " doesn't have a user interaction display field defined";
                _logger.Debug(message);
                throw new MissingFieldException(message);
            }

            _logger.Debug("GenericEntityCrudService.GetEntityMetadata method called.");
            metadata.EntityFieldsMetadata = fields;
            return metadata;
        }

        /// <summary>
        /// Checks substrings in a fixed order, so the numeric test wins over the later date and
        /// boolean tests. Any name matching none of them stays "string".
        /// </summary>
        private string GetDataType(string propertyTypeFullName)
        {
            var type = "string";
            if (propertyTypeFullName.Contains("int") || propertyTypeFullName.Contains("single") || propertyTypeFullName.Contains("decimal") || propertyTypeFullName.Contains("double"))
                type = "number";
            else if (propertyTypeFullName.Contains("datetime"))
                type = "date";
            else if (propertyTypeFullName.Contains("boolean"))
                type = "boolean";

            return type;
        }

        /// <summary>
        /// Puts a space before every capital letter and trims the leading one, so "UserName"
        /// becomes " User Name" and then "User Name".
        /// </summary>
        private string Humanize(string input)
        {
            return Regex.Replace(input, "([A-Z])", " $1", RegexOptions.Compiled).Trim();
        }
    }
}
