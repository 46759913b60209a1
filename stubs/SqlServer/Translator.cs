// Part of the SQL Server stand-in: turns T-SQL expressions and queries (ScriptDom trees) into SQLite SQL, keeping T-SQL's types.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    /// <summary>A translated expression: SQLite text and the T-SQL type it has (null when unknown).</summary>
    public readonly struct Ex
    {
        public readonly string Sql;
        public readonly SqlType Type;
        public Ex(string sql, SqlType type) { Sql = sql; Type = type; }
        public override string ToString() => Sql;
    }

    /// <summary>A table in a FROM clause: how it is named in the query and its columns.</summary>
    public sealed class Source
    {
        public string Alias;
        public List<Column> Cols;
        public TableInfo Table;                    // the table an alias stands for (UPDATE/DELETE ... FROM)
        public Dictionary<string, string> Inline;  // APPLY of a query without FROM: column -> expression
    }

    public sealed class Scope
    {
        public readonly Scope Parent;
        public readonly List<Source> Sources = new List<Source>();
        public List<Column> Outputs;
        public Scope(Scope parent) { Parent = parent; }
    }

    public sealed class Translator
    {
        readonly Session s;
        public readonly Dictionary<string, object> Params = new Dictionary<string, object>();
        readonly Dictionary<string, string> varParams = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> AssignTargets;
        public bool AssignAsValues;   // SELECT @v = x: x as a plain column, assigned from the last row
        public readonly List<string> Cleanup = new List<string>();   // temporary tables to drop after the statement
        readonly Dictionary<string, List<Column>> ctes = new Dictionary<string, List<Column>>(StringComparer.OrdinalIgnoreCase);
        int uniq;

        public Translator(Session session) { s = session; }

        public static string Q(string id) => id.Contains(']') ? "\"" + id.Replace("\"", "\"\"") + "\"" : "[" + id + "]";
        public static string Lit(string v) => v == null ? "NULL" : "'" + v.Replace("'", "''") + "'";
        static string TypeLit(SqlType t) => t == null ? "NULL" : Lit(t.ToString());

        public string Param(object v)
        {
            string n = "@p" + Params.Count;
            Params[n] = SqlType.Normalize(v);
            return n;
        }

        string VarRef(string name)
        {
            var v = s.GetVariable(name);
            if (AssignTargets != null && AssignTargets.Contains(name)) return $"tsql_var_get({Lit(name)})";
            if (!varParams.TryGetValue(name, out var p)) { p = Param(v.Value); varParams[name] = p; }
            return p;
        }

        // ---------------- queries ----------------

        public string Select(SelectStatement st, Scope outer, out List<Column> cols)
        {
            string with = With(st.WithCtesAndXmlNamespaces, outer);
            return with + Query(st.QueryExpression, outer, out cols);
        }

        public string With(WithCtesAndXmlNamespaces w, Scope outer)
        {
            if (w == null || w.CommonTableExpressions.Count == 0) return "";
            var parts = new List<string>();
            foreach (var cte in w.CommonTableExpressions)
            {
                string name = cte.ExpressionName.Value;
                var rename = cte.Columns?.Count > 0 ? cte.Columns : null;
                if (cte.QueryExpression is BinaryQueryExpression bq)
                {
                    // Recursive: the anchor part gives the columns the recursive part refers to.
                    Query(bq.FirstQueryExpression, outer, out var anchorCols, rename);
                    ctes[name] = anchorCols;
                }
                string q = Query(cte.QueryExpression, outer, out var cols, rename);
                ctes[name] = cols;
                parts.Add($"{Q(name)}({string.Join(", ", cols.Select(c => Q(c.Name)))}) AS ({q})");
            }
            return "WITH RECURSIVE " + string.Join(", ", parts) + " ";
        }

        public string Query(QueryExpression q, Scope outer, out List<Column> cols, IList<Identifier> rename = null)
        {
            switch (q)
            {
                case QuerySpecification qs:
                    return Spec(qs, outer, out cols, rename);
                case QueryParenthesisExpression qp:
                {
                    string inner = Query(qp.QueryExpression, outer, out cols, rename);
                    if (qp.OrderByClause == null && qp.OffsetClause == null) return inner;
                    var sc = new Scope(outer) { Outputs = cols };
                    sc.Sources.Add(new Source { Alias = "__q", Cols = cols });
                    return $"SELECT * FROM ({inner}) AS [__q]" + OrderAndLimit(qp.OrderByClause, qp.OffsetClause, null, sc);
                }
                case BinaryQueryExpression bq:
                {
                    string a = Operand(bq.FirstQueryExpression, outer, out cols, rename);
                    string b = Operand(bq.SecondQueryExpression, outer, out var cols2, null);
                    for (int i = 0; i < cols.Count && i < cols2.Count; i++)
                        if (cols[i].Type == null || cols2[i].Type != null && cols2[i].Type.Precedence > cols[i].Type.Precedence && !(cols[i].Type.IsString && cols2[i].Type.IsString && cols[i].Type.Length < 0))
                            cols[i] = new Column(cols[i].Name, cols[i].Type == null ? cols2[i].Type : WiderString(cols[i].Type, cols2[i].Type));
                    string op = bq.BinaryQueryExpressionType switch
                    {
                        BinaryQueryExpressionType.Union => bq.All ? "UNION ALL" : "UNION",
                        BinaryQueryExpressionType.Except => "EXCEPT",
                        _ => "INTERSECT"
                    };
                    string sql = a + " " + op + " " + b;
                    if (bq.OrderByClause != null || bq.OffsetClause != null || bq.ForClause != null)
                    {
                        var sc = new Scope(outer) { Outputs = cols };
                        sc.Sources.Add(new Source { Alias = "__u", Cols = cols });
                        sql = $"SELECT * FROM ({sql}) AS [__u]" + OrderAndLimit(bq.OrderByClause, bq.OffsetClause, null, sc);
                        if (bq.ForClause != null) sql = ForXml(sql, cols, bq.ForClause, out cols);
                    }
                    return sql;
                }
            }
            throw new TsqlError(102, "Incorrect syntax near '" + q.GetType().Name + "'.");
        }

        static SqlType WiderString(SqlType a, SqlType b) => b.IsString && a.IsString ? (a.Length < 0 || b.Length < 0 ? SqlType.NVarCharMax : b.Length > a.Length ? b : a) : b;

        string Operand(QueryExpression q, Scope outer, out List<Column> cols, IList<Identifier> rename)
        {
            string sql = Query(q, outer, out cols, rename);
            bool needsWrap = q.OrderByClause != null || q.OffsetClause != null || q is QuerySpecification qs && qs.TopRowFilter != null || q is BinaryQueryExpression;
            return needsWrap ? $"SELECT * FROM ({sql})" : sql;
        }

        string Spec(QuerySpecification qs, Scope outer, out List<Column> cols, IList<Identifier> rename)
        {
            var scope = new Scope(outer);
            string from = "";
            if (qs.FromClause != null)
                from = " FROM " + string.Join(", ", qs.FromClause.TableReferences.Select(t => TableRef(t, scope)).Where(x => x.Length > 0));
            if (from == " FROM ") from = "";
            var items = new List<string>();
            cols = new List<Column>();
            foreach (var el in qs.SelectElements)
            {
                switch (el)
                {
                    case SelectScalarExpression se:
                    {
                        var x = Expr(se.Expression, scope);
                        string name = se.ColumnName != null ? (se.ColumnName.Value ?? se.ColumnName.Identifier?.Value ?? (se.ColumnName.ValueExpression as StringLiteral)?.Value)
                            : se.Expression is ColumnReferenceExpression cr && cr.MultiPartIdentifier != null ? cr.MultiPartIdentifier.Identifiers.Last().Value : "";
                        items.Add(x.Sql); cols.Add(new Column(name, x.Type));
                        break;
                    }
                    case SelectStarExpression star:
                    {
                        string qual = star.Qualifier?.Identifiers.Last().Value;
                        var srcs = scope.Sources.Where(src => qual == null || string.Equals(src.Alias, qual, StringComparison.OrdinalIgnoreCase)).ToList();
                        if (qual != null && srcs.Count == 0)
                            throw new TsqlError(4104, $"The multi-part identifier \"{string.Join(".", star.Qualifier.Identifiers.Select(i => i.Value))}\" could not be bound.");
                        if (qual == null && srcs.Count == 0) throw new TsqlError(263, "Must specify table to select from.");
                        foreach (var src in srcs)
                            foreach (var c in src.Cols)
                            {
                                items.Add(src.Inline != null ? src.Inline[c.Name] : Q(src.Alias) + "." + Q(c.Name));
                                cols.Add(new Column(c.Name, c.Type));
                            }
                        break;
                    }
                    case SelectSetVariable sv:
                    {
                        string name = sv.Variable.Name;
                        var v = s.GetVariable(name);
                        var x = Expr(sv.Expression, scope);
                        if (AssignAsValues) { items.Add(x.Sql); cols.Add(new Column("", x.Type)); break; }
                        items.Add($"tsql_var_set({Lit(name)}, {x.Sql}, {Lit(sv.AssignmentKind.ToString())}, {TypeLit(x.Type)})");
                        cols.Add(new Column("", v.Type));
                        break;
                    }
                }
            }
            if (rename != null && qs.ForClause == null)
                for (int i = 0; i < cols.Count && i < rename.Count; i++) cols[i] = new Column(rename[i].Value, cols[i].Type);
            var sb = new System.Text.StringBuilder("SELECT ");
            if (qs.UniqueRowFilter == UniqueRowFilter.Distinct) sb.Append("DISTINCT ");
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0) sb.Append(", ");
                sb.Append(items[i]).Append(" AS ").Append(Q(cols[i].Name.Length > 0 ? cols[i].Name : "__c" + i));
            }
            sb.Append(from);
            if (qs.WhereClause?.SearchCondition != null) sb.Append(" WHERE ").Append(Bool(qs.WhereClause.SearchCondition, scope));
            if (qs.GroupByClause != null)
            {
                var g = new List<string>();
                foreach (var gs in qs.GroupByClause.GroupingSpecifications)
                {
                    // ROLLUP, CUBE and GROUPING SETS raise a syntax error here, while SQL Server
                    // accepts them.
                    if (gs is ExpressionGroupingSpecification eg) g.Add(Expr(eg.Expression, scope).Sql);
                    else throw new TsqlError(102, "Incorrect syntax near 'GROUP BY'.");
                }
                sb.Append(" GROUP BY ").Append(string.Join(", ", g));
            }
            if (qs.HavingClause != null) sb.Append(" HAVING ").Append(Bool(qs.HavingClause.SearchCondition, scope));
            scope.Outputs = cols;
            sb.Append(OrderAndLimit(qs.OrderByClause, qs.OffsetClause, qs.TopRowFilter, scope));
            string sql = sb.ToString();
            if (qs.ForClause != null) sql = ForXml(sql, cols, qs.ForClause, out cols, rename?.FirstOrDefault()?.Value);
            return sql;
        }

        string OrderAndLimit(OrderByClause order, OffsetClause offset, TopRowFilter top, Scope scope)
        {
            string r = "";
            if (order != null)
            {
                var parts = new List<string>();
                foreach (var o in order.OrderByElements)
                {
                    string e;
                    if (o.Expression is ColumnReferenceExpression cr && cr.MultiPartIdentifier?.Count == 1 && scope.Outputs != null
                        && scope.Outputs.Any(c => string.Equals(c.Name, cr.MultiPartIdentifier.Identifiers[0].Value, StringComparison.OrdinalIgnoreCase)))
                        e = Q(cr.MultiPartIdentifier.Identifiers[0].Value);
                    else if (o.Expression is IntegerLiteral il) e = il.Value;
                    else e = Expr(o.Expression, scope).Sql;
                    parts.Add(e + (o.SortOrder == SortOrder.Descending ? " DESC" : ""));
                }
                r += " ORDER BY " + string.Join(", ", parts);
            }
            // TOP ... PERCENT adds no LIMIT here, so every row comes back unless an OFFSET clause
            // applies; SQL Server would return only that percentage of the rows.
            if (top != null && !top.Percent) r += " LIMIT " + Expr(top.Expression, scope).Sql;
            else if (offset != null)
                r += " LIMIT " + (offset.FetchExpression != null ? Expr(offset.FetchExpression, scope).Sql : "-1") + " OFFSET " + Expr(offset.OffsetExpression, scope).Sql;
            return r;
        }

        /// <summary>FOR XML PATH: each row's columns as elements (or bare text for unnamed columns), all rows joined.</summary>
        string ForXml(string sql, List<Column> cols, ForClause fc, out List<Column> outCols, string alias = null)
        {
            var opts = fc is XmlForClause x ? x.Options : new List<XmlForClauseOption>();
            // Only PATH mode is handled, and RAW, AUTO and EXPLICIT raise error 6819 here, while
            // SQL Server supports all four modes.
            var path = opts.FirstOrDefault(o => o.OptionKind == XmlForClauseOptions.Path)
                ?? throw new TsqlError(6819, "The FOR XML clause is supported here only in PATH mode.");
            string elem = path.Value == null ? "row" : ((StringLiteral)path.Value).Value;
            var parts = new List<string>();
            for (int i = 0; i < cols.Count; i++)
            {
                string n = cols[i].Name, v = $"tsql_xml([__x].{Q(n.Length > 0 ? n : "__c" + i)}, {TypeLit(cols[i].Type)})";
                if (n.Length == 0 || n == "*" || n.StartsWith("text()")) parts.Add($"ifnull({v}, '')");
                else parts.Add($"ifnull('<{n}>' || {v} || '</{n}>', '')");
            }
            string row = string.Join(" || ", parts);
            if (elem.Length > 0) row = $"'<{elem}>' || {row} || '</{elem}>'";
            bool typed = opts.Any(o => o.OptionKind == XmlForClauseOptions.Type);
            outCols = new List<Column> { new Column(alias ?? (typed ? "" : "XML_F52E2B61-18A1-11d1-B105-00805F49916B"), typed ? new SqlType("xml") : SqlType.NVarCharMax) };
            return $"SELECT group_concat({row}, '') AS {Q(alias ?? "__c0")} FROM ({sql}) AS [__x]";
        }

        // ---------------- FROM ----------------

        public string TableRef(TableReference tr, Scope scope)
        {
            switch (tr)
            {
                case NamedTableReference nt:
                {
                    var name = nt.SchemaObject;
                    string alias = nt.Alias?.Value ?? name.BaseIdentifier.Value;
                    if (name.SchemaIdentifier == null && name.DatabaseIdentifier == null && ctes.TryGetValue(name.BaseIdentifier.Value, out var ccols))
                    {
                        scope.Sources.Add(new Source { Alias = alias, Cols = ccols });
                        return Q(name.BaseIdentifier.Value) + " AS " + Q(alias);
                    }
                    var view = s.FindView(name);
                    if (view != null)
                    {
                        string vq = Query(view.SelectStatement.QueryExpression, null, out var vcols, view.Columns?.Count > 0 ? view.Columns : null);
                        scope.Sources.Add(new Source { Alias = alias, Cols = vcols });
                        return "(" + vq + ") AS " + Q(alias);
                    }
                    var t = s.ResolveTable(name);
                    scope.Sources.Add(new Source { Alias = alias, Cols = t.Cols.Select(c => new Column(c.Name, c.Type)).ToList(), Table = t });
                    return t.SqlRef + " AS " + Q(alias);
                }
                case VariableTableReference vt:
                {
                    var t = s.TableVariable(vt.Variable.Name);
                    string alias = vt.Alias?.Value ?? vt.Variable.Name;
                    scope.Sources.Add(new Source { Alias = alias, Cols = t.Cols.Select(c => new Column(c.Name, c.Type)).ToList(), Table = t });
                    return t.SqlRef + " AS " + Q(alias);
                }
                case QueryDerivedTable qd:
                {
                    string alias = qd.Alias?.Value ?? "__d" + uniq++;
                    string q = Query(qd.QueryExpression, scope.Parent, out var cols, qd.Columns?.Count > 0 ? qd.Columns : null);
                    scope.Sources.Add(new Source { Alias = alias, Cols = cols });
                    return "(" + q + ") AS " + Q(alias);
                }
                case InlineDerivedTable it:
                {
                    string alias = it.Alias?.Value ?? "__d" + uniq++;
                    var rows = it.RowValues.Select(r => "(" + string.Join(", ", r.ColumnValues.Select(v => Expr(v, scope).Sql)) + ")").ToList();
                    // Column types come from the first row only, while SQL Server gives each
                    // VALUES column the highest-precedence type across all rows.
                    var types = it.RowValues[0].ColumnValues.Select(v => Expr(v, new Scope(null)).Type).ToList();
                    var cols = it.Columns.Select((c, i) => new Column(c.Value, types[i])).ToList();
                    scope.Sources.Add(new Source { Alias = alias, Cols = cols });
                    return $"(SELECT {string.Join(", ", cols.Select((c, i) => $"column{i + 1} AS {Q(c.Name)}"))} FROM (VALUES {string.Join(", ", rows)})) AS {Q(alias)}";
                }
                case QualifiedJoin qj:
                {
                    string a = TableRef(qj.FirstTableReference, scope);
                    string b = TableRef(qj.SecondTableReference, scope);
                    string kind = qj.QualifiedJoinType switch
                    {
                        QualifiedJoinType.LeftOuter => "LEFT JOIN", QualifiedJoinType.RightOuter => "RIGHT JOIN",
                        QualifiedJoinType.FullOuter => "FULL JOIN", _ => "INNER JOIN"
                    };
                    return $"{a} {kind} {b} ON {Bool(qj.SearchCondition, scope)}";
                }
                case UnqualifiedJoin uj:
                {
                    string a = TableRef(uj.FirstTableReference, scope);
                    if (uj.UnqualifiedJoinType == UnqualifiedJoinType.CrossJoin) return $"{a} CROSS JOIN {TableRef(uj.SecondTableReference, scope)}";
                    return Apply(a, uj.SecondTableReference, uj.UnqualifiedJoinType == UnqualifiedJoinType.OuterApply, scope);
                }
                case JoinParenthesisTableReference jp:
                    return "(" + TableRef(jp.Join, scope) + ")";
                case SchemaObjectFunctionTableReference ft:
                {
                    var t = s.MaterializeFunction(ft.SchemaObject, ft.Parameters, this, scope);
                    string alias = ft.Alias?.Value ?? ft.SchemaObject.BaseIdentifier.Value;
                    scope.Sources.Add(new Source { Alias = alias, Cols = t.Cols.Select(c => new Column(c.Name, c.Type)).ToList() });
                    return t.SqlRef + " AS " + Q(alias);
                }
                case GlobalFunctionTableReference gf when gf.Name.Value.Equals("string_split", StringComparison.OrdinalIgnoreCase):
                {
                    var t = s.StringSplit(Expr(gf.Parameters[0], scope), Expr(gf.Parameters[1], scope), this);
                    string alias = gf.Alias?.Value ?? "string_split";
                    scope.Sources.Add(new Source { Alias = alias, Cols = t.Cols.Select(c => new Column(c.Name, c.Type)).ToList() });
                    return t.SqlRef + " AS " + Q(alias);
                }
            }
            throw new TsqlError(102, $"Incorrect syntax near '{tr.GetType().Name}'.");
        }

        /// <summary>CROSS/OUTER APPLY: a query without FROM becomes columns computed per row; a table function becomes a join on its arguments.</summary>
        string Apply(string left, TableReference right, bool outer, Scope scope)
        {
            if (right is QueryDerivedTable qd && qd.QueryExpression is QuerySpecification qs && qs.FromClause == null)
            {
                string alias = qd.Alias?.Value ?? "__a" + uniq++;
                string q = Query(qd.QueryExpression, scope, out var cols, qd.Columns?.Count > 0 ? qd.Columns : null);
                var inline = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < cols.Count; i++)
                    inline[cols[i].Name] = $"(SELECT {Q(cols[i].Name.Length > 0 ? cols[i].Name : "__c" + i)} FROM ({q}))";
                scope.Sources.Add(new Source { Alias = alias, Cols = cols, Inline = inline });
                return left;
            }
            if (right is SchemaObjectFunctionTableReference ft)
            {
                var t = s.MaterializeApply(ft.SchemaObject, ft.Parameters, this, scope, left, out var argSql);
                string alias = ft.Alias?.Value ?? ft.SchemaObject.BaseIdentifier.Value;
                scope.Sources.Add(new Source { Alias = alias, Cols = t.Cols.Where(c => !c.Name.StartsWith("__arg")).Select(c => new Column(c.Name, c.Type)).ToList() });
                string on = string.Join(" AND ", argSql.Select((a, i) => $"{Q(alias)}.[__arg{i}] IS {a}"));
                return $"{left} {(outer ? "LEFT JOIN" : "INNER JOIN")} {t.SqlRef} AS {Q(alias)} ON {(on.Length > 0 ? on : "1")}";
            }
            // A correlated derived table: SQLite has no LATERAL, so it is joined as a plain derived table.
            string r = TableRef(right, scope);
            return $"{left} {(outer ? "LEFT JOIN" : "INNER JOIN")} {r} ON 1";
        }

        // ---------------- expressions ----------------

        Column FindColumn(Scope scope, MultiPartIdentifier id, out Source src)
        {
            var ids = id.Identifiers;
            string col = ids[ids.Count - 1].Value;
            string qual = ids.Count >= 2 ? ids[ids.Count - 2].Value : null;
            for (var sc = scope; sc != null; sc = sc.Parent)
            {
                Column found = null; src = null;
                foreach (var so in sc.Sources)
                {
                    if (qual != null && !string.Equals(so.Alias, qual, StringComparison.OrdinalIgnoreCase)) continue;
                    var c = so.Cols.FirstOrDefault(x => string.Equals(x.Name, col, StringComparison.OrdinalIgnoreCase));
                    if (c == null) continue;
                    if (found != null) throw new TsqlError(209, $"Ambiguous column name '{col}'.");
                    found = c; src = so;
                }
                if (found != null) return found;
                if (qual == null && sc.Outputs != null)
                {
                    var o = sc.Outputs.FirstOrDefault(x => string.Equals(x.Name, col, StringComparison.OrdinalIgnoreCase));
                    if (o != null) { src = null; return o; }
                }
            }
            src = null;
            return null;
        }

        public Ex Expr(ScalarExpression e, Scope scope)
        {
            switch (e)
            {
                case null: return new Ex("NULL", null);
                case ColumnReferenceExpression cr:
                {
                    if (cr.ColumnType == ColumnType.Wildcard) return new Ex("*", null);
                    if (cr.MultiPartIdentifier == null) throw new TsqlError(102, "Incorrect syntax near '$IDENTITY'.");
                    var ids = cr.MultiPartIdentifier.Identifiers;
                    var c = FindColumn(scope, cr.MultiPartIdentifier, out var src);
                    if (c == null)
                    {
                        if (ids.Count >= 2 && !AnySource(scope, ids[ids.Count - 2].Value))
                            throw new TsqlError(4104, $"The multi-part identifier \"{string.Join(".", ids.Select(i => i.Value))}\" could not be bound.");
                        throw new TsqlError(207, $"Invalid column name '{ids[ids.Count - 1].Value}'.");
                    }
                    if (src?.Inline != null) return new Ex(src.Inline[c.Name], c.Type);
                    if (src == null) return new Ex(Q(c.Name), c.Type);
                    return new Ex(Q(src.Alias) + "." + Q(c.Name), c.Type);
                }
                case IntegerLiteral il:
                    return new Ex(il.Value, long.TryParse(il.Value, out var lv) && (lv > int.MaxValue || lv < int.MinValue) ? new SqlType("decimal", 0, il.Value.Length, 0) : SqlType.Int);
                case NumericLiteral nl:
                {
                    int dot = nl.Value.IndexOf('.');
                    int scale = dot < 0 ? 0 : nl.Value.Length - dot - 1;
                    string v = nl.Value.StartsWith(".") ? "0" + nl.Value : nl.Value.EndsWith(".") ? nl.Value + "0" : nl.Value;
                    return new Ex(v, new SqlType("numeric", 0, Math.Max(nl.Value.Replace(".", "").Length, 1), scale));
                }
                case RealLiteral rl: return new Ex(rl.Value, SqlType.Float);
                case MoneyLiteral ml: return new Ex(ml.Value.TrimStart('$', '£', '€'), SqlType.Money);
                case StringLiteral sl:
                    return new Ex(Lit(sl.Value), new SqlType(sl.IsNational ? "nvarchar" : "varchar", Math.Max(sl.Value.Length, 1)));
                case BinaryLiteral bl:
                    return new Ex("X'" + (bl.Value.Length > 2 ? bl.Value.Substring(2) : "") + (bl.Value.Length % 2 == 1 ? "0" : "") + "'", new SqlType("varbinary", Math.Max((bl.Value.Length - 2) / 2, 1)));
                case NullLiteral: return new Ex("NULL", null);
                case DefaultLiteral: return new Ex("DEFAULT", null);
                case VariableReference vr:
                {
                    var v = s.GetVariable(vr.Name);
                    return new Ex(VarRef(vr.Name), v.Type);
                }
                case GlobalVariableExpression gv:
                {
                    var (val, type) = s.GlobalVariable(gv.Name);
                    return new Ex(Param(val), type);
                }
                case ParenthesisExpression pe:
                {
                    var x = Expr(pe.Expression, scope);
                    return new Ex("(" + x.Sql + ")", x.Type);
                }
                case UnaryExpression ue:
                {
                    var x = Expr(ue.Expression, scope);
                    return ue.UnaryExpressionType switch
                    {
                        UnaryExpressionType.Negative => new Ex("(-" + x.Sql + ")", x.Type),
                        UnaryExpressionType.BitwiseNot => new Ex("(~" + x.Sql + ")", x.Type),
                        _ => x
                    };
                }
                case BinaryExpression be: return Binary(be, scope);
                case FunctionCall fc: return Function(fc, scope);
                case LeftFunctionCall lf:
                {
                    var a = Expr(lf.Parameters[0], scope); var n = Expr(lf.Parameters[1], scope);
                    return new Ex($"tsql_left({Str(a)}, {n.Sql})", StrType(a.Type));
                }
                case RightFunctionCall rf:
                {
                    var a = Expr(rf.Parameters[0], scope); var n = Expr(rf.Parameters[1], scope);
                    return new Ex($"tsql_right({Str(a)}, {n.Sql})", StrType(a.Type));
                }
                case CastCall cc: return Convert(CastType(cc.DataType), Expr(cc.Parameter, scope), null, false);
                case ConvertCall cv: return Convert(CastType(cv.DataType), Expr(cv.Parameter, scope), cv.Style == null ? null : Expr(cv.Style, scope).Sql, false);
                case TryCastCall tc: return Convert(CastType(tc.DataType), Expr(tc.Parameter, scope), null, true);
                case TryConvertCall tv: return Convert(CastType(tv.DataType), Expr(tv.Parameter, scope), tv.Style == null ? null : Expr(tv.Style, scope).Sql, true);
                case ParseCall pc: return Convert(SqlType.From(pc.DataType), Expr(pc.StringValue, scope), null, false);
                case TryParseCall tp: return Convert(SqlType.From(tp.DataType), Expr(tp.StringValue, scope), null, true);
                case IIfCall ii:
                {
                    var a = Expr(ii.ThenExpression, scope); var b = Expr(ii.ElseExpression, scope);
                    var t = SqlType.Higher(a.Type, b.Type);
                    return new Ex($"CASE WHEN {Bool(ii.Predicate, scope)} THEN {CoerceTo(a, t)} ELSE {CoerceTo(b, t)} END", t);
                }
                case CoalesceExpression co:
                {
                    var xs = co.Expressions.Select(x => Expr(x, scope)).ToList();
                    SqlType t = null; foreach (var x in xs) t = SqlType.Higher(t, x.Type);
                    return new Ex("coalesce(" + string.Join(", ", xs.Select(x => CoerceTo(x, t))) + ")", t);
                }
                case NullIfExpression ni:
                {
                    var a = Expr(ni.FirstExpression, scope); var b = Expr(ni.SecondExpression, scope);
                    return new Ex($"nullif({a.Sql}, {CoerceTo(b, a.Type)}{(IsStr(a.Type) ? " COLLATE NOCASE" : "")})", a.Type);
                }
                case SearchedCaseExpression sc:
                {
                    var thens = sc.WhenClauses.Select(w => Expr(w.ThenExpression, scope)).ToList();
                    var els = sc.ElseExpression != null ? Expr(sc.ElseExpression, scope) : new Ex("NULL", null);
                    SqlType t = els.Type; foreach (var x in thens) t = SqlType.Higher(t, x.Type);
                    var sb = new System.Text.StringBuilder("CASE");
                    for (int i = 0; i < thens.Count; i++) sb.Append(" WHEN ").Append(Bool(sc.WhenClauses[i].WhenExpression, scope)).Append(" THEN ").Append(CoerceTo(thens[i], t));
                    if (sc.ElseExpression != null) sb.Append(" ELSE ").Append(CoerceTo(els, t));
                    return new Ex(sb.Append(" END").ToString(), t);
                }
                case SimpleCaseExpression sc:
                {
                    var input = Expr(sc.InputExpression, scope);
                    var thens = sc.WhenClauses.Select(w => Expr(w.ThenExpression, scope)).ToList();
                    var els = sc.ElseExpression != null ? Expr(sc.ElseExpression, scope) : new Ex("NULL", null);
                    SqlType t = els.Type; foreach (var x in thens) t = SqlType.Higher(t, x.Type);
                    var sb = new System.Text.StringBuilder("CASE ").Append(input.Sql).Append(IsStr(input.Type) ? " COLLATE NOCASE" : "");
                    for (int i = 0; i < thens.Count; i++)
                        sb.Append(" WHEN ").Append(CoerceTo(Expr(sc.WhenClauses[i].WhenExpression, scope), input.Type)).Append(" THEN ").Append(CoerceTo(thens[i], t));
                    if (sc.ElseExpression != null) sb.Append(" ELSE ").Append(CoerceTo(els, t));
                    return new Ex(sb.Append(" END").ToString(), t);
                }
                case ScalarSubquery sq:
                {
                    string q = Query(sq.QueryExpression, scope, out var cols);
                    // No single-row check is made, so SQLite uses the first row when the subquery
                    // returns several, where SQL Server raises error 512.
                    return new Ex("(" + q + ")", cols.Count > 0 ? cols[0].Type : null);
                }
                case ParameterlessCall pl:
                    // Any parameterless call other than the timestamp and date yields the fixed
                    // name 'dbo', while SQL Server returns the session's actual user or login
                    // name.
                    return pl.ParameterlessCallType switch
                    {
                        ParameterlessCallType.CurrentTimestamp => new Ex("tsql_getdate()", SqlType.DateTime),
                        ParameterlessCallType.CurrentDate => new Ex("substr(tsql_getdate(), 1, 10)", SqlType.Date),
                        _ => new Ex("'dbo'", new SqlType("nvarchar", 128))
                    };
            }
            throw new TsqlError(102, $"Incorrect syntax near '{e.GetType().Name}'.");
        }

        /// <summary>A type in CAST/CONVERT: character types written without a length have 30 characters.</summary>
        static SqlType CastType(DataTypeReference dt)
        {
            var t = SqlType.From(dt);
            if ((t.IsString || t.Name is "binary" or "varbinary") && (dt as ParameterizedDataTypeReference)?.Parameters.Count is null or 0 && t.Length == 1)
                return new SqlType(t.Name, 30);
            return t;
        }

        static bool AnySource(Scope scope, string alias)
        {
            for (var sc = scope; sc != null; sc = sc.Parent)
                if (sc.Sources.Any(so => string.Equals(so.Alias, alias, StringComparison.OrdinalIgnoreCase))) return true;
            return false;
        }

        static bool IsStr(SqlType t) => t != null && t.IsString;
        static SqlType StrType(SqlType t) => t != null && t.IsString ? t : SqlType.NVarChar;

        /// <summary>An expression as text: dates and decimals are first written as CAST to varchar writes them.</summary>
        string Str(Ex x) => x.Type != null && (x.Type.IsDateLike || x.Type.Name is "decimal" or "numeric" or "money" or "smallmoney" or "float" or "real" or "uniqueidentifier")
            ? $"tsql_convert('nvarchar(max)', {x.Sql}, NULL, {TypeLit(x.Type)}, 0)" : x.Sql;

        Ex Convert(SqlType t, Ex x, string style, bool tryConvert)
        {
            return new Ex($"tsql_convert({TypeLit(t)}, {x.Sql}, {style ?? "NULL"}, {TypeLit(x.Type)}, {(tryConvert ? 1 : 0)})", t);
        }

        static string Family(SqlType t) => t.IsDateTime ? "datetime" : t.Name;

        /// <summary>True when a value of type from must be converted to be stored or compared as type to.</summary>
        public static bool NeedsConvert(SqlType from, SqlType to)
        {
            if (to == null) return false;
            if (from == null) return to.IsDateLike || to.Name is "bit" or "uniqueidentifier";
            if (to.IsDateLike) return !(from.IsDateLike && Family(from) == Family(to));
            if (to.Name == "bit") return from.Name != "bit";
            if (to.IsNumeric) return from.IsString || from.IsDateLike || from.IsBinary || to.IsInteger && !from.IsInteger && from.Name != "bit";
            if (to.IsString) return from.IsDateLike || from.IsBinary || from.Name is "decimal" or "numeric" or "money" or "smallmoney" or "float" or "real";
            if (to.Name == "uniqueidentifier") return from.Name != "uniqueidentifier";
            if (to.IsBinary) return !from.IsBinary;
            return false;
        }

        public string CoerceTo(Ex x, SqlType t)
        {
            if (x.Sql == "NULL" || !NeedsConvert(x.Type, t)) return x.Sql;
            if (t.IsString && t.Length > 0) t = new SqlType(t.Name, -1);
            return $"tsql_convert({TypeLit(t)}, {x.Sql}, NULL, {TypeLit(x.Type)}, 0)";
        }

        public static bool Bounded(SqlType t) => t != null && (t.IsString && t.Name is not ("text" or "ntext" or "xml") || t.Name is "binary" or "varbinary") && t.Length > 0;

        /// <summary>A value converted for storing in a column of type t; text longer than the column is refused as SQL Server refuses it.</summary>
        public string Store(Ex x, SqlType t)
        {
            string v = CoerceTo(x, t);
            return Bounded(t) && v != "NULL" ? $"tsql_fit({v}, {t.Length})" : v;
        }

        Ex Binary(BinaryExpression be, Scope scope)
        {
            var a = Expr(be.FirstExpression, scope);
            var b = Expr(be.SecondExpression, scope);
            var ta = a.Type; var tb = b.Type;
            string op = be.BinaryExpressionType switch
            {
                BinaryExpressionType.Add => "+", BinaryExpressionType.Subtract => "-", BinaryExpressionType.Multiply => "*",
                BinaryExpressionType.Divide => "/", BinaryExpressionType.Modulo => "%", BinaryExpressionType.BitwiseAnd => "&",
                BinaryExpressionType.BitwiseOr => "|", BinaryExpressionType.BitwiseXor => "^", BinaryExpressionType.LeftShift => "<<",
                BinaryExpressionType.RightShift => ">>", _ => "||"
            };
            var t = ArithType(ta, tb, op);
            if (op == "+" || op == "-")
            {
                if (ta != null && tb != null && ta.IsString && tb.IsString && op == "+")
                    return new Ex($"({a.Sql} || {b.Sql})", StrConcatType(ta, tb));
                if (ta != null && ta.IsDateLike || tb != null && tb.IsDateLike || ta == null || tb == null || ta.IsString != tb.IsString)
                    return new Ex($"tsql_{(op == "+" ? "add" : "sub")}({a.Sql}, {b.Sql}, {TypeLit(ta)}, {TypeLit(tb)})", t);
            }
            if (op == "/" && (ta == null || tb == null || !ta.IsInteger || !tb.IsInteger))
            {
                if (ta != null && tb != null && ta.IsNumeric && tb.IsNumeric)
                    return new Ex($"tsql_div({a.Sql}, {b.Sql}, 0)", t);
                return new Ex($"tsql_div({a.Sql}, {b.Sql}, {(ta == null || tb == null ? 2 : 0)})", t);
            }
            if (op == "/" || op == "%") return new Ex($"tsql_div({a.Sql}, {b.Sql}, {(op == "%" ? 3 : 1)})", t);
            if (op == "||") return new Ex($"({a.Sql} || {b.Sql})", StrConcatType(ta, tb));
            return new Ex($"({a.Sql} {op} {b.Sql})", t);
        }

        static SqlType StrConcatType(SqlType a, SqlType b)
        {
            if (a?.Length < 0 || b?.Length < 0) return new SqlType(a?.IsUnicode == true || b?.IsUnicode == true ? "nvarchar" : "varchar", -1);
            int len = (a?.Length ?? 30) + (b?.Length ?? 30);
            return new SqlType(a?.IsUnicode == true || b?.IsUnicode == true ? "nvarchar" : "varchar", len > 8000 ? -1 : len);
        }

        static SqlType ArithType(SqlType a, SqlType b, string op)
        {
            if (a == null) return b?.IsString == true ? null : b;
            if (b == null) return a.IsString ? null : a;
            if (a.IsDateLike && !b.IsDateLike) return a;
            if (b.IsDateLike && !a.IsDateLike) return b;
            if (a.IsString && b.IsString) return StrConcatType(a, b);
            var h = SqlType.Higher(a, b);
            if (h.Name is "decimal" or "numeric")
            {
                int sa = a.Name is "decimal" or "numeric" ? a.Scale : 0, sb = b.Name is "decimal" or "numeric" ? b.Scale : 0;
                int scale = op == "*" ? Math.Min(sa + sb, 18) : op == "/" ? Math.Max(6, sa) : Math.Max(sa, sb);
                // Precision is always 38 here, while SQL Server derives the result precision (and,
                // for division, the scale) from both operands' precision and scale.
                return new SqlType("decimal", 0, 38, scale);
            }
            if (h.Name == "bit") return SqlType.Int;
            return h;
        }

        static string PartName(ScalarExpression e) => e switch
        {
            ColumnReferenceExpression c => c.MultiPartIdentifier.Identifiers.Last().Value.ToLowerInvariant(),
            Literal l => l.Value.ToLowerInvariant(),
            _ => throw new TsqlError(155, "'" + e + "' is not a recognized datepart option.")
        };

        Ex Function(FunctionCall fc, Scope scope)
        {
            string name = fc.FunctionName.Value.ToLowerInvariant();
            if (fc.CallTarget is ExpressionCallTarget et)
            {
                var target = Expr(et.Expression, scope);
                // The XQuery path in the first argument is never passed on, so the whole XML value
                // is read, while SQL Server evaluates that path; query() and exist() raise 4121
                // here, though SQL Server supports them.
                if (name == "value")
                    return Convert(SqlType.Parse(((StringLiteral)fc.Parameters[1]).Value), new Ex($"tsql_xml_value({target.Sql})", SqlType.NVarCharMax), null, false);
                throw new TsqlError(4121, $"Cannot find either column \"{et.Expression}\" or the user-defined function or aggregate \"{name}\", or the name is ambiguous.");
            }
            if (fc.CallTarget is MultiPartIdentifierCallTarget mt)
                return UserFunction(string.Join(".", mt.MultiPartIdentifier.Identifiers.Select(i => i.Value)), fc.FunctionName.Value, fc.Parameters, scope);
            var p = fc.Parameters;
            Ex A(int i) => Expr(p[i], scope);
            string over = fc.OverClause != null ? Over(fc.OverClause, scope) : "";
            string distinct = fc.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "";
            switch (name)
            {
                // SYSDATETIME and SYSUTCDATETIME are typed datetime here, while SQL Server types
                // them datetime2(7).
                case "getdate": case "sysdatetime": case "current_timestamp": return new Ex("tsql_getdate()", SqlType.DateTime);
                case "getutcdate": case "sysutcdatetime": return new Ex("tsql_getutcdate()", SqlType.DateTime);
                case "isnull":
                {
                    var a = A(0); var b = A(1);
                    return new Ex($"ifnull({a.Sql}, {CoerceTo(b, a.Type)})", a.Type ?? b.Type);
                }
                case "len": return new Ex($"length(rtrim({Str(A(0))}))", SqlType.Int);
                case "datalength": { var a = A(0); return new Ex($"tsql_datalength({a.Sql}, {TypeLit(a.Type)})", SqlType.Int); }
                case "substring": { var a = A(0); return new Ex($"tsql_substring({Str(a)}, {A(1).Sql}, {A(2).Sql})", StrType(a.Type)); }
                case "left": { var a = A(0); return new Ex($"tsql_left({Str(a)}, {A(1).Sql})", StrType(a.Type)); }
                case "right": { var a = A(0); return new Ex($"tsql_right({Str(a)}, {A(1).Sql})", StrType(a.Type)); }
                case "charindex": return new Ex($"tsql_charindex({Str(A(0))}, {Str(A(1))}{(p.Count > 2 ? ", " + A(2).Sql : "")})", SqlType.Int);
                case "patindex": return new Ex($"tsql_patindex({A(0).Sql}, {Str(A(1))})", SqlType.Int);
                case "replace": { var a = A(0); return new Ex($"tsql_replace({Str(a)}, {Str(A(1))}, {Str(A(2))})", a.Type?.Length < 0 ? a.Type : SqlType.NVarChar); }
                case "stuff": { var a = A(0); return new Ex($"tsql_stuff({Str(a)}, {A(1).Sql}, {A(2).Sql}, {Str(A(3))})", SqlType.NVarCharMax); }
                case "replicate": return new Ex($"tsql_replicate({Str(A(0))}, {A(1).Sql})", SqlType.NVarCharMax);
                case "space": return new Ex($"tsql_replicate(' ', {A(0).Sql})", SqlType.VarChar);
                case "reverse": { var a = A(0); return new Ex($"tsql_reverse({Str(a)})", StrType(a.Type)); }
                case "ltrim": { var a = A(0); return new Ex($"ltrim({Str(a)}, ' ')", StrType(a.Type)); }
                case "rtrim": { var a = A(0); return new Ex($"rtrim({Str(a)}, ' ')", StrType(a.Type)); }
                case "trim": { var a = A(0); return new Ex($"trim({Str(a)}, ' ')", StrType(a.Type)); }
                case "upper": { var a = A(0); return new Ex($"tsql_upper({Str(a)})", StrType(a.Type)); }
                case "lower": { var a = A(0); return new Ex($"tsql_lower({Str(a)})", StrType(a.Type)); }
                case "concat": return new Ex("(" + string.Join(" || ", p.Select(x => $"ifnull({Str(Expr(x, scope))}, '')")) + ")", SqlType.NVarCharMax);
                case "concat_ws": return new Ex($"tsql_concat_ws({string.Join(", ", p.Select(x => Str(Expr(x, scope))))})", SqlType.NVarCharMax);
                case "str": return new Ex($"tsql_str({A(0).Sql}, {(p.Count > 1 ? A(1).Sql : "10")}, {(p.Count > 2 ? A(2).Sql : "0")})", SqlType.VarChar);
                case "format": { var a = A(0); return new Ex($"tsql_format({a.Sql}, {A(1).Sql}, {TypeLit(a.Type)})", SqlType.NVarChar); }
                // A second quote-character argument is ignored and long input is never turned into
                // NULL, while SQL Server honours the quote character and returns NULL for input
                // over 128 characters.
                case "quotename": return new Ex($"('[' || replace({A(0).Sql}, ']', ']]') || ']')", new SqlType("nvarchar", 258));
                case "ascii": case "unicode": return new Ex($"unicode({A(0).Sql})", SqlType.Int);
                // SQLite's char() returns the character for any code point and the result is typed
                // nchar(1); SQL Server's CHAR returns char(1), and NULL for codes outside 0 to
                // 255.
                case "char": case "nchar": return new Ex($"char({A(0).Sql})", new SqlType("nchar", 1));
                case "count": case "count_big":
                {
                    var arg = p.Count == 0 ? new Ex("*", null) : A(0);
                    return new Ex($"count({distinct}{arg.Sql}){over}", name == "count" ? SqlType.Int : SqlType.BigInt);
                }
                case "sum": case "avg":
                {
                    var a = A(0);
                    var t = a.Type == null ? null : a.Type.IsInteger || a.Type.Name == "bit" ? (a.Type.Name == "bigint" ? SqlType.BigInt : SqlType.Int)
                        : a.Type.Name is "decimal" or "numeric" ? new SqlType("decimal", 0, 38, name == "avg" ? Math.Max(a.Type.Scale, 6) : a.Type.Scale) : a.Type;
                    string f = name == "sum" ? "sum" : "avg";
                    string sql = $"{f}({distinct}{a.Sql}){over}";
                    if (t != null && t.IsInteger) sql = $"CAST({sql} AS INTEGER)";
                    return new Ex(sql, t);
                }
                case "min": case "max": { var a = A(0); return new Ex($"{name}({distinct}{a.Sql}){over}", a.Type); }
                case "string_agg": return new Ex($"group_concat({Str(A(0))}, {A(1).Sql})", SqlType.NVarCharMax);
                case "row_number": case "rank": case "dense_rank": case "ntile": case "percent_rank": case "cume_dist":
                    return new Ex($"{name}({string.Join(", ", p.Select(x => Expr(x, scope).Sql))}){over}", name is "percent_rank" or "cume_dist" ? SqlType.Float : SqlType.BigInt);
                case "lag": case "lead": case "first_value": case "last_value":
                { var a = A(0); return new Ex($"{name}({string.Join(", ", p.Select(x => Expr(x, scope).Sql))}){over}", a.Type); }
                case "dateadd":
                {
                    var d = A(2);
                    var t = d.Type != null && d.Type.IsDateLike ? d.Type : SqlType.DateTime;
                    return new Ex($"tsql_dateadd({Lit(PartName(p[0]))}, {A(1).Sql}, {d.Sql}, {TypeLit(t)})", t);
                }
                case "datediff": case "datediff_big":
                    return new Ex($"tsql_datediff({Lit(PartName(p[0]))}, {A(1).Sql}, {A(2).Sql})", name == "datediff" ? SqlType.Int : SqlType.BigInt);
                case "datepart": return new Ex($"tsql_datepart({Lit(PartName(p[0]))}, {A(1).Sql})", SqlType.Int);
                case "datename": return new Ex($"tsql_datename({Lit(PartName(p[0]))}, {A(1).Sql})", SqlType.NVarChar);
                case "year": case "month": case "day": return new Ex($"tsql_datepart({Lit(name)}, {A(0).Sql})", SqlType.Int);
                case "eomonth": return new Ex($"tsql_eomonth({A(0).Sql}, {(p.Count > 1 ? A(1).Sql : "0")})", SqlType.Date);
                case "datefromparts": return new Ex($"tsql_datefromparts({A(0).Sql}, {A(1).Sql}, {A(2).Sql})", SqlType.Date);
                case "isdate": return new Ex($"tsql_isdate({A(0).Sql})", SqlType.Int);
                case "isnumeric": return new Ex($"tsql_isnumeric({A(0).Sql})", SqlType.Int);
                case "newid": return new Ex("tsql_newid()", SqlType.Guid);
                // Any seed argument is ignored, so each call is random, while SQL Server's
                // RAND(seed) returns a repeatable value for a given seed.
                case "rand": return new Ex("tsql_rand()", SqlType.Float);
                case "round": { var a = A(0); return new Ex($"tsql_round({a.Sql}, {A(1).Sql}, {(p.Count > 2 ? A(2).Sql : "0")})", a.Type); }
                case "abs": { var a = A(0); return new Ex($"abs({a.Sql})", a.Type); }
                case "ceiling": case "floor": case "sign":
                { var a = A(0); return new Ex($"tsql_math({Lit(name)}, {a.Sql})", a.Type != null && a.Type.IsExact ? (a.Type.IsInteger ? a.Type : new SqlType("decimal", 0, 38, 0)) : a.Type); }
                // Non-integer input gives float here, while SQL Server's POWER keeps the first
                // argument's type, for example decimal or money.
                case "power": { var a = A(0); return new Ex($"tsql_math('power', {a.Sql}, {A(1).Sql})", a.Type != null && a.Type.IsInteger ? a.Type : SqlType.Float); }
                case "sqrt": case "square": case "exp": case "log": case "log10": case "sin": case "cos": case "tan":
                    return new Ex($"tsql_math({Lit(name)}, {A(0).Sql})", SqlType.Float);
                case "pi": return new Ex(Math.PI.ToString("R", System.Globalization.CultureInfo.InvariantCulture), SqlType.Float);
                case "choose": return new Ex($"tsql_choose({string.Join(", ", p.Select(x => Expr(x, scope).Sql))})", p.Count > 1 ? A(1).Type : null);
                case "db_name": return p.Count == 0 ? new Ex(Lit(s.FrameDatabase), new SqlType("nvarchar", 128)) : new Ex($"tsql_db_name({A(0).Sql})", new SqlType("nvarchar", 128));
                case "db_id": return new Ex($"tsql_db_id({(p.Count > 0 ? A(0).Sql : Lit(s.FrameDatabase))})", SqlType.Int);
                case "object_id": return new Ex($"tsql_object_id({A(0).Sql}{(p.Count > 1 ? ", " + A(1).Sql : "")})", SqlType.Int);
                case "object_name": return new Ex($"tsql_object_name({A(0).Sql})", new SqlType("nvarchar", 128));
                case "col_length": return new Ex($"tsql_col_length({A(0).Sql}, {A(1).Sql})", new SqlType("smallint"));
                case "ident_current": return new Ex($"tsql_ident_current({A(0).Sql})", new SqlType("decimal", 0, 38, 0));
                case "scope_identity": return new Ex(Param(s.ScopeIdentity), new SqlType("decimal", 0, 38, 0));
                case "error_message": case "error_number": case "error_line": case "error_severity": case "error_state": case "error_procedure":
                {
                    var (v, t) = s.ErrorInfo(name);
                    return new Ex(Param(v), t);
                }
                case "user_name": case "suser_name": case "suser_sname": case "system_user": case "current_user": case "session_user":
                    // These are fixed names, 'sa' for login functions and 'dbo' for the rest,
                    // while SQL Server returns the names of the connected login and user.
                    return new Ex(Lit(name.StartsWith("suser") || name == "system_user" ? "sa" : "dbo"), new SqlType("nvarchar", 128));
                case "host_name": return new Ex(Lit(Environment.MachineName), new SqlType("nvarchar", 128));
                // Always an empty string here, while SQL Server returns the application name
                // supplied by the connection.
                case "app_name": return new Ex("''", new SqlType("nvarchar", 128));
                case "serverproperty": return new Ex($"tsql_serverproperty({A(0).Sql})", new SqlType("sql_variant"));
                case "hashbytes": return new Ex($"tsql_hashbytes({A(0).Sql}, {A(1).Sql})", new SqlType("varbinary", 8000));
                case "crypt_gen_random": return new Ex($"randomblob({A(0).Sql})", new SqlType("varbinary", 8000));
                // The input is returned unchanged and the type argument is ignored, while SQL
                // Server escapes special characters for JSON.
                case "string_escape": return new Ex(A(0).Sql, SqlType.NVarCharMax);
            }
            return UserFunction(null, fc.FunctionName.Value, p, scope);
        }

        string Over(OverClause o, Scope scope)
        {
            var parts = new List<string>();
            if (o.Partitions?.Count > 0) parts.Add("PARTITION BY " + string.Join(", ", o.Partitions.Select(x => Expr(x, scope).Sql)));
            if (o.OrderByClause != null)
                parts.Add("ORDER BY " + string.Join(", ", o.OrderByClause.OrderByElements.Select(x => Expr(x.Expression, scope).Sql + (x.SortOrder == SortOrder.Descending ? " DESC" : ""))));
            // Any ROWS or RANGE frame is dropped, so SQLite's default frame applies, while SQL
            // Server uses the frame written in the query.
            return " OVER (" + string.Join(" ", parts) + ")";
        }

        Ex UserFunction(string qualifier, string name, IList<ScalarExpression> p, Scope scope)
        {
            var fn = s.FindScalarFunction(qualifier, name);
            var args = p.Select(x => Expr(x, scope).Sql);
            return new Ex($"tsql_udf({Lit(fn.Key)}{string.Concat(args.Select(a => ", " + a))})", fn.ReturnType);
        }

        // ---------------- predicates ----------------

        public string Bool(BooleanExpression b, Scope scope)
        {
            switch (b)
            {
                case BooleanComparisonExpression bc:
                {
                    var (l, r) = Comparable(Expr(bc.FirstExpression, scope), Expr(bc.SecondExpression, scope));
                    string op = bc.ComparisonType switch
                    {
                        BooleanComparisonType.Equals => "=", BooleanComparisonType.GreaterThan => ">", BooleanComparisonType.LessThan => "<",
                        BooleanComparisonType.GreaterThanOrEqualTo => ">=", BooleanComparisonType.LessThanOrEqualTo => "<=",
                        BooleanComparisonType.NotLessThan => ">=", BooleanComparisonType.NotGreaterThan => "<=",
                        BooleanComparisonType.IsDistinctFrom => "IS NOT", BooleanComparisonType.IsNotDistinctFrom => "IS", _ => "<>"
                    };
                    return $"{l} {op} {r}";
                }
                case BooleanBinaryExpression bb:
                    return $"({Bool(bb.FirstExpression, scope)} {(bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? "AND" : "OR")} {Bool(bb.SecondExpression, scope)})";
                case BooleanNotExpression bn: return $"NOT ({Bool(bn.Expression, scope)})";
                case BooleanParenthesisExpression bp: return "(" + Bool(bp.Expression, scope) + ")";
                case BooleanIsNullExpression bi: return $"{Expr(bi.Expression, scope).Sql} IS {(bi.IsNot ? "NOT " : "")}NULL";
                case InPredicate ip:
                {
                    var x = Expr(ip.Expression, scope);
                    string lhs = x.Sql + (IsStr(x.Type) ? " COLLATE NOCASE" : "");
                    string not = ip.NotDefined ? "NOT " : "";
                    if (ip.Subquery != null)
                    {
                        string q = Query(ip.Subquery.QueryExpression, scope, out var cols);
                        if (cols.Count == 1 && x.Type != null && cols[0].Type != null && NeedsConvert(cols[0].Type, x.Type) && (x.Type.IsDateLike || x.Type.IsNumeric && !cols[0].Type.IsString))
                            q = $"SELECT {CoerceTo(new Ex("[__i]." + Q(cols[0].Name.Length > 0 ? cols[0].Name : "__c0"), cols[0].Type), x.Type)} FROM ({q}) AS [__i]";
                        return $"{lhs} {not}IN ({q})";
                    }
                    return $"{lhs} {not}IN ({string.Join(", ", ip.Values.Select(v => CoerceTo(Expr(v, scope), x.Type)))})";
                }
                case LikePredicate lp:
                {
                    var x = Expr(lp.FirstExpression, scope);
                    var pat = Expr(lp.SecondExpression, scope);
                    string esc = lp.EscapeExpression != null ? Expr(lp.EscapeExpression, scope).Sql : "NULL";
                    return $"{(lp.NotDefined ? "NOT " : "")}tsql_like({Str(x)}, {pat.Sql}, {esc})";
                }
                case BooleanTernaryExpression bt:
                {
                    var x = Expr(bt.FirstExpression, scope);
                    var lo = Expr(bt.SecondExpression, scope);
                    var hi = Expr(bt.ThirdExpression, scope);
                    var (x1, lo1) = Comparable(x, lo);
                    var (x2, hi1) = Comparable(x, hi);
                    return $"{x1} {(bt.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? "NOT " : "")}BETWEEN {lo1} AND {hi1}";
                }
                case ExistsPredicate ep: return $"EXISTS ({Query(ep.Subquery.QueryExpression, scope, out _)})";
                case SubqueryComparisonPredicate sp:
                {
                    var x = Expr(sp.Expression, scope);
                    string q = Query(sp.Subquery.QueryExpression, scope, out var cols);
                    string col = Q(cols[0].Name.Length > 0 ? cols[0].Name : "__c0");
                    string op = sp.ComparisonType switch
                    {
                        BooleanComparisonType.Equals => "=", BooleanComparisonType.GreaterThan => ">", BooleanComparisonType.LessThan => "<",
                        BooleanComparisonType.GreaterThanOrEqualTo => ">=", BooleanComparisonType.LessThanOrEqualTo => "<=", _ => "<>"
                    };
                    if (sp.SubqueryComparisonPredicateType == SubqueryComparisonPredicateType.None)
                        return $"{x.Sql} {op} ({q})";
                    if (sp.SubqueryComparisonPredicateType == SubqueryComparisonPredicateType.All)
                        return $"NOT EXISTS (SELECT 1 FROM ({q}) AS [__s] WHERE NOT ({x.Sql} {op} [__s].{col}))";
                    return $"EXISTS (SELECT 1 FROM ({q}) AS [__s] WHERE {x.Sql} {op} [__s].{col})";
                }
            }
            throw new TsqlError(102, $"Incorrect syntax near '{b.GetType().Name}'.");
        }

        /// <summary>Both sides of a comparison, converted as SQL Server converts mixed types, with its case-insensitive collation for text.</summary>
        (string, string) Comparable(Ex a, Ex b)
        {
            var ta = a.Type; var tb = b.Type;
            if (ta != null && tb != null && ta.IsDateLike && tb.IsDateLike && Family(ta) != Family(tb))
                return (CoerceTo(a, SqlType.DateTime), CoerceTo(b, SqlType.DateTime));
            if (ta != null && (ta.IsDateLike || ta.IsNumeric) && (tb == null || tb.Precedence < ta.Precedence || tb.IsString))
                return (a.Sql, CoerceTo(b, ta));
            if (tb != null && (tb.IsDateLike || tb.IsNumeric) && (ta == null || ta.Precedence < tb.Precedence || ta.IsString))
                return (CoerceTo(a, tb), b.Sql);
            // NOCASE does not ignore trailing spaces, so 'a' = 'a ' is false here, while SQL
            // Server pads the shorter string and treats the two as equal.
            if (IsStr(ta) || IsStr(tb) || ta?.Name == "uniqueidentifier" || tb?.Name == "uniqueidentifier")
                return (a.Sql, b.Sql + " COLLATE NOCASE");
            return (a.Sql, b.Sql);
        }
    }
}
