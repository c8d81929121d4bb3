// Stands in for Microsoft.AspNet.SignalR.Hub (package Microsoft.AspNet.SignalR.Core): the base class
// of a hub. SignalR's server is not rebuilt here, so no client ever connects to a hub.
namespace Microsoft.AspNet.SignalR
{
    public abstract class Hub
    {
    }
}
