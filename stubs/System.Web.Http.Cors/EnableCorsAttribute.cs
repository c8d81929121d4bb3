// Stands in for System.Web.Http.Cors.EnableCorsAttribute (package Microsoft.AspNet.WebApi.Cors): a
// CORS policy given as comma-separated origins, headers and methods ("*" for any), plus whether
// credentials are allowed. Here it is the global policy passed to HttpConfiguration.EnableCors.
using System;
using System.Collections.Generic;
using System.Linq;

namespace System.Web.Http.Cors
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false)]
    public sealed class EnableCorsAttribute : Attribute
    {
        public EnableCorsAttribute(string origins, string headers, string methods)
        {
            Origins = Split(origins);
            Headers = Split(headers);
            Methods = Split(methods);
        }

        public IList<string> Origins { get; }
        public IList<string> Headers { get; }
        public IList<string> Methods { get; }
        public bool SupportsCredentials { get; set; }

        internal bool AllowsAnyOrigin => Origins.Contains("*");

        internal bool AllowsOrigin(string origin) =>
            AllowsAnyOrigin || Origins.Contains(origin, StringComparer.OrdinalIgnoreCase);

        internal bool AllowsMethod(string method) =>
            Methods.Contains("*") || Methods.Contains(method, StringComparer.OrdinalIgnoreCase);

        internal bool AllowsHeaders(IEnumerable<string> headers) =>
            Headers.Contains("*") || headers.All(h => Headers.Contains(h, StringComparer.OrdinalIgnoreCase));

        internal static List<string> Split(string list) =>
            (list ?? string.Empty).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
    }
}
