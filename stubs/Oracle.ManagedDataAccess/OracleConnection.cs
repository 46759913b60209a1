// Stands in for Oracle.ManagedDataAccess.Client's OracleConnection and
// OracleConnectionStringBuilder: a customer's Oracle ERP database, handed on to SQLite. The service
// (SERVICE_NAME or SID in the descriptor, the part after "/" in host:port/service, or the alias)
// is the file <service>.db in the folder named by the environment variable TELREVO_ORACLE, else
// "oracle" under the current directory. A service with no file is not reachable, as a database
// that is not there. Oracle's to_date is provided to the SQL.
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace Oracle.ManagedDataAccess.Client
{
    public sealed class OracleConnectionStringBuilder : DbConnectionStringBuilder
    {
        public OracleConnectionStringBuilder()
        {
        }

        public OracleConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string DataSource
        {
            get { return Get("Data Source"); }
            set { this["Data Source"] = value; }
        }

        public string UserID
        {
            get { return Get("User Id"); }
            set { this["User Id"] = value; }
        }

        public string Password
        {
            get { return Get("Password"); }
            set { this["Password"] = value; }
        }

        private string Get(string key)
        {
            object value;
            return TryGetValue(key, out value) ? Convert.ToString(value) : "";
        }
    }

    public sealed class OracleConnection : DbConnection
    {
        private string connectionString;
        private string service;
        private string file;
        private SqliteConnection inner;

        public OracleConnection()
        {
            ConnectionString = "";
        }

        public OracleConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value ?? "";
                string dataSource = new OracleConnectionStringBuilder(connectionString).DataSource.Trim();
                Match name = Regex.Match(dataSource, @"\((?:SERVICE_NAME|SID)\s*=\s*([^)\s]+)\s*\)", RegexOptions.IgnoreCase);
                service = name.Success ? name.Groups[1].Value
                    : dataSource.Substring(dataSource.LastIndexOf('/') + 1);
                string folder = Environment.GetEnvironmentVariable("TELREVO_ORACLE");
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Directory.GetCurrentDirectory(), "oracle");
                }
                file = Path.Combine(folder, service + ".db");
                inner = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Mode = SqliteOpenMode.ReadWrite }.ToString());
                inner.CreateFunction<string, string, string>("to_date", ToDate);
            }
        }

        public override string Database
        {
            get { return service; }
        }

        public override string DataSource
        {
            get { return new OracleConnectionStringBuilder(connectionString).DataSource; }
        }

        public override string ServerVersion
        {
            // Gives the SQLite library's version, not an Oracle server version.
            get { return inner.ServerVersion; }
        }

        public override ConnectionState State
        {
            get { return inner.State; }
        }

        internal SqliteConnection Inner
        {
            get { return inner; }
        }

        public override void Open()
        {
            if (service.Length == 0 || !File.Exists(file))
            {
                throw new OracleException(12514, "ORA-12514: TNS:listener does not currently know of service requested in connect descriptor");
            }
            inner.Open();
        }

        public override void Close()
        {
            inner.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return inner.BeginTransaction(isolationLevel);
        }

        /// <summary>
        /// Commands and transactions are SQLite's own, so SQL runs in SQLite's dialect; a real
        /// OracleConnection hands out OracleCommand and OracleTransaction objects.
        /// </summary>
        protected override DbCommand CreateDbCommand()
        {
            return inner.CreateCommand();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }

        // to_date(text, format) with Oracle's format elements, stored as "yyyy-MM-dd HH:mm:ss".
        private static string ToDate(string text, string format)
        {
            if (text == null) return null;
            // YY follows .NET's two-digit-year rule for the invariant culture, so "99" gives 1999,
            // while Oracle's YY takes the current century; month names parse in English only,
            // where Oracle follows NLS_DATE_LANGUAGE.
            string netFormat = Regex.Replace(format ?? "dd-MON-yy", "hh24|hh12|yyyy|yy|mon|mm|mi|dd|ss|hh|am|pm", m =>
            {
                switch (m.Value.ToLowerInvariant())
                {
                    case "hh24": return "HH";
                    case "hh12": case "hh": return "hh";
                    case "yyyy": return "yyyy";
                    case "yy": return "yy";
                    case "mon": return "MMM";
                    case "mm": return "MM";
                    case "mi": return "mm";
                    case "dd": return "dd";
                    case "ss": return "ss";
                    default: return "tt";
                }
            }, RegexOptions.IgnoreCase);
            DateTime value;
            if (!DateTime.TryParseExact(text.Trim(), netFormat, CultureInfo.InvariantCulture, DateTimeStyles.AllowInnerWhite, out value))
            {
                throw new OracleException(1861, "ORA-01861: literal does not match format string");
            }
            return value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }

    public sealed class OracleException : DbException
    {
        public OracleException(int number, string message)
            : base(message)
        {
            Number = number;
        }

        public int Number { get; private set; }
    }
}
