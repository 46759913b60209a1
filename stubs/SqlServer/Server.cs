// Part of the SQL Server stand-in: the databases (one SQLite file each) and the parsed procedures and functions.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    public sealed class Server
    {
        public readonly string DataDir;
        public readonly bool CreatedMaster;
        /// <summary>Raised on every change of a procedure, function or view, so sessions know their cached definitions are old.</summary>
        public int ModuleVersion;
        readonly object dbLock = new object();
        readonly ConcurrentDictionary<string, TSqlFragment> parsed = new ConcurrentDictionary<string, TSqlFragment>();

        public Server(string dataDir)
        {
            DataDir = dataDir;
            Directory.CreateDirectory(dataDir);
            if (FindDatabase("master") == null) { CreateDatabase("master"); CreatedMaster = true; }
        }

        static string FileName(string db)
        {
            // Characters not allowed in file names become underscores, so "a/b" and "a_b" share
            // the file a_b.db and FindDatabase reports the name as a_b; SQL Server keeps such
            // names apart.
            var chars = db.Select(c => Path.GetInvalidFileNameChars().Contains(c) || c == '\\' ? '_' : c).ToArray();
            return new string(chars) + ".db";
        }

        /// <summary>Called by a session that changed a module.</summary>
        public void ModulesChanged() => System.Threading.Interlocked.Increment(ref ModuleVersion);

        /// <summary>The database's name as created (database names compare without case), or null.</summary>
        public string FindDatabase(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string want = FileName(name);
            foreach (var f in Directory.GetFiles(DataDir, "*.db"))
            {
                if (string.Equals(Path.GetFileName(f), want, StringComparison.OrdinalIgnoreCase))
                    return Path.GetFileNameWithoutExtension(f);
            }
            return null;
        }

        public IEnumerable<string> Databases() => Directory.GetFiles(DataDir, "*.db").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n);

        public string PathOf(string db) => Path.Combine(DataDir, FileName(db));

        public void CreateDatabase(string name)
        {
            lock (dbLock)
            {
                if (FindDatabase(name) != null)
                    throw new TsqlError(1801, $"Database '{name}' already exists. Choose a different database name.");
                using var c = new Microsoft.Data.Sqlite.SqliteConnection($"Data Source={PathOf(name)};Pooling=False");
                c.Open();
                using var cmd = c.CreateCommand();
                cmd.CommandText = "PRAGMA journal_mode=WAL;" +
                    "CREATE TABLE __modules(name TEXT PRIMARY KEY COLLATE NOCASE, type TEXT, definition TEXT, create_date TEXT);" +
                    "CREATE TABLE __database(service_broker_guid TEXT, create_date TEXT);" +
                    "INSERT INTO __database VALUES (@g, @d);";
                cmd.Parameters.AddWithValue("@g", Guid.NewGuid().ToString().ToUpperInvariant());
                cmd.Parameters.AddWithValue("@d", SqlType.DateTimeText(DateTime.Now));
                cmd.ExecuteNonQuery();
                ModulesChanged();
            }
        }

        public void DropDatabase(string name)
        {
            lock (dbLock)
            {
                // The files are deleted even for master or for a database other sessions are
                // using; SQL Server refuses both.
                string real = FindDatabase(name) ?? throw new TsqlError(3701, $"Cannot drop the database '{name}', because it does not exist or you do not have permission.");
                foreach (var suffix in new[] { "", "-wal", "-shm" }) File.Delete(PathOf(real) + suffix);
                ModulesChanged();
            }
        }

        /// <summary>The service broker GUID and creation date a database was given when it was created.</summary>
        public (string guid, string created) DatabaseIdentity(string db)
        {
            using var c = new Microsoft.Data.Sqlite.SqliteConnection($"Data Source={PathOf(db)};Pooling=False;Mode=ReadOnly");
            c.Open();
            using var cmd = c.CreateCommand();
            cmd.CommandText = "SELECT service_broker_guid, create_date FROM __database";
            using var r = cmd.ExecuteReader();
            return r.Read() ? (r.GetString(0), r.GetString(1)) : (null, null);
        }

        /// <summary>Parses T-SQL once per text; the trees are shared (they are only read).</summary>
        public TSqlScript ParseCached(string text)
        {
            if (parsed.TryGetValue(text, out var f)) return (TSqlScript)f;
            f = Session.Parse(text, out var errors);
            if (errors.Count > 0) throw Session.SyntaxError(errors[0]);
            if (parsed.Count > 5000) parsed.Clear();
            parsed[text] = f;
            return (TSqlScript)f;
        }

        public TSqlFragment ParseModule(string definition) => ParseCached(definition);
    }
}
