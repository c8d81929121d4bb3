namespace TalsaTix.Tool.Abstractions.DomainModels
{
    /// <summary>
    /// action is "cut" or "copy".
    /// </summary>
    public class PageUtilityRequest
    {
        public long pageId { get; set; }
        public long targetRepoId { get; set; }
        public string action { get; set; }
        public string createdBy { get; set; }
    }
}
