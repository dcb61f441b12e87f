/*
 * Configures a city-level reference source that geocodes an address to the centroid of a place
 * polygon, using a table chosen per state. The constructor fixes the component, quality type, 2010
 * ID columns and a weighting that uses only the city. ValidateParameters requires a recognized
 * state and a city. BuildExactSoundexQueries then builds one query that picks the state's place
 * table and matches on the soundex code of the city, so a single query can return several
 * candidate places.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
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
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.AbstractClasses.PennySources.Tiger2010;


namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.Implementations
{
    public class Census2010Places : AbstractTiger2010PennySource
    {

        /// <summary>
        /// Both the combined state-and-city component and the state component are listed, since the
        /// state also selects which table is queried.
        /// </summary>
        public override AddressComponents[] RequiredAddressComponents
        {
            get { return new AddressComponents[] { AddressComponents.StateCity, AddressComponents.State }; }
        }

        public Census2010Places(DataProviderType providerType, DatabaseType databaseType,
                   string connectionString)
            : base(providerType, databaseType, connectionString)
        {
            AddressFormatType = AddressFormatType.AddressOnly;

            // The main component is StateCity, while the required components above also list State
            // by itself.
            AddressComponent = AddressComponents.StateCity;
            ReferenceFeatureType = ReferenceFeatureType.Penny;
            SetReferenceSourceMetaData(ReferenceSourceType.Census2010Places);

            FeatureMatchingGeographyType = FeatureMatchingGeographyType.City;

            CoordinateUnits = new DecimalDegrees();

            // interpolation setup
            InterpolationMethods.Add(new PolygonCentroidMethod(this));

            // results setup
            geocodeQualityType = GeocodeQualityType.CityCentroid;

            // reference database field names, used for populating reference features and results
            IdFieldNamePrimary = "placeFp10";
            IdFieldNameSecondary = "placeNs10";

            // All the weight goes to the city, whose spelling tells apart the places of one soundex code.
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
                 100,     // city
                 0,     // state
                 0,     // zip
                 0,     // soundexName
                 0);     // soundexCity
        }

        /// <summary>
        /// The state and city checks run independently, so an address missing both still returns
        /// false. When throwing is enabled, state problems are found first: a missing state and an
        /// unrecognized state each throw before the city is examined.
        /// </summary>
        public override bool ValidateParameters(StreetAddress streetAddress, bool shouldThrowException)
        {
            bool valid = true;
            ValidateableStreetAddress validateableStreetAddress = ValidateableStreetAddress.FromStreetAddress(streetAddress);

            if (!validateableStreetAddress.HasState)
            {
                valid = false;

                if (shouldThrowException == true)
                {
                    throw new Common.Exceptions.Geocoding.Parameters.RequiredParameterException(Name + ": state is required");
                }
            }
            else if (!StateUtils.isState(validateableStreetAddress.State))
            {
                valid = false;

                if (shouldThrowException == true)
                {
                    throw new Common.Exceptions.Geocoding.Parameters.RequiredParameterException(Name + ": valid state is required");
                }
            }


            // Because this check sits outside the state if/else chain, a missing city is checked
            // even after a state failure, although with throwing enabled that earlier failure has
            // already thrown.
            if (!validateableStreetAddress.HasCity)
            {
                valid = false;

                if (shouldThrowException == true)
                {
                    throw new Common.Exceptions.Geocoding.Parameters.RequiredParameterException(Name + ": City is required");
                }
            }

            return valid;
        }

        /// <summary>
        /// Only one query is produced; it is an exact match on the soundex code rather than on the
        /// city's spelling.
        /// </summary>
        public override ReferenceSourceQuery[] BuildExactSoundexQueries(ParameterSet parameterSet)
        {

            // Every character outside letters, digits and underscore is removed before "_place10 "
            // is appended; for example "N.Y." gives "NY_place10 ", and a null state gives
            // "_place10 ".
            string inputTable = Regex.Replace(parameterSet.StreetAddress.State ?? "", "[^A-Za-z0-9_]", "") + "_place10 ";

            SqlCommand sqlCommand;

            string sql;

            sql = "";

            sql += " SELECT ";
            sql += "  " + IdFieldNamePrimary + " as featurePrimaryId, ";
            if (!String.IsNullOrEmpty(IdFieldNameSecondary))
            {
                sql += "  " + IdFieldNameSecondary + " as featureSecondaryId, ";
            }

            // The name and both soundex columns are returned with each row so that later scoring
            // can compare the city's actual spelling.
            sql += "  name10, ";
            sql += "  name10_soundex, ";
            sql += "  name10_soundexDM, ";
            sql += "  shapeGeog, ";
            sql += "  shapeGeom, ";
            sql += "  shapeGeog.STArea() as area, ";
            // Unlike the state query, this takes the centroid of the place polygon itself rather
            // than of its convex hull.
            sql += "  shapeGeom.STCentroid().STX as centroidX, ";
            sql += "  shapeGeom.STCentroid().STY as centroidY, ";

            // These tract-intersection counts are returned under shorter aliases that code reading
            // the results can refer to.
            sql += "  num2000TractsIntersect  as numTracts2000, ";
            sql += "  num2010TractsIntersect  as numTracts2010 ";

            sql += "  FROM ";
            sql += " " + inputTable + " ";

            sql += " WHERE ";
            sql += "  name10_soundex=@param1";

            sqlCommand = new SqlCommand(sql);
            // The bound value is the soundex encoding of the input city produced by
            // ComputeEncodingOld; it must be computed the same way as the stored name10_soundex
            // values for rows to match.
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City)));

            ReferenceSourceQuery exactSoundexQuery = new ReferenceSourceQuery(parameterSet.Clone(), sqlCommand, FeatureMatchTypes.Exact, PlaceTypes.Unspecified);
            exactSoundexQuery.AttemptedStreetAddress = new StreetAddress();
            // The attempted address carries only the state and city, the two fields this query
            // used.
            exactSoundexQuery.AttemptedStreetAddress.State = parameterSet.StreetAddress.State;
            exactSoundexQuery.AttemptedStreetAddress.City = parameterSet.StreetAddress.City;
            exactSoundexQuery.Side = "NA";

            return new ReferenceSourceQuery[] { exactSoundexQuery };
        }

    }
}
