/*
 * Wraps a single OLE DB connection to a database file. The connection is built and opened the
 * first time DatabaseConnection is read, and it is reopened on later reads whenever it is not
 * open. Setting the path also updates DatabaseName from that path. Dispose closes and disposes the
 * connection once; the IsDisposed flag is shared with the finalizer.
 */
using System;
using System.Data;
using System.Data.OleDb;

using VALREREL.ZenneLor.Common.Utils.Files;

namespace VALREREL.ZenneLor.Common.Databases
{
    public class LazyOleDBConnectable : IDisposable
    {
        #region Properties

        private bool _IsDisposed;
        public bool IsDisposed
        {
            get { return _IsDisposed; }
            set { _IsDisposed = value; }
        }

        private string _DatabasePath;
        public string DatabasePath
        {
            get { return _DatabasePath; }
            // Every assignment also derives DatabaseName from the path through
            // FileUtils.GetFileName, so a name set directly is replaced on the next path change.
            set { _DatabasePath = value; DatabaseName = FileUtils.GetFileName(_DatabasePath); }
        }

        private string _DatabaseName;
        public string DatabaseName
        {
            get { return _DatabaseName; }
            set { _DatabaseName = value; }
        }

        private OleDbConnection _DatabaseConnection;
        public OleDbConnection DatabaseConnection
        {
            get
            {
                try
                {
                    if (_DatabaseConnection == null)
                    {
                        // The connection object is created only on the first read, with the path
                        // appended to a fixed provider string. Later reads reuse the same object.
                        _DatabaseConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + DatabasePath);
                    }

                    // Any state other than Open, such as Closed, leads to an Open call. A read
                    // therefore returns an opened connection or throws.
                    if (_DatabaseConnection.State != ConnectionState.Open)
                    {
                        _DatabaseConnection.Open();
                    }
                }
                catch (Exception e)
                {
                    // Failures while creating or opening the connection come back as a generic
                    // Exception, with the provider's error kept as InnerException.
                    throw new Exception("Exception occurred opening database connection", e);
                }

                return _DatabaseConnection;

            }
        }

        #endregion

        public LazyOleDBConnectable(string databasePath)
        {
            DatabasePath = databasePath;
            DatabaseName = FileUtils.GetFileName(databasePath);
        }

        ~LazyOleDBConnectable()
        {
            // The finalizer passes false, so the connection, itself a managed object, is left
            // alone and only the flag is set.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #region helper functions

        /// <summary>
        /// The connection is closed and disposed only on an explicit Dispose call. A second call
        /// does nothing because IsDisposed is already true.
        /// </summary>
        protected void Dispose(bool Disposing)
        {
            if (!this.IsDisposed)
            {
                if (Disposing)
                {
                    try
                    {
                        if (_DatabaseConnection != null)
                        {
                            _DatabaseConnection.Close();
                            _DatabaseConnection.Dispose();
                        }
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Exception occurred closing database connection upon dispose", e);
                    }
                }
            }
            IsDisposed = true;
        }

        #endregion
    }
}
