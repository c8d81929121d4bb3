/*
 * Base for the result-carrying models, with a long Id, a message text and a validity flag.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    public class MessageInfo
    {
        public long Id { get; set; }
        public string Message { get; set; }
        public bool IsValid { get; set; }
    }
}
