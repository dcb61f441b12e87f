/*
 * Base for bulk-copy implementations that holds the settings a copy needs (target table, batch
 * size, timeout, notify interval, column mappings, options) along with a connection, transaction
 * and query manager, all of which it disposes. Subclasses do the copying and mapping through the
 * abstract methods and report progress by calling OnSqlRowsCopied, which forwards to handlers
 * registered on the SqlRowsCopied event. Handlers are added and removed with compare-and-swap
 * loops, so concurrent subscribers do not overwrite each other. Cleanup follows the Dispose(bool)
 * pattern, with a finalizer as the fallback.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading;

using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;

namespace VALREREL.ZenneLor.Common.Core.Databases.BulkCopys {
    public abstract class AbstractBulkCopy : IBulkCopy, IDisposable {
        /// <summary>
        /// Multicast delegate holding every subscribed handler; it is only swapped whole, never
        /// changed in place.
        /// </summary>
        private SqlRowsCopiedEventHandler _sqlRowsCopiedHandler;
        private bool _disposed = false;

        public event SqlRowsCopiedEventHandler SqlRowsCopied {
            add {
                // Lock-free subscribe: build a combined delegate from a snapshot, then publish it
                // only if the field still equals that snapshot. If another thread changed the
                // field meanwhile, CompareExchange returns the newer value, which becomes the next
                // snapshot, and the loop retries.
                SqlRowsCopiedEventHandler original, combined, current;
                current = _sqlRowsCopiedHandler;
                do {
                    original = current;
                    combined = (SqlRowsCopiedEventHandler)
                       Delegate.Combine(original, value);
                    current = Interlocked.CompareExchange(ref _sqlRowsCopiedHandler, combined, original);
                }
                while (current != original);
            }
            remove {
                // Mirror of add: Delegate.Remove drops the last matching occurrence of value, and
                // the same compare-and-swap retry keeps a concurrent add or remove from being
                // lost. Removing a handler that was never added leaves the list unchanged.
                SqlRowsCopiedEventHandler original, reduced, current;
                current = _sqlRowsCopiedHandler;
                do {
                    original = current;
                    reduced = (SqlRowsCopiedEventHandler)
                       Delegate.Remove(original, value);
                    current = Interlocked.CompareExchange(ref _sqlRowsCopiedHandler, reduced, original);
                }
                while (current != original);
            }
        }

       
        public bool ShouldAbortOnError {
            get;
            set;
        }

        private int _BatchSize;
        public int BatchSize
        {
            get { return _BatchSize; }
            set { _BatchSize = value; }
        }

        private int _BulkCopyTimeout;
        public int BulkCopyTimeout
        {
            get { return _BulkCopyTimeout; }
            set { _BulkCopyTimeout = value; }
        }

        private string _DestinationTableName;
        public string DestinationTableName
        {
            get { return _DestinationTableName; }
            set { _DestinationTableName = value; }
        }

        private int _NotifyAfter;
        public int NotifyAfter {
            get { return _NotifyAfter; }
            set { _NotifyAfter = value; }
        }


        private SqlBulkCopyColumnMappingCollection _ColumnMappings;
        public SqlBulkCopyColumnMappingCollection ColumnMappings {
            get { return _ColumnMappings; }
            set { _ColumnMappings = value; }
        }

        private IDbConnection _Connection;
        public IDbConnection Connection {
            get { return _Connection; }
            set { _Connection = value; }
        }

        private SqlBulkCopyOptions _SqlBulkCopyOptions;
        public SqlBulkCopyOptions SqlBulkCopyOptions {
            get { return _SqlBulkCopyOptions; }
            set { _SqlBulkCopyOptions = value; }
        }

        private IDbTransaction _IDbTransaction;
        public IDbTransaction Transaction {
            get { return _IDbTransaction; }
            set { _IDbTransaction = value; }
        }

        private DatabaseType _DatabaseType;
        public DatabaseType DatabaseType {
            get { return _DatabaseType; }
            set { _DatabaseType = value; }
        }

        private IQueryManager _QueryManager;
        public IQueryManager QueryManager
        {
            get { return _QueryManager; }
            set { _QueryManager = value; }
        }


        public AbstractBulkCopy() {
        }
        

        /// <summary>
        /// Only the connection, options and transaction are set here; the table name, batch size
        /// and other settings keep their defaults until assigned.
        /// </summary>
        public AbstractBulkCopy(IDbConnection conn, SqlBulkCopyOptions sqlBulkCopyOptions, IDbTransaction transaction) {
            Connection = conn;
            SqlBulkCopyOptions = sqlBulkCopyOptions;
            Transaction = transaction;
        }

        /// <summary>
        /// Calls every subscribed handler in the order they were added, and does nothing when there
        /// are none.
        /// </summary>
        protected void OnSqlRowsCopied(object sender, SqlRowsCopiedEventArgs e) {
            if (_sqlRowsCopiedHandler != null)
                _sqlRowsCopiedHandler(sender, e);
        }



   
        //Implement IDisposable
        protected virtual void Dispose(bool disposing) {
            // The flag makes any later call a no-op, so Dispose and the finalizer never release
            // resources twice.
            if (!this._disposed) {
                // Managed objects are touched only on an explicit Dispose; on the finalizer path
                // they may already have been finalized.
                if (disposing) {

                    // The transaction is disposed before its connection is closed.
                    if (_IDbTransaction != null){
                        _IDbTransaction.Dispose();
                    }
                    if (_Connection != null) {
                        if (_Connection.State != ConnectionState.Closed) {
                            _Connection.Close();
                        }
                        _Connection.Dispose();
                    }


                    if (_QueryManager != null)
                    {
                        // The query manager is closed only if its connection is still open, then
                        // disposed.
                        if (_QueryManager.Connection.State != ConnectionState.Closed)
                        {
                            _QueryManager.Close();
                        }
                        _QueryManager.Dispose();
                    }

                }
                // The references are cleared on both paths, so this instance no longer keeps these
                // objects reachable.
                _ColumnMappings = null;
                _Connection = null;
                _IDbTransaction = null;
                _QueryManager = null;
                _disposed = true;
            }
        }


        /// <summary>
        /// Suppressing finalization after a full dispose keeps the finalizer from running
        /// Dispose(false) later.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        

        /// <summary>
        /// Runs only if Dispose was never called, and releases nothing but the references.
        /// </summary>
        ~AbstractBulkCopy() {
            Dispose(false);
        }

        /// <summary>
        /// Each concrete copier supplies the closing, column mapping and the copy overloads for
        /// rows, tables, readers and filtered row states.
        /// </summary>
        public abstract void Close();
        public abstract void GenerateColumnMappings();
        public abstract void GenerateColumnMappings(string[] excludeColumns);
        public abstract void WriteToServer(DataRow[] rows);
        public abstract void WriteToServer(DataTable dataTable);
        public abstract void WriteToServer(IDataReader dataReader);
        public abstract void WriteToServer(DataTable dataTable, DataRowState dataRowState);
        
        
    }
}
