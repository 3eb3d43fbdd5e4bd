// Stand-in for MySQL Connector/NET's EF6 provider (MySql.Data.Entity), which the package registry does not serve.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Linq;

namespace MySql.Data.Entity
{
    public class MySqlMigrationSqlGenerator : MigrationSqlGenerator
    {
        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            return migrationOperations.SelectMany(Generate).Select(x => new MigrationStatement { Sql = x }).ToList();
        }

        private static IEnumerable<string> Generate(MigrationOperation operation)
        {
            switch (operation)
            {
                case CreateTableOperation table:
                    var columns = table.Columns.Select(x => Name(x.Name) + " " + ColumnType(x) + (x.IsNullable == false ? " NOT NULL" : " NULL") + (x.IsIdentity ? " AUTO_INCREMENT" : ""));
                    var primaryKey = table.PrimaryKey == null ? new string[0] : new[] { "PRIMARY KEY (" + Names(table.PrimaryKey.Columns) + ")" };
                    return new[] { "CREATE TABLE " + Name(table.Name) + " (" + string.Join(", ", columns.Concat(primaryKey)) + ") ENGINE=InnoDB" };
                case AddForeignKeyOperation foreignKey:
                    return new[] { "ALTER TABLE " + Name(foreignKey.DependentTable) + " ADD CONSTRAINT " + MySqlSqlGenerator.Quote(foreignKey.Name) + " FOREIGN KEY (" + Names(foreignKey.DependentColumns) + ") REFERENCES " + Name(foreignKey.PrincipalTable) + " (" + Names(foreignKey.PrincipalColumns) + ")" + (foreignKey.CascadeDelete ? " ON DELETE CASCADE" : "") };
                case CreateIndexOperation index:
                    return new[] { "CREATE " + (index.IsUnique ? "UNIQUE " : "") + "INDEX " + MySqlSqlGenerator.Quote(index.Name) + " ON " + Name(index.Table) + " (" + Names(index.Columns) + ")" };
                case HistoryOperation history:
                    return history.CommandTrees.Select(x => new MySqlSqlGenerator(null).Generate(x)).ToList();
                // Other operations, such as dropping tables or adding, altering or renaming
                // columns, throw in this stub, whereas Connector/NET generates SQL for them.
                default:
                    throw new NotSupportedException(operation.GetType().Name);
            }
        }

        private static string ColumnType(ColumnModel column)
        {
            // Any column default throws here, while Connector/NET emits a DEFAULT clause.
            if (column.DefaultValue != null || column.DefaultValueSql != null)
            {
                throw new NotSupportedException("DefaultValue");
            }
            switch (column.Type)
            {
                case PrimitiveTypeKind.Int32:
                    return "int";
                case PrimitiveTypeKind.Boolean:
                    return "tinyint(1)";
                case PrimitiveTypeKind.DateTime:
                    return "datetime";
                case PrimitiveTypeKind.Decimal:
                    return "decimal(" + (column.Precision ?? 18) + ", " + (column.Scale ?? 2) + ")";
                case PrimitiveTypeKind.String:
                    return column.MaxLength == null ? "longtext" : (column.IsFixedLength == true ? "char(" : "varchar(") + column.MaxLength + ")";
                case PrimitiveTypeKind.Binary:
                    return "longblob";
                // Types such as Int64, Double or Guid throw here, unlike Connector/NET, which maps
                // them.
                default:
                    throw new NotSupportedException(column.Type.ToString());
            }
        }

        private static string Name(string name)
        {
            return MySqlSqlGenerator.Quote(name.Substring(name.LastIndexOf('.') + 1));
        }

        private static string Names(IEnumerable<string> names)
        {
            return string.Join(", ", names.Select(MySqlSqlGenerator.Quote));
        }
    }
}
