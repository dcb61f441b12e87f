/*
 * Exposes the 2010 census state polygons as a reference source that matches on the state alone.
 * The constructor sets all scoring weight on the state, sets the quality to state centroid and
 * uses polygon-centroid interpolation. ValidateParameters rejects addresses without a state.
 * BuildExactSoundexQueries then builds one parameterized SQL query that selects the state row by
 * its USPS code. The query returns the row's ids, name, shapes, area and a centroid.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.AbstractClasses.PennySources.Tiger2010;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Statistics.ReferenceDatasets;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Common.GeographicObjects.Coordinates;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchingMethods;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.ReferenceSources;
using VALREREL.ZenneLor.Common.Core.Geocoders.ReferenceDatasets.Sources.Interfaces;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Interfaces;

using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Common.Exceptions.Geocoding.Parameters;


namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.Implementations
{
    public class Census2010States : AbstractTiger2010PennySource
    {
        /// <summary>
        /// Only the state is required, which matches the check in ValidateParameters.
        /// </summary>
        public override AddressComponents[] RequiredAddressComponents { get { return new AddressComponents[] { AddressComponents.State }; } }

		#region Constructors


        

        public Census2010States(DataProviderType providerType, DatabaseType databaseType, string connectionString)
            : base(providerType, databaseType, connectionString)
		{
            AddressFormatType = AddressFormatType.USPS;

            AddressComponent = AddressComponents.State;

            ReferenceFeatureType = ReferenceFeatureType.Penny;

            SetReferenceSourceMetaData(ReferenceSourceType.Census2010States);


            FeatureMatchingGeographyType = FeatureMatchingGeographyType.State;


            CoordinateUnits = new DecimalDegrees();


            // Output points come from the polygon centroid, which fits the StateCentroid quality
            // set below.
            InterpolationMethods.Add(new PolygonCentroidMethod(this));



            geocodeQualityType = GeocodeQualityType.StateCentroid;


            // These names become the featurePrimaryId and featureSecondaryId aliases in the SELECT
            // built by BuildExactSoundexQueries.
            IdFieldNamePrimary = "stateFp10";
            IdFieldNameSecondary = "stateNs10";

            // All weight goes to the state; every street and city attribute scores zero,
            // so only a state match counts.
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

        #endregion

        /// <summary>
        /// Returns false when the state is missing. If shouldThrowException is true, it throws
        /// RequiredParameterException instead, with the source Name as the message prefix.
        /// </summary>
        public override bool ValidateParameters(StreetAddress streetAddress, bool shouldThrowException)
        {
            Boolean ret = true;
            // The check runs on a ValidateableStreetAddress built from the input, and its HasState
            // decides the result.
            ValidateableStreetAddress validatableSteetAddress = ValidateableStreetAddress.FromStreetAddress(streetAddress);      

            if (! validatableSteetAddress.HasState)
            {
                ret = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": State is required");
                }
            }

            return ret;
		}


        /// <summary>
        /// Builds exactly one exact-match query with no soundex or relaxed variants, so the
        /// returned array always holds a single element.
        /// </summary>
        public override ReferenceSourceQuery[] BuildExactSoundexQueries(ParameterSet parameterSet)
        {




            string sourceTableName = "us_state10";




            string sql = "";
            sql += " SELECT ";
            sql += "  " + IdFieldNamePrimary + " as featurePrimaryId, ";
            // The secondary id column is added only when its field name is non-empty, which keeps
            // the column list well formed.
            if (!String.IsNullOrEmpty(IdFieldNameSecondary))
            {
                sql += "  " + IdFieldNameSecondary + " as featureSecondaryId, ";
            }
            sql += "  name10, ";

            sql += "  shapeGeog, ";
            sql += "  shapeGeom, ";
            // Area comes from the geography column. The centroid comes from the convex hull of the
            // geometry, so for a concave or multi-part state it can differ from the centroid of
            // the shape itself.
            sql += "  shapeGeog.STArea() as area, ";
            sql += "  shapeGeom.STConvexHull().STCentroid().STX as centroidX, ";
            sql += "  shapeGeom.STConvexHull().STCentroid().STY as centroidY ";
            sql += "  FROM ";
            sql += " " + sourceTableName + " ";
            sql += " WHERE ";
            // The state text is bound as @param1 and compared to the stUsPs10 column, rather than
            // being concatenated into the SQL.
            sql += "  stUsPs10=@param1";

            SqlCommand command = new SqlCommand(sql);
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, parameterSet.StreetAddress.State));
             

            ReferenceSourceQuery referenceSourceQuery = new ReferenceSourceQuery(parameterSet.Clone(), command, FeatureMatchTypes.Exact, PlaceTypes.City);
            // The attempted address carries only the state, which records the one component this
            // query used.
            referenceSourceQuery.AttemptedStreetAddress = new StreetAddress();
            referenceSourceQuery.AttemptedStreetAddress.State = parameterSet.StreetAddress.State;

            // Side gets the fixed value "NA" because no street side applies to a state match.
            referenceSourceQuery.Side = "NA";
            var ret = new ReferenceSourceQuery[] { referenceSourceQuery };

            return ret;
        }
    }
}
