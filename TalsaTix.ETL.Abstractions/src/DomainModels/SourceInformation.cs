/*
 * Describes one source through its ids, environment, location and database details, all settable
 * properties, and unlike its neighbours it does not extend MessageInfo.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions.CustomAttributes;
using System.ComponentModel.DataAnnotations;


namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class SourceInformation
    {
        public int SourceId { get; set; }
        public int ProjectId { get; set; }
        public string sourceName { get; set; }
        public string Environment { get; set; }
        /// <summary>
        /// Path and the lowercase path further down are two separate properties, so a value set on
        /// one is not seen through the other.
        /// </summary>
        public string Path { get; set; }
        public string ShareLocation { get; set; }
        public string FileServer { get; set; }
        public string sourcetypeDatabase { get; set; }
        public string path { get; set; }
        public string DatabaseDetails { get; set; }


    }

}
