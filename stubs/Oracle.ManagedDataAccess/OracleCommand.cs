// Stands in for Oracle.ManagedDataAccess.Client.OracleCommand (package Oracle.ManagedDataAccess): the
// SQL text, its connection and its bind parameters. Running it needs an open connection, which this
// stand-in's OracleConnection never reaches (it cannot speak Oracle's protocol), so execution
// fails as the real client does on a connection that is not open.
using System.Data;
using System.Data.Common;

namespace Oracle.ManagedDataAccess.Client
{
    public sealed class OracleCommand : DbCommand
    {
        private readonly OracleParameterCollection _parameters = new OracleParameterCollection();

        public OracleCommand()
        {
        }

        public OracleCommand(string cmdText, OracleConnection conn)
        {
            CommandText = cmdText;
            Connection = conn;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new OracleConnection Connection { get; set; }

        public new OracleParameterCollection Parameters => _parameters;

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (OracleConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection => _parameters;

        protected override DbTransaction DbTransaction { get; set; }

        public new OracleDataReader ExecuteReader()
        {
            return (OracleDataReader)ExecuteDbDataReader(CommandBehavior.Default);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            throw NotOpen();
        }

        public override int ExecuteNonQuery()
        {
            throw NotOpen();
        }

        public override object ExecuteScalar()
        {
            throw NotOpen();
        }

        public override void Prepare()
        {
            throw NotOpen();
        }

        public override void Cancel()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new OracleParameter();
        }

        // A command runs only on an open connection. An OracleConnection of this stand-in is never
        // open (Open() always fails), so execution reports what the real client reports then.
        private System.InvalidOperationException NotOpen()
        {
            return new System.InvalidOperationException(Connection == null
                ? "Connection must be set for this operation"
                : "Connection must be open for this operation");
        }
    }
}
