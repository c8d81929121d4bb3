/*
 * SignalR hub for broadcasts started by the server: a static hub context lets any server code send
 * a message list to every connected client.
 */
using Microsoft.AspNet.SignalR;
using TalsaTix.Tool.Abstractions.Entities;
using System.Collections.Generic;

namespace TalsaTix.Tool.Api
{
    public class ServiceStatusHub : Microsoft.AspNet.SignalR.Hub
    {
        private static IHubContext hubContext = GlobalHost.ConnectionManager.GetHubContext<ServiceStatusHub>();

        public static void acknowledgeMessage(List<string> message)
        {
            hubContext.Clients.All.acknowledgeMessage(message);
        }

    }
}
