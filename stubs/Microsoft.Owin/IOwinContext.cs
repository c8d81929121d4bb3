// Stands in for Microsoft.Owin.IOwinContext, IOwinRequest, IOwinResponse and IHeaderDictionary
// (package Microsoft.Owin): the request and response a middleware sees, and the OWIN environment.
using System;
using System.Collections.Generic;

namespace Microsoft.Owin
{
    public interface IOwinContext
    {
        IOwinRequest Request { get; }
        IOwinResponse Response { get; }
        IDictionary<string, object> Environment { get; }
    }

    public interface IOwinRequest
    {
        string Method { get; }
        PathString Path { get; }
        Uri Uri { get; }
        IHeaderDictionary Headers { get; }
    }

    public interface IOwinResponse
    {
        int StatusCode { get; set; }
        string ReasonPhrase { get; set; }
        IHeaderDictionary Headers { get; }

        void Write(string text);

        // The callback runs just before the response headers are sent, with the given state.
        void OnSendingHeaders(Action<object> callback, object state);
    }

    public interface IHeaderDictionary : IDictionary<string, string[]>
    {
    }
}
