// Stand-in for MySQL Connector/NET's EF6 provider (MySql.Data.Entity), which the package registry does not serve.
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;

namespace MySql.Data.Entity
{
    internal class MySqlProviderServices : DbProviderServices
    {
        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = MySqlClientFactory.Instance.CreateCommand();
            command.CommandText = new MySqlSqlGenerator(commandTree is DbModificationCommandTree ? command : null).Generate(commandTree);
            foreach (var parameter in commandTree.Parameters)
            {
                var dbParameter = command.CreateParameter();
                dbParameter.ParameterName = parameter.Key;
                dbParameter.DbType = DbTypeOf(parameter.Value);
                command.Parameters.Add(dbParameter);
            }
            return CreateCommandDefinition(command);
        }

        private static DbType DbTypeOf(TypeUsage type)
        {
            switch (((PrimitiveType)type.EdmType).PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Int32: return DbType.Int32;
                case PrimitiveTypeKind.Boolean: return DbType.Boolean;
                case PrimitiveTypeKind.DateTime: return DbType.DateTime;
                case PrimitiveTypeKind.String: return DbType.String;
                // Parameters of other types, such as Decimal, Binary or Int64, throw in this stub,
                // whereas Connector/NET maps them.
                default: throw new NotSupportedException(type.EdmType.Name);
            }
        }

        /// <summary>
        /// Never reads the server version, which Connector/NET uses to build its token.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return MySqlProviderManifest.Token;
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new MySqlProviderManifest();
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            if (connection.State == ConnectionState.Open)
            {
                return true;
            }
            try
            {
                connection.Open();
                connection.Close();
                return true;
            }
            catch (MySqlException e) when (e.Number == 1049)
            {
                return false;
            }
        }

        /// <summary>
        /// Ignores storeItemCollection and creates only an empty database, whereas Connector/NET
        /// also creates the model's tables.
        /// </summary>
        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            var builder = new MySqlConnectionStringBuilder(connection.ConnectionString);
            var database = builder.Database;
            builder.Database = "";
            using (var server = new MySqlConnection(builder.ConnectionString))
            {
                server.Open();
                new MySqlCommand("CREATE DATABASE IF NOT EXISTS " + MySqlSqlGenerator.Quote(database), server).ExecuteNonQuery();
            }
        }
    }
}
