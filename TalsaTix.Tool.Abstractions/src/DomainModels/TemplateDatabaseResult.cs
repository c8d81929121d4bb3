/*
 * Reports whether an operation was valid, with a message and a list of data strings.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    using System.Collections.Generic;

    public class TemplateDatabaseResult
    {
        public bool IsValid { get; set; }
        public string Message { get; set; }
        public IEnumerable<string> Data { get; set; }
    }
}
