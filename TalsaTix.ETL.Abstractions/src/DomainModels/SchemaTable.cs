/*
 * Holds a set of settable properties under short names, all strings except the int PN. With no
 * initializers, PN starts at 0 and the strings start at null.
 */
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class SchemaTable
    {
        public string TN { get; set; }
        public string DT { get; set; }
        public string authenticationType { get; set; }
        public string SN { get; set; }
        public string DN { get; set; }
        public string UN { get; set; }
        public string UP { get; set; }
        public string SEN { get; set; }
        public string SID { get; set; }
        public int PN { get; set; }

    }
}
