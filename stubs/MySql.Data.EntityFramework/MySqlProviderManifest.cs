// Stand-in for the MySQL EF6 provider package (MySql.Data.EntityFramework), written for this project:
// the provider manifest (store types from ProviderManifest.xml) and the EDM <-> store type mapping.
using System;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Text;
using System.Xml;

namespace MySql.Data.MySqlClient
{
    internal sealed class MySqlProviderManifest : DbXmlEnabledProviderManifest
    {
        /// <summary>Longest string kept as varchar(n); longer ones become longtext (utf8mb4 row-size limit).</summary>
        internal const int MaxVarchar = 1024;

        public MySqlProviderManifest(string token) : base(Load()) { Token = token; }
        public string Token { get; }

        private static XmlReader Load() =>
            XmlReader.Create(typeof(MySqlProviderManifest).Assembly.GetManifestResourceStream("MySql.Data.EntityFramework.ProviderManifest.xml"));

        /// <summary>
        /// Always throws, so this stub supplies no store schema definition or mapping, unlike the
        /// real provider, which returns those documents for the information types it knows.
        /// </summary>
        protected override XmlReader GetDbInformation(string informationType) =>
            throw new ProviderIncompatibleException("The MySQL provider does not supply " + informationType + ".");

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter) { escapeCharacter = '~'; return true; }

        public override string EscapeLikeArgument(string argument)
        {
            var sb = new StringBuilder(argument.Length);
            foreach (var c in argument) { if (c == '~' || c == '%' || c == '_') sb.Append('~'); sb.Append(c); }
            return sb.ToString();
        }

        public override bool SupportsInExpression() => true;

        private PrimitiveType Store(string name) => StoreTypeNameToStorePrimitiveType[name];

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var name = storeType.EdmType.Name.ToLowerInvariant();
            var edm = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            switch (name)
            {
                case "varchar": case "char":
                    return TypeUsage.CreateStringTypeUsage(edm, true, name == "char", Facet(storeType, "MaxLength", 255));
                case "longtext": return TypeUsage.CreateStringTypeUsage(edm, true, false);
                case "varbinary": case "binary":
                    return TypeUsage.CreateBinaryTypeUsage(edm, name == "binary", Facet(storeType, "MaxLength", 255));
                case "longblob": return TypeUsage.CreateBinaryTypeUsage(edm, false);
                case "decimal":
                    return TypeUsage.CreateDecimalTypeUsage(edm, (byte)Facet(storeType, "Precision", 18), (byte)Facet(storeType, "Scale", 2));
                default: return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            switch (kind)
            {
                case PrimitiveTypeKind.Boolean: return TypeUsage.CreateDefaultTypeUsage(Store("bool"));
                case PrimitiveTypeKind.Byte: return TypeUsage.CreateDefaultTypeUsage(Store("utinyint"));
                case PrimitiveTypeKind.SByte: return TypeUsage.CreateDefaultTypeUsage(Store("tinyint"));
                case PrimitiveTypeKind.Int16: return TypeUsage.CreateDefaultTypeUsage(Store("smallint"));
                case PrimitiveTypeKind.Int32: return TypeUsage.CreateDefaultTypeUsage(Store("int"));
                case PrimitiveTypeKind.Int64: return TypeUsage.CreateDefaultTypeUsage(Store("bigint"));
                case PrimitiveTypeKind.Single: return TypeUsage.CreateDefaultTypeUsage(Store("float"));
                case PrimitiveTypeKind.Double: return TypeUsage.CreateDefaultTypeUsage(Store("double"));
                case PrimitiveTypeKind.Guid: return TypeUsage.CreateDefaultTypeUsage(Store("guid"));
                case PrimitiveTypeKind.Decimal:
                    return TypeUsage.CreateDecimalTypeUsage(Store("decimal"), (byte)Facet(edmType, "Precision", 18), (byte)Facet(edmType, "Scale", 2));
                case PrimitiveTypeKind.DateTime:
                case PrimitiveTypeKind.Time:
                case PrimitiveTypeKind.DateTimeOffset:
                    var t = Store(kind == PrimitiveTypeKind.DateTime ? "datetime" : kind == PrimitiveTypeKind.Time ? "time" : "datetimeoffset");
                    return kind == PrimitiveTypeKind.Time
                        ? TypeUsage.CreateTimeTypeUsage(t, HasFacet(edmType, "Precision") ? (byte?)Facet(edmType, "Precision", 0) : null)
                        : kind == PrimitiveTypeKind.DateTime
                            ? TypeUsage.CreateDateTimeTypeUsage(t, HasFacet(edmType, "Precision") ? (byte?)Facet(edmType, "Precision", 0) : null)
                            : TypeUsage.CreateDateTimeOffsetTypeUsage(t, HasFacet(edmType, "Precision") ? (byte?)Facet(edmType, "Precision", 0) : null);
                case PrimitiveTypeKind.String:
                {
                    var fixedLen = Facet(edmType, "FixedLength", false);
                    if (HasFacet(edmType, "MaxLength") && !IsUnbounded(edmType, "MaxLength"))
                    {
                        var len = Facet(edmType, "MaxLength", 255);
                        if (fixedLen && len <= 255) return TypeUsage.CreateStringTypeUsage(Store("char"), true, true, len);
                        if (len <= MaxVarchar) return TypeUsage.CreateStringTypeUsage(Store("varchar"), true, false, len);
                    }
                    return TypeUsage.CreateStringTypeUsage(Store("longtext"), true, false);
                }
                case PrimitiveTypeKind.Binary:
                {
                    var fixedLen = Facet(edmType, "FixedLength", false);
                    if (HasFacet(edmType, "MaxLength") && !IsUnbounded(edmType, "MaxLength"))
                    {
                        var len = Facet(edmType, "MaxLength", 255);
                        if (fixedLen && len <= 255) return TypeUsage.CreateBinaryTypeUsage(Store("binary"), true, len);
                        if (len <= 8000) return TypeUsage.CreateBinaryTypeUsage(Store("varbinary"), false, len);
                    }
                    return TypeUsage.CreateBinaryTypeUsage(Store("longblob"), false);
                }
                default:
                    throw new NotSupportedException("The MySQL provider has no store type for " + kind + ".");
            }
        }

        private static bool HasFacet(TypeUsage t, string name) =>
            t.Facets.TryGetValue(name, false, out var f) && f.Value != null && !f.IsUnbounded;

        private static bool IsUnbounded(TypeUsage t, string name) =>
            t.Facets.TryGetValue(name, false, out var f) && f.IsUnbounded;

        private static T Facet<T>(TypeUsage t, string name, T fallback)
        {
            if (t.Facets.TryGetValue(name, false, out var f) && f.Value != null && !f.IsUnbounded)
                return (T)Convert.ChangeType(f.Value, typeof(T));
            return fallback;
        }
    }
}
