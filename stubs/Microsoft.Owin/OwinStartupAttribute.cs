// Stands in for Microsoft.Owin.OwinStartupAttribute (package Microsoft.Owin):
// [assembly: OwinStartup(typeof(Startup))] names the class whose Configuration(IAppBuilder) builds
// the OWIN pipeline.
using System;

namespace Microsoft.Owin
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public sealed class OwinStartupAttribute : Attribute
    {
        public OwinStartupAttribute(Type startupType)
        {
            StartupType = startupType;
        }

        public Type StartupType { get; }
    }
}
