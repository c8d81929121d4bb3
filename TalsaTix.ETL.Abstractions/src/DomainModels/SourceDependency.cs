/*
 * Extends MessageInfo with one array of source names, which stays null until a caller assigns it.
 */
using System.ComponentModel.DataAnnotations;
using TalsaTix.ETL.Abstractions.CustomAttributes;
using TalsaTix.Tool.Abstractions.DomainModels;


namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class SourceDependency : MessageInfo
    {

        public string[] sourceName { get; set; }



    }

}
