using System.Web;
using TalsaTix.Tool.Abstractions;

namespace TalsaTix.Tool.Core
{
    public class Session : ISession
    {
        private readonly ISettingsProvider _settingsProvider;

        public Session(ISettingsProvider settingsProvider)
        {
            _settingsProvider = settingsProvider;
        }

        // The token that the current request carries in the header named by the
        // AuthorizationTokenKeyName setting; null outside a request or without the header.
        public string TokenId
        {
            get { return HttpContext.Current?.Request.Headers[_settingsProvider.ApiAuthorizationTokenKeyname]; }
        }
    }
}
