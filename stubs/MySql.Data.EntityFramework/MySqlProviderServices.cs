// Stand-in for the MySQL EF6 provider package (MySql.Data.EntityFramework), written for this project:
// the DbProviderServices for "MySql.Data.MySqlClient" (command definitions, manifest, create / exists /
// delete database) and the command wrapper that hands EF column values in the CLR types it expects
// (MySQL gives BIGINT for COUNT, DECIMAL for SUM, integers for booleans, and so on).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.Data.Entity.Migrations.Sql;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MySql.Data.EntityFramework;

namespace MySql.Data.MySqlClient
{
    public sealed class MySqlProviderServices : DbProviderServices
    {
        public const string ProviderInvariantName = "MySql.Data.MySqlClient";
        private const string Token = "5.7";
        private static readonly Lazy<MySqlProviderManifest> Manifest = new Lazy<MySqlProviderManifest>(() => new MySqlProviderManifest(Token));

        public static MySqlProviderServices Instance { get; } = new MySqlProviderServices();

        public MySqlProviderServices()
        {
            // Lets EF find the migration SQL generator whether the provider is registered in
            // Web.config or through MySqlEFConfiguration.
            AddDependencyResolver(new SingletonDependencyResolver<Func<MigrationSqlGenerator>>(
                () => new MySqlMigrationSqlGenerator(), ProviderInvariantName));
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var parameters = new List<MySqlParameter>();
            List<Type> types;
            string sql;
            if (commandTree is DbQueryCommandTree q)
                sql = SqlGenerator.Query(q, out types);
            else if (commandTree is DbModificationCommandTree m)
                sql = SqlGenerator.Modification(m, parameters, out types);
            else
                throw new NotSupportedException("The MySQL provider does not support " + commandTree.GetType().Name + ".");
            foreach (var p in commandTree.Parameters)
                parameters.Add(new MySqlParameter { ParameterName = p.Key, DbType = DbTypeOf(p.Value) });
            return new MySqlCommandDefinition(sql, parameters, types?.ToArray());
        }

        private static DbType DbTypeOf(TypeUsage t)
        {
            switch (t.EdmType is PrimitiveType p ? p.PrimitiveTypeKind : PrimitiveTypeKind.String)
            {
                case PrimitiveTypeKind.Boolean: return DbType.Boolean;
                case PrimitiveTypeKind.Byte: return DbType.Byte;
                case PrimitiveTypeKind.SByte: return DbType.SByte;
                case PrimitiveTypeKind.Int16: return DbType.Int16;
                case PrimitiveTypeKind.Int32: return DbType.Int32;
                case PrimitiveTypeKind.Int64: return DbType.Int64;
                case PrimitiveTypeKind.Single: return DbType.Single;
                case PrimitiveTypeKind.Double: return DbType.Double;
                case PrimitiveTypeKind.Decimal: return DbType.Decimal;
                case PrimitiveTypeKind.DateTime: return DbType.DateTime;
                case PrimitiveTypeKind.DateTimeOffset: return DbType.DateTimeOffset;
                case PrimitiveTypeKind.Time: return DbType.Time;
                case PrimitiveTypeKind.Guid: return DbType.Guid;
                case PrimitiveTypeKind.Binary: return DbType.Binary;
                default: return DbType.String;
            }
        }

        /// <summary>
        /// Returns the fixed token "5.7" without contacting the server, so every server gets the
        /// same manifest, unlike the real provider, which reads the connected server's version to
        /// choose the token.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection) => Token;

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) => Manifest.Value;

        // ---------------------------------------------------------------- database create / exists / delete

        private static string DatabaseName(DbConnection connection) => Settings(connection).Database;

        /// <summary>
        /// Once opened, MySqlConnection.ConnectionString leaves out the password (Persist Security
        /// Info=false); its internal settings still hold it.
        /// </summary>
        private static MySqlConnectionStringBuilder Settings(DbConnection connection)
        {
            var kept = connection is MySqlConnection
                ? typeof(MySqlConnection).GetProperty("Settings", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(connection) as MySqlConnectionStringBuilder
                : null;
            return new MySqlConnectionStringBuilder(kept?.ConnectionString ?? connection.ConnectionString);
        }

        /// <summary>Runs SQL on a connection to the same server without selecting the database.</summary>
        private static object OnServer(DbConnection connection, int? timeout, string sql, bool scalar)
        {
            var b = Settings(connection);
            b.Database = "";
            using (var c = new MySqlConnection(b.ConnectionString))
            {
                c.Open();
                using (var cmd = new MySqlCommand(sql, c))
                {
                    if (timeout.HasValue) cmd.CommandTimeout = timeout.Value;
                    cmd.Parameters.AddWithValue("@db", DatabaseName(connection));
                    return scalar ? cmd.ExecuteScalar() : cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates only the empty database with the utf8mb4 character set and ignores
        /// storeItemCollection, so no tables for the model are made, unlike the real provider,
        /// which also runs the model's creation script.
        /// </summary>
        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection) =>
            OnServer(connection, commandTimeout, "CREATE DATABASE " + SqlGenerator.Q(DatabaseName(connection)) + " CHARACTER SET utf8mb4", false);

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection) =>
            Convert.ToInt64(OnServer(connection, commandTimeout, "SELECT COUNT(*) FROM information_schema.SCHEMATA WHERE SCHEMA_NAME = @db", true)) > 0;

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            OnServer(connection, commandTimeout, "DROP DATABASE IF EXISTS " + SqlGenerator.Q(DatabaseName(connection)), false);
            if (connection is MySqlConnection mc) MySqlConnection.ClearPool(mc);
        }
    }

    internal sealed class MySqlCommandDefinition : DbCommandDefinition
    {
        private readonly string _sql;
        private readonly List<MySqlParameter> _parameters;
        private readonly Type[] _types;

        public MySqlCommandDefinition(string sql, List<MySqlParameter> parameters, Type[] types)
        {
            _sql = sql; _parameters = parameters; _types = types;
        }

        public override DbCommand CreateCommand()
        {
            var cmd = new MySqlCommand(_sql);
            foreach (var p in _parameters)
                cmd.Parameters.Add(new MySqlParameter { ParameterName = p.ParameterName, DbType = p.DbType, Value = p.Value });
            return _types == null ? (DbCommand)cmd : new TypedCommand(cmd, _types);
        }
    }

    /// <summary>Passes everything to the MySqlCommand; its readers convert values to the expected types.</summary>
    internal sealed class TypedCommand : DbCommand
    {
        private readonly MySqlCommand _inner;
        private readonly Type[] _types;
        public TypedCommand(MySqlCommand inner, Type[] types) { _inner = inner; _types = types; }

        public override string CommandText { get => _inner.CommandText; set => _inner.CommandText = value; }
        public override int CommandTimeout { get => _inner.CommandTimeout; set => _inner.CommandTimeout = value; }
        public override CommandType CommandType { get => _inner.CommandType; set => _inner.CommandType = value; }
        public override bool DesignTimeVisible { get => _inner.DesignTimeVisible; set => _inner.DesignTimeVisible = value; }
        public override UpdateRowSource UpdatedRowSource { get => _inner.UpdatedRowSource; set => _inner.UpdatedRowSource = value; }
        protected override DbConnection DbConnection { get => _inner.Connection; set => _inner.Connection = (MySqlConnection)value; }
        protected override DbParameterCollection DbParameterCollection => _inner.Parameters;
        protected override DbTransaction DbTransaction { get => _inner.Transaction; set => _inner.Transaction = (MySqlTransaction)value; }
        public override void Cancel() => _inner.Cancel();
        public override int ExecuteNonQuery() => _inner.ExecuteNonQuery();
        public override object ExecuteScalar() => _inner.ExecuteScalar();
        public override void Prepare() => _inner.Prepare();
        protected override DbParameter CreateDbParameter() => _inner.CreateParameter();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => new TypedReader(_inner.ExecuteReader(behavior), _types);
        protected override void Dispose(bool disposing) { if (disposing) _inner.Dispose(); base.Dispose(disposing); }
    }

    internal sealed class TypedReader : DbDataReader
    {
        private readonly DbDataReader _r;
        private readonly Type[] _types;
        public TypedReader(DbDataReader r, Type[] types) { _r = r; _types = types; }

        private Type Target(int i) => i < _types.Length ? _types[i] : null;

        public override object GetValue(int i)
        {
            var v = _r.GetValue(i);
            var t = Target(i);
            if (v == null || v is DBNull || t == null || t.IsInstanceOfType(v)) return v;
            if (t == typeof(Guid)) return v is byte[] b ? new Guid(b) : new Guid(v.ToString());
            if (t == typeof(DateTimeOffset)) return new DateTimeOffset(Convert.ToDateTime(v, CultureInfo.InvariantCulture));
            if (t == typeof(TimeSpan)) return v is DateTime d ? d.TimeOfDay : TimeSpan.Parse(v.ToString(), CultureInfo.InvariantCulture);
            if (t == typeof(bool) && v is byte[] bits) return bits.Any(x => x != 0);
            return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }

        public override int GetValues(object[] values)
        {
            var n = Math.Min(values.Length, FieldCount);
            for (var i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }

        public override Type GetFieldType(int i) => Target(i) ?? _r.GetFieldType(i);
        public override bool GetBoolean(int i) => (bool)GetValue(i);
        public override byte GetByte(int i) => (byte)GetValue(i);
        public override char GetChar(int i) => Convert.ToChar(GetValue(i));
        public override DateTime GetDateTime(int i) => (DateTime)GetValue(i);
        public override decimal GetDecimal(int i) => Convert.ToDecimal(GetValue(i));
        public override double GetDouble(int i) => Convert.ToDouble(GetValue(i));
        public override float GetFloat(int i) => Convert.ToSingle(GetValue(i));
        public override Guid GetGuid(int i) => (Guid)GetValue(i);
        public override short GetInt16(int i) => Convert.ToInt16(GetValue(i));
        public override int GetInt32(int i) => Convert.ToInt32(GetValue(i));
        public override long GetInt64(int i) => Convert.ToInt64(GetValue(i));
        public override string GetString(int i) => Convert.ToString(GetValue(i), CultureInfo.InvariantCulture);
        public override long GetBytes(int i, long o, byte[] b, int bo, int len) => _r.GetBytes(i, o, b, bo, len);
        public override long GetChars(int i, long o, char[] b, int bo, int len) => _r.GetChars(i, o, b, bo, len);
        public override string GetDataTypeName(int i) => _r.GetDataTypeName(i);
        public override string GetName(int i) => _r.GetName(i);
        public override int GetOrdinal(string name) => _r.GetOrdinal(name);
        public override bool IsDBNull(int i) => _r.IsDBNull(i);
        public override int FieldCount => _r.FieldCount;
        public override object this[int i] => GetValue(i);
        public override object this[string name] => GetValue(GetOrdinal(name));
        public override int RecordsAffected => _r.RecordsAffected;
        public override bool HasRows => _r.HasRows;
        public override bool IsClosed => _r.IsClosed;
        public override int Depth => _r.Depth;
        public override bool NextResult() => _r.NextResult();
        public override bool Read() => _r.Read();
        public override IEnumerator GetEnumerator() => new DbEnumerator(this);
        public override DataTable GetSchemaTable() => _r.GetSchemaTable();
        public override void Close() => _r.Close();
        protected override void Dispose(bool disposing) { if (disposing) _r.Dispose(); base.Dispose(disposing); }
    }
}
