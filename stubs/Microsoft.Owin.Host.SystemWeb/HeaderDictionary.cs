// Stands in for Microsoft.Owin's HeaderDictionary (package Microsoft.Owin): request or response
// headers seen as IHeaderDictionary (name -> values), read from and written to System.Web's header
// collection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Microsoft.Owin.Host.SystemWeb
{
    internal sealed class HeaderDictionary : IHeaderDictionary
    {
        private readonly NameValueCollection _headers;

        public HeaderDictionary(NameValueCollection headers)
        {
            _headers = headers;
        }

        public string[] this[string key]
        {
            get
            {
                string[] values;
                if (!TryGetValue(key, out values))
                {
                    throw new KeyNotFoundException(key);
                }
                return values;
            }
            set
            {
                _headers.Remove(key);
                foreach (var v in value)
                {
                    _headers.Add(key, v);
                }
            }
        }

        public ICollection<string> Keys => _headers.AllKeys.Where(k => k != null).ToList();
        public ICollection<string[]> Values => Keys.Select(k => _headers.GetValues(k)).ToList();
        public int Count => Keys.Count;
        public bool IsReadOnly => false;

        public void Add(string key, string[] value)
        {
            if (ContainsKey(key))
            {
                throw new ArgumentException("The header is already present: " + key, nameof(key));
            }
            this[key] = value;
        }

        public void Add(KeyValuePair<string, string[]> item) => Add(item.Key, item.Value);
        public void Clear() => _headers.Clear();
        public bool Contains(KeyValuePair<string, string[]> item) => TryGetValue(item.Key, out var v) && v.SequenceEqual(item.Value);
        public bool ContainsKey(string key) => _headers.GetValues(key) != null;

        public void CopyTo(KeyValuePair<string, string[]>[] array, int arrayIndex) =>
            this.ToList().CopyTo(array, arrayIndex);

        public IEnumerator<KeyValuePair<string, string[]>> GetEnumerator() =>
            Keys.Select(k => new KeyValuePair<string, string[]>(k, _headers.GetValues(k))).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public bool Remove(string key)
        {
            if (!ContainsKey(key))
            {
                return false;
            }
            _headers.Remove(key);
            return true;
        }

        public bool Remove(KeyValuePair<string, string[]> item) => Contains(item) && Remove(item.Key);

        public bool TryGetValue(string key, out string[] value)
        {
            value = _headers.GetValues(key);
            return value != null;
        }
    }
}
