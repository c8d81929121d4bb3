/*
 * Outcome codes for a database connection attempt, with zero meaning success.
 */
namespace TalsaTix.Tool.Abstractions
{
    public enum ConnectionResult
    {
        Success = 0,
        ImpersonationFailed = 1,
        ConnectionFailed = 2
    }
}
