/*
 * Runs a token check before Web API actions. An action marked with AllowAnonymousAttribute skips
 * the check. For every other action a session token is read from the request and passed to the
 * session service, and an invalid token ends the request with 401. The filter is built once at
 * start-up and registered globally.
 */
using TalsaTix.Tool.Abstractions;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace TalsaTix.Tool.Api.Filters
{
    /// <summary>
    /// Marker only; the filter below looks it up through the action descriptor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method
        , AllowMultiple = false, Inherited = true)]
    public sealed class AllowAnonymousAttribute : Attribute { }

    public class CustomAuthenticationAttribute : AuthorizationFilterAttribute
    {
        private readonly ISessionService _session;
        private readonly ISettingsProvider _settingsProvider;

        public CustomAuthenticationAttribute(ISessionService session, ISettingsProvider settingsProvider)
        {
            _session = session;
            _settingsProvider = settingsProvider;
        }

        public override void OnAuthorization(HttpActionContext actionContext)
        {
            if (actionContext.ActionDescriptor.GetCustomAttributes<AllowAnonymousAttribute>().Any())
            {
                return;
            }
            AuthorizeBasedOnValidToken(actionContext);
        }

        private void AuthorizeBasedOnValidToken(HttpActionContext actionContext)
        {
            if (actionContext.ActionDescriptor.GetCustomAttributes<AllowAnonymousAttribute>().Any())
                return ;

            string token;

            // For GetDataInExcel the token is read from a route value with the header's name;
            // every other action uses the first EvlemexTokenHeader header value, or null when that
            // header is absent.
            if (actionContext.ActionDescriptor.ActionName == "GetDataInExcel")
                token = actionContext.Request.GetRouteData().Values["EvlemexTokenHeader"].ToString();
            else
                 token = actionContext.Request.Headers.TryGetValues("EvlemexTokenHeader", out var values) ? values.First() : null;

            if (!_session.IsTokenValid(token))
            {
                // Setting Response here stops the pipeline, so the action never runs and the
                // client gets an empty 401.
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.Unauthorized);
            }
        }
    }
}
