/*
 * Reads the current request user's identity from HttpContext.Current and splits its name into
 * domain and user parts; every getter needs a live request context.
 */
namespace TalsaTix.Tool.Api.Context
{
    using Abstractions;

    using System;
    using System.Web;

    public class UserContext : IUserContext
    {
        public string UsernameWithDomain
        {
            get { return HttpContext.Current.User.Identity.Name; }
        }

        public bool IsAuthenticatedUser
        {
            get { return HttpContext.Current.User.Identity.IsAuthenticated; }
        }

        public string UsernameWithoutDomainName
        {
            get
            {
                var username = ExtractDomainAndUserName(HttpContext.Current.User.Identity.Name).Item2;
                return username;
            }
        }

        public string DomainName
        {
            get
            {
                var domainName = ExtractDomainAndUserName(HttpContext.Current.User.Identity.Name).Item1;
                return domainName;
            }
        }

        private static Tuple<string, string> ExtractDomainAndUserName(string userName)
        {
            if (string.IsNullOrWhiteSpace(userName))
            {
                return new Tuple<string, string>("", "");
            }

            var splits = userName.Split(new[] { '\\' }, 2);

            var sUsername = splits.Length > 1 ? splits[1].Trim() : userName.Trim();

            var sDomain = splits.Length > 1 ? splits[0].Trim() : Environment.UserDomainName;

            return new Tuple<string, string>(sDomain, sUsername);
        }
    }
}
