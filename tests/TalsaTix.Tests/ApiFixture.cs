using System;
using System.Configuration;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalsaTix.Tool.Api;
using Xunit;

namespace TalsaTix.Tests
{
    /// <summary>
    /// The program as Application_Start joins it, over a test database that its own initializer
    /// makes from an empty server; requests go through the in-memory Web API pipeline.
    /// </summary>
    public class ApiFixture : IDisposable
    {
        public const string AdminPassword = "TalsaTixAdmin1";
        public const string ServerConnection = "server=localhost;port=3306;uid=talsatix;pwd=talsatix;SslMode=None";

        private readonly HttpServer _server;
        public HttpClient Client { get; }
        public string Token { get; private set; }

        public ApiFixture()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Execute("DROP DATABASE IF EXISTS " + ConfigurationManager.AppSettings["DatabaseName"]);
            // Touching System.Web makes Mono read settings through the web configuration, which
            // has no site outside ASP.NET: the test host's own configuration is put back.
            var appConfig = ConfigSystem.GetValue(null);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            SetHttpContext();
            var configuration = GlobalConfiguration.Configuration;
            ConfigSystem.SetValue(null, appConfig);
            // Outside ASP.NET there is no BuildManager: controllers are found in the loaded assemblies.
            GlobalConfiguration.Configuration.Services.Replace(typeof(IAssembliesResolver), new DefaultAssembliesResolver());
            GlobalConfiguration.Configuration.Services.Replace(typeof(IHttpControllerTypeResolver), new DefaultHttpControllerTypeResolver());
            typeof(WebApiApplication).GetMethod("Application_Start", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(new WebApiApplication(), null);
            GlobalConfiguration.Configuration.IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Always;
            _server = new HttpServer(GlobalConfiguration.Configuration);
            Client = new HttpClient(_server) { BaseAddress = new Uri("http://localhost/") };
            Token = Login("UserAdmin", AdminPassword)?["AuthToken"]?.ToString();
        }

        private static readonly FieldInfo ConfigSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);

        public static void Execute(string sql, string database = null)
        {
            using (var connection = new MySqlConnection(ServerConnection + (database == null ? "" : ";database=" + database)))
            {
                connection.Open();
                new MySqlCommand(sql, connection).ExecuteNonQuery();
            }
        }

        // UserContext reads the signed-in user from the current HttpContext, as under ASP.NET.
        private static void SetHttpContext()
        {
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null))
            {
                User = new GenericPrincipal(new GenericIdentity("UserAdmin"), new string[0])
            };
        }

        public JToken Login(string userName, string password, string domainName = null)
        {
            return Post("login", new { UserName = userName, Password = password, DomainName = domainName }, withToken: false);
        }

        public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Sends with the admin's token, another token when given, or none without withToken.
        /// </summary>
        public HttpResponseMessage Send(HttpMethod method, string path, object body = null, bool withToken = true, string token = null)
        {
            SetHttpContext();
            var request = new HttpRequestMessage(method, path);
            if (withToken && (token ?? Token) != null)
                request.Headers.Add("EvlemexTokenHeader", token ?? Token);
            if (body != null)
                request.Content = new StringContent(body as string ?? JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            var response = Client.SendAsync(request).Result;
            // As the host does at the end of a request: the request's scope (its unit of work) ends.
            request.DisposeRequestResources();
            return response;
        }

        public JToken Get(string path, bool withToken = true) => Read(Send(HttpMethod.Get, path, null, withToken));

        public JToken Post(string path, object body = null, bool withToken = true) => Read(Send(HttpMethod.Post, path, body ?? new { }, withToken));

        public static JToken Read(HttpResponseMessage response)
        {
            var text = response.Content?.ReadAsStringAsync().Result;
            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException($"{(int)response.StatusCode}: {text}");
            var token = string.IsNullOrEmpty(text) ? null : JToken.Parse(text);
            return token?.Type == JTokenType.Null ? null : token;
        }

        public void Dispose()
        {
            Client.Dispose();
            _server.Dispose();
        }
    }

    [CollectionDefinition("api")]
    public class ApiCollection : ICollectionFixture<ApiFixture> { }
}
