// Stands in for Oracle.ManagedDataAccess.Client's OracleCommand, OracleParameter and
// OracleDataReader over the SQLite database of an OracleConnection. Parameters are bound by name
// (":name" in the text), whether or not BindByName is set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace Oracle.ManagedDataAccess.Client
{
    /// <summary>
    /// A parameter holds only a name and a value, with no type, size or direction, so the library's
    /// output and return parameters cannot be expressed.
    /// </summary>
    public sealed class OracleParameter
    {
        public OracleParameter()
        {
        }

        public OracleParameter(string parameterName, object obj)
        {
            ParameterName = parameterName;
            Value = obj;
        }

        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public sealed class OracleParameterCollection : IEnumerable<OracleParameter>
    {
        private readonly List<OracleParameter> items = new List<OracleParameter>();

        public int Count
        {
            get { return items.Count; }
        }

        public OracleParameter this[int index]
        {
            get { return items[index]; }
        }

        public OracleParameter Add(OracleParameter parameter)
        {
            items.Add(parameter);
            return parameter;
        }

        public OracleParameter Add(string name, object val)
        {
            return Add(new OracleParameter(name, val));
        }

        public void Clear()
        {
            items.Clear();
        }

        public IEnumerator<OracleParameter> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public sealed class OracleCommand : IDisposable
    {
        private readonly OracleParameterCollection parameters = new OracleParameterCollection();

        public OracleCommand()
        {
        }

        public OracleCommand(string cmdText)
        {
            CommandText = cmdText;
        }

        public OracleCommand(string cmdText, OracleConnection conn)
        {
            CommandText = cmdText;
            Connection = conn;
        }

        public string CommandText { get; set; }
        public OracleConnection Connection { get; set; }
        public bool BindByName { get; set; }

        public OracleParameterCollection Parameters
        {
            get { return parameters; }
        }

        private SqliteCommand Prepare()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("Connection must be open for this operation");
            }
            SqliteCommand command = Connection.Inner.CreateCommand();
            command.CommandText = CommandText;
            foreach (OracleParameter parameter in parameters)
            {
                // Names given as "id" or ":id" both bind to :id. The command text itself goes to
                // SQLite unchanged, with no translation of Oracle SQL.
                string name = parameter.ParameterName.StartsWith(":") ? parameter.ParameterName : ":" + parameter.ParameterName;
                command.Parameters.AddWithValue(name, parameter.Value ?? DBNull.Value);
            }
            return command;
        }

        public OracleDataReader ExecuteReader()
        {
            return new OracleDataReader(Prepare().ExecuteReader());
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = Prepare())
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Values come back as SQLite types, for example an integer as a long, where the library
        /// gives a decimal for an Oracle NUMBER column.
        /// </summary>
        public object ExecuteScalar()
        {
            using (SqliteCommand command = Prepare())
            {
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Each execution builds its own SQLite command from the current text and parameters, so
        /// this object keeps nothing for Dispose to release.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public sealed class OracleDataReader : DbDataReader
    {
        private readonly SqliteDataReader inner;

        internal OracleDataReader(SqliteDataReader inner)
        {
            this.inner = inner;
        }

        public override object this[int ordinal] { get { return inner[ordinal]; } }
        public override object this[string name] { get { return inner[name]; } }
        public override int Depth { get { return inner.Depth; } }
        public override int FieldCount { get { return inner.FieldCount; } }
        public override bool HasRows { get { return inner.HasRows; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }
        public override bool GetBoolean(int ordinal) { return inner.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return inner.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return inner.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return inner.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return inner.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return inner.GetDouble(ordinal); }
        public override IEnumerator GetEnumerator() { return inner.GetEnumerator(); }
        public override Type GetFieldType(int ordinal) { return inner.GetFieldType(ordinal); }
        public override float GetFloat(int ordinal) { return inner.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return inner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return inner.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return inner.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return inner.GetInt64(ordinal); }
        public override string GetName(int ordinal) { return inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
        public override string GetString(int ordinal) { return inner.GetString(ordinal); }
        public override object GetValue(int ordinal) { return inner.GetValue(ordinal); }
        public override int GetValues(object[] values) { return inner.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }
        public override bool NextResult() { return inner.NextResult(); }
        public override bool Read() { return inner.Read(); }
        public override DataTable GetSchemaTable() { return inner.GetSchemaTable(); }
        public override void Close() { inner.Close(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
