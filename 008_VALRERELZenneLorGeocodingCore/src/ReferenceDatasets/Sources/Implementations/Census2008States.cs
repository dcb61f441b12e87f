/*
 * Configures a state-level reference source that geocodes an address to the centroid of its state
 * polygon. The constructor fixes the address component, quality type, ID column names, the single
 * interpolation method and a weighting that scores on state alone. ValidateParameters gates input
 * on the presence of a state. BuildExactSoundexQueries then builds one parameterized SQL query
 * against the fixed state table, keyed on the state value, together with the attempted address
 * that goes with it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Common.Addresses.AbstractClasses;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.GeographicObjects.Coordinates;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Interfaces;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchingMethods;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers;
using VALREREL.ZenneLor.Geocoding.Core.Metadata;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.ReferenceSources;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.AbstractClasses.PennySources.Tiger2008;

namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.Implementations
{
    public class Census2008States : AbstractTiger2008PennySource
    {

        /// <summary>
        /// A new array is built on each read, so a caller that changes the returned array does not
        /// change later results.
        /// </summary>
        public override AddressComponents[] RequiredAddressComponents
        {
            get { return new AddressComponents[] { AddressComponents.State }; }
        }

        /// <summary>
        /// The base constructor runs first, so the settings below replace any values it set for
        /// these members.
        /// </summary>
        public Census2008States(DataProviderType providerType, DatabaseType databaseType,
                   string connectionString)
            : base(providerType, databaseType, connectionString)
        {
            AddressFormatType = AddressFormatType.AddressOnly;

            AddressComponent = AddressComponents.State;
            ReferenceFeatureType = ReferenceFeatureType.Penny;
            SetReferenceSourceMetaData(ReferenceSourceType.Census2008States);

            FeatureMatchingGeographyType = FeatureMatchingGeographyType.State;

            CoordinateUnits = new DecimalDegrees();

            // interpolation setup
            InterpolationMethods.Add(new PolygonCentroidMethod(this));

            // results setup
            geocodeQualityType = GeocodeQualityType.StateCentroid;

            // reference database field names, used for populating reference features and results
            IdFieldNamePrimary = "stateFp";
            // The query builder reads both names; a secondary ID column is selected only while
            // this value is non-empty.
            IdFieldNameSecondary = "stateNs";

            // The state weight of 100 is the only non-zero weight, so every other address part has
            // no effect on the score.
            AttributeWeightingScheme = new AttributeWeightingScheme(
                 0,     // number
                 0,     // preDirectional
                 0,     // preQualifier
                 0,     // preArticle
                 0,     // name
                 0,     // postArticle
                 0,     // suffix
                 0,     // postQualifier
                 0,     // postDirectional
                 0,     // city
                 100,     // state
                 0,     // zip
                 0,     // soundexName
                 0);     // soundexCity
        }

        /// <summary>
        /// A missing state makes the result false, and it throws RequiredParameterException only
        /// when shouldThrowException is true; any other address content is not checked.
        /// </summary>
        public override bool ValidateParameters(StreetAddress streetAddress, bool shouldThrowException)
        {
            bool valid = true;
            ValidateableStreetAddress validateableStreetAddress = ValidateableStreetAddress.FromStreetAddress(streetAddress);

            // This assignment already sets the result, and the block below repeats the false case
            // only so that it can throw.
            valid = validateableStreetAddress.HasState;

            if (!validateableStreetAddress.HasState)
            {
                valid = false;

                if (shouldThrowException == true)
                {
                    throw new Common.Exceptions.Geocoding.Parameters.RequiredParameterException(Name + ": State is required");
                }
            }

            return valid;
        }

        /// <summary>
        /// Despite the name, the query compares stUsPs with the given state value for equality and
        /// uses no soundex code, and it always returns a one-element array.
        /// </summary>
        public override ReferenceSourceQuery[] BuildExactSoundexQueries(ParameterSet parameterSet)
        {
            string inputTable = "us_state";

            SqlCommand sqlCommand;

            string sql;

            sql = "";

            sql += " SELECT ";
            sql += "  " + IdFieldNamePrimary + " as featurePrimaryId, ";
            // Leaving out the secondary column still yields valid SQL, because the name column
            // follows the primary ID and closes the comma chain.
            if (!String.IsNullOrEmpty(IdFieldNameSecondary))
            {
                sql += "  " + IdFieldNameSecondary + " as featureSecondaryId, ";
            }

            sql += "  name, ";
            sql += "  shapeGeog, ";
            sql += "  shapeGeom, ";
            // The area is computed on the geography column, while the centroid below comes from
            // the geometry column.
            sql += "  shapeGeog.STArea() as area, ";
            // The centroid is that of the convex hull, not of the polygon itself, so for an
            // irregular state the point may differ from the true polygon centroid.
            sql += "  shapeGeom.STConvexHull().STCentroid().STX as centroidX, ";
            sql += "  shapeGeom.STConvexHull().STCentroid().STY as centroidY ";
            sql += "  FROM ";
            sql += " " + inputTable + " ";

            sql += " WHERE ";
            sql += "  stUsPs=@param1";

            sqlCommand = new SqlCommand(sql);
            // The state value is bound as a VarChar parameter exactly as supplied, with no case or
            // format change here.
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, parameterSet.StreetAddress.State));

            ReferenceSourceQuery exactSoundexQuery = new ReferenceSourceQuery(parameterSet.Clone(), sqlCommand, FeatureMatchTypes.Exact, PlaceTypes.Unspecified);
            // The attempted address holds only the state, matching the single field the query
            // used.
            exactSoundexQuery.AttemptedStreetAddress = new StreetAddress();
            exactSoundexQuery.AttemptedStreetAddress.State = parameterSet.StreetAddress.State;
            exactSoundexQuery.Side = "NA";

            return new ReferenceSourceQuery[] { exactSoundexQuery };
        }
    }
}
