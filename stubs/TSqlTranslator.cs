// Stand-in for Microsoft SQL Server, used by the tests and the example: the T-SQL translator.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Stubs
{
    /// <summary>
    /// Tokenizes T-SQL batches, parses them into IF/ELSE, BEGIN..END, EXEC, CREATE PROCEDURE and
    /// plain statements, and rewrites each plain statement into SQLite text with type hints,
    /// covering only the constructs handled below; anything else goes to SQLite as written rather
    /// than being understood as SQL Server would understand it.
    /// </summary>
    internal enum TokenKind { Word, Quoted, String, Number, Variable, Symbol }

    /// <summary>One T-SQL token. Comments and white space only set SpaceBefore.</summary>
    internal sealed class Token
    {
        public readonly TokenKind Kind;
        public readonly string Text;
        public bool SpaceBefore;

        public Token(TokenKind kind, string text, bool spaceBefore = true)
        {
            Kind = kind;
            Text = text;
            SpaceBefore = spaceBefore;
        }

        public bool Is(string word)
        {
            return Kind == TokenKind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
        }

        public bool IsSymbol(string symbol)
        {
            return Kind == TokenKind.Symbol && Text == symbol;
        }

        public bool IsIdentifier
        {
            get { return Kind == TokenKind.Word || Kind == TokenKind.Quoted; }
        }

        /// <summary>Identifier without [..] quoting.</summary>
        public string Name
        {
            get { return Kind == TokenKind.Quoted ? Text.Substring(1, Text.Length - 2) : Text; }
        }

        public override string ToString()
        {
            return Text;
        }
    }

    internal abstract class Stmt { }

    /// <summary>select / insert / update / delete / create / drop ..: one SQLite statement.</summary>
    internal sealed class SimpleStmt : Stmt
    {
        public List<Token> Tokens;
    }

    internal sealed class IfStmt : Stmt
    {
        public List<Token> Condition;
        public Stmt Then;
        public Stmt Else;
    }

    internal sealed class BlockStmt : Stmt
    {
        public List<Stmt> Body = new List<Stmt>();
    }

    internal sealed class ExecStmt : Stmt
    {
        public string Procedure;
        public List<List<Token>> Args = new List<List<Token>>();     // in the order of the procedure's parameters
    }

    internal sealed class VariableDecl
    {
        public string Name;             // lower case, without @
        public string TypeName;
    }

    internal sealed class ProcedureDef : Stmt
    {
        public string Name;
        public List<VariableDecl> Parameters = new List<VariableDecl>();
        public List<Stmt> Body;
    }

    internal enum SqlKind { Query, Dml, Other }

    /// <summary>Type and name of one item of a select list, as SQL Server would report them.</summary>
    internal sealed class SelectItem
    {
        public string Alias;
        public Type Type;
        public bool Unnamed;            // an expression without alias: SQL Server gives no column name
    }

    internal sealed class SelectHints
    {
        public List<SelectItem> Items = new List<SelectItem>();
        public bool HasStar;
    }

    /// <summary>One translated statement.</summary>
    internal sealed class SqliteStatement
    {
        public string Sql;
        public SqlKind Kind;
        public HashSet<string> Variables = new HashSet<string>();
        public SelectHints Hints;
    }

    /// <summary>
    /// Reads the T-SQL the library sends (batches of statements, IF/ELSE, BEGIN..END, EXEC) and the schema's
    /// CREATE PROCEDURE, and turns each plain statement into one SQLite statement. String literals are never rewritten.
    /// </summary>
    internal static class TSqlTranslator
    {
        private static readonly HashSet<string> StatementStarts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "select", "insert", "update", "delete", "exec", "if", "begin"
        };

        private const string NowExpression = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";

        #region tokens
        public static List<Token> Tokenize(string sql)
        {
            var list = new List<Token>();
            int i = 0, n = sql.Length;
            bool space = false;
            while (i < n)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c)) { space = true; i++; continue; }
                if (c == '-' && i + 1 < n && sql[i + 1] == '-')
                {
                    while (i < n && sql[i] != '\n') i++;
                    space = true;
                    continue;
                }
                int start = i;
                TokenKind kind;
                // Only '..' strings and [..] identifiers are read as quoted. A double-quoted
                // identifier becomes a " symbol followed by its contents, and N'..' becomes the
                // word N followed by a string, which Render then writes with a space between. SQL
                // Server reads either one as a single token.
                if (c == '\'')
                {
                    i = Closing(sql, i, '\'');
                    kind = TokenKind.String;
                }
                else if (c == '[')
                {
                    i = Closing(sql, i, ']');
                    kind = TokenKind.Quoted;
                }
                else if (c == '@')
                {
                    i++;
                    while (i < n && IsWordChar(sql[i])) i++;
                    kind = TokenKind.Variable;
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E'))
                    {
                        int j = i + 1;
                        if (j < n && (sql[j] == '+' || sql[j] == '-')) j++;
                        if (j < n && char.IsDigit(sql[j]))
                        {
                            i = j;
                            while (i < n && char.IsDigit(sql[i])) i++;
                        }
                    }
                    kind = TokenKind.Number;
                }
                else if (IsWordChar(c))
                {
                    while (i < n && IsWordChar(sql[i])) i++;
                    kind = TokenKind.Word;
                }
                else
                {
                    string two = i + 1 < n ? sql.Substring(i, 2) : "";
                    i += (two == "<>" || two == "!=" || two == "<=" || two == ">=") ? 2 : 1;
                    kind = TokenKind.Symbol;
                }
                list.Add(new Token(kind, sql.Substring(start, i - start), space));
                space = false;
            }
            return list;
        }

        private static int Closing(string sql, int i, char quote)
        {
            int j = i + 1;
            while (true)
            {
                if (j >= sql.Length)
                    throw new InvalidOperationException("Unclosed quotation mark in: " + sql);
                if (sql[j] == quote)
                {
                    if (j + 1 < sql.Length && sql[j + 1] == quote) { j += 2; continue; }
                    return j + 1;
                }
                j++;
            }
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }

        public static string Render(IList<Token> tokens)
        {
            var sb = new StringBuilder();
            Token prev = null;
            foreach (Token t in tokens)
            {
                if (prev != null && (t.SpaceBefore || (IsWordLike(prev) && IsWordLike(t))))
                    sb.Append(' ');
                sb.Append(t.Text);
                prev = t;
            }
            return sb.ToString();
        }

        private static bool IsWordLike(Token t)
        {
            return t.Kind != TokenKind.Symbol;
        }

        private static int MatchingParen(List<Token> list, int open)
        {
            int depth = 0;
            for (int i = open; i < list.Count; i++)
            {
                if (list[i].IsSymbol("(")) depth++;
                else if (list[i].IsSymbol(")") && --depth == 0) return i;
            }
            throw new InvalidOperationException("Unbalanced parentheses in: " + Render(list));
        }

        /// <summary>Splits tokens on commas outside parentheses.</summary>
        private static List<List<Token>> SplitTopLevel(List<Token> list, int from, int to)
        {
            var parts = new List<List<Token>>();
            var current = new List<Token>();
            int depth = 0;
            for (int i = from; i < to; i++)
            {
                Token t = list[i];
                if (t.IsSymbol("(")) depth++;
                else if (t.IsSymbol(")")) depth--;
                if (depth == 0 && t.IsSymbol(","))
                {
                    parts.Add(current);
                    current = new List<Token>();
                    continue;
                }
                current.Add(t);
            }
            if (current.Count > 0 || parts.Count > 0) parts.Add(current);
            return parts;
        }
        #endregion

        #region batch parsing
        /// <summary>Parses a batch into statements: IF/ELSE, BEGIN..END, EXEC, CREATE PROCEDURE and plain statements,
        /// separated by ';' or simply by the keyword that starts the next statement.</summary>
        public static List<Stmt> Parse(List<Token> tokens)
        {
            int i = 0;
            return ParseList(tokens, ref i, false);
        }

        private static List<Stmt> ParseList(List<Token> tokens, ref int i, bool untilEnd)
        {
            var list = new List<Stmt>();
            while (i < tokens.Count)
            {
                if (tokens[i].IsSymbol(";")) { i++; continue; }
                if (untilEnd && tokens[i].Is("end")) { i++; return list; }
                list.Add(ParseStatement(tokens, ref i));
            }
            if (untilEnd) throw new InvalidOperationException("BEGIN without END.");
            return list;
        }

        private static Stmt ParseStatement(List<Token> tokens, ref int i)
        {
            Token t = tokens[i];
            if (t.Is("if"))
            {
                i++;
                var stmt = new IfStmt { Condition = CollectCondition(tokens, ref i) };
                if (i >= tokens.Count) throw new InvalidOperationException("IF without a statement.");
                stmt.Then = ParseStatement(tokens, ref i);
                int j = i;
                while (j < tokens.Count && tokens[j].IsSymbol(";")) j++;
                if (j < tokens.Count && tokens[j].Is("else"))
                {
                    i = j + 1;
                    stmt.Else = ParseStatement(tokens, ref i);
                }
                return stmt;
            }
            if (t.Is("begin"))
            {
                i++;
                var block = new BlockStmt();
                block.Body = ParseList(tokens, ref i, true);
                return block;
            }
            // A CREATE PROCEDURE is accepted even after other statements in the same batch, while
            // SQL Server rejects a batch where it is not the first statement.
            if (t.Is("create") && i + 1 < tokens.Count && tokens[i + 1].Is("procedure"))
            {
                // CREATE PROCEDURE is the whole rest of its batch, as in SQL Server.
                ProcedureDef proc = ParseProcedure(tokens, i + 2);
                i = tokens.Count;
                return proc;
            }
            List<Token> body = CollectStatement(tokens, ref i);
            if (body[0].Is("exec")) return ParseExec(body);
            return new SimpleStmt { Tokens = body };
        }

        /// <summary>Tokens of one plain statement: up to ';', END/ELSE, or the keyword of the next statement.</summary>
        private static List<Token> CollectStatement(List<Token> tokens, ref int i)
        {
            int start = i;
            Token first = tokens[i++];
            bool selectMayFollow = first.Is("with") || first.Is("create");
            int depth = 0, caseDepth = 0;
            while (i < tokens.Count)
            {
                Token t = tokens[i];
                if (t.IsSymbol("(")) depth++;
                else if (t.IsSymbol(")")) depth--;
                else if (t.Is("case")) caseDepth++;
                else if (t.Is("end") && caseDepth > 0) caseDepth--;
                else if (depth == 0 && caseDepth == 0)
                {
                    if (t.IsSymbol(";"))
                    {
                        var done = tokens.GetRange(start, i - start);
                        i++;
                        return done;
                    }
                    if (t.Is("end") || t.Is("else")) break;
                    if (t.Is("select"))
                    {
                        Token prev = tokens[i - 1];
                        bool partOfThis = prev.Is("union") || prev.Is("all") || selectMayFollow;
                        if (!partOfThis) break;
                        selectMayFollow = false;
                    }
                    else if (StatementStarts.Contains(t.Text) && t.Kind == TokenKind.Word)
                        break;
                }
                i++;
            }
            return tokens.GetRange(start, i - start);
        }

        /// <summary>The condition of IF: up to the first statement keyword outside parentheses.</summary>
        private static List<Token> CollectCondition(List<Token> tokens, ref int i)
        {
            int start = i, depth = 0, caseDepth = 0;
            while (i < tokens.Count)
            {
                Token t = tokens[i];
                if (t.IsSymbol("(")) depth++;
                else if (t.IsSymbol(")")) depth--;
                else if (t.Is("case")) caseDepth++;
                else if (t.Is("end") && caseDepth > 0) caseDepth--;
                else if (depth == 0 && caseDepth == 0 && t.Kind == TokenKind.Word && StatementStarts.Contains(t.Text))
                    break;
                i++;
            }
            if (i == start) throw new InvalidOperationException("IF without a condition.");
            return tokens.GetRange(start, i - start);
        }

        private static ExecStmt ParseExec(List<Token> body)
        {
            int i = 1;
            var name = new List<Token>();
            while (i < body.Count && (body[i].IsIdentifier || body[i].IsSymbol(".")))
            {
                if (i > 1 && body[i].IsIdentifier && !body[i - 1].IsSymbol(".")) break;
                name.Add(body[i++]);
            }
            if (name.Count == 0) throw new NotSupportedException("EXEC without a procedure name: " + Render(body));
            var stmt = new ExecStmt { Procedure = name[name.Count - 1].Name };
            foreach (List<Token> part in SplitTopLevel(body, i, body.Count))
            {
                if (part.Count == 0) throw new InvalidOperationException("Empty argument in: " + Render(body));
                stmt.Args.Add(part);
            }
            return stmt;
        }

        /// <summary>@name type[(n[,m])], a procedure's parameter</summary>
        private static VariableDecl ParseVariable(List<Token> part)
        {
            if (part.Count < 2 || part[0].Kind != TokenKind.Variable)
                throw new NotSupportedException("Cannot read parameter declaration: " + Render(part));
            // Only the name and the type word are read, so a default value (= ..), OUTPUT or a
            // length after the type is ignored here. SQL Server applies the default when an
            // argument is omitted and returns OUTPUT values to the caller.
            return new VariableDecl { Name = VariableName(part[0]), TypeName = part[1].Name };
        }

        /// <summary>CREATE PROCEDURE name @p type, .. AS body</summary>
        private static ProcedureDef ParseProcedure(List<Token> tokens, int i)
        {
            var name = new List<Token>();
            while (i < tokens.Count && (tokens[i].IsIdentifier || tokens[i].IsSymbol(".")) && !tokens[i].Is("as"))
                name.Add(tokens[i++]);
            if (name.Count == 0) throw new InvalidOperationException("CREATE PROCEDURE without a name.");
            var proc = new ProcedureDef { Name = name[name.Count - 1].Name };
            int asAt = i, depth = 0;
            while (asAt < tokens.Count && !(depth == 0 && tokens[asAt].Is("as")))
            {
                if (tokens[asAt].IsSymbol("(")) depth++;
                else if (tokens[asAt].IsSymbol(")")) depth--;
                asAt++;
            }
            if (asAt >= tokens.Count) throw new InvalidOperationException("CREATE PROCEDURE " + proc.Name + " without AS.");
            foreach (List<Token> part in SplitTopLevel(tokens, i, asAt))
                if (part.Count > 0) proc.Parameters.Add(ParseVariable(part));
            proc.Body = Parse(tokens.GetRange(asAt + 1, tokens.Count - asAt - 1));
            return proc;
        }

        public static string VariableName(Token t)
        {
            return t.Text.TrimStart('@').ToLowerInvariant();
        }
        #endregion

        #region statement translation
        /// <summary>Translates one plain T-SQL statement to SQLite.</summary>
        public static SqliteStatement Translate(List<Token> source)
        {
            var list = new List<Token>(source);
            var result = new SqliteStatement();
            CollapseNames(list);
            Token first = list[0];

            if (first.Is("create") && list.Count > 1 && list[1].Is("table"))
            {
                result.Sql = CreateTable(list);
                result.Kind = SqlKind.Other;
                return result;
            }
            Concatenation(list);
            list = Rewrite(list);
            Top(list);
            Variables(list, result.Variables);

            if (first.Is("insert") && list.Count > 1 && !list[1].Is("into"))
                list.Insert(1, new Token(TokenKind.Word, "into"));
            else if (first.Is("delete") && list.Count > 1 && !list[1].Is("from"))
                list.Insert(1, new Token(TokenKind.Word, "from"));
            else if (first.Is("with") && list.Count > 1 && !list[1].Is("recursive"))
                list.Insert(1, new Token(TokenKind.Word, "recursive"));   // T-SQL CTEs may refer to themselves

            if (first.Is("select") || first.Is("with"))
            {
                result.Kind = SqlKind.Query;
                result.Hints = SelectList(list);
            }
            else if (first.Is("insert") || first.Is("update") || first.Is("delete"))
                result.Kind = SqlKind.Dml;
            else
                result.Kind = SqlKind.Other;
            result.Sql = Render(list);
            return result;
        }

        /// <summary>&lt;db&gt;.dbo.x, dbo.x and ".dbo. x" all name x in the one SQLite database.</summary>
        private static void CollapseNames(List<Token> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                int from = -1, to = -1;
                if (list[i].IsIdentifier && list[i].Name.Equals("dbo", StringComparison.OrdinalIgnoreCase)
                    && i + 1 < list.Count && list[i + 1].IsSymbol("."))
                {
                    from = i;
                    to = i + 1;
                    if (i >= 2 && list[i - 1].IsSymbol(".") && list[i - 2].IsIdentifier) from = i - 2;
                }
                if (from < 0) continue;
                bool space = list[from].SpaceBefore;
                list.RemoveRange(from, to - from + 1);
                if (from < list.Count) list[from] = new Token(list[from].Kind, list[from].Text, space);
                i = from - 1;
            }
        }

        /// <summary>'text' + x: '+' becomes '||' along a chain of '+' that has a string literal as one of its operands.</summary>
        private static void Concatenation(List<Token> list)
        {
            // A '+' chain containing no string literal stays '+', so two text columns or variables
            // joined by '+' are added as numbers by SQLite, whereas SQL Server concatenates them.
            var plus = new List<int>();
            for (int i = 0; i < list.Count; i++)
                if (list[i].IsSymbol("+") && i > 0 && EndsOperand(list[i - 1])) plus.Add(i);
            if (plus.Count == 0) return;
            var rightEnd = new Dictionary<int, int>();
            var stringy = new Dictionary<int, bool>();
            foreach (int p in plus)
            {
                rightEnd[p] = OperandEnd(list, p + 1);
                stringy[p] = list[p - 1].Kind == TokenKind.String || (p + 1 < list.Count && list[p + 1].Kind == TokenKind.String);
            }
            var done = new HashSet<int>();
            foreach (int p in plus)
            {
                if (done.Contains(p)) continue;
                var chain = new List<int> { p };
                int q = p;
                while (rightEnd[q] + 1 < list.Count && rightEnd.ContainsKey(rightEnd[q] + 1))
                {
                    q = rightEnd[q] + 1;
                    chain.Add(q);
                }
                foreach (int c in chain) done.Add(c);
                if (chain.Any(c => stringy[c]))
                    foreach (int c in chain)
                        list[c] = new Token(TokenKind.Symbol, "||", list[c].SpaceBefore);
            }
        }

        private static bool EndsOperand(Token t)
        {
            return t.Kind != TokenKind.Symbol || t.IsSymbol(")");
        }

        private static int OperandEnd(List<Token> list, int start)
        {
            int i = start;
            if (i >= list.Count) return list.Count - 1;
            if (list[i].IsSymbol("(")) return MatchingParen(list, i);
            if (list[i].Kind == TokenKind.Word && i + 1 < list.Count && list[i + 1].IsSymbol("(")) return MatchingParen(list, i + 1);
            while (i + 2 < list.Count && list[i].IsIdentifier && list[i + 1].IsSymbol(".") && list[i + 2].IsIdentifier) i += 2;
            return i;
        }

        /// <summary>isnull, getdate(), len(), right().</summary>
        private static List<Token> Rewrite(List<Token> list)
        {
            var output = new List<Token>();
            for (int i = 0; i < list.Count; i++)
            {
                Token t = list[i];
                bool call = t.Kind == TokenKind.Word && i + 1 < list.Count && list[i + 1].IsSymbol("(");
                if (call && t.Is("isnull"))
                {
                    output.Add(new Token(TokenKind.Word, "ifnull", t.SpaceBefore));
                    continue;
                }
                if (call && t.Is("getdate") && i + 2 < list.Count && list[i + 2].IsSymbol(")"))
                {
                    List<Token> now = Tokenize(NowExpression);
                    now[0].SpaceBefore = t.SpaceBefore;
                    output.AddRange(now);
                    i += 2;
                    continue;
                }
                if (call && (t.Is("len") || t.Is("right")))
                {
                    int close = MatchingParen(list, i + 1);
                    List<List<Token>> args = SplitTopLevel(list, i + 2, close).Select(Rewrite).ToList();
                    string x = args.Count > 0 ? Render(args[0]) : "";
                    string text;
                    // With a zero or negative length, RIGHT gives an empty string here, while SQL
                    // Server raises an error for a negative length.
                    if (t.Is("len") && args.Count == 1)
                        text = "length(rtrim(" + x + "))";
                    else if (t.Is("right") && args.Count == 2)
                        text = "(case when (" + Render(args[1]) + ") <= 0 then substr(" + x + ",1,0) else substr(" + x + ",-(" + Render(args[1]) + ")) end)";
                    else
                        throw new NotSupportedException("Wrong number of arguments for " + t.Text + "(): " + Render(list));
                    List<Token> replaced = Tokenize(text);
                    replaced[0].SpaceBefore = t.SpaceBefore;
                    output.AddRange(replaced);
                    i = close;
                    continue;
                }
                output.Add(t);
            }
            return output;
        }

        /// <summary>select top N .. → select .. limit N, at the end of that select
        /// (the closing parenthesis of a subquery or the end of the statement).</summary>
        private static void Top(List<Token> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (!list[i].Is("select")) continue;
                int at = i + 1;
                if (at >= list.Count || !list[at].Is("top")) continue;
                // Only TOP followed by a literal number is read. SQL Server also accepts TOP
                // (expression), and a PERCENT or WITH TIES after the number is left in the text
                // here.
                if (at + 1 >= list.Count || list[at + 1].Kind != TokenKind.Number)
                    throw new NotSupportedException("TOP without a number: " + Render(list));
                string count = list[at + 1].Text;
                list.RemoveRange(at, 2);
                int depth = 0, end = at;
                for (; end < list.Count; end++)
                {
                    if (list[end].IsSymbol("(")) depth++;
                    else if (list[end].IsSymbol(")") && --depth < 0) break;
                }
                list.InsertRange(end, new[] { new Token(TokenKind.Word, "limit"), new Token(TokenKind.Number, count) });
            }
        }

        /// <summary>@Name → @name (T-SQL variables are not case sensitive); remembers the names used.</summary>
        private static void Variables(List<Token> list, HashSet<string> names)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Kind != TokenKind.Variable) continue;
                string name = VariableName(list[i]);
                names.Add(name);
                list[i] = new Token(TokenKind.Variable, "@" + name, list[i].SpaceBefore);
            }
        }

        /// <summary>Names and types of the first select list of a query.</summary>
        private static SelectHints SelectList(List<Token> list)
        {
            var hints = new SelectHints();
            int start = -1, depth = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].IsSymbol("(")) depth++;
                else if (list[i].IsSymbol(")")) depth--;
                else if (depth == 0 && list[i].Is("select")) { start = i + 1; break; }
            }
            if (start < 0) return hints;
            if (start < list.Count && list[start].Is("distinct")) start++;
            int end = start;
            depth = 0;
            for (; end < list.Count; end++)
            {
                if (list[end].IsSymbol("(")) depth++;
                else if (list[end].IsSymbol(")")) depth--;
                else if (depth == 0 && (list[end].Is("from") || list[end].Is("where") || list[end].Is("union")
                         || list[end].Is("order") || list[end].Is("group") || list[end].Is("limit")))
                    break;
            }
            foreach (List<Token> item in SplitTopLevel(list, start, end))
            {
                if (item.Count == 0) continue;
                if (item[item.Count - 1].IsSymbol("*")) { hints.HasStar = true; hints.Items.Add(new SelectItem()); continue; }
                var si = new SelectItem();
                int exprEnd = item.Count;
                Token last = item[item.Count - 1];
                if (item.Count >= 3 && item[item.Count - 2].Is("as"))
                {
                    si.Alias = last.Name;
                    exprEnd = item.Count - 2;
                }
                else if (item.Count >= 2 && last.IsIdentifier && !last.Is("end") && !item[item.Count - 2].IsSymbol("."))
                {
                    si.Alias = last.Name;
                    exprEnd = item.Count - 1;
                }
                List<Token> expr = item.GetRange(0, exprEnd);
                bool columnRef = expr.Count % 2 == 1 && expr.Where((tk, k) => k % 2 == 0 ? tk.IsIdentifier : tk.IsSymbol(".")).Count() == expr.Count;
                si.Unnamed = si.Alias == null && !columnRef;
                if (expr.Count > 3 && expr[1].IsSymbol("(") && MatchingParen(expr, 1) == expr.Count - 1)
                {
                    if (expr[0].Is("cast"))
                    {
                        int asAt = expr.FindLastIndex(tk => tk.Is("as"));
                        if (asAt > 1 && asAt + 1 < expr.Count) si.Type = SqlTypes.ClrType(expr[asAt + 1].Name);
                    }
                    else if (expr[0].Is("count"))
                        si.Type = typeof(int);
                }
                hints.Items.Add(si);
            }
            return hints;
        }
        #endregion

        #region schema DDL
        /// <summary>CREATE TABLE: int IDENTITY(1,1) → INTEGER PRIMARY KEY AUTOINCREMENT, (max) lengths dropped, and
        /// text columns compare without case as SQL Server's default collation does.</summary>
        private static string CreateTable(List<Token> list)
        {
            int open = list.FindIndex(t => t.IsSymbol("("));
            if (open < 0) throw new NotSupportedException("CREATE TABLE without columns: " + Render(list));
            int close = MatchingParen(list, open);
            var defs = new List<string>();
            foreach (List<Token> part in SplitTopLevel(list, open + 1, close))
                if (part.Count > 0) defs.Add(Column(part));
            return Render(list.GetRange(0, open)) + " (\n  " + string.Join(",\n  ", defs) + "\n)";
        }

        private static string Column(List<Token> part)
        {
            string name = part[0].Text;
            int i = 1;
            string type = part[i++].Name;
            string typeArgs = "";
            if (i < part.Count && part[i].IsSymbol("("))
            {
                int close = MatchingParen(part, i);
                List<Token> args = part.GetRange(i, close - i + 1);
                // The declared length is kept in the column type, but SQLite does not enforce it,
                // so longer text is stored whole where SQL Server rejects it as truncated.
                if (!(args.Count == 3 && args[1].Is("max"))) typeArgs = Render(args);
                i = close + 1;
            }
            var rest = part.GetRange(i, part.Count - i);
            int identityAt = rest.FindIndex(t => t.Is("identity"));
            if (identityAt >= 0)
            {
                // The seed and increment of IDENTITY(seed, increment) are dropped, so keys follow
                // SQLite's AUTOINCREMENT numbering, which starts at 1 and steps by 1, whatever
                // values SQL Server would use.
                int len = identityAt + 1 < rest.Count && rest[identityAt + 1].IsSymbol("(") ? MatchingParen(rest, identityAt + 1) - identityAt + 1 : 1;
                rest.RemoveRange(identityAt, len);
                return name + " INTEGER PRIMARY KEY AUTOINCREMENT " + Render(rest);
            }
            // SQLite's NOCASE folds only ASCII letters, whereas SQL Server's default
            // case-insensitive collation also ignores case for other letters.
            string collate = SqlTypes.ClrType(type) == typeof(string) ? " COLLATE NOCASE" : "";
            return (name + " " + type + typeArgs + collate + " " + Render(rest)).TrimEnd();
        }
        #endregion
    }

    /// <summary>The SQL Server type names schema.sql declares and cast() names (with INTEGER, the type of an IDENTITY
    /// column in SQLite) and the CLR types SQL Server's own provider gives back for them.</summary>
    internal static class SqlTypes
    {
        public static Type ClrType(string declared)
        {
            if (string.IsNullOrEmpty(declared)) return null;
            string name = declared;
            int paren = name.IndexOf('(');
            if (paren >= 0) name = name.Substring(0, paren);
            // Any SQL Server type not listed here, such as bigint, smallint, char, money or date,
            // gives null. SqlClient maps those to CLR types such as long or short.
            switch (name.Trim().ToLowerInvariant())
            {
                case "bit": return typeof(bool);
                case "tinyint": return typeof(byte);
                case "int":
                case "integer": return typeof(int);
                case "datetime": return typeof(DateTime);
                case "decimal": return typeof(decimal);
                case "float": return typeof(double);
                case "varchar":
                case "nvarchar": return typeof(string);
                default: return null;
            }
        }

        /// <summary>Decimal places of decimal(p,s), or -1.</summary>
        public static int Scale(string declared)
        {
            if (string.IsNullOrEmpty(declared)) return -1;
            string lower = declared.ToLowerInvariant().Trim();
            if (!lower.StartsWith("decimal")) return -1;
            int comma = lower.IndexOf(',');
            int close = lower.IndexOf(')');
            int s;
            if (comma > 0 && close > comma && int.TryParse(lower.Substring(comma + 1, close - comma - 1).Trim(), out s)) return s;
            return 0;
        }

        /// <summary>A parameter value as SQLite should store it: the callers pass text and int (stored as long).</summary>
        public static object ToSqlite(object value)
        {
            if (value == null || value is DBNull) return DBNull.Value;
            // Only int and string values are accepted, and any other type throws. SqlClient
            // parameters accept many more CLR types.
            if (value is int) return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            if (value is string) return value;
            throw new NotSupportedException("Parameter values of type " + value.GetType() + " are not supported.");
        }

        /// <summary>An argument converted as SQL Server converts it into a procedure's parameter (the schema's
        /// procedures take text only).</summary>
        public static object Coerce(object value, string declared)
        {
            if (value == null || value is DBNull) return DBNull.Value;
            // Only text parameters are supported. A procedure parameter of any other declared type
            // throws here, while SQL Server converts the argument to that type.
            if (ClrType(declared) != typeof(string)) throw new NotSupportedException("Procedure parameters of type " + declared + " are not supported.");
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static bool ToBool(object value)
        {
            if (value is bool) return (bool)value;
            var s = value as string;
            if (s != null)
            {
                s = s.Trim();
                if (s.Equals("true", StringComparison.OrdinalIgnoreCase)) return true;
                if (s.Equals("false", StringComparison.OrdinalIgnoreCase)) return false;
                return Convert.ToDouble(s, CultureInfo.InvariantCulture) != 0;
            }
            return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
        }

        /// <summary>A value read from SQLite, as the given CLR type (throws when it does not fit).</summary>
        public static object FromSqlite(object value, Type type, int scale)
        {
            if (value == null || value is DBNull) return DBNull.Value;
            if (type == null || type == typeof(object) || type.IsInstanceOfType(value) && type != typeof(decimal)) return value;
            if (type == typeof(bool)) return ToBool(value);
            if (type == typeof(DateTime))
                return value is string ? DateTime.Parse((string)value, CultureInfo.InvariantCulture) : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
            if (type == typeof(decimal))
            {
                decimal d = value is string ? decimal.Parse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture) : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                if (scale >= 0 && scale <= 28)
                    d = Math.Round(d, scale) + new decimal(0, 0, 0, false, (byte)scale);   // SQL Server keeps the column's scale: 12.50
                return d;
            }
            if (type == typeof(string))
            {
                if (value is double) return ((double)value).ToString("R", CultureInfo.InvariantCulture);
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            if (value is string) value = decimal.Parse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
