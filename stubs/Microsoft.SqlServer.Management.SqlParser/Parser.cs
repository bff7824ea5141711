// Stand-in for Microsoft's T-SQL parser (Microsoft.SqlServer.Management.SqlParser): the members the CMDB plugin
// (115) calls. A script is cut into batches at GO lines and into statements at semicolons; a statement starting
// with SELECT (or WITH) is a SqlSelectStatement whose query is a SqlQuerySpecification, or a
// SqlBinaryQueryExpression when UNION, EXCEPT or INTERSECT joins two queries at the top level; the select list is
// split at its top-level commas, each expression keeping its tokens. Comments are skipped.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.Management.SqlParser.SqlCodeDom;

namespace Microsoft.SqlServer.Management.SqlParser.Parser
{
    /// <summary>One token of the script, as written.</summary>
    public class Token
    {
        internal Token(string text) { Text = text; }

        public string Text { get; }

        internal bool Is(string word) => string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>The parsed script.</summary>
    public class ParseResult
    {
        internal ParseResult(SqlScript script) { Script = script; }

        public SqlScript Script { get; }
    }

    public static class Parser
    {
        public static ParseResult Parse(string sql)
        {
            var batches = new List<SqlBatch>();
            foreach (var batchTokens in SplitBatches(Tokenize(sql ?? string.Empty)))
            {
                var statements = new List<SqlStatement>();
                var current = new List<Token>();
                foreach (var token in batchTokens.Concat(new[] { new Token(";") }))
                {
                    if (token.Text != ";") { current.Add(token); continue; }
                    if (current.Count > 0) statements.Add(Statement(current));
                    current = new List<Token>();
                }
                batches.Add(new SqlBatch(statements, batchTokens));
            }
            return new ParseResult(new SqlScript(batches));
        }

        private static SqlStatement Statement(List<Token> tokens)
        {
            if (!tokens[0].Is("SELECT") && !tokens[0].Is("WITH"))
                return new SqlStatement(tokens);
            int select = FirstTopLevel(tokens, 0, "SELECT");
            var query = tokens.Skip(select).ToList();
            SqlQueryExpression expression;
            int set = FirstTopLevel(query, 0, "UNION", "EXCEPT", "INTERSECT");
            if (set >= 0)
                expression = new SqlBinaryQueryExpression(query);
            else
                expression = new SqlQuerySpecification(new SqlSelectClause(SelectList(query), query), query);
            return new SqlSelectStatement(new SqlSelectSpecification(expression, query), tokens);
        }

        /// <summary>The expressions between SELECT [ALL|DISTINCT] [TOP n [PERCENT] [WITH TIES]] and the clause after them.</summary>
        private static List<SqlSelectExpression> SelectList(List<Token> query)
        {
            int i = 1;
            if (i < query.Count && (query[i].Is("ALL") || query[i].Is("DISTINCT"))) i++;
            if (i < query.Count && query[i].Is("TOP"))
            {
                i++;
                if (i < query.Count && query[i].Text == "(") i = Close(query, i) + 1; else i++;
                if (i < query.Count && query[i].Is("PERCENT")) i++;
                if (i + 1 < query.Count && query[i].Is("WITH") && query[i + 1].Is("TIES")) i += 2;
            }
            int end = FirstTopLevel(query, i, "FROM", "INTO", "WHERE", "GROUP", "HAVING", "ORDER", "OPTION", "FOR");
            if (end < 0) end = query.Count;

            var expressions = new List<SqlSelectExpression>();
            var current = new List<Token>();
            int depth = 0;
            for (; i < end; i++)
            {
                var token = query[i];
                if (token.Text == "(") depth++;
                if (token.Text == ")") depth--;
                if (token.Text == "," && depth == 0)
                {
                    expressions.Add(new SqlSelectExpression(current));
                    current = new List<Token>();
                    continue;
                }
                current.Add(token);
            }
            if (current.Count > 0) expressions.Add(new SqlSelectExpression(current));
            return expressions;
        }

        private static int FirstTopLevel(List<Token> tokens, int from, params string[] words)
        {
            int depth = 0;
            for (int i = from; i < tokens.Count; i++)
            {
                if (tokens[i].Text == "(") depth++;
                else if (tokens[i].Text == ")") depth--;
                else if (depth == 0 && words.Any(tokens[i].Is)) return i;
            }
            return -1;
        }

        private static int Close(List<Token> tokens, int open)
        {
            int depth = 0;
            for (int i = open; i < tokens.Count; i++)
            {
                if (tokens[i].Text == "(") depth++;
                if (tokens[i].Text == ")" && --depth == 0) return i;
            }
            return tokens.Count - 1;
        }

        private static IEnumerable<List<Token>> SplitBatches(List<Token> tokens)
        {
            var batch = new List<Token>();
            foreach (var token in tokens)
            {
                if (token == Go) { yield return batch; batch = new List<Token>(); continue; }
                batch.Add(token);
            }
            yield return batch;
        }

        private static readonly Token Go = new Token("GO");

        private static List<Token> Tokenize(string sql)
        {
            var tokens = new List<Token>();
            int i = 0;
            bool lineStart = true;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '\n') { lineStart = true; i++; continue; }
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && At(sql, i + 1, '-')) { while (i < sql.Length && sql[i] != '\n') i++; continue; }
                if (c == '/' && At(sql, i + 1, '*'))
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? sql.Length : end + 2;
                    continue;
                }
                int start = i;
                if (c == '[') i = Quoted(sql, i, ']');
                else if (c == '"') i = Quoted(sql, i, '"');
                else if (c == '\'' || ((c == 'N' || c == 'n') && At(sql, i + 1, '\''))) i = Quoted(sql, c == '\'' ? i : i + 1, '\'');
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$')
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || "_@#$".IndexOf(sql[i]) >= 0)) i++;
                else i++;
                string text = sql.Substring(start, i - start);
                // A GO alone on its line ends a batch.
                bool go = lineStart && text.Equals("GO", StringComparison.OrdinalIgnoreCase) && RestOfLineBlank(sql, i);
                tokens.Add(go ? Go : new Token(text));
                lineStart = false;
            }
            return tokens;
        }

        private static bool At(string s, int i, char c) => i < s.Length && s[i] == c;

        /// <summary>The end of a quoted name or string opened at i, a doubled closing character standing for itself.</summary>
        private static int Quoted(string s, int i, char close)
        {
            i++;
            while (i < s.Length)
            {
                if (s[i] == close)
                {
                    if (At(s, i + 1, close)) { i += 2; continue; }
                    return i + 1;
                }
                i++;
            }
            return i;
        }

        private static bool RestOfLineBlank(string s, int i)
        {
            for (; i < s.Length && s[i] != '\n'; i++)
                if (!char.IsWhiteSpace(s[i])) return false;
            return true;
        }
    }
}

namespace Microsoft.SqlServer.Management.SqlParser.SqlCodeDom
{
    using Microsoft.SqlServer.Management.SqlParser.Parser;

    /// <summary>A piece of the parsed script with the tokens it spans.</summary>
    public abstract class SqlCodeObject
    {
        protected SqlCodeObject(IEnumerable<Token> tokens) { Tokens = tokens.ToList(); }

        public IEnumerable<Token> Tokens { get; }
    }

    public class SqlScript : SqlCodeObject
    {
        internal SqlScript(List<SqlBatch> batches) : base(batches.SelectMany(b => b.Tokens)) { Batches = batches; }

        public IEnumerable<SqlBatch> Batches { get; }
    }

    public class SqlBatch : SqlCodeObject
    {
        internal SqlBatch(List<SqlStatement> statements, IEnumerable<Token> tokens) : base(tokens) { Statements = statements; }

        public IEnumerable<SqlStatement> Statements { get; }
    }

    /// <summary>A statement; other statements than SELECT are of this type here.</summary>
    public class SqlStatement : SqlCodeObject
    {
        internal SqlStatement(IEnumerable<Token> tokens) : base(tokens) { }
    }

    public class SqlSelectStatement : SqlStatement
    {
        internal SqlSelectStatement(SqlSelectSpecification specification, IEnumerable<Token> tokens) : base(tokens) { SelectSpecification = specification; }

        public SqlSelectSpecification SelectSpecification { get; }
    }

    public class SqlSelectSpecification : SqlCodeObject
    {
        internal SqlSelectSpecification(SqlQueryExpression expression, IEnumerable<Token> tokens) : base(tokens) { QueryExpression = expression; }

        public SqlQueryExpression QueryExpression { get; }
    }

    public abstract class SqlQueryExpression : SqlCodeObject
    {
        protected SqlQueryExpression(IEnumerable<Token> tokens) : base(tokens) { }
    }

    /// <summary>Two queries joined by UNION, EXCEPT or INTERSECT.</summary>
    public class SqlBinaryQueryExpression : SqlQueryExpression
    {
        internal SqlBinaryQueryExpression(IEnumerable<Token> tokens) : base(tokens) { }
    }

    public class SqlQuerySpecification : SqlQueryExpression
    {
        internal SqlQuerySpecification(SqlSelectClause selectClause, IEnumerable<Token> tokens) : base(tokens) { SelectClause = selectClause; }

        public SqlSelectClause SelectClause { get; }
    }

    public class SqlSelectClause : SqlCodeObject
    {
        internal SqlSelectClause(List<SqlSelectExpression> expressions, IEnumerable<Token> tokens) : base(tokens) { SelectExpressions = expressions; }

        public IList<SqlSelectExpression> SelectExpressions { get; }
    }

    public class SqlSelectExpression : SqlCodeObject
    {
        internal SqlSelectExpression(IEnumerable<Token> tokens) : base(tokens) { }
    }
}
