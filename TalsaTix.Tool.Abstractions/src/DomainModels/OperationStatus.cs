namespace TalsaTix.Tool.Abstractions.DomainModels
{
    /// <summary>
    /// Returned by ConfirmUserProjectSetup; no caller reads any member.
    /// </summary>
    public class OperationStatus
    {
    }
}
