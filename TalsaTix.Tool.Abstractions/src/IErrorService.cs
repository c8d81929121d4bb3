namespace TalsaTix.Tool.Abstractions
{
    using TalsaTix.Tool.Abstractions.CustomAttributes;
    using TalsaTix.Tool.Abstractions.Entities;

    /// <summary>
    /// Log exceptions to database
    /// </summary>
    public interface IErrorService
    {
        /// <summary>
        /// Logs the error.
        /// </summary>
        /// <param name="errorInfo">The error information.</param>
        void LogError(ErrorInfo errorInfo);
    }
}
