using System.Net;
using System.Net.Http;
using Xunit;

namespace TalsaTix.Tests
{
    [Collection("api")]
    public class LoginTests
    {
        private readonly ApiFixture _api;

        public LoginTests(ApiFixture api)
        {
            _api = api;
        }

        [Fact]
        public void AdminLogsInAndTheTokenOpensProtectedRoutes()
        {
            var login = _api.Login("UserAdmin", ApiFixture.AdminPassword);
            Assert.True((bool)login["IsSuperAdmin"]);
            Assert.False(string.IsNullOrEmpty((string)login["AuthToken"]));
            Assert.Contains(_api.Get("User/getUsers"), u => (string)u["UserName"] == "UserAdmin");
        }

        [Fact]
        public void WrongPasswordGivesNoLogin()
        {
            Assert.Null(_api.Login("UserAdmin", "wrong"));
        }

        [Fact]
        public void ProtectedRoutesRefuseMissingOrUnknownTokens()
        {
            Assert.Equal(HttpStatusCode.Unauthorized, _api.Send(HttpMethod.Get, "User/getUsers", withToken: false).StatusCode);
            var request = new HttpRequestMessage(HttpMethod.Get, "User/getUsers");
            request.Headers.Add("EvlemexTokenHeader", "unknown");
            Assert.Equal(HttpStatusCode.Unauthorized, _api.Client.SendAsync(request).Result.StatusCode);
            Assert.Equal(HttpStatusCode.OK, _api.Send(HttpMethod.Get, "LdapDomain", withToken: false).StatusCode);
        }
    }
}
