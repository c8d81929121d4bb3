/*
 * Turns a string into a signed token and back: the text and a tick value are authenticated with
 * HMAC-SHA256 and packed as Base64 of 'hash:text:ticks'. DecryptText splits that form, recomputes
 * the MAC over the text and ticks, and returns the text only when the MACs match. Both directions
 * derive the MAC key the same way through GetHashedPassword, so a token verifies only against that
 * same derivation. The text travels as-is inside the Base64 envelope; only its integrity is
 * checked.
 */
using TalsaTix.Tool.Abstractions.Exceptions;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace TalsaTix.Tool.Core
{
    public class EncryptionService : Abstractions.IEncryptionService
    {
        private const string emailKey = "EMAIL_KEY_PLACEHOLDER";
        private const string _algHash = "HmacSHA256";
        private const string _saltHash = "SALT_PLACEHOLDER";

        /// <summary>
        /// Returns null for null or empty text. Example: text 'x' with ticks 5 gives MAC input
        /// 'x:5' and the token Base64('M:x:5'), where M is the Base64 MAC.
        /// </summary>
        public string EncryptText(string plainText, int ticks)
        {
            if (string.IsNullOrEmpty(plainText))
            {
                return null;
            }
            string _hashPartHash;
            string combinedDataValue;
            string checkesum = string.Join(":", new string[] { plainText, ticks.ToString() });

            using (var macobject = HMAC.Create(_algHash))
            {
                // The key is the UTF-8 bytes of a derived Base64 string, recomputed on every call;
                // DecryptText must derive it the same way.
                macobject.Key = Encoding.UTF8.GetBytes(GetHashedPassword(emailKey));
                // The return value is not used; the MAC is read back from Hash on the next line.
                macobject.ComputeHash(Encoding.UTF8.GetBytes(checkesum));
                _hashPartHash = Convert.ToBase64String(macobject.Hash);
                combinedDataValue = string.Join(":", new string[] { plainText, ticks.ToString() });
            }
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Join(":", new string[] { _hashPartHash, combinedDataValue })));
        }
        /// <summary>
        /// Returns an empty string for null or empty input, for a layout that isn't three parts, or
        /// for a MAC mismatch; input that isn't valid Base64 makes Convert.FromBase64String throw
        /// FormatException. The ticks part serves only as MAC input.
        /// </summary>
        public string DecryptText(string decryptText)
        {
            string decryptedString = string.Empty;
            if (string.IsNullOrEmpty(decryptText))
            {
                return string.Empty;
            }
            var userText = Encoding.UTF8.GetString(Convert.FromBase64String(decryptText));
            var secretInfo = userText.Split(':');
            // A Base64 MAC holds no colons and the ticks come last, so any extra parts belong to
            // the text and are joined again: 'M:a:b:5' becomes ['M','a:b','5'].
            if (secretInfo.Length > 3) secretInfo = new[] { secretInfo[0], string.Join(":", secretInfo.Skip(1).Take(secretInfo.Length - 2)), secretInfo[secretInfo.Length - 1] };
            if (secretInfo.Length != 3)
            {
                return decryptedString;
            }
            string expectedHash;
            string checkesum = string.Join(":", new string[] { secretInfo[1], secretInfo[2] });
            using (var macobject = HMAC.Create(_algHash))
            {
                macobject.Key = Encoding.UTF8.GetBytes(GetHashedPassword(emailKey));
                expectedHash = Convert.ToBase64String(macobject.ComputeHash(Encoding.UTF8.GetBytes(checkesum)));
            }
            if (!HashEquals(expectedHash, secretInfo[0]))
            {
                return decryptedString;
            }
            decryptedString = secretInfo[1];
            return decryptedString;
        }

        /// <summary>
        /// ORs together the XOR of every byte pair, so it visits all bytes instead of stopping at
        /// the first difference; differing lengths return false at once.
        /// </summary>
        private static bool HashEquals(string expected, string actual)
        {
            var expectedBytes = Encoding.UTF8.GetBytes(expected);
            var actualBytes = Encoding.UTF8.GetBytes(actual);
            if (expectedBytes.Length != actualBytes.Length)
            {
                return false;
            }
            int diff = 0;
            for (int i = 0; i < expectedBytes.Length; i++)
            {
                diff |= expectedBytes[i] ^ actualBytes[i];
            }
            return diff == 0;
        }

        /// <summary>
        /// Uses 0 as the tick value, so the token decodes as 'hash:text:0'.
        /// </summary>
        public string EncryptText(string plainText)
        {
            return EncryptText(plainText, 0);
        }
        /// <summary>
        /// Derives the MAC key: HMAC-SHA256 keyed with the salt over 'tokenKey:salt', returned as
        /// Base64.
        /// </summary>
        static string GetHashedPassword(string tokenKey)
        {
            string _hashKey = string.Join(":", new string[] { tokenKey, _saltHash });

            using (var macobject = HMAC.Create(_algHash))
            {
                macobject.Key = Encoding.UTF8.GetBytes(_saltHash);
                macobject.ComputeHash(Encoding.UTF8.GetBytes(_hashKey));

                return Convert.ToBase64String(macobject.Hash);
            }

        }
    }
}
