// Stand-in for the MySQL EF6 provider package (MySql.Data.EntityFramework), written for this project:
// turns EF command trees (query, insert, update, delete) into MySQL / MariaDB SQL.
// Each relational node becomes a SELECT; a node is merged into its input's SELECT when SQL allows it,
// otherwise the input becomes a derived table. Values are tracked as Val trees (a scalar SQL text
// or a record of named members), so joins and projections need no column renaming tables.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using System.Text;

namespace MySql.Data.MySqlClient
{
    internal abstract class Val { }

    internal sealed class SVal : Val
    {
        public readonly string Sql;
        public SVal(string sql) { Sql = sql; }
    }

    /// <summary>Stands for a row that cannot be referenced where it appears (checked by its text).</summary>
    internal sealed class Poison : Val
    {
        public static readonly Poison I = new Poison();
        public const string Text = "\u0001outer\u0001";
    }

    internal sealed class RVal : Val
    {
        public readonly Func<string, Val> Get;
        public RVal(Func<string, Val> get) { Get = get; }
        public static RVal Of(IDictionary<string, Val> d) => new RVal(n => d.TryGetValue(n, out var v) ? v : throw new InvalidOperationException("No member " + n));
    }

    internal sealed class Env
    {
        private readonly string _name; private readonly Val _value; private readonly Env _next;
        private Env(string name, Val value, Env next) { _name = name; _value = value; _next = next; }
        public static Env Bind(Env env, string name, Val value) => new Env(name, value, env);
        public static Val Lookup(Env env, string name)
        {
            for (var e = env; e != null; e = e._next) if (e._name == name) return e._value;
            throw new InvalidOperationException("Unbound variable " + name);
        }
    }

    /// <summary>One SELECT statement under construction.</summary>
    internal sealed class Sel
    {
        public string From;
        public Val Row;                       // the current row: input row, or the projection once closed
        public List<string> Where = new List<string>();
        public List<string> GroupBy;
        public List<KeyValuePair<string, string>> Cols;   // (sql, alias); null while open
        public Val Shape;                     // Row with leaves replaced by column aliases
        public List<Type> Types;              // CLR types of the columns (for the result reader)
        public List<string> OrderBy;
        public List<string> TieBreak;         // appended to a later ORDER BY (row order inside a rewritten APPLY)
        public List<Corr> Corr;               // WHERE items "inner = outer row value" (correlated equalities)
        public string Limit, Offset;
        public bool Distinct;
        public string SetKind, SetLeft, SetRight;
        public bool Closed => Cols != null;
    }

    internal sealed class Corr
    {
        public readonly string Where, Inner, Outer;
        public Corr(string where, string inner, string outer) { Where = where; Inner = inner; Outer = outer; }
    }

    internal sealed class FromItem
    {
        public string Sql; public Val Row; public List<string> Conds = new List<string>(); public List<Corr> Corr;
    }

    internal sealed class SqlGenerator
    {
        private readonly HashSet<string> _aliases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private int _aliasCount;
        private readonly List<MySqlParameter> _dmlParams;  // constants become parameters in DML (null: literals)

        private SqlGenerator(List<MySqlParameter> dmlParams) { _dmlParams = dmlParams; }

        public static string Q(string name) => "`" + name.Replace("`", "``") + "`";

        // ---------------------------------------------------------------- entry points

        public static string Query(DbQueryCommandTree tree, out List<Type> types)
        {
            var g = new SqlGenerator(null);
            if (!(tree.Query.ResultType.EdmType is CollectionType))
            {
                var s0 = new Sel { Row = g.Eval(tree.Query, null) };
                g.Close(s0, tree.Query.ResultType);
                types = s0.Types;
                return g.Render(s0);
            }
            var s = g.Rel(tree.Query, null);
            g.Close(s, Elem(tree.Query));
            types = s.Types;
            return g.Render(s);
        }

        /// <summary>Insert / update / delete. Constants become parameters when <paramref name="parameters"/> is given.</summary>
        public static string Modification(DbModificationCommandTree tree, List<MySqlParameter> parameters, out List<Type> types)
        {
            var g = new SqlGenerator(parameters);
            types = null;
            var set = (EntitySetBase)((DbScanExpression)tree.Target.Expression).Target;
            var table = TableName(set);
            var env = Env.Bind(null, tree.Target.VariableName, new RVal(n => new SVal(Q(n))));
            var sb = new StringBuilder();
            DbExpression returning = null;
            var keyWhere = new List<string>();
            switch (tree)
            {
                case DbInsertCommandTree ins:
                {
                    var cols = new List<string>(); var vals = new List<string>();
                    foreach (DbSetClause c in ins.SetClauses)
                    {
                        cols.Add(Q(((DbPropertyExpression)c.Property).Property.Name));
                        vals.Add(g.Sql(c.Value, env));
                    }
                    sb.Append("INSERT INTO ").Append(table).Append(" (").Append(string.Join(", ", cols))
                      .Append(") VALUES (").Append(string.Join(", ", vals)).Append(")");
                    returning = ins.Returning;
                    if (returning != null)
                        foreach (var key in set.ElementType.KeyMembers)
                        {
                            var i = cols.IndexOf(Q(key.Name));
                            keyWhere.Add(Q(key.Name) + " = " + (i >= 0 ? vals[i] : "last_insert_id()"));
                        }
                    break;
                }
                case DbUpdateCommandTree upd:
                {
                    var sets = upd.SetClauses.Cast<DbSetClause>()
                        .Select(c => Q(((DbPropertyExpression)c.Property).Property.Name) + " = " + g.Sql(c.Value, env)).ToList();
                    if (sets.Count == 0)
                    {
                        var k = Q(set.ElementType.KeyMembers[0].Name);
                        sets.Add(k + " = " + k);
                    }
                    var where = g.Sql(upd.Predicate, env);
                    sb.Append("UPDATE ").Append(table).Append(" SET ").Append(string.Join(", ", sets)).Append(" WHERE ").Append(where);
                    returning = upd.Returning;
                    if (returning != null) keyWhere.Add(where);
                    break;
                }
                case DbDeleteCommandTree del:
                    sb.Append("DELETE FROM ").Append(table).Append(" WHERE ").Append(g.Sql(del.Predicate, env));
                    break;
                default:
                    throw new NotSupportedException(tree.GetType().Name);
            }
            if (returning != null)
            {
                var s = new Sel { From = table, Row = g.Eval(returning, env) };
                s.Where.Add("row_count() > 0");
                s.Where.AddRange(keyWhere);
                g.Close(s, returning.ResultType);
                types = s.Types;
                sb.Append(";\n").Append(g.Render(s));
            }
            return sb.ToString();
        }

        // ---------------------------------------------------------------- helpers

        private static TypeUsage Elem(DbExpression e) => ((CollectionType)e.ResultType.EdmType).TypeUsage;

        private static PrimitiveTypeKind Kind(TypeUsage t) =>
            t.EdmType is PrimitiveType p ? p.PrimitiveTypeKind
            : t.EdmType is EnumType en ? en.UnderlyingType.PrimitiveTypeKind : PrimitiveTypeKind.String;

        private static string TableName(EntitySetBase set)
        {
            if (set is EntitySet es && !string.IsNullOrEmpty(es.DefiningQuery)) return "(" + es.DefiningQuery + ")";
            var table = set.MetadataProperties.TryGetValue("Table", false, out var t) && t.Value is string ts && ts.Length > 0 ? ts : set.Name;
            return Q(table);
        }

        private string NewAlias(string hint)
        {
            var a = string.IsNullOrEmpty(hint) ? "T" : hint;
            while (!_aliases.Add(a)) a = hint + "_" + (++_aliasCount);
            return a;
        }

        private static Val Member(Val v, string name) =>
            v is RVal r ? r.Get(name) : v is Poison ? v : throw new InvalidOperationException("Member " + name + " of a scalar value");

        private static string S(Val v) =>
            v is SVal s ? s.Sql : v is Poison ? Poison.Text : throw new NotSupportedException("A record is used where MySQL needs a single value.");

        private static Val Rebuild(Val shape, string alias) =>
            shape is SVal s ? new SVal(Q(alias) + "." + Q(s.Sql)) : (Val)new RVal(n => Rebuild(((RVal)shape).Get(n), alias));

        /// <summary>Turns the open row of <paramref name="s"/> into a select list.</summary>
        private void Close(Sel s, TypeUsage elem)
        {
            if (s.Closed) return;
            s.Cols = new List<KeyValuePair<string, string>>();
            s.Types = new List<Type>();
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            s.Shape = Flatten(s.Row, elem, "C", s, names);
        }

        private static Val Flatten(Val v, TypeUsage t, string name, Sel s, HashSet<string> names)
        {
            if (t.EdmType is StructuralType st)
            {
                var d = new Dictionary<string, Val>();
                foreach (var p in st.Members.OfType<EdmProperty>()) d[p.Name] = Flatten(Member(v, p.Name), p.TypeUsage, p.Name, s, names);
                return RVal.Of(d);
            }
            var alias = name; var i = 1;
            while (!names.Add(alias)) alias = name + (++i);
            s.Cols.Add(new KeyValuePair<string, string>(S(v), alias));
            s.Types.Add(t.EdmType is PrimitiveType pt ? pt.ClrEquivalentType : null);
            return new SVal(alias);
        }

        /// <summary>
        /// Makes <paramref name="s"/> a derived table. MariaDB does not let a derived table see the rows
        /// of enclosing queries, so correlated equalities move out: the inner value becomes a column
        /// (and a GROUP BY key, or a ROW_NUMBER() partition standing in for LIMIT / OFFSET), and the
        /// comparison is made on the derived table's column instead.
        /// </summary>
        private Sel Wrap(Sel s, TypeUsage elem, string hint = "T")
        {
            Close(s, elem);
            var corr = s.Corr != null && s.SetKind == null && !(s.Distinct && (s.Limit != null || s.Offset != null))
                       && !(s.GroupBy != null && s.GroupBy.Count == 0) ? s.Corr : null;
            string lo = null, hi = null;
            if (corr != null)
            {
                s.Where.RemoveAll(w => corr.Any(c => c.Where == w));
                var inner = corr.Select(c => c.Inner).ToList();
                if (s.Limit != null || s.Offset != null)
                {
                    lo = s.Offset;
                    hi = s.Limit == null ? null : lo == null ? s.Limit : "(" + lo + " + " + s.Limit + ")";
                    s.Cols.Add(new KeyValuePair<string, string>("ROW_NUMBER() OVER (PARTITION BY " + string.Join(", ", inner)
                        + (s.OrderBy != null && s.OrderBy.Count > 0 ? " ORDER BY " + string.Join(", ", s.OrderBy) : "") + ")", "__rn"));
                    s.Limit = s.Offset = null; s.OrderBy = null;
                }
                s.GroupBy?.AddRange(inner);
                for (var i = 0; i < inner.Count; i++) s.Cols.Add(new KeyValuePair<string, string>(inner[i], "__c" + i));
            }
            var alias = NewAlias(hint);
            var w = new Sel { From = "(" + Render(s) + ") AS " + Q(alias), Row = Rebuild(s.Shape, alias) };
            if (corr != null)
            {
                w.Corr = new List<Corr>();
                for (var i = 0; i < corr.Count; i++)
                {
                    var col = Q(alias) + "." + Q("__c" + i);
                    var cond = "(" + col + " = " + corr[i].Outer + ")";
                    w.Where.Add(cond);
                    w.Corr.Add(new Corr(cond, col, corr[i].Outer));
                }
                if (lo != null) w.Where.Add(Q(alias) + ".`__rn` > " + lo);
                if (hi != null) w.Where.Add(Q(alias) + ".`__rn` <= " + hi);
            }
            return w;
        }

        private string Render(Sel s)
        {
            if (s.SetKind != null) return "(" + s.SetLeft + ") " + s.SetKind + " (" + s.SetRight + ")";
            var sb = new StringBuilder("SELECT ");
            if (s.Distinct) sb.Append("DISTINCT ");
            sb.Append(string.Join(", ", s.Cols.Select(c => c.Key + " AS " + Q(c.Value))));
            if (s.From != null) sb.Append(" FROM ").Append(s.From);
            else if (s.Where.Count > 0) sb.Append(" FROM DUAL");
            if (s.Where.Count > 0) sb.Append(" WHERE ").Append(string.Join(" AND ", s.Where));
            if (s.GroupBy != null && s.GroupBy.Count > 0) sb.Append(" GROUP BY ").Append(string.Join(", ", s.GroupBy));
            if (s.OrderBy != null && s.OrderBy.Count > 0) sb.Append(" ORDER BY ").Append(string.Join(", ", s.OrderBy));
            if (s.Limit != null) sb.Append(" LIMIT ").Append(s.Limit);
            else if (s.Offset != null) sb.Append(" LIMIT 18446744073709551615");
            if (s.Offset != null) sb.Append(" OFFSET ").Append(s.Offset);
            return sb.ToString();
        }

        // Which clauses may still be added to a SELECT without changing its meaning.
        private static bool CanWhere(Sel s) => s.SetKind == null && s.GroupBy == null && s.Limit == null && s.Offset == null && !s.Distinct;
        private static bool CanProject(Sel s) => s.SetKind == null && !s.Distinct;
        private static bool CanSort(Sel s) => s.SetKind == null && s.Limit == null && s.Offset == null && !s.Distinct;

        // ---------------------------------------------------------------- relational nodes

        /// <summary>The SELECT for a binding's input; its Row is the value of the binding variable.</summary>
        private Sel Input(DbExpression e, string var, Env env)
        {
            switch (e)
            {
                case DbScanExpression scan:
                {
                    var alias = NewAlias(var);
                    return new Sel { From = TableName(scan.Target) + " AS " + Q(alias), Row = new RVal(n => new SVal(Q(alias) + "." + Q(n))) };
                }
                case DbJoinExpression _:
                case DbCrossJoinExpression _:
                case DbApplyExpression _:
                    return Rel(e, env);
                default:
                    return Rel(e, env, var);
            }
        }

        /// <summary>A FROM item (table, parenthesized join or derived table) for a binding.</summary>
        private FromItem Item(DbExpressionBinding b, Env env)
        {
            var s = Input(b.Expression, b.VariableName, env);
            if (s.From != null && s.Where.Count == 0 && !s.Closed && s.OrderBy == null && s.Limit == null && s.Offset == null)
                return new FromItem { Sql = b.Expression is DbScanExpression ? s.From : "(" + s.From + ")", Row = s.Row };
            var w = Wrap(s, Elem(b.Expression), b.VariableName);
            return new FromItem { Sql = w.From, Row = w.Row, Conds = w.Where, Corr = w.Corr };
        }

        private Sel Rel(DbExpression e, Env env, string hint = "T")
        {
            switch (e)
            {
                case DbScanExpression _:
                    return Input(e, hint == "T" ? "Extent" : hint, env);

                case DbFilterExpression f:
                {
                    var s = Input(f.Input.Expression, f.Input.VariableName, env);
                    if (!CanWhere(s)) s = Wrap(s, Elem(f.Input.Expression), f.Input.VariableName);
                    var fVar = f.Input.VariableName;
                    var fenv = Env.Bind(env, fVar, s.Row);
                    foreach (var c in Conjuncts(f.Predicate))
                    {
                        var sql = Sql(c, fenv);
                        s.Where.Add(sql);
                        if (!(c is DbComparisonExpression cmp) || cmp.ExpressionKind != DbExpressionKind.Equals) continue;
                        var lf = FreeVars(cmp.Left); var rf = FreeVars(cmp.Right);
                        bool InnerOnly(HashSet<string> v) => v.Count > 0 && v.All(n => n == fVar);
                        bool OuterOnly(HashSet<string> v) => v.Count > 0 && !v.Contains(fVar);
                        var inner = InnerOnly(lf) && OuterOnly(rf) ? cmp.Left : InnerOnly(rf) && OuterOnly(lf) ? cmp.Right : null;
                        if (inner != null)
                            (s.Corr ?? (s.Corr = new List<Corr>())).Add(new Corr(sql, Sql(inner, fenv), Sql(inner == cmp.Left ? cmp.Right : cmp.Left, fenv)));
                    }
                    return s;
                }
                case DbProjectExpression p:
                {
                    var s = Input(p.Input.Expression, p.Input.VariableName, env);
                    if (!CanProject(s)) s = Wrap(s, Elem(p.Input.Expression), p.Input.VariableName);
                    s.Row = Eval(p.Projection, Env.Bind(env, p.Input.VariableName, s.Row));
                    s.Cols = null;
                    Close(s, p.Projection.ResultType);
                    return s;
                }
                case DbSortExpression so:
                {
                    var s = Input(so.Input.Expression, so.Input.VariableName, env);
                    if (!CanSort(s)) s = Wrap(s, Elem(so.Input.Expression), so.Input.VariableName);
                    s.OrderBy = Order(so.SortOrder, Env.Bind(env, so.Input.VariableName, s.Row));
                    if (s.TieBreak != null) s.OrderBy.AddRange(s.TieBreak);
                    return s;
                }
                case DbSkipExpression sk:
                {
                    var s = Input(sk.Input.Expression, sk.Input.VariableName, env);
                    if (!CanSort(s)) s = Wrap(s, Elem(sk.Input.Expression), sk.Input.VariableName);
                    s.OrderBy = Order(sk.SortOrder, Env.Bind(env, sk.Input.VariableName, s.Row));
                    if (s.TieBreak != null) s.OrderBy.AddRange(s.TieBreak);
                    s.Offset = Sql(sk.Count, env);
                    return s;
                }
                case DbLimitExpression l:
                {
                    var s = Rel(l.Argument, env, hint);
                    if (s.SetKind != null || s.Limit != null) s = Wrap(s, Elem(l.Argument), hint);
                    s.Limit = Sql(l.Limit, env);
                    return s;
                }
                case DbDistinctExpression d:
                {
                    var s = Rel(d.Argument, env, hint);
                    if (s.SetKind == "UNION ALL") { s.SetKind = "UNION"; return s; }
                    if (s.SetKind != null) return s;   // INTERSECT / EXCEPT are distinct already
                    if (s.Limit != null || s.Offset != null || s.Distinct) s = Wrap(s, Elem(d.Argument), hint);
                    Close(s, Elem(d.Argument));
                    s.Distinct = true;
                    s.OrderBy = null;
                    return s;
                }
                case DbGroupByExpression g:
                {
                    var s = Input(g.Input.Expression, g.Input.VariableName, env);
                    if (!CanWhere(s)) s = Wrap(s, Elem(g.Input.Expression), g.Input.VariableName);
                    var env1 = Env.Bind(env, g.Input.VariableName, s.Row);
                    var envG = Env.Bind(env, g.Input.GroupVariableName, s.Row);
                    var props = ((RowType)Elem(g).EdmType).Properties;
                    var d = new Dictionary<string, Val>();
                    var keys = new List<string>();
                    for (var i = 0; i < g.Keys.Count; i++)
                    {
                        var k = Sql(g.Keys[i], env1);
                        keys.Add(k);
                        d[props[i].Name] = new SVal(k);
                    }
                    for (var i = 0; i < g.Aggregates.Count; i++)
                        d[props[g.Keys.Count + i].Name] = new SVal(Aggregate(g.Aggregates[i], envG));
                    s.GroupBy = keys;
                    s.OrderBy = null;
                    s.Row = RVal.Of(d);
                    s.Cols = null;
                    Close(s, Elem(g));
                    return s;
                }
                case DbJoinExpression j:
                {
                    if (j.ExpressionKind == DbExpressionKind.FullOuterJoin)
                        throw new NotSupportedException("MySQL has no FULL OUTER JOIN.");
                    var l = Item(j.Left, env);
                    var r = Item(j.Right, env);
                    var row = RVal.Of(new Dictionary<string, Val> { { j.Left.VariableName, l.Row }, { j.Right.VariableName, r.Row } });
                    var on = new List<string> { Sql(j.JoinCondition, Env.Bind(Env.Bind(env, j.Left.VariableName, l.Row), j.Right.VariableName, r.Row)) };
                    var left = j.ExpressionKind == DbExpressionKind.LeftOuterJoin;
                    on.AddRange(r.Conds);
                    var js = new Sel { From = l.Sql + (left ? " LEFT OUTER JOIN " : " INNER JOIN ") + r.Sql + " ON " + string.Join(" AND ", on), Row = row };
                    js.Where.AddRange(l.Conds);
                    js.Corr = l.Corr;
                    return js;
                }
                case DbCrossJoinExpression cj:
                {
                    var d = new Dictionary<string, Val>();
                    var items = new List<string>();
                    var conds = new List<string>();
                    foreach (var b in cj.Inputs) { var it = Item(b, env); items.Add(it.Sql); d[b.VariableName] = it.Row; conds.AddRange(it.Conds); }
                    var cs = new Sel { From = string.Join(" CROSS JOIN ", items), Row = RVal.Of(d) };
                    cs.Where.AddRange(conds);
                    return cs;
                }
                case DbApplyExpression a:
                    return Apply(a, env);

                case DbUnionAllExpression _:
                case DbIntersectExpression _:
                case DbExceptExpression _:
                {
                    var b = (DbBinaryExpression)e;
                    var l = Rel(b.Left, env); Close(l, Elem(b.Left));
                    var r = Rel(b.Right, env); Close(r, Elem(b.Right));
                    return new Sel
                    {
                        SetKind = e is DbUnionAllExpression ? "UNION ALL" : e is DbIntersectExpression ? "INTERSECT" : "EXCEPT",
                        SetLeft = Render(l), SetRight = Render(r), Cols = l.Cols, Shape = l.Shape, Types = l.Types
                    };
                }
                case DbNewInstanceExpression ni when ni.ResultType.EdmType is CollectionType:
                {
                    Sel acc = null;
                    foreach (var arg in ni.Arguments)
                    {
                        var one = new Sel { Row = Eval(arg, env) };
                        Close(one, Elem(ni));
                        acc = acc == null ? one : new Sel { SetKind = "UNION ALL", SetLeft = Render(acc), SetRight = Render(one), Cols = acc.Cols, Shape = acc.Shape, Types = acc.Types };
                    }
                    return acc ?? throw new NotSupportedException("Empty collection constructor.");
                }
                default:
                    throw new NotSupportedException("The MySQL provider cannot translate " + e.ExpressionKind + " as a relation.");
            }
        }

        /// <summary>
        /// MariaDB has no LATERAL / APPLY. The right side is rewritten to a join when it filters an
        /// uncorrelated input: [Project] [Limit] [Project] [Sort|Skip] Filter(X, pred). The correlated
        /// WHERE becomes the ON clause; with Take / Skip / First the correlated conjuncts must be
        /// equalities, which become the PARTITION BY of a ROW_NUMBER() column in a derived table.
        /// Other right sides of at most one row (LIMIT 1) become one correlated scalar subquery per
        /// column (plus EXISTS for CROSS APPLY).
        /// </summary>
        private Sel Apply(DbApplyExpression a, Env env)
        {
            var l = Item(a.Input, env);
            var outerVar = a.Input.VariableName;
            var envL = Env.Bind(env, outerVar, l.Row);
            var join = a.ExpressionKind == DbExpressionKind.OuterApply ? " LEFT OUTER JOIN " : " INNER JOIN ";
            Val right = null; string from = null; var where = new List<string>(); List<string> tieBreak = null;

            // Peel [Project | Limit | Sort | Skip]* down to a Filter (top first).
            var r = a.Apply.Expression;
            var ops = new List<DbExpression>();
            while (r is DbProjectExpression || r is DbLimitExpression || r is DbSortExpression || r is DbSkipExpression)
            {
                ops.Add(r);
                r = r is DbProjectExpression pe ? pe.Input.Expression : r is DbLimitExpression le ? le.Argument
                    : r is DbSortExpression se ? se.Input.Expression : ((DbSkipExpression)r).Input.Expression;
            }
            var limits = ops.OfType<DbLimitExpression>().ToList();
            var sorts = ops.Where(o => o is DbSortExpression || o is DbSkipExpression).ToList();
            var shapeOk = limits.Count <= 1 && sorts.Count <= 1 && (limits.Count == 0 || sorts.Count == 0 || ops.IndexOf(limits[0]) < ops.IndexOf(sorts[0]));
            ops.Reverse();   // bottom-up from here on

            if (shapeOk && r is DbFilterExpression f && !References(f.Input.Expression, outerVar))
            {
                var fVar = f.Input.VariableName;
                var conj = Conjuncts(f.Predicate).ToList();
                var corr = conj.Where(c => References(c, outerVar)).ToList();
                if (limits.Count == 0 && !(sorts.FirstOrDefault() is DbSkipExpression))
                {
                    var x = Item(f.Input, envL);
                    from = l.Sql + join + x.Sql + " ON " + string.Join(" AND ", new[] { Sql(f.Predicate, Env.Bind(envL, fVar, x.Row)) }.Concat(x.Conds));
                    right = x.Row;
                    foreach (var pe in ops.OfType<DbProjectExpression>()) right = Eval(pe.Projection, Env.Bind(envL, pe.Input.VariableName, right));
                }
                else if (corr.All(c => c is DbComparisonExpression cmp && cmp.ExpressionKind == DbExpressionKind.Equals
                                        && (!References(cmp.Left, outerVar) && !References(cmp.Right, fVar) || !References(cmp.Right, outerVar) && !References(cmp.Left, fVar))))
                {
                    var s = Input(f.Input.Expression, fVar, envL);
                    if (!CanWhere(s)) s = Wrap(s, Elem(f.Input.Expression), fVar);
                    var envX = Env.Bind(envL, fVar, s.Row);
                    foreach (var c in conj.Except(corr)) s.Where.Add(Sql(c, envX));
                    var inner = corr.Cast<DbComparisonExpression>().Select(c => References(c.Left, outerVar) ? new[] { c.Right, c.Left } : new[] { c.Left, c.Right }).ToList();
                    var partition = inner.Select(c => Sql(c[0], envX)).ToList();
                    // Sort keys are computed inside the derived table, where the outer row is not visible.
                    var envIn = Env.Bind(envL, outerVar, Poison.I);
                    var cur = s.Row; var order = new List<string>(); string lo = "0", hi = null;
                    foreach (var o in ops)
                        switch (o)
                        {
                            case DbProjectExpression pe: cur = Eval(pe.Projection, Env.Bind(envIn, pe.Input.VariableName, cur)); break;
                            case DbSortExpression se: order = Order(se.SortOrder, Env.Bind(envIn, se.Input.VariableName, cur)); break;
                            case DbSkipExpression ke: order = Order(ke.SortOrder, Env.Bind(envIn, ke.Input.VariableName, cur)); lo = Sql(ke.Count, envL); break;
                            case DbLimitExpression le: hi = lo == "0" ? Sql(le.Limit, envL) : "(" + lo + " + " + Sql(le.Limit, envL) + ")"; break;
                        }
                    if (order.Any(o => o.Contains(Poison.Text)))
                        throw new NotSupportedException("MySQL has no APPLY / LATERAL; a nested Take / Skip ordered by an outer value cannot be rewritten.");
                    Close(s, Elem(f.Input.Expression));
                    s.OrderBy = null;
                    s.Cols.Add(new KeyValuePair<string, string>("ROW_NUMBER() OVER (" + (partition.Count > 0 ? "PARTITION BY " + string.Join(", ", partition) : "")
                        + (order.Count > 0 ? " ORDER BY " + string.Join(", ", order) : "") + ")", "__rn"));
                    for (var i = 0; i < partition.Count; i++) s.Cols.Add(new KeyValuePair<string, string>(partition[i], "__k" + i));
                    var alias = NewAlias(fVar);
                    right = Rebuild(s.Shape, alias);
                    foreach (var pe in ops.OfType<DbProjectExpression>()) right = Eval(pe.Projection, Env.Bind(envL, pe.Input.VariableName, right));
                    var on = inner.Select((c, i) => Q(alias) + "." + Q("__k" + i) + " = " + Sql(c[1], envL)).ToList();
                    on.Add(Q(alias) + ".`__rn` > " + lo);
                    if (hi != null) on.Add(Q(alias) + ".`__rn` <= " + hi);
                    tieBreak = new List<string> { Q(alias) + ".`__rn`" };
                    from = l.Sql + join + "(" + Render(s) + ") AS " + Q(alias) + " ON " + string.Join(" AND ", on);
                }
            }
            if (right == null)
            {
                var s = Rel(a.Apply.Expression, envL);
                if (s.Limit != "1" || s.SetKind != null || s.Distinct)
                    throw new NotSupportedException("MySQL has no APPLY / LATERAL; this query shape (" + a.ExpressionKind + ") cannot be rewritten.");
                Close(s, Elem(a.Apply.Expression));
                right = SubColumns(s.Shape, s);
                from = l.Sql;
                if (a.ExpressionKind == DbExpressionKind.CrossApply) where.Add("EXISTS (" + Render(s) + ")");
            }
            var row = RVal.Of(new Dictionary<string, Val> { { outerVar, l.Row }, { a.Apply.VariableName, right } });
            var res = new Sel { From = from, Row = row, TieBreak = tieBreak, Corr = l.Corr };
            res.Where.AddRange(l.Conds);
            res.Where.AddRange(where);
            return res;
        }

        private static IEnumerable<DbExpression> Conjuncts(DbExpression e) =>
            e is DbAndExpression and ? Conjuncts(and.Left).Concat(Conjuncts(and.Right)) : new[] { e };

        private Val SubColumns(Val shape, Sel s)
        {
            if (shape is RVal r) return new RVal(n => SubColumns(r.Get(n), s));
            var alias = ((SVal)shape).Sql;
            var col = s.Cols.First(c => c.Value == alias);
            var one = new Sel
            {
                From = s.From, Where = s.Where, GroupBy = s.GroupBy, OrderBy = s.OrderBy, Limit = s.Limit, Offset = s.Offset,
                Cols = new List<KeyValuePair<string, string>> { col }
            };
            return new SVal("(" + Render(one) + ")");
        }

        private static bool References(DbExpression e, string var)
        {
            var v = new VarFinder(var);
            e.Accept(v);
            return v.Found;
        }

        private static HashSet<string> FreeVars(DbExpression e)
        {
            var v = new FreeVarFinder();
            e.Accept(v);
            v.Refs.ExceptWith(v.Bound);
            return v.Refs;
        }

        private sealed class FreeVarFinder : BasicExpressionVisitor
        {
            public readonly HashSet<string> Refs = new HashSet<string>(), Bound = new HashSet<string>();
            public override void Visit(DbVariableReferenceExpression e) => Refs.Add(e.VariableName);
            protected override void VisitExpressionBindingPre(DbExpressionBinding b) { Bound.Add(b.VariableName); base.VisitExpressionBindingPre(b); }
            protected override void VisitGroupExpressionBindingPre(DbGroupExpressionBinding b) { Bound.Add(b.VariableName); Bound.Add(b.GroupVariableName); base.VisitGroupExpressionBindingPre(b); }
        }

        private sealed class VarFinder : BasicExpressionVisitor
        {
            private readonly string _name; public bool Found;
            public VarFinder(string name) { _name = name; }
            public override void Visit(DbVariableReferenceExpression e) { if (e.VariableName == _name) Found = true; }
        }

        private List<string> Order(IList<DbSortClause> keys, Env env) =>
            keys.Select(k => Sql(k.Expression, env) + (k.Ascending ? " ASC" : " DESC")).ToList();

        private string Aggregate(DbAggregate agg, Env env)
        {
            if (!(agg is DbFunctionAggregate fa)) throw new NotSupportedException("Group aggregates (nested collections) are not supported.");
            var arg = (fa.Distinct ? "DISTINCT " : "") + Sql(fa.Arguments[0], env);
            switch (fa.Function.Name)
            {
                case "Count": case "BigCount": return "COUNT(" + arg + ")";
                case "Sum": return "SUM(" + arg + ")";
                case "Max": return "MAX(" + arg + ")";
                case "Min": return "MIN(" + arg + ")";
                case "Avg": return "AVG(" + arg + ")";
                case "StDev": return "STDDEV_SAMP(" + arg + ")";
                case "StDevP": return "STDDEV_POP(" + arg + ")";
                case "Var": return "VAR_SAMP(" + arg + ")";
                case "VarP": return "VAR_POP(" + arg + ")";
                default: throw new NotSupportedException("Aggregate " + fa.Function.Name);
            }
        }

        /// <summary>A subquery's SQL for EXISTS / IN / scalar use.</summary>
        private string Subquery(DbExpression e, Env env, bool scalar)
        {
            var s = Rel(e, env);
            if (!scalar && !s.Closed && s.SetKind == null)
            {
                s.Cols = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("1", "X") };
                return Render(s);
            }
            Close(s, Elem(e));
            if (scalar && s.Cols.Count != 1) throw new NotSupportedException("A scalar subquery must have one column.");
            return Render(s);
        }

        // ---------------------------------------------------------------- scalar expressions

        private Val Eval(DbExpression e, Env env)
        {
            switch (e)
            {
                case DbVariableReferenceExpression v: return Env.Lookup(env, v.VariableName);
                case DbPropertyExpression p: return Member(Eval(p.Instance, env), p.Property.Name);
                case DbNewInstanceExpression ni when ni.ResultType.EdmType is StructuralType st:
                {
                    var props = st.Members.OfType<EdmProperty>().ToList();
                    var d = new Dictionary<string, Val>();
                    for (var i = 0; i < props.Count; i++) d[props[i].Name] = Eval(ni.Arguments[i], env);
                    return RVal.Of(d);
                }
                default: return new SVal(Sql(e, env));
            }
        }

        private string Sql(DbExpression e, Env env)
        {
            switch (e)
            {
                case DbConstantExpression c:
                    if (_dmlParams != null)
                    {
                        var p = new MySqlParameter("p" + _dmlParams.Count, c.Value);
                        _dmlParams.Add(p);
                        return "@" + p.ParameterName;
                    }
                    return Literal(c.Value);
                case DbNullExpression _: return "NULL";
                case DbParameterReferenceExpression pr: return "@" + pr.ParameterName;
                case DbVariableReferenceExpression _:
                case DbPropertyExpression _:
                    return S(Eval(e, env));
                case DbComparisonExpression cmp:
                {
                    string op;
                    switch (cmp.ExpressionKind)
                    {
                        case DbExpressionKind.Equals: op = " = "; break;
                        case DbExpressionKind.NotEquals: op = " <> "; break;
                        case DbExpressionKind.LessThan: op = " < "; break;
                        case DbExpressionKind.LessThanOrEquals: op = " <= "; break;
                        case DbExpressionKind.GreaterThan: op = " > "; break;
                        default: op = " >= "; break;
                    }
                    return "(" + Sql(cmp.Left, env) + op + Sql(cmp.Right, env) + ")";
                }
                case DbAndExpression and: return "(" + Sql(and.Left, env) + " AND " + Sql(and.Right, env) + ")";
                case DbOrExpression or: return "(" + Sql(or.Left, env) + " OR " + Sql(or.Right, env) + ")";
                case DbNotExpression not when not.Argument is DbIsEmptyExpression ie2:
                    return "(EXISTS (" + Subquery(ie2.Argument, env, false) + "))";
                case DbNotExpression not: return "(NOT " + Sql(not.Argument, env) + ")";
                case DbIsNullExpression isNull:
                {
                    var v = Eval(isNull.Argument, env);
                    if (v is RVal)
                    {
                        var tmp = new Sel { Row = v };
                        Close(tmp, isNull.Argument.ResultType);
                        return "(" + tmp.Cols[0].Key + " IS NULL)";
                    }
                    return "(" + S(v) + " IS NULL)";
                }
                case DbArithmeticExpression ar:
                {
                    var args = ar.Arguments.Select(x => Sql(x, env)).ToList();
                    switch (ar.ExpressionKind)
                    {
                        case DbExpressionKind.Plus: return "(" + args[0] + " + " + args[1] + ")";
                        case DbExpressionKind.Minus: return "(" + args[0] + " - " + args[1] + ")";
                        case DbExpressionKind.Multiply: return "(" + args[0] + " * " + args[1] + ")";
                        case DbExpressionKind.Modulo: return "(" + args[0] + " % " + args[1] + ")";
                        case DbExpressionKind.UnaryMinus: return "(-" + args[0] + ")";
                        default:
                            var k = Kind(ar.ResultType);
                            var integral = k == PrimitiveTypeKind.Int16 || k == PrimitiveTypeKind.Int32 || k == PrimitiveTypeKind.Int64
                                           || k == PrimitiveTypeKind.Byte || k == PrimitiveTypeKind.SByte;
                            return "(" + args[0] + (integral ? " DIV " : " / ") + args[1] + ")";
                    }
                }
                case DbLikeExpression like:
                    return "(" + Sql(like.Argument, env) + " LIKE " + Sql(like.Pattern, env)
                           + (like.Escape is DbNullExpression ? "" : " ESCAPE " + Sql(like.Escape, env)) + ")";
                case DbCaseExpression cs:
                {
                    var sb = new StringBuilder("(CASE");
                    for (var i = 0; i < cs.When.Count; i++)
                        sb.Append(" WHEN ").Append(Sql(cs.When[i], env)).Append(" THEN ").Append(Sql(cs.Then[i], env));
                    if (!(cs.Else is DbNullExpression)) sb.Append(" ELSE ").Append(Sql(cs.Else, env));
                    return sb.Append(" END)").ToString();
                }
                case DbCastExpression cast: return Cast(Sql(cast.Argument, env), cast.ResultType);
                case DbInExpression inE:
                    if (inE.List.Count == 0) return "(1 = 0)";
                    return "(" + Sql(inE.Item, env) + " IN (" + string.Join(", ", inE.List.Select(x => Sql(x, env))) + "))";
                case DbIsEmptyExpression ie: return "(NOT EXISTS (" + Subquery(ie.Argument, env, false) + "))";
                case DbElementExpression el: return "(" + Subquery(el.Argument, env, true) + ")";
                case DbQuantifierExpression qe:
                {
                    var s = Input(qe.Input.Expression, qe.Input.VariableName, env);
                    if (!CanWhere(s)) s = Wrap(s, Elem(qe.Input.Expression), qe.Input.VariableName);
                    var pred = Sql(qe.Predicate, Env.Bind(env, qe.Input.VariableName, s.Row));
                    s.Where.Add(qe.ExpressionKind == DbExpressionKind.Any ? pred : "(NOT " + pred + " OR " + pred + " IS NULL)");
                    s.Cols = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("1", "X") };
                    return (qe.ExpressionKind == DbExpressionKind.Any ? "(EXISTS (" : "(NOT EXISTS (") + Render(s) + "))";
                }
                case DbFunctionExpression fn: return Function(fn, fn.Arguments.Select(x => Sql(x, env)).ToList());
                default:
                    throw new NotSupportedException("The MySQL provider cannot translate " + e.ExpressionKind + ".");
            }
        }

        internal static string Literal(object value)
        {
            switch (value)
            {
                case null: return "NULL";
                case bool b: return b ? "1" : "0";
                case string s:
                    return "'" + s.Replace("\\", "\\\\").Replace("'", "''").Replace("\0", "\\0") + "'";
                case DateTime dt: return "CAST('" + dt.ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture) + "' AS DATETIME(6))";
                case DateTimeOffset dto: return Literal(dto.DateTime);
                case TimeSpan ts: return "CAST('" + ts.ToString("c", CultureInfo.InvariantCulture) + "' AS TIME(6))";
                case Guid g: return "'" + g.ToString("D") + "'";
                case byte[] bytes: return "X'" + string.Concat(bytes.Select(x => x.ToString("X2"))) + "'";
                case double d: return Float(d.ToString("R", CultureInfo.InvariantCulture));
                case float f: return Float(f.ToString("R", CultureInfo.InvariantCulture));
                case decimal m: return m.ToString(CultureInfo.InvariantCulture);
                case Enum en: return Convert.ToInt64(en).ToString(CultureInfo.InvariantCulture);
                case IFormattable n: return n.ToString(null, CultureInfo.InvariantCulture);
                default: throw new NotSupportedException("Constant of type " + value.GetType());
            }
        }

        private static string Float(string s) => s.IndexOf('E') >= 0 ? s : s + "E0";

        private static string Cast(string sql, TypeUsage t)
        {
            switch (Kind(t))
            {
                case PrimitiveTypeKind.Boolean:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16:
                case PrimitiveTypeKind.Int32:
                case PrimitiveTypeKind.Int64: return "CAST(" + sql + " AS SIGNED)";
                case PrimitiveTypeKind.Byte: return "CAST(" + sql + " AS UNSIGNED)";
                case PrimitiveTypeKind.Decimal:
                {
                    var p = t.Facets.TryGetValue("Precision", false, out var pf) && pf.Value != null && !pf.IsUnbounded ? Convert.ToInt32(pf.Value) : 38;
                    var sc = t.Facets.TryGetValue("Scale", false, out var sf) && sf.Value != null && !sf.IsUnbounded ? Convert.ToInt32(sf.Value) : 10;
                    return "CAST(" + sql + " AS DECIMAL(" + p + ", " + sc + "))";
                }
                case PrimitiveTypeKind.Single:
                case PrimitiveTypeKind.Double: return "CAST(" + sql + " AS DOUBLE)";
                case PrimitiveTypeKind.DateTime:
                case PrimitiveTypeKind.DateTimeOffset: return "CAST(" + sql + " AS DATETIME(6))";
                case PrimitiveTypeKind.Time: return "CAST(" + sql + " AS TIME(6))";
                case PrimitiveTypeKind.Guid: return "CAST(" + sql + " AS CHAR(36))";
                case PrimitiveTypeKind.Binary: return "CAST(" + sql + " AS BINARY)";
                default: return "CAST(" + sql + " AS CHAR)";
            }
        }

        private static string Function(DbFunctionExpression f, List<string> a)
        {
            var fn = f.Function;
            if (fn.NamespaceName != "Edm")
            {
                var name = fn.MetadataProperties.TryGetValue("StoreFunctionNameAttribute", false, out var sfn) && sfn.Value is string sn && sn.Length > 0 ? sn : fn.Name;
                return (fn.BuiltInAttribute ? name : Q(name)) + "(" + string.Join(", ", a) + ")";
            }
            string Call(string n) => n + "(" + string.Join(", ", a) + ")";
            string Add(string unit) => "DATE_ADD(" + a[0] + ", INTERVAL " + a[1] + " " + unit + ")";
            string Diff(string unit) => "TIMESTAMPDIFF(" + unit + ", " + a[0] + ", " + a[1] + ")";
            switch (fn.Name)
            {
                // strings
                case "Concat": return Call("CONCAT");
                case "Contains": return "(LOCATE(" + a[1] + ", " + a[0] + ") > 0)";
                case "StartsWith": return "(LEFT(" + a[0] + ", CHAR_LENGTH(" + a[1] + ")) = " + a[1] + ")";
                case "EndsWith": return "(RIGHT(" + a[0] + ", CHAR_LENGTH(" + a[1] + ")) = " + a[1] + ")";
                case "IndexOf": return "LOCATE(" + a[0] + ", " + a[1] + ")";
                case "Left": return Call("LEFT");
                case "Right": return Call("RIGHT");
                case "Length": return f.Arguments[0].ResultType.EdmType is PrimitiveType bt && bt.PrimitiveTypeKind == PrimitiveTypeKind.Binary ? Call("LENGTH") : Call("CHAR_LENGTH");
                case "LTrim": return Call("LTRIM");
                case "RTrim": return Call("RTRIM");
                case "Trim": return Call("TRIM");
                case "Replace": return Call("REPLACE");
                case "Reverse": return Call("REVERSE");
                case "Substring": return Call("SUBSTRING");
                case "ToLower": return Call("LOWER");
                case "ToUpper": return Call("UPPER");
                // dates
                case "Year": return Call("YEAR");
                case "Month": return Call("MONTH");
                case "Day": return Call("DAYOFMONTH");
                case "DayOfYear": return Call("DAYOFYEAR");
                case "Hour": return Call("HOUR");
                case "Minute": return Call("MINUTE");
                case "Second": return Call("SECOND");
                case "Millisecond": return "(MICROSECOND(" + a[0] + ") DIV 1000)";
                case "CurrentDateTime": case "CurrentDateTimeOffset": return "NOW(6)";
                case "CurrentUtcDateTime": return "UTC_TIMESTAMP(6)";
                case "TruncateTime": return "CAST(DATE(" + a[0] + ") AS DATETIME)";
                case "GetTotalOffsetMinutes": return "0";
                case "CreateDateTime":
                    return "TIMESTAMP(MAKEDATE(" + a[0] + ", 1) + INTERVAL (" + a[1] + " - 1) MONTH + INTERVAL (" + a[2] + " - 1) DAY, SEC_TO_TIME("
                           + a[3] + " * 3600 + " + a[4] + " * 60 + " + a[5] + "))";
                case "AddYears": return Add("YEAR");
                case "AddMonths": return Add("MONTH");
                case "AddDays": return Add("DAY");
                case "AddHours": return Add("HOUR");
                case "AddMinutes": return Add("MINUTE");
                case "AddSeconds": return Add("SECOND");
                case "AddMilliseconds": return "DATE_ADD(" + a[0] + ", INTERVAL (" + a[1] + ") * 1000 MICROSECOND)";
                case "AddMicroseconds": return Add("MICROSECOND");
                case "AddNanoseconds": return "DATE_ADD(" + a[0] + ", INTERVAL (" + a[1] + ") DIV 1000 MICROSECOND)";
                case "DiffYears": return Diff("YEAR");
                case "DiffMonths": return Diff("MONTH");
                case "DiffDays": return "DATEDIFF(" + a[1] + ", " + a[0] + ")";
                case "DiffHours": return Diff("HOUR");
                case "DiffMinutes": return Diff("MINUTE");
                case "DiffSeconds": return Diff("SECOND");
                case "DiffMilliseconds": return "(" + Diff("MICROSECOND") + " DIV 1000)";
                case "DiffMicroseconds": return Diff("MICROSECOND");
                case "DiffNanoseconds": return "(" + Diff("MICROSECOND") + " * 1000)";
                // math and bits
                case "Abs": return Call("ABS");
                case "Ceiling": return Call("CEILING");
                case "Floor": return Call("FLOOR");
                case "Round": return Call("ROUND");
                case "Truncate": return Call("TRUNCATE");
                case "Power": return Call("POW");
                case "BitwiseAnd": return "(" + a[0] + " & " + a[1] + ")";
                case "BitwiseOr": return "(" + a[0] + " | " + a[1] + ")";
                case "BitwiseXor": return "(" + a[0] + " ^ " + a[1] + ")";
                case "BitwiseNot": return "(~" + a[0] + ")";
                case "NewGuid": return "UUID()";
                default: throw new NotSupportedException("The MySQL provider does not support the function Edm." + fn.Name + ".");
            }
        }
    }
}
