// Stand-in for the client program's data layer: the credentials of the signed-in technician and a
// unit of work over one SQLite database file (through Mono.Data.Sqlite).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using BrariVan.Core.Credential;

namespace BrariVan.Core.Credential
{
    /// <summary>
    /// Who is signed in and which database file the session works on.
    /// </summary>
    public sealed class Credentials
    {
        public Credentials(string technicianName, string databaseFile)
        {
            TechnicianName = technicianName;
            DatabaseFile = Path.GetFullPath(databaseFile);
        }

        public string TechnicianName { get; private set; }

        public string DatabaseFile { get; private set; }
    }
}

namespace BrariVan.Core.DataAccess
{
    /// <summary>
    /// A unit of work over the credentials' database: reads run at once, writes are queued and run
    /// in one transaction by SaveChanges.
    /// </summary>
    public sealed class DBSession : IDisposable
    {
        private readonly Credentials _credentials;
        private readonly List<Action> _pendingWrites = new List<Action>();
        private SqliteConnection _connection;
        private SqliteTransaction _transaction;

        private DBSession(Credentials credentials)
        {
            _credentials = credentials;
        }

        public static DBSession OpenNew(Credentials credentials)
        {
            return new DBSession(credentials);
        }

        public Credentials Credentials
        {
            get { return _credentials; }
        }

        /// <summary>
        /// Opens the connection (once) and returns this same session.
        /// </summary>
        public DBSession Connect()
        {
            if (_connection == null)
            {
                _connection = new SqliteConnection("Data Source=" + _credentials.DatabaseFile + ";Version=3;");
                _connection.Open();
                using (SqliteCommand command = new SqliteCommand("PRAGMA foreign_keys = ON;", _connection))
                {
                    command.ExecuteNonQuery();
                }
            }
            return this;
        }

        /// <summary>
        /// Closes the connection; queued writes stay for a later SaveChanges.
        /// </summary>
        public void Dispose()
        {
            if (_connection != null)
            {
                _connection.Dispose();
                _connection = null;
            }
        }

        /// <summary>
        /// Drops the queued writes and closes the connection.
        /// </summary>
        public void Close()
        {
            _pendingWrites.Clear();
            Dispose();
        }

        /// <summary>
        /// Queues a write for SaveChanges.
        /// </summary>
        public void Defer(Action write)
        {
            _pendingWrites.Add(write);
        }

        /// <summary>
        /// Runs the queued writes in order in one transaction and commits; on failure nothing is
        /// written. Either way the queue is emptied.
        /// </summary>
        public void SaveChanges()
        {
            bool opened = _connection == null;
            Connect();
            try
            {
                using (_transaction = _connection.BeginTransaction())
                {
                    foreach (Action write in _pendingWrites.ToList())
                    {
                        write();
                    }
                    _transaction.Commit();
                }
            }
            finally
            {
                _transaction = null;
                _pendingWrites.Clear();
                if (opened)
                {
                    Dispose();
                }
            }
        }

        /// <summary>
        /// Runs a query now; the values go as parameters @p0, @p1, ...
        /// </summary>
        public DataTable Query(string sql, params object[] values)
        {
            return Run(sql, values, command =>
            {
                DataTable table = new DataTable();
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        table.Columns.Add(reader.GetName(i), typeof(object));
                    }
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        table.Rows.Add(row);
                    }
                }
                return table;
            });
        }

        /// <summary>
        /// Runs a statement; the values go as parameters @p0, @p1, ...
        /// </summary>
        public int Execute(string sql, params object[] values)
        {
            return Run(sql, values, command => command.ExecuteNonQuery());
        }

        private T Run<T>(string sql, object[] values, Func<SqliteCommand, T> run)
        {
            bool opened = _connection == null;
            Connect();
            try
            {
                using (SqliteCommand command = new SqliteCommand(sql, _connection, _transaction))
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                    }
                    return run(command);
                }
            }
            finally
            {
                if (opened)
                {
                    Dispose();
                }
            }
        }

        /// <summary>
        /// Creates the database file when it does not exist yet: Host.sql first, then every other
        /// *.sql file beside the program.
        /// </summary>
        public static void EnsureDatabase(Credentials credentials)
        {
            if (File.Exists(credentials.DatabaseFile))
            {
                return;
            }

            string folder = AppDomain.CurrentDomain.BaseDirectory;
            IEnumerable<string> scripts = new[] { Path.Combine(folder, "Host.sql") }
                .Concat(Directory.GetFiles(folder, "*.sql").Where(f => Path.GetFileName(f) != "Host.sql").OrderBy(f => f));

            SqliteConnection.CreateFile(credentials.DatabaseFile);
            DBSession session = OpenNew(credentials).Connect();
            try
            {
                foreach (string script in scripts)
                {
                    string sql = File.ReadAllText(script);
                    session.Defer(() => session.Execute(sql));
                }
                session.SaveChanges();
            }
            finally
            {
                session.Close();
            }
        }
    }
}
