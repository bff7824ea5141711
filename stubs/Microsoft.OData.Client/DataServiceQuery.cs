// Stand-in for Microsoft.OData.Client.DataServiceQuery<T>, DataServiceQuerySingle<T> and Serializer: LINQ over an
// entity set (Where, Skip, Take) turned into the OData request URI, run when the query is enumerated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Xml;

namespace Microsoft.OData.Client
{
    public class DataServiceQuery<T> : IOrderedQueryable<T>
    {
        private readonly string _path;

        internal DataServiceQuery(DataServiceContext context, string path)
        {
            Context = context;
            _path = path;
            Expression = Expression.Constant(this);
        }

        internal DataServiceQuery(DataServiceContext context, string path, Expression expression)
        {
            Context = context;
            _path = path;
            Expression = expression;
        }

        public DataServiceContext Context { get; }

        public Type ElementType => typeof(T);

        public Expression Expression { get; }

        public IQueryProvider Provider => new DataServiceQueryProvider(Context, _path);

        /// <summary>The URI this query is sent to.</summary>
        public Uri RequestUri => Context.ResolveUri(UriTranslator.Translate(_path, Expression));

        /// <summary>The path of the entity with this key string ("(42)") in this set.</summary>
        public string GetKeyPath(string keyString) => _path + keyString;

        /// <summary>Sends the query; the response holds the first page and the link to the next.</summary>
        public IEnumerable<T> Execute() => Context.ExecuteUri<T>(RequestUri);

        public IEnumerator<T> GetEnumerator() => Execute().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => RequestUri.ToString();
    }

    internal sealed class DataServiceQueryProvider : IQueryProvider
    {
        private readonly DataServiceContext _context;
        private readonly string _path;

        public DataServiceQueryProvider(DataServiceContext context, string path)
        {
            _context = context;
            _path = path;
        }

        public IQueryable<TElement> CreateQuery<TElement>(Expression expression) => new DataServiceQuery<TElement>(_context, _path, expression);

        public IQueryable CreateQuery(Expression expression)
        {
            Type element = expression.Type.GetGenericArguments().FirstOrDefault() ?? expression.Type;
            return (IQueryable)Activator.CreateInstance(typeof(DataServiceQuery<>).MakeGenericType(element),
                BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { _context, _path, expression }, null);
        }

        public TResult Execute<TResult>(Expression expression) => throw new NotSupportedException("Only queries that return a sequence are supported.");

        public object Execute(Expression expression) => throw new NotSupportedException("Only queries that return a sequence are supported.");
    }

    /// <summary>
    /// Where (comparisons joined by and/or/not, values taken from the caller's variables), Skip and Take, as
    /// $filter, $skip and $top.
    /// </summary>
    internal static class UriTranslator
    {
        public static string Translate(string path, Expression expression)
        {
            var filters = new List<string>();
            int? skip = null, top = null;
            while (expression is MethodCallExpression call && call.Method.DeclaringType == typeof(Queryable))
            {
                switch (call.Method.Name)
                {
                    case "Where":
                        filters.Insert(0, Filter(((LambdaExpression)StripQuotes(call.Arguments[1])).Body));
                        break;
                    case "Skip":
                        skip = (int)Evaluate(call.Arguments[1]) + (skip ?? 0);
                        break;
                    case "Take":
                        int take = (int)Evaluate(call.Arguments[1]);
                        top = top.HasValue ? Math.Min(top.Value, take) : take;
                        break;
                    default:
                        throw new NotSupportedException($"The method '{call.Method.Name}' is not supported.");
                }
                expression = call.Arguments[0];
            }

            var options = new List<string>();
            if (filters.Count > 0)
                options.Add("$filter=" + Uri.EscapeDataString(string.Join(" and ", filters.Select(f => filters.Count > 1 ? "(" + f + ")" : f))));
            if (skip.HasValue)
                options.Add("$skip=" + skip.Value);
            if (top.HasValue)
                options.Add("$top=" + top.Value);
            return options.Count == 0 ? path : path + "?" + string.Join("&", options);
        }

        private static Expression StripQuotes(Expression e)
        {
            while (e.NodeType == ExpressionType.Quote)
                e = ((UnaryExpression)e).Operand;
            return e;
        }

        private static readonly Dictionary<ExpressionType, string> Operators = new Dictionary<ExpressionType, string>
        {
            { ExpressionType.Equal, "eq" }, { ExpressionType.NotEqual, "ne" },
            { ExpressionType.GreaterThan, "gt" }, { ExpressionType.GreaterThanOrEqual, "ge" },
            { ExpressionType.LessThan, "lt" }, { ExpressionType.LessThanOrEqual, "le" },
            { ExpressionType.AndAlso, "and" }, { ExpressionType.OrElse, "or" }
        };

        private static string Filter(Expression e)
        {
            if (!UsesParameter(e))
                return Literal(Evaluate(e));
            switch (e)
            {
                case BinaryExpression binary when Operators.TryGetValue(binary.NodeType, out string op):
                    string left = Filter(binary.Left), right = Filter(binary.Right);
                    if (binary.NodeType == ExpressionType.AndAlso)
                    {
                        // "or" binds less tightly than "and".
                        if (binary.Left.NodeType == ExpressionType.OrElse) left = "(" + left + ")";
                        if (binary.Right.NodeType == ExpressionType.OrElse) right = "(" + right + ")";
                    }
                    return $"{left} {op} {right}";
                case UnaryExpression unary when unary.NodeType == ExpressionType.Not:
                    return $"not ({Filter(unary.Operand)})";
                case UnaryExpression unary when unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked:
                    return Filter(unary.Operand);
                case MemberExpression member when member.Expression is ParameterExpression:
                    return member.Member.GetCustomAttribute<OriginalNameAttribute>()?.OriginalName ?? member.Member.Name;
                case MemberExpression member when member.Expression != null && UsesParameter(member.Expression):
                    return Filter(member.Expression) + "/" + (member.Member.GetCustomAttribute<OriginalNameAttribute>()?.OriginalName ?? member.Member.Name);
                default:
                    throw new NotSupportedException($"The expression '{e}' is not supported in a filter.");
            }
        }

        private static bool UsesParameter(Expression e)
        {
            var finder = new ParameterFinder();
            finder.Visit(e);
            return finder.Found;
        }

        private sealed class ParameterFinder : ExpressionVisitor
        {
            public bool Found;

            protected override Expression VisitParameter(ParameterExpression node)
            {
                Found = true;
                return node;
            }
        }

        private static object Evaluate(Expression e) =>
            e is ConstantExpression constant ? constant.Value : Expression.Lambda(e).Compile().DynamicInvoke();

        internal static string Literal(object value)
        {
            switch (value)
            {
                case null: return "null";
                case string s: return "'" + s.Replace("'", "''") + "'";
                case bool b: return b ? "true" : "false";
                case DateTimeOffset dto: return dto.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss.FFFFFFF'Z'", CultureInfo.InvariantCulture);
                case DateTime dt: return Literal(new DateTimeOffset(dt.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(dt, DateTimeKind.Utc) : dt));
                case Guid g: return g.ToString();
                case TimeSpan ts: return "duration'" + XmlConvert.ToString(ts) + "'";
                case Enum en: return Convert.ToInt64(en, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return "'" + value.ToString().Replace("'", "''") + "'";
            }
        }
    }

    /// <summary>A query that addresses one entity (an entity by key, or a single-valued navigation).</summary>
    public class DataServiceQuerySingle<T>
    {
        private readonly string _path;

        public DataServiceQuerySingle(DataServiceContext context, string path) : this(context, path, true) { }

        public DataServiceQuerySingle(DataServiceContext context, string path, bool isComposable)
        {
            Context = context;
            _path = path;
            IsComposable = isComposable;
        }

        public DataServiceQuerySingle(DataServiceQuerySingle<T> query) : this(query.Context, query._path, query.IsComposable) { }

        public DataServiceContext Context { get; }

        public bool IsComposable { get; }

        /// <summary>The path of a navigation property of this entity.</summary>
        public string GetPath(string navigationPropertyName) => navigationPropertyName == null ? _path : _path + "/" + navigationPropertyName;

        /// <summary>Reads the entity.</summary>
        public T GetValue() => Context.ExecuteUri<T>(Context.ResolveUri(_path)).FirstOrDefault();
    }

    public static class Serializer
    {
        /// <summary>"(42)" for one key, "(A=1,B='x')" for several.</summary>
        public static string GetKeyString(DataServiceContext context, IDictionary<string, object> keys)
        {
            if (keys.Count == 1)
                return "(" + UriTranslator.Literal(keys.Values.First()) + ")";
            var builder = new StringBuilder("(");
            builder.Append(string.Join(",", keys.Select(k => k.Key + "=" + UriTranslator.Literal(k.Value))));
            return builder.Append(")").ToString();
        }
    }
}
