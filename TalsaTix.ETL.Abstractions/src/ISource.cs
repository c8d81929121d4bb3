/*
 * Declares source management: create, list, update, rename and delete sources, and list database
 * types.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions.DomainModels;
using System.Collections.Generic;

namespace TalsaTix.ETL.Abstractions
{
    public interface ISource
    {
        MessageInfo CreateSource(SourceInformation request);
        IEnumerable<SourceInformation> GetAllSource();
        MessageInfo UpdateSourceDetails(SourceInformation request);
        MessageInfo UpdateDataSourceName(SourceInformation request);
        /// <summary>
        /// Delete takes several long ids at once; the edit lookup takes one int and still returns a
        /// sequence.
        /// </summary>
        MessageInfo DeleteSource(List<long> SourceId);
        IEnumerable<SourceInformation> GetSourceForEdit(int SourceId);
        IEnumerable<SelectedDatabaseType> GetAllDataBaseType();

    }
}
