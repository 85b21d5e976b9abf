// Stand-in for FreeSql (the ORM): turns the Where lambdas the add-in writes (comparisons, &&, ||, array Contains) into SQLite SQL. Not the maker's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace FreeSql
{
    internal class WhereTranslator
    {
        private readonly TableMap _table;
        private readonly Dictionary<string, object> _parms;

        public WhereTranslator(TableMap table, Dictionary<string, object> parms)
        {
            _table = table;
            _parms = parms;
        }

        public string Translate(LambdaExpression exp) => Sql(exp.Body);

        private string Sql(Expression e)
        {
            switch (e)
            {
                case UnaryExpression u when u.NodeType == ExpressionType.Convert:
                    return Sql(u.Operand);
                case UnaryExpression u when u.NodeType == ExpressionType.Not:
                    return "NOT (" + Sql(u.Operand) + ")";
                case BinaryExpression b:
                    return Binary(b);
                case MemberExpression m when IsColumn(m):
                    return _table.Column(m.Member.Name).Name;
                case MethodCallExpression c when c.Method.Name == "Contains":
                    // 数组/集合的 Contains 译为 IN
                    var column = c.Object == null ? c.Arguments[1] : c.Arguments[0];
                    var values = ((IEnumerable)Value(c.Object ?? c.Arguments[0])).Cast<object>().ToList();
                    if (values.Count == 0) return "0=1";
                    return Sql(column) + " IN (" + string.Join(", ", values.Select(Param)) + ")";
                // Anything not matched above, such as string StartsWith or EndsWith on a column,
                // is compiled and run as a constant, which fails when it uses the lambda's
                // parameter; FreeSql turns such calls into LIKE.
                default:
                    return Param(Value(e));
            }
        }

        private string Binary(BinaryExpression b)
        {
            string op;
            switch (b.NodeType)
            {
                case ExpressionType.AndAlso: op = "AND"; break;
                case ExpressionType.OrElse: op = "OR"; break;
                case ExpressionType.Equal: op = "="; break;
                case ExpressionType.NotEqual: op = "<>"; break;
                case ExpressionType.LessThan: op = "<"; break;
                case ExpressionType.LessThanOrEqual: op = "<="; break;
                case ExpressionType.GreaterThan: op = ">"; break;
                case ExpressionType.GreaterThanOrEqual: op = ">="; break;
                default: throw new NotSupportedException(b.NodeType.ToString());
            }
            var right = Sql(b.Right);
            if (right == "NULL" && (op == "=" || op == "<>"))
                return "(" + Sql(b.Left) + (op == "=" ? " IS NULL)" : " IS NOT NULL)");
            return "(" + Sql(b.Left) + " " + op + " " + right + ")";
        }

        private static bool IsColumn(MemberExpression m) => m.Expression is ParameterExpression;

        private static object Value(Expression e) => Expression.Lambda(e).Compile().DynamicInvoke();

        private string Param(object v)
        {
            if (v == null) return "NULL";
            var name = "@w" + _parms.Count;
            _parms[name] = v is Enum ? Convert.ToInt32(v) : v;
            return name;
        }
    }
}
