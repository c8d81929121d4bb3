namespace TalsaTix.Tool.Abstractions.DomainModels
{
    /// <summary>
    /// An object matches when one of its property values equals id, name or placeholder.
    /// </summary>
    public class LocateObjectRequest
    {
        public long RepositoryId { get; set; }
        public string id { get; set; }
        public string name { get; set; }
        public string placeholder { get; set; }
    }
}
