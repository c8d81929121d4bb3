/*
 * Carries one scheduled database event picked in a schema view: the shared id, connection, entity
 * and table fields, then the event's name, schedule, body, status, definer and completion setting,
 * all as strings.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    /// <summary>
    /// Model to hold the Schema Entity data from the UI.
    /// </summary>
    public class SchemaEventEntity : MessageInfo
    {
        public int id { get; set; }
        /// <summary>
        /// Id hides the long Id inherited from MessageInfo, and lowercase id is a different
        /// property, so set the one the reader expects.
        /// </summary>
        public int Id { get; set; }
        public int SchemaDetailsId { get; set; }
        public int SchemaValidationId { get; set; }
        public string ConnectionId { get; set; }
        public string Entity { get; set; }
        public string TableName { get; set; }
        public string EVENT_NAME { get; set; }
        public string EVENT_TYPE { get; set; }
        public string EVENT_DEFINITION { get; set; }
        public string EVENT_SCHEMA { get; set; }
        /// <summary>
        /// INTERVAL_VALUE, EXECUTE_AT, STARTS and ENDS are strings, so amounts and times need
        /// parsing before use.
        /// </summary>
        public string INTERVAL_VALUE { get; set; }
        public string INTERVAL_FIELD { get; set; }
        public string DEFINER { get; set; }
        public string TIME_ZONE { get; set; }
        public string EVENT_BODY { get; set; }
        public string STATUS { get; set; }
        public string EXECUTE_AT { get; set; }
        public string SQL_MODE { get; set; }
        public string STARTS { get; set; }
        public string ENDS { get; set; }
        public string FILTER { get; set; }
        public string ON_COMPLETION { get; set; }
        /// <summary>
        /// IsSelected is text rather than a bool.
        /// </summary>
        public string IsSelected { get; set; }
    }
}
