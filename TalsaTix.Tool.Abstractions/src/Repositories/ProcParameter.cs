/*
 * A name paired with a value held as object, so a value of any type fits.
 */
namespace TalsaTix.Tool.Abstractions.Repositories
{
    public class ProcParameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
