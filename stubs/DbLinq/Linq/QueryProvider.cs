// Stand-in for the DbLinq library: runs LINQ queries over tables. Where-filters made of column
// comparisons with values (==, !=, <, >, &&, ||, !, HasValue on text and integer columns) become a
// SQL WHERE; the rest of the query runs as LINQ to Objects over the rows loaded.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.ExceptionServices;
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

    /// <summary>Rows read from the database, made into objects once, when enumeration first reaches them.</summary>
    internal sealed class LoadedRows<T> : IEnumerable<T>, ICollection
    {
        readonly List<object[]> rows;
        readonly Func<object[], T> materialize;
        readonly List<T> made = new List<T>();

        public LoadedRows(List<object[]> rows, Func<object[], T> materialize)
        {
            this.rows = rows;
            this.materialize = materialize;
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < rows.Count; i++)
            {
                if (i == made.Count) made.Add(materialize(rows[i]));
                yield return made[i];
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        // Count() reads this instead of making every row an object.
        public int Count => rows.Count;
        void ICollection.CopyTo(Array array, int index) => ((ICollection)this.ToList()).CopyTo(array, index);
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => rows;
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

        public object Execute(Expression expression) => Run(expression);

        public TResult Execute<TResult>(Expression expression) => (TResult)Run(expression);

        internal static IEnumerable<T> Enumerate<T>(Expression expression)
        {
            var rewritten = new Rewriter().Visit(expression);
            return rewritten is ConstantExpression c ? (IEnumerable<T>)c.Value : new EnumerableQuery<T>(rewritten);
        }

        static readonly ConcurrentDictionary<MethodInfo, MethodInfo> twins = new ConcurrentDictionary<MethodInfo, MethodInfo>();

        /// <summary>
        /// One operator straight over loaded rows (Any, Count, First, Contains, ...) runs as its
        /// Enumerable twin; anything else is compiled and run by LINQ to Objects.
        /// </summary>
        static object Run(Expression expression)
        {
            var rewriter = new Rewriter();
            var e = rewriter.Visit(expression);
            if (e is MethodCallExpression m && m.Method.DeclaringType == typeof(Queryable) && m.Arguments.All(a => a is ConstantExpression))
            {
                var twin = twins.GetOrAdd(m.Method, EnumerableTwin);
                if (twin != null)
                {
                    try
                    {
                        return twin.Invoke(null, m.Arguments.Select(a => rewriter.Items(((ConstantExpression)a).Value)).ToArray());
                    }
                    catch (TargetInvocationException ex)
                    {
                        ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                    }
                }
            }
            return new EnumerableQuery<object>(Enumerable.Empty<object>()).AsQueryable().Provider.Execute(e);
        }

        static MethodInfo EnumerableTwin(MethodInfo method)
        {
            var wanted = method.GetParameters().Select(p => p.ParameterType.IsGenericType && p.ParameterType.GetGenericTypeDefinition() == typeof(IQueryable<>)
                ? typeof(IEnumerable<>).MakeGenericType(p.ParameterType.GetGenericArguments()) : p.ParameterType).ToList();
            var generic = method.IsGenericMethod ? method.GetGenericArguments() : Type.EmptyTypes;
            return typeof(Enumerable).GetMethods()
                .Where(c => c.Name == method.Name && c.GetGenericArguments().Length == generic.Length && c.GetParameters().Length == wanted.Count)
                .Select(c => c.IsGenericMethodDefinition ? c.MakeGenericMethod(generic) : c)
                .FirstOrDefault(c => c.GetParameters().Select(p => p.ParameterType).SequenceEqual(wanted));
        }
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

        public IEnumerator<T> GetEnumerator() => QueryProvider.Enumerate<T>(Expression).GetEnumerator();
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
        readonly Dictionary<object, IEnumerable> items = new Dictionary<object, IEnumerable>();

        /// <summary>The rows behind a queryable this rewriter made; any other value as it is.</summary>
        public object Items(object value) => value != null && items.TryGetValue(value, out var rows) ? rows : value;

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
                // A query captured by a lambda runs once, fully; a table's rows stay lazy (LoadedRows).
                var all = source is ITableSource table
                    ? table.Load(null, null)
                    : ToList(source.ElementType, (IEnumerable)typeof(QueryProvider).GetMethod(nameof(QueryProvider.Enumerate), BindingFlags.Static | BindingFlags.NonPublic)
                        .MakeGenericMethod(source.ElementType).Invoke(null, new object[] { source.Expression }));
                loaded[source] = rows = AsQueryable(source.ElementType, all);
            }
            return rows;
        }

        static IEnumerable ToList(Type element, IEnumerable items)
        {
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
            foreach (var item in items) list.Add(item);
            return list;
        }

        Expression AsQueryable(Type element, IEnumerable rows)
        {
            var queryable = Queryable.AsQueryable(rows);
            items[queryable] = rows;
            return Expression.Constant(queryable, typeof(IQueryable<>).MakeGenericType(element));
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
            var meta = TableMapping.Get(table.ElementType);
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

        readonly TableMapping meta;
        readonly ParameterExpression row;
        readonly IList<object> args;

        public SqlWhere(TableMapping meta, ParameterExpression row, IList<object> args)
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
                    return column == null ? null : "(" + TableMapping.Quote(column.Name) + " IS NOT NULL)";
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
            if (!columnTypes.Contains(memberType) || value is Enum || value is char) return null;
            var name = TableMapping.Quote(column.Name);
            // A non-nullable member reads NULL as 0, so a NULL column compares as 0 does.
            var readsNullAsZero = memberType != typeof(string) && Nullable.GetUnderlyingType(column.Type) == null;
            if (value == null)
                return readsNullAsZero ? (type == ExpressionType.NotEqual ? "1" : "0")
                     : type == ExpressionType.Equal ? "(" + name + " IS NULL)" : type == ExpressionType.NotEqual ? "(" + name + " IS NOT NULL)" : "0";
            args.Add(value is string ? value : Convert.ToInt64(value));
            var p = "@p" + (args.Count - 1);
            var op = type == ExpressionType.Equal ? "=" : type == ExpressionType.NotEqual ? "<>" : type == ExpressionType.LessThan ? "<"
                   : type == ExpressionType.LessThanOrEqual ? "<=" : type == ExpressionType.GreaterThan ? ">" : ">=";
            if (readsNullAsZero) return "IFNULL(" + name + " " + op + " " + p + ", 0 " + op + " " + p + ")";
            if (type == ExpressionType.Equal) return "(" + name + " IS " + p + ")";
            if (type == ExpressionType.NotEqual) return "(" + name + " IS NOT " + p + ")";
            return "IFNULL(" + name + " " + op + " " + p + ", 0)";
        }

        /// <summary>The column a row member access names (x.C, (long?)x.C, x.C.Value); null otherwise.</summary>
        ColumnMapping Column(Expression e)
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
                    if (m.Expression != null && (!TryEvaluate(m.Expression, out target) || target == null)) return false;
                    value = m.Member is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m.Member).GetValue(target, null);
                    return true;
                case UnaryExpression u when e.NodeType == ExpressionType.Convert && u.Method == null:
                    if (!TryEvaluate(u.Operand, out var inner)) return false;
                    var to = Nullable.GetUnderlyingType(u.Type) ?? u.Type;
                    if (inner == null || to.IsInstanceOfType(inner)) value = inner;
                    else if (to.IsEnum) value = Enum.ToObject(to, inner);
                    else if (IsInteger(to) && (IsInteger(inner.GetType()) || inner is Enum)) value = Convert.ChangeType(Convert.ToInt64(inner), to);
                    else return Compile(e, out value);
                    return true;
                default:
                    return Compile(e, out value);
            }
        }

        static bool IsInteger(Type t) => t == typeof(long) || t == typeof(int) || t == typeof(short) || t == typeof(byte) || t == typeof(sbyte) || t == typeof(ushort) || t == typeof(uint);

        // What the funcletizer of LINQ to SQL does: evaluate once; if that fails, leave it to run per row.
        static bool Compile(Expression e, out object value)
        {
            try
            {
                value = Expression.Lambda<Func<object>>(Expression.Convert(e, typeof(object))).Compile()();
                return true;
            }
            catch (Exception)
            {
                value = null;
                return false;
            }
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
