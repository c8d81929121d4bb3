using System;
using TalsaTix.Tool.Abstractions;

namespace TalsaTix.Tool.Core
{
    /// <summary>
    /// Issues session tokens and keeps each in the cache with its user until it expires, so a token
    /// is valid only while it is in the cache.
    /// </summary>
    public class SessionService : ISessionService
    {
        private const string TokenKeyPrefix = "SessionToken:";

        private readonly ICacheService _cacheService;
        private readonly ISettingsProvider _settingsProvider;
        private readonly ISession _session;

        public SessionService(ICacheService cacheService, ISettingsProvider settingsProvider, ISession session)
        {
            _cacheService = cacheService;
            _settingsProvider = settingsProvider;
            _session = session;
        }

        public bool IsTokenValid()
        {
            return IsTokenValid(_session.TokenId);
        }

        public bool IsTokenValid(string token)
        {
            if (string.IsNullOrEmpty(token))
                return false;
            // An unknown or expired token is not in the cache; an expired entry reads as null or
            // as the empty string ICacheService.Expire leaves.
            return !string.IsNullOrEmpty(_cacheService.Get(TokenKeyPrefix + token) as string);
        }

        public string GenerateToken(string userName)
        {
            return GenerateToken(userName, Guid.NewGuid().ToString("N"), DateTime.Now.AddMinutes(_settingsProvider.SessionTimeoutInMinutes).Ticks);
        }

        // Stores the token for the user until the time that ticks gives, and returns it.
        public string GenerateToken(string username, string token, long ticks)
        {
            _cacheService.Add(TokenKeyPrefix + token, username, new DateTime(ticks));
            return token;
        }
    }
}
