namespace TalsaTix.Tool.Abstractions
{
    using System.Diagnostics.CodeAnalysis;

    using TalsaTix.Tool.Abstractions.CustomAttributes;

    /// <summary>
    /// Logging service
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Log error message
        /// </summary>
        /// <param name="message">The message.</param>
        void Error(string message);

        /// <summary>
        /// Log error message
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="message">The message.</param>
        void Error(string format, string message);

        /// <summary>
        /// Log debug message
        /// </summary>
        /// <param name="message">The message.</param>
        void Debug(string message);

        /// <summary>
        /// Log debug message
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="message">The message.</param>
        void Debug(string format, string message);

        /// <summary>
        /// Log information message
        /// </summary>
        /// <param name="message">The message.</param>
        void Info(string message);

        /// <summary>
        /// Log information message
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="message">The message.</param>
        void Info(string format, string message);

        /// <summary>
        /// Log warning message
        /// </summary>
        /// <param name="message">The message.</param>
        void Warn(string message);

        /// <summary>
        /// Log warning message
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="message">The message.</param>
        void Warn(string format, string message);

        /// <summary>
        /// Log fatal message
        /// </summary>
        /// <param name="message">The message.</param>
        void Fatal(string message);

        /// <summary>
        /// Log fatal message
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="message">The message.</param>
        void Fatal(string format, string message);
    }
}
