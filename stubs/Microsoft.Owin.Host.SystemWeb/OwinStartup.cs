// Stands in for the startup discovery and app builder of package Microsoft.Owin.Host.SystemWeb
// (with Owin's IAppBuilder): finds and runs the Startup class, and chains the middleware it
// registers with app.Use(typeof(SomeOwinMiddleware), args...) in registration order.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Web.Compilation;
using Owin;

namespace Microsoft.Owin.Host.SystemWeb
{
    internal static class OwinStartup
    {
        public static OwinMiddleware BuildPipeline()
        {
            var builder = new AppBuilder();
            // The owin:AppStartup and owin:AutomaticAppStartup appSettings are not read here,
            // unlike the real host, which uses them to name the startup class or to turn discovery
            // off.
            var startupType = FindStartupType(BuildManager.GetReferencedAssemblies().Cast<Assembly>().ToList());
            if (startupType != null)
            {
                var configuration = startupType.GetMethod("Configuration", new[] { typeof(IAppBuilder) });
                configuration.Invoke(configuration.IsStatic ? null : Activator.CreateInstance(startupType), new object[] { builder });
            }
            return builder.Build();
        }

        private static Type FindStartupType(IList<Assembly> assemblies)
        {
            var named = assemblies
                .Select(a => a.GetCustomAttribute<OwinStartupAttribute>())
                .FirstOrDefault(a => a != null);
            if (named != null)
            {
                return named.StartupType;
            }

            var candidates = assemblies
                .SelectMany(LoadableTypes)
                .Where(t => t.Name == "Startup" && t.IsClass && t.GetMethod("Configuration", new[] { typeof(IAppBuilder) }) != null)
                .ToList();
            if (candidates.Count > 1)
            {
                throw new InvalidOperationException("More than one OWIN Startup class was found (" +
                    string.Join(", ", candidates.Select(t => t.FullName)) + "); name one with [assembly: OwinStartup(typeof(...))].");
            }
            return candidates.FirstOrDefault();
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        private sealed class AppBuilder : IAppBuilder
        {
            private readonly List<KeyValuePair<Type, object[]>> _middleware = new List<KeyValuePair<Type, object[]>>();

            /// <summary>
            /// This stays empty in the stub, whereas the real host's builder starts with host and
            /// builder entries such as host.AppName.
            /// </summary>
            public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

            public IAppBuilder Use(object middleware, params object[] args)
            {
                var type = middleware as Type;
                // Only OwinMiddleware subclasses are accepted, and any other argument throws
                // NotSupportedException; Owin's real app builder also takes middleware instances,
                // delegates and other middleware shapes.
                if (type == null || !typeof(OwinMiddleware).IsAssignableFrom(type))
                {
                    throw new NotSupportedException("Only OwinMiddleware types can be used here: " + middleware);
                }
                _middleware.Add(new KeyValuePair<Type, object[]>(type, args ?? new object[0]));
                return this;
            }

            // Each middleware gets the next one as its first constructor argument; the last one's
            // next is the end of the pipeline, from where the request goes on to System.Web.
            public OwinMiddleware Build()
            {
                OwinMiddleware next = new EndOfPipeline();
                for (int i = _middleware.Count - 1; i >= 0; i--)
                {
                    var args = new object[] { next }.Concat(_middleware[i].Value).ToArray();
                    next = (OwinMiddleware)Activator.CreateInstance(_middleware[i].Key, args);
                }
                return next;
            }
        }
    }

    internal sealed class EndOfPipeline : OwinMiddleware
    {
        private const string ReachedKey = "Microsoft.Owin.Host.SystemWeb.EndOfPipeline";

        public EndOfPipeline() : base(null)
        {
        }

        public override Task Invoke(IOwinContext context)
        {
            context.Environment[ReachedKey] = true;
            return Task.FromResult<object>(null);
        }

        public static bool WasReached(IOwinContext context)
        {
            return context.Environment.ContainsKey(ReachedKey);
        }
    }
}
