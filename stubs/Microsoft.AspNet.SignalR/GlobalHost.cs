// Stands in for Microsoft.AspNet.SignalR.GlobalHost, IHubContext, Infrastructure.IConnectionManager
// and Hubs.IHubConnectionContext (package Microsoft.AspNet.SignalR.Core): the way server code gets a
// hub's context to call methods on its clients (hubContext.Clients.All.someMethod(args)). SignalR's
// server is not rebuilt here, so a hub has no connected clients and such a call reaches nobody.
using System.Dynamic;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.AspNet.SignalR.Infrastructure;

namespace Microsoft.AspNet.SignalR
{
    public static class GlobalHost
    {
        public static IConnectionManager ConnectionManager { get; } = new ConnectionManager();
    }

    public interface IHubContext
    {
        IHubConnectionContext<dynamic> Clients { get; }
    }

    internal sealed class ConnectionManager : IConnectionManager
    {
        public IHubContext GetHubContext<T>() where T : Hub
        {
            return new HubContext();
        }
    }

    internal sealed class HubContext : IHubContext
    {
        public IHubConnectionContext<dynamic> Clients { get; } = new HubClients();
    }

    internal sealed class HubClients : IHubConnectionContext<object>
    {
        public object All { get; } = new ClientProxy();
    }

    // Any client method called on it is sent to the hub's connected clients: there are none, so
    // the call completes at once, as SignalR's does once the message is handed over.
    internal sealed class ClientProxy : DynamicObject
    {
        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            result = Task.FromResult<object>(null);
            return true;
        }
    }
}

namespace Microsoft.AspNet.SignalR.Infrastructure
{
    public interface IConnectionManager
    {
        IHubContext GetHubContext<T>() where T : Hub;
    }
}

namespace Microsoft.AspNet.SignalR.Hubs
{
    public interface IHubConnectionContext<T>
    {
        T All { get; }
    }
}
