/*
 * Adds permissive CORS headers to every response passing through the OWIN pipeline and turns a 405
 * reply to an OPTIONS request into 200 OK. The work is registered as a sending-headers callback
 * before the next component runs, so it sees the final status and any headers set downstream.
 */
using Microsoft.Owin;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace TalsaTix.Tool.Api.App_Start
{
    public class MyOwinMiddleware : OwinMiddleware
    {
        public MyOwinMiddleware(OwinMiddleware next) : base(next)
        {
        }

        public override async Task Invoke(IOwinContext context)
        {
            var request = context.Request;
            var response = context.Response;
            
            response.OnSendingHeaders(state =>
            {
                var resp = (IOwinResponse) state;
                // Headers already set downstream win; the wildcard is only a fallback.
                if (!resp.Headers.ContainsKey("Access-Control-Allow-Origin"))
                    resp.Headers.Add("Access-Control-Allow-Origin", new[] {"*"});
                if (!resp.Headers.ContainsKey("Access-Control-Allow-Headers"))
                    resp.Headers.Add("Access-Control-Allow-Headers", new[] {"*"});
                if (!resp.Headers.ContainsKey("Access-Control-Allow-Methods"))
                    resp.Headers.Add("Access-Control-Allow-Methods", new[] {"*"});

                // Only a 405 produced for an OPTIONS request is rewritten; other 405 replies stay
                // as they are.
                if (resp.StatusCode == (int) HttpStatusCode.MethodNotAllowed &&
                HttpMethod.Options == new HttpMethod(request.Method))
                {
                    resp.StatusCode = (int)HttpStatusCode.OK;
                    resp.ReasonPhrase = HttpStatusCode.OK.ToString();
                }
            }, response);

            await Next.Invoke(context);
        }

    }
}
