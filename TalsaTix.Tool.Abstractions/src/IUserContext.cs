namespace TalsaTix.Tool.Abstractions
{
    using System.Diagnostics.CodeAnalysis;

    using TalsaTix.Tool.Abstractions.CustomAttributes;

    /// <summary>
    /// User context
    /// </summary>
    [SuppressMessage(
        "Microsoft.Maintainability",
        "CA1506:AvoidExcessiveClassCoupling",
        Justification = "Interface should allow implementations to inherit many other BCL interfaces.")]
    public interface IUserContext
    {
        /// <summary>
        /// Gets the username with domain.
        /// </summary>
        /// <value>
        /// The username with domain.
        /// </value>
        string UsernameWithDomain { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is authenticated user.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is authenticated user; otherwise, <c>false</c>.
        /// </value>
        bool IsAuthenticatedUser { get; }

        /// <summary>
        /// Gets the name of the username without domain.
        /// </summary>
        /// <value>
        /// The name of the username without domain.
        /// </value>
        string UsernameWithoutDomainName { get; }

        /// <summary>
        /// Gets the name of the domain.
        /// </summary>
        /// <value>
        /// The name of the domain.
        /// </value>
        string DomainName { get; }
    }
}
