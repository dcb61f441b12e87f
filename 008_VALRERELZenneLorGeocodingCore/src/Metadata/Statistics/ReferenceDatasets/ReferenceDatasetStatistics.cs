/*
 * Holds query statistics for one reference dataset: its name, the queries run against it and a
 * result set. ToString flattens the queries into tab-separated text, one line per query.
 */
using System.Collections.Generic;
using System.Text;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Statistics.ReferenceDatasets;
using VALREREL.ZenneLor.Common.Core.Geocoders.ReferenceDatasets.Sources.Interfaces;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;

namespace VALREREL.ZenneLor.Geocoding.Core.Metadata.Statistics.ReferenceDatasets
{
    public class ReferenceDatasetStatistics
    {
        public string ReferenceDatasetName { get; set; }
        public List<ReferenceSourceQuery> ReferenceSourceQueries { get; set; }
        public ReferenceSourceQueryResultSet ReferenceSourceQueryResultSet { get; set; }

        /// <summary>
        /// The parameterless constructor passes null, so the name stays null but the query list is
        /// still created.
        /// </summary>
        public ReferenceDatasetStatistics()
            : this(null)
        {
        }

        public ReferenceDatasetStatistics(IFeatureSource referenceDataSource)
            : base()
        {
            // The name is read from the source once, at construction.
            ReferenceDatasetName = referenceDataSource != null ? referenceDataSource.Name : null;
            // The list starts empty so callers can add queries without a null check.
            ReferenceSourceQueries = new List<ReferenceSourceQuery>();
        }

        public override string ToString()
        {

            StringBuilder returnWhat = new StringBuilder();
            // Each query gives one line of seven tab-separated columns, with the dataset name
            // repeated on every line. An empty list gives an empty string.
            foreach (ReferenceSourceQuery feature in ReferenceSourceQueries)
            {
                returnWhat.Append(ReferenceDatasetName);
                returnWhat.Append("\t");
                returnWhat.Append(feature.Attempted);
                returnWhat.Append("\t");
                // Duration is written as total milliseconds, so a 1.5-second query appears as
                // 1500.
                returnWhat.Append(feature.Duration.TotalMilliseconds);
                returnWhat.Append("\t");
                returnWhat.Append(feature.NumberOfResultRows);
                returnWhat.Append("\t");
                returnWhat.Append(feature.RelaxedAttributes);
                returnWhat.Append("\t");
                returnWhat.Append(feature.Sql);
                returnWhat.Append("\t");
                returnWhat.Append(feature.StreetAddress);
                returnWhat.AppendLine();
            }
            return returnWhat.ToString();
        }
    }
}
