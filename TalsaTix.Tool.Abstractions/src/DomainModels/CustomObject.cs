namespace TalsaTix.Tool.Abstractions.DomainModels
{
    /// <summary>
    /// One property of an object or page, with its comparison colour code.
    /// </summary>
    public class CustomObject
    {
        public string Property { get; set; }
        public string Value { get; set; }
        public string label { get; set; }
        public int ColorCode { get; set; }
    }
}
