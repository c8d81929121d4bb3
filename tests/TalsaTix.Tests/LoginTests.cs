/*
 * xUnit tests that drive the API through a shared fixture: they log in, send requests with or
 * without a token, and check status codes and returned data. Some tests also resolve services from
 * the bootstrapped container directly. One test changes a user row in the database and puts it
 * back in a finally block, so later tests still see the seeded state.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using TalsaTix.Tool.Abstractions;
using System.Web.Http;
using SimpleInjector.Extensions.ExecutionContextScoping;
using TalsaTix.Tool.Api;
using TalsaTix.Tool.Bootstrapper;
using Xunit;

namespace TalsaTix.Tests
{
    /// <summary>
    /// In xUnit, tests in the same collection share one fixture instance and do not run in parallel
    /// with each other.
    /// </summary>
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
        public void AnEmptyDomainLogsInAsNoDomain()
        {
            Assert.NotNull(_api.Login("UserAdmin", ApiFixture.AdminPassword, "")?["AuthToken"]);
        }

        [Fact]
        public void WrongPasswordGivesNoLogin()
        {
            // A wrong password is checked twice: once with the seeded flag and again after the
            // flag is cleared.
            Assert.Null(_api.Login("UserAdmin", "wrong"));
            // An admin whose password another admin has set is no longer flagged new.
            ApiFixture.Execute("UPDATE Users SET IsNewUser = 0 WHERE UserName = 'UserAdmin'", ConfigurationManager.AppSettings["DatabaseName"]);
            try
            {
                Assert.Null(_api.Login("UserAdmin", "wrong"));
                Assert.NotNull(_api.Login("UserAdmin", ApiFixture.AdminPassword));
            }
            finally
            {
                // Restores the seeded flag even if an assertion fails, because other tests use the
                // same database.
                ApiFixture.Execute("UPDATE Users SET IsNewUser = 1 WHERE UserName = 'UserAdmin'", ConfigurationManager.AppSettings["DatabaseName"]);
            }
        }

        [Fact]
        public void ProtectedRoutesRefuseMissingOrUnknownTokens()
        {
            // Both a missing token and an unrecognised token must be refused with 401.
            Assert.Equal(HttpStatusCode.Unauthorized, _api.Send(HttpMethod.Get, "User/getUsers", withToken: false).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, _api.Send(HttpMethod.Get, "User/getUsers", token: "unknown").StatusCode);
            // This route answers without a token, so the 401 results above come from the token
            // check and not from a route that does not exist.
            Assert.Equal(HttpStatusCode.OK, _api.Send(HttpMethod.Get, "LdapDomain", withToken: false).StatusCode);
        }

        [Fact]
        public void ExpiredTokensAreRefused()
        {
            var sessions = Bootstrap.Container.GetInstance<ISessionService>();
            // Builds a token whose tick value is one second before now, so the server should treat
            // it as expired.
            var expired = sessions.GenerateToken("UserAdmin", Guid.NewGuid().ToString("N"), DateTime.Now.AddSeconds(-1).Ticks);
            Assert.Equal(HttpStatusCode.Unauthorized, _api.Send(HttpMethod.Get, "User/getUsers", token: expired).StatusCode);
        }

        [Fact]
        public void EveryControllerResolvesFromTheContainer()
        {
            // Takes only concrete, non-open-generic ApiController types, because only these can be
            // built.
            var controllers = typeof(WebApiApplication).Assembly.GetTypes()
                .Where(t => typeof(ApiController).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition);
            // Simple Injector can only resolve scoped registrations while a scope is active.
            using (Bootstrap.Container.BeginExecutionContextScope())
            {
                foreach (var controller in controllers)
                    Assert.NotNull(Bootstrap.Container.GetInstance(controller));
            }
        }

        [Fact]
        public void ProductOffersAreListed()
        {
            // Expects exactly three offers, so this depends on the seeded data.
            Assert.Equal(3, _api.Get("productoffers").Count());
        }

        [Fact]
        public void PreflightRequestsGetTheAllowedOriginHeadersAndMethods()
        {
            // The relative URI is resolved against the client's base address.
            var request = new HttpRequestMessage(HttpMethod.Options, "login");
            request.Headers.Add("Origin", "http://client.test");
            request.Headers.Add("Access-Control-Request-Method", "POST");
            request.Headers.Add("Access-Control-Request-Headers", "content-type,evlemextokenheader");
            var response = _api.Client.SendAsync(request).Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // The request's origin must be echoed back exactly, not replaced with a wildcard.
            Assert.Equal("http://client.test", response.Headers.GetValues("Access-Control-Allow-Origin").Single());
            Assert.Contains("POST", response.Headers.GetValues("Access-Control-Allow-Methods").Single());
            Assert.Contains("evlemextokenheader", response.Headers.GetValues("Access-Control-Allow-Headers").Single());
        }
    }
}
