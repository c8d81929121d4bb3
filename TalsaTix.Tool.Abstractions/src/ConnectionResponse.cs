/*
 * Pairs a connection result with a text message that goes with it.
 */
namespace TalsaTix.Tool.Abstractions
{
    public class ConnectionResponse
    {
        public ConnectionResult ConnectionResult { get; set; }
        public string Message { get; set; }
    }
}
