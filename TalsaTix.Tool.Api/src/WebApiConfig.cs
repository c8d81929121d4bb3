/*
 * Configures Web API. It maps attribute routes, sets a CORS policy and adds an .html route, then
 * makes the XML formatter stop answering to application/xml.
 */
using System.Linq;
using System.Net.Http.Headers;
using System.Web.Http;
using System.Web.Http.Cors;
namespace TalsaTix.Tool.Api
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.MapHttpAttributeRoutes();

            EnableCrossSiteRequests(config);
            AddRoutes(config);

            var xmlFormatter = config.Formatters.XmlFormatter;
            var xmRemove = xmlFormatter.SupportedMediaTypes.FirstOrDefault(t => t.MediaType == "application/xml");
            // Only application/xml is removed; any other media types the XML formatter lists stay
            // supported.
            xmlFormatter.SupportedMediaTypes.Remove(xmRemove);
        }

        private static void AddRoutes(HttpConfiguration config)
        {
            // Matches one path segment ending in .html; for example, /about.html sets id to about,
            // and id defaults to index.
            config.Routes.MapHttpRoute(
                name: "Index",
                routeTemplate: "{id}.html",
                defaults: new { id = "index" });
        }

        private static void EnableCrossSiteRequests(HttpConfiguration config)
        {
            // Any origin may call with credentials, and the allowed headers include
            // evlemextokenheader, which the token filter reads.
            var cors = new EnableCorsAttribute("*", "accept,Content-Type, Authorization, evlemextokenheader", "GET, POST, PUT, DELETE, OPTIONS")
            {
                SupportsCredentials = true
            };

            config.EnableCors(cors);
        }
    }
}
