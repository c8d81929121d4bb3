/*
 * Handles exceptions from Web API actions in one place. Each failure is logged through the error
 * service. Unless settings allow error detail to reach the client, or the error is an
 * ApiExcecuteException, the response is replaced with a bare 500.
 */
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.Exceptions;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http.Filters;

namespace TalsaTix.Tool.Api.Filters
{
    public class GlobalExceptionFilterAttribute : ExceptionFilterAttribute
    {
        private readonly IErrorService _errorService;
        private readonly ISettingsProvider _settingsProvider;

        public GlobalExceptionFilterAttribute(IErrorService errorService, ISettingsProvider settingsProvider)
        {
            _errorService = errorService;
            _settingsProvider = settingsProvider;
        }

        public override void OnException(HttpActionExecutedContext actionExecutedContext)
        {
            var err = actionExecutedContext.Exception;
            // Unwraps one level, so a wrapper's inner exception is what gets logged and typed.
            if (err.InnerException != null)
                err = err.InnerException;
            _errorService.LogError(new ErrorInfo
            {
                ExceptionMessage = err.InnerException == null ? err.Message : err.InnerException.ToString(),
                ExceptionType = err.GetType().ToString(),
                StackTrace = err.StackTrace,
                Message = actionExecutedContext.ToString()
            });
            if (!_settingsProvider.PropagateErrorDetailToClient && (!(err is ApiExcecuteException)))
            {
                // In the other cases Response stays unset, so the framework builds its own error
                // response from the exception.
                actionExecutedContext.Response = new HttpResponseMessage(HttpStatusCode.InternalServerError);
            }
        }
    }
}
