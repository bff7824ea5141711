// The T-SQL the product sends as text, turned into MariaDB statements: the batch is cut into statements
// (T-SQL needs no semicolons), and each gets the few rewrites the product's SQL needs.
using System.Text;

namespace SqlServerStandIn;

enum TK { Word, Var, Temp, QIdent, Str, Num, Sym }

sealed record Tok(TK Kind, string Text)
{
    public bool Is(string word) => (Kind == TK.Word) && Text.Equals(word, StringComparison.OrdinalIgnoreCase);
    public bool IsSym(string s) => Kind == TK.Sym && Text == s;
    public string Upper => Text.ToUpperInvariant();
}

abstract class Stmt { }
sealed class SimpleStmt : Stmt { public List<Tok> Toks = new(); }
sealed class IfStmt : Stmt { public List<Tok> Cond = new(); public Stmt Then, Else; }
sealed class BlockStmt : Stmt { public List<Stmt> Body = new(); }
sealed class TryStmt : Stmt { public BlockStmt Body, Catch = new(); }

/// <summary>A procedure as MariaDB declares it: its parameters in order.</summary>
sealed class ProcInfo
{
    public string Name;
    public List<(string Name, string Mode, string DataType)> Params = new();

    /// <summary>The procedure parameter a caller's @name binds: the same name without '@', or with the prefix p_.</summary>
    public int IndexOf(string callerName)
    {
        string n = callerName.TrimStart('@');
        int i = Params.FindIndex(p => p.Name.Equals(n, StringComparison.OrdinalIgnoreCase));
        return i >= 0 ? i : Params.FindIndex(p => p.Name.Equals("p_" + n, StringComparison.OrdinalIgnoreCase));
    }

    public int ReturnValueIndex => Params.FindIndex(p => p.Name.Equals("RETURN_VALUE", StringComparison.OrdinalIgnoreCase) && p.Mode != "IN");
}

/// <summary>A SQL Server error the rewriter or the call raises itself.</summary>
sealed class TSqlException : Exception
{
    public readonly int Number;
    public TSqlException(int number, string message) : base(message) { Number = number; }
}

static class TSql
{
    static readonly HashSet<string> Starters = new(StringComparer.OrdinalIgnoreCase)
    {
        "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "EXEC", "EXECUTE", "DECLARE", "SET",
        "IF", "TRUNCATE", "PRINT", "RETURN", "BEGIN", "COMMIT", "ROLLBACK", "WHILE", "USE", "THROW",
    };

    public static bool IsStarter(string word) => Starters.Contains(word);

    static readonly HashSet<string> TableHints = new(StringComparer.OrdinalIgnoreCase)
    {
        "NOLOCK", "READUNCOMMITTED", "READCOMMITTED", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "READPAST", "TABLOCK",
        "TABLOCKX", "XLOCK", "PAGLOCK", "NOWAIT", "SERIALIZABLE", "REPEATABLEREAD", "INDEX", "FORCESEEK",
    };

    // ---- tokens ----

    public static List<Tok> Tokenize(string sql)
    {
        var toks = new List<Tok>();
        int i = 0, n = sql.Length;
        while (i < n)
        {
            char c = sql[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; continue; }
            if (c == '/' && i + 1 < n && sql[i + 1] == '*')
            {
                int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = end < 0 ? n : end + 2;
                continue;
            }
            int start = i;
            if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\''))
            {
                if (c != '\'') i++;
                i++;
                while (i < n) { if (sql[i] == '\'') { if (i + 1 < n && sql[i + 1] == '\'') i += 2; else break; } else i++; }
                i++;
                toks.Add(new Tok(TK.Str, sql[start..Math.Min(i, n)]));
                continue;
            }
            if (c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : '"';
                var sb = new StringBuilder();
                i++;
                while (i < n) { if (sql[i] == close) { if (i + 1 < n && sql[i + 1] == close) { sb.Append(close); i += 2; } else break; } else sb.Append(sql[i++]); }
                i++;
                // [#t] is the temporary table #t, as in SQL Server.
                toks.Add(new Tok(sb.Length > 0 && sb[0] == '#' ? TK.Temp : TK.QIdent, sb.ToString()));
                continue;
            }
            if (c == '@' || c == '#')
            {
                i++;
                while (i < n && (sql[i] == c || IsWordChar(sql[i]))) i++;
                toks.Add(new Tok(c == '@' ? TK.Var : TK.Temp, sql[start..i]));
                continue;
            }
            if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
            {
                if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X')) { i += 2; while (i < n && Uri.IsHexDigit(sql[i])) i++; }
                else
                {
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E')) { i++; if (i < n && (sql[i] == '+' || sql[i] == '-')) i++; while (i < n && char.IsDigit(sql[i])) i++; }
                }
                toks.Add(new Tok(TK.Num, sql[start..i]));
                continue;
            }
            if (IsWordChar(c))
            {
                while (i < n && IsWordChar(sql[i])) i++;
                toks.Add(new Tok(TK.Word, sql[start..i]));
                continue;
            }
            string two = i + 1 < n ? sql.Substring(i, 2) : "";
            if (two is "<>" or "!=" or "<=" or ">=" or "!<" or "!>" or "+=" or "-=" or "*=" or "/=") { toks.Add(new Tok(TK.Sym, two)); i += 2; continue; }
            toks.Add(new Tok(TK.Sym, c.ToString()));
            i++;
        }
        return Concatenations(RemoveTableHints(toks));
    }

    static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$';

    /// <summary>Drops WITH (NOLOCK) and other table hints: MariaDB has no such hints.</summary>
    static List<Tok> RemoveTableHints(List<Tok> toks)
    {
        var result = new List<Tok>(toks.Count);
        for (int i = 0; i < toks.Count; i++)
        {
            if (toks[i].Is("WITH") && i + 2 < toks.Count && toks[i + 1].IsSym("(") && toks[i + 2].Kind == TK.Word && TableHints.Contains(toks[i + 2].Text))
            {
                i = MatchParen(toks, i + 1);
                continue;
            }
            result.Add(toks[i]);
        }
        return result;
    }

    /// <summary>
    /// a + 'text' + b: T-SQL's + joins strings; MariaDB's adds numbers. A chain of + with a string literal among its
    /// operands becomes CONCAT(a, 'text', b), which is NULL where an operand is, as in T-SQL.
    /// </summary>
    static List<Tok> Concatenations(List<Tok> t)
    {
        for (int i = 1; i + 1 < t.Count; i++)
        {
            if (!t[i].IsSym("+") || (t[i - 1].Kind != TK.Str && t[i + 1].Kind != TK.Str)) continue;
            int start = OperandStart(t, i - 1);
            var terms = new List<(int Start, int End)> { (start, i) };
            while (start > 1 && t[start - 1].IsSym("+")) { int plus = start - 1; start = OperandStart(t, plus - 1); terms.Insert(0, (start, plus)); }
            int end = OperandEnd(t, i + 1);
            terms.Add((i + 1, end));
            while (end + 1 < t.Count && t[end].IsSym("+")) { int next = OperandEnd(t, end + 1); terms.Add((end + 1, next)); end = next; }
            var concat = new List<Tok> { new(TK.Word, "CONCAT"), new(TK.Sym, "(") };
            foreach (var (a, b) in terms)
            {
                if (concat.Count > 2) concat.Add(new Tok(TK.Sym, ","));
                concat.AddRange(t.GetRange(a, b - a));
            }
            concat.Add(new Tok(TK.Sym, ")"));
            t.RemoveRange(start, end - start);
            t.InsertRange(start, concat);
            i = start + concat.Count - 1;
        }
        return t;
    }

    /// <summary>Where the operand that ends at t[last] starts: a name (a.b), a call f(...), a (...), CASE ... END or one token.</summary>
    static int OperandStart(List<Tok> t, int last)
    {
        int i = last;
        if (t[i].Is("END"))
        {
            for (int depth = 0; i >= 0; i--)
            {
                if (t[i].Is("END")) depth++;
                else if (t[i].Is("CASE") && --depth == 0) break;
            }
        }
        else if (t[i].IsSym(")"))
        {
            for (int depth = 0; i >= 0; i--)
            {
                if (t[i].IsSym(")")) depth++;
                else if (t[i].IsSym("(") && --depth == 0) break;
            }
            if (i > 0 && t[i - 1].Kind == TK.Word && !IsStarter(t[i - 1].Text) && !IsOperatorWord(t[i - 1])) i--;
        }
        i = Math.Max(i, 0);
        while (i > 1 && t[i - 1].IsSym(".") && t[i - 2].Kind is TK.Word or TK.QIdent) i -= 2;
        return i;
    }

    /// <summary>Where the operand that starts at t[first] ends (exclusive).</summary>
    static int OperandEnd(List<Tok> t, int first)
    {
        int i = first;
        while (i + 2 < t.Count && t[i].Kind is TK.Word or TK.QIdent && t[i + 1].IsSym(".")) i += 2;
        if (i + 1 < t.Count && t[i].Kind == TK.Word && t[i + 1].IsSym("(")) i++;
        if (t[i].Is("CASE"))
        {
            for (int depth = 0; i < t.Count; i++)
            {
                if (t[i].Is("CASE")) depth++;
                else if (t[i].Is("END") && --depth == 0) break;
            }
            return Math.Min(i + 1, t.Count);
        }
        return (t[i].IsSym("(") ? MatchParen(t, i) : i) + 1;
    }

    static bool IsOperatorWord(Tok tok) => tok.Is("AND") || tok.Is("OR") || tok.Is("NOT") || tok.Is("IN") || tok.Is("EXISTS") || tok.Is("THEN")
        || tok.Is("ELSE") || tok.Is("WHEN") || tok.Is("AS") || tok.Is("ON") || tok.Is("WHERE") || tok.Is("IS") || tok.Is("LIKE");

    static int MatchParen(List<Tok> t, int open)
    {
        int depth = 0;
        for (int i = open; i < t.Count; i++)
        {
            if (t[i].IsSym("(")) depth++;
            else if (t[i].IsSym(")") && --depth == 0) return i;
        }
        return t.Count - 1;
    }

    // ---- statements ----

    public static List<Stmt> Parse(string sql)
    {
        var toks = Tokenize(sql);
        int pos = 0;
        var list = new List<Stmt>();
        while (pos < toks.Count)
        {
            var s = ParseStatement(toks, ref pos);
            if (s != null) list.Add(s);
        }
        return list;
    }

    static Stmt ParseStatement(List<Tok> t, ref int pos)
    {
        while (pos < t.Count && t[pos].IsSym(";")) pos++;
        if (pos >= t.Count) return null;
        var first = t[pos];
        if (first.Is("WITH"))
        {
            // WITH cte AS (...) INSERT ... SELECT / SELECT: MariaDB takes the WITH part only in front of a SELECT.
            var cte = new List<Tok>();
            int depth = 0;
            while (pos < t.Count && !(depth == 0 && t[pos].Kind == TK.Word && Starters.Contains(t[pos].Text)))
            {
                if (t[pos].IsSym("(")) depth++;
                else if (t[pos].IsSym(")")) depth--;
                cte.Add(t[pos++]);
            }
            if (ParseStatement(t, ref pos) is not SimpleStmt next) return null;
            int select = next.Toks.FindIndex(x => x.Is("SELECT"));
            next.Toks.InsertRange(select < 0 ? 0 : select, cte);
            return next;
        }
        if (first.Is("IF"))
        {
            var ifs = new IfStmt();
            pos++;
            int depth = 0;
            while (pos < t.Count)
            {
                var tok = t[pos];
                if (tok.IsSym("(")) depth++;
                else if (tok.IsSym(")")) depth--;
                else if (depth == 0 && tok.Kind == TK.Word && Starters.Contains(tok.Text)) break;
                ifs.Cond.Add(tok);
                pos++;
            }
            ifs.Then = ParseStatement(t, ref pos);
            while (pos < t.Count && t[pos].IsSym(";")) pos++;
            if (pos < t.Count && t[pos].Is("ELSE")) { pos++; ifs.Else = ParseStatement(t, ref pos); }
            return ifs;
        }
        if (first.Is("BEGIN") && pos + 1 < t.Count && t[pos + 1].Is("TRY"))
        {
            // BEGIN TRY ... END TRY BEGIN CATCH ... END CATCH
            pos += 2;
            var tryStmt = new TryStmt { Body = ParseBlock(t, ref pos, "TRY") };
            while (pos < t.Count && t[pos].IsSym(";")) pos++;
            if (pos + 1 < t.Count && t[pos].Is("BEGIN") && t[pos + 1].Is("CATCH")) { pos += 2; tryStmt.Catch = ParseBlock(t, ref pos, "CATCH"); }
            return tryStmt;
        }
        if (first.Is("BEGIN") && !(pos + 1 < t.Count && (t[pos + 1].Is("TRAN") || t[pos + 1].Is("TRANSACTION"))))
        {
            pos++;
            return ParseBlock(t, ref pos, null);
        }
        var simple = new SimpleStmt();
        simple.Toks.Add(first);
        pos++;
        int parens = 0, cases = 0;
        bool seenSelectOrValues = false, seenSet = false;
        while (pos < t.Count)
        {
            var tok = t[pos];
            if (tok.IsSym("(")) parens++;
            else if (tok.IsSym(")")) parens--;
            else if (parens == 0)
            {
                if (tok.IsSym(";")) { pos++; break; }
                if (tok.Is("CASE")) cases++;
                else if (tok.Is("END")) { if (cases == 0) break; cases--; }
                else if (tok.Is("ELSE") && cases == 0) break;
                else if (tok.Kind == TK.Word && Starters.Contains(tok.Text) && !Continues(simple.Toks, tok, ref seenSelectOrValues, ref seenSet)) break;
                if (tok.Is("VALUES")) seenSelectOrValues = true;
            }
            simple.Toks.Add(tok);
            pos++;
        }
        return simple;
    }

    /// <summary>The statements up to END (and END TRY / END CATCH: the word after it).</summary>
    static BlockStmt ParseBlock(List<Tok> t, ref int pos, string endWord)
    {
        var block = new BlockStmt();
        while (pos < t.Count)
        {
            while (pos < t.Count && t[pos].IsSym(";")) pos++;
            if (pos >= t.Count) break;
            if (t[pos].Is("END"))
            {
                pos++;
                if (endWord != null && pos < t.Count && t[pos].Is(endWord)) pos++;
                break;
            }
            var s = ParseStatement(t, ref pos);
            if (s != null) block.Body.Add(s);
        }
        return block;
    }

    /// <summary>Whether a statement keyword at the top level still belongs to the statement being read.</summary>
    static bool Continues(List<Tok> stmt, Tok tok, ref bool seenSelectOrValues, ref bool seenSet)
    {
        var prev = stmt[^1];
        if (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT") || prev.Is("ON") || prev.IsSym("(")) return true;
        if (tok.Is("IF") && (prev.Is("TABLE") || prev.Is("PROCEDURE") || prev.Is("VIEW") || prev.Is("INDEX"))) return true;
        if (tok.Is("SELECT") && stmt[0].Is("INSERT") && !seenSelectOrValues) { seenSelectOrValues = true; return true; }
        if (tok.Is("SET") && stmt[0].Is("UPDATE") && !seenSet) { seenSet = true; return true; }
        if (tok.Is("SET") && prev.Is("CHARACTER")) return true;
        return false;
    }

    // ---- rewriting ----

    /// <summary>The MariaDB text for one statement; null for a statement that has nothing to do in MariaDB.</summary>
    public static async Task<string> RewriteAsync(Stmt stmt, Func<string, Task<ProcInfo>> lookup, bool nested = false)
    {
        switch (stmt)
        {
            case IfStmt ifs:
            {
                // IF OBJECT_ID('tempdb..#t') IS NOT NULL DROP TABLE #t
                if (ifs.Cond.Count > 0 && ifs.Cond[0].Is("OBJECT_ID") && ifs.Else == null && ifs.Then is SimpleStmt drop && drop.Toks[0].Is("DROP") && drop.Toks.Count == 3)
                    return "DROP " + (drop.Toks[2].Kind == TK.Temp ? "TEMPORARY " : "") + "TABLE IF EXISTS " + Render(drop.Toks, 2, 3);
                var sb = new StringBuilder();
                sb.Append("IF ").Append(RenderWithTop(ifs.Cond, 0, ifs.Cond.Count)).Append(" THEN ").Append(await BodyAsync(ifs.Then, lookup));
                if (ifs.Else != null) sb.Append(" ELSE ").Append(await BodyAsync(ifs.Else, lookup));
                sb.Append(" END IF");
                return nested ? sb.ToString() : "BEGIN NOT ATOMIC " + sb + "; END";
            }
            case BlockStmt block:
            {
                string body = await BodyAsync(block, lookup);
                return nested ? body : "BEGIN NOT ATOMIC " + body + " END";
            }
            case TryStmt tryStmt:
            {
                // An error in the TRY block ends it and runs the CATCH block, in a handler that keeps the error for
                // ERROR_NUMBER() and ERROR_MESSAGE(); the batch goes on after it, with no error to the client.
                string handler = "DECLARE EXIT HANDLER FOR SQLEXCEPTION BEGIN GET DIAGNOSTICS CONDITION 1 @__error_number = MYSQL_ERRNO, "
                    + "@__error_message = MESSAGE_TEXT; " + await BodyAsync(tryStmt.Catch, lookup) + " END; ";
                return (nested ? "BEGIN " : "BEGIN NOT ATOMIC ") + handler + await BodyAsync(tryStmt.Body, lookup) + " END";
            }
            default:
                return await RewriteSimpleAsync(((SimpleStmt)stmt).Toks, lookup);
        }
    }

    static async Task<string> BodyAsync(Stmt stmt, Func<string, Task<ProcInfo>> lookup)
    {
        var parts = new List<string>();
        foreach (var s in stmt is BlockStmt b ? b.Body : new List<Stmt> { stmt })
        {
            string text = await RewriteAsync(s, lookup, nested: true);
            if (!string.IsNullOrWhiteSpace(text)) parts.Add(text + ";");
        }
        return parts.Count == 0 ? "DO 0;" : string.Join(" ", parts);
    }

    static async Task<string> RewriteSimpleAsync(List<Tok> t, Func<string, Task<ProcInfo>> lookup)
    {
        var first = t[0];
        switch (first.Upper)
        {
            case "EXEC": case "EXECUTE": return await RewriteExecAsync(t, lookup);
            case "DECLARE": return RewriteDeclare(t);
            case "PRINT": case "RETURN": return null;
            case "THROW":
            {
                // THROW number, message, state raises error number (>= 50000; severity 16); a bare THROW in a CATCH
                // block raises again the error it caught.
                var args = SplitTop(t, 1, t.Count);
                return args.Count < 2 ? "RESIGNAL"
                    : $"SIGNAL SQLSTATE '45000' SET MYSQL_ERRNO = {Render(t, args[0].Start, args[0].End)}, MESSAGE_TEXT = {Render(t, args[1].Start, args[1].End)}";
            }
            case "SET":
                if (t.Count > 1 && t[1].Kind == TK.Word && !t[1].Is("TRANSACTION")) return null;   // SET NOCOUNT ON and the like
                break;
            case "BEGIN": return "START TRANSACTION";
            case "COMMIT": return "COMMIT";
            case "ROLLBACK": return "ROLLBACK";
            case "CREATE": return RewriteCreate(t);
            case "DROP":
                if (t.Count > 2 && t[1].Is("TABLE"))
                {
                    int at = 2;
                    bool ifExists = t[2].Is("IF");
                    if (ifExists) at = 4;
                    bool temp = at < t.Count && t[at].Kind == TK.Temp;
                    return "DROP " + (temp ? "TEMPORARY " : "") + "TABLE " + (ifExists ? "IF EXISTS " : "") + Render(t, at, t.Count);
                }
                break;
            case "DELETE":
                if (t.Count > 1 && !t[1].Is("FROM") && !t[1].Is("TOP")) return "DELETE FROM " + Render(t, 1, t.Count);
                break;
            case "SELECT": return RewriteSelect(t);
            case "INSERT":
            {
                // T-SQL converts the strings 'true' and 'false' to a bit; MariaDB's BOOLEAN takes only numbers. In the BIT
                // columns of a batch's temporary table (as it was created) each row of VALUES gets 1 or 0; other columns keep the string.
                int at = t.Count > 1 && t[1].Is("INTO") ? 2 : 1;
                if (at < t.Count && t[at].Kind == TK.Temp && TempColumns.TryGetValue(t[at].Text, out var created))
                {
                    int values = at + 1;
                    var columns = created.Select(c => c.Name).ToList();
                    if (values < t.Count && t[values].IsSym("("))
                    {
                        int close = MatchParen(t, values);
                        columns = SplitTop(t, values + 1, close).Select(c => t[c.Start].Text).ToList();
                        values = close + 1;
                    }
                    if (values < t.Count && t[values].Is("VALUES"))
                    {
                        t = new List<Tok>(t);
                        for (int row = values + 1; row < t.Count && t[row].IsSym("("); row = MatchParen(t, row) + 2)
                        {
                            var items = SplitTop(t, row + 1, MatchParen(t, row));
                            for (int k = 0; k < items.Count && k < columns.Count; k++)
                            {
                                var v = t[items[k].Start];
                                if (items[k].End - items[k].Start == 1 && v.Kind == TK.Str && created.Any(c => c.Bit && c.Name.Equals(columns[k], StringComparison.OrdinalIgnoreCase))
                                    && (v.Text.Equals("'true'", StringComparison.OrdinalIgnoreCase) || v.Text.Equals("'false'", StringComparison.OrdinalIgnoreCase)))
                                    t[items[k].Start] = new Tok(TK.Num, v.Text.Equals("'true'", StringComparison.OrdinalIgnoreCase) ? "1" : "0");
                            }
                        }
                    }
                }
                break;
            }
        }
        return RenderWithTop(t, 0, t.Count);
    }

    /// <summary>DECLARE @a INT [= v], ... becomes SET @a = v|NULL, ...: the batch's variables are session variables.</summary>
    static string RewriteDeclare(List<Tok> t)
    {
        var sets = new List<string>();
        int i = 1;
        while (i < t.Count)
        {
            if (t[i].Kind != TK.Var) { i++; continue; }
            string name = t[i].Text;
            int depth = 0, j = i + 1, eq = -1;
            for (; j < t.Count; j++)
            {
                if (t[j].IsSym("(")) depth++;
                else if (t[j].IsSym(")")) depth--;
                else if (depth == 0 && t[j].IsSym(",")) break;
                else if (depth == 0 && t[j].IsSym("=") && eq < 0) eq = j;
            }
            if (j > i + 1 && t[i + 1].Is("TABLE")) throw new TSqlException(102, "The SQL Server stand-in does not support table variables in a text batch.");
            sets.Add(name + " = " + (eq > 0 ? Render(t, eq + 1, j) : "NULL"));
            i = j + 1;
        }
        return "SET " + string.Join(", ", sets);
    }

    /// <summary>The columns of each temporary table created (by its name), in order, and whether each is a BIT.</summary>
    static readonly System.Collections.Concurrent.ConcurrentDictionary<string, List<(string Name, bool Bit)>> TempColumns = new(StringComparer.OrdinalIgnoreCase);

    static string RewriteCreate(List<Tok> t)
    {
        int i = 1;
        bool unique = false;
        if (i < t.Count && t[i].Is("UNIQUE")) { unique = true; i++; }
        if (i < t.Count && (t[i].Is("CLUSTERED") || t[i].Is("NONCLUSTERED"))) i++;
        if (i < t.Count && t[i].Is("INDEX"))
            return "CREATE " + (unique ? "UNIQUE " : "") + "INDEX " + Render(t, i + 1, t.Count);
        if (t.Count > 2 && t[1].Is("TABLE"))
        {
            var sb = new StringBuilder("CREATE ");
            if (t[2].Kind == TK.Temp) sb.Append("TEMPORARY ");
            sb.Append("TABLE ").Append(Render(t, 2, 3));
            int open = 3;
            if (open < t.Count && t[open].IsSym("("))
            {
                int close = MatchParen(t, open);
                sb.Append(" (");
                var defs = SplitTop(t, open + 1, close);
                if (t[2].Kind == TK.Temp)
                    TempColumns[t[2].Text] = defs.Select(d => (t[d.Start].Text, d.End - d.Start > 1 && t[d.Start + 1].Is("BIT"))).ToList();
                sb.Append(string.Join(", ", defs.Select(d => ColumnDef(t, d.Start, d.End))));
                sb.Append(')');
                if (close + 1 < t.Count) sb.Append(' ').Append(Render(t, close + 1, t.Count));
            }
            return sb.ToString();
        }
        return Render(t, 0, t.Count);
    }

    static string ColumnDef(List<Tok> t, int a, int b)
    {
        if (b - a < 2 || t[a].Is("PRIMARY") || t[a].Is("CONSTRAINT") || t[a].Is("UNIQUE") || t[a].Is("INDEX")) return Render(t, a, b);
        int i = a + 1;
        string type = TypeName(t, ref i);
        return Render(t, a, a + 1) + " " + type + (i < b ? " " + Render(t, i, b) : "");
    }

    /// <summary>Reads a T-SQL type at t[i] (with its arguments) and gives the MariaDB type.</summary>
    static string TypeName(List<Tok> t, ref int i, bool forCast = false)
    {
        string name = t[i].Text.ToUpperInvariant();
        i++;
        string args = null;
        if (i < t.Count && t[i].IsSym("("))
        {
            int close = MatchParen(t, i);
            args = Render(t, i + 1, close);
            i = close + 1;
        }
        bool max = args != null && args.Equals("MAX", StringComparison.OrdinalIgnoreCase);
        if (forCast)
        {
            return name switch
            {
                "VARCHAR" or "NVARCHAR" or "CHAR" or "NCHAR" or "TEXT" or "NTEXT" or "SYSNAME" => args == null || max ? "CHAR" : $"CHAR({args})",
                "UNIQUEIDENTIFIER" => "CHAR(36)",
                "INT" or "BIGINT" or "SMALLINT" or "TINYINT" => "SIGNED",
                "DATETIME" or "SMALLDATETIME" or "DATETIME2" or "DATETIMEOFFSET" => args == null ? "DATETIME(3)" : $"DATETIME({Math.Min(6, int.Parse(args))})",
                "FLOAT" or "REAL" => "DOUBLE",
                "MONEY" or "SMALLMONEY" => "DECIMAL(19,4)",
                "NUMERIC" => args == null ? "DECIMAL" : $"DECIMAL({args})",
                "VARBINARY" or "BINARY" or "IMAGE" => "BINARY",
                _ => args == null ? name : $"{name}({args})",
            };
        }
        return name switch
        {
            "VARCHAR" or "NVARCHAR" or "SYSNAME" => max ? "LONGTEXT" : $"VARCHAR({args ?? "1"})",
            "NCHAR" => $"CHAR({args ?? "1"})",
            "NTEXT" or "XML" => "LONGTEXT",
            "VARBINARY" => max ? "LONGBLOB" : $"VARBINARY({args ?? "1"})",
            "IMAGE" => "LONGBLOB",
            "UNIQUEIDENTIFIER" => "CHAR(36)",
            "DATETIME" => "DATETIME(3)",
            "SMALLDATETIME" => "DATETIME",
            "DATETIME2" or "DATETIMEOFFSET" => "DATETIME(6)",
            "MONEY" => "DECIMAL(19,4)",
            "SMALLMONEY" => "DECIMAL(10,4)",
            "TINYINT" => "TINYINT UNSIGNED",
            "BIT" => "BOOLEAN",
            "REAL" => "FLOAT",
            "FLOAT" => "DOUBLE",
            _ => args == null ? name : $"{name}({args})",
        };
    }

    /// <summary>SELECT @a = x ... (assignment) becomes SELECT x INTO @a ...; SELECT ... INTO #t becomes CREATE TEMPORARY TABLE.</summary>
    static string RewriteSelect(List<Tok> t)
    {
        var items = new List<(int Start, int End)>();
        int listStart = 1, listEnd = t.Count;
        int depth = 0;
        for (int i = 1; i < t.Count; i++)
        {
            if (t[i].IsSym("(")) depth++;
            else if (t[i].IsSym(")")) depth--;
            else if (depth == 0 && (t[i].Is("FROM") || t[i].Is("INTO") || t[i].Is("WHERE") || t[i].Is("UNION") || t[i].Is("ORDER") || t[i].Is("GROUP"))) { listEnd = i; break; }
        }
        // SELECT ... INTO #t FROM ...
        if (listEnd < t.Count && t[listEnd].Is("INTO") && listEnd + 1 < t.Count && t[listEnd + 1].Kind == TK.Temp)
        {
            var rest = new List<Tok>(t.Take(listEnd));
            rest.AddRange(t.Skip(listEnd + 2));
            return "CREATE TEMPORARY TABLE " + Render(t, listEnd + 1, listEnd + 2) + " AS " + RenderWithTop(rest, 0, rest.Count);
        }
        items = SplitTop(t, listStart, listEnd);
        if (items.Count > 0 && items.All(it => it.End - it.Start >= 3 && t[it.Start].Kind == TK.Var && t[it.Start + 1].IsSym("=")))
        {
            var sb = new StringBuilder("SELECT ");
            sb.Append(string.Join(", ", items.Select(it => Render(t, it.Start + 2, it.End))));
            sb.Append(" INTO ").Append(string.Join(", ", items.Select(it => t[it.Start].Text)));
            if (listEnd < t.Count) sb.Append(' ').Append(RenderWithTop(t, listEnd, t.Count));
            return sb.ToString();
        }
        return RenderWithTop(t, 0, t.Count);
    }

    /// <summary>EXEC proc args → CALL proc(...), binding named arguments by the procedure's parameter list.</summary>
    static async Task<string> RewriteExecAsync(List<Tok> t, Func<string, Task<ProcInfo>> lookup)
    {
        int i = 1;
        if (i + 1 < t.Count && t[i].Kind == TK.Var && t[i + 1].IsSym("=")) i += 2;   // EXEC @rc = proc
        int nameStart = i;
        while (i + 1 < t.Count && t[i + 1].IsSym(".")) i += 2;
        string callerName = string.Join(".", t.Skip(nameStart).Take(i - nameStart + 1).Where(x => !x.IsSym(".")).Select(x => x.Text));
        string procName = t[i].Text;
        i++;
        var proc = await lookup(procName);
        if (proc == null) throw new TSqlException(2812, $"Could not find stored procedure '{callerName}'.");
        var args = new string[proc.Params.Count];
        int position = 0;
        foreach (var (a, b) in SplitTop(t, i, t.Count))
        {
            int end = b;
            if (end - 1 > a && (t[end - 1].Is("OUTPUT") || t[end - 1].Is("OUT"))) end--;
            int target;
            int valueStart = a;
            if (end - a >= 3 && t[a].Kind == TK.Var && t[a + 1].IsSym("="))
            {
                target = proc.IndexOf(t[a].Text);
                if (target < 0) throw new TSqlException(8145, $"{t[a].Text} is not a parameter for procedure {procName}.");
                valueStart = a + 2;
            }
            else
            {
                target = position++;
                if (target >= proc.Params.Count) throw new TSqlException(8144, $"Procedure or function {procName} has too many arguments specified.");
            }
            args[target] = ExecArg(t, valueStart, end);
        }
        int rv = proc.ReturnValueIndex;
        for (int k = 0; k < args.Length; k++)
            args[k] ??= k == rv ? "@__return_value" : proc.Params[k].Mode == "IN" ? "NULL" : "@__unused_" + k;
        return $"CALL `{proc.Name}`({string.Join(", ", args)})";
    }

    static string ExecArg(List<Tok> t, int a, int b)
    {
        if (b - a == 1)
        {
            var tok = t[a];
            if (tok.Is("DEFAULT")) return "NULL";
            if (tok.Kind == TK.QIdent || tok.Kind == TK.Word && !tok.Is("NULL")) return Quote(tok.Text);   // EXEC p "x" / EXEC p x pass strings
        }
        return Render(t, a, b);
    }

    public static string Quote(string s) => "'" + s.Replace("\\", "\\\\").Replace("'", "''") + "'";

    static List<(int Start, int End)> SplitTop(List<Tok> t, int a, int b)
    {
        var parts = new List<(int, int)>();
        int depth = 0, start = a;
        for (int i = a; i < b; i++)
        {
            if (t[i].IsSym("(")) depth++;
            else if (t[i].IsSym(")")) depth--;
            else if (depth == 0 && t[i].IsSym(",")) { parts.Add((start, i)); start = i + 1; }
        }
        if (start < b) parts.Add((start, b));
        return parts;
    }

    /// <summary>Renders tokens, moving SELECT TOP n to a LIMIT n at the end of its (sub)query.</summary>
    static string RenderWithTop(List<Tok> t, int a, int b)
    {
        var list = t.GetRange(a, b - a);
        for (int i = 0; i < list.Count; i++)
        {
            if (!(list[i].Is("SELECT") || list[i].Is("UPDATE") || list[i].Is("DELETE"))) continue;
            int j = i + 1;
            if (j < list.Count && (list[j].Is("DISTINCT") || list[j].Is("ALL"))) j++;
            if (j >= list.Count || !list[j].Is("TOP")) continue;
            int countStart = j + 1, countEnd;
            if (countStart < list.Count && list[countStart].IsSym("(")) countEnd = MatchParen(list, countStart) + 1;
            else countEnd = countStart + 1;
            var count = list[countStart].IsSym("(") ? list.GetRange(countStart + 1, countEnd - countStart - 2) : list.GetRange(countStart, countEnd - countStart);
            // Find where this query ends: the ')' that closes the paren it sits in, or the end.
            int depth = 0, end = list.Count;
            for (int k = countEnd; k < list.Count; k++)
            {
                if (list[k].IsSym("(")) depth++;
                else if (list[k].IsSym(")")) { if (depth == 0) { end = k; break; } depth--; }
            }
            var limit = new List<Tok> { new(TK.Word, "LIMIT") };
            limit.AddRange(count);
            list.InsertRange(end, limit);
            list.RemoveRange(j, countEnd - j);
        }
        return Render(list, 0, list.Count);
    }

    static readonly Dictionary<string, string> DateParts = new(StringComparer.OrdinalIgnoreCase)
    {
        ["year"] = "YEAR", ["yy"] = "YEAR", ["yyyy"] = "YEAR", ["quarter"] = "QUARTER", ["qq"] = "QUARTER", ["q"] = "QUARTER",
        ["month"] = "MONTH", ["mm"] = "MONTH", ["m"] = "MONTH", ["dayofyear"] = "DAY", ["dy"] = "DAY", ["y"] = "DAY",
        ["day"] = "DAY", ["dd"] = "DAY", ["d"] = "DAY", ["week"] = "WEEK", ["wk"] = "WEEK", ["ww"] = "WEEK",
        ["hour"] = "HOUR", ["hh"] = "HOUR", ["minute"] = "MINUTE", ["mi"] = "MINUTE", ["n"] = "MINUTE",
        ["second"] = "SECOND", ["ss"] = "SECOND", ["s"] = "SECOND", ["millisecond"] = "MICROSECOND", ["ms"] = "MICROSECOND",
    };

    /// <summary>Renders tokens as MariaDB text: identifiers, temp tables, strings and the T-SQL functions the product uses.</summary>
    public static string Render(List<Tok> t, int a, int b)
    {
        var sb = new StringBuilder();
        void Emit(string s, bool glueLeft = false)
        {
            if (sb.Length > 0 && !glueLeft && sb[^1] != '(' && sb[^1] != '.' && sb[^1] != '{') sb.Append(' ');
            sb.Append(s);
        }
        for (int i = a; i < b; i++)
        {
            var tok = t[i];
            string view = CatalogView(t, ref i, b);
            if (view != null) { Emit(view); continue; }
            bool call = i + 1 < b && t[i + 1].IsSym("(");
            switch (tok.Kind)
            {
                case TK.Sym:
                    if (tok.IsSym(".") && i + 1 < b && t[i + 1].IsSym(".")) continue;   // db..table: the default schema
                    Emit(tok.Text, tok.Text is "(" or ")" or "," or "." or ";" or "}");
                    continue;
                case TK.Str:
                    // T-SQL strings know no backslash escapes; MariaDB's do.
                    Emit(tok.Text.Replace("\\", "\\\\"));
                    continue;
                case TK.QIdent:
                    if (tok.Text.Equals("dbo", StringComparison.OrdinalIgnoreCase) && i + 1 < b && t[i + 1].IsSym(".")) { i++; continue; }
                    Emit("`" + tok.Text.Replace("`", "``") + "`");
                    continue;
                case TK.Temp:
                    Emit("`" + tok.Text + "`");
                    continue;
                case TK.Var:
                    Emit(tok.Upper switch
                    {
                        "@@IDENTITY" => "LAST_INSERT_ID()",
                        "@@ROWCOUNT" => "ROW_COUNT()",
                        "@@SPID" => "CONNECTION_ID()",
                        "@@TRANCOUNT" => "0",
                        _ => tok.Text,
                    });
                    continue;
                case TK.Num:
                    Emit(tok.Text);
                    continue;
            }
            // Words
            if (tok.Is("dbo") && i + 1 < b && t[i + 1].IsSym(".")) { i++; continue; }
            if (tok.Is("COLLATE") && i + 1 < b) { i++; continue; }
            if (call)
            {
                int close = MatchParen(t, i + 1);
                if (close >= b) close = b - 1;
                var args = SplitTop(t, i + 2, close);
                string R((int Start, int End) x) => Render(t, x.Start, x.End);
                string replaced = tok.Upper switch
                {
                    "LEN" => $"CHAR_LENGTH(RTRIM({R(args[0])}))",
                    "DATALENGTH" => $"LENGTH({R(args[0])})",
                    "ISNULL" => $"IFNULL({R(args[0])}, {R(args[1])})",
                    "GETDATE" or "SYSDATETIME" or "CURRENT_TIMESTAMP" => "NOW(3)",
                    "GETUTCDATE" or "SYSUTCDATETIME" => "UTC_TIMESTAMP(3)",
                    "NEWID" => "UUID()",
                    "SCHEMA_NAME" or "SCHEMA_ID" => "'dbo'",   // every table of the stand-in is in dbo
                    "SCOPE_IDENTITY" => "LAST_INSERT_ID()",
                    // The error a CATCH block handles (see TryStmt); its severity and state aren't kept: 16 and 1.
                    "ERROR_NUMBER" => "@__error_number",
                    "ERROR_MESSAGE" => "@__error_message",
                    "ERROR_SEVERITY" => "16",
                    "ERROR_STATE" => "1",
                    "ERROR_LINE" or "ERROR_PROCEDURE" => "NULL",
                    // 1 in an open transaction, else 0: MariaDB has no uncommittable (-1) transactions.
                    "XACT_STATE" => "@@in_transaction",
                    "OBJECT_ID" when t[args[0].Start].Kind == TK.Str => ObjectId(t[args[0].Start].Text),
                    "CHARINDEX" => args.Count > 2 ? $"LOCATE({R(args[0])}, {R(args[1])}, {R(args[2])})" : $"LOCATE({R(args[0])}, {R(args[1])})",
                    "DATEADD" => DateParts.TryGetValue(t[args[0].Start].Text, out var p1)
                        ? (p1 == "MICROSECOND" ? $"TIMESTAMPADD(MICROSECOND, 1000 * ({R(args[1])}), {R(args[2])})" : $"TIMESTAMPADD({p1}, {R(args[1])}, {R(args[2])})") : null,
                    "DATEDIFF" => DateParts.TryGetValue(t[args[0].Start].Text, out var p2)
                        ? (p2 == "MICROSECOND" ? $"(TIMESTAMPDIFF(MICROSECOND, {R(args[1])}, {R(args[2])}) DIV 1000)" : $"TIMESTAMPDIFF({p2}, {R(args[1])}, {R(args[2])})") : null,
                    "DATEPART" => DateParts.TryGetValue(t[args[0].Start].Text, out var p3) ? $"EXTRACT({p3} FROM {R(args[1])})" : null,
                    "CONVERT" => Convert(t, args),
                    "CAST" => Cast(t, i + 2, close),
                    _ => null,
                };
                if (replaced != null)
                {
                    Emit(replaced);
                    i = close;
                    continue;
                }
            }
            Emit(tok.Text);
        }
        return sb.ToString();
    }

    static readonly HashSet<string> ClauseWords = new(StringComparer.OrdinalIgnoreCase)
    {
        "WHERE", "JOIN", "INNER", "LEFT", "RIGHT", "FULL", "CROSS", "ON", "ORDER", "GROUP", "HAVING", "UNION", "OPTION",
    };

    /// <summary>
    /// SQL Server's catalog names read from another database, as MariaDB's INFORMATION_SCHEMA gives them:
    /// master..sysdatabases, sys.databases and master.sys.databases (name; MariaDB's own schemata left out) and db.INFORMATION_SCHEMA.TABLES/COLUMNS, whose TABLE_CATALOG is the database
    /// (MariaDB's TABLE_SCHEMA). Moves i to the name's last token; null for any other token.
    /// </summary>
    static string CatalogView(List<Tok> t, ref int i, int b)
    {
        if (!(t[i].Kind is TK.Word or TK.QIdent) || !(i + 2 < b && t[i + 1].IsSym("."))) return null;
        int j = i + 2;
        if (t[j].IsSym(".")) j++;
        else if (j + 1 < b && (t[j].Text.Equals("dbo", StringComparison.OrdinalIgnoreCase) || t[j].Is("sys")) && t[j + 1].IsSym(".")) j += 2;
        string view = null;
        if (j < b && t[i].Text.Equals("master", StringComparison.OrdinalIgnoreCase) && (t[j].Is("sysdatabases") || t[j - 2].Is("sys") && t[j].Is("databases"))
            || j == i + 2 && j < b && t[i].Is("sys") && t[j].Is("databases"))
            view = "(SELECT SCHEMA_NAME AS name FROM INFORMATION_SCHEMA.SCHEMATA WHERE SCHEMA_NAME NOT IN ('information_schema', 'performance_schema', 'mysql', 'sys'))";
        else if (j == i + 2 && j + 2 < b && t[j].Is("INFORMATION_SCHEMA") && t[j + 1].IsSym(".") && (t[j + 2].Is("TABLES") || t[j + 2].Is("COLUMNS")))
        {
            j += 2;
            string columns = t[j].Is("TABLES") ? "TABLE_NAME, TABLE_TYPE" : "TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION, IS_NULLABLE, DATA_TYPE";
            view = $"(SELECT TABLE_SCHEMA AS TABLE_CATALOG, TABLE_SCHEMA, {columns} FROM INFORMATION_SCHEMA.{t[j].Upper} WHERE TABLE_SCHEMA = {Quote(t[i].Text)})";
        }
        if (view == null) return null;
        bool aliased = j + 1 < b && (t[j + 1].Is("AS") || (t[j + 1].Kind is TK.Word or TK.QIdent && !ClauseWords.Contains(t[j + 1].Text)));
        string name = t[j].Text;
        i = j;
        return aliased ? view : view + " AS `" + name + "`";
    }

    /// <summary>OBJECT_ID('[schema.]name'): 1 when MariaDB has that table or view (the schema as a database, dbo the current one), else NULL.</summary>
    static string ObjectId(string literal)
    {
        var parts = literal.TrimStart('N', 'n').Trim('\'').Split('.').Select(p => p.Trim('[', ']')).ToArray();
        string schema = parts.Length > 1 && parts[^2].Length > 0 && !parts[^2].Equals("dbo", StringComparison.OrdinalIgnoreCase) ? Quote(parts[^2]) : "DATABASE()";
        return $"(SELECT MIN(1) FROM information_schema.TABLES WHERE TABLE_SCHEMA = {schema} AND TABLE_NAME = {Quote(parts[^1])})";
    }

    static string Convert(List<Tok> t, List<(int Start, int End)> args)
    {
        int i = args[0].Start;
        string type = TypeName(t, ref i, forCast: true);
        string value = Render(t, args[1].Start, args[1].End);
        if (args.Count > 2 && type.StartsWith("CHAR"))
        {
            string style = Render(t, args[2].Start, args[2].End);
            string format = style switch
            {
                "120" or "20" => "%Y-%m-%d %H:%i:%s",
                "121" or "21" or "126" => "%Y-%m-%d %H:%i:%s.%f",
                "101" => "%m/%d/%Y",
                "103" => "%d/%m/%Y",
                "112" => "%Y%m%d",
                "23" => "%Y-%m-%d",
                "108" or "8" => "%H:%i:%s",
                _ => null,
            };
            if (format != null)
            {
                string f = $"DATE_FORMAT({value}, '{format}')";
                return format.EndsWith("%f") ? $"LEFT({f}, 23)" : f;
            }
        }
        return BitOrCast(value, type);
    }

    static string Cast(List<Tok> t, int a, int b)
    {
        int depth = 0, asAt = -1;
        for (int i = a; i < b; i++)
        {
            if (t[i].IsSym("(")) depth++;
            else if (t[i].IsSym(")")) depth--;
            else if (depth == 0 && t[i].Is("AS")) asAt = i;
        }
        int k = asAt + 1;
        return BitOrCast(Render(t, a, asAt), TypeName(t, ref k, forCast: true));
    }

    /// <summary>MariaDB has no CAST to BIT: tsql_bit() (Database/000_stand_in.sql) gives a BOOLEAN, which reads back as bit.</summary>
    static string BitOrCast(string value, string type) => type == "BIT" ? $"tsql_bit({value})" : $"CAST({value} AS {type})";
}
