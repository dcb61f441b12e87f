using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Text.RegularExpressions;
using VALREREL.ZenneLor.Common.Census.OutputData.CensusRecords;
using VALREREL.ZenneLor.Common.Census.PointIntersecters.Interfaces;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Utils.Databases;

namespace VALREREL.ZenneLor.Common.Census.PointIntersecters
{
    /// <summary>
    /// The census database an intersection query runs in: the block (or tract) polygons, the
    /// per-state area files, or the nation-wide files.
    /// </summary>
    public enum CensusDatabase
    {
        Point,
        State,
        Country,
    }

    /// <summary>
    /// One point-in-polygon query and the database it runs in. Its select list names its columns
    /// after the CensusOutputRecord properties they fill.
    /// </summary>
    public class CensusQuery
    {
        public CensusDatabase CensusDatabase { get; set; }
        public SqlCommand SqlCommand { get; set; }

        public CensusQuery(CensusDatabase censusDatabase, SqlCommand sqlCommand)
        {
            CensusDatabase = censusDatabase;
            SqlCommand = sqlCommand;
        }
    }

    /// <summary>
    /// Places a point in the census geographies of one year by point-in-polygon queries on SQL
    /// Server census databases (geography column shapeGeog, SRID 4269, the NAD 83 of the TIGER
    /// files). Subclasses give each year's tables and columns; every query's columns are aliased to
    /// the record property they fill, and the first row of each fills the record.
    /// </summary>
    public abstract class CensusPointIntersector : ICensusPointIntersector
    {
        public const int SRID = 4269;

        public double Version { get; set; }
        public abstract CensusYear CensusYear { get; }

        public QueryManager PointQueryManager { get; set; }
        public QueryManager StateQueryManager { get; set; }
        public QueryManager CountryQueryManager { get; set; }

        protected CensusPointIntersector(double version, DataProviderType dataProviderType, DatabaseType databaseType, string pointConnectionString, string stateConnectionString, string countryConnectionString)
        {
            Version = version;
            PointQueryManager = new QueryManager(dataProviderType, databaseType, pointConnectionString);
            StateQueryManager = new QueryManager(dataProviderType, databaseType, stateConnectionString);
            CountryQueryManager = new QueryManager(dataProviderType, databaseType, countryConnectionString);
        }

        /// <summary>
        /// The year's queries for the point. Queries on per-state tables are left out when the
        /// state is not a two-letter abbreviation.
        /// </summary>
        public abstract List<CensusQuery> BuildQueries(double latitude, double longitude, string state);

        /// <summary>
        /// One record, filled from the first row each query returns; a query without rows leaves
        /// its fields null.
        /// </summary>
        public List<CensusOutputRecord> GetCensusRecords(double latitude, double longitude, string state)
        {
            DateTime start = DateTime.Now;
            CensusOutputRecord record = new CensusOutputRecord();
            record.CensusYear = CensusYear;

            foreach (CensusQuery query in BuildQueries(latitude, longitude, state))
            {
                DataTable table = ExecuteQuery(GetQueryManager(query.CensusDatabase), query.SqlCommand);
                if (table != null && table.Rows.Count > 0)
                {
                    foreach (DataColumn column in table.Columns)
                    {
                        PropertyInfo property = typeof(CensusOutputRecord).GetProperty(column.ColumnName);
                        object value = table.Rows[0][column];
                        if (property != null && property.PropertyType == typeof(string) && value != DBNull.Value)
                        {
                            property.SetValue(record, Convert.ToString(value).Trim(), null);
                        }
                    }
                }
            }

            record.CensusTimeTaken = (DateTime.Now - start).TotalMilliseconds;
            return new List<CensusOutputRecord> { record };
        }

        public QueryManager GetQueryManager(CensusDatabase censusDatabase)
        {
            switch (censusDatabase)
            {
                case CensusDatabase.State:
                    return StateQueryManager;
                case CensusDatabase.Country:
                    return CountryQueryManager;
                default:
                    return PointQueryManager;
            }
        }

        /// <summary>
        /// Runs one query with its parameters.
        /// </summary>
        protected virtual DataTable ExecuteQuery(QueryManager queryManager, SqlCommand command)
        {
            queryManager.AddParameters(command.Parameters);
            return queryManager.ExecuteDataTable(CommandType.Text, command.CommandText, true);
        }

        /// <summary>
        /// SELECT TOP 1 selectList FROM table WHERE the polygon holds the point, the point passed
        /// as the parameters @latitude and @longitude.
        /// </summary>
        protected static SqlCommand BuildPointInPolygonQuery(string selectList, string table, double latitude, double longitude)
        {
            string sql = "SELECT TOP 1 " + selectList + " FROM " + table
                + " WHERE shapeGeog.STIntersects(geography::Point(@latitude, @longitude, " + SRID + ")) = 1";
            SqlCommand command = new SqlCommand(sql);
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("latitude", SqlDbType.Float, latitude));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("longitude", SqlDbType.Float, longitude));
            return command;
        }

        /// <summary>
        /// The per-state table [ST_suffix], or null when the state is not a two-letter abbreviation
        /// (table names cannot be parameters).
        /// </summary>
        protected static string StateTable(string state, string suffix)
        {
            if (state == null || !Regex.IsMatch(state.Trim(), "^[A-Za-z]{2}$"))
            {
                return null;
            }
            return "[" + state.Trim().ToUpperInvariant() + "_" + suffix + "]";
        }

        /// <summary>
        /// Adds a point-in-polygon query unless its table is null.
        /// </summary>
        protected static void AddQuery(List<CensusQuery> queries, CensusDatabase censusDatabase, string selectList, string table, double latitude, double longitude)
        {
            if (table != null)
            {
                queries.Add(new CensusQuery(censusDatabase, BuildPointInPolygonQuery(selectList, table, latitude, longitude)));
            }
        }
    }
}
