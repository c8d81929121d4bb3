// Stands in for Microsoft.Owin.Host.SystemWeb.OwinHttpModule (package Microsoft.Owin.Host.SystemWeb):
// runs the application's OWIN Startup inside System.Web. Once per application it finds the startup
// class ([assembly: OwinStartup(typeof(...))], else the class named Startup that has a
// Configuration(IAppBuilder) method), calls Configuration, and builds the middleware chain. Then, for
// each request, after authorization and before the handler (Web API) is chosen and run, it invokes
// the chain over the request's HttpContext; a middleware that does not call Next ends the request
// there. Callbacks given to IOwinResponse.OnSendingHeaders run when System.Web is about to send the
// headers.
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace Microsoft.Owin.Host.SystemWeb
{
    public sealed class OwinHttpModule : IHttpModule
    {
        private static readonly Lazy<OwinMiddleware> Pipeline = new Lazy<OwinMiddleware>(OwinStartup.BuildPipeline);

        public void Init(HttpApplication context)
        {
            var pipeline = Pipeline.Value;
            context.AddOnPostAuthorizeRequestAsync(
                (sender, e, callback, state) => BeginInvoke(pipeline, (HttpApplication)sender, callback, state),
                EndInvoke);
            context.PreSendRequestHeaders += (sender, e) => OwinResponse.RunSendingHeaders(((HttpApplication)sender).Context);
        }

        public void Dispose()
        {
        }

        private static IAsyncResult BeginInvoke(OwinMiddleware pipeline, HttpApplication application, AsyncCallback callback, object state)
        {
            var httpContext = application.Context;
            var owinContext = new OwinContext(new HttpContextWrapper(httpContext));
            Task run;
            try
            {
                run = pipeline.Invoke(owinContext);
            }
            catch (Exception e)
            {
                run = Task.FromException(e);
            }

            var result = new PipelineResult(state, run.IsCompleted);
            if (run.IsCompleted)
            {
                result.Complete(run, application, owinContext);
                callback?.Invoke(result);
                return result;
            }

            run.ContinueWith(t =>
            {
                result.Complete(t, application, owinContext);
                // System.Web goes on with the request on this thread: give it the request's context.
                HttpContext.Current = httpContext;
                try
                {
                    callback?.Invoke(result);
                }
                finally
                {
                    HttpContext.Current = null;
                }
            }, TaskScheduler.Default);
            return result;
        }

        private static void EndInvoke(IAsyncResult result)
        {
            var pipelineResult = (PipelineResult)result;
            pipelineResult.AsyncWaitHandle.WaitOne();
            if (pipelineResult.Error != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(pipelineResult.Error).Throw();
            }
        }

        private sealed class PipelineResult : IAsyncResult
        {
            private readonly ManualResetEvent _done = new ManualResetEvent(false);

            public PipelineResult(object state, bool completedSynchronously)
            {
                AsyncState = state;
                CompletedSynchronously = completedSynchronously;
            }

            public object AsyncState { get; }
            public WaitHandle AsyncWaitHandle => _done;
            public bool CompletedSynchronously { get; }
            public bool IsCompleted { get; private set; }
            public Exception Error { get; private set; }

            public void Complete(Task run, HttpApplication application, IOwinContext owinContext)
            {
                if (run.IsFaulted)
                {
                    Error = run.Exception.InnerExceptions.Count == 1 ? run.Exception.InnerException : run.Exception;
                }
                else if (run.IsCanceled)
                {
                    Error = new OperationCanceledException();
                }
                else if (!EndOfPipeline.WasReached(owinContext))
                {
                    // A middleware answered the request itself: the handler is not run.
                    application.CompleteRequest();
                }
                IsCompleted = true;
                _done.Set();
            }
        }
    }
}
