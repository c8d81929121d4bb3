/*
 * Registers MVC conventional routes. Requests for .axd handlers are ignored. Anything else maps to
 * controller/action/id, defaulting to Home and Default with an optional id.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace TalsaTix.Tool.Api
{
    public static class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute(
                "Default", // Route name
                "{controller}/{action}/{id}", // URL with parameters
                new { controller = "Home", action = "Default", id = UrlParameter.Optional } // Parameter defaults
            );
        }
    }
}
