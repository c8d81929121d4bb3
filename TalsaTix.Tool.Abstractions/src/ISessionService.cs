namespace TalsaTix.Tool.Abstractions
{
    using System.Diagnostics.CodeAnalysis;

    public interface ISessionService
    {
        /// <summary>
        /// Determines whether token is valid.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is token valid]; otherwise, <c>false</c>.
        /// </returns>
        bool IsTokenValid();

        /// <summary>
        /// Determines whether the specified token is valid.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns><c>true</c> if token is valid for user; otherwise <c>false</c>.</returns>
        bool IsTokenValid(string token);

        /// <summary>
        /// Generates the token.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <returns>Token string</returns>
        string GenerateToken(string userName);

        /// <summary>
        /// Generates the token.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="token">The token.</param>
        /// <param name="ticks">ticks value.</param>
        /// <returns>returns generated token</returns>
        string GenerateToken(string username, string token, long ticks);
    }
}
