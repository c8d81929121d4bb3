namespace TalsaTix.Tool.Abstractions
{
    using System.Diagnostics.CodeAnalysis;

    using TalsaTix.Tool.Abstractions.CustomAttributes;

    /// <summary>
    /// The argument-validation warning is suppressed here, so implementations have to check their
    /// own inputs.
    /// </summary>
    [SuppressMessage(
        "Microsoft.Design",
        "CA1062:Validate arguments of public methods",
        Justification = "This check was taking care by ReShaper.")]
    public interface IEncryptionService
    {
        /// <summary>
        /// Encrypts the text.
        /// </summary>
        /// <param name="plainText">The plain text.</param>
        /// <returns>Encrypted text</returns>
        string EncryptText(string plainText);

        /// <summary>
        /// Decrypts the text.
        /// </summary>
        /// <param name="decryptText">The decrypt text.</param>
        /// <returns>Decrypted text</returns>
        string DecryptText(string decryptText);
    }
}
