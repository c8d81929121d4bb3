// Stands in for Microsoft.Owin.OwinMiddleware (package Microsoft.Owin): the base class of a
// middleware, which handles the request in Invoke and hands it on to Next.
using System.Threading.Tasks;

namespace Microsoft.Owin
{
    public abstract class OwinMiddleware
    {
        protected OwinMiddleware(OwinMiddleware next)
        {
            Next = next;
        }

        protected OwinMiddleware Next { get; set; }

        public abstract Task Invoke(IOwinContext context);
    }
}
