/*
 * Reports whether the database is in single-user mode; the attribute only silences a naming
 * analyzer rule.
 */
namespace TalsaTix.Tool.Abstractions
{
    using System.Diagnostics.CodeAnalysis;

    using TalsaTix.Tool.Abstractions.CustomAttributes;

    [SuppressMessage("Microsoft.Naming", "CA1716", Justification = "CALVEFEN-CA1716 A framework name cannot be reserved by language.")]
    public interface IDatabaseStatus
    {
        bool IsSingleUserMode();
    }
}
