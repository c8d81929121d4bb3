/*
 * Carries one view's catalog metadata as settable properties on top of MessageInfo, mixing the
 * standard INFORMATION_SCHEMA.VIEWS columns with columns from other catalog layouts. Every catalog
 * column is a string, and unset ones stay null.
 */
using TalsaTix.Tool.Abstractions.DomainModels;

namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class SchemaViewEntity : MessageInfo
    {

        /// <summary>
        /// id and Id are separate properties that differ only by case, and each keeps its own
        /// value.
        /// </summary>
        public int id { get; set; }

        public int Id { get; set; }

        public int SchemaDetailsId { get; set; }

        public int SchemaValidationId { get; set; }

        public string ConnectionId { get; set; }

        /// <summary>
        /// TABLE_NAME and TableName, like VIEW_NAME and ViewName below, are unrelated properties;
        /// filling one never fills its mixed-case partner.
        /// </summary>
        public string TABLE_NAME { get; set; }

        public string TableName { get; set; }

        public string COLUMN_NAME { get; set; }


        public string VIEW_NAME { get; set; }

        public string VIEW_DEFINITION { get; set; }
        public string TABLE_CATALOG { get; set; }
        public string SECURITY_TYPE { get; set; }
        public string ViewName { get; set; }
        public string IS_UPDATABLE { get; set; }
        public string DEFINER { get; set; }
        public string COLLATION_CONNECTION { get; set; }

        public string CHECK_OPTION { get; set; }
        public string CHARACTER_SET_CLIENT { get; set; }
        /// <summary>
        /// These four use mixed case where the standard column names are uppercase, so only a name
        /// match that ignores case links them to IS_INSERTABLE_INTO and its siblings.
        /// </summary>
        public string Is_Insertable_Into { get; set; }
        public string Is_Trigger_Updatable { get; set; }
        public string Is_Trigger_Deletable { get; set; }
        public string Is_Trigger_Insertable_Into { get; set; }


        /// <summary>
        /// A second layout starts here; numeric-looking columns such as TEXT_LENGTH and
        /// OID_TEXT_LENGTH are still strings.
        /// </summary>
        public string TEXT_LENGTH { get; set; }
        public string TEXT_VC { get; set; }
        public string EDITIONING_VIEW { get; set; }
        public string READ_ONLY { get; set; }
        public string CONTAINER_DATA { get; set; }
        public string BEQUEATH { get; set; }
        public string ORIGIN_CON_ID { get; set; }
        public string DEFAULT_COLLATION { get; set; }
        public string CONTAINERS_DEFAULT { get; set; }
        public string CONTAINER_MAP { get; set; }
        public string EXTENDED_DATA_LINK { get; set; }
        public string EXTENDED_DATA_LINK_MAP { get; set; }
        public string HAS_SENSITIVE_COLUMN { get; set; }
        public string ADMIT_NULL { get; set; }
        public string PDB_LOCAL_ONLY { get; set; }
        public string TYPE_TEXT_LENGTH { get; set; }
        public string TYPE_TEXT { get; set; }
        public string OID_TEXT_LENGTH { get; set; }
        public string OID_TEXT { get; set; }
        public string VIEW_TYPE_OWNER { get; set; }
        public string VIEW_TYPE { get; set; }
        public string SUPERVIEW_NAME { get; set; }
        /// <summary>
        /// TEXT through ENVID form a third layout; READONLY and CHECK are separate from READ_ONLY
        /// and CHECK_OPTION despite the similar names.
        /// </summary>
        public string TEXT { get; set; }
        public string CHECK { get; set; }
        public string READONLY { get; set; }
        public string FUNC_PATH { get; set; }
        public string VALID { get; set; }
        public string QUALIFIER { get; set; }
        public string DEFINERTYPE { get; set; }
        public string STRINGUNITS { get; set; }
        public string ENVID { get; set; }

        public string Entity { get; set; }

        public string EntityName { get; set; }


        /// <summary>
        /// A string here, not a bool, so selection travels as text.
        /// </summary>
        public string IsSelected { get; set; }

    }

}
