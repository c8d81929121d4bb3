namespace TalsaTix.Tool.Abstractions.Enterprise
{
    /// <summary>
    /// Data holds either a message text or the result rows.
    /// </summary>
    public class Payload
    {
        public string ResultCode { get; set; }
        public string Message { get; set; }
        public int Count { get; set; }
        public object Data { get; set; }
    }
}
