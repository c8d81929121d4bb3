// Stands in for Oracle.ManagedDataAccess.Client.OracleDataReader (package Oracle.ManagedDataAccess):
// the forward-only row reader that OracleCommand.ExecuteReader returns (HasRows, Read, Close, and
// the DbDataReader members that DataTable.Load uses). It reads the rows it is given.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;

namespace Oracle.ManagedDataAccess.Client
{
    public sealed class OracleDataReader : DbDataReader
    {
        private readonly DbDataReader _rows;

        /// <summary>
        /// Rows come from the wrapped reader, not from a server round trip as in the real client.
        /// Every member below passes straight through to it, so its null, range and closed-state
        /// behaviour is whatever that reader does.
        /// </summary>
        internal OracleDataReader(DbDataReader rows)
        {
            _rows = rows;
        }

        public override bool HasRows => _rows.HasRows;
        public override bool Read() => _rows.Read();
        public override void Close() => _rows.Close();
        public override bool NextResult() => _rows.NextResult();
        public override bool IsClosed => _rows.IsClosed;
        public override int Depth => _rows.Depth;
        public override int RecordsAffected => _rows.RecordsAffected;
        public override int FieldCount => _rows.FieldCount;
        public override DataTable GetSchemaTable() => _rows.GetSchemaTable();
        public override IEnumerator GetEnumerator() => new DbEnumerator(this, false);

        public override object this[int ordinal] => _rows[ordinal];
        public override object this[string name] => _rows[name];
        public override string GetName(int ordinal) => _rows.GetName(ordinal);
        public override int GetOrdinal(string name) => _rows.GetOrdinal(name);
        public override string GetDataTypeName(int ordinal) => _rows.GetDataTypeName(ordinal);
        public override Type GetFieldType(int ordinal) => _rows.GetFieldType(ordinal);
        public override object GetValue(int ordinal) => _rows.GetValue(ordinal);
        public override int GetValues(object[] values) => _rows.GetValues(values);
        public override bool IsDBNull(int ordinal) => _rows.IsDBNull(ordinal);
        public override bool GetBoolean(int ordinal) => _rows.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => _rows.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => _rows.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => _rows.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => _rows.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override DateTime GetDateTime(int ordinal) => _rows.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => _rows.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => _rows.GetDouble(ordinal);
        public override float GetFloat(int ordinal) => _rows.GetFloat(ordinal);
        public override Guid GetGuid(int ordinal) => _rows.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => _rows.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => _rows.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => _rows.GetInt64(ordinal);
        public override string GetString(int ordinal) => _rows.GetString(ordinal);
    }
}
