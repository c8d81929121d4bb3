using TalsaTix.ETL.Abstractions.DomainModels;
using System.Collections.Generic;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Repositories;

namespace TalsaTix.ETL.Abstractions
{
    /// <summary>
    /// Shared helper for resolving connection details and building connection strings.
    /// </summary>
    public interface ICommon
    {
        /// <summary>
        /// Callers supply the unit of work, logger and encryption service, so this member holds
        /// none of its own.
        /// </summary>
        List<ConnectionAllFormDataInformation> GetConnectionInformation(int connectionId, IUnitOfWork unitOfWork, ILogger logger, IEncryptionService encryptionService);
        /// <summary>
        /// Accepts an untyped value, so the argument type is not checked at compile time.
        /// </summary>
        string GetConnectionString(object dataValue);
        /// <summary>
        /// Returns the connection as JSON: a ConnectionData whose ServiceInformationJson holds the
        /// connection's form data (ConnectionAllFormDataInformation) with the password decrypted.
        /// </summary>
        string GetConnectionData(int connectionId, IUnitOfWork unitOfWork, ILogger logger);
    }
}
