// Stand-in for Microsoft SQL Server, used by the tests and the example: an ADO.NET provider.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Stubs
{
    public sealed class SqlServerStandInFactory : DbProviderFactory
    {
        /// <summary>Read by DbProviderFactories.</summary>
        public static readonly SqlServerStandInFactory Instance = new SqlServerStandInFactory();

        private SqlServerStandInFactory() { }

        public override DbConnection CreateConnection()
        {
            return new SqlServerStandInConnection();
        }

        public override DbParameter CreateParameter()
        {
            return new SqlServerStandInParameter();
        }
    }

    /// <summary>What a database file keeps in this process besides its tables: its procedures.</summary>
    internal sealed class DatabaseState
    {
        private static readonly Dictionary<string, DatabaseState> States = new Dictionary<string, DatabaseState>(StringComparer.Ordinal);
        public static readonly object Sync = new object();

        public bool Initialised;
        public readonly Dictionary<string, ProcedureDef> Procedures = new Dictionary<string, ProcedureDef>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Call under Sync.</summary>
        public static DatabaseState For(string file)
        {
            DatabaseState state;
            if (!States.TryGetValue(file, out state))
            {
                state = new DatabaseState();
                States.Add(file, state);
            }
            return state;
        }

        public ProcedureDef FindProcedure(string name)
        {
            lock (Sync)
            {
                ProcedureDef proc;
                if (!Procedures.TryGetValue(name, out proc))
                    throw new InvalidOperationException("Could not find stored procedure '" + name + "'.");
                return proc;
            }
        }

        public void Remember(ProcedureDef proc)
        {
            lock (Sync) Procedures[proc.Name] = proc;
        }
    }

    /// <summary>
    /// A connection to one SQLite file (through Mono.Data.Sqlite). Connection string:
    /// Data Source=&lt;file&gt;;Schema=&lt;sql/schema.sql&gt;;Fresh=True
    ///   Data Source  the file; a relative path is relative to the application's base directory.
    ///   Schema       the T-SQL schema (batches split by GO lines), run on a new file; its procedures are
    ///                remembered in this process for EXEC. Same path rule.
    ///   Fresh        True: the first Open of the file in this process deletes it, so each run starts empty.
    /// </summary>
    public sealed class SqlServerStandInConnection : DbConnection
    {
        private string connectionString = "";
        private SqliteConnection inner;
        private DatabaseState state;
        internal SqlServerStandInTransaction ActiveTransaction;

        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                if (inner != null) throw new InvalidOperationException("The connection is open.");
                connectionString = value ?? "";
            }
        }

        public override string Database
        {
            get { return Path.GetFileNameWithoutExtension(DataSource); }
        }

        public override string DataSource
        {
            get { return ResolvePath(Setting("Data Source")) ?? ""; }
        }

        public override string ServerVersion
        {
            // Gives the SQLite engine's version, where SqlConnection reports the version of the
            // SQL Server instance it is connected to.
            get { return "SQLite " + SqliteConnection.SQLiteVersion; }
        }

        public override ConnectionState State
        {
            get { return inner == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        internal SqliteConnection Inner
        {
            get
            {
                if (inner == null) throw new InvalidOperationException("The connection is not open.");
                return inner;
            }
        }

        internal DatabaseState DatabaseState
        {
            get { return state; }
        }

        public override void ChangeDatabase(string databaseName)
        {
            // Always throws here, unlike SqlConnection.ChangeDatabase, which switches an open
            // connection to another database on the same server.
            throw new NotSupportedException("One connection names one database file.");
        }

        public override void Open()
        {
            if (inner != null) throw new InvalidOperationException("The connection is already open.");
            string file = DataSource;
            if (file.Length == 0) throw new InvalidOperationException("The connection string has no Data Source.");
            string schema = ResolvePath(Setting("Schema"));
            string fresh = Setting("Fresh");
            lock (DatabaseState.Sync)
            {
                DatabaseState st = DatabaseState.For(file);
                if (!st.Initialised)
                {
                    if (fresh != null && fresh.Equals("true", StringComparison.OrdinalIgnoreCase))
                        foreach (string f in new[] { file, file + "-journal", file + "-wal", file + "-shm" })
                            if (File.Exists(f)) File.Delete(f);
                    bool isNew = !File.Exists(file);
                    string dir = Path.GetDirectoryName(file);
                    if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                    SqliteConnection conn = Connect(file);
                    try
                    {
                        if (schema != null) LoadSchema(conn, st, schema, isNew);
                    }
                    catch
                    {
                        conn.Dispose();
                        if (isNew) File.Delete(file);
                        throw;
                    }
                    st.Initialised = true;
                    inner = conn;
                }
                else
                    inner = Connect(file);
                state = st;
            }
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        public override void Close()
        {
            if (inner == null) return;
            ActiveTransaction = null;
            inner.Dispose();            // rolls back an open transaction
            inner = null;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (ActiveTransaction != null) throw new InvalidOperationException("The connection already has a transaction.");
            // The isolation level is only stored and reported back by the transaction; the SQLite
            // transaction is begun without it, whereas SqlConnection.BeginTransaction applies the
            // requested level on the server.
            ActiveTransaction = new SqlServerStandInTransaction(this, Inner.BeginTransaction(), isolationLevel);
            return ActiveTransaction;
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlServerStandInCommand { Connection = this };
        }

        private static SqliteConnection Connect(string file)
        {
            var conn = new SqliteConnection("Data Source=" + file + ";Default Timeout=30;Journal Mode=WAL");
            conn.Open();
            return conn;
        }

        /// <summary>Runs the schema's GO batches on a new file; on an existing one only remembers its procedures.</summary>
        private static void LoadSchema(SqliteConnection conn, DatabaseState st, string schemaFile, bool create)
        {
            string text = File.ReadAllText(schemaFile);
            using (SqliteTransaction tx = create ? conn.BeginTransaction() : null)
            {
                var runner = new BatchRunner(conn, tx, st);
                foreach (string batch in Regex.Split(text, @"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    List<Token> tokens = TSqlTranslator.Tokenize(batch);
                    if (tokens.Count == 0) continue;
                    foreach (Stmt stmt in TSqlTranslator.Parse(tokens))
                    {
                        try
                        {
                            if (create)
                                runner.Run(stmt, new Scope());
                            else if (stmt is ProcedureDef)
                                st.Remember((ProcedureDef)stmt);
                        }
                        catch (Exception e)
                        {
                            throw new InvalidOperationException("Schema " + schemaFile + ": " + e.Message + "\nin batch:\n" + batch.Trim(), e);
                        }
                    }
                }
                if (tx != null) tx.Commit();
            }
        }

        private string Setting(string key)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object value;
            return builder.TryGetValue(key, out value) ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;
        }

        private static string ResolvePath(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            return Path.GetFullPath(Path.IsPathRooted(path) ? path : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path));
        }
    }

    public sealed class SqlServerStandInTransaction : DbTransaction
    {
        private SqlServerStandInConnection connection;
        private readonly IsolationLevel isolationLevel;
        internal readonly SqliteTransaction Inner;

        internal SqlServerStandInTransaction(SqlServerStandInConnection connection, SqliteTransaction inner, IsolationLevel isolationLevel)
        {
            this.connection = connection;
            Inner = inner;
            this.isolationLevel = isolationLevel;
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return isolationLevel; }
        }

        public override void Commit()
        {
            Finish().Commit();
        }

        public override void Rollback()
        {
            Finish().Rollback();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && connection != null && connection.State == ConnectionState.Open) Rollback();
            base.Dispose(disposing);
        }

        private SqliteTransaction Finish()
        {
            if (connection == null) throw new InvalidOperationException("The transaction has already been committed or rolled back.");
            connection.ActiveTransaction = null;
            connection = null;
            return Inner;
        }
    }

    public sealed class SqlServerStandInParameter : DbParameter
    {
        private string name = "";
        private string sourceColumn = "";

        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override int Size { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; }
        public override object Value { get; set; }

        public SqlServerStandInParameter()
        {
            Direction = ParameterDirection.Input;
            SourceVersion = DataRowVersion.Current;
            DbType = DbType.String;
        }

        public override string ParameterName
        {
            get { return name; }
            set { name = value ?? ""; }
        }

        public override string SourceColumn
        {
            get { return sourceColumn; }
            set { sourceColumn = value ?? ""; }
        }

        public override void ResetDbType()
        {
            DbType = DbType.String;
        }
    }

    public sealed class SqlServerStandInParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> items = new List<DbParameter>();

        public override int Count { get { return items.Count; } }
        public override object SyncRoot { get { return items; } }
        public override bool IsFixedSize { get { return false; } }
        public override bool IsReadOnly { get { return false; } }
        public override bool IsSynchronized { get { return false; } }

        public override int Add(object value)
        {
            items.Add((DbParameter)value);
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values) Add(value);
        }

        public override void Clear() { items.Clear(); }
        public override bool Contains(object value) { return items.Contains((DbParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((System.Collections.ICollection)items).CopyTo(array, index); }
        public override System.Collections.IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public override int IndexOf(object value) { return items.IndexOf((DbParameter)value); }
        public override void Insert(int index, object value) { items.Insert(index, (DbParameter)value); }
        public override void Remove(object value) { items.Remove((DbParameter)value); }
        public override void RemoveAt(int index) { items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return items[index]; }
        protected override void SetParameter(int index, DbParameter value) { items[index] = value; }

        public override int IndexOf(string parameterName)
        {
            string wanted = (parameterName ?? "").TrimStart('@');
            return items.FindIndex(p => string.Equals(p.ParameterName.TrimStart('@'), wanted, StringComparison.OrdinalIgnoreCase));
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            int i = IndexOf(parameterName);
            if (i < 0) throw new IndexOutOfRangeException("No parameter " + parameterName);
            return items[i];
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            int i = IndexOf(parameterName);
            if (i < 0) throw new IndexOutOfRangeException("No parameter " + parameterName);
            items[i] = value;
        }
    }

    public sealed class SqlServerStandInCommand : DbCommand
    {
        private readonly SqlServerStandInParameterCollection parameters = new SqlServerStandInParameterCollection();
        private string commandText = "";

        public SqlServerStandInCommand()
        {
            CommandTimeout = 30;
            CommandType = CommandType.Text;
            UpdatedRowSource = UpdateRowSource.None;
        }

        public override string CommandText
        {
            get { return commandText; }
            set { commandText = value ?? ""; }
        }

        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbTransaction DbTransaction { get; set; }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return parameters; }
        }

        /// <summary>
        /// Both bodies are empty: Cancel stops nothing here, while SqlCommand.Cancel tries to stop
        /// a running command, and Prepare prepares nothing, while SqlCommand.Prepare creates a
        /// prepared version of the command on the server.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }

        protected override DbParameter CreateDbParameter()
        {
            return new SqlServerStandInParameter();
        }

        public override int ExecuteNonQuery()
        {
            return Run().RowsAffected;
        }

        public override object ExecuteScalar()
        {
            BatchRunner runner = Run();
            if (runner.Results.Count == 0 || runner.Results[0].Rows.Count == 0 || runner.Results[0].Columns.Count == 0) return null;
            return runner.Results[0].Rows[0][0];
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            // The whole batch runs and all its result sets are read into DataTables before the
            // reader is returned, unlike SqlCommand.ExecuteReader, whose SqlDataReader streams
            // rows from the server as it advances.
            BatchRunner runner = Run();
            var connection = (SqlServerStandInConnection)DbConnection;
            return new SqlServerStandInDataReader(runner, (behavior & CommandBehavior.CloseConnection) != 0 ? connection : null);
        }

        private BatchRunner Run()
        {
            var connection = DbConnection as SqlServerStandInConnection;
            if (connection == null) throw new InvalidOperationException("The command has no open stand-in connection.");
            var transaction = (DbTransaction as SqlServerStandInTransaction) ?? connection.ActiveTransaction;
            var runner = new BatchRunner(connection.Inner, transaction == null ? null : transaction.Inner, connection.DatabaseState) { Timeout = CommandTimeout };
            var scope = new Scope();
            foreach (DbParameter p in parameters)
                scope.Values[p.ParameterName.TrimStart('@').ToLowerInvariant()] = SqlTypes.ToSqlite(p.Value);
            // Only CommandType.Text runs; SqlCommand also accepts CommandType.StoredProcedure,
            // which this stub rejects with NotSupportedException, so procedures are reached only
            // through EXEC in the command text.
            if (CommandType != CommandType.Text) throw new NotSupportedException("CommandType " + CommandType);
            runner.Run(TSqlTranslator.Parse(TSqlTranslator.Tokenize(CommandText)), scope);
            return runner;
        }
    }

    /// <summary>Variables of a batch (its parameters) or of a procedure call (its arguments): lower case names, without @.</summary>
    internal sealed class Scope
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>Runs parsed T-SQL statements on SQLite and keeps their result sets as SQL Server would type them.</summary>
    internal sealed class BatchRunner
    {
        private static readonly Regex DateTimeText = new Regex(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}(\.\d{1,7})?$");

        private readonly SqliteConnection connection;
        private readonly SqliteTransaction transaction;
        private readonly DatabaseState state;
        public readonly List<DataTable> Results = new List<DataTable>();
        public readonly List<string[]> ColumnNames = new List<string[]>();
        public int RowsAffected = -1;
        public int Timeout = 30;

        public BatchRunner(SqliteConnection connection, SqliteTransaction transaction, DatabaseState state)
        {
            this.connection = connection;
            this.transaction = transaction;
            this.state = state;
        }

        public void Run(IEnumerable<Stmt> statements, Scope scope)
        {
            foreach (Stmt stmt in statements) Run(stmt, scope);
        }

        public void Run(Stmt stmt, Scope scope)
        {
            if (stmt is SimpleStmt)
                Simple(((SimpleStmt)stmt).Tokens, scope);
            else if (stmt is IfStmt)
            {
                var s = (IfStmt)stmt;
                var test = new List<Token>();
                test.AddRange(TSqlTranslator.Tokenize("select case when"));
                test.AddRange(s.Condition);
                test.AddRange(TSqlTranslator.Tokenize("then 1 else 0 end"));
                if (Convert.ToInt64(Scalar(test, scope), CultureInfo.InvariantCulture) == 1)
                    Run(s.Then, scope);
                else if (s.Else != null)
                    Run(s.Else, scope);
            }
            else if (stmt is BlockStmt)
                Run(((BlockStmt)stmt).Body, scope);
            else if (stmt is ExecStmt)
                Exec((ExecStmt)stmt, scope);
            else if (stmt is ProcedureDef)
                state.Remember((ProcedureDef)stmt);
        }

        private void Simple(List<Token> tokens, Scope scope)
        {
            SqliteStatement sql = TSqlTranslator.Translate(tokens);
            using (SqliteCommand cmd = Command(sql, scope))
            {
                if (sql.Kind == SqlKind.Query)
                {
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                        Materialise(reader, sql);
                }
                else
                {
                    int n = cmd.ExecuteNonQuery();
                    if (sql.Kind == SqlKind.Dml) RowsAffected = Math.Max(RowsAffected, 0) + n;
                }
            }
        }

        /// <summary>exec proc 'a', @b: binds the arguments, in order, to the procedure's @parameters and runs its body.</summary>
        private void Exec(ExecStmt exec, Scope scope)
        {
            ProcedureDef proc = state.FindProcedure(exec.Procedure);
            if (exec.Args.Count != proc.Parameters.Count)
                throw new InvalidOperationException("Procedure " + proc.Name + " expects " + proc.Parameters.Count + " arguments, got " + exec.Args.Count + ".");
            var inner = new Scope();
            for (int i = 0; i < exec.Args.Count; i++)
                inner.Values[proc.Parameters[i].Name] = SqlTypes.Coerce(Value(exec.Args[i], scope), proc.Parameters[i].TypeName);
            Run(proc.Body, inner);
        }

        private object Value(List<Token> expression, Scope scope)
        {
            if (expression.Count == 1 && expression[0].Kind == TokenKind.Variable)
            {
                object value;
                string name = TSqlTranslator.VariableName(expression[0]);
                if (!scope.Values.TryGetValue(name, out value)) throw new InvalidOperationException("Must declare the scalar variable \"@" + name + "\".");
                return value;
            }
            var select = new List<Token> { new Token(TokenKind.Word, "select") };
            select.AddRange(expression);
            return Scalar(select, scope);
        }

        private object Scalar(List<Token> select, Scope scope)
        {
            using (SqliteCommand cmd = Command(TSqlTranslator.Translate(select), scope))
                return cmd.ExecuteScalar() ?? DBNull.Value;
        }

        private SqliteCommand Command(SqliteStatement sql, Scope scope)
        {
            SqliteCommand cmd = connection.CreateCommand();
            cmd.CommandText = sql.Sql;
            cmd.CommandTimeout = Timeout;
            if (transaction != null) cmd.Transaction = transaction;
            foreach (string name in sql.Variables)
            {
                object value;
                if (!scope.Values.TryGetValue(name, out value))
                {
                    cmd.Dispose();
                    throw new InvalidOperationException("Must declare the scalar variable \"@" + name + "\".");
                }
                SqliteParameter p = cmd.CreateParameter();
                p.ParameterName = "@" + name;
                p.Value = value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        /// <summary>Reads a result set into a DataTable whose column types follow the declared SQL Server types.</summary>
        private void Materialise(SqliteDataReader reader, SqliteStatement sql)
        {
            int n = reader.FieldCount;
            var names = new string[n];
            var declared = new string[n];
            for (int i = 0; i < n; i++)
            {
                names[i] = reader.GetName(i);
                declared[i] = reader.GetDataTypeName(i);
            }
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[n];
                for (int i = 0; i < n; i++) row[i] = Raw(reader, i);
                rows.Add(row);
            }

            SelectHints hints = sql.Hints ?? new SelectHints();
            bool positional = !hints.HasStar && hints.Items.Count == n;
            var table = new DataTable { Locale = CultureInfo.InvariantCulture };
            var used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            int unnamed = 0;
            var types = new Type[n];
            for (int i = 0; i < n; i++)
            {
                SelectItem item = positional ? hints.Items[i] : hints.Items.FirstOrDefault(x => x.Alias != null && x.Alias.Equals(names[i], StringComparison.OrdinalIgnoreCase));
                if (positional && item.Unnamed) names[i] = "";
                Type type = SqlTypes.ClrType(declared[i]);
                if (type == null && item != null) type = item.Type;
                if (type == null) type = Infer(rows, i);
                int scale = SqlTypes.Scale(declared[i]);
                try
                {
                    foreach (object[] row in rows) row[i] = SqlTypes.FromSqlite(row[i], type, scale);
                }
                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
                {
                    type = typeof(object);
                }
                types[i] = type;

                // the names a data adapter gives: Column1 for no name, x1 for a second x
                string columnName = names[i].Length == 0 ? "Column" + (++unnamed) : names[i];
                for (int k = 1; used.Contains(columnName); k++) columnName = names[i] + k;
                used.Add(columnName);
                table.Columns.Add(columnName, type);
            }
            table.BeginLoadData();
            foreach (object[] row in rows) table.Rows.Add(row);
            table.EndLoadData();
            table.AcceptChanges();
            Results.Add(table);
            ColumnNames.Add(names);
        }

        private static object Raw(SqliteDataReader reader, int i)
        {
            if (reader.IsDBNull(i)) return DBNull.Value;
            try
            {
                return reader.GetValue(i);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                return reader.GetString(i);     // not of the declared type: kept as text
            }
        }

        /// <summary>Type of an expression column without declared type: integers as int (as count() is), dates written
        /// as 'yyyy-MM-dd HH:mm:ss.fff' as datetime.</summary>
        private static Type Infer(List<object[]> rows, int i)
        {
            Type found = null;
            bool dates = true, ints = true;
            foreach (object[] row in rows)
            {
                object v = row[i];
                if (v is DBNull) continue;
                Type t = v is long ? typeof(long) : v.GetType();
                if (found == null) found = t;
                else if (found != t)
                {
                    if ((found == typeof(long) || found == typeof(double)) && (t == typeof(long) || t == typeof(double))) found = typeof(double);
                    else return typeof(object);
                }
                if (v is string && !DateTimeText.IsMatch((string)v)) dates = false;
                if (v is long && ((long)v < int.MinValue || (long)v > int.MaxValue)) ints = false;
            }
            if (found == null) return typeof(string);
            if (found == typeof(string)) return dates ? typeof(DateTime) : typeof(string);
            if (found == typeof(long)) return ints ? typeof(int) : typeof(long);
            return found;
        }
    }

    /// <summary>Reader over the materialised result sets; closes the connection when asked to.</summary>
    public sealed class SqlServerStandInDataReader : DbDataReader
    {
        private readonly DataTableReader inner;
        private readonly List<string[]> names;
        private readonly int recordsAffected;
        private SqlServerStandInConnection closeWith;
        private int current;

        internal SqlServerStandInDataReader(BatchRunner runner, SqlServerStandInConnection closeWith)
        {
            var tables = runner.Results.ToList();
            names = runner.ColumnNames.ToList();
            if (tables.Count == 0)
            {
                tables.Add(new DataTable());
                names.Add(new string[0]);
            }
            inner = new DataTableReader(tables.ToArray());
            recordsAffected = runner.RowsAffected;
            this.closeWith = closeWith;
        }

        public override int Depth { get { return 0; } }
        public override int FieldCount { get { return inner.FieldCount; } }
        public override bool HasRows { get { return inner.HasRows; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int RecordsAffected { get { return recordsAffected; } }
        public override object this[int ordinal] { get { return inner.GetValue(ordinal); } }
        public override object this[string name] { get { return inner.GetValue(GetOrdinal(name)); } }

        public override void Close()
        {
            inner.Close();
            if (closeWith != null)
            {
                closeWith.Close();
                closeWith = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        public override bool NextResult()
        {
            if (!inner.NextResult()) return false;
            current++;
            return true;
        }

        public override bool Read() { return inner.Read(); }

        /// <summary>The name SQL Server gives: duplicates stay as they are, expressions without alias have none.</summary>
        public override string GetName(int ordinal) { return names[current][ordinal]; }

        public override int GetOrdinal(string name)
        {
            string[] list = names[current];
            int i = Array.IndexOf(list, name);
            if (i < 0) i = Array.FindIndex(list, x => string.Equals(x, name, StringComparison.OrdinalIgnoreCase));
            if (i < 0) throw new IndexOutOfRangeException(name);
            return i;
        }

        public override bool GetBoolean(int ordinal) { return inner.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return inner.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return inner.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return inner.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return inner.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return inner.GetDouble(ordinal); }
        public override System.Collections.IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override Type GetFieldType(int ordinal) { return inner.GetFieldType(ordinal); }
        public override float GetFloat(int ordinal) { return inner.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return inner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return inner.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return inner.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return inner.GetInt64(ordinal); }
        public override DataTable GetSchemaTable() { return inner.GetSchemaTable(); }
        public override string GetString(int ordinal) { return inner.GetString(ordinal); }
        public override object GetValue(int ordinal) { return inner.GetValue(ordinal); }
        public override int GetValues(object[] values) { return inner.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }
    }
}
