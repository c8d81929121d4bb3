namespace TalsaTix.Tool.Abstractions.DomainModels
{
    /// <summary>
    /// action is "cut" or "copy".
    /// </summary>
    public class ObjectUtilityRequest
    {
        public long objectId { get; set; }
        public long targetPageId { get; set; }
        public string action { get; set; }
        public string createdBy { get; set; }
    }
}
