using System;

namespace TalsaTix.Tool.Abstractions
{
    /// <summary>
    /// An impersonation started by IWindowsImpersonator; Undo or Dispose ends it.
    /// </summary>
    public interface IImpersonationContext : IDisposable
    {
        void Undo();
    }
}
