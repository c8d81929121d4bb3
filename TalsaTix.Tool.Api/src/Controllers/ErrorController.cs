/*
 * Web API endpoint that accepts error reports posted by clients and passes them to the error
 * service.
 */
using System.Web.Http;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Api.Filters;

namespace TalsaTix.Tool.Api.Controllers
{
    public class ErrorController : ApiController
    {
        private readonly IErrorService _errorService;

        public ErrorController(IErrorService errorService)
        {
            _errorService = errorService;
        }

        /// <summary>
        /// Log client side errors
        /// </summary>
        /// <param name="errorInfo"></param>
        [Route("error/log")]
        [HttpPost]
        [Filters.AllowAnonymous]
        public void LogError(ErrorInfo errorInfo)
        {
            // The void return makes Web API reply 204 No Content; an exception from the service
            // becomes an error response instead.
            _errorService.LogError(errorInfo);
        }
    }
}
