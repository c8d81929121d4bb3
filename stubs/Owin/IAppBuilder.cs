// Stands in for Owin.IAppBuilder (package Owin): what a Startup class's Configuration(IAppBuilder)
// receives to register its middleware, in order, and to share properties.
using System.Collections.Generic;

namespace Owin
{
    public interface IAppBuilder
    {
        IDictionary<string, object> Properties { get; }

        IAppBuilder Use(object middleware, params object[] args);
    }
}
