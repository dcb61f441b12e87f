/*
 * Holds SQL Server connection settings, builds one cached SqlConnection from them on demand, and
 * keeps counters for database operations and for cache hits and misses. ConnectionString gives
 * either a string set directly or one assembled from DataSource, Catalog, UserName and Password.
 * Connection creates the SqlConnection from that string on first read, and Open, Close and
 * OpenedConnection all act on that cached instance. Settings must be in place before Connection is
 * first read, because later changes do not reach a connection that already exists. The counters
 * are independent of the connection, and Dispose closes and releases the cached connection.
 */
using System;

using System.Data;
using System.Data.SqlClient;

using VALREREL.ZenneLor.Common.Metadata.Statistics;

namespace VALREREL.ZenneLor.Common.Databases
{
    public class SQLServerDatabaseSource : IDatabaseStatistics, ICacheStatistics, IDisposable
    {
        /// <summary>
        /// Set once Dispose(bool) has run, so later Dispose calls and the finalizer do nothing.
        /// </summary>
        private bool _disposed = false;

        private int _Reads;
        private int _Writes;
        private int _Updates;
        private int _Deletes;

        private int _Hits;
        private int _Misses;

        private string _UserName;
        private string _Password;
        private string _Catalog;
        private string _DataSource;
        private string _ConnectionString;

        public string ConnectionString
        {
            get
            {
                // A non-null string set directly always wins over the four parts; with no such
                // string and any part null, the result is an empty string.
                string connectionString = "";

                if (_ConnectionString != null)
                {
                    connectionString = _ConnectionString;
                }
                else if (UserName != null && Password != null && DataSource != null && Catalog != null)
                {
                    // For example DataSource "srv", Catalog "db", UserName "u" and Password "p"
                    // give "Data Source=srv; Initial Catalog=db;uid=u;pwd=p".
                    connectionString = "Data Source=" + DataSource + "; Initial Catalog=" + Catalog + ";uid=" + UserName + ";pwd=" + Password;
                }

                return connectionString;
            }

            set
            {
                _ConnectionString = value;
            }
        }

        private SqlConnection _Connection;
        public SqlConnection Connection
        {
            get
            {
                // Created only once and then reused until the setter or Dispose replaces it, so a
                // later change to ConnectionString has no effect on it.
                if (_Connection == null)
                {
                    try
                    {
                        _Connection = new SqlConnection(ConnectionString);
                    }
                    catch (Exception exc)
                    {
                        // SqlConnection throws for a malformed connection string; the original
                        // exception is kept as the inner exception.
                        throw new Exception("An exception occurred trying to create database connection: " + exc.Message, exc);
                    }
                }

                return _Connection;
            }
            set
            {
                _Connection = value;
            }
        }

        public SqlConnection OpenedConnection
        {
            get
            {
                try
                {
                    // Any state other than Open, such as Closed or Broken, leads to Open(); errors
                    // from Open arrive already wrapped, so the message carries the same prefix
                    // twice.
                    if (Connection != null && Connection.State != ConnectionState.Open)
                    {
                        Open();
                    }
                }
                catch (Exception exc)
                {
                    throw new Exception("An exception occurred trying to open database connection: " + exc.Message, exc);
                }

                return Connection;
            }
        }

        public string DataSource
        {
            get
            {
                return _DataSource;
            }
            set
            {
                _DataSource = value;
            }
        }

        public string Catalog
        {
            get
            {
                return _Catalog;
            }
            set
            {
                _Catalog = value;
            }
        }

        public string Password
        {
            get
            {
                return _Password;
            }
            set
            {
                _Password = value;
            }
        }

        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                _UserName = value;
            }
        }

        public SQLServerDatabaseSource()
        {
        }

        public SQLServerDatabaseSource(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public SQLServerDatabaseSource(string dataSource, string catalog, string userName, string password)
        {
            DataSource = dataSource;
            Catalog = catalog;

            UserName = userName;
            Password = password;
        }

        public void Open()
        {
            try
            {
                if (Connection != null)
                {
                    Connection.Open();
                }
            }
            catch (Exception exc)
            {
                throw new Exception("An exception occurred trying to open database connection: " + exc.Message, exc);
            }
        }

        public void Close()
        {
            try
            {
                if (Connection != null)
                {
                    // Only an Open connection is closed; other states are left as they are and
                    // raise no error here.
                    if (Connection.State == ConnectionState.Open)
                    {
                        Connection.Close();
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception("An exception occurred trying to close database connection: " + exc.Message, exc);
            }
        }



        #region IDatabaseStatistics Members

        public int Reads
        {
            get
            {
                return _Reads;
            }
            set
            {
                _Reads = value;
            }
        }

        public int Writes
        {
            get
            {
                return _Writes;
            }
            set
            {
                _Writes = value;
            }
        }

        public int Updates
        {
            get
            {
                return _Updates;
            }
            set
            {
                _Updates = value;
            }
        }

        public int Deletes
        {
            get
            {
                return _Deletes;
            }
            set
            {
                _Deletes = value;
            }
        }

        /// <summary>
        /// Each increment method adds one to its counter through the property setter.
        /// </summary>
        public void Read()
        {
            Reads++;
        }

        public void Write()
        {
            Writes++;
        }

        public void Update()
        {
            Updates++;
        }

        public void Delete()
        {
            Deletes++;
        }

        /// <summary>
        /// Adds the other object's four counters to this one; a null argument throws
        /// NullReferenceException, and passing this object doubles each count, so Reads 3 becomes
        /// 6.
        /// </summary>
        public void Add(IDatabaseStatistics databaseStatistics)
        {
            Reads += databaseStatistics.Reads;
            Updates += databaseStatistics.Updates;
            Deletes += databaseStatistics.Deletes;
            Writes += databaseStatistics.Writes;
        }

        #endregion

        #region ICacheStatistics Members


        public int Hits
        {
            get
            {
                return _Hits;
            }
            set
            {
                _Hits = value;
            }
        }

        public int Misses
        {
            get
            {
                return _Misses;
            }
            set
            {
                _Misses = value;
            }
        }

        public void Hit()
        {
            Hits++;
        }

        public void Miss()
        {
            Misses++;
        }

        /// <summary>
        /// This class implements both statistics interfaces, so calling Add with a
        /// SQLServerDatabaseSource matches both overloads and needs a cast to pick one.
        /// </summary>
        public void Add(ICacheStatistics cacheStatistics)
        {
            Hits += cacheStatistics.Hits;
            Misses += cacheStatistics.Misses;
        }

        #endregion

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // The connection is touched only when called from Dispose(), since during
                // finalization the SqlConnection may already have been finalized.
                if (disposing)
                {
                    if (_Connection != null)
                    {
                        if (_Connection.State != ConnectionState.Closed)
                        {
                            _Connection.Close();
                        }

                        // Close runs first for any state other than Closed, and Dispose then
                        // releases the connection.
                        _Connection.Dispose();
                    }
                }

                // With the field cleared, a later read of Connection, which does not check
                // _disposed, creates a new connection.
                _Connection = null;


                // Note disposing has been done.
                _disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already done the cleanup, so the finalizer is not needed.
            GC.SuppressFinalize(this);
        }

        // This will be called only if the object is finalized
        // before Dispose and if dispose is not called by the user
        ~SQLServerDatabaseSource()
        {
            // Passing false keeps the finalizer from using the connection object.
            Dispose(false);
        }

        #endregion
    }
}
