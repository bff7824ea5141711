// Stand-in for the DbLinq library: runs LINQ queries over tables. Where-filters made of column
// comparisons with values (==, !=, <, >, &&, ||, !, HasValue on text and integer columns) become a
// SQL WHERE; the rest of the query runs as LINQ to Objects over the rows loaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using DbLinq.Data.Linq;
using DbLinq.Data.Linq.Mapping;

namespace DbLinq.Linq
{
    /// <summary>What a table gives a query: its rows, all or those matching a SQL WHERE clause.</summary>
    internal interface ITableSource
    {
        Type ElementType { get; }
        IEnumerable Load(string where, IList<object> args);
    }

    internal sealed class QueryProvider : IQueryProvider
    {
        public IQueryable CreateQuery(Expression expression)
        {
            var element = expression.Type.GetInterfaces().Concat(new[] { expression.Type })
                .First(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>)).GetGenericArguments()[0];
            return (IQueryable)Activator.CreateInstance(typeof(Query<>).MakeGenericType(element), this, expression);
        }

        public IQueryable<TElement> CreateQuery<TElement>(Expression expression) => new Query<TElement>(this, expression);

        public object Execute(Expression expression) => Objects().Execute(new Rewriter().Visit(expression));

        public TResult Execute<TResult>(Expression expression) => Objects().Execute<TResult>(new Rewriter().Visit(expression));

        internal static IEnumerable<T> Run<T>(Expression expression) => new EnumerableQuery<T>(new Rewriter().Visit(expression));

        // LINQ to Objects' own provider, which runs an expression over in-memory sequences.
        static IQueryProvider Objects() => new EnumerableQuery<object>(Enumerable.Empty<object>());
    }

    internal sealed class Query<T> : IOrderedQueryable<T>
    {
        public Query(QueryProvider provider, Expression expression)
        {
            Provider = provider;
            Expression = expression;
        }

        public Type ElementType => typeof(T);
        public Expression Expression { get; }
        public IQueryProvider Provider { get; }

        public IEnumerator<T> GetEnumerator() => QueryProvider.Run<T>(Expression).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Replaces each table (and each query over tables that a lambda captured) by its loaded rows,
    /// loading a table once per query run; a Where (or Any/First/Count/... with a predicate) straight
    /// over a table loads only the matching rows when its predicate translates to SQL.
    /// </summary>
    internal sealed class Rewriter : ExpressionVisitor
    {
        static readonly HashSet<string> filtering = new HashSet<string>
            { "Where", "Any", "Count", "LongCount", "First", "FirstOrDefault", "Single", "SingleOrDefault", "Last", "LastOrDefault" };

        readonly Dictionary<object, Expression> loaded = new Dictionary<object, Expression>();

        protected override Expression VisitMethodCall(MethodCallExpression node)
        {
            if (node.Method.DeclaringType == typeof(Queryable) && node.Arguments.Count == 2 && filtering.Contains(node.Method.Name)
                && TryFilter(node.Arguments[0], node.Arguments[1], out var rows))
            {
                if (node.Method.Name == "Where") return rows;
                var plain = typeof(Queryable).GetMethods()
                    .Single(m => m.Name == node.Method.Name && m.GetParameters().Length == 1)
                    .MakeGenericMethod(node.Method.GetGenericArguments());
                return Expression.Call(plain, rows);
            }
            return base.VisitMethodCall(node);
        }

        protected override Expression VisitConstant(ConstantExpression node) =>
            node.Value is IQueryable q && (q is ITableSource || q.Provider is QueryProvider) ? Rows(q) : node;

        protected override Expression VisitMember(MemberExpression node)
        {
            if (typeof(IQueryable).IsAssignableFrom(node.Type) && Evaluator.TryEvaluate(node, out var value)
                && value is IQueryable q && (q is ITableSource || q.Provider is QueryProvider))
                return Rows(q);
            return base.VisitMember(node);
        }

        Expression Rows(IQueryable source)
        {
            if (!loaded.TryGetValue(source, out var rows))
            {
                var items = source is ITableSource table
                    ? table.Load(null, null)
                    : (IEnumerable)typeof(QueryProvider).GetMethod(nameof(QueryProvider.Run), BindingFlags.Static | BindingFlags.NonPublic)
                        .MakeGenericMethod(source.ElementType).Invoke(null, new object[] { source.Expression });
                loaded[source] = rows = AsQueryable(source.ElementType, items);
            }
            return rows;
        }

        static Expression AsQueryable(Type element, IEnumerable items)
        {
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
            foreach (var item in items) list.Add(item);
            return Expression.Constant(Queryable.AsQueryable(list), typeof(IQueryable<>).MakeGenericType(element));
        }

        /// <summary>Where-chains straight over a table whose predicates all translate: the rows they select, loaded with one SELECT.</summary>
        bool TryFilter(Expression source, Expression predicate, out Expression rows)
        {
            rows = null;
            var predicates = new List<LambdaExpression> { Lambda(predicate) };
            while (source is MethodCallExpression call && call.Method.DeclaringType == typeof(Queryable)
                   && call.Method.Name == "Where" && call.Arguments.Count == 2)
            {
                predicates.Add(Lambda(call.Arguments[1]));
                source = call.Arguments[0];
            }
            if (predicates.Any(p => p == null || p.Parameters.Count != 1)) return false;
            ITableSource table = null;
            if (source is ConstantExpression c) table = c.Value as ITableSource;
            else if (Evaluator.TryEvaluate(source, out var value)) table = value as ITableSource;
            if (table == null) return false;
            var meta = MetaTable.Get(table.ElementType);
            var args = new List<object>();
            var clauses = new List<string>();
            foreach (var p in predicates)
            {
                var sql = new SqlWhere(meta, p.Parameters[0], args).Translate(p.Body);
                if (sql == null) return false;
                clauses.Add(sql);
            }
            rows = AsQueryable(table.ElementType, table.Load(string.Join(" AND ", clauses), args));
            return true;
        }

        static LambdaExpression Lambda(Expression e)
        {
            while (e.NodeType == ExpressionType.Quote) e = ((UnaryExpression)e).Operand;
            return e as LambdaExpression;
        }
    }

    /// <summary>
    /// Translates a predicate to SQL that selects exactly the rows the C# predicate would accept
    /// (null-safe IS / IS NOT for ==, !=; a comparison with null is false); null when it can't.
    /// </summary>
    internal sealed class SqlWhere
    {
        static readonly HashSet<Type> columnTypes = new HashSet<Type>
            { typeof(string), typeof(long), typeof(int), typeof(short), typeof(byte), typeof(sbyte), typeof(ushort), typeof(uint) };

        readonly MetaTable meta;
        readonly ParameterExpression row;
        readonly IList<object> args;

        public SqlWhere(MetaTable meta, ParameterExpression row, IList<object> args)
        {
            this.meta = meta;
            this.row = row;
            this.args = args;
        }

        public string Translate(Expression e)
        {
            switch (e.NodeType)
            {
                case ExpressionType.AndAlso:
                case ExpressionType.OrElse:
                    var b = (BinaryExpression)e;
                    var left = Translate(b.Left);
                    var right = left == null ? null : Translate(b.Right);
                    return right == null ? null : "(" + left + (e.NodeType == ExpressionType.AndAlso ? " AND " : " OR ") + right + ")";
                case ExpressionType.Not:
                    var operand = Translate(((UnaryExpression)e).Operand);
                    return operand == null ? null : "NOT " + operand;
                case ExpressionType.MemberAccess:
                    var m = (MemberExpression)e;
                    if (m.Member.Name != "HasValue" || m.Expression == null || Nullable.GetUnderlyingType(m.Expression.Type) == null) return null;
                    var column = Column(m.Expression);
                    return column == null ? null : "(" + MetaTable.Quote(column.Name) + " IS NOT NULL)";
                case ExpressionType.Equal:
                case ExpressionType.NotEqual:
                case ExpressionType.LessThan:
                case ExpressionType.LessThanOrEqual:
                case ExpressionType.GreaterThan:
                case ExpressionType.GreaterThanOrEqual:
                    return Comparison((BinaryExpression)e);
                default:
                    return null;
            }
        }

        string Comparison(BinaryExpression e)
        {
            var type = e.NodeType;
            var column = Column(e.Left);
            var other = e.Right;
            if (column == null)
            {
                column = Column(e.Right);
                other = e.Left;
                // a < x.C is x.C > a
                type = type == ExpressionType.LessThan ? ExpressionType.GreaterThan
                     : type == ExpressionType.GreaterThan ? ExpressionType.LessThan
                     : type == ExpressionType.LessThanOrEqual ? ExpressionType.GreaterThanOrEqual
                     : type == ExpressionType.GreaterThanOrEqual ? ExpressionType.LessThanOrEqual : type;
            }
            if (column == null || !Evaluator.TryEvaluate(other, out var value)) return null;
            var memberType = Nullable.GetUnderlyingType(column.Type) ?? column.Type;
            if (!columnTypes.Contains(memberType)) return null;
            // A NULL read into a non-nullable member becomes 0, so it compares as 0 here too.
            var name = MetaTable.Quote(column.Name);
            if (memberType != typeof(string) && Nullable.GetUnderlyingType(column.Type) == null) name = "IFNULL(" + name + ", 0)";
            if (value == null)
                return type == ExpressionType.Equal ? "(" + name + " IS NULL)" : type == ExpressionType.NotEqual ? "(" + name + " IS NOT NULL)" : "0";
            if (value is Enum || value is char) return null;
            args.Add(value is string ? value : Convert.ToInt64(value));
            var p = "@p" + (args.Count - 1);
            switch (type)
            {
                case ExpressionType.Equal: return "(" + name + " IS " + p + ")";
                case ExpressionType.NotEqual: return "(" + name + " IS NOT " + p + ")";
                case ExpressionType.LessThan: return "IFNULL(" + name + " < " + p + ", 0)";
                case ExpressionType.LessThanOrEqual: return "IFNULL(" + name + " <= " + p + ", 0)";
                case ExpressionType.GreaterThan: return "IFNULL(" + name + " > " + p + ", 0)";
                default: return "IFNULL(" + name + " >= " + p + ", 0)";
            }
        }

        /// <summary>The column a row member access names (x.C, (long?)x.C, x.C.Value); null otherwise.</summary>
        MetaColumn Column(Expression e)
        {
            while (e.NodeType == ExpressionType.Convert) e = ((UnaryExpression)e).Operand;
            if (!(e is MemberExpression m)) return null;
            if (m.Member.Name == "Value" && m.Expression != null && Nullable.GetUnderlyingType(m.Expression.Type) != null)
                return Column(m.Expression);
            var target = m.Expression;
            while (target != null && target.NodeType == ExpressionType.Convert) target = ((UnaryExpression)target).Operand;
            return target == row ? meta.Find(m.Member.Name) : null;
        }
    }

    /// <summary>Values of expressions that use no lambda parameter: constants, captured variables and what is computed from them.</summary>
    internal static class Evaluator
    {
        public static bool TryEvaluate(Expression e, out object value)
        {
            value = null;
            if (UsesParameter.Check(e)) return false;
            switch (e)
            {
                case ConstantExpression c:
                    value = c.Value;
                    return true;
                case MemberExpression m when m.Member is FieldInfo || m.Member is PropertyInfo:
                    object target = null;
                    if (m.Expression != null && !TryEvaluate(m.Expression, out target)) return false;
                    if (target == null && m.Expression != null) return Compile(e, out value);
                    value = m.Member is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m.Member).GetValue(target, null);
                    return true;
                case UnaryExpression u when e.NodeType == ExpressionType.Convert && u.Method == null
                                            && (Nullable.GetUnderlyingType(u.Type) ?? u.Type).IsAssignableFrom(u.Operand.Type):
                    return TryEvaluate(u.Operand, out value);
                default:
                    return Compile(e, out value);
            }
        }

        static bool Compile(Expression e, out object value)
        {
            value = Expression.Lambda<Func<object>>(Expression.Convert(e, typeof(object))).Compile()();
            return true;
        }

        sealed class UsesParameter : ExpressionVisitor
        {
            bool found;

            public static bool Check(Expression e)
            {
                var v = new UsesParameter();
                v.Visit(e);
                return v.found;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                found = true;
                return node;
            }

            protected override Expression VisitLambda<TDelegate>(Expression<TDelegate> node)
            {
                // A nested lambda (x => ...) still needs its own evaluation; not a plain value.
                found = true;
                return node;
            }
        }
    }
}
