/*
 * Geocodes a street address to a parcel centroid point by querying one table per state. The match
 * needs the same house number, the same Soundex code for the street name, and either the same city
 * Soundex or the same ZIP. BuildExactSoundexQueries emits one SQL command.
 * GetFeaturesFromRawDataRow wraps each returned row in a single-feature set, and
 * GetFeatureFromRawDataRow fills the address point, its geometry and its area.
 * GetMatchedFeatureFromReferenceFeature then copies that point's address into a MatchedFeature.
 * The column aliases in the query (featurePrimaryId, number, centroidX, shapeGeom, areaUnits and
 * the rest) are the exact names the row readers look up, so the two sides must change together.
 */
using System;
using System.Data.SqlClient;
using System.Data;

using Microsoft.SqlServer.Types;

using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.AbstractClasses;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatureSets;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.Common.Exceptions.Geocoding.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.ReferenceSources;
using VALREREL.ZenneLor.Common.GeographicFeatures.AddressPoints;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces;
using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Common.Geographics.Units.Linears;
using VALREREL.ZenneLor.Common.Geographics.Units;
using VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex;
using VALREREL.ZenneLor.Common.Utils.Numbers;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchingMethods;
using VALREREL.ZenneLor.Common.GeographicObjects.Coordinates;
using VALREREL.ZenneLor.Common.Core.Geocoders.FeatureMatching;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;
namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.Implementations
{
    public class BoundarySolutionsParcelCentroids : AbstractSoundexFeatureSource
    {
        /// <summary>
        /// A fresh array is built on every get. Zip5 is listed here, but ValidateParameters checks
        /// only the state, city, number and street name.
        /// </summary>
        public override AddressComponents[] RequiredAddressComponents
        {
            get
            {
                return  new AddressComponents[]{AddressComponents.Number
                            , AddressComponents.Name
                            , AddressComponents.City
                            , AddressComponents.State
                            , AddressComponents.Zip5};
            }
        }


        /// <summary>
        /// Every instance is fixed to decimal-degree coordinates, the parcel match geography,
        /// exact-parcel-centroid quality and the single parcel-centroid interpolation method. None
        /// of these depend on the arguments, which go only to the base class.
        /// </summary>
        public BoundarySolutionsParcelCentroids(DataProviderType providerType, DatabaseType databaseType, string connectionString)
            : base(providerType, databaseType, connectionString)
        {
            this.AddressFormatType = AddressFormatType.StreetCommaCityCommaState;
            
            this.ReferenceFeatureType = ReferenceFeatureType.Penny;
            this.CoordinateUnits = new DecimalDegrees();
            this.HasCoverageRestrictions = false;

            this.SetReferenceSourceMetaData(ReferenceSourceType.BoundarySolutionsParcelCentroids);


            this.FeatureMatchingGeographyType = FeatureMatchingGeographyType.Parcel;
            this.geocodeQualityType = GeocodeQualityType.ExactParcelCentroidPoint;

            this.AddressComponent = AddressComponents.ParcelPoint;

            // The interpolation method receives this source itself, so it works from this
            // instance's settings.
            this.InterpolationMethods.Add(new ParcelCentroidPointInterplationMethod(this));

            // Both names are spliced unquoted into the select list as column names. A non-empty
            // secondary name also decides whether featureSecondaryId is selected and later read.
            IdFieldNamePrimary = "UniqueId";
            IdFieldNameSecondary = "APN";
        }

        /// <summary>
        /// Always returns a set holding exactly one feature, even when reading the row throws. In
        /// that case the exception and message are recorded on both the feature and the set, and
        /// the feature stays in the set with whatever was filled before the failure.
        /// </summary>
        public override ReferenceFeatureSet GetFeaturesFromRawDataRow(ParameterSet parameterSet, StreetAddress address, DataRow dr)
        {
            ReferenceFeatureSet ret = new ReferenceFeatureSet();
            PennyReferenceFeature rf = new PennyReferenceFeature();


            try
            {
                rf.AddressComponent = AddressComponent;
                rf.PrimaryId = Convert.ToString(dr["featurePrimaryId"]);
                // This condition must match the one in BuildExactSoundexQueries; reading
                // featureSecondaryId when the column was not selected would throw.
                if (!String.IsNullOrEmpty(IdFieldNameSecondary))
                {
                    rf.SecondaryId = Convert.ToString(dr["featureSecondaryId"]);
                }
                // Failures inside this call do not reach the catch below, because
                // GetFeatureFromRawDataRow catches them and stores them on the returned point.
                IStreetAddressableGeographicFeature feature = GetFeatureFromRawDataRow(address, dr);
                

                rf.StreetAddressableGeographicFeature = feature;
                if (feature.Geometry.Valid)
                {
                    rf.IsValidCandidate = true;
                }
                else
                {
                    rf.IsValidCandidate = false;
                }
            }
            catch (Exception e)
            {
                rf.Exception = e;
                rf.ExceptionOccurred = true;
                rf.Error = e.Message;

                ret.Exception = e;
                ret.ExceptionOccurred = true;
                ret.Error = e.Message;
            }

            ret.Add(rf);

            return ret;
        }

        /// <summary>
        /// Each column is copied only when it is not DBNull, so missing values keep the
        /// PennyAddressPoint defaults. Any exception is caught and stored on the point, and the
        /// partly filled point is still returned.
        /// </summary>
        public IStreetAddressableGeographicFeature GetFeatureFromRawDataRow(StreetAddress address, DataRow dr)
        {
            PennyAddressPoint f = new PennyAddressPoint();
            try
            {
                
                // The input address supplies the state first. A non-null state column from the row
                // overrides it below.
                f.State = address.State;
                f.Country = "US";
                if (dr["featurePrimaryId"] != System.DBNull.Value)
                {
                    f.StreetId = Convert.ToString(dr["featurePrimaryId"]);
                }
                if (dr["number"] != System.DBNull.Value)
                {
                    f.Number = Convert.ToString(dr["number"]);
                }
                if (dr["name"] != System.DBNull.Value)
                {
                    f.StreetName = Convert.ToString(dr["name"]);
                }
                if (dr["pre"] != System.DBNull.Value)
                {
                    f.PreDirectional = Convert.ToString(dr["pre"]);
                }
                if (dr["post"] != System.DBNull.Value)
                {
                    f.PostDirectional = Convert.ToString(dr["post"]);
                }
                if (dr["suffix"] != System.DBNull.Value)
                {
                    f.Suffix = Convert.ToString(dr["suffix"]);
                }
                if (dr["zip"] != System.DBNull.Value)
                {
                    f.ZIP = Convert.ToString(dr["zip"]);
                }
                if (dr["zipPlus4"] != System.DBNull.Value)
                {
                    f.ZIPPlus4 = Convert.ToString(dr["zipPlus4"]);
                }
                if (dr["city"] != System.DBNull.Value)
                {
                    f.City = Convert.ToString(dr["city"]);
                }
                if (dr["state"] != System.DBNull.Value)
                {
                    f.State = Convert.ToString(dr["state"]);
                }
                // An empty point is set first so the unit and area assignments further down have a
                // geometry to write to when no usable coordinates are found.
                f.Geometry = new Point();

                double centroidY = 0;
                double centroidX = 0;
                // Both columns must be present; if either is missing, both stay at 0 and the
                // stored centroid is ignored.
                if (dr["centroidY"] != System.DBNull.Value && dr["centroidX"] != System.DBNull.Value)
                {
                    centroidY = Convert.ToDouble(dr["centroidY"]);
                    centroidX = Convert.ToDouble(dr["centroidX"]);
                }

                SqlGeometry g = null;
                if (dr["shapeGeom"] != System.DBNull.Value)
                {
                    g = (SqlGeometry)dr["shapeGeom"];
                }

                // The stored centroid wins whenever both values are nonzero. A zero on either axis
                // counts as missing: for example, X = -118.2 with Y = 0 falls through to the
                // shape.
                if (centroidY != 0 && centroidX != 0)
                {
                    f.Geometry = new Point(centroidX, centroidY);
                }
                else if (g != null)
                {
                    // The shape's centroid is used only when both its X and its Y are nonzero.
                    // Only this path attaches the SqlGeometry and copies its SRID; the
                    // stored-centroid path leaves both unset.
                    if (g.STCentroid().STX.Value != 0)
                    {
                        if (g.STCentroid().STY.Value != 0)
                        {
                            f.Geometry = new Point(g.STCentroid().STX.Value, g.STCentroid().STY.Value);
                            f.Geometry.SqlGeometry = g;
                            f.Geometry.SRID = f.Geometry.SqlGeometry.STSrid.Value;
                        }
                    }
                }

                f.Geometry.CoordinateUnits = CoordinateUnits;
                // Defaults are 0 in meters, kept when the area column is null.
                f.Geometry.Area = 0;
                f.Geometry.AreaUnits = LinearUnitTypes.Meters;


                // The query always selects the literal 'meters' as areaUnits, so rows from it keep
                // the area as read. The conversion branch only runs for rows carrying other units.
                if (dr["area"] != System.DBNull.Value)
                {
                    f.Geometry.Area = Convert.ToDouble(dr["area"]);
                    if (dr["areaUnits"] != System.DBNull.Value)
                    {
                        string areaUnits = Convert.ToString(dr["areaUnits"]);
                        // The cast throws if the parsed unit is not a LinearUnit, and the catch
                        // below then records that error.
                        LinearUnit isUnits = (LinearUnit)UnitManager.FromString(areaUnits);
                        f.Geometry.AreaUnits = isUnits.LinearUnitTypes;
                        if (f.Geometry.AreaUnits != LinearUnitTypes.Meters)
                        {
                            // For a non-meter unit, an area of 0 or less is replaced by 20, and
                            // the units are then set to meters like any converted value.
                            if (f.Geometry.Area <= 0)
                            {
                                f.Geometry.Area = 20;
                            }
                            else
                            {
                                f.Geometry.Area = UnitConverter.ConvertArea(f.Geometry.AreaUnits, LinearUnitTypes.Meters, f.Geometry.Area);
                            }
                            f.Geometry.AreaUnits = LinearUnitTypes.Meters;
                        }
                    }
                    else
                    {
                        f.Geometry.AreaUnits = LinearUnitTypes.Meters;
                    }
                }
            }
            catch (Exception e)
            {
                // The message joins a fixed label, this source's Name and the exception text.
                string error = "GetSingleSidedFeatureFromRawDataRow: " + Name + ": " + e.Message;


                f.Error = error;
                f.Exception = e;
                f.ExceptionOccurred = true;
            }
            return f;
        }


        /// <summary>
        /// Runs every check and returns false if any fails. With shouldThrowException set, it
        /// instead throws RequiredParameterException at the first failure, in the order state, then
        /// state validity, then city/number/name. For example, state "CA" with an empty city
        /// returns false, or throws the city message.
        /// </summary>
        public override bool ValidateParameters(StreetAddress streetAddress, bool shouldThrowException)
        {
            bool ret = true;
            ValidateableStreetAddress address = ValidateableStreetAddress.FromStreetAddress(streetAddress);
            if (!address.HasState)
            {
                ret = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": state is required");
                }
            }
            else
            {

                // State validity is checked only when a state is present, so a missing state
                // yields one failure, not two.
                if (!StateUtils.isState(address.State))
                {
                    ret = false;
                    if (shouldThrowException)
                    {
                        throw new RequiredParameterException(Name + ": valid state is required");
                    }
                }
            }
            // City only has to be present, while number and street name must be non-null and
            // non-empty. ZIP is not checked.
            if (!(address.HasCity && address.Number != null && address.Number != "" && address.StreetName != null && address.StreetName != ""))
            {
                ret = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": city, number, and name are required attributes");
                }
            }
            return ret;
        }

        
        public override ReferenceSourceQuery[] BuildExactSoundexQueries(ParameterSet parameterSet)
        {
            // The state value names the table, so "CA" queries [CA].
            string primarytable = parameterSet.StreetAddress.State;

            string selectText = "";
            string fromText = "";
            string whereText = "";

            selectText += "  select ";
            // Each column alias below is a key that GetFeatureFromRawDataRow reads by name.
            selectText += "  " + IdFieldNamePrimary + " as featurePrimaryId, ";
            if (!String.IsNullOrEmpty(IdFieldNameSecondary))
            {
                selectText += "  " + IdFieldNameSecondary + " as featureSecondaryId, ";
            }
            selectText += "			p.SIT_HSE_NU as number, ";
            selectText += "			p.SIT_STR_NA as name, ";
            selectText += "			p.SIT_STR_SF as suffix, ";
            selectText += "			p.SIT_DIR as pre, ";
            // The post-directional is always an empty string.
            selectText += "			'' as post, ";
            selectText += "			p.SIT_ZIP as zip, ";
            selectText += "			p.SIT_ZIP4 as zipPlus4, ";
            selectText += "			p.SIT_CITY as city, ";
            selectText += "			p.SIT_STATE as state, ";
            selectText += "			p.centroidX as centroidX, ";
            selectText += "			p.centroidY as centroidY, ";
            selectText += "			p.shapeArea as area, ";
            selectText += "			p.shapeGeog as shapeGeog, ";
            selectText += "			p.shapeGeom as shapeGeom, ";
            // A constant units value, so area is always treated as meters.
            selectText += "			'meters' as areaUnits ";

            fromText += "  from ";
            // Any ] is doubled so the value stays inside one bracketed identifier. A null state
            // gives an empty bracketed name.
            fromText += " [" + (primarytable ?? "").Replace("]", "]]") + "] p ";

            whereText += "  where ";
            // The house number must match exactly, as a varchar; there is no range or numeric
            // comparison.
            whereText += "      p.SIT_HSE_NU=@param1 ";
            whereText += "      and ";
            whereText += "			( ";
            whereText += "			p.SIT_STR_NA_Soundex=@param2";
            // At most one alternate name code is added because of the else-if. A numeric
            // abbreviation is also tried spelled in words (param5), and number words are also
            // tried as a numeric abbreviation (param6).
            if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
            {
                whereText += "			OR ";
                whereText += "			p.SIT_STR_NA_Soundex=@param5";
            }
            else if (parameterSet.StreetAddress.NameIsNumberWords)
            {
                whereText += "			OR ";
                whereText += "			p.SIT_STR_NA_Soundex=@param6";
            }
            whereText += "			) ";
            whereText += "      and ";
            whereText += "      ( ";
            // Either the city's Soundex code or the exact ZIP is enough, so a misspelled city can
            // still match on ZIP.
            whereText += "p.SIT_CITY_Soundex=@param3";
            whereText += "      OR ";
            whereText += "      p.SIT_ZIP=@param4";
            whereText += "      ) ";

            string text = "";
            text = selectText + fromText + whereText;
            // remove tabs and linefeeds
            text = text.Replace("\t", " ");
            text = text.Replace("\n", " ");

            SqlCommand cmd = new SqlCommand(text);

            // Parameter names match the placeholders above. Param5 and param6 are added under the
            // same conditions as their placeholders, so every placeholder in the text gets a
            // value.
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, parameterSet.StreetAddress.Number));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, parameterSet.StreetAddress.ZIP));
            if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
            {
                // The street name is converted to words before encoding, so it matches rows whose
                // name is stored in words.
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true))));
            }
            else if (parameterSet.StreetAddress.NameIsNumberWords)
            {
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName))));
            }
            

            // The query is tagged as an exact match with no place type and gets its own copy of
            // the parameter set.
            ReferenceSourceQuery q = new ReferenceSourceQuery(parameterSet.Clone(), cmd, FeatureMatchTypes.Exact, PlaceTypes.None);
            // The attempted address records the values actually compared: the name and city are
            // replaced by their Soundex codes, while number and ZIP stay as given.
            q.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            q.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName);
            q.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City);
            // The side is fixed to "NA" for every query from this source.
            q.Side = "NA";
            return new ReferenceSourceQuery[] { q };
        }

        /// <summary>
        /// The cast throws if the reference feature does not hold a PennyAddressPoint. Fields that
        /// GetFeatureFromRawDataRow never sets (the alternates, county, minor civil division, ZIP
        /// plus 1 to 3 and 5) are copied with whatever the point holds by default.
        /// </summary>
        public override MatchedFeature GetMatchedFeatureFromReferenceFeature(StreetAddress address, IReferenceFeature referenceFeature)
        {
            MatchedFeature ret = new MatchedFeature();
            ret.MatchedReferenceFeature = referenceFeature;
            ret.MatchedAddress = RelaxableStreetAddress.FromStreetAddress(address);
            ret.MatchedFeatureAddress.Source = Name;
            PennyAddressPoint f = (PennyAddressPoint)referenceFeature.StreetAddressableGeographicFeature;

            ret.MatchedFeatureAddress.Number = f.Number;
            ret.MatchedFeatureAddress.PreDirectional = f.PreDirectional;
            ret.MatchedFeatureAddress.StreetName = f.StreetName;
            ret.MatchedFeatureAddress.Suffix = f.Suffix;
            ret.MatchedFeatureAddress.PostDirectional = f.PostDirectional;
            ret.MatchedFeatureAddress.City = f.City;
            ret.MatchedFeatureAddress.CityAlternate = f.CityAlternate;
            ret.MatchedFeatureAddress.MinorCivilDivision = f.MinorCivilDivision;
            ret.MatchedFeatureAddress.CountySubregion = f.CountySubregion;
            ret.MatchedFeatureAddress.County = f.County;
            ret.MatchedFeatureAddress.ZIP = f.ZIP;
            ret.MatchedFeatureAddress.ZIPPlus1 = f.ZIPPlus1;
            ret.MatchedFeatureAddress.ZIPPlus2 = f.ZIPPlus2;
            ret.MatchedFeatureAddress.ZIPPlus3 = f.ZIPPlus3;
            ret.MatchedFeatureAddress.ZIPPlus4 = f.ZIPPlus4;
            ret.MatchedFeatureAddress.ZIPPlus5 = f.ZIPPlus5;
            ret.MatchedFeatureAddress.ZIPAlternate = f.ZIPAlternate;
            ret.MatchedFeatureAddress.ZIPPlus1Alternate = f.ZIPPlus1Alternate;
            ret.MatchedFeatureAddress.ZIPPlus2Alternate = f.ZIPPlus2Alternate;
            ret.MatchedFeatureAddress.ZIPPlus3Alternate = f.ZIPPlus3Alternate;
            ret.MatchedFeatureAddress.ZIPPlus4Alternate = f.ZIPPlus4Alternate;
            ret.MatchedFeatureAddress.ZIPPlus5Alternate = f.ZIPPlus5Alternate;
            ret.MatchedFeatureAddress.State = f.State;
            ret.MatchedFeatureAddress.Country = f.Country;

            // The field names are the configured ID column names, while the values come from the
            // reference feature read from featurePrimaryId and featureSecondaryId.
            ret.PrimaryIdField = IdFieldNamePrimary;
            ret.SecondaryIdField = IdFieldNameSecondary;

            ret.PrimaryIdValue = referenceFeature.PrimaryId;
            ret.SecondaryIdValue = referenceFeature.SecondaryId;

            return ret;
        }
    }
}
