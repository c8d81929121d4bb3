/*
 * Forwards reported errors to the injected logger at error level, passing on only the Message text
 * of each ErrorInfo.
 */
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Entities;

namespace TalsaTix.Tool.Core
{
    public class ErrorService : IErrorService
    {
        private readonly ILogger _logger;
        public ErrorService(ILogger logger)
        {
            _logger = logger;
        }

        public void LogError(ErrorInfo errorInfo)
        {
            _logger.Error(errorInfo.Message);
        }
    }
}
