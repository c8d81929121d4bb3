namespace TalsaTix.Tool.Abstractions.DomainModels
{
    /// <summary>
    /// Connection details and lookup target for reading values from an external database.
    /// </summary>
    public class DatabaseDetail
    {
        public string DbType { get; set; }
        public string DataBaseServer { get; set; }
        public string Port { get; set; }
        public string Database { get; set; }
        public string AuthMode { get; set; }
        public string DbUser { get; set; }
        public string DbPwd { get; set; }
        public string Table { get; set; }
        public string TableColumn { get; set; }
        public string SqlQuery { get; set; }
        public string controlType { get; set; }
        public string controlDataType { get; set; }
    }
}
