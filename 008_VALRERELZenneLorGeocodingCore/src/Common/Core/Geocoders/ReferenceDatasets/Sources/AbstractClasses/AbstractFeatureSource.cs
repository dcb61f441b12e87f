using System;
using System.Collections.Generic;
using System.Data;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Geocoders.FeatureMatching;
using VALREREL.ZenneLor.Common.Core.Geocoders.ReferenceDatasets.Sources.Interfaces;
using VALREREL.ZenneLor.Common.Core.Maths.NumericStrings;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.Common.Geographics.Units;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Interfaces;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.ReferenceSources;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatureSets;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;

namespace VALREREL.ZenneLor.Common.Core.Geocoders.ReferenceDatasets.Sources.AbstractClasses
{
    /// <summary>
    /// Base of every reference source: its settings, and the loop that runs its queries through
    /// its QueryManager, turns each returned row into reference features and matched features,
    /// and scores them. Subclasses build the queries, validate the address and read their rows.
    /// </summary>
    public abstract class AbstractFeatureSource : IFeatureSource
    {
        #region Properties

        public string Name { get; set; }
        public ReferenceSourceType ReferenceSourceType { get; set; }
        public AddressFormatType AddressFormatType { get; set; }
        public AddressComponents AddressComponent { get; set; }
        public ReferenceFeatureType ReferenceFeatureType { get; set; }
        public FeatureMatchingGeographyType FeatureMatchingGeographyType { get; set; }
        public Unit CoordinateUnits { get; set; }
        public List<IInterpolationMethod> InterpolationMethods { get; set; }
        public GeocodeQualityType geocodeQualityType;
        public string IdFieldNamePrimary { get; set; }
        public string IdFieldNameSecondary { get; set; }

        /// <summary>
        /// The weights this source's candidates are scored with; when null the configuration's
        /// weights are used.
        /// </summary>
        public AttributeWeightingScheme AttributeWeightingScheme { get; set; }

        public bool HasCoverageRestrictions { get; set; }
        public string[] CoverageRestrictions { get; set; }
        public QueryManager QueryManager { get; set; }
        public NumericStringManager NumericStringManager { get; set; }

        public abstract bool IsRelaxable { get; }
        public abstract bool IsFuzzyable { get; }
        public abstract bool IsCacheable { get; }
        public abstract bool IsSoundexable { get; }
        public abstract AddressComponents[] RequiredAddressComponents { get; }

        #endregion

        #region Constructors

        protected AbstractFeatureSource(DataProviderType providerType, DatabaseType databaseType, string connectionString)
        {
            QueryManager = new QueryManager(providerType, databaseType, connectionString);
            NumericStringManager = new NumericStringManager();
            InterpolationMethods = new List<IInterpolationMethod>();
        }

        #endregion

        #region Abstract methods

        public abstract ReferenceSourceQueryResultSet GetFeaturesWithScoring(ParameterSet parameterSet);
        public abstract bool ValidateParameters(StreetAddress streetAddress, bool shouldThrowException);
        public abstract ReferenceFeatureSet GetFeaturesFromRawDataRow(ParameterSet parameterSet, StreetAddress address, DataRow dr);

        #endregion

        /// <summary>
        /// Names the source after its type.
        /// </summary>
        public void SetReferenceSourceMetaData(ReferenceSourceType referenceSourceType)
        {
            ReferenceSourceType = referenceSourceType;
            Name = new ReferenceSourceTypeManager().GetReferenceSourceName(referenceSourceType);
        }

        /// <summary>
        /// A candidate for a feature: the input address as MatchedAddress, and the feature's own
        /// address parts as MatchedFeatureAddress.
        /// </summary>
        public virtual MatchedFeature GetMatchedFeatureFromReferenceFeature(StreetAddress address, IReferenceFeature referenceFeature)
        {
            MatchedFeature matchedFeature = new MatchedFeature();
            matchedFeature.MatchedReferenceFeature = referenceFeature;
            matchedFeature.MatchedAddress = RelaxableStreetAddress.FromStreetAddress(address);

            StreetAddress featureAddress = referenceFeature.StreetAddressableGeographicFeature as StreetAddress;
            if (featureAddress != null)
            {
                matchedFeature.MatchedFeatureAddress.CopyFrom(featureAddress);
            }
            matchedFeature.MatchedFeatureAddress.Source = Name;

            matchedFeature.PrimaryIdField = IdFieldNamePrimary;
            matchedFeature.PrimaryIdValue = referenceFeature.PrimaryId;
            matchedFeature.SecondaryIdField = IdFieldNameSecondary;
            matchedFeature.SecondaryIdValue = referenceFeature.SecondaryId;
            return matchedFeature;
        }

        /// <summary>
        /// Runs each query through the QueryManager, reads every row into reference features,
        /// keeps the valid candidates as matched features (one per feature id, side and address) and scores them.
        /// The first query that fails stops the loop and is reported on the set.
        /// </summary>
        public ReferenceSourceQueryResultSet GetFeatures(ParameterSet parameterSet, ReferenceSourceQuery[] queries)
        {
            ReferenceSourceQueryResultSet ret = new ReferenceSourceQueryResultSet();
            foreach (ReferenceSourceQuery query in queries)
            {
                ReferenceSourceQueryResult result = new ReferenceSourceQueryResult(query.ParameterSet ?? parameterSet, query.SqlCommand, query.FeatureMatchType);
                result.Side = query.Side;
                result.AttemptedStreetAddress = query.AttemptedStreetAddress;
                ret.ReferenceSourceQueryResults.Add(result);

                try
                {
                    result.Attempted = true;
                    query.Attempted = true;
                    result.Start();
                    DataTable dataTable = ExecuteQuery(query);
                    int rowCount = dataTable != null ? dataTable.Rows.Count : 0;
                    result.End(rowCount);
                    query.NumberOfResultRows = rowCount;
                    query.Duration = result.Duration;

                    if (dataTable != null)
                    {
                        AddMatchedFeatures(parameterSet, result, dataTable.Rows);
                    }
                }
                catch (Exception e)
                {
                    result.Exception = e;
                    result.ExceptionOccurred = true;
                    result.ErrorMessage = e.Message;
                    ret.ErrorMessage = "Error querying source " + Name + ": " + e.Message;
                    ret.Exception = e;
                    ret.ExceptionOccurred = true;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Runs one query with its parameters through the QueryManager and gives its rows.
        /// </summary>
        protected virtual DataTable ExecuteQuery(ReferenceSourceQuery query)
        {
            QueryManager.AddParameters(query.SqlCommand.Parameters);
            return QueryManager.ExecuteDataTable(query.SqlCommand.CommandType, query.SqlCommand.CommandText, true);
        }

        /// <summary>
        /// Reads the rows of one query into the result's candidates and scores them.
        /// </summary>
        public void AddMatchedFeatures(ParameterSet parameterSet, ReferenceSourceQueryResult result, DataRowCollection rows)
        {
            result.ReferenceFeatureType = ReferenceFeatureType;
            result.NumericStringManager = NumericStringManager;
            result.TimeStartResultSetLooping = DateTime.Now;
            HashSet<string> seen = new HashSet<string>();
            foreach (DataRow dr in rows)
            {
                ReferenceFeatureSet featureSet = GetFeaturesFromRawDataRow(parameterSet, parameterSet.StreetAddress, dr);
                foreach (IReferenceFeature referenceFeature in featureSet.ReferenceFeatures)
                {
                    if (!referenceFeature.IsValidCandidate || referenceFeature.ExceptionOccurred)
                    {
                        result.NumberOfInValidCandidates++;
                        continue;
                    }
                    // A source may read one row into several sides or names (ESRI): those are
                    // distinct candidates.
                    NickleStreet street = referenceFeature.StreetAddressableGeographicFeature as NickleStreet;
                    string key = referenceFeature.PrimaryId + "|" + referenceFeature.SecondaryId + "|" + result.Side
                        + "|" + referenceFeature.StreetAddressableGeographicFeature + "|" + (street != null ? street.StreetSide.ToString() : "");
                    if (referenceFeature.PrimaryId != null && !seen.Add(key))
                    {
                        continue;
                    }
                    result.NumberOfValidCandidates++;
                    result.MatchedFeatureCandidateSet.MatchedFeatures.Add(GetMatchedFeatureFromReferenceFeature(parameterSet.StreetAddress, referenceFeature));
                }
            }
            result.TimeEndResultSetLooping = DateTime.Now;

            AttributeWeightingScheme weights = AttributeWeightingScheme;
            if (weights == null && parameterSet.GeocoderConfiguration != null)
            {
                weights = parameterSet.GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme;
            }
            result.TimeStartScoring = DateTime.Now;
            result.ScoreAllMatchedFeatures(parameterSet, weights);
            result.TimeEndScoring = DateTime.Now;
        }
    }
}
