/*
 * Extends MessageInfo with a single Name string, null until set.
 */
using TalsaTix.Tool.Abstractions.DomainModels;

namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class Validation : MessageInfo
    {

        public string Name { get; set; }




    }

}
