/*
 * Declares the contract for creating, updating, testing and removing database and flat-file
 * connections and for reading their form data, column details and files. Writes take
 * ConnectionInformation, FlatFileInformation, ConnectionFlatFilesInformation, ColumnInformation or
 * ConnectionTable and return MessageInfo.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions.DomainModels;
using System.Collections.Generic;

namespace TalsaTix.ETL.Abstractions
{
    public interface IConnection
    {
        MessageInfo CreateConnectionSql(ConnectionInformation request);
        MessageInfo UpdateConnectionSQL(ConnectionInformation request);
        MessageInfo UpdateTestConnection(ConnectionInformation request);
        MessageInfo CreateConnectionFlatFiles(ConnectionInformation request);
        MessageInfo UpdateConnectionFlatFiles(ConnectionInformation request);
        MessageInfo UpdateFlatFile(FlatFileInformation request);
        MessageInfo UpdateColumnFile(FlatFileInformation request);
        MessageInfo CreateConnectionDetail_sqlForm(ConnectionInformation request);
        MessageInfo CreateConnectionDetail_flatDelimitedForm(ConnectionFlatFilesInformation result);
        IEnumerable<ConnectionTable> GetDataSource(int sourceId);
        IEnumerable<ConnectionTable> GetConnectionTableInformation();
        /// <summary>
        /// Bulk delete by long ids returns a string array, unlike the single flat-file deletes
        /// below, which return a ConnectionTable.
        /// </summary>
        string[] DeleteConnection(List<long> connectionId);
        IEnumerable<ConnectionAllFormDataInformation> GetFileFormsData(int connectionId);
        IEnumerable<ConnectionAllFormDataInformation> GetDatabaseConnectionDetail(int connectionId);
        IEnumerable<ConnectionAllFormDataInformation> GetflatFileConnectionDetail(int connectionId);
        IEnumerable<ConnectionAllFormDataInformation> GetDatabaseFormsData(int connectionId);
        MessageInfo UpdateConnectionDetails(ConnectionFlatFilesInformation request);
        MessageInfo UpdateConnection(ConnectionTable request);
        MessageInfo UpdateConnectionDetailsFiles(ConnectionFlatFilesInformation request);
        MessageInfo AddFileInformation(ColumnInformation request);
        MessageInfo UpdateFileInformation(ColumnInformation request);
        IEnumerable<ConnectionInformation> CountTableOfConnections();
        IEnumerable<ConnectionInformation> GetFileConnectionId();
        IEnumerable<ConnectionInformation> GetFileDetailConnectionId();
        IEnumerable<FlatFileInformation> GetColumnDetailData(int fileConnectionId);
        IEnumerable<FlatFileInformation> GetColumnDetailDataInformation(int fileConnectionId);
        MessageInfo AddFlatFile(FlatFileInformation request);
        ConnectionTable DeleteFlatFileTableData(int id);
        ConnectionTable DeleteFlatFile(int fileConnectionDetailsId);
        List<string> GetFileServerFile(FlatFileInformation request);
        List<string> GetFileChange(FlatFileInformation request);
        List<string> GetFileChangeData(FlatFileInformation request);
        /// <summary>
        /// TestConnection and UpdateTestConnection share the same parameter and return types, so
        /// only the chosen name separates them.
        /// </summary>
        MessageInfo TestConnection(ConnectionInformation request);
        /// <summary>
        /// Takes its own ConnectionMetaData request and returns a plain string array.
        /// </summary>
        string[] MetaDataConnection(ConnectionMetaData request);
    }
}
