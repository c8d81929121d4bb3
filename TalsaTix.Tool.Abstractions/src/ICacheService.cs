namespace TalsaTix.Tool.Abstractions
{
    using System;

    using TalsaTix.Tool.Abstractions.CustomAttributes;

    /// <summary>
    /// Cache service
    /// </summary>
    [CoreAccessOnly]
    public interface ICacheService
    {
        /// <summary>
        /// Add cache item
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="value">value</param>
        /// <param name="expiration">cache expiration</param>
        void Add(string key, object value, DateTime expiration);

        /// <summary>
        /// Get cached item
        /// </summary>
        /// <param name="key">key</param>
        /// <returns>Return cached object</returns>
        object Get(string key);

        /// <summary>
        /// Expire cached item
        /// </summary>
        /// <param name="key">key</param>
        void Expire(string key);
    }
}
