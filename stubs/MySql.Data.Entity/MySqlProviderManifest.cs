// Stand-in for MySQL Connector/NET's EF6 provider (MySql.Data.Entity), which the package registry does not serve.
using System;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Linq;
using System.Xml;

namespace MySql.Data.Entity
{
    internal class MySqlProviderManifest : DbXmlEnabledProviderManifest
    {
        /// <summary>
        /// A fixed token, where Connector/NET uses tokens derived from the server version.
        /// </summary>
        public const string Token = "MariaDB";

        /// <summary>
        /// Declares only eight store types, while Connector/NET's manifest also lists types such as
        /// bigint, double and time.
        /// </summary>
        private const string Manifest = @"<ProviderManifest Namespace=""MySql"" xmlns=""http://schemas.microsoft.com/ado/2006/04/edm/providermanifest"">
  <Types>
    <Type Name=""int"" PrimitiveTypeKind=""Int32"" />
    <Type Name=""bool"" PrimitiveTypeKind=""Boolean"" />
    <Type Name=""datetime"" PrimitiveTypeKind=""DateTime"">
      <FacetDescriptions>
        <Precision Minimum=""0"" Maximum=""6"" DefaultValue=""0"" Constant=""false"" />
      </FacetDescriptions>
    </Type>
    <Type Name=""decimal"" PrimitiveTypeKind=""Decimal"">
      <FacetDescriptions>
        <Precision Minimum=""1"" Maximum=""65"" DefaultValue=""18"" Constant=""false"" />
        <Scale Minimum=""0"" Maximum=""30"" DefaultValue=""2"" Constant=""false"" />
      </FacetDescriptions>
    </Type>
    <Type Name=""varchar"" PrimitiveTypeKind=""String"">
      <FacetDescriptions>
        <MaxLength Minimum=""1"" Maximum=""16383"" DefaultValue=""255"" Constant=""false"" />
        <Unicode DefaultValue=""true"" Constant=""true"" />
        <FixedLength DefaultValue=""false"" Constant=""true"" />
      </FacetDescriptions>
    </Type>
    <Type Name=""char"" PrimitiveTypeKind=""String"">
      <FacetDescriptions>
        <MaxLength Minimum=""1"" Maximum=""255"" DefaultValue=""255"" Constant=""false"" />
        <Unicode DefaultValue=""true"" Constant=""true"" />
        <FixedLength DefaultValue=""true"" Constant=""true"" />
      </FacetDescriptions>
    </Type>
    <Type Name=""longtext"" PrimitiveTypeKind=""String"">
      <FacetDescriptions>
        <MaxLength DefaultValue=""2147483647"" Constant=""true"" />
        <Unicode DefaultValue=""true"" Constant=""true"" />
        <FixedLength DefaultValue=""false"" Constant=""true"" />
      </FacetDescriptions>
    </Type>
    <Type Name=""longblob"" PrimitiveTypeKind=""Binary"">
      <FacetDescriptions>
        <MaxLength DefaultValue=""2147483647"" Constant=""true"" />
        <FixedLength DefaultValue=""false"" Constant=""true"" />
      </FacetDescriptions>
    </Type>
  </Types>
</ProviderManifest>";

        public MySqlProviderManifest() : base(XmlReader.Create(new StringReader(Manifest)))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var kind = ((PrimitiveType)storeType.EdmType).PrimitiveTypeKind;
            return TypeUsage.CreateDefaultTypeUsage(PrimitiveType.GetEdmPrimitiveType(kind));
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var facets = edmType.Facets;
            Facet facet;
            switch (((PrimitiveType)edmType.EdmType).PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Int32:
                    return TypeUsage.CreateDefaultTypeUsage(StoreType("int"));
                case PrimitiveTypeKind.Boolean:
                    return TypeUsage.CreateDefaultTypeUsage(StoreType("bool"));
                case PrimitiveTypeKind.DateTime:
                    return TypeUsage.CreateDefaultTypeUsage(StoreType("datetime"));
                case PrimitiveTypeKind.Decimal:
                    return TypeUsage.CreateDecimalTypeUsage(StoreType("decimal"),
                        facets.TryGetValue("Precision", false, out facet) && facet.Value != null ? (byte)facet.Value : (byte)18,
                        facets.TryGetValue("Scale", false, out facet) && facet.Value != null ? (byte)facet.Value : (byte)2);
                case PrimitiveTypeKind.String:
                    var fixedLength = facets.TryGetValue("FixedLength", false, out facet) && facet.Value as bool? == true;
                    if (facets.TryGetValue("MaxLength", false, out facet) && facet.Value is int maxLength)
                    {
                        return TypeUsage.CreateStringTypeUsage(StoreType(fixedLength ? "char" : "varchar"), true, fixedLength, maxLength);
                    }
                    return TypeUsage.CreateStringTypeUsage(StoreType("longtext"), true, false);
                case PrimitiveTypeKind.Binary:
                    return TypeUsage.CreateBinaryTypeUsage(StoreType("longblob"), false);
                // Other EDM types, such as Int64, Double or Guid, throw here instead of getting a
                // store type.
                default:
                    throw new NotSupportedException(edmType.EdmType.Name);
            }
        }

        /// <summary>
        /// Throws for every request, whereas Connector/NET returns its store schema definition and
        /// mapping from embedded resources.
        /// </summary>
        protected override XmlReader GetDbInformation(string informationType)
        {
            throw new ProviderIncompatibleException(informationType);
        }

        private PrimitiveType StoreType(string name)
        {
            return GetStoreTypes().Single(x => x.Name == name);
        }
    }
}
