// Part of the SQL Server stand-in: tables and their columns, table DDL, and the sys / INFORMATION_SCHEMA views.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    public sealed class ColumnInfo
    {
        public string Name;
        public SqlType Type;
        public bool NotNull, Identity;
        public string Default;   // SQLite text of the default, or null
        public int Pk;
    }

    public sealed class TableInfo
    {
        public string Schema, Name;
        public List<ColumnInfo> Cols;
        public bool HasIdentity => Cols.Any(c => c.Identity);
        public string SqlRef => Translator.Q(Schema) + "." + Translator.Q(Name);
    }

    public sealed partial class Session
    {
        /// <summary>
        /// Strings collate NOCASE, which folds only ASCII letters, so "É" and "é" compare unequal
        /// here, while SQL Server's default case-insensitive collation treats them as equal.
        /// </summary>
        public static string ColumnDecl(SqlType t) => t.ToString().Replace("(max)", "(-1)") + (t.IsString ? " COLLATE NOCASE" : "");

        static readonly HashSet<string> Hidden = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "__modules", "__database", "sqlite_sequence" };

        public TableInfo LoadTable(string schema, string name)
        {
            var real = Query($"SELECT name, sql FROM {Translator.Q(schema)}.sqlite_master WHERE type IN ('table','view') AND name = @n COLLATE NOCASE",
                new Dictionary<string, object> { ["@n"] = name });
            if (real.rows.Count == 0 || Hidden.Contains(name)) return null;
            string actual = (string)real.rows[0][0];
            bool autoinc = real.rows[0][1] is string sql && sql.Contains("AUTOINCREMENT", StringComparison.OrdinalIgnoreCase);
            var info = Query($"PRAGMA {Translator.Q(schema)}.table_info({Translator.Q(actual)})", null);
            var cols = info.rows.Select(r => new ColumnInfo
            {
                Name = (string)r[1],
                Type = SqlType.Parse(r[2] as string) ?? SqlType.NVarChar,
                NotNull = (long)r[3] != 0,
                Default = r[4] as string,
                Pk = (int)(long)r[5],
                Identity = autoinc && (long)r[5] == 1 && string.Equals(r[2] as string, "INTEGER", StringComparison.OrdinalIgnoreCase)
            }).ToList();
            return new TableInfo { Schema = schema, Name = actual, Cols = cols };
        }

        (string schema, string name) TargetName(SchemaObjectName n)
        {
            string b = n.BaseIdentifier.Value;
            if (b.StartsWith("#")) return ("temp", b);
            return (SchemaFor(n.DatabaseIdentifier?.Value ?? frame.Database), b);
        }

        static string Written(SchemaObjectName n) => string.Join(".", n.Identifiers.Select(i => i.Value));

        /// <summary>A table named in a statement: temporary, in this or another database, or a system view.</summary>
        public TableInfo ResolveTable(SchemaObjectName n)
        {
            string sch = n.SchemaIdentifier?.Value;
            if (sch != null && (sch.Equals("sys", StringComparison.OrdinalIgnoreCase) || sch.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase)))
                return SysTable(n.DatabaseIdentifier?.Value ?? frame.Database, sch.ToLowerInvariant() + "." + n.BaseIdentifier.Value.ToLowerInvariant());
            if (sch == null && n.BaseIdentifier.Value.ToLowerInvariant() is "sysobjects" or "syscolumns" or "sysdatabases")
                return SysTable(n.DatabaseIdentifier?.Value ?? frame.Database, "sys." + n.BaseIdentifier.Value.ToLowerInvariant());
            var (schema, name) = TargetName(n);
            return LoadTable(schema, name) ?? throw new TsqlError(208, $"Invalid object name '{Written(n)}'.");
        }

        public ViewStatementBody FindView(SchemaObjectName n)
        {
            if (n.BaseIdentifier.Value.StartsWith("#") || n.SchemaIdentifier?.Value.Equals("sys", StringComparison.OrdinalIgnoreCase) == true
                || n.SchemaIdentifier?.Value.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase) == true) return null;
            var m = FindModule(n.DatabaseIdentifier?.Value ?? frame.Database, n.BaseIdentifier.Value, "V");
            return m == null ? null : (ViewStatementBody)ModuleStatement(m.Value.definition);
        }

        // ---------------- CREATE / ALTER / DROP TABLE ----------------

        void CreateTable(CreateTableStatement s)
        {
            var (schema, name) = TargetName(s.SchemaObjectName);
            if (LoadTable(schema, name) != null || schema != "temp" && FindModule(frame.Database, name, null) != null)
                throw new TsqlError(2714, $"There is already an object named '{name}' in the database.");
            CreateTableFromDefinition(schema, name, s.Definition, schema == "temp");
            if (schema == "temp" && frame.InProc) frame.TempObjects.Add("temp." + Translator.Q(name));
        }

        void CreateTableFromDefinition(string schema, string name, TableDefinition def, bool temp)
        {
            var tr = new Translator(this);
            var parts = new List<string>();
            string identity = null; long seed = 1;
            var pk = new List<string>();
            var uniques = new List<List<string>>();
            foreach (var cd in def.ColumnDefinitions)
            {
                string cn = cd.ColumnIdentifier.Value;
                if (cd.DataType == null && cd.ComputedColumnExpression != null)
                {
                    var scope = new Scope(null);
                    scope.Sources.Add(new Source { Alias = name, Cols = def.ColumnDefinitions.Where(c => c.DataType != null).Select(c => new Column(c.ColumnIdentifier.Value, SqlType.From(c.DataType))).ToList() });
                    var x = tr.Expr(cd.ComputedColumnExpression, scope);
                    parts.Add($"{Translator.Q(cn)} {ColumnDecl(x.Type ?? SqlType.NVarChar)} GENERATED ALWAYS AS ({x.Sql.Replace(Translator.Q(name) + ".", "")}) VIRTUAL");
                    continue;
                }
                var type = SqlType.From(cd.DataType);
                foreach (var u in cd.Constraints.OfType<UniqueConstraintDefinition>())
                    if (u.IsPrimaryKey) pk.Add(cn); else uniques.Add(new List<string> { cn });
                if (cd.IdentityOptions != null)
                {
                    identity = cn;
                    if (cd.IdentityOptions.IdentitySeed != null) seed = Convert.ToInt64(SqlType.Convert(Eval(cd.IdentityOptions.IdentitySeed, out _), SqlType.BigInt));
                    // An identity always becomes SQLite's INTEGER PRIMARY KEY AUTOINCREMENT
                    // whatever its declared type, and the increment is not read, so IDENTITY(1,5)
                    // gives 1, 2, 3 here, where SQL Server gives 1, 6, 11.
                    parts.Add($"{Translator.Q(cn)} INTEGER PRIMARY KEY AUTOINCREMENT");
                    continue;
                }
                string decl = $"{Translator.Q(cn)} {ColumnDecl(type)}";
                if (cd.Constraints.OfType<NullableConstraintDefinition>().Any(n => !n.Nullable)) decl += " NOT NULL";
                if (cd.DefaultConstraint != null) decl += " DEFAULT (" + tr.CoerceTo(tr.Expr(cd.DefaultConstraint.Expression, new Scope(null)), type) + ")";
                parts.Add(decl);
            }
            foreach (var c in def.TableConstraints.OfType<UniqueConstraintDefinition>())
            {
                var cols = c.Columns.Select(x => x.Column.MultiPartIdentifier.Identifiers.Last().Value).ToList();
                if (c.IsPrimaryKey) pk.AddRange(cols); else uniques.Add(cols);
            }
            if (pk.Count > 0 && !(identity != null && pk.Count == 1 && string.Equals(pk[0], identity, StringComparison.OrdinalIgnoreCase)))
            {
                if (identity != null) uniques.Add(pk);
                else parts.Add("PRIMARY KEY (" + string.Join(", ", pk.Select(Translator.Q)) + ")");
            }
            foreach (var u in uniques) parts.Add("UNIQUE (" + string.Join(", ", u.Select(Translator.Q)) + ")");
            Exec($"CREATE TABLE {Translator.Q(schema)}.{Translator.Q(name)} ({string.Join(", ", parts)})");
            if (identity != null && seed != 1)
                Exec($"INSERT INTO {Translator.Q(schema)}.sqlite_sequence(name, seq) VALUES (@n, @s)", new Dictionary<string, object> { ["@n"] = name, ["@s"] = seed - 1 });
        }

        void AlterTableAdd(AlterTableAddTableElementStatement s)
        {
            var t = ResolveTable(s.SchemaObjectName);
            var tr = new Translator(this);
            foreach (var cd in s.Definition.ColumnDefinitions)
            {
                string cn = cd.ColumnIdentifier.Value;
                if (t.Cols.Any(c => string.Equals(c.Name, cn, StringComparison.OrdinalIgnoreCase)))
                    throw new TsqlError(2705, $"Column names in each table must be unique. Column name '{cn}' in table '{t.Name}' is specified more than once.");
                var type = SqlType.From(cd.DataType);
                bool notNull = cd.Constraints.OfType<NullableConstraintDefinition>().Any(n => !n.Nullable);
                string dflt = cd.DefaultConstraint != null ? tr.CoerceTo(tr.Expr(cd.DefaultConstraint.Expression, new Scope(null)), type) : null;
                bool keepNullForOld = dflt != null && !notNull && !(cd.DefaultConstraint?.WithValues ?? false);
                if (notNull && dflt == null && (long)Scalar($"SELECT count(*) FROM {t.SqlRef}") > 0)
                    throw new TsqlError(4901, $"ALTER TABLE only allows columns to be added that can contain nulls, or have a DEFAULT definition specified, or the column being added is an identity or timestamp column, or alternatively if none of the previous conditions are satisfied the table must be empty to allow addition of this column. Column '{cn}' cannot be added to non-empty table '{t.Name}' because it does not satisfy these conditions.");
                string decl = $"{Translator.Q(cn)} {ColumnDecl(type)}" + (notNull ? " NOT NULL" : "") + (dflt != null ? $" DEFAULT ({dflt})" : "");
                bool simple = cd.IdentityOptions == null && !cd.Constraints.OfType<UniqueConstraintDefinition>().Any()
                    && (dflt == null || !dflt.Contains('(')) && !(notNull && dflt == null);
                if (simple) Exec($"ALTER TABLE {t.SqlRef} ADD COLUMN {decl}");
                else if (cd.IdentityOptions != null) throw new TsqlError(40000, "The SQL Server stand-in does not add identity columns to existing tables.");
                else Rebuild(t, defs => { defs.Add((cn, decl)); return defs; });
                if (keepNullForOld) Exec($"UPDATE {t.SqlRef} SET {Translator.Q(cn)} = NULL");
                t = ResolveTable(s.SchemaObjectName);
            }
            foreach (var c in s.Definition.TableConstraints)
            {
                switch (c)
                {
                    case UniqueConstraintDefinition u:
                        string ix = c.ConstraintIdentifier?.Value ?? ("UQ_" + t.Name + "_" + uniq++);
                        Exec($"CREATE UNIQUE INDEX {Translator.Q(t.Schema)}.{Translator.Q(t.Name + "$" + ix)} ON {Translator.Q(t.Name)} ({string.Join(", ", u.Columns.Select(x => Translator.Q(x.Column.MultiPartIdentifier.Identifiers.Last().Value)))})");
                        break;
                    case DefaultConstraintDefinition d:
                    {
                        string col = d.Column.Value;
                        var ci = t.Cols.FirstOrDefault(x => string.Equals(x.Name, col, StringComparison.OrdinalIgnoreCase)) ?? throw new TsqlError(1752, $"Column '{col}' in table '{t.Name}' is invalid for creating a default constraint.");
                        string dflt = tr.CoerceTo(tr.Expr(d.Expression, new Scope(null)), ci.Type);
                        Rebuild(t, defs => defs.Select(x => string.Equals(x.name, col, StringComparison.OrdinalIgnoreCase) ? (x.name, ColumnDef(ci, dflt)) : x).ToList());
                        break;
                    }
                }
            }
        }

        static string ColumnDef(ColumnInfo c, string dflt) => c.Identity ? $"{Translator.Q(c.Name)} INTEGER PRIMARY KEY AUTOINCREMENT"
            : $"{Translator.Q(c.Name)} {ColumnDecl(c.Type)}" + (c.NotNull ? " NOT NULL" : "") + (dflt != null ? $" DEFAULT ({dflt})" : "");

        void AlterColumn(AlterTableAlterColumnStatement s)
        {
            var t = ResolveTable(s.SchemaObjectName);
            string cn = s.ColumnIdentifier.Value;
            var ci = t.Cols.FirstOrDefault(c => string.Equals(c.Name, cn, StringComparison.OrdinalIgnoreCase))
                ?? throw new TsqlError(4924, $"ALTER TABLE ALTER COLUMN failed because column '{cn}' does not exist in table '{t.Name}'.");
            if (s.DataType == null) return;
            // Rows are copied as they are, since SQLite does not enforce declared lengths, so
            // narrowing varchar(10) to varchar(5) keeps the longer values, where SQL Server
            // refuses with a truncation error.
            var nc = new ColumnInfo { Name = ci.Name, Type = SqlType.From(s.DataType), NotNull = s.AlterTableAlterColumnOption == AlterTableAlterColumnOption.NotNull, Default = ci.Default };
            Rebuild(t, defs => defs.Select(x => string.Equals(x.name, cn, StringComparison.OrdinalIgnoreCase) ? (x.name, ColumnDef(nc, nc.Default)) : x).ToList());
        }

        void AlterTableDrop(AlterTableDropTableElementStatement s)
        {
            var t = ResolveTable(s.SchemaObjectName);
            foreach (var el in s.AlterTableDropTableElements)
            {
                // Only columns are dropped; DROP CONSTRAINT and other elements are skipped without
                // an error, whereas SQL Server removes them.
                if (el.TableElementType != TableElementType.Column) continue;
                string cn = el.Name.Value;
                if (!t.Cols.Any(c => string.Equals(c.Name, cn, StringComparison.OrdinalIgnoreCase)))
                {
                    if (el.IsIfExists) continue;
                    throw new TsqlError(4924, $"ALTER TABLE DROP COLUMN failed because column '{cn}' does not exist in table '{t.Name}'.");
                }
                Rebuild(t, defs => defs.Where(x => !string.Equals(x.name, cn, StringComparison.OrdinalIgnoreCase)).ToList());
                t = ResolveTable(s.SchemaObjectName);
            }
        }

        /// <summary>Recreates a table with changed column definitions, keeping its rows, identity and indexes.</summary>
        void Rebuild(TableInfo t, Func<List<(string name, string decl)>, List<(string name, string decl)>> change)
        {
            string sch = Translator.Q(t.Schema);
            var defs = t.Cols.Select(c => (c.Name, ColumnDef(c, c.Default))).ToList();
            var pk = t.Cols.Where(c => c.Pk > 0 && !c.Identity).OrderBy(c => c.Pk).Select(c => c.Name).ToList();
            var constraints = new List<string>();
            if (pk.Count > 0) constraints.Add("PRIMARY KEY (" + string.Join(", ", pk.Select(Translator.Q)) + ")");
            foreach (var ix in Query($"PRAGMA {sch}.index_list({Translator.Q(t.Name)})", null).rows)
            {
                if ((string)ix[3] != "u") continue;
                var cols = Query($"PRAGMA {sch}.index_info({Translator.Q((string)ix[1])})", null).rows.Select(r => (string)r[2]).ToList();
                constraints.Add("UNIQUE (" + string.Join(", ", cols.Select(Translator.Q)) + ")");
            }
            var indexes = Query($"SELECT sql FROM {sch}.sqlite_master WHERE type = 'index' AND tbl_name = @t AND sql IS NOT NULL", new Dictionary<string, object> { ["@t"] = t.Name }).rows.Select(r => (string)r[0]).ToList();
            var newDefs = change(defs);
            var keep = newDefs.Select(d => d.name).Where(n => t.Cols.Any(c => string.Equals(c.Name, n, StringComparison.OrdinalIgnoreCase))).ToList();
            constraints = constraints.Where(c => newDefs.Count > 0).ToList();
            string tmp = t.Name + "__rebuild";
            var seq = Scalar($"SELECT seq FROM {sch}.sqlite_sequence WHERE name = @n", new Dictionary<string, object> { ["@n"] = t.Name });
            Exec($"CREATE TABLE {sch}.{Translator.Q(tmp)} ({string.Join(", ", newDefs.Select(d => d.decl).Concat(constraints))})");
            string cl = string.Join(", ", keep.Select(Translator.Q));
            Exec($"INSERT INTO {sch}.{Translator.Q(tmp)} ({cl}) SELECT {cl} FROM {t.SqlRef}");
            Exec($"DROP TABLE {t.SqlRef}");
            Exec($"ALTER TABLE {sch}.{Translator.Q(tmp)} RENAME TO {Translator.Q(t.Name)}");
            if (seq is long sq) Exec($"UPDATE {sch}.sqlite_sequence SET seq = @s WHERE name = @n", new Dictionary<string, object> { ["@n"] = t.Name, ["@s"] = sq });
            // An index that names a dropped column fails to recreate and is lost without an error;
            // SQL Server instead refuses to drop a column that an index depends on.
            foreach (var ix in indexes) { try { Exec(ix.Replace("CREATE INDEX ", $"CREATE INDEX {sch}.").Replace("CREATE UNIQUE INDEX ", $"CREATE UNIQUE INDEX {sch}.")); } catch (SqliteException) { } }
        }

        void DropTables(DropTableStatement s)
        {
            foreach (var o in s.Objects)
            {
                var (schema, name) = TargetName(o);
                var t = LoadTable(schema, name);
                if (t == null)
                {
                    if (s.IsIfExists) continue;
                    throw new TsqlError(3701, $"Cannot drop the table '{Written(o)}', because it does not exist or you do not have permission.", 11);
                }
                Exec($"DROP TABLE {t.SqlRef}");
            }
        }

        void CreateIndex(CreateIndexStatement s)
        {
            var t = ResolveTable(s.OnName);
            string name = t.Name + "$" + s.Name.Value;
            if (Scalar($"SELECT 1 FROM {Translator.Q(t.Schema)}.sqlite_master WHERE type = 'index' AND name = @n COLLATE NOCASE", new Dictionary<string, object> { ["@n"] = name }) is long)
                throw new TsqlError(1913, $"The operation failed because an index or statistics with name '{s.Name.Value}' already exists on table '{Written(s.OnName)}'.");
            Exec($"CREATE {(s.Unique ? "UNIQUE " : "")}INDEX {Translator.Q(t.Schema)}.{Translator.Q(name)} ON {Translator.Q(t.Name)} ({string.Join(", ", s.Columns.Select(c => Translator.Q(c.Column.MultiPartIdentifier.Identifiers.Last().Value) + (c.SortOrder == SortOrder.Descending ? " DESC" : "")))})");
        }

        void DropIndex(DropIndexStatement s)
        {
            foreach (var c in s.DropIndexClauses)
            {
                string table, ix; SchemaObjectName on = null;
                if (c is DropIndexClause d) { on = d.Object; table = d.Object.BaseIdentifier.Value; ix = d.Index.Value; }
                else { var b = (BackwardsCompatibleDropIndexClause)c; table = b.Index.BaseIdentifier.Value; ix = b.Index.ChildIdentifier.Value; }
                string schema = on != null ? TargetName(on).schema : frame.Schema;
                var n = Scalar($"SELECT name FROM {Translator.Q(schema)}.sqlite_master WHERE type = 'index' AND name = @n COLLATE NOCASE", new Dictionary<string, object> { ["@n"] = table + "$" + ix });
                if (n is string real) Exec($"DROP INDEX {Translator.Q(schema)}.{Translator.Q(real)}");
                else if (!s.IsIfExists) throw new TsqlError(3701, $"Cannot drop the index '{table}.{ix}', because it does not exist or you do not have permission.", 11);
            }
        }

        // ---------------- object ids and system views ----------------

        public static int ObjectId(string name)
        {
            // Ids hash the lower-cased name alone, so they stay the same across drop and re-create
            // and across databases, where SQL Server assigns a new object_id on each CREATE; two
            // different names can also share an id.
            uint h = 2166136261;
            foreach (char ch in name.ToLowerInvariant()) { h ^= ch; h *= 16777619; }
            return (int)(h % 2000000000) + 100000;
        }

        /// <summary>OBJECT_ID: the id of a table, view, procedure or function that exists, else NULL.</summary>
        public object ObjectIdOf(string name, string type)
        {
            if (name == null) return DBNull.Value;
            var parts = name.Split('.').Select(p => p.Trim().Trim('[', ']')).ToArray();
            string b = parts.Last();
            // A #name resolves here without a tempdb prefix; in SQL Server, OBJECT_ID('#t') from a
            // user database returns NULL and needs 'tempdb..#t'.
            if (b.StartsWith("#")) return LoadTable("temp", b) != null ? ObjectId(b) : DBNull.Value;
            string db = parts.Length >= 3 && parts[0].Length > 0 ? parts[0] : frame?.Database ?? Database;
            if (server.FindDatabase(db) == null) return DBNull.Value;
            string schema = SchemaFor(db);
            string found = null;
            if (LoadTable(schema, b) is TableInfo t) found = Scalar($"SELECT type FROM {Translator.Q(schema)}.sqlite_master WHERE name = @n COLLATE NOCASE", new Dictionary<string, object> { ["@n"] = t.Name }) as string == "view" ? "V" : "U";
            else if (FindModule(db, b, null) is var m && m != null) found = m.Value.type;
            if (found == null) return DBNull.Value;
            if (!string.IsNullOrEmpty(type) && !string.Equals(type.Trim(), found, StringComparison.OrdinalIgnoreCase)) return DBNull.Value;
            return (long)ObjectId(b);
        }

        public object ObjectNameOf(long id)
        {
            foreach (var (name, _, _) in Objects(frame?.Database ?? Database))
                if (ObjectId(name) == id) return name;
            return DBNull.Value;
        }

        public object ColumnLength(string table, string column)
        {
            if (table == null || column == null) return DBNull.Value;
            var parts = table.Split('.').Select(p => p.Trim('[', ']')).ToArray();
            string b = parts.Last();
            var t = b.StartsWith("#") ? LoadTable("temp", b) : LoadTable(SchemaFor(parts.Length >= 3 ? parts[0] : frame?.Database ?? Database), b);
            var c = t?.Cols.FirstOrDefault(x => string.Equals(x.Name, column, StringComparison.OrdinalIgnoreCase));
            return c == null ? DBNull.Value : (long)MaxLength(c.Type);
        }

        public object IdentCurrent(string table)
        {
            if (table == null) return DBNull.Value;
            string b = table.Split('.').Last().Trim('[', ']');
            var t = LoadTable(frame?.Schema ?? "main", b);
            if (t == null || !t.HasIdentity) return DBNull.Value;
            var v = Scalar($"SELECT seq FROM {Translator.Q(t.Schema)}.sqlite_sequence WHERE name = @n", new Dictionary<string, object> { ["@n"] = t.Name });
            // With no sqlite_sequence row this gives 1, and after CREATE TABLE with
            // IDENTITY(100,1) the row holds 99, so 99 comes back; SQL Server's IDENT_CURRENT gives
            // the seed, 100, until a row is inserted.
            return v is long ? v : 1L;
        }

        List<string> DatabaseOrder() => server.Databases().OrderBy(d => d.Equals("master", StringComparison.OrdinalIgnoreCase) ? 0 : 1).ToList();
        /// <summary>
        /// Database ids are positions in this list, with master first, not stored values as in SQL
        /// Server.
        /// </summary>
        public object DatabaseName(long id) { var l = DatabaseOrder(); return id >= 1 && id <= l.Count ? l[(int)id - 1] : DBNull.Value; }
        public object DatabaseId(string name)
        {
            int i = DatabaseOrder().FindIndex(d => string.Equals(d, name, StringComparison.OrdinalIgnoreCase));
            return i < 0 ? DBNull.Value : (object)(long)(i + 1);
        }

        IEnumerable<(string name, string type, string created)> Objects(string db)
        {
            string schema = SchemaFor(db);
            foreach (var r in Query($"SELECT name, type FROM {Translator.Q(schema)}.sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite_%' AND name NOT IN ('__modules','__database')", null).rows)
                yield return ((string)r[0], (string)r[1] == "view" ? "V" : "U", null);
            foreach (var r in Query($"SELECT name, type, create_date FROM {Translator.Q(schema)}.__modules", null).rows)
                yield return ((string)r[0], (string)r[1], r[2] as string);
        }

        static string TypeDesc(string t) => t switch
        {
            "U" => "USER_TABLE", "V" => "VIEW", "P" => "SQL_STORED_PROCEDURE", "FN" => "SQL_SCALAR_FUNCTION",
            "TF" => "SQL_TABLE_VALUED_FUNCTION", "IF" => "SQL_INLINE_TABLE_VALUED_FUNCTION", "TR" => "SQL_TRIGGER", _ => t
        };

        static int SystemTypeId(SqlType t) => t.Name switch
        {
            "image" => 34, "text" => 35, "uniqueidentifier" => 36, "date" => 40, "time" => 41, "datetime2" => 42, "datetimeoffset" => 43,
            "tinyint" => 48, "smallint" => 52, "int" => 56, "smalldatetime" => 58, "real" => 59, "money" => 60, "datetime" => 61,
            "float" => 62, "sql_variant" => 98, "ntext" => 99, "bit" => 104, "decimal" => 106, "numeric" => 108, "smallmoney" => 122,
            "bigint" => 127, "varbinary" => 165, "varchar" => 167, "binary" => 173, "char" => 175, "timestamp" => 189,
            "nvarchar" => 231, "nchar" => 239, "xml" => 241, _ => 231
        };

        static int MaxLength(SqlType t) => t.Length < 0 ? -1 : t.IsUnicode ? t.Length * 2 : t.IsString || t.IsBinary ? t.Length : t.Name switch
        {
            "bigint" => 8, "int" => 4, "smallint" => 2, "tinyint" => 1, "bit" => 1, "float" => 8, "real" => 4, "datetime" => 8, "money" => 8,
            "date" => 3, "time" => 5, "datetime2" => 8, "uniqueidentifier" => 16, "decimal" or "numeric" => t.Precision <= 9 ? 5 : t.Precision <= 19 ? 9 : t.Precision <= 28 ? 13 : 17,
            _ => 8
        };

        static readonly Dictionary<string, string[]> SysDefs = new Dictionary<string, string[]>
        {
            ["sys.objects"] = new[] { "name nvarchar(128)", "object_id int", "principal_id int", "schema_id int", "parent_object_id int", "type char(2)", "type_desc nvarchar(60)", "create_date datetime", "modify_date datetime", "is_ms_shipped bit", "is_published bit", "is_schema_published bit" },
            ["sys.columns"] = new[] { "object_id int", "name nvarchar(128)", "column_id int", "system_type_id tinyint", "user_type_id int", "max_length smallint", "precision tinyint", "scale tinyint", "collation_name nvarchar(128)", "is_nullable bit", "is_identity bit", "is_computed bit" },
            ["sys.parameters"] = new[] { "object_id int", "name nvarchar(128)", "parameter_id int", "system_type_id tinyint", "user_type_id int", "max_length smallint", "precision tinyint", "scale tinyint", "is_output bit", "has_default_value bit" },
            ["sys.databases"] = new[] { "name nvarchar(128)", "database_id int", "create_date datetime", "compatibility_level tinyint", "collation_name nvarchar(128)", "state tinyint", "state_desc nvarchar(60)", "recovery_model_desc nvarchar(60)", "service_broker_guid uniqueidentifier" },
            ["sys.schemas"] = new[] { "name nvarchar(128)", "schema_id int", "principal_id int" },
            ["sys.sql_modules"] = new[] { "object_id int", "definition nvarchar(max)" },
            ["information_schema.tables"] = new[] { "TABLE_CATALOG nvarchar(128)", "TABLE_SCHEMA nvarchar(128)", "TABLE_NAME nvarchar(128)", "TABLE_TYPE varchar(10)" },
            ["information_schema.columns"] = new[] { "TABLE_CATALOG nvarchar(128)", "TABLE_SCHEMA nvarchar(128)", "TABLE_NAME nvarchar(128)", "COLUMN_NAME nvarchar(128)", "ORDINAL_POSITION int", "COLUMN_DEFAULT nvarchar(4000)", "IS_NULLABLE varchar(3)", "DATA_TYPE nvarchar(128)", "CHARACTER_MAXIMUM_LENGTH int", "CHARACTER_OCTET_LENGTH int", "NUMERIC_PRECISION tinyint", "NUMERIC_SCALE int", "DATETIME_PRECISION smallint", "COLLATION_NAME nvarchar(128)" },
            ["information_schema.routines"] = new[] { "ROUTINE_CATALOG nvarchar(128)", "ROUTINE_SCHEMA nvarchar(128)", "ROUTINE_NAME nvarchar(128)", "ROUTINE_TYPE nvarchar(20)", "ROUTINE_DEFINITION nvarchar(4000)", "CREATED datetime", "LAST_ALTERED datetime" },
        };

        /// <summary>A system view as a temporary table filled now from the database's tables and modules.</summary>
        TableInfo SysTable(string db, string view)
        {
            string key = view switch
            {
                "sys.tables" or "sys.procedures" or "sys.views" or "sys.sysobjects" or "sys.all_objects" => "sys.objects",
                "sys.syscolumns" or "sys.all_columns" => "sys.columns",
                "sys.sysdatabases" => "sys.databases",
                _ => view
            };
            // System views not listed in SysDefs, such as sys.indexes or sys.types, raise error
            // 208 here, though SQL Server has them.
            if (!SysDefs.TryGetValue(key, out var defs)) throw new TsqlError(208, $"Invalid object name '{view}'.");
            string table = $"{view}@{db}";
            string q = "temp." + Translator.Q(table);
            Exec($"DROP TABLE IF EXISTS {q}");
            var extra = view == "sys.sysobjects" ? new[] { "id int", "xtype char(2)" } : view == "sys.syscolumns" ? new[] { "id int" } : new string[0];
            Exec($"CREATE TEMP TABLE {Translator.Q(table)} ({string.Join(", ", defs.Concat(extra).Select(d => { var p = d.Split(' ', 2); return Translator.Q(p[0]) + " " + ColumnDecl(SqlType.Parse(p[1])); }))})");
            var t = LoadTable("temp", table);
            var rows = new List<object[]>();
            string now = SqlType.DateTimeText(DateTime.Now);
            var objects = key is "sys.objects" or "sys.columns" or "sys.parameters" or "sys.sql_modules" or "information_schema.tables" or "information_schema.columns" or "information_schema.routines"
                ? Objects(db).ToList() : null;
            string schema = SchemaFor(db);
            switch (key)
            {
                case "sys.objects":
                    foreach (var (name, type, created) in objects)
                    {
                        if (view == "sys.tables" && type != "U" || view == "sys.procedures" && type != "P" || view == "sys.views" && type != "V") continue;
                        // create_date and modify_date fall back to the current time for tables and
                        // views, which keep no date, so they change from query to query; SQL
                        // Server stores the creation time. sys.tables also gets only these
                        // sys.objects columns, not its own extra ones.
                        var r = new List<object> { name, (long)ObjectId(name), DBNull.Value, 1L, 0L, type, TypeDesc(type), created ?? now, created ?? now, 0L, 0L, 0L };
                        if (extra.Length > 0) { r.Add((long)ObjectId(name)); r.Add(type); }
                        rows.Add(r.ToArray());
                    }
                    break;
                case "sys.columns":
                    foreach (var (name, type, _) in objects.Where(o => o.type is "U" or "V"))
                    {
                        var ti = LoadTable(schema, name);
                        int id = 1;
                        foreach (var c in ti.Cols)
                        {
                            var r = new List<object> { (long)ObjectId(name), c.Name, (long)id++, (long)SystemTypeId(c.Type), (long)SystemTypeId(c.Type), (long)MaxLength(c.Type), (long)c.Type.Precision, (long)c.Type.Scale,
                                c.Type.IsString ? "SQL_Latin1_General_CP1_CI_AS" : (object)DBNull.Value, c.NotNull ? 0L : 1L, c.Identity ? 1L : 0L, 0L };
                            if (extra.Length > 0) r.Add((long)ObjectId(name));
                            rows.Add(r.ToArray());
                        }
                    }
                    break;
                case "sys.parameters":
                    foreach (var (name, type, _) in objects.Where(o => o.type is "P" or "FN" or "TF" or "IF"))
                    {
                        var m = FindModule(db, name, null);
                        if (ModuleStatement(m.Value.definition) is not ProcedureStatementBodyBase body) continue;
                        int id = 1;
                        foreach (var p in body.Parameters)
                        {
                            var pt = SqlType.From(p.DataType);
                            rows.Add(new object[] { (long)ObjectId(name), p.VariableName.Value, (long)id++, (long)SystemTypeId(pt), (long)SystemTypeId(pt), (long)MaxLength(pt), (long)pt.Precision, (long)pt.Scale,
                                p.Modifier == ParameterModifier.Output ? 1L : 0L, p.Value != null ? 1L : 0L });
                        }
                    }
                    break;
                case "sys.sql_modules":
                    foreach (var (name, type, _) in objects.Where(o => o.type is not ("U")))
                    {
                        var m = FindModule(db, name, null);
                        if (m != null) rows.Add(new object[] { (long)ObjectId(name), m.Value.definition });
                    }
                    break;
                case "sys.databases":
                {
                    long id = 1;
                    foreach (var d in DatabaseOrder())
                    {
                        var (guid, created) = server.DatabaseIdentity(d);
                        // Compatibility level 150, ONLINE and FULL are fixed values, not read from
                        // each database.
                        rows.Add(new object[] { d, id++, created, 150L, "SQL_Latin1_General_CP1_CI_AS", 0L, "ONLINE", "FULL", guid });
                    }
                    break;
                }
                case "sys.schemas":
                    // Only dbo is listed, and INFORMATION_SCHEMA below puts every table in dbo;
                    // SQL Server also lists sys, guest, INFORMATION_SCHEMA and other schemas.
                    rows.Add(new object[] { "dbo", 1L, 1L });
                    break;
                case "information_schema.tables":
                    foreach (var (name, type, _) in objects.Where(o => o.type is "U" or "V"))
                        rows.Add(new object[] { db, "dbo", name, type == "U" ? "BASE TABLE" : "VIEW" });
                    break;
                case "information_schema.columns":
                    foreach (var (name, type, _) in objects.Where(o => o.type is "U" or "V"))
                    {
                        int pos = 1;
                        foreach (var c in LoadTable(schema, name).Cols)
                        {
                            var ct = c.Type;
                            // COLUMN_DEFAULT carries SQLite's text of the default rather than SQL
                            // Server's stored form such as ((0)), and DATETIME_PRECISION is 3 for
                            // every date-like type, where SQL Server gives 0 for date and 7 for a
                            // default datetime2.
                            rows.Add(new object[] { db, "dbo", name, c.Name, (long)pos++, c.Default ?? (object)DBNull.Value, c.NotNull ? "NO" : "YES", ct.Name,
                                ct.IsString || ct.IsBinary ? (long)ct.Length : DBNull.Value, ct.IsString || ct.IsBinary ? (long)(ct.Length < 0 ? -1 : MaxLength(ct)) : DBNull.Value,
                                ct.IsNumeric && ct.Name != "bit" ? (long)(ct.Precision > 0 ? ct.Precision : ct.Name switch { "bigint" => 19, "int" => 10, "smallint" => 5, "tinyint" => 3, "float" => 53, "real" => 24, _ => 19 }) : DBNull.Value,
                                ct.IsExact && ct.Name != "bit" ? (long)ct.Scale : DBNull.Value, ct.IsDateLike ? 3L : DBNull.Value,
                                ct.IsString ? "SQL_Latin1_General_CP1_CI_AS" : DBNull.Value });
                        }
                    }
                    break;
                case "information_schema.routines":
                    foreach (var (name, type, created) in objects.Where(o => o.type is "P" or "FN" or "TF" or "IF"))
                    {
                        var m = FindModule(db, name, null);
                        string def = m.Value.definition;
                        rows.Add(new object[] { db, "dbo", name, type == "P" ? "PROCEDURE" : "FUNCTION", def.Length > 4000 ? def.Substring(0, 4000) : def, created ?? now, created ?? now });
                    }
                    break;
            }
            InsertRows(t, t.Cols.Select(c => c.Name).ToList(), null, rows);
            return t;
        }
    }
}
