// Part of the SQL Server stand-in: one client session; runs batches, procedures and RPC calls statement by statement on SQLite.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    /// <summary>
    /// Each parsed T-SQL statement is dispatched on its ScriptDom type and mostly rewritten into
    /// SQLite SQL by Translator. A Frame holds the variables, cursors, temporary tables, NOCOUNT
    /// setting and CATCH error of one batch, procedure or function body. Frames are swapped in and
    /// restored around every nested call. Results go to the TdsWriter unless the capture list is
    /// set, which INSERT ... EXEC and function bodies use to collect row sets instead. Unlike SQL
    /// Server, each session works through one SQLite connection and reaches other databases by
    /// ATTACH. Procedures and functions are kept as text in a __modules table and parsed again from
    /// that text when called.
    /// </summary>
    public sealed class Variable
    {
        public SqlType Type;
        public object Value = DBNull.Value;
        public TableInfo Table;     // table variable
        public Cursor Cursor;       // cursor variable
    }

    public sealed class Cursor
    {
        public SelectStatement Select;
        public List<object[]> Rows;
        public int Position = -1;
    }

    /// <summary>The variables and settings of a batch, procedure or function body.</summary>
    public sealed class Frame
    {
        public readonly Dictionary<string, Variable> Vars = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, Cursor> Cursors = new Dictionary<string, Cursor>(StringComparer.OrdinalIgnoreCase);
        public readonly List<string> TempObjects = new List<string>();
        public string Database, Schema, ProcName = "";
        public bool InProc, NoCount;
        public object ScopeIdentity = DBNull.Value;
        public TsqlError CatchError;
        public object ReturnValue = 0L;
        public int Line = 1;
    }

    enum Flow { Next, Break, Continue, Return }

    sealed class VariableCollector : TSqlFragmentVisitor
    {
        public readonly HashSet<string> Names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public override void Visit(VariableReference node) { Names.Add(node.Name); }
    }

    public sealed partial class Session : IDisposable
    {
        readonly Server server;
        readonly TdsWriter w;
        readonly int spid;
        public string Database { get; private set; }
        SqliteConnection conn;
        readonly Dictionary<string, string> attached = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        Frame frame;
        object identity = DBNull.Value;
        long rowCount;
        int error, tranCount, fetchStatus = -1, uniq;
        bool noCount;
        readonly HashSet<string> identityInsert = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        List<(List<Column> cols, List<object[]> rows)> capture;   // INSERT ... EXEC
        internal TsqlError PendingError;                           // raised inside a SQLite function

        public Session(Server server, string db, TdsWriter w, int spid)
        {
            this.server = server; this.w = w; this.spid = spid;
            Open(db);
        }

        void Open(string db)
        {
            conn?.Dispose();
            attached.Clear();
            conn = new SqliteConnection($"Data Source={server.PathOf(db)};Pooling=False;Default Timeout=60");
            conn.Open();
            Exec("PRAGMA synchronous=NORMAL; PRAGMA case_sensitive_like=OFF;");
            Functions.Register(conn, this);
            Database = db;
        }

        public void Reset(string db)
        {
            if (tranCount > 0) { try { Exec("ROLLBACK"); } catch (SqliteException) { } tranCount = 0; }
            identityInsert.Clear();
            noCount = false;
            if (!string.Equals(db, Database, StringComparison.OrdinalIgnoreCase) || attached.Count > 0) { Open(db); return; }
            foreach (var r in Query("SELECT name FROM temp.sqlite_master WHERE type = 'table'", null).rows)
                Exec($"DROP TABLE IF EXISTS temp.{Translator.Q((string)r[0])}");
        }

        public void Dispose() { conn?.Dispose(); }

        // ---------------- parsing ----------------

        public static TSqlFragment Parse(string text, out IList<ParseError> errors)
        {
            var parser = new TSql160Parser(true);
            using var r = new StringReader(text);
            return parser.Parse(r, out errors);
        }

        public static TsqlError SyntaxError(ParseError e)
        {
            string near = e.Message;
            int i = near.IndexOf("near ", StringComparison.Ordinal);
            string token = i >= 0 ? near.Substring(i + 5).TrimEnd('.') : "";
            return new TsqlError(102, $"Incorrect syntax near '{token.Trim('\'')}'.", 15) { Line = e.Line };
        }

        // ---------------- entry points ----------------

        public void ExecuteBatch(string text)
        {
            var f = NewFrame(Database, false);
            var prev = frame;
            bool failed = false;
            try
            {
                var script = server.ParseCached(text);
                frame = f;
                foreach (var batch in script.Batches)
                {
                    try { ExecList(batch.Statements, text); }
                    catch (TsqlError e) { SendError(e); failed = true; break; }
                }
            }
            catch (TsqlError e) { SendError(e); failed = true; }
            finally
            {
                EndFrame(f);
                frame = prev;
            }
            w.WriteDone(TdsWriter.Done, failed ? TdsWriter.DoneError : TdsWriter.DoneFinal, 0, 0);
        }

        public void ExecuteRpc(string name, List<TdsReader.Param> pars, bool last)
        {
            var f = NewFrame(Database, false);
            frame = f;
            ushort status = 0;
            try
            {
                if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                    ExecuteSql(pars);
                else
                    ExecuteProcedureRpc(name, pars);
            }
            catch (TsqlError e) { SendError(e); status = TdsWriter.DoneError; }
            finally { EndFrame(f); frame = null; }
            w.WriteDone(TdsWriter.DoneProc, (ushort)(status | (last ? 0 : TdsWriter.DoneMore)), 0xE0, 0);
        }

        void ExecuteSql(List<TdsReader.Param> pars)
        {
            if (pars.Count == 0) throw new TsqlError(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
            string sql = pars[0].Value as string ?? "";
            var outs = new List<(int ordinal, TdsReader.Param p)>();
            // The second parameter, the parameter definition list, is skipped here, and parameter
            // types come from the RPC values themselves. SQL Server checks the passed names and
            // types against that list, which does not happen in this stub.
            for (int i = 2; i < pars.Count; i++)
            {
                var p = pars[i];
                frame.Vars[p.Name] = new Variable { Type = p.Type, Value = SqlType.Convert(p.Value, p.Type) };
                if (p.Output) outs.Add((i, p));
            }
            var script = server.ParseCached(sql);
            frame.InProc = true;
            foreach (var batch in script.Batches) ExecList(batch.Statements, sql);
            w.WriteReturnStatus(0);
            foreach (var (ordinal, p) in outs) w.WriteReturnValue(ordinal, p.Name, p.Type, frame.Vars[p.Name].Value);
        }

        void ExecuteProcedureRpc(string name, List<TdsReader.Param> pars)
        {
            var args = pars.Select(p => new ProcArg { Name = string.IsNullOrEmpty(p.Name) ? null : p.Name, Value = p.Value, Type = p.Type, Output = p.Output }).ToList();
            int ret = CallProcedure(name, args, true);
            w.WriteReturnStatus(ret);
            for (int i = 0; i < pars.Count; i++)
                if (pars[i].Output) w.WriteReturnValue(i, pars[i].Name, pars[i].Type, SqlType.Convert(args[i].Value, pars[i].Type));
        }

        Frame NewFrame(string db, bool inProc) => new Frame
        {
            Database = db, Schema = SchemaFor(db), InProc = inProc, NoCount = frame?.NoCount ?? noCount
        };

        void EndFrame(Frame f)
        {
            foreach (var t in f.TempObjects) { try { Exec($"DROP TABLE IF EXISTS {t}"); } catch (SqliteException) { } }
            f.TempObjects.Clear();
        }

        public void SendError(TsqlError e)
        {
            if (e.Class <= 10) w.WriteMessage(false, e.Number, e.State, e.Class, e.Message, e.Procedure, e.Line);
            else w.WriteMessage(true, e.Number, e.State, e.Class, e.Message, e.Procedure, e.Line);
        }

        void Done(ushort curCmd, long count, bool withCount = true)
        {
            if (capture != null) return;
            ushort st = TdsWriter.DoneMore;
            if (withCount && !frame.NoCount) st |= TdsWriter.DoneCount;
            w.WriteDone(frame.InProc ? TdsWriter.DoneInProc : TdsWriter.Done, st, curCmd, count);
        }

        // ---------------- statements ----------------

        string batchText;

        Flow ExecList(IList<TSqlStatement> list, string text = null)
        {
            if (text != null) batchText = text;
            foreach (var st in list)
            {
                var f = ExecStatement(st);
                if (f != Flow.Next) return f;
            }
            return Flow.Next;
        }

        static readonly HashSet<int> StatementLevel = new HashSet<int> { 2627, 2601, 515, 547, 8152, 2628, 544, 8134 };

        Flow ExecStatement(TSqlStatement st)
        {
            frame.Line = st.StartLine;
            try
            {
                var f = Dispatch(st);
                if (st is not (IfStatement or WhileStatement or BeginEndBlockStatement or TryCatchStatement or ReturnStatement)) error = 0;
                return f;
            }
            catch (SqliteException e) { throw Map(e, st); }
            catch (Exception e) when (e is not TsqlError)
            {
                Console.Error.WriteLine($"spid {spid}: {e}");
                throw new TsqlError(40000, "SQL Server stand-in: " + e.Message) { Line = st.StartLine, Procedure = frame.ProcName };
            }
            catch (TsqlError e)
            {
                if (e.Line <= 1 && e.Procedure.Length == 0) { e.Line = st.StartLine; e.Procedure = frame.ProcName; }
                error = e.Number;
                if (StatementLevel.Contains(e.Number) && !InTry)
                {
                    SendError(e);
                    if (capture == null) w.WriteMessage(false, 3621, 0, 0, "The statement has been terminated.", e.Procedure, e.Line);
                    return Flow.Next;
                }
                throw;
            }
        }

        int tryDepth;
        bool InTry => tryDepth > 0;

        TsqlError Map(SqliteException e, TSqlStatement st)
        {
            if (PendingError != null) { var p = PendingError; PendingError = null; p.Line = st.StartLine; p.Procedure = frame.ProcName; error = p.Number; return p; }
            string m = e.Message;
            string Tail(string prefix) { int k = m.IndexOf(prefix, StringComparison.Ordinal); return k < 0 ? "" : m.Substring(k + prefix.Length).TrimEnd('.', '\''); }
            TsqlError r;
            if (m.Contains("no such table: ")) r = new TsqlError(208, $"Invalid object name '{Tail("no such table: ").Replace("main.", "")}'.");
            else if (m.Contains("no such column: ")) r = new TsqlError(207, $"Invalid column name '{Tail("no such column: ").Split('.').Last()}'.");
            else if (m.Contains("UNIQUE constraint failed: "))
            {
                var cols = Tail("UNIQUE constraint failed: ").Split(", ").Select(x => x.Split('.')).ToList();
                string t = cols[0][0];
                string ix = UniqueIndexFor(t, cols.Select(c => c.Last()).ToList());
                // Names in these messages are built rather than read from a catalog. A primary key
                // is always reported as PK_ plus the table name, in schema dbo, whereas SQL Server
                // gives the real constraint and schema names.
                r = ix != null
                    ? new TsqlError(2601, $"Cannot insert duplicate key row in object 'dbo.{t}' with unique index '{ix}'.", 14)
                    : new TsqlError(2627, $"Violation of PRIMARY KEY constraint 'PK_{t}'. Cannot insert duplicate key in object 'dbo.{t}'.", 14);
            }
            else if (m.Contains("NOT NULL constraint failed: "))
            {
                var parts = Tail("NOT NULL constraint failed: ").Split('.');
                string verb = st is UpdateStatement ? "UPDATE" : "INSERT";
                r = new TsqlError(515, $"Cannot insert the value NULL into column '{parts.Last()}', table '{frame.Database}.dbo.{parts[0]}'; column does not allow nulls. {verb} fails.");
            }
            else if (m.Contains("already exists")) r = new TsqlError(2714, $"There is already an object named '{Tail("table ").Split(' ')[0].Trim('[', ']', '"')}' in the database.");
            else if (m.Contains("database is locked")) r = new TsqlError(1222, "Lock request time out period exceeded.");
            else r = new TsqlError(50000, "SQLite: " + m);
            r.Line = st.StartLine; r.Procedure = frame.ProcName;
            error = r.Number;
            return r;
        }

        /// <summary>The name of the CREATE UNIQUE INDEX index (not a key constraint) over exactly these columns, if any.</summary>
        string UniqueIndexFor(string table, List<string> cols)
        {
            foreach (var schema in new[] { "main", "temp" }.Concat(attached.Values))
                foreach (var ix in Query($"PRAGMA {Translator.Q(schema)}.index_list({Translator.Q(table)})", null).rows)
                {
                    string name = (string)ix[1];
                    if ((string)ix[3] != "c" || !name.Contains('$')) continue;
                    var ic = Query($"PRAGMA {Translator.Q(schema)}.index_info({Translator.Q(name)})", null).rows.Select(x => (string)x[2]).ToList();
                    if (ic.Count == cols.Count && ic.Zip(cols).All(p => string.Equals(p.First, p.Second, StringComparison.OrdinalIgnoreCase)))
                        return name.Substring(name.IndexOf('$') + 1);
                }
            return null;
        }

        Flow Dispatch(TSqlStatement st)
        {
            switch (st)
            {
                case SelectStatement s: ExecSelect(s); return Flow.Next;
                case InsertStatement s: ExecInsert(s); return Flow.Next;
                case UpdateStatement s: ExecUpdate(s); return Flow.Next;
                case DeleteStatement s: ExecDelete(s); return Flow.Next;
                case DeclareVariableStatement s:
                    foreach (var d in s.Declarations)
                    {
                        var v = new Variable { Type = SqlType.From(d.DataType) };
                        if (v.Type?.Name == "cursor") v.Type = null;
                        frame.Vars[d.VariableName.Value] = v;
                        if (d.Value != null) Assign(d.VariableName.Value, Eval(d.Value, out var t), t);
                    }
                    return Flow.Next;
                case DeclareTableVariableStatement s: DeclareTableVariable(s.Body); return Flow.Next;
                case SetVariableStatement s: ExecSet(s); return Flow.Next;
                case IfStatement s:
                    if (Test(s.Predicate)) return ExecStatement(s.ThenStatement);
                    return s.ElseStatement != null ? ExecStatement(s.ElseStatement) : Flow.Next;
                case WhileStatement s:
                    while (Test(s.Predicate))
                    {
                        var f = ExecStatement(s.Statement);
                        if (f == Flow.Break) break;
                        if (f == Flow.Return) return f;
                    }
                    return Flow.Next;
                case BeginEndBlockStatement s: return ExecList(s.StatementList.Statements);
                case BreakStatement: return Flow.Break;
                case ContinueStatement: return Flow.Continue;
                case ReturnStatement s:
                    if (s.Expression != null && frameFunctionReturn != null) frameFunctionReturn(s.Expression);
                    else frame.ReturnValue = s.Expression != null ? SqlType.Convert(Eval(s.Expression, out _), SqlType.Int) : 0L;
                    return Flow.Return;
                case TryCatchStatement s: return ExecTry(s);
                case PrintStatement s:
                {
                    var v = Eval(s.Expression, out var t);
                    if (capture == null) w.WriteMessage(false, 0, 1, 0, SqlType.ToText(v, t) ?? "", frame.ProcName, st.StartLine);
                    return Flow.Next;
                }
                case RaiseErrorStatement s: RaiseError(s); return Flow.Next;
                case ThrowStatement s:
                {
                    if (s.ErrorNumber == null)
                        throw frame.CatchError ?? new TsqlError(10704, "To rethrow an error, a THROW statement must be used inside a CATCH block. Insert the THROW statement inside a CATCH block, or add error parameters to the THROW statement.");
                    int num = Convert.ToInt32(SqlType.Convert(Eval(s.ErrorNumber, out _), SqlType.Int));
                    throw new TsqlError(num, SqlType.ToText(Eval(s.Message, out _)) ?? "", 16, Convert.ToInt32(SqlType.Convert(Eval(s.State, out _), SqlType.Int)));
                }
                case ExecuteStatement s: ExecExecute(s.ExecuteSpecification); return Flow.Next;
                case BeginTransactionStatement:
                    // BEGIN IMMEDIATE takes SQLite's write lock on the whole database at once, so
                    // other sessions cannot write until COMMIT or ROLLBACK. SQL Server locks rows
                    // and pages as they are touched.
                    if (tranCount++ == 0) Exec("BEGIN IMMEDIATE");
                    return Flow.Next;
                case CommitTransactionStatement:
                    if (tranCount == 0) throw new TsqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                    if (--tranCount == 0) Exec("COMMIT");
                    return Flow.Next;
                // Any ROLLBACK here rolls back the whole SQLite transaction and sets the count to
                // 0, even one that names a savepoint. SQL Server rolls back only to a named
                // savepoint and leaves @@TRANCOUNT unchanged in that case.
                case RollbackTransactionStatement:
                    if (tranCount == 0) throw new TsqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                    tranCount = 0; Exec("ROLLBACK");
                    return Flow.Next;
                // SAVE TRANSACTION does nothing in this stub. SQL Server records a savepoint that
                // a later ROLLBACK TRANSACTION with that name returns to.
                case SaveTransactionStatement: return Flow.Next;
                case PredicateSetStatement s:
                    if ((s.Options & SetOptions.NoCount) != 0) { frame.NoCount = s.IsOn; if (!frame.InProc) noCount = s.IsOn; }
                    return Flow.Next;
                case SetIdentityInsertStatement s:
                {
                    var t = ResolveTable(s.Table);
                    if (s.IsOn) identityInsert.Add(t.Name); else identityInsert.Remove(t.Name);
                    return Flow.Next;
                }
                // These statements are accepted and ignored, unlike SQL Server: SET ROWCOUNT does
                // not limit rows, WAITFOR returns at once, and SET TRANSACTION ISOLATION LEVEL and
                // ALTER DATABASE change nothing. DBCC and SET STATISTICS give no output, and ALTER
                // TABLE ... CHECK or NOCHECK CONSTRAINT leaves constraint checking as it was.
                case SetTransactionIsolationLevelStatement: case SetCommandStatement: case SetRowCountStatement: case SetStatisticsStatement:
                case SetOnOffStatement: case WaitForStatement: case DbccStatement: case AlterDatabaseStatement: case SetErrorLevelStatement:
                case AlterTableConstraintModificationStatement: case CreateStatisticsStatement: case UpdateStatisticsStatement:
                    return Flow.Next;
                case UseStatement s: Use(s.DatabaseName.Value); return Flow.Next;
                // Only the database name is used; file, size and collation options that SQL Server
                // applies are ignored.
                case CreateDatabaseStatement s:
                    server.CreateDatabase(s.DatabaseName.Value);
                    return Flow.Next;
                case DropDatabaseStatement s:
                    foreach (var d in s.Databases)
                    {
                        if (s.IsIfExists && server.FindDatabase(d.Value) == null) continue;
                        if (string.Equals(d.Value, Database, StringComparison.OrdinalIgnoreCase))
                            throw new TsqlError(3702, $"Cannot drop database \"{d.Value}\" because it is currently in use.");
                        if (attached.TryGetValue(d.Value, out var alias)) { Exec($"DETACH DATABASE {Translator.Q(alias)}"); attached.Remove(d.Value); }
                        server.DropDatabase(d.Value);
                    }
                    return Flow.Next;
                case BackupDatabaseStatement s: Backup(s); return Flow.Next;
                case CreateTableStatement s: CreateTable(s); return Flow.Next;
                case AlterTableAddTableElementStatement s: AlterTableAdd(s); return Flow.Next;
                case AlterTableAlterColumnStatement s: AlterColumn(s); return Flow.Next;
                case AlterTableDropTableElementStatement s: AlterTableDrop(s); return Flow.Next;
                case DropTableStatement s: DropTables(s); return Flow.Next;
                case TruncateTableStatement s:
                {
                    var t = ResolveTable(s.TableName);
                    Exec($"DELETE FROM {t.SqlRef}");
                    if (t.HasIdentity) Exec($"DELETE FROM {Translator.Q(t.Schema)}.sqlite_sequence WHERE name = {Translator.Lit(t.Name)}");
                    return Flow.Next;
                }
                case CreateIndexStatement s: CreateIndex(s); return Flow.Next;
                case DropIndexStatement s: DropIndex(s); return Flow.Next;
                case ProcedureStatementBody s: DefineModule(s, s.ProcedureReference.Name, "P"); return Flow.Next;
                case FunctionStatementBody s:
                    DefineModule(s, s.Name, s.ReturnType is ScalarFunctionReturnType ? "FN" : s.ReturnType is SelectFunctionReturnType ? "IF" : "TF");
                    return Flow.Next;
                case ViewStatementBody s: DefineModule(s, s.SchemaObjectName, "V"); return Flow.Next;
                case TriggerStatementBody s: DefineModule(s, s.Name, "TR"); return Flow.Next;
                case DropProcedureStatement s: DropModules(s, "procedure", "P"); return Flow.Next;
                case DropFunctionStatement s: DropModules(s, "function", "FN", "IF", "TF"); return Flow.Next;
                case DropViewStatement s: DropModules(s, "view", "V"); return Flow.Next;
                case DropTriggerStatement s: DropModules(s, "trigger", "TR"); return Flow.Next;
                case DeclareCursorStatement s:
                    frame.Cursors[s.Name.Value] = new Cursor { Select = s.CursorDefinition.Select };
                    return Flow.Next;
                case OpenCursorStatement s:
                {
                    var c = FindCursor(s.Cursor);
                    var tr = new Translator(this);
                    string sql = tr.Select(c.Select, null, out var cols);
                    c.Rows = Query(sql, tr.Params, cols.Count).rows;
                    c.Position = -1;
                    return Flow.Next;
                }
                case FetchCursorStatement s:
                {
                    var c = FindCursor(s.Cursor);
                    if (c.Rows == null) throw new TsqlError(16917, "Cursor is not open.");
                    var o = s.FetchType?.Orientation ?? FetchOrientation.Next;
                    // FETCH ABSOLUTE and RELATIVE fall into the default branch and move one row
                    // forward, unlike SQL Server, which moves to the row the offset gives.
                    c.Position = o switch
                    {
                        FetchOrientation.First => 0, FetchOrientation.Last => c.Rows.Count - 1, FetchOrientation.Prior => c.Position - 1, _ => c.Position + 1
                    };
                    if (c.Position >= 0 && c.Position < c.Rows.Count)
                    {
                        fetchStatus = 0;
                        for (int i = 0; i < s.IntoVariables.Count; i++) Assign(s.IntoVariables[i].Name, c.Rows[c.Position][i], null);
                    }
                    else { fetchStatus = -1; c.Position = Math.Max(-1, Math.Min(c.Position, c.Rows.Count)); }
                    return Flow.Next;
                }
                case CloseCursorStatement s: FindCursor(s.Cursor).Rows = null; return Flow.Next;
                case DeallocateCursorStatement s:
                {
                    string n = s.Cursor.Name.Identifier?.Value ?? s.Cursor.Name.ValueExpression?.ToString();
                    if (n != null) frame.Cursors.Remove(n);
                    return Flow.Next;
                }
                case LabelStatement: return Flow.Next;
            }
            // Statement kinds not listed above raise error 40000 here, where SQL Server would run
            // them.
            throw new TsqlError(40000, $"The SQL Server stand-in does not run {st.GetType().Name} statements.");
        }

        Cursor FindCursor(CursorId id)
        {
            if (id.Name.ValueExpression is VariableReference vr)
                return GetVariable(vr.Name).Cursor ?? throw new TsqlError(16950, $"The variable '{vr.Name}' does not currently have a cursor allocated to it.");
            string n = id.Name.Identifier?.Value ?? id.Name.Value;
            return frame.Cursors.TryGetValue(n, out var c) ? c : throw new TsqlError(16916, $"A cursor with the name '{n}' does not exist.");
        }

        Flow ExecTry(TryCatchStatement s)
        {
            tryDepth++;
            try
            {
                return ExecList(s.TryStatements.Statements);
            }
            catch (TsqlError e) when (e.Class > 10)
            {
                tryDepth--;
                var prev = frame.CatchError;
                frame.CatchError = e;
                try { return ExecList(s.CatchStatements.Statements); }
                finally { frame.CatchError = prev; tryDepth++; }
            }
            finally { tryDepth--; }
        }

        void RaiseError(RaiseErrorStatement s)
        {
            var first = Eval(s.FirstParameter, out var ft);
            int sev = Convert.ToInt32(SqlType.Convert(Eval(s.SecondParameter, out _), SqlType.Int));
            int state = Convert.ToInt32(SqlType.Convert(Eval(s.ThirdParameter, out _), SqlType.Int));
            string msg; int num = 50000;
            // A numeric first argument gives the text "Error n." and keeps n as the error number.
            // SQL Server instead takes the message text for that number from sys.messages.
            if (first is long l) { num = (int)l; msg = $"Error {l}."; }
            else msg = SqlType.ToText(first) ?? "";
            var args = s.OptionalParameters.Select(p => Eval(p, out _)).ToList();
            int ai = 0;
            // Each format specification is replaced by the plain text of the next argument, so
            // width, precision and flags have no effect, unlike SQL Server's RAISERROR.
            msg = System.Text.RegularExpressions.Regex.Replace(msg, @"%[-+ 0#]*\d*(?:\.\d+)?[lh]?([dislouxXs])", m =>
                ai < args.Count ? SqlType.ToText(args[ai++]) ?? "(null)" : "(null)");
            var e = new TsqlError(num, msg, sev, state) { Line = s.StartLine, Procedure = frame.ProcName };
            if (sev > 10)
            {
                error = num;
                if (InTry) throw e;
                SendError(e);
            }
            else if (capture == null) SendError(e);
        }

        // ---------------- variables ----------------

        public Variable GetVariable(string name)
        {
            if (frame != null && frame.Vars.TryGetValue(name, out var v)) return v;
            throw new TsqlError(137, $"Must declare the scalar variable \"{name}\".", 15);
        }

        public TableInfo TableVariable(string name)
        {
            var v = frame.Vars.TryGetValue(name, out var x) ? x : null;
            if (v?.Table == null) throw new TsqlError(1087, $"Must declare the table variable \"{name}\".", 15);
            return v.Table;
        }

        /// <summary>Stores a value in a variable, converted to its declared type.</summary>
        public void Assign(string name, object value, SqlType from, string kind = "Equals")
        {
            var v = GetVariable(name);
            if (kind != "Equals")
            {
                object cur = v.Value;
                value = kind switch
                {
                    "AddEquals" or "ConcatEquals" => Functions.Add(cur, value, v.Type, from),
                    "SubtractEquals" => Functions.Sub(cur, value, v.Type, from),
                    "MultiplyEquals" => Functions.Arith(cur, value, '*'),
                    "DivideEquals" => Functions.Arith(cur, value, '/'),
                    "ModEquals" => Functions.Arith(cur, value, '%'),
                    _ => value
                };
                from = v.Type;
            }
            if (v.Type == null) { v.Value = SqlType.Normalize(value); return; }
            if (v.Type.IsString && from != null && from.IsInteger && v.Type.Length > 0)
            {
                string s = SqlType.ToText(SqlType.Normalize(value));
                if (s != null && s.Length > v.Type.Length) { v.Value = "*"; return; }
            }
            v.Value = SqlType.Convert(value, v.Type, from);
        }

        public (object, SqlType) GlobalVariable(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "@@IDENTITY": return (identity, new SqlType("decimal", 0, 38, 0));
                case "@@ROWCOUNT": return (rowCount, SqlType.Int);
                case "@@ERROR": return ((long)error, SqlType.Int);
                case "@@TRANCOUNT": return ((long)tranCount, SqlType.Int);
                case "@@FETCH_STATUS": return ((long)fetchStatus, SqlType.Int);
                case "@@SPID": return ((long)spid, new SqlType("smallint"));
                // A fixed text in this stub, not the build of a running server.
                case "@@VERSION": return ("Microsoft SQL Server 2019 (RTM-CU) - 15.0.4153.1 (X64) (SQL Server stand-in on SQLite)", new SqlType("nvarchar", 300));
                case "@@SERVERNAME": case "@@SERVICENAME": return (w.ServerName, new SqlType("nvarchar", 128));
                // Always us_english here, while SQL Server reports the language chosen by SET
                // LANGUAGE or the login.
                case "@@LANGUAGE": return ("us_english", new SqlType("nvarchar", 128));
                // Always 7 here, while in SQL Server SET DATEFIRST and SET LANGUAGE change it.
                case "@@DATEFIRST": return (7L, new SqlType("tinyint"));
                // Any procedure or function frame gives 1 however deeply calls are nested, whereas
                // SQL Server counts each level.
                case "@@NESTLEVEL": return (frame.InProc ? 1L : 0L, SqlType.Int);
                case "@@MAX_PRECISION": return (38L, new SqlType("tinyint"));
                case "@@PROCID": return (frame.ProcName.Length > 0 ? (object)(long)ObjectId(frame.ProcName) : 0L, SqlType.Int);
            }
            throw new TsqlError(137, $"Must declare the scalar variable \"{name}\".", 15);
        }

        public object ScopeIdentity => frame.ScopeIdentity;

        public (object, SqlType) ErrorInfo(string fn)
        {
            var e = frame.CatchError;
            if (e == null) return (DBNull.Value, SqlType.Int);
            return fn switch
            {
                "error_message" => (e.Message, new SqlType("nvarchar", 4000)),
                "error_number" => ((long)e.Number, SqlType.Int),
                "error_line" => ((long)e.Line, SqlType.Int),
                "error_severity" => ((long)e.Class, SqlType.Int),
                "error_state" => ((long)e.State, SqlType.Int),
                _ => (e.Procedure.Length > 0 ? e.Procedure : (object)DBNull.Value, new SqlType("nvarchar", 128))
            };
        }

        public string FrameDatabase => frame?.Database ?? Database;

        void ExecSet(SetVariableStatement s)
        {
            if (s.CursorDefinition != null)
            {
                GetVariable(s.Variable.Name).Cursor = new Cursor { Select = s.CursorDefinition.Select };
                return;
            }
            if (s.Expression is ScalarExpression e && e is not null)
            {
                var v = Eval(e, out var t);
                Assign(s.Variable.Name, v, t, s.AssignmentKind.ToString());
                rowCount = 1;
                return;
            }
            throw new TsqlError(102, "Incorrect syntax near 'SET'.");
        }

        void DeclareTableVariable(DeclareTableVariableBody body)
        {
            string name = body.VariableName.Value;
            string table = $"{name}#{++uniq}";
            CreateTableFromDefinition("temp", table, body.Definition, true);
            frame.TempObjects.Add("temp." + Translator.Q(table));
            frame.Vars[name] = new Variable { Table = LoadTable("temp", table) };
        }

        // ---------------- evaluation ----------------

        /// <summary>Evaluates an expression: literals and variables directly, anything else through SQLite.</summary>
        public object Eval(ScalarExpression e, out SqlType type)
        {
            switch (e)
            {
                case null: type = null; return DBNull.Value;
                case VariableReference vr: { var v = GetVariable(vr.Name); type = v.Type; return v.Value; }
                case NullLiteral: type = null; return DBNull.Value;
                case IntegerLiteral il when long.TryParse(il.Value, out var l): type = SqlType.Int; return l;
                case StringLiteral sl: type = new SqlType(sl.IsNational ? "nvarchar" : "varchar", Math.Max(1, sl.Value.Length)); return sl.Value;
            }
            var tr = new Translator(this);
            var x = tr.Expr(e, new Scope(null));
            type = x.Type;
            return Scalar("SELECT " + x.Sql, tr.Params);
        }

        bool Test(BooleanExpression b)
        {
            var tr = new Translator(this);
            string sql = tr.Bool(b, new Scope(null));
            var v = Scalar($"SELECT CASE WHEN {sql} THEN 1 ELSE 0 END", tr.Params);
            return v is long l && l == 1;
        }

        // ---------------- SQLite access ----------------

        SqliteCommand Command(string sql, Dictionary<string, object> pars)
        {
            var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            cmd.CommandTimeout = 600;
            if (pars != null)
                foreach (var kv in pars) cmd.Parameters.AddWithValue(kv.Key, kv.Value ?? DBNull.Value);
            return cmd;
        }

        public int Exec(string sql, Dictionary<string, object> pars = null)
        {
            using var cmd = Command(sql, pars);
            return cmd.ExecuteNonQuery();
        }

        public object Scalar(string sql, Dictionary<string, object> pars = null)
        {
            PendingError = null;
            using var cmd = Command(sql, pars);
            try
            {
                var v = cmd.ExecuteScalar();
                return v ?? DBNull.Value;
            }
            catch (SqliteException) when (PendingError != null) { var p = PendingError; PendingError = null; throw p; }
        }

        public (List<string> names, List<object[]> rows) Query(string sql, Dictionary<string, object> pars, int expected = -1)
        {
            PendingError = null;
            using var cmd = Command(sql, pars);
            try
            {
                using var r = cmd.ExecuteReader();
                var names = new List<string>();
                for (int i = 0; i < r.FieldCount; i++) names.Add(r.GetName(i));
                var rows = new List<object[]>();
                while (r.Read())
                {
                    var vals = new object[r.FieldCount];
                    r.GetValues(vals);
                    rows.Add(vals);
                }
                return (names, rows);
            }
            catch (SqliteException) when (PendingError != null) { var p = PendingError; PendingError = null; throw p; }
        }

        long Changes() => (long)Scalar("SELECT changes()");

        // ---------------- results ----------------

        /// <summary>Completes unknown column types from the values and sends the rows (or keeps them for INSERT ... EXEC).</summary>
        void SendResult(List<Column> cols, List<object[]> rows)
        {
            for (int i = 0; i < cols.Count; i++)
            {
                var t = cols[i].Type;
                if (t == null)
                {
                    foreach (var r in rows)
                    {
                        var vt = SqlType.OfValue(r[i]);
                        if (vt == null) continue;
                        if (t == null || t.Name == "int" && vt.Name == "bigint") t = vt;
                        else if (t.Name != vt.Name && !(t.Name == "bigint" && vt.Name == "int")) { t = t.IsNumeric && vt.IsNumeric ? SqlType.Float : SqlType.NVarCharMax; }
                    }
                    t ??= SqlType.Int;
                }
                if (t.IsString && t.Length >= 0)
                {
                    int max = rows.Count == 0 ? 0 : rows.Max(r => r[i] is string s ? s.Length : r[i] is DBNull ? 0 : 30);
                    if (max > (t.Length == 0 ? 4000 : t.Length)) t = new SqlType(t.Name, max > 4000 ? -1 : 4000);
                    else if (t.Length > 4000) t = new SqlType(t.Name, -1);
                }
                if (t.IsBinary && t.Length >= 0)
                {
                    int max = rows.Count == 0 ? 0 : rows.Max(r => r[i] is byte[] b ? b.Length : 0);
                    if (max > t.Length) t = new SqlType("varbinary", -1);
                }
                if (t.Name is "xml" or "sql_variant") t = SqlType.NVarCharMax;
                if (t.Name == "sysname") t = new SqlType("nvarchar", 128);
                cols[i] = new Column(cols[i].Name, t) { Identity = cols[i].Identity };
            }
            if (capture != null) { capture.Add((cols, rows)); return; }
            // Conversion errors are raised before any row is sent, as SQL Server raises them while reading.
            var converted = rows.Select(r => r.Select((v, i) => ToWire(v, cols[i].Type)).ToArray()).ToList();
            w.WriteColMetadata(cols);
            foreach (var r in converted) w.WriteRow(cols, r);
        }

        static object ToWire(object v, SqlType t)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            if (t.IsDateLike && v is string s && !SqlType.TryParseDateTime(s, out _))
                throw new TsqlError(241, "Conversion failed when converting date and/or time from character string.");
            if (t.IsNumeric && v is string) return SqlType.Convert(v, t);
            return v;
        }

        // ---------------- SELECT ----------------

        void ExecSelect(SelectStatement s)
        {
            var tr = new Translator(this);
            var qs = FirstSpec(s.QueryExpression);
            bool assigns = qs != null && qs.SelectElements.Any(e => e is SelectSetVariable);
            if (assigns)
            {
                var targets = qs.SelectElements.OfType<SelectSetVariable>().Select(v => v.Variable.Name).ToList();
                var read = new VariableCollector();
                foreach (var v in qs.SelectElements.OfType<SelectSetVariable>()) v.Expression.Accept(read);
                if (read.Names.Overlaps(targets))
                {
                    // A variable read while assigned (@s = @s + x) takes each row's value in turn, so SQLite sets it row by row.
                    tr.AssignTargets = new HashSet<string>(targets, StringComparer.OrdinalIgnoreCase);
                    int n = Query(tr.Select(s, null, out _), tr.Params).rows.Count;
                    Cleanup(tr);
                    rowCount = n;
                }
                else
                {
                    tr.AssignAsValues = true;
                    var (_, rows) = Query(tr.Select(s, null, out var vcols), tr.Params);
                    Cleanup(tr);
                    if (rows.Count > 0)
                        for (int i = 0; i < targets.Count; i++) Assign(targets[i], rows[rows.Count - 1][i], vcols[i].Type);
                    rowCount = rows.Count;
                }
                Done(0xC1, rowCount);
                return;
            }
            if (s.Into != null) { SelectInto(s, tr); return; }
            string q = tr.Select(s, null, out var cols);
            var res = Query(q, tr.Params);
            Cleanup(tr);
            SendResult(cols, res.rows);
            rowCount = res.rows.Count;
            Done(0xC1, rowCount);
        }

        void Cleanup(Translator tr)
        {
            foreach (var t in tr.Cleanup) { try { Exec($"DROP TABLE IF EXISTS {t}"); } catch (SqliteException) { } }
            tr.Cleanup.Clear();
        }

        static QuerySpecification FirstSpec(QueryExpression q) => q switch
        {
            QuerySpecification qs => qs,
            QueryParenthesisExpression p => FirstSpec(p.QueryExpression),
            BinaryQueryExpression b => FirstSpec(b.FirstQueryExpression),
            _ => null
        };

        void SelectInto(SelectStatement s, Translator tr)
        {
            string q = tr.Select(s, null, out var cols);
            var res = Query(q, tr.Params);
            Cleanup(tr);
            var target = s.Into;
            var (schema, name) = TargetName(target);
            if (LoadTable(schema, name) != null) throw new TsqlError(2714, $"There is already an object named '{name}' in the database.");
            for (int i = 0; i < cols.Count; i++)
                if (cols[i].Type == null) cols[i] = new Column(cols[i].Name, res.rows.Select(r => SqlType.OfValue(r[i])).FirstOrDefault(t => t != null) ?? SqlType.NVarChar);
            string ddl = string.Join(", ", cols.Select((c, i) => $"{Translator.Q(c.Name.Length > 0 ? c.Name : "__c" + i)} {ColumnDecl(c.Type)}"));
            Exec($"CREATE TABLE {Translator.Q(schema)}.{Translator.Q(name)} ({ddl})");
            if (schema == "temp" && frame.InProc) frame.TempObjects.Add("temp." + Translator.Q(name));
            InsertRows(LoadTable(schema, name), cols.Select((c, i) => c.Name.Length > 0 ? c.Name : "__c" + i).ToList(), cols, res.rows);
            rowCount = res.rows.Count;
            Done(0xC1, rowCount);
        }

        void InsertRows(TableInfo t, List<string> colNames, List<Column> srcCols, List<object[]> rows)
        {
            if (rows.Count == 0) return;
            var targets = colNames.Select(n => t.Cols.FirstOrDefault(c => string.Equals(c.Name, n, StringComparison.OrdinalIgnoreCase))
                ?? throw new TsqlError(207, $"Invalid column name '{n}'.")).ToList();
            string sql = $"INSERT INTO {t.SqlRef} ({string.Join(", ", targets.Select(c => Translator.Q(c.Name)))}) VALUES ({string.Join(", ", targets.Select((c, i) => "@v" + i))})";
            using var cmd = Command(sql, null);
            var ps = targets.Select((c, i) => cmd.Parameters.Add(new SqliteParameter("@v" + i, DBNull.Value))).ToList();
            foreach (var r in rows)
            {
                for (int i = 0; i < targets.Count; i++) ps[i].Value = Functions.Fit(SqlType.Convert(r[i], targets[i].Type, srcCols?[i].Type), targets[i].Type);
                cmd.ExecuteNonQuery();
            }
            if (t.HasIdentity) SetIdentity((long)Scalar("SELECT last_insert_rowid()"));
        }

        void SetIdentity(long id)
        {
            identity = id;
            frame.ScopeIdentity = id;
        }

        // ---------------- INSERT / UPDATE / DELETE ----------------

        (TableInfo table, string alias) Target(TableReference tr)
        {
            switch (tr)
            {
                case NamedTableReference nt: return (ResolveTable(nt.SchemaObject), nt.Alias?.Value ?? nt.SchemaObject.BaseIdentifier.Value);
                case VariableTableReference vt: return (TableVariable(vt.Variable.Name), vt.Alias?.Value ?? vt.Variable.Name);
            }
            throw new TsqlError(102, "Incorrect syntax near '" + tr.GetType().Name + "'.");
        }

        void ExecInsert(InsertStatement st)
        {
            var spec = st.InsertSpecification;
            var (t, _) = Target(spec.Target);
            var tr = new Translator(this);
            string with = tr.With(st.WithCtesAndXmlNamespaces, null);
            List<ColumnInfo> cols = spec.Columns.Count > 0
                ? spec.Columns.Select(c =>
                {
                    string n = c.MultiPartIdentifier.Identifiers.Last().Value;
                    return t.Cols.FirstOrDefault(x => string.Equals(x.Name, n, StringComparison.OrdinalIgnoreCase)) ?? throw new TsqlError(207, $"Invalid column name '{n}'.");
                }).ToList()
                : t.Cols.Where(c => !c.Identity).ToList();
            if (cols.Any(c => c.Identity) && !identityInsert.Contains(t.Name))
                throw new TsqlError(544, $"Cannot insert explicit value for identity column in table '{t.Name}' when IDENTITY_INSERT is set to OFF.");
            string colList = string.Join(", ", cols.Select(c => Translator.Q(c.Name)));
            string sql;
            switch (spec.InsertSource)
            {
                case ValuesInsertSource vs when vs.IsDefaultValues:
                    sql = $"INSERT INTO {t.SqlRef} DEFAULT VALUES";
                    break;
                case ValuesInsertSource vs:
                {
                    var rows = new List<string>();
                    foreach (var row in vs.RowValues)
                    {
                        if (row.ColumnValues.Count != cols.Count)
                            throw new TsqlError(row.ColumnValues.Count > cols.Count ? 110 : 109,
                                row.ColumnValues.Count > cols.Count ? "There are more columns in the INSERT statement than values specified in the VALUES clause. The number of values in the VALUES clause must match the number of columns specified in the INSERT statement."
                                : "There are fewer columns in the INSERT statement than values specified in the VALUES clause. The number of values in the VALUES clause must match the number of columns specified in the INSERT statement.", 15);
                        rows.Add("(" + string.Join(", ", row.ColumnValues.Select((v, i) =>
                            v is DefaultLiteral ? (cols[i].Default ?? "NULL") : tr.Store(tr.Expr(v, new Scope(null)), cols[i].Type))) + ")");
                    }
                    sql = $"{with}INSERT INTO {t.SqlRef} ({colList}) VALUES {string.Join(", ", rows)}";
                    break;
                }
                case SelectInsertSource ss:
                {
                    var rename = cols.Select((c, i) => new Identifier { Value = "__c" + i }).ToList();
                    string q = tr.Query(ss.Select, null, out var qcols, rename);
                    if (qcols.Count != cols.Count) throw new TsqlError(120, "The select list for the INSERT statement contains fewer items than the insert list. The number of SELECT values must match the number of INSERT columns.", 15);
                    bool conv = qcols.Select((c, i) => Translator.NeedsConvert(c.Type, cols[i].Type) || Translator.Bounded(cols[i].Type)).Any(x => x);
                    if (conv)
                        q = "SELECT " + string.Join(", ", qcols.Select((c, i) => tr.Store(new Ex($"[__s].[__c{i}]", c.Type), cols[i].Type))) + $" FROM ({q}) AS [__s]";
                    else q = $"SELECT * FROM ({q})";
                    sql = $"{with}INSERT INTO {t.SqlRef} ({colList}) {q}";
                    break;
                }
                case ExecuteInsertSource es:
                {
                    var results = CaptureExecute(es.Execute);
                    long n = 0;
                    foreach (var (rcols, rrows) in results)
                    {
                        InsertRows(t, cols.Select(c => c.Name).ToList(), rcols, rrows);
                        n += rrows.Count;
                    }
                    rowCount = n;
                    Done(0xC3, n);
                    return;
                }
                default: throw new TsqlError(102, "Incorrect syntax near 'INSERT'.");
            }
            var outClause = spec.OutputClause?.SelectColumns ?? spec.OutputIntoClause?.SelectColumns;
            if (outClause != null)
            {
                var (returning, rcols) = Returning(outClause, t, tr, "inserted");
                var res = Query(sql + " RETURNING " + returning, tr.Params);
                Cleanup(tr);
                rowCount = res.rows.Count;
                if (t.HasIdentity && res.rows.Count > 0) SetIdentity((long)Scalar("SELECT last_insert_rowid()"));
                OutputRows(spec.OutputClause != null, spec.OutputIntoClause, rcols, res.rows);
                Done(0xC3, rowCount);
                return;
            }
            Exec(sql, tr.Params);
            rowCount = Changes();
            Cleanup(tr);
            if (t.HasIdentity && rowCount > 0) SetIdentity((long)Scalar("SELECT last_insert_rowid()"));
            Done(0xC3, rowCount);
        }

        (string, List<Column>) Returning(IList<SelectElement> els, TableInfo t, Translator tr, string pseudo)
        {
            var items = new List<string>(); var cols = new List<Column>();
            var scope = new Scope(null);
            scope.Sources.Add(new Source { Alias = pseudo, Cols = t.Cols.Select(c => new Column(c.Name, c.Type)).ToList() });
            foreach (var el in els)
            {
                if (el is SelectStarExpression)
                {
                    foreach (var c in t.Cols) { items.Add(Translator.Q(c.Name)); cols.Add(new Column(c.Name, c.Type)); }
                    continue;
                }
                var se = (SelectScalarExpression)el;
                var x = tr.Expr(se.Expression, scope);
                string sql = x.Sql.Replace($"[{pseudo}].", "", StringComparison.OrdinalIgnoreCase);
                items.Add(sql);
                string name = se.ColumnName?.Value ?? (se.Expression as ColumnReferenceExpression)?.MultiPartIdentifier.Identifiers.Last().Value ?? "";
                cols.Add(new Column(name, x.Type));
            }
            return (string.Join(", ", items), cols);
        }

        void OutputRows(bool toClient, OutputIntoClause into, List<Column> cols, List<object[]> rows)
        {
            if (into != null)
            {
                var (t, _) = Target(into.IntoTable);
                var names = into.IntoTableColumns.Count > 0 ? into.IntoTableColumns.Select(c => c.MultiPartIdentifier.Identifiers.Last().Value).ToList()
                    : t.Cols.Where(c => !c.Identity).Select(c => c.Name).ToList();
                InsertRows(t, names, cols, rows);
            }
            if (toClient) SendResult(cols, rows);
        }

        void ExecUpdate(UpdateStatement st)
        {
            var spec = st.UpdateSpecification;
            // UPDATE with OUTPUT or OUTPUT INTO is refused with error 40000, though SQL Server
            // runs it.
            if (spec.OutputClause != null || spec.OutputIntoClause != null)
                throw new TsqlError(40000, "The SQL Server stand-in does not run UPDATE statements with an OUTPUT clause.");
            var tr = new Translator(this);
            string with = tr.With(st.WithCtesAndXmlNamespaces, null);
            var scope = new Scope(null);
            TableInfo t; string alias, from = null;
            if (spec.FromClause != null)
            {
                from = string.Join(", ", spec.FromClause.TableReferences.Select(x => tr.TableRef(x, scope)));
                (t, alias) = FromTarget(spec.Target, scope);
            }
            else
            {
                (t, alias) = Target(spec.Target);
                scope.Sources.Add(new Source { Alias = alias, Cols = t.Cols.Select(c => new Column(c.Name, c.Type)).ToList() });
            }
            var sets = new List<(ColumnInfo col, string expr)>();
            var varSets = new List<AssignmentSetClause>();
            foreach (var sc in spec.SetClauses)
            {
                if (sc is not AssignmentSetClause a) throw new TsqlError(102, "Incorrect syntax near 'SET'.");
                if (a.Column == null) { varSets.Add(a); continue; }
                string n = a.Column.MultiPartIdentifier.Identifiers.Last().Value;
                var col = t.Cols.FirstOrDefault(c => string.Equals(c.Name, n, StringComparison.OrdinalIgnoreCase)) ?? throw new TsqlError(207, $"Invalid column name '{n}'.");
                if (col.Identity) throw new TsqlError(8102, $"Cannot update identity column '{col.Name}'.");
                Ex x;
                if (a.AssignmentKind != AssignmentKind.Equals)
                {
                    var op = a.AssignmentKind switch
                    {
                        AssignmentKind.AddEquals => BinaryExpressionType.Add, AssignmentKind.SubtractEquals => BinaryExpressionType.Subtract,
                        AssignmentKind.MultiplyEquals => BinaryExpressionType.Multiply, AssignmentKind.DivideEquals => BinaryExpressionType.Divide,
                        _ => BinaryExpressionType.Modulo
                    };
                    x = tr.Expr(new BinaryExpression { FirstExpression = a.Column, SecondExpression = a.NewValue, BinaryExpressionType = op }, scope);
                }
                else x = tr.Expr(a.NewValue, scope);
                if (a.Variable != null) varSets.Add(a);
                sets.Add((col, x.Sql == "DEFAULT" ? (col.Default ?? "NULL") : tr.Store(x, col.Type)));
            }
            // An UPDATE whose SET assigns a variable (SET @v = col or @v = col = expr) is refused
            // here, while SQL Server runs it.
            if (varSets.Count > 0) throw new TsqlError(40000, "The SQL Server stand-in does not run UPDATE statements that set variables.");
            string where = spec.WhereClause?.SearchCondition != null ? tr.Bool(spec.WhereClause.SearchCondition, scope) : null;
            string top = spec.TopRowFilter != null ? " LIMIT " + tr.Expr(spec.TopRowFilter.Expression, scope).Sql : "";
            string sql;
            string setList = string.Join(", ", sets.Select(x => $"{Translator.Q(x.col.Name)} = {x.expr}"));
            if (from == null && top.Length == 0)
                sql = $"{with}UPDATE {t.SqlRef} AS {Translator.Q(alias)} SET {setList}{(where != null ? " WHERE " + where : "")}";
            else if (from == null)
                sql = $"{with}UPDATE {t.SqlRef} AS {Translator.Q(alias)} SET {setList} WHERE rowid IN (SELECT rowid FROM {t.SqlRef} AS {Translator.Q(alias)}{(where != null ? " WHERE " + where : "")}{top})";
            else
            {
                string filter = (where != null ? $"({where}) AND " : "") + $"{Translator.Q(alias)}.rowid = [__u].rowid";
                string cols = string.Join(", ", sets.Select(x => Translator.Q(x.col.Name)));
                string vals = string.Join(", ", sets.Select(x => x.expr));
                sql = $"{with}UPDATE {t.SqlRef} AS [__u] SET ({cols}) = (SELECT {vals} FROM {from} WHERE {filter} LIMIT 1) " +
                      $"WHERE [__u].rowid IN (SELECT {Translator.Q(alias)}.rowid FROM {from}{(where != null ? " WHERE " + where : "")}{top})";
                if (sets.Count == 1) sql = sql.Replace($"SET ({cols}) =", $"SET {cols} =");
            }
            Exec(sql, tr.Params);
            rowCount = Changes();
            Cleanup(tr);
            Done(0xC5, rowCount);
        }

        (TableInfo, string) FromTarget(TableReference target, Scope scope)
        {
            var nt = target as NamedTableReference;
            string name = nt?.SchemaObject.BaseIdentifier.Value ?? (target as VariableTableReference)?.Variable.Name;
            // The target may name an alias of the FROM clause: the table it stands for is updated.
            var src = scope.Sources.FirstOrDefault(x => string.Equals(x.Alias, name, StringComparison.OrdinalIgnoreCase));
            if (src?.Table != null && nt != null && nt.SchemaObject.SchemaIdentifier == null) return (src.Table, name);
            if (src != null && target is VariableTableReference vt) return (TableVariable(vt.Variable.Name), name);
            var (t, alias) = Target(target);
            if (!scope.Sources.Any(x => string.Equals(x.Alias, alias, StringComparison.OrdinalIgnoreCase)))
            {
                // The target names a table that the FROM clause gives another alias.
                var same = scope.Sources.Where(x => x.Table != null && x.Table.Schema == t.Schema && string.Equals(x.Table.Name, t.Name, StringComparison.OrdinalIgnoreCase)).ToList();
                if (same.Count != 1) throw new TsqlError(4104, $"The multi-part identifier \"{alias}\" could not be bound.");
                return (t, same[0].Alias);
            }
            return (t, alias);
        }

        void ExecDelete(DeleteStatement st)
        {
            var spec = st.DeleteSpecification;
            var tr = new Translator(this);
            string with = tr.With(st.WithCtesAndXmlNamespaces, null);
            var scope = new Scope(null);
            TableInfo t; string alias, from = null;
            if (spec.FromClause != null)
            {
                from = string.Join(", ", spec.FromClause.TableReferences.Select(x => tr.TableRef(x, scope)));
                (t, alias) = FromTarget(spec.Target, scope);
            }
            else
            {
                (t, alias) = Target(spec.Target);
                scope.Sources.Add(new Source { Alias = alias, Cols = t.Cols.Select(c => new Column(c.Name, c.Type)).ToList() });
            }
            string where = spec.WhereClause?.SearchCondition != null ? tr.Bool(spec.WhereClause.SearchCondition, scope) : null;
            string top = spec.TopRowFilter != null ? " LIMIT " + tr.Expr(spec.TopRowFilter.Expression, scope).Sql : "";
            string sql;
            if (from == null && top.Length == 0)
                sql = $"{with}DELETE FROM {t.SqlRef} AS {Translator.Q(alias)}{(where != null ? " WHERE " + where : "")}";
            else if (from == null)
                sql = $"{with}DELETE FROM {t.SqlRef} WHERE rowid IN (SELECT rowid FROM {t.SqlRef} AS {Translator.Q(alias)}{(where != null ? " WHERE " + where : "")}{top})";
            else
                sql = $"{with}DELETE FROM {t.SqlRef} WHERE rowid IN (SELECT {Translator.Q(alias)}.rowid FROM {from}{(where != null ? " WHERE " + where : "")}{top})";
            var outClause = spec.OutputClause?.SelectColumns ?? spec.OutputIntoClause?.SelectColumns;
            if (outClause != null)
            {
                var (returning, rcols) = Returning(outClause, t, tr, "deleted");
                var res = Query(sql + " RETURNING " + returning, tr.Params);
                Cleanup(tr);
                rowCount = res.rows.Count;
                OutputRows(spec.OutputClause != null, spec.OutputIntoClause, rcols, res.rows);
                Done(0xC4, rowCount);
                return;
            }
            Exec(sql, tr.Params);
            rowCount = Changes();
            Cleanup(tr);
            Done(0xC4, rowCount);
        }

        // ---------------- EXEC ----------------

        public sealed class ProcArg
        {
            public string Name;
            public object Value;
            public SqlType Type;
            public bool Output;
            public string OutVariable;
            public bool IsDefault;
        }

        List<(List<Column>, List<object[]>)> CaptureExecute(ExecuteSpecification spec)
        {
            var prev = capture;
            capture = new List<(List<Column>, List<object[]>)>();
            try { ExecExecute(spec); return capture; }
            finally { capture = prev; }
        }

        void ExecExecute(ExecuteSpecification spec)
        {
            switch (spec.ExecutableEntity)
            {
                case ExecutableStringList sl:
                {
                    string sql = string.Concat(sl.Strings.Select(x => SqlType.ToText(Eval(x, out _)) ?? ""));
                    var script = server.ParseCached(sql);
                    var f = NewFrame(frame.Database, frame.InProc);
                    var prev = frame; frame = f;
                    string prevText = batchText;
                    try { foreach (var b in script.Batches) ExecList(b.Statements, sql); }
                    finally { EndFrame(f); frame = prev; batchText = prevText; }
                    return;
                }
                case ExecutableProcedureReference pr:
                {
                    string name;
                    if (pr.ProcedureReference.ProcedureVariable != null) name = SqlType.ToText(GetVariable(pr.ProcedureReference.ProcedureVariable.Name).Value);
                    else name = string.Join(".", pr.ProcedureReference.ProcedureReference.Name.Identifiers.Select(i => i.Value));
                    var args = new List<ProcArg>();
                    foreach (var p in pr.Parameters)
                    {
                        var a = new ProcArg { Name = p.Variable?.Name, Output = p.IsOutput };
                        if (p.ParameterValue is DefaultLiteral) a.IsDefault = true;
                        else if (p.ParameterValue is ColumnReferenceExpression cr && cr.MultiPartIdentifier?.Count == 1)
                        { a.Value = cr.MultiPartIdentifier.Identifiers[0].Value; a.Type = SqlType.NVarChar; }
                        else { a.Value = Eval(p.ParameterValue, out var t); a.Type = t; }
                        if (p.IsOutput && p.ParameterValue is VariableReference vr) a.OutVariable = vr.Name;
                        args.Add(a);
                    }
                    int ret = CallProcedure(name, args);
                    foreach (var a in args) if (a.OutVariable != null) Assign(a.OutVariable, a.Value, a.Type);
                    if (spec.Variable != null) Assign(spec.Variable.Name, (long)ret, SqlType.Int);
                    return;
                }
            }
            throw new TsqlError(102, "Incorrect syntax near 'EXEC'.");
        }

        /// <summary>Runs a stored procedure (or one of the system procedures the code calls); returns its return status.</summary>
        public int CallProcedure(string name, List<ProcArg> args, bool fromRpc = false)
        {
            var parts = name.Split('.');
            string baseName = parts.Last().Trim('[', ']');
            // Only sp_executesql, sp_rename and sp_helptext are built in. Any other sp_ name is
            // looked up as a user procedure, so a system procedure that SQL Server provides ends
            // in error 2812 unless one of that name was created.
            if (baseName.StartsWith("sp_", StringComparison.OrdinalIgnoreCase) && SystemProcedure(baseName.ToLowerInvariant(), args, out int sret)) return sret;
            string db = parts.Length >= 3 && parts[0].Length > 0 ? parts[0].Trim('[', ']') : frame.Database;
            var m = FindModule(db, baseName, "P");
            if (m == null) throw new TsqlError(2812, $"Could not find stored procedure '{name}'.");
            var body = (ProcedureStatementBody)ModuleStatement(m.Value.definition);
            var f = NewFrame(m.Value.db, true);
            f.ProcName = baseName;
            BindParameters(f, body.Parameters, args, baseName, true);
            var prev = frame; frame = f;
            string prevText = batchText;
            try
            {
                ExecList(body.StatementList?.Statements ?? new List<TSqlStatement>(), m.Value.definition);
                for (int i = 0; i < args.Count; i++)
                {
                    if (!args[i].Output) continue;
                    var pname = args[i].Name ?? (i < body.Parameters.Count ? body.Parameters[i].VariableName.Value : null);
                    if (pname != null && f.Vars.TryGetValue(pname, out var v)) { args[i].Value = v.Value; args[i].Type ??= v.Type; }
                }
                return Convert.ToInt32(SqlType.Convert(f.ReturnValue, SqlType.Int));
            }
            finally
            {
                EndFrame(f);
                frame = prev; batchText = prevText;
                if (capture == null && !fromRpc) Done(0, 0, false);
            }
        }

        void BindParameters(Frame f, IList<ProcedureParameter> pars, List<ProcArg> args, string owner, bool isProc)
        {
            var given = new Dictionary<string, ProcArg>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < args.Count; i++)
            {
                if (args[i].Name != null)
                {
                    if (!pars.Any(p => string.Equals(p.VariableName.Value, args[i].Name, StringComparison.OrdinalIgnoreCase)))
                        throw new TsqlError(8145, $"{args[i].Name} is not a parameter for procedure {owner}.");
                    given[args[i].Name] = args[i];
                }
                else
                {
                    if (i >= pars.Count) throw new TsqlError(8144, $"Procedure or function {owner} has too many arguments specified.");
                    given[pars[i].VariableName.Value] = args[i];
                }
            }
            foreach (var p in pars)
            {
                string pn = p.VariableName.Value;
                var type = SqlType.From(p.DataType);
                var v = new Variable { Type = type };
                if (given.TryGetValue(pn, out var a) && !a.IsDefault)
                    v.Value = SqlType.Convert(a.Value, type, a.Type);
                else if (p.Value != null)
                {
                    var prev = frame; frame = f;
                    try { v.Value = SqlType.Convert(Eval(p.Value, out var dt), type, dt); } finally { frame = prev; }
                }
                else if (isProc && !(a?.Output ?? false))
                    throw new TsqlError(201, $"Procedure or function '{owner}' expects parameter '{pn}', which was not supplied.");
                f.Vars[pn] = v;
            }
        }

        bool SystemProcedure(string name, List<ProcArg> args, out int ret)
        {
            ret = 0;
            switch (name)
            {
                case "sp_executesql":
                {
                    var pars = new List<TdsReader.Param>();
                    foreach (var a in args) pars.Add(new TdsReader.Param { Name = a.Name, Value = a.Value, Type = a.Type ?? SqlType.NVarChar, Output = a.Output });
                    var f = NewFrame(frame.Database, true);
                    var prev = frame; frame = f;
                    try
                    {
                        string sql = args.Count > 0 ? SqlType.ToText(args[0].Value) : "";
                        // Named arguments become variables with the type they were passed with.
                        // The parameter definition in the second argument is not read, so SQL
                        // Server's check of arguments against it does not happen.
                        for (int i = 2; i < args.Count; i++)
                            if (args[i].Name != null) f.Vars[args[i].Name] = new Variable { Type = args[i].Type, Value = SqlType.Normalize(args[i].Value) };
                        var script = server.ParseCached(sql);
                        foreach (var b in script.Batches) ExecList(b.Statements, sql);
                        for (int i = 2; i < args.Count; i++) if (args[i].Output && args[i].Name != null) args[i].Value = f.Vars[args[i].Name].Value;
                    }
                    finally { EndFrame(f); frame = prev; }
                    return true;
                }
                case "sp_rename":
                {
                    string obj = SqlType.ToText(args[0].Value), newName = SqlType.ToText(args[1].Value);
                    string kind = args.Count > 2 ? SqlType.ToText(args[2].Value)?.ToUpperInvariant() : null;
                    var parts = obj.Split('.').Select(p => p.Trim('[', ']')).ToArray();
                    if (kind == "COLUMN")
                    {
                        var t = LoadTable(frame.Schema, parts[parts.Length - 2]) ?? throw new TsqlError(15248, $"Either the parameter @objname is ambiguous or the claimed @objtype (COLUMN) is wrong.");
                        Exec($"ALTER TABLE {t.SqlRef} RENAME COLUMN {Translator.Q(parts.Last())} TO {Translator.Q(newName)}");
                    }
                    else
                    {
                        // The OBJECT case runs ALTER TABLE ... RENAME on what LoadTable finds as a
                        // table. SQL Server's sp_rename also renames procedures and functions.
                        var t = LoadTable(frame.Schema, parts.Last()) ?? throw new TsqlError(15248, "Either the parameter @objname is ambiguous or the claimed @objtype (OBJECT) is wrong.");
                        Exec($"ALTER TABLE {t.SqlRef} RENAME TO {Translator.Q(newName)}");
                    }
                    if (capture == null) w.WriteMessage(false, 15477, 1, 10, "Caution: Changing any part of an object name could break scripts and stored procedures.", "sp_rename", 1);
                    return true;
                }
                case "sp_helptext":
                {
                    string obj = SqlType.ToText(args[0].Value).Split('.').Last().Trim('[', ']');
                    var m = FindModule(frame.Database, obj, null) ?? throw new TsqlError(15009, $"The object '{obj}' does not exist in database '{frame.Database}' or is invalid for this operation.");
                    var rows = m.definition.Split('\n').Select(l => new object[] { l + "\n" }).ToList();
                    SendResult(new List<Column> { new Column("Text", SqlType.NVarChar) }, rows);
                    return true;
                }
            }
            return false;
        }

        // ---------------- modules ----------------

        TSqlStatement ModuleStatement(string definition)
        {
            var script = (TSqlScript)server.ParseModule(definition);
            return script.Batches[0].Statements[0];
        }

        void DefineModule(TSqlStatement st, SchemaObjectName name, string type)
        {
            string db = name.DatabaseIdentifier?.Value ?? frame.Database;
            string schema = SchemaFor(db);
            string n = name.BaseIdentifier.Value;
            string text = batchText.Substring(st.StartOffset, st.FragmentLength);
            bool exists = FindModule(db, n, null) != null;
            bool isAlter = st is AlterProcedureStatement or AlterFunctionStatement or AlterViewStatement or AlterTriggerStatement;
            bool createOrAlter = st is CreateOrAlterProcedureStatement or CreateOrAlterFunctionStatement or CreateOrAlterViewStatement or CreateOrAlterTriggerStatement;
            if (isAlter && !exists) throw new TsqlError(208, $"Invalid object name '{n}'.");
            if (!isAlter && !createOrAlter && (exists || LoadTable(schema, n) != null))
                throw new TsqlError(2714, $"There is already an object named '{n}' in the database.");
            // Parsed now so that a definition that does not parse is refused as SQL Server refuses it.
            server.ParseModule(text);
            Exec($"INSERT INTO {Translator.Q(schema)}.__modules(name, type, definition, create_date) VALUES (@n, @t, @d, @c) " +
                 "ON CONFLICT(name) DO UPDATE SET type = excluded.type, definition = excluded.definition",
                new Dictionary<string, object> { ["@n"] = n, ["@t"] = type, ["@d"] = text, ["@c"] = SqlType.DateTimeText(DateTime.Now) });
            server.ModulesChanged();
        }

        void DropModules(DropObjectsStatement s, string what, params string[] types)
        {
            foreach (var o in s.Objects)
            {
                string db = o.DatabaseIdentifier?.Value ?? frame.Database;
                var m = FindModule(db, o.BaseIdentifier.Value, null);
                if (m == null || !types.Contains(m.Value.type))
                {
                    if (s.IsIfExists) continue;
                    throw new TsqlError(3701, $"Cannot drop the {what} '{string.Join(".", o.Identifiers.Select(i => i.Value))}', because it does not exist or you do not have permission.", 11);
                }
                Exec($"DELETE FROM {Translator.Q(SchemaFor(db))}.__modules WHERE name = @n", new Dictionary<string, object> { ["@n"] = o.BaseIdentifier.Value });
                server.ModulesChanged();
            }
        }

        readonly Dictionary<string, (string db, string type, string definition)?> moduleCache = new Dictionary<string, (string, string, string)?>(StringComparer.OrdinalIgnoreCase);
        int moduleCacheVersion = -1;

        public (string db, string type, string definition)? FindModule(string db, string name, string type)
        {
            if (moduleCacheVersion != server.ModuleVersion) { moduleCache.Clear(); moduleCacheVersion = server.ModuleVersion; }
            string key = (db ?? Database) + "\u0001" + name;
            if (!moduleCache.TryGetValue(key, out var found)) moduleCache[key] = found = LoadModule(db, name);
            return found == null || type != null && found.Value.type != type ? null : found;
        }

        (string db, string type, string definition)? LoadModule(string db, string name)
        {
            string schema = SchemaFor(db);
            var r = Query($"SELECT type, definition FROM {Translator.Q(schema)}.__modules WHERE name = @n", new Dictionary<string, object> { ["@n"] = name });
            if (r.rows.Count == 0) return null;
            return (schema == "main" ? Database : server.FindDatabase(db) ?? db, (string)r.rows[0][0], (string)r.rows[0][1]);
        }

        // ---------------- functions ----------------

        public sealed class ScalarFunction
        {
            public string Key;
            public SqlType ReturnType;
        }

        public ScalarFunction FindScalarFunction(string qualifier, string name)
        {
            var parts = qualifier?.Split('.') ?? new string[0];
            string db = parts.Length >= 3 ? parts[0] : frame.Database;
            var m = FindModule(db, name, null);
            if (m == null || m.Value.type != "FN")
            {
                if (qualifier == null) throw new TsqlError(195, $"'{name}' is not a recognized built-in function name.", 15);
                throw new TsqlError(4121, $"Cannot find either column \"{parts.Last()}\" or the user-defined function or aggregate \"{qualifier}\", or the name is ambiguous.");
            }
            var body = (FunctionStatementBody)ModuleStatement(m.Value.definition);
            return new ScalarFunction { Key = m.Value.db + "." + name, ReturnType = SqlType.From(((ScalarFunctionReturnType)body.ReturnType).DataType) };
        }

        Action<ScalarExpression> frameFunctionReturn;

        /// <summary>Runs a scalar user function (called from SQLite while a statement runs).</summary>
        public object CallScalarFunction(string key, object[] args)
        {
            int dot = key.LastIndexOf('.');
            string db = key.Substring(0, dot), name = key.Substring(dot + 1);
            var m = FindModule(db, name, "FN") ?? throw new TsqlError(4121, $"Cannot find the user-defined function \"{name}\".");
            var body = (FunctionStatementBody)ModuleStatement(m.definition);
            var rt = SqlType.From(((ScalarFunctionReturnType)body.ReturnType).DataType);
            var f = NewFrame(m.db, true);
            f.ProcName = name; f.NoCount = true;
            if (args.Length != body.Parameters.Count)
                throw new TsqlError(313, $"An insufficient number of arguments were supplied for the procedure or function {name}.");
            BindParameters(f, body.Parameters, args.Select(a => new ProcArg { Value = a }).ToList(), name, false);
            var prev = frame; var prevRet = frameFunctionReturn; var prevCapture = capture; string prevText = batchText;
            frame = f;
            object result = DBNull.Value;
            frameFunctionReturn = e => result = SqlType.Convert(Eval(e, out var t), rt, t);
            capture = new List<(List<Column>, List<object[]>)>();
            try { ExecList(body.StatementList.Statements, m.definition); }
            finally { EndFrame(f); frame = prev; frameFunctionReturn = prevRet; capture = prevCapture; batchText = prevText; }
            return result;
        }

        /// <summary>Runs a table-valued function with the given arguments into a temporary table.</summary>
        TableInfo RunTableFunction(string db, string name, object[] args, SqlType[] argTypes, string into = null)
        {
            var m = FindModule(db, name, null);
            if (m == null || m.Value.type is not ("TF" or "IF")) throw new TsqlError(208, $"Invalid object name '{name}'.");
            var body = (FunctionStatementBody)ModuleStatement(m.Value.definition);
            var f = NewFrame(m.Value.db, true);
            f.ProcName = name; f.NoCount = true;
            BindParameters(f, body.Parameters, args.Select((a, i) => new ProcArg { Value = a, Type = argTypes?[i] }).ToList(), name, false);
            var prev = frame; var prevCapture = capture; var prevRet = frameFunctionReturn; string prevText = batchText;
            frame = f; capture = new List<(List<Column>, List<object[]>)>(); frameFunctionReturn = null;
            string table = into ?? $"__tvf{++uniq}";
            try
            {
                if (body.ReturnType is TableValuedFunctionReturnType tv)
                {
                    var tb = tv.DeclareTableVariableBody;
                    CreateTableFromDefinition("temp", table, tb.Definition, true);
                    f.Vars[tb.VariableName.Value] = new Variable { Table = LoadTable("temp", table) };
                    ExecList(body.StatementList.Statements, m.Value.definition);
                }
                else
                {
                    var sel = ((SelectFunctionReturnType)body.ReturnType).SelectStatement;
                    var tr = new Translator(this);
                    string q = tr.Select(sel, null, out var cols);
                    var res = Query(q, tr.Params);
                    Cleanup(tr);
                    for (int i = 0; i < cols.Count; i++)
                        if (cols[i].Type == null) cols[i] = new Column(cols[i].Name, res.rows.Select(r => SqlType.OfValue(r[i])).FirstOrDefault(t => t != null) ?? SqlType.NVarChar);
                    Exec($"CREATE TEMP TABLE {Translator.Q(table)} ({string.Join(", ", cols.Select(c => Translator.Q(c.Name) + " " + ColumnDecl(c.Type)))})");
                    InsertRows(LoadTable("temp", table), cols.Select(c => c.Name).ToList(), cols, res.rows);
                }
            }
            finally { EndFrame(f); frame = prev; capture = prevCapture; frameFunctionReturn = prevRet; batchText = prevText; }
            return LoadTable("temp", table);
        }

        public TableInfo MaterializeFunction(SchemaObjectName fn, IList<ScalarExpression> pars, Translator tr, Scope scope)
        {
            string db = fn.DatabaseIdentifier?.Value ?? frame.Database;
            var types = new SqlType[pars.Count];
            var args = pars.Select((p, i) => { var v = Eval(p, out var t); types[i] = t; return v; }).ToArray();
            var t = RunTableFunction(db, fn.BaseIdentifier.Value, args, types);
            tr.Cleanup.Add("temp." + Translator.Q(t.Name));
            return t;
        }

        /// <summary>CROSS APPLY of a table function on columns: the function runs once for each distinct argument list of the rows on its left.</summary>
        public TableInfo MaterializeApply(SchemaObjectName fn, IList<ScalarExpression> pars, Translator tr, Scope scope, string leftFrom, out List<string> argSql)
        {
            string db = fn.DatabaseIdentifier?.Value ?? frame.Database;
            var xs = pars.Select(p => tr.Expr(p, scope)).ToList();
            argSql = xs.Select(x => x.Sql).ToList();
            var distinct = Query($"SELECT DISTINCT {string.Join(", ", argSql)} FROM {leftFrom}", tr.Params).rows;
            string table = $"__tvf{++uniq}";
            TableInfo result = null;
            var all = new List<object[]>();
            List<Column> fcols = null;
            foreach (var args in distinct)
            {
                var t = RunTableFunction(db, fn.BaseIdentifier.Value, args, xs.Select(x => x.Type).ToArray());
                fcols ??= t.Cols.Select(c => new Column(c.Name, c.Type)).ToList();
                foreach (var r in Query($"SELECT * FROM {t.SqlRef}", null).rows) all.Add(args.Concat(r).ToArray());
                Exec($"DROP TABLE {t.SqlRef}");
            }
            if (fcols == null)
            {
                var m = FindModule(db, fn.BaseIdentifier.Value, null) ?? throw new TsqlError(208, $"Invalid object name '{fn.BaseIdentifier.Value}'.");
                var body = (FunctionStatementBody)ModuleStatement(m.definition);
                fcols = body.ReturnType is TableValuedFunctionReturnType tv
                    ? tv.DeclareTableVariableBody.Definition.ColumnDefinitions.Select(c => new Column(c.ColumnIdentifier.Value, SqlType.From(c.DataType))).ToList()
                    : new List<Column>();
            }
            var cols = xs.Select((x, i) => new Column("__arg" + i, x.Type)).Concat(fcols).ToList();
            Exec($"CREATE TEMP TABLE {Translator.Q(table)} ({string.Join(", ", cols.Select(c => Translator.Q(c.Name) + " " + ColumnDecl(c.Type ?? SqlType.NVarChar)))})");
            result = LoadTable("temp", table);
            InsertRows(result, cols.Select(c => c.Name).ToList(), null, all);
            tr.Cleanup.Add("temp." + Translator.Q(table));
            return result;
        }

        public TableInfo StringSplit(Ex value, Ex sep, Translator tr)
        {
            var vals = Query($"SELECT {value.Sql}, {sep.Sql}", tr.Params).rows[0];
            string table = $"__tvf{++uniq}";
            Exec($"CREATE TEMP TABLE {Translator.Q(table)} ([value] nvarchar(4000) COLLATE NOCASE)");
            var t = LoadTable("temp", table);
            if (vals[0] is not DBNull)
                InsertRows(t, new List<string> { "value" }, null, SqlType.ToText(vals[0]).Split(SqlType.ToText(vals[1])).Select(x => new object[] { x }).ToList());
            tr.Cleanup.Add("temp." + Translator.Q(table));
            return t;
        }

        // ---------------- databases ----------------

        void Use(string db)
        {
            string real = server.FindDatabase(db) ?? throw new TsqlError(911, $"Database '{db}' does not exist. Make sure that the name is entered correctly.");
            if (tranCount > 0) throw new TsqlError(226, "USE statement not allowed within multi-statement transaction.");
            string before = Database;
            Open(real);
            frame.Database = real; frame.Schema = "main";
            if (capture == null)
            {
                w.WriteEnvChange(1, real, before);
                w.WriteMessage(false, 5701, 2, 0, $"Changed database context to '{real}'.", "", frame.Line);
            }
        }

        /// <summary>The SQLite schema a database is reached by in this session: main, or an attached alias.</summary>
        public string SchemaFor(string db)
        {
            if (db == null || string.Equals(db, Database, StringComparison.OrdinalIgnoreCase)) return "main";
            if (db.Equals("tempdb", StringComparison.OrdinalIgnoreCase)) return "temp";
            if (attached.TryGetValue(db, out var alias)) return alias;
            string real = server.FindDatabase(db) ?? throw new TsqlError(911, $"Database '{db}' does not exist. Make sure that the name is entered correctly.");
            alias = "db_" + attached.Count + "_" + new string(real.Where(char.IsLetterOrDigit).ToArray());
            Exec($"ATTACH DATABASE @p AS {Translator.Q(alias)}", new Dictionary<string, object> { ["@p"] = server.PathOf(real) });
            attached[db] = alias;
            return alias;
        }

        void Backup(BackupDatabaseStatement s)
        {
            string db = s.DatabaseName.Identifier?.Value ?? SqlType.ToText(Eval(s.DatabaseName.ValueExpression, out _));
            string real = server.FindDatabase(db) ?? throw new TsqlError(911, $"Database '{db}' does not exist. Make sure that the name is entered correctly.");
            var dev = s.Devices.FirstOrDefault() ?? throw new TsqlError(3206, "No entry in sysdevices for backup device. Update sysdevices and rerun statement.");
            string path = SqlType.ToText(Eval(dev.PhysicalDevice, out _));
            // SQL Server takes a backslash as a folder separator too.
            path = System.Text.RegularExpressions.Regex.Replace(path, @"[\\/]+", "/");
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                throw new TsqlError(3201, $"Cannot open backup device '{path}'. Operating system error 3(The system cannot find the path specified.).");
            // The backup is a copy of the SQLite database file, not a SQL Server backup set, and
            // RESTORE is not among the statements this stub runs.
            using (var src = new SqliteConnection($"Data Source={server.PathOf(real)};Pooling=False"))
            using (var dst = new SqliteConnection($"Data Source={path};Pooling=False"))
            {
                src.Open(); dst.Open();
                src.BackupDatabase(dst);
            }
            // The page count is estimated from the file length, and the time and rate in the next
            // message are fixed text. SQL Server reports what it measured.
            long pages = new FileInfo(path).Length / 8192 + 1;
            if (capture == null)
            {
                w.WriteMessage(false, 4035, 1, 0, $"Processed {pages} pages for database '{real}', file '{real}' on file 1.", "", frame.Line);
                w.WriteMessage(false, 3014, 1, 0, $"BACKUP DATABASE successfully processed {pages} pages in 0.010 seconds (1.000 MB/sec).", "", frame.Line);
            }
        }
    }
}
