using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace TalsaTix.Tool.Infrastructure
{
    /// <summary>
    /// Store-model convention that shortens the generated foreign key column names on each foreign
    /// key association.
    /// </summary>
    public class ForeignKeyNamingConvention
        : IStoreModelConvention<AssociationType>
    {
        public void Apply(AssociationType association, DbModel model)
        {
            // Both ends are checked, because either end's properties may carry the generated
            // "_"-suffixed names.
            if (association.IsForeignKey)
            {
                // Get the constraint on the association.
                var constraint = association.Constraint;
                // Check whether some or all of the FK properties
                // follow the default naming convention.
                if (this.DoPropertiesHaveDefaultNames(
                    constraint.FromProperties, constraint.ToRole.Name,
                    constraint.ToProperties))
                {
                    // Clean up the names of those properties.
                    this.NormalizeForeignKeyProperties(
                    constraint.FromProperties);
                }

                // Check whether some or all of the FK properties
                // follow the default naming convention.
                if (this.DoPropertiesHaveDefaultNames(
                        constraint.ToProperties, constraint.FromRole.Name,
                        constraint.FromProperties))
                {
                    // Clean up the names of those properties.
                    this.NormalizeForeignKeyProperties(
                    constraint.ToProperties);
                }
            }
        }

        // Verify if the name given to these foreign key properties
        // follow the default naming convention.
        private bool DoPropertiesHaveDefaultNames(
            ReadOnlyMetadataCollection<EdmProperty> properties,
            string roleName,
            ReadOnlyMetadataCollection<EdmProperty> otherEndProperties)
        {
            // If the number of properties is different than the number of
            // properties on the other end of the relationship
            // we don't have a match.
            if (properties.Count != otherEndProperties.Count)
            {
                // A composite key is only renamed when both ends have the same number of columns,
                // so properties can be paired by position.
                return false;
            }
            // Check whether the name of each property ends with "_" followed by
            // the name of the matching property on the other end.
            for (int j = 0; j < properties.Count; j++)
            {
                // Properties are paired by index; for example "Project_Id" matches "Id" on the
                // other end.
                if (!properties[j].Name.EndsWith("_" +
                            otherEndProperties[j].Name))
                {
                    return false;
                }
            }

            return true;
        }

        // Change the name of the given properties
        // to match the default naming convention.
        private void NormalizeForeignKeyProperties(
            ReadOnlyMetadataCollection<EdmProperty> properties)
        {
            // Go over the properties
            for (int index = 0; index < properties.Count; index++)
            {
                // Example: "Project_ProjectId" becomes "ProjectId", while "Project_Id" becomes
                // "ProjectId" too.
                var oldName = properties[index].Name;
                // Only the first underscore splits the name, so "Project_Config_Id" becomes
                // "Project" and "Config_Id".
                var indexComponents = oldName.IndexOf('_');
                // A name with no underscore, or one starting with it, is left unchanged.
                if (indexComponents <= 0)
                {
                    continue;
                }

                // Get the name of the entity the property is coming from.
                var olderSectionName =
                    oldName.Substring(0, indexComponents);
                // Get the name of the property in the entity.
                var newSectionName = oldName.Substring(
                    indexComponents + 1);
                // Eliminate repeated instances of the name of
                // the entity in the name of the property.
                var newName = newSectionName.StartsWith(olderSectionName)
                    ? newSectionName
                    : olderSectionName + newSectionName;
                // Clean up the name of the property.
                properties[index].Name = newName;
            }
        }
    }
}
