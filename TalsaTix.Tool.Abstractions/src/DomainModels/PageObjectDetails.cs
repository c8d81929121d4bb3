namespace TalsaTix.Tool.Abstractions.DomainModels
{
    /// <summary>
    /// The images are base64 data URLs.
    /// </summary>
    public class PageObjectDetails
    {
        public string objectName { get; set; }
        public object objectProperties { get; set; }
        public string objectImage { get; set; }
        public string pageImage { get; set; }
    }
}
