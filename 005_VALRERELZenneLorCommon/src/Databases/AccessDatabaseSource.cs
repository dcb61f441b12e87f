/*
 * Holds the location and credentials of an Access (Jet OLE DB) database and builds an
 * OleDbConnection to it only when the connection is first asked for. It also keeps running counts
 * of reads, writes, updates and deletes, and of cache hits and misses. Each count goes up by one
 * through its method, or is merged from another statistics object through Add.
 */
using System;
using System.Data.OleDb;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Metadata.Statistics;
namespace VALREREL.ZenneLor.Common.Databases
{
    public class AccessDatabaseSource : IDatabaseStatistics, ICacheStatistics
    {
        #region IDatabaseStatistics
        private int _Reads = 0;
        private int _Writes = 0;
        private int _Updates = 0;
        private int _Deletes = 0;
        private int _Hits = 0;
        private int _Misses = 0;
        
        
        
		#endregion
        
        #region Properties
        private string _UserName = null;
        private string _Password = null;
        private string _DataSource = null;



        private OleDbConnection _OleDbConnection = null;
        public OleDbConnection OleDbConnection
        {
            get
            {
                if (_OleDbConnection == null)
                {
                    try
                    {
                        // The connection string carries only the provider and DataSource, so
                        // UserName and Password are not part of it. The connection is made once
                        // and is not opened here, so a later change to DataSource does not change
                        // a connection that already exists.
                        _OleDbConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + this.DataSource);
                    }
                    catch (Exception e)
                    {
                        throw new Exception("An exception occurred trying to create database connection", e);
                    }
                }

                
                return _OleDbConnection;
            }

            // Setting a new connection replaces the cached one; setting null makes the next get
            // build a fresh connection from DataSource.
            set { _OleDbConnection = value; }
        }
        public string DataSource
        {
            get { return _DataSource; }
            set { _DataSource = value; }
        }
        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }
        #endregion

        #region Constructors
        public AccessDatabaseSource()
        {

        }

        public AccessDatabaseSource(string dataSource)
        {
            DataSource = dataSource;
            // With this constructor the credentials are empty strings rather than null.
            UserName = "";
            Password = "";
        }

        public AccessDatabaseSource(string dataSource, string userName, string password)
        {
            DataSource = dataSource;
            UserName = userName;
            Password = password;
        }
		#endregion


        #region IDatabaseStatistics
        public int Reads
        {
            get
            {
                return _Reads;
            }
            set { _Reads = value; }
        }
        public int Writes
        {
            get
            {
                return _Writes;
            }
            set { _Writes = value; }
        }
        public int Updates
        {
            get
            {
                return _Updates;
            }
            set { _Updates = value; }
        }
        public int Deletes
        {
            get
            {
                return _Deletes;
            }
            set { _Deletes = value; }
        }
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
        /// Adds the other object's counts onto these and leaves the other object unchanged: Reads
        /// of 3 plus another's 2 gives 5.
        /// </summary>
        public void Add(IDatabaseStatistics databaseStatistics)
        {
            Reads += databaseStatistics.Reads;
            Updates += databaseStatistics.Updates;
            Deletes += databaseStatistics.Deletes;
            Writes += databaseStatistics.Writes;
        }

		#endregion

		#region ICacheStatistics
		public int Hits
		{
			get
			{
				return _Hits;
			}
			set { _Hits = value; }
		}
		public int Misses
		{
			get
			{
				return _Misses;
			}
			set { _Misses = value; }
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
		/// Because this class implements both interfaces, passing an AccessDatabaseSource to Add
		/// needs a cast to one of them to choose which overload runs.
		/// </summary>
		public void Add(ICacheStatistics cacheStatistics)
		{
			Hits += cacheStatistics.Hits;
			Misses += cacheStatistics.Misses;
		}
		#endregion

	}
}
