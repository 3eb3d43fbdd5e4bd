// Stand-in for MySQL Connector/NET's EF6 provider (MySql.Data.Entity), which the package registry does not serve.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;

namespace MySql.Data.Entity
{
    internal class MySqlSqlGenerator
    {
        private class Select
        {
            public string From;
            public List<string> Where = new List<string>();
            public string OrderBy;
            public string Limit;
            public bool Projected;
            public bool Joined;
            public List<KeyValuePair<string, string>> Items;
        }

        private readonly DbCommand _command;
        private readonly Dictionary<string, List<KeyValuePair<string, string>>> _variables = new Dictionary<string, List<KeyValuePair<string, string>>>();
        private int _aliases;

        public MySqlSqlGenerator(DbCommand command)
        {
            _command = command;
        }

        public static string Quote(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }

        public string Generate(DbCommandTree tree)
        {
            switch (tree)
            {
                case DbQueryCommandTree query:
                    var select = Relation(query.Query);
                    return Sql(select, select.Items.Select(x => x.Key).ToList());
                case DbInsertCommandTree insert:
                    var table = Target(insert.Target);
                    var sets = insert.SetClauses.Cast<DbSetClause>().ToList();
                    var sql = "INSERT INTO " + table + " (" + string.Join(", ", sets.Select(x => Scalar(x.Property))) + ") VALUES (" + string.Join(", ", sets.Select(x => Scalar(x.Value))) + ")";
                    if (insert.Returning == null)
                    {
                        return sql;
                    }
                    var keys = ((EntitySetBase)((DbScanExpression)insert.Target.Expression).Target).ElementType.KeyMembers.Select(key =>
                        Quote(key.Name) + " = " + (sets.Where(x => ((DbPropertyExpression)x.Property).Property.Name == key.Name).Select(x => Scalar(x.Value)).FirstOrDefault() ?? "LAST_INSERT_ID()"));
                    return sql + ";\nSELECT " + string.Join(", ", Flatten(insert.Returning, "").Select(x => x.Value)) + " FROM " + table + " WHERE " + string.Join(" AND ", keys);
                // Updates with a Returning clause, as for computed columns, fall to the default
                // and throw here, whereas Connector/NET reads those values back.
                case DbUpdateCommandTree update when update.Returning == null && update.SetClauses.Count > 0:
                    table = Target(update.Target);
                    return "UPDATE " + table + " SET " + string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(x => Scalar(x.Property) + " = " + Scalar(x.Value))) + " WHERE " + Scalar(update.Predicate);
                case DbDeleteCommandTree delete:
                    table = Target(delete.Target);
                    return "DELETE FROM " + table + " WHERE " + Scalar(delete.Predicate);
                default:
                    throw new NotSupportedException(tree.CommandTreeKind.ToString());
            }
        }

        private string Target(DbExpressionBinding target)
        {
            var set = (EntitySetBase)((DbScanExpression)target.Expression).Target;
            _variables[target.VariableName] = set.ElementType.Members.OfType<EdmProperty>().Select(x => new KeyValuePair<string, string>(x.Name, Quote(x.Name))).ToList();
            return Quote(set.Table ?? set.Name);
        }

        private string Sql(Select select, IList<string> names)
        {
            var sql = "SELECT " + string.Join(", ", select.Items.Select((x, i) => x.Value + " AS " + Quote(names[i]))) + " FROM " + select.From;
            if (select.Where.Count > 0) sql += " WHERE " + string.Join(" AND ", select.Where);
            if (select.OrderBy != null) sql += " ORDER BY " + select.OrderBy;
            if (select.Limit != null) sql += " LIMIT " + select.Limit;
            return sql;
        }

        private Select Wrap(Select select)
        {
            var alias = Quote("t" + ++_aliases);
            var names = select.Items.Select((x, i) => "C" + (i + 1)).ToList();
            return new Select
            {
                From = "(" + Sql(select, names) + ") AS " + alias,
                Items = select.Items.Select((x, i) => new KeyValuePair<string, string>(x.Key, alias + "." + Quote(names[i]))).ToList()
            };
        }

        private Select Bind(DbExpressionBinding binding)
        {
            var select = Relation(binding.Expression);
            if (select.Limit != null)
            {
                select = Wrap(select);
            }
            _variables[binding.VariableName] = select.Items;
            return select;
        }

        private Select JoinInput(DbExpressionBinding binding, bool right, bool outer)
        {
            var select = Relation(binding.Expression);
            if (select.Where.Count > 0 || select.OrderBy != null || select.Limit != null || right && select.Joined || outer && select.Projected)
            {
                select = Wrap(select);
            }
            _variables[binding.VariableName] = select.Items;
            return select;
        }

        private Select Relation(DbExpression expression)
        {
            Select select;
            switch (expression)
            {
                case DbScanExpression scan:
                    var set = (EntitySetBase)scan.Target;
                    var alias = Quote("t" + ++_aliases);
                    return new Select
                    {
                        From = Quote(set.Table ?? set.Name) + " AS " + alias,
                        Items = set.ElementType.Members.OfType<EdmProperty>().Select(x => new KeyValuePair<string, string>(x.Name, alias + "." + Quote(x.Name))).ToList()
                    };
                case DbFilterExpression filter:
                    select = Bind(filter.Input);
                    select.Where.Add("(" + Scalar(filter.Predicate) + ")");
                    return select;
                case DbProjectExpression project:
                    select = Bind(project.Input);
                    select.Items = Flatten(project.Projection, "").ToList();
                    select.Projected = true;
                    return select;
                case DbSortExpression sort:
                    select = Bind(sort.Input);
                    select.OrderBy = string.Join(", ", sort.SortOrder.Select(x => Scalar(x.Expression) + (x.Ascending ? "" : " DESC")));
                    return select;
                case DbLimitExpression limit when !limit.WithTies:
                    select = Relation(limit.Argument);
                    if (select.Limit != null)
                    {
                        select = Wrap(select);
                    }
                    select.Limit = Scalar(limit.Limit);
                    return select;
                case DbJoinExpression join when join.ExpressionKind != DbExpressionKind.FullOuterJoin:
                    var outer = join.ExpressionKind == DbExpressionKind.LeftOuterJoin;
                    var left = JoinInput(join.Left, false, false);
                    var right = JoinInput(join.Right, true, outer);
                    return new Select
                    {
                        From = left.From + (outer ? " LEFT OUTER JOIN " : " INNER JOIN ") + right.From + " ON " + Scalar(join.JoinCondition),
                        Items = Prefix(join.Left.VariableName, left.Items).Concat(Prefix(join.Right.VariableName, right.Items)).ToList(),
                        Joined = true
                    };
                // Only aggregates over the whole input are translated here; grouping by keys
                // throws, while Connector/NET emits GROUP BY.
                case DbGroupByExpression group when group.Keys.Count == 0:
                    select = Relation(group.Input.Expression);
                    if (select.Limit != null || select.Projected)
                    {
                        select = Wrap(select);
                    }
                    _variables[group.Input.VariableName] = select.Items;
                    _variables[group.Input.GroupVariableName] = select.Items;
                    var names = ((RowType)((CollectionType)group.ResultType.EdmType).TypeUsage.EdmType).Properties.Select(x => x.Name).ToList();
                    select.Items = group.Aggregates.Cast<DbFunctionAggregate>().Select((x, i) => new KeyValuePair<string, string>(names[i], x.Function.Name.ToUpperInvariant() + "(" + string.Join(", ", x.Arguments.Select(Scalar)) + ")")).ToList();
                    return Wrap(select);
                // Other relational expressions, such as Distinct, Skip or UnionAll, throw here,
                // whereas Connector/NET translates them.
                default:
                    throw new NotSupportedException(expression.ExpressionKind.ToString());
            }
        }

        private static IEnumerable<KeyValuePair<string, string>> Prefix(string prefix, IEnumerable<KeyValuePair<string, string>> items)
        {
            return items.Select(x => new KeyValuePair<string, string>(prefix + "." + x.Key, x.Value));
        }

        private IEnumerable<KeyValuePair<string, string>> Flatten(DbExpression expression, string path)
        {
            if (!(expression.ResultType.EdmType is StructuralType type))
            {
                return new[] { new KeyValuePair<string, string>(path, Scalar(expression)) };
            }
            var prefix = path == "" ? "" : path + ".";
            if (expression is DbNewInstanceExpression instance)
            {
                return type.Members.OfType<EdmProperty>().SelectMany((x, i) => Flatten(instance.Arguments[i], prefix + x.Name));
            }
            var reference = Reference(expression);
            var start = reference.Value == "" ? "" : reference.Value + ".";
            return _variables[reference.Key].Where(x => x.Key.StartsWith(start, StringComparison.Ordinal))
                .Select(x => new KeyValuePair<string, string>(prefix + x.Key.Substring(start.Length), x.Value));
        }

        private static KeyValuePair<string, string> Reference(DbExpression expression)
        {
            switch (expression)
            {
                case DbVariableReferenceExpression variable:
                    return new KeyValuePair<string, string>(variable.VariableName, "");
                case DbPropertyExpression property:
                    var instance = Reference(property.Instance);
                    return new KeyValuePair<string, string>(instance.Key, instance.Value == "" ? property.Property.Name : instance.Value + "." + property.Property.Name);
                default:
                    throw new NotSupportedException(expression.ExpressionKind.ToString());
            }
        }

        private string Scalar(DbExpression expression)
        {
            switch (expression)
            {
                case DbPropertyExpression property:
                    var reference = Reference(property);
                    return _variables[reference.Key].First(x => x.Key == reference.Value).Value;
                case DbConstantExpression constant:
                    return Constant(constant.Value);
                case DbNullExpression _:
                    return "NULL";
                case DbParameterReferenceExpression parameter:
                    return "@" + parameter.ParameterName;
                case DbComparisonExpression comparison:
                    return "(" + Scalar(comparison.Left) + Operator(comparison.ExpressionKind) + Scalar(comparison.Right) + ")";
                case DbAndExpression and:
                    return "(" + Scalar(and.Left) + " AND " + Scalar(and.Right) + ")";
                case DbOrExpression or:
                    return "(" + Scalar(or.Left) + " OR " + Scalar(or.Right) + ")";
                case DbNotExpression not:
                    return "(NOT " + Scalar(not.Argument) + ")";
                case DbIsNullExpression isNull:
                    return "(" + Scalar(isNull.Argument) + " IS NULL)";
                case DbCaseExpression caseExpression:
                    return "CASE" + string.Concat(caseExpression.When.Select((x, i) => " WHEN " + Scalar(x) + " THEN " + Scalar(caseExpression.Then[i]))) + " ELSE " + Scalar(caseExpression.Else) + " END";
                // Edm.IndexOf is the only function translated; other canonical functions,
                // arithmetic, LIKE and CAST throw in this stub, whereas Connector/NET translates
                // them.
                case DbFunctionExpression function when function.Function.FullName == "Edm.IndexOf":
                    return "LOCATE(" + Scalar(function.Arguments[0]) + ", " + Scalar(function.Arguments[1]) + ")";
                default:
                    throw new NotSupportedException(expression is DbFunctionExpression f ? f.Function.FullName : expression.ExpressionKind.ToString());
            }
        }

        private static string Operator(DbExpressionKind kind)
        {
            switch (kind)
            {
                case DbExpressionKind.Equals: return " = ";
                case DbExpressionKind.NotEquals: return " <> ";
                case DbExpressionKind.LessThan: return " < ";
                case DbExpressionKind.LessThanOrEquals: return " <= ";
                case DbExpressionKind.GreaterThan: return " > ";
                case DbExpressionKind.GreaterThanOrEquals: return " >= ";
                default: throw new NotSupportedException(kind.ToString());
            }
        }

        private string Constant(object value)
        {
            if (_command != null)
            {
                var parameter = _command.CreateParameter();
                parameter.ParameterName = "@p" + _command.Parameters.Count;
                parameter.Value = value;
                _command.Parameters.Add(parameter);
                return parameter.ParameterName;
            }
            switch (value)
            {
                case bool flag:
                    return flag ? "1" : "0";
                case string text:
                    return "'" + text.Replace("\\", "\\\\").Replace("'", "''") + "'";
                case byte[] bytes:
                    return "X'" + Convert.ToHexString(bytes) + "'";
                case int number:
                    return number.ToString(CultureInfo.InvariantCulture);
                default:
                    throw new NotSupportedException(value.GetType().Name);
            }
        }
    }
}
