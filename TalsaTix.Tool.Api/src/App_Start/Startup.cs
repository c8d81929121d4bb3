/*
 * OWIN startup that places MyOwinMiddleware in the pipeline.
 */
using Owin;

namespace TalsaTix.Tool.Api.App_Start
{
    public class Startup
    {
        public void Configuration(IAppBuilder app)
        {
            app.Use(typeof(MyOwinMiddleware));
        }
    }
}
