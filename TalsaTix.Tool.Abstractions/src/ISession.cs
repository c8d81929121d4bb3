namespace TalsaTix.Tool.Abstractions
{
    /// <summary>
    /// Exposes the current token id.
    /// </summary>
    public interface ISession
    {
        /// <summary>
        /// Gets the token identifier.
        /// </summary>
        /// <value>
        /// The token identifier.
        /// </value>
        string TokenId { get; }
    }
}
