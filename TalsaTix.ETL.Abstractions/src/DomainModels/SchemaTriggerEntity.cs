/*
 * Carries one trigger's catalog metadata as a flat bag of settable properties on top of
 * MessageInfo, with columns from several catalog layouts side by side in one type. The uppercase
 * block starting at TRIGGER_NAME matches the standard INFORMATION_SCHEMA.TRIGGERS columns, later
 * blocks follow other layouts, and the lowercase block is marked for Snowflake tasks. Any property
 * that is never assigned keeps its default, null for strings and zero for ints.
 */
using TalsaTix.Tool.Abstractions.DomainModels;

namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class SchemaTriggerEntity : MessageInfo
    {

        /// <summary>
        /// id, Id and the string ID further down are three separate properties that C# tells apart
        /// by case alone, so each holds its own value.
        /// </summary>
        public int id { get; set; }

        public int Id { get; set; }

        public int SchemaDetailsId { get; set; }

        public int SchemaValidationId { get; set; }

        public string ConnectionId { get; set; }

        public string Entity { get; set; }

        public string TableName { get; set; }



        /// <summary>
        /// Every catalog column from here on is a string, numeric ones such as ACTION_ORDER
        /// included, so values are held as text: an ACTION_ORDER of 10 sorts before 2 when compared
        /// as strings.
        /// </summary>
        public string TRIGGER_NAME { get; set; }

        public string EVENT_MANIPULATION { get; set; }

        public string TRIGGER_SCHEMA { get; set; }

        public string EVENT_OBJECT_CATALOG { get; set; }

        public string EVENT_OBJECT_SCHEMA { get; set; }

        public string EVENT_OBJECT_TABLE { get; set; }

        public string ACTION_ORDER { get; set; }

        public string ACTION_CONDITION { get; set; }

        public string ACTION_STATEMENT { get; set; }

        public string ACTION_ORIENTATION { get; set; }

        public string ACTION_TIMING { get; set; }

        public string ACTION_REFERENCE_OLD_TABLE { get; set; }

        public string ACTION_REFERENCE_NEW_TABLE { get; set; }

        public string ACTION_REFERENCE_OLD_ROW { get; set; }

        public string ACTION_REFERENCE_NEW_ROW { get; set; }

        /// <summary>
        /// SQL_MODE through DATABASE_COLLATION lie outside the standard view's column set.
        /// </summary>
        public string SQL_MODE { get; set; }

        public string DEFINER { get; set; }

        public string CHARACTER_SET_CLIENT { get; set; }

        public string COLLATION_CONNECTION { get; set; }

        public string DATABASE_COLLATION { get; set; }

        public string DEFINITION { get; set; }

        public string TRIGGERING_EVENT { get; set; }

        public string TRIGGER_TYPE { get; set; }

        public string TABLE_OWNER { get; set; }

        public string BASE_OBJECT_TYPE { get; set; }

        /// <summary>
        /// Separate from TableName above; C# treats the two as unrelated properties, so setting one
        /// leaves the other unchanged.
        /// </summary>
        public string TABLE_NAME { get; set; }

        public string COLUMN_NAME { get; set; }

        public string REFERENCING_NAMES { get; set; }

        public string WHEN_CLAUSE { get; set; }

        public string STATUS { get; set; }

        public string DESCRIPTION { get; set; }

        public string ACTION_TYPE { get; set; }

        public string TRIGGER_BODY { get; set; }

        public string CROSSEDITION { get; set; }

        public string BEFORE_STATEMENT { get; set; }

        public string BEFORE_ROW { get; set; }

        public string AFTER_STATEMENT { get; set; }

        public string AFTER_ROW { get; set; }

        public string INSTEAD_OF_ROW { get; set; }

        public string FIRE_ONCE { get; set; }

        public string APPLY_SERVER_ONLY { get; set; }

        /// <summary>
        /// SCHEMA opens a third layout written in mixed case; TbName and TbCreator are kept apart
        /// from TABLE_NAME and TableName, so each layout's table name stays in its own property.
        /// </summary>
        public string SCHEMA { get; set; }

        public string TbName { get; set; }

        public string TbCreator { get; set; }

        public string TrigTime { get; set; }

        public string TrigEvent { get; set; }

        public string Granularity { get; set; }

        public string Valid { get; set; }

        public string Text { get; set; }

        public string Func_Path { get; set; }

        public string Remarks { get; set; }

        public string Qualifier { get; set; }

        public string DefinerType { get; set; }

        public string CollationId { get; set; }

        public string CollationId_OrderBy { get; set; }

        public string Secure { get; set; }

        public string Enabled { get; set; }

        public string Lib_Id { get; set; }

        public string Debug_Mode { get; set; }

        public string StringUnits { get; set; }

        public string EnvId { get; set; }

        /// <summary>
        /// IsSelected is a string here, not a bool, so a selection flag travels as text rather than
        /// as true or false.
        /// </summary>
        public string IsSelected { get; set; }


        /// <summary>
        /// The Snowflake block is lowercase, so definition, comment and state stay distinct from
        /// the uppercase DEFINITION and similar columns above.
        /// </summary>
        public string database_name { get; set; } // Snowflake TASK

        public string allow_overlapping_execution { get; set; } // Snowflake TASK

        public string comment { get; set; } // Snowflake TASK

        public string condition { get; set; } // Snowflake TASK

        public string created_on { get; set; } // Snowflake TASK

        public string definition { get; set; } // Snowflake TASK

        public string error_integration { get; set; } // Snowflake TASK

        /// <summary>
        /// ID is a string, unlike the int id and Id, so a task identifier keeps any non-numeric
        /// form it arrives in.
        /// </summary>
        public string ID { get; set; } // Snowflake TASK

        public string last_committed_on { get; set; } // Snowflake TASK

        public string last_suspended_on { get; set; } // Snowflake TASK

        public string predecessors { get; set; } // Snowflake TASK

        public string schedule { get; set; } // Snowflake TASK

        public string schema_name { get; set; } // Snowflake TASK

        public string state { get; set; } // Snowflake TASK

        public string warehouse { get; set; } // Snowflake TASK

        public string owner { get; set; } // Snowflake TASK



    }
}
