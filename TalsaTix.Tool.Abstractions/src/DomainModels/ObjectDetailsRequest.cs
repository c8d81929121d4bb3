/*
 * Describes a page of a repository within a project, with its properties, the objects on it as
 * PageObjectDetails, and the requesting user by name and by id.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    using System.Collections.Generic;

    /// <summary>
    /// pageProperties is stored as its JSON text.
    /// </summary>
    public class ObjectDetailsRequest
    {
        public long projectId { get; set; }
        public long repositoryId { get; set; }
        public string pageName { get; set; }
        public object pageProperties { get; set; }
        public IEnumerable<PageObjectDetails> pageObjectDetails { get; set; }
        public string userName { get; set; }
        public long userid { get; set; }
    }
}
