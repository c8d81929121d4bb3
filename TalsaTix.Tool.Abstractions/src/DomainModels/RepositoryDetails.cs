namespace TalsaTix.Tool.Abstractions.DomainModels
{
    /// <summary>
    /// Serves both as a repository list item (RepoId, RepoName, label, value) and as one cut/copy/update step (type, ids, properties).
    /// </summary>
    public class RepositoryDetails
    {
        public int RepoId { get; set; }
        public string RepoName { get; set; }
        public string label { get; set; }
        public int value { get; set; }
        public string type { get; set; }
        public long objectId { get; set; }
        public long oldPageId { get; set; }
        public long newPageId { get; set; }
        public long newRepoId { get; set; }
        public object properties { get; set; }
        public string createdBy { get; set; }
    }
}
