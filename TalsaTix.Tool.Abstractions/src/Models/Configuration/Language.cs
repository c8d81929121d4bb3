namespace TalsaTix.Tool.Abstractions.Models.Configuration
{
    /// <summary>
    /// A language the tool offers, with its culture name.
    /// </summary>
    public class Language
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Culture { get; set; }
    }
}
