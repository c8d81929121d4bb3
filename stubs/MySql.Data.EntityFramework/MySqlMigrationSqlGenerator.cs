// Stand-in for the MySQL EF6 provider package (MySql.Data.EntityFramework), written for this project:
// the migration SQL generator behind Database.Create() (tables, keys, foreign keys, indexes and the
// __MigrationHistory rows) plus the simple column / table changes. InnoDB, utf8mb4.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using MySql.Data.MySqlClient;

namespace MySql.Data.EntityFramework
{
    public class MySqlMigrationSqlGenerator : MigrationSqlGenerator
    {
        /// <summary>Longest varchar in a key or index: 768 characters * 4 bytes = 3072 bytes (InnoDB limit).</summary>
        private const int MaxKeyChars = 768;
        private HashSet<string> _keyColumns;

        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            var ops = migrationOperations.ToList();
            // String / binary columns in keys, foreign keys and indexes must have a bounded type.
            _keyColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            void Mark(string table, IEnumerable<string> cols) { foreach (var c in cols) _keyColumns.Add(T(table) + "|" + c); }
            foreach (var op in ops)
                switch (op)
                {
                    case CreateTableOperation ct when ct.PrimaryKey != null: Mark(ct.Name, ct.PrimaryKey.Columns); break;
                    case AddPrimaryKeyOperation pk: Mark(pk.Table, pk.Columns); break;
                    case AddForeignKeyOperation fk: Mark(fk.DependentTable, fk.DependentColumns); Mark(fk.PrincipalTable, fk.PrincipalColumns); break;
                    case CreateIndexOperation ix: Mark(ix.Table, ix.Columns); break;
                }
            return ops.Select(Generate).Where(s => s != null).Select(s => new MigrationStatement { Sql = s, BatchTerminator = ";" }).ToList();
        }

        private string Generate(MigrationOperation op)
        {
            switch (op)
            {
                case CreateTableOperation ct:
                {
                    var lines = ct.Columns.Select(c => "  " + Column(ct.Name, c)).ToList();
                    if (ct.PrimaryKey != null) lines.Add("  PRIMARY KEY (" + Cols(ct.PrimaryKey.Columns) + ")");
                    return "CREATE TABLE " + Q(T(ct.Name)) + " (\n" + string.Join(",\n", lines) + "\n) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4";
                }
                case AddForeignKeyOperation fk:
                    return "ALTER TABLE " + Q(T(fk.DependentTable)) + " ADD CONSTRAINT " + Q(Name(fk.Name)) + " FOREIGN KEY (" + Cols(fk.DependentColumns)
                           + ") REFERENCES " + Q(T(fk.PrincipalTable)) + " (" + Cols(fk.PrincipalColumns) + ")" + (fk.CascadeDelete ? " ON DELETE CASCADE" : "");
                case CreateIndexOperation ix:
                    return "CREATE " + (ix.IsUnique ? "UNIQUE " : "") + "INDEX " + Q(Name(ix.Name)) + " ON " + Q(T(ix.Table)) + " (" + Cols(ix.Columns) + ")";
                case HistoryOperation h:
                    return string.Join(";\n", h.CommandTrees.Select(t => SqlGenerator.Modification(t, null, out _)));
                case DropTableOperation dt: return "DROP TABLE " + Q(T(dt.Name));
                case AddColumnOperation ac: return "ALTER TABLE " + Q(T(ac.Table)) + " ADD COLUMN " + Column(ac.Table, ac.Column);
                case AlterColumnOperation al: return "ALTER TABLE " + Q(T(al.Table)) + " MODIFY COLUMN " + Column(al.Table, al.Column);
                case DropColumnOperation dc: return "ALTER TABLE " + Q(T(dc.Table)) + " DROP COLUMN " + Q(dc.Name);
                case RenameColumnOperation rc: return "ALTER TABLE " + Q(T(rc.Table)) + " RENAME COLUMN " + Q(rc.Name) + " TO " + Q(rc.NewName);
                case RenameTableOperation rt: return "RENAME TABLE " + Q(T(rt.Name)) + " TO " + Q(T(rt.NewName));
                case DropForeignKeyOperation dfk: return "ALTER TABLE " + Q(T(dfk.DependentTable)) + " DROP FOREIGN KEY " + Q(Name(dfk.Name));
                case DropIndexOperation di: return "DROP INDEX " + Q(Name(di.Name)) + " ON " + Q(T(di.Table));
                case AddPrimaryKeyOperation apk: return "ALTER TABLE " + Q(T(apk.Table)) + " ADD PRIMARY KEY (" + Cols(apk.Columns) + ")";
                case DropPrimaryKeyOperation dpk: return "ALTER TABLE " + Q(T(dpk.Table)) + " DROP PRIMARY KEY";
                case SqlOperation sql: return sql.Sql;
                case MoveTableOperation _: return null;
                default: throw new NotSupportedException("The MySQL migration generator does not support " + op.GetType().Name + ".");
            }
        }

        private static string Q(string name) => SqlGenerator.Q(name);

        /// <summary>"dbo.Users" -> "Users": MySQL has no schemas inside a database.</summary>
        private static string T(string name)
        {
            var i = name.IndexOf('.');
            return i >= 0 ? name.Substring(i + 1) : name;
        }

        private static string Cols(IEnumerable<string> cols) => string.Join(", ", cols.Select(Q));

        /// <summary>Constraint and index names: schema prefixes dropped, at most 64 characters.</summary>
        private static string Name(string name)
        {
            name = name.Replace("dbo.", "");
            if (name.Length <= 64) return name;
            using (var md5 = MD5.Create())
            {
                var hash = string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(name)).Take(4).Select(b => b.ToString("x2")));
                return name.Substring(0, 55) + "_" + hash;
            }
        }

        private string Column(string table, ColumnModel c)
        {
            var keyish = _keyColumns != null && _keyColumns.Contains(T(table) + "|" + c.Name);
            var sb = new StringBuilder(Q(c.Name)).Append(' ').Append(ColumnType(c, keyish));
            sb.Append(c.IsNullable == false || c.IsIdentity ? " NOT NULL" : " NULL");
            if (c.IsIdentity && IsInteger(c.Type)) sb.Append(" AUTO_INCREMENT");
            if (c.DefaultValue != null) sb.Append(" DEFAULT ").Append(Default(c.DefaultValue));
            else if (!string.IsNullOrWhiteSpace(c.DefaultValueSql)) sb.Append(" DEFAULT ").Append(c.DefaultValueSql);
            return sb.ToString();
        }

        private static bool IsInteger(PrimitiveTypeKind k) =>
            k == PrimitiveTypeKind.Int16 || k == PrimitiveTypeKind.Int32 || k == PrimitiveTypeKind.Int64 || k == PrimitiveTypeKind.Byte || k == PrimitiveTypeKind.SByte;

        private static string Default(object v)
        {
            switch (v)
            {
                case DateTime d: return "'" + d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
                case DateTimeOffset d: return "'" + d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
                case TimeSpan ts: return "'" + ts.ToString("c", CultureInfo.InvariantCulture) + "'";
                default: return SqlGenerator.Literal(v);
            }
        }

        private static string ColumnType(ColumnModel c, bool keyish)
        {
            var len = c.MaxLength;
            var store = c.StoreType?.ToLowerInvariant();
            switch (store)
            {
                case null: break;
                case "bool": return "tinyint(1)";
                case "utinyint": return "tinyint unsigned";
                case "guid": return "char(36)";
                case "datetimeoffset": return "datetime";
                case "varchar": case "char": case "longtext": case "varbinary": case "binary": case "longblob": case "decimal": case "datetime": case "time":
                    break;   // the manifest's own types: sized below from the column's facets
                default:
                    return c.StoreType + (len.HasValue && (store.EndsWith("char") || store.EndsWith("binary")) ? "(" + len + ")" : "");
            }
            var fixedLen = c.IsFixedLength == true || store == "char" || store == "binary";
            switch (c.Type)
            {
                case PrimitiveTypeKind.Boolean: return "tinyint(1)";
                case PrimitiveTypeKind.Byte: return "tinyint unsigned";
                case PrimitiveTypeKind.SByte: return "tinyint";
                case PrimitiveTypeKind.Int16: return "smallint";
                case PrimitiveTypeKind.Int32: return "int";
                case PrimitiveTypeKind.Int64: return "bigint";
                case PrimitiveTypeKind.Single: return "float";
                case PrimitiveTypeKind.Double: return "double";
                case PrimitiveTypeKind.Guid: return "char(36)";
                case PrimitiveTypeKind.Decimal: return "decimal(" + (c.Precision ?? 18) + ", " + (c.Scale ?? 2) + ")";
                case PrimitiveTypeKind.DateTime:
                case PrimitiveTypeKind.DateTimeOffset:
                    return c.Precision > 0 ? "datetime(" + Math.Min(6, (int)c.Precision) + ")" : "datetime";
                case PrimitiveTypeKind.Time: return c.Precision > 0 ? "time(" + Math.Min(6, (int)c.Precision) + ")" : "time";
                case PrimitiveTypeKind.String:
                    if (keyish) return (fixedLen && len <= 255 ? "char(" : "varchar(") + Math.Min(len ?? 255, MaxKeyChars) + ")";
                    if (len.HasValue && fixedLen && len <= 255) return "char(" + len + ")";
                    if (len.HasValue && len <= MySqlProviderManifest.MaxVarchar) return "varchar(" + len + ")";
                    return "longtext";
                case PrimitiveTypeKind.Binary:
                    if (keyish) return (fixedLen && len <= 255 ? "binary(" : "varbinary(") + Math.Min(len ?? 255, 3072) + ")";
                    if (len.HasValue && fixedLen && len <= 255) return "binary(" + len + ")";
                    if (len.HasValue && len <= 8000) return "varbinary(" + len + ")";
                    return "longblob";
                default: throw new NotSupportedException("The MySQL migration generator has no column type for " + c.Type + ".");
            }
        }
    }
}
