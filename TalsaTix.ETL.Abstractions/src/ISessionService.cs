/*
 * Declares token validation, with or without an explicit token, and token generation.
 */
namespace TalsaTix.ETL.Abstractions
{
    public interface ISessionService
    {
        bool IsTokenValid();
        bool IsTokenValid(string token);
        string GenerateToken(string userName);
        string GenerateToken(string username, string token, long ticks);
    }
}
