namespace TalsaTix.ETL.Abstractions.DomainModels
{
    /// <summary>
    /// A stored connection as ICommon.GetConnectionData returns it: its form data
    /// (ConnectionAllFormDataInformation) serialized as JSON.
    /// </summary>
    public class ConnectionData
    {
        public string ServiceInformationJson { get; set; }
    }
}
