/*
 * One login name with its count of open database connections.
 */
namespace TalsaTix.Tool.Abstractions.DatabaseModels
{
    public class DbConnections
    {
        public int NumberOfConnections { get; set; }
        public string LoginName { get; set; }
    }
}
