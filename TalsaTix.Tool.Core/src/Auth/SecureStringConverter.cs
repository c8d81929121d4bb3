/*
 * Converts between plain strings and SecureString. ConvertTo appends each character and returns an
 * empty SecureString for null or whitespace-only input. ConvertFrom copies the secured text into
 * unmanaged memory to read it back.
 */
using TalsaTix.Tool.Abstractions.Auth;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Web;

namespace TalsaTix.Tool.Core.Auth
{
    public class SecureStringConverter : ISecureStringConverter
    {
        public SecureString ConvertTo(string value)
        {
            var res = new SecureString();

            if (string.IsNullOrWhiteSpace(value))
                return res;

            value.ToList().ForEach(c => res.AppendChar(c));
            return res;
        }
        public string ConvertFrom(SecureString value)
        {
            IntPtr ptr = IntPtr.Zero;

            try
            {
                ptr = Marshal.SecureStringToGlobalAllocUnicode(value);
                return Marshal.PtrToStringUni(ptr);
            }
            finally
            {
                // Zeroes and frees the unmanaged copy even when reading it throws.
                Marshal.ZeroFreeGlobalAllocUnicode(ptr);
            }
        }
    }
}
