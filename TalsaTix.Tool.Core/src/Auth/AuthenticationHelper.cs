using System;
using System.Linq;

namespace TalsaTix.Tool.Core.Auth
{
    public static class AuthenticationHelper
    {
        /// <summary>
        /// Extracts the domain and user name.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <returns>Tuple.</returns>
        public static Tuple<string, string> ExtractDomainAndUserName(string userName)
        {
            if (string.IsNullOrWhiteSpace(userName))
            {
                // Empty or whitespace input yields two empty strings rather than null.
                return new Tuple<string, string>("", "");
            }
            // Splits at the first backslash only, so "corp\a\b" gives domain "corp" and user
            // "a\b".
            var userParts = userName.Split(new[] { '\\' }, 2); //Max 2
            //Get username from the userName if domain is supplied in both User Name and Domain fields
            var extractedUserName = userParts.Length > 1 ? userParts[1].Trim() : userName.Trim();

            //if in case Domain is also supplied 
            var extractedDomainName = userParts.Length > 1 ? userParts[0].Trim() : Environment.UserDomainName;

            return new Tuple<string, string>(extractedDomainName, extractedUserName);
        }
    }
}
