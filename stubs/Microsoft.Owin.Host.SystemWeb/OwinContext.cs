// Stands in for the OWIN context that package Microsoft.Owin.Host.SystemWeb builds over System.Web:
// IOwinContext, IOwinRequest and IOwinResponse reading and writing the request's HttpContext, and
// the OWIN environment dictionary for it.
using System;
using System.Collections.Generic;
using System.Web;

namespace Microsoft.Owin.Host.SystemWeb
{
    internal sealed class OwinContext : IOwinContext
    {
        public OwinContext(HttpContextBase httpContext)
        {
            var request = new OwinRequest(httpContext.Request);
            var response = new OwinResponse(httpContext);
            Request = request;
            Response = response;
            // The environment is filled once here and later changes to it do not reach Request or
            // Response, which read the HttpContext directly; in Microsoft.Owin, OwinRequest and
            // OwinResponse read and write their values through the environment, so setting
            // "owin.RequestPath" there changes Request.Path.
            Environment = new Dictionary<string, object>(StringComparer.Ordinal)
            {
                ["owin.Version"] = "1.0",
                ["owin.RequestMethod"] = request.Method,
                ["owin.RequestScheme"] = request.Uri.Scheme,
                ["owin.RequestPathBase"] = request.PathBase,
                ["owin.RequestPath"] = request.Path.Value,
                ["owin.RequestQueryString"] = request.Uri.Query.TrimStart('?'),
                ["owin.RequestProtocol"] = httpContext.Request.ServerVariables["SERVER_PROTOCOL"],
                ["owin.RequestHeaders"] = request.Headers,
                ["owin.RequestBody"] = httpContext.Request.InputStream,
                ["owin.ResponseHeaders"] = response.Headers,
                ["owin.ResponseBody"] = httpContext.Response.OutputStream,
                ["System.Web.HttpContextBase"] = httpContext,
            };
        }

        public IOwinRequest Request { get; }
        public IOwinResponse Response { get; }
        public IDictionary<string, object> Environment { get; }
    }

    internal sealed class OwinRequest : IOwinRequest
    {
        private readonly HttpRequestBase _request;

        public OwinRequest(HttpRequestBase request)
        {
            _request = request;
            Headers = new HeaderDictionary(request.Headers);
        }

        public string Method => _request.HttpMethod;

        // The application's virtual root, without a trailing slash ("" at the site root).
        public string PathBase => _request.ApplicationPath == "/" ? string.Empty : _request.ApplicationPath;

        // The path below PathBase, e.g. "/api/values".
        public PathString Path => new PathString(_request.Path.Substring(PathBase.Length));

        public Uri Uri => _request.Url;

        public IHeaderDictionary Headers { get; }
    }

    internal sealed class OwinResponse : IOwinResponse
    {
        private const string CallbacksKey = "Microsoft.Owin.Host.SystemWeb.OnSendingHeaders";

        private readonly HttpContextBase _context;

        public OwinResponse(HttpContextBase context)
        {
            _context = context;
            Headers = new HeaderDictionary(context.Response.Headers);
        }

        public int StatusCode
        {
            get { return _context.Response.StatusCode; }
            set { _context.Response.StatusCode = value; }
        }

        public string ReasonPhrase
        {
            get { return _context.Response.StatusDescription; }
            set { _context.Response.StatusDescription = value; }
        }

        public IHeaderDictionary Headers { get; }

        public void Write(string text)
        {
            _context.Response.Write(text);
        }

        public void OnSendingHeaders(Action<object> callback, object state)
        {
            var callbacks = _context.Items[CallbacksKey] as List<KeyValuePair<Action<object>, object>>;
            if (callbacks == null)
            {
                callbacks = new List<KeyValuePair<Action<object>, object>>();
                _context.Items[CallbacksKey] = callbacks;
            }
            callbacks.Add(new KeyValuePair<Action<object>, object>(callback, state));
        }

        // Runs the callbacks of this request once, the last registered first (the innermost
        // middleware's view of the response is settled before the outer ones look at it).
        internal static void RunSendingHeaders(HttpContext context)
        {
            var callbacks = context.Items[CallbacksKey] as List<KeyValuePair<Action<object>, object>>;
            if (callbacks == null)
            {
                return;
            }
            context.Items.Remove(CallbacksKey);
            for (int i = callbacks.Count - 1; i >= 0; i--)
            {
                callbacks[i].Key(callbacks[i].Value);
            }
        }
    }
}
