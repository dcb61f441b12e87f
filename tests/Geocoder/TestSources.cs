using System;
using System.Collections.Generic;
using System.Data;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.Implementations;

namespace VALREREL.ZenneLor.Tests.Geocoder
{
    /// <summary>
    /// Rows shaped as the census area sources' SELECT gives them.
    /// </summary>
    public static class AreaRows
    {
        public const string ConnectionString = "Data Source=127.0.0.1;Initial Catalog=census;User ID=zenne;Password=zenne";

        public static DataTable Rows(params object[][] rows)
        {
            DataTable table = new DataTable();
            foreach (string column in new[] { "featurePrimaryId", "featureSecondaryId", "name10", "shapeGeog", "shapeGeom", "area", "centroidX", "centroidY" })
            {
                table.Columns.Add(column, column.StartsWith("shape") ? typeof(object) : column == "area" || column.StartsWith("centroid") ? typeof(double) : typeof(string));
            }
            foreach (object[] row in rows)
            {
                table.Rows.Add(row[0], row[1], row[2], DBNull.Value, DBNull.Value, row[3], row[4], row[5]);
            }
            return table;
        }
    }

    /// <summary>
    /// The Census 2010 places source whose query step answers from the given rows instead of
    /// SQL Server, keeping the queries it was given.
    /// </summary>
    public class TestPlaces : Census2010Places
    {
        public Func<ReferenceSourceQuery, DataTable> Answer;
        public List<ReferenceSourceQuery> Queries = new List<ReferenceSourceQuery>();

        public TestPlaces(Func<ReferenceSourceQuery, DataTable> answer)
            : base(DataProviderType.SqlServer, DatabaseType.SqlServer, AreaRows.ConnectionString)
        {
            Answer = answer;
        }

        protected override DataTable ExecuteQuery(ReferenceSourceQuery query)
        {
            Queries.Add(query);
            return Answer(query);
        }
    }

    public class TestStates : Census2010States
    {
        public List<ReferenceSourceQuery> Queries = new List<ReferenceSourceQuery>();

        public TestStates()
            : base(DataProviderType.SqlServer, DatabaseType.SqlServer, AreaRows.ConnectionString)
        {
        }

        protected override DataTable ExecuteQuery(ReferenceSourceQuery query)
        {
            Queries.Add(query);
            return AreaRows.Rows(new object[] { "06", "01779778", "California", 4.2e11, -119.6, 37.2 });
        }
    }
}
