// Stands in for Oracle.ManagedDataAccess.Client.OracleException (package Oracle.ManagedDataAccess):
// the error raised by the client, with Oracle's "ORA-nnnnn: text" message and the number as ErrorCode.
using System.Data.Common;

namespace Oracle.ManagedDataAccess.Client
{
    public sealed class OracleException : DbException
    {
        internal OracleException(int number, string text)
            : base("ORA-" + number.ToString("00000") + ": " + text, number)
        {
        }
    }
}
