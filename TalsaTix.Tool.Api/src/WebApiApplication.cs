/*
 * Starts the API application. It starts a Prometheus metrics endpoint, then registers Web API, MVC
 * routes and bundles. Next it builds and verifies the Simple Injector container. The global token
 * and exception filters are added last, because they are created from container instances that
 * exist only after registration and verification.
 */
using Prometheus;
using TalsaTix.Tool.Api.Context;
using TalsaTix.Tool.Api.Filters;
using TalsaTix.Tool.Bootstrapper;
using SimpleInjector;
using System;
using System.Diagnostics;
using System.Web.Http;
using TalsaTix.Tool.Abstractions;




namespace TalsaTix.Tool.Api
{
    public class WebApiApplication : System.Web.HttpApplication
    {
        protected void Application_Start()

        {
            try
            {
                // Serves metrics over plain HTTP on port 1234 at metrics/; if starting fails, the
                // exception is caught and start-up carries on.
                var metricsServer = new MetricServer(port: 1234, url: "metrics/", useHttps: false);
                metricsServer.Start();
            }
            catch (Exception e)
            {
                EventLog eventLog = new EventLog("Application");  // optional: put logs about this machine into the 'Application' folder
                eventLog.Source = "AFMT";  // set the app name as Source
            }

            GlobalConfiguration.Configure(WebApiConfig.Register);
            RouteConfig.RegisterRoutes(System.Web.Routing.RouteTable.Routes);
            BundleConfig.RegisterBundles(System.Web.Optimization.BundleTable.Bundles);

            var container = new Container();

            // Bootstrap.Container is assigned before any registration; the filters at the end
            // resolve their services through it.
            Tool.Bootstrapper.Bootstrap.Container = container;
            Tool.Bootstrapper.Bootstrap.RegisterTypes(container);

            // The API's own registrations are added after the bootstrapper's; by default Simple
            // Injector rejects a second registration of the same service type.
            Register(container);

            GlobalConfiguration.Configuration.DependencyResolver = Tool.Bootstrapper.Bootstrap.Resolver(container);
            // Verify builds every registration once, so a missing dependency fails start-up here
            // rather than on the first request.
            container.Verify();
            // Each filter is a single object created once, so the services handed to it here serve
            // every request for the life of the application.
            GlobalConfiguration.Configuration.Filters.Add(new CustomAuthenticationAttribute(Tool.Bootstrapper.Bootstrap.Container.GetInstance<ISessionService>(),
             Tool.Bootstrapper.Bootstrap.Container.GetInstance<ISettingsProvider>()));
            GlobalConfiguration.Configuration.Filters.Add(new GlobalExceptionFilterAttribute(Tool.Bootstrapper.Bootstrap.Container.GetInstance<IErrorService>(),
                Tool.Bootstrapper.Bootstrap.Container.GetInstance<ISettingsProvider>()));
        }

        private void Register(Container container)
        {
            container.Register<IPathProvider, PathProvider>(); ;
            container.Register<IUserContext, UserContext>(); ;
            container.Register<ISettingsProvider, SettingsProvider>(); ;
        }
    }
}
