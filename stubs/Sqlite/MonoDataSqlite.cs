// Stand-in for Mono.Data.Sqlite (Unity's SQLite ADO.NET provider): SqliteConnection, SqliteCommand
// and SqliteDataReader wrap Microsoft.Data.Sqlite, which runs the SQL. Mono-style connection
// strings ("URI=file:PATH", "Data Source=PATH") are translated.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Ms = Microsoft.Data.Sqlite;

namespace Mono.Data.Sqlite
{
    public sealed class SqliteConnection : DbConnection
    {
        internal readonly Ms.SqliteConnection Inner;
        private readonly string monoConnectionString;

        /// <summary>
        /// Only this constructor exists here, while Mono's SqliteConnection also has a
        /// parameterless one.
        /// </summary>
        public SqliteConnection(string connectionString)
        {
            monoConnectionString = connectionString;
            Inner = new Ms.SqliteConnection(Translate(connectionString));
        }

        /// <summary>"URI=file:PATH" or "Data Source=PATH" (other Mono keys are dropped) → a Microsoft.Data.Sqlite string.</summary>
        internal static string Translate(string connectionString)
        {
            string path = null;
            foreach (var part in (connectionString ?? string.Empty).Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq < 0) continue;
                string key = part.Substring(0, eq).Trim();
                string value = part.Substring(eq + 1).Trim();
                if (key.Equals("URI", StringComparison.OrdinalIgnoreCase))
                {
                    if (value.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) value = value.Substring(7);
                    else if (value.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) value = value.Substring(5);
                    path = value;
                }
                else if (key.Equals("Data Source", StringComparison.OrdinalIgnoreCase) || key.Equals("DataSource", StringComparison.OrdinalIgnoreCase))
                {
                    path = value;
                }
            }
            if (path == null)
                throw new ArgumentException("Data Source cannot be empty.  Use :memory: to open an in-memory database");
            // No pooling, as in Mono: Close releases the file.
            return new Ms.SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString();
        }

        public override string ConnectionString
        {
            get { return monoConnectionString; }
            // Assigning a connection string always throws here, whereas Mono's SqliteConnection
            // accepts a new one while the connection is closed.
            set { throw new NotSupportedException(); }
        }

        public override string Database => Inner.Database;
        public override string DataSource => Inner.DataSource;
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;

        public override void Open() { Inner.Open(); }
        public override void Close() { Inner.Close(); }
        public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }

        public new SqliteCommand CreateCommand() { return new SqliteCommand(this); }
        protected override DbCommand CreateDbCommand() { return CreateCommand(); }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // The transaction handed back is Microsoft.Data.Sqlite's own SqliteTransaction, not
            // the Mono.Data.Sqlite SqliteTransaction type that Mono's BeginTransaction returns, so
            // code that casts to the Mono type cannot work against this stub.
            return Inner.BeginTransaction(isolationLevel);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class SqliteCommand : DbCommand
    {
        internal readonly Ms.SqliteCommand Inner;
        private SqliteConnection connection;

        /// <summary>
        /// Commands can be made here only through SqliteConnection.CreateCommand, while Mono's
        /// SqliteCommand also has public constructors, such as one that takes the command text and
        /// a connection.
        /// </summary>
        internal SqliteCommand(SqliteConnection connection)
        {
            this.connection = connection;
            Inner = connection.Inner.CreateCommand();
        }

        public override string CommandText
        {
            get { return Inner.CommandText; }
            set { Inner.CommandText = value; }
        }

        public override int CommandTimeout
        {
            get { return Inner.CommandTimeout; }
            set { Inner.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return Inner.CommandType; }
            set { Inner.CommandType = value; }
        }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return Inner.UpdatedRowSource; }
            set { Inner.UpdatedRowSource = value; }
        }

        public override bool DesignTimeVisible
        {
            get { return Inner.DesignTimeVisible; }
            set { Inner.DesignTimeVisible = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set
            {
                connection = (SqliteConnection)value;
                Inner.Connection = connection?.Inner;
            }
        }

        protected override DbParameterCollection DbParameterCollection => Inner.Parameters;

        protected override DbTransaction DbTransaction
        {
            get { return Inner.Transaction; }
            set { Inner.Transaction = (Ms.SqliteTransaction)value; }
        }

        public override void Cancel() { Inner.Cancel(); }
        public override void Prepare() { Inner.Prepare(); }
        protected override DbParameter CreateDbParameter() { return Inner.CreateParameter(); }
        public override int ExecuteNonQuery() { return Inner.ExecuteNonQuery(); }
        public override object ExecuteScalar() { return Inner.ExecuteScalar(); }

        public new SqliteDataReader ExecuteReader() { return new SqliteDataReader(Inner.ExecuteReader()); }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return new SqliteDataReader(Inner.ExecuteReader(behavior));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class SqliteDataReader : DbDataReader
    {
        private readonly Ms.SqliteDataReader inner;

        internal SqliteDataReader(Ms.SqliteDataReader inner)
        {
            this.inner = inner;
        }

        public override bool Read() { return inner.Read(); }
        public override bool NextResult() { return inner.NextResult(); }
        public override int FieldCount => inner.FieldCount;
        public override int Depth => inner.Depth;
        public override bool HasRows => inner.HasRows;
        public override bool IsClosed => inner.IsClosed;
        public override int RecordsAffected => inner.RecordsAffected;
        public override object this[int ordinal] => inner[ordinal];
        public override object this[string name] => inner[name];

        public override string GetName(int ordinal) { return inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
        public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }
        public override Type GetFieldType(int ordinal) { return inner.GetFieldType(ordinal); }
        public override object GetValue(int ordinal) { return inner.GetValue(ordinal); }
        public override int GetValues(object[] values) { return inner.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }

        /// <summary>The column's text; null for a NULL value.</summary>
        public override string GetString(int ordinal) { return inner.IsDBNull(ordinal) ? null : inner.GetString(ordinal); }

        public override bool GetBoolean(int ordinal) { return inner.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return inner.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return inner.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override DateTime GetDateTime(int ordinal) { return inner.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return inner.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return inner.GetDouble(ordinal); }
        public override float GetFloat(int ordinal) { return inner.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return inner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return inner.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return inner.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return inner.GetInt64(ordinal); }
        public override IEnumerator GetEnumerator() { return inner.GetEnumerator(); }

        public override void Close() { inner.Close(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
