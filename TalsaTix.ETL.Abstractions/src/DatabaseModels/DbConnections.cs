/*
 * Pairs a connection count with a login name as two settable properties.
 */
namespace TalsaTix.ETL.Abstractions.DatabaseModels
{
    public class DbConnections
    {
        public int NumberOfConnections { get; set; }
        public string LoginName { get; set; }
    }
}
