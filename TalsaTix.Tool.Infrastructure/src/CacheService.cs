using System;
using System.Runtime.Caching;
using TalsaTix.Tool.Abstractions;

namespace TalsaTix.Tool.Infrastructure
{
    /// <summary>
    /// Provides capabilities to operate with in-memory cache service.
    /// </summary>
    public class CacheService : ICacheService
    {
        #region | Field(s) |

        /// <summary>
        /// The cache service object.
        /// </summary>
        private readonly ObjectCache _cache;

        /// <summary>
        /// The synchronization root.
        /// </summary>
        private readonly object _syncRoot = new object();

        #endregion

        #region | Constructor |

        /// <summary>
        /// Initializes a new instance of the <see cref="CacheService"/> class.
        /// </summary>
        public CacheService()
        {
            // MemoryCache.Default is shared by the whole process, so keys from every CacheService
            // instance and any other code using the default cache share one namespace.
            _cache = MemoryCache.Default;
        }

        #endregion

        #region | ICacheService Member(s) |

        /// <summary>
        /// Adds the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <param name="expiration">The expiration date.</param>
        public void Add(string key, object value, DateTime expiration)
        {
            // The lock keeps the remove-then-add pair atomic against other callers of this
            // instance; ObjectCache.Add does not overwrite an existing key, so the old entry must
            // be removed first.
            lock (_syncRoot)
            {
                if (_cache.Contains(key))
                {
                    _cache.Remove(key);
                }

                _cache.Add(key, value, expiration);
            }
        }

        /// <summary>
        /// Gets the cache specified by key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>The value assoicated with key.</returns>
        public object Get(string key)
        {
            lock (_syncRoot)
            {
                return _cache.Get(key);
            }
        }

        /// <summary>
        /// Expires the cache.
        /// </summary>
        /// <param name="key">The key.</param>
        public void Expire(string key)
        {
            // Replaces the entry with one whose absolute expiration is already past, so later Get
            // calls return null rather than the old value.
            Add(key, string.Empty, DateTime.Now.AddMinutes(-10));
        }

        #endregion
    }
}
