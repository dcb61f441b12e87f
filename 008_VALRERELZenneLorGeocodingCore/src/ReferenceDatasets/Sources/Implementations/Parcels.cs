/*
 * Matches a street address exactly against a parcel cache held in the tables
 * la_assessor_cache_parcels and la_assessor_cache_geometries, with coverage restricted to "CA".
 * BuildExactQueries builds one parameterized SQL join keyed on house number, street name, city or
 * ZIP, and state, and the inherited GetFeaturesWithScoring runs it once ValidateParameters passes.
 * Each returned row becomes a PennyReferenceFeature wrapping a PennyAddressPoint with a polygon
 * and its stored centroid. GetMatchedFeatureFromReferenceFeature later copies that point's address
 * parts into a MatchedFeature. The column aliases in the query and the column names read back from
 * rows must stay in step.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Geocoders.FeatureMatching;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces;
using VALREREL.ZenneLor.Common.Exceptions.Geocoding.Parameters;
using VALREREL.ZenneLor.Common.GeographicFeatures.AddressPoints;
using VALREREL.ZenneLor.Common.GeographicObjects.Coordinates;
using VALREREL.ZenneLor.Common.Geographics.Units;
using VALREREL.ZenneLor.Common.Geometries;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Utils.Numbers;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchingMethods;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.ReferenceSources;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatureSets;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;
using VALREREL.ZenneLor.Geocoding.Scrapers.LAAssessor.Caches;

namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.Implementations
{
    public class Parcels : AbstractExactFeatureSource
    {
        #region Properties

        public override AddressComponents[] RequiredAddressComponents
        {
            get { return new AddressComponents[] {
                AddressComponents.number,
                AddressComponents.name,
                AddressComponents.state,
                AddressComponents.city,
                AddressComponents.zip
            }; }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Sets the same behavior for every instance: the address is converted to lastline form
        /// before querying, and results are typed as exact parcel centroids. Geometry is taken from
        /// the stored parcel through ActualGeometryMethod, and coverage is restricted to "CA".
        /// IdFieldNamePrimary becomes assessorid, which BuildExactQueries selects as
        /// featurePrimaryId; no secondary id field is set here.
        /// </summary>
        public Parcels(DataProviderType providerType,
                                    DatabaseType databaseType,
                                    string connectionString)
            : base(providerType, databaseType, connectionString)
        {
            AddressFormatType = AddressFormatType.lastline;
            AddressComponent = AddressComponents.parcel;

            ReferenceFeatureType = ReferenceFeatureType.Penny;
            SetReferenceSourceMetaData(ReferenceSourceType.ParcelGeometries);
            FeatureMatchingGeographyType = FeatureMatchingGeographyType.Parcel;
            CoordinateUnits = new DecimalDegrees();
            InterpolationMethods.Add(new ActualGeometryMethod(this));

            HasCoverageRestrictions = true;
            CoverageRestrictions = new string[] { "CA" };


            this.geocodeQualityType = GeocodeQualityType.ExactParcelCentroid;
            IdFieldNamePrimary = "assessorid";
        }
        #endregion



        #region Other methods

        #region Feature methods

        /// <summary>
        /// Always returns a set holding exactly one PennyReferenceFeature, even when reading the
        /// row fails; in that case the error is recorded on both the feature and the set, and
        /// IsValidCandidate is not set. The featureSecondaryId column is read only when
        /// IdFieldNameSecondary is set, matching the conditional alias in BuildExactQueries,
        /// because a DataRow lookup of a column the query did not select throws.
        /// </summary>
        public override ReferenceFeatureSet GetFeaturesFromRawDataRow(ParameterSet parameterSet, StreetAddress address, DataRow dr)
        {
            ReferenceFeatureSet rfs = new ReferenceFeatureSet();
            PennyReferenceFeature refFeature = new PennyReferenceFeature();

            try
            {
                refFeature.AddressComponent = AddressComponent;
                refFeature.PrimaryId = Convert.ToString(dr["featurePrimaryId"]);
                if (!String.IsNullOrEmpty(IdFieldNameSecondary))
                {
                    refFeature.SecondaryId = Convert.ToString(dr["featureSecondaryId"]);
                }
                // Failures inside this call are stored on the returned point instead of being
                // thrown, so they do not reach the catch below.
                IStreetAddressableGeographicFeature streetAddressableGeographicFeature = GetFeatureFromRawDataRow(address, dr);

                refFeature.StreetAddressableGeographicFeature = streetAddressableGeographicFeature;

                refFeature.IsValidCandidate = true;

            }
            catch (Exception e)
            {
                refFeature.Exception = e;
                refFeature.ExceptionOccurred = true;
                refFeature.Error = e.Message;
                rfs.Exception = e;
                rfs.ExceptionOccurred = true;
                rfs.Error = e.Message;
            }

            rfs.Add(refFeature);

            return rfs;
        }

        /// <summary>
        /// Builds the point from one joined row. Address parts come from the row, but State is
        /// copied from the searched address because the query selects no state column, and Country
        /// is always "US". A geometry is attached only when both centerLat and centerLon are
        /// non-null; otherwise the point is returned without one. Any failure, including an
        /// unsupported geometry type, is caught and stored in Error, Exception and
        /// ExceptionOccurred.
        /// </summary>
        public IStreetAddressableGeographicFeature GetFeatureFromRawDataRow(StreetAddress address, DataRow dr)
        {
            PennyAddressPoint streetAddressableGeographicFeature = new PennyAddressPoint();

            try
            {
                streetAddressableGeographicFeature.State = address.State;
                streetAddressableGeographicFeature.Country = "US";

                streetAddressableGeographicFeature.Number = Convert.ToString(dr["number"]);
                streetAddressableGeographicFeature.StreetName = Convert.ToString(dr["name"]);
                streetAddressableGeographicFeature.PreDirectional = Convert.ToString(dr["pre"]);
                streetAddressableGeographicFeature.PostDirectional = Convert.ToString(dr["post"]);
                streetAddressableGeographicFeature.Suffix = Convert.ToString(dr["Suffix"]);
                streetAddressableGeographicFeature.ZIP = Convert.ToString(dr["zip"]);
                streetAddressableGeographicFeature.City = Convert.ToString(dr["city"]);

                if (!Convert.IsDBNull(dr["centerLat"]) && !Convert.IsDBNull(dr["centerLon"]))
                {
                    CachedParcel geometry = null;

                    double centerLat = Convert.ToDouble(dr["centerLat"]);
                    double centerLon = Convert.ToDouble(dr["centerLon"]);
                    string coordinates = Convert.ToString(dr["coordinates"]);
                    // geometryType is stored as an integer and cast straight to GeometryType. Only
                    // Polygon is handled; any other value throws into the outer catch, and the
                    // point is returned with no geometry.
                    GeometryType geometryType = (GeometryType)(Convert.ToInt32(dr["geometryType"]));
                    switch (geometryType)
                    {
                        case GeometryType.Polygon:
                            // The polygon is parsed from the coordinates string, and its centroid
                            // is taken from the stored center values instead of being computed, in
                            // longitude-then-latitude order.
                            geometry = CachedParcel.FromCoordinateString(coordinates);
                            geometry.CoordinateUnits = new DecimalDegrees();
                            geometry.Centroid = new double[] { centerLon, centerLat };

                            break;
                        default:
                            throw new Exception("GeometryType in goemetry Cache is not yet supported: " + geometryType);

                    }

                    streetAddressableGeographicFeature.Geometry = geometry;
                    streetAddressableGeographicFeature.Geometry.CoordinateUnits = CoordinateUnits;

                    if (streetAddressableGeographicFeature.Geometry != null)
                    {
                        // The SQL Server geography and geometry forms are both built with spatial
                        // reference id 4269, and the area is read from the geography form in
                        // square meters. A failure here is caught locally: the point keeps its
                        // polygon and centroid but may lack these derived values, and no error is
                        // recorded.
                        try
                        {
                            streetAddressableGeographicFeature.Geometry.SqlGeography = streetAddressableGeographicFeature.Geometry.ToSqlGeography(4269);
                            streetAddressableGeographicFeature.Geometry.SqlGeometry = streetAddressableGeographicFeature.Geometry.ToSqlGeometry(4269);
                            streetAddressableGeographicFeature.Geometry.Area = streetAddressableGeographicFeature.Geometry.SqlGeography.STArea().Value;
                            streetAddressableGeographicFeature.Geometry.AreaUnits = LinearUnitTypes.SquareMeters;
                        }
                        catch (Exception e)
                        {
                            string e1 = e.Message;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string message = "GetSingleSidedFeatureFromRawDataRow: " + Name + ": " + e.Message;
                streetAddressableGeographicFeature.Error = message;
                streetAddressableGeographicFeature.Exception = e;
                streetAddressableGeographicFeature.ExceptionOccurred = true;
            }
            return streetAddressableGeographicFeature;
        }
        #endregion
        /// <summary>
        /// Returns false when the state is missing or not recognized by StateUtils.isState, or when
        /// city, house number or street name is missing; number and street name also fail when
        /// empty. With shouldThrowException set, the first failing check throws
        /// RequiredParameterException. With it cleared, every check runs and only the boolean is
        /// returned; for example, state "CA" with a city but an empty number gives false.
        /// </summary>
        public override bool ValidateParameters(StreetAddress streetAddress, bool shouldThrowException)
        {
            bool ret = true;

            ValidateableStreetAddress vsa = ValidateableStreetAddress.FromStreetAddress(streetAddress);

            if (!vsa.HasState)
            {
                ret = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": state is required");
                }
            }
            else
            {
                if (!StateUtils.isState(vsa.State))
                {
                    ret = false;
                    if (shouldThrowException)
                    {
                        throw new RequiredParameterException(Name + ": valid state is required");
                    }
                }
            }

            if (!((vsa.HasCity) && (vsa.Number != null) && (vsa.Number != "") && (vsa.StreetName != null) && (vsa.StreetName != "")))
            {
                ret = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": parcel name is required");
                }
            }
            return ret;
        }
        #endregion

        #region Exact methods
        /// <summary>
        /// Produces a single query that joins parcels to geometries on assessorid equal to ain. It
        /// requires an exact number, a street name match, a match on either city or ZIP, and an
        /// exact state. All address parts are bound as VarChar parameters rather than written into
        /// the SQL text.
        /// </summary>
        public override ReferenceSourceQuery[] BuildExactQueries(ParameterSet parameterSet)
        {
            string table = "la_assessor_cache_parcels";
            string geometryTable = "la_assessor_cache_geometries";

            string select = "";
            string from = "";
            string where = "";


            select += "  select ";
            // The primary id column is aliased featurePrimaryId and the optional secondary one
            // featureSecondaryId; GetFeaturesFromRawDataRow reads back these two names.
            select += "  " + IdFieldNamePrimary + " as featurePrimaryId, ";
            if (!String.IsNullOrEmpty(IdFieldNameSecondary))
            {
                select += "  " + IdFieldNameSecondary + " as featureSecondaryId, ";
            }

            select += "\t\t\tp.id, ";
            select += "\t\t\tp.hasmultipleassessorids, ";
            select += "\t\t\tp.assessorid, ";
            select += "\t\t\tp.number, ";
            select += "\t\t\tp.name, ";
            select += "\t\t\tp.suffix, ";
            select += "\t\t\tp.pre, ";
            select += "\t\t\tp.post, ";
            select += "\t\t\tp.zip, ";
            select += "\t\t\tp.city, ";
            select += "\t\t\tg.centerLat, ";
            select += "\t\t\tg.centerLon, ";
            select += "\t\t\tg.coordinates, ";
            select += "\t\t\tg.geometryType ";

            from += "  from ";
            from += " " + table + " p, ";
            from += " " + geometryTable + " g ";

            where += "  where ";
            where += "      p.assessorid=g.ain";
            where += "      and ";
            where += "      number=@param1 ";
            where += "      and ";
            where += "\t\t\t( ";
            where += "\t\t\tName=@param2";
            // When the street name is a numeric abbreviation or is written in number words, a
            // second accepted name in the other form is added, so either spelling in the cache
            // matches. This branch must agree with the one that adds @param6 or @param7 below,
            // because a placeholder in the SQL with no bound parameter makes the command fail.
            if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
            {
                where += "\t\t\tOR ";
                where += "\t\t\tName=@param6";
            }
            else if (parameterSet.StreetAddress.NameIsNumberWords)
            {
                where += "\t\t\tOR ";
                where += "\t\t\tName=@param7";
            }

            where += "\t\t\t) ";
            where += "      and ";
            where += "\t\t\t( ";
            where += "      city=@param3";
            where += "      OR ";
            where += "      zip=@param4";
            where += "\t\t\t) ";
            where += "      and ";
            where += "      State=@param5";


            string sql = "";

            sql = select + from + where;
            // Tabs used as indentation in the fragments become spaces, so the query is one line
            // with its tokens still separated.
            sql = sql.Replace("\t", " ");
            sql = sql.Replace("\n", " ");

            // The command has no connection of its own; it is only built here and returned inside
            // a ReferenceSourceQuery.
            SqlCommand cmd = new SqlCommand(sql);
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, parameterSet.StreetAddress.Number));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, parameterSet.StreetAddress.StreetName));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, parameterSet.StreetAddress.City));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, parameterSet.StreetAddress.ZIP));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, parameterSet.StreetAddress.State));
            if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
            {
                // @param6 holds the word form that IntegerToWords makes from the abbreviated name,
                // and in the other branch @param7 holds the abbreviation that
                // WordsToNumericAbbreviation makes from the words.
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true)));
            }
            else if (parameterSet.StreetAddress.NameIsNumberWords)
            {
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName)));
            }
            // The query keeps its own clones of the parameter set and the attempted address, and
            // Side is set to "NA".
            ReferenceSourceQuery rsq = new ReferenceSourceQuery(parameterSet.Clone(), cmd, FeatureMatchTypes.Exact, PlaceTypes.Unkown);
            rsq.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            rsq.Side = "NA";

            return new ReferenceSourceQuery[] { rsq };
        }
        #endregion

        #region Matching methods

        /// <summary>
        /// Turns a reference feature from GetFeaturesFromRawDataRow into a MatchedFeature, copying
        /// address parts from its point and the id field names and values from this source. The
        /// cast requires a PennyAddressPoint, which GetFeatureFromRawDataRow always builds; any
        /// other feature type throws InvalidCastException. CityAlternate, County, the ZIPPlus
        /// values and similar fields are never filled from the row, so they carry whatever the
        /// point holds by default.
        /// </summary>
        public override MatchedFeature GetMatchedFeatureFromReferenceFeature(StreetAddress address, IReferenceFeature referenceFeature)
        {
            MatchedFeature matchedFeature = new MatchedFeature();
            matchedFeature.MatchedReferenceFeature = referenceFeature;
            matchedFeature.MatchedAddress = RelaxableStreetAddress.FromStreetAddress(address);
            matchedFeature.MatchedFeatureAddress.Source = Name;

            PennyAddressPoint apt = (PennyAddressPoint)referenceFeature.StreetAddressableGeographicFeature;

            matchedFeature.MatchedFeatureAddress.Number = apt.Number;
            matchedFeature.MatchedFeatureAddress.PreDirectional = apt.PreDirectional;
            matchedFeature.MatchedFeatureAddress.StreetName = apt.StreetName;
            matchedFeature.MatchedFeatureAddress.Suffix = apt.Suffix;
            matchedFeature.MatchedFeatureAddress.PostDirectional = apt.PostDirectional;
            matchedFeature.MatchedFeatureAddress.City = apt.City;
            matchedFeature.MatchedFeatureAddress.CityAlternate = apt.CityAlternate;
            matchedFeature.MatchedFeatureAddress.MinorCivilDivision = apt.MinorCivilDivision;
            matchedFeature.MatchedFeatureAddress.CountySubregion = apt.CountySubregion;
            matchedFeature.MatchedFeatureAddress.County = apt.County;

            matchedFeature.MatchedFeatureAddress.ZIP = apt.ZIP;

            matchedFeature.MatchedFeatureAddress.ZIPPlus1 = apt.ZIPPlus1;
            matchedFeature.MatchedFeatureAddress.ZIPPlus2 = apt.ZIPPlus2;
            matchedFeature.MatchedFeatureAddress.ZIPPlus3 = apt.ZIPPlus3;
            matchedFeature.MatchedFeatureAddress.ZIPPlus4 = apt.ZIPPlus4;
            matchedFeature.MatchedFeatureAddress.ZIPPlus5 = apt.ZIPPlus5;

            matchedFeature.MatchedFeatureAddress.ZIPAlternate = apt.ZIPAlternate;

            matchedFeature.MatchedFeatureAddress.ZIPPlus1Alternate = apt.ZIPPlus1Alternate;
            matchedFeature.MatchedFeatureAddress.ZIPPlus2Alternate = apt.ZIPPlus2Alternate;
            matchedFeature.MatchedFeatureAddress.ZIPPlus3Alternate = apt.ZIPPlus3Alternate;
            matchedFeature.MatchedFeatureAddress.ZIPPlus4Alternate = apt.ZIPPlus4Alternate;
            matchedFeature.MatchedFeatureAddress.ZIPPlus5Alternate = apt.ZIPPlus5Alternate;

            matchedFeature.MatchedFeatureAddress.State = apt.State;
            matchedFeature.MatchedFeatureAddress.Country = apt.Country;

            // The constructor sets only the primary id field, so the secondary field name and
            // value depend on IdFieldNameSecondary being set elsewhere.
            matchedFeature.PrimaryIdField = IdFieldNamePrimary;
            matchedFeature.SecondaryIdField = IdFieldNameSecondary;

            matchedFeature.PrimaryIdValue = referenceFeature.PrimaryId;
            matchedFeature.SecondaryIdValue = referenceFeature.SecondaryId;

            return matchedFeature;
        }
        #endregion
    }
}
