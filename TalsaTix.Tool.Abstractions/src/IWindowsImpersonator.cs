/*
 * Starts impersonation of a domain account from a secure password; instances are disposable.
 */
using System;
using System.Security;

namespace TalsaTix.Tool.Abstractions
{
    public interface IWindowsImpersonator : IDisposable
    {
        IImpersonationContext Impersonate(string domain, string username, SecureString password);
    }
}
