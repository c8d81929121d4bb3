/*
 * Like Payload, but with no count and with Data held as a string.
 */
namespace TalsaTix.Tool.Abstractions.Enterprise
{
    public class PayloadPost
    {
        public string ResultCode { get; set; }
        public string Message { get; set; }
        public string Data { get; set; }
    }
}
