/*
 * Geocodes street addresses against per-state street-segment tables that are split into left-side
 * and right-side tables. It does this by building soundex-based SQL queries and turning each
 * returned row into a street feature for one side. The query builders make one command per side
 * against database.dbo.[STATE_Side], and their column aliases come from the three select-clause
 * fields set in the constructor. Those aliases must match the names that GetFeaturesFromRawDataRow
 * and GetSingleSidedFeatureFromRawDataRow read back. For each row, whichever side has filled
 * ranges sets the street side. The row then becomes a street with a straight from-to line and any
 * stored geography, and the candidate is filtered by blocks-away distance, numeric street-name
 * agreement and optional alias parsing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using Microsoft.SqlServer.Types;

using VALREREL.ZenneLor.AddressProcessing.Core.AddressNormalization.Implementations;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Factories;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces;
using VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex;
using VALREREL.ZenneLor.Common.Exceptions.Geocoding.Parameters;
using VALREREL.ZenneLor.Common.Geometries;
using VALREREL.ZenneLor.Common.Geometries.Lines;
using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.Common.GeographicObjects.Coordinates;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Utils.Files;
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


namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.Implementations
{
    /// <summary>
    /// A line source whose features are of the Nickle reference type with coordinates in decimal
    /// degrees. Every query it builds is a SqlCommand aimed at one per-state, per-side table.
    /// </summary>
    public class Navteq2012 : AbstractClasses.LineSources.TigerLineSources.AbstractTigerLineSource
    {
        /// <summary>
        /// Leading column list shared by every query builder, filled once in the constructor. It
        /// ends without a trailing comma, so it must be followed by one of the side clauses, each
        /// of which starts with a comma.
        /// </summary>
        public string baseSelectClause = "";
        /// <summary>
        /// Column list for left-side tables: L_ columns are mapped to the l-prefixed aliases, and
        /// empty strings are selected for the r-prefixed aliases, so a left row always reads as
        /// left-only when the side is tested.
        /// </summary>
        public string baseSelectLeftClause = "";
        /// <summary>
        /// Mirror of the left clause for right-side tables: R_ columns fill the r-prefixed aliases
        /// and the l-prefixed ones are blank.
        /// </summary>
        public string baseSelectRightClause = "";

        /// <summary>
        /// Returns true on every call; nothing in this class changes it.
        /// </summary>
        public override bool IsRelaxable
        {
            get
            {
                return true;
            }
        }

        public override AddressComponents[] RequiredAddressComponents
        {
            get
            {
                // A new array is built on each read, so a caller that changes the returned array
                // does not affect the next caller.
                return new AddressComponents[] { AddressComponents.PreType, AddressComponents.Suffix, AddressComponents.City, AddressComponents.State, AddressComponents.Zip };
            }
        }  
	

        /// <summary>
        /// Assigns metadata, interpolation and the id column names, then builds the select clauses
        /// from them. IdFieldNamePrimary and IdFieldNameSecondary must be set before the string
        /// building below, because the clause text is fixed at that moment and is not rebuilt
        /// later.
        /// </summary>
        public Navteq2012(DataProviderType providerType, DatabaseType databaseType, string connectionString)
            : base(providerType, databaseType, connectionString)
        {
            AddressComponent = AddressComponents.Last;
            ReferenceFeatureType = ReferenceFeatureType.Nickle;
            CoordinateUnits = new DecimalDegrees();

            // Metadata is set from the reference source type before the other properties are
            // filled in.
            SetReferenceSourceMetaData(ReferenceSourceType.Navteq2012);

            // interpolation methods
            InterpolationMethods.Add(new AddressRangeMethod(this));

            geocodeQualityType = GeocodeQualityType.AddressRangeInterpolation;

            FeatureMatchingGeographyType = FeatureMatchingGeographyType.StreetSegment;

            // link_id serves as the primary id and is also selected again as tlid, which becomes
            // the street's StreetId.
            IdFieldNamePrimary = "link_id";
            IdFieldNameSecondary = "uniqueId";

            baseSelectClause = "";
            baseSelectClause += "  select ";
            baseSelectClause += "  " +IdFieldNamePrimary+" as featurePrimaryId, ";
            // The secondary id is selected only when a name is set. GetFeaturesFromRawDataRow
            // makes the same check before reading featureSecondaryId, so the two checks must
            // change together.
            if (!string.IsNullOrEmpty(IdFieldNameSecondary))
            {
                baseSelectClause += "  " + IdFieldNameSecondary + " as featureSecondaryId, ";
            }
            // This column has no leading comma because the id column before it ends with one;
            // every later column brings its own leading comma.
            baseSelectClause += "  link_id as tlid";
            
            // Segment endpoints are aliased to fromLon/fromLat/toLon/toLat, which
            // GetSingleSidedFeatureFromRawDataRow reads to build a straight line for the segment.
            baseSelectClause += "  ,fromLong as fromLon";
            baseSelectClause += "  ,fromLat as fromLat";
            baseSelectClause += "  ,toLong as toLon";
            baseSelectClause += "  ,toLat as toLat";
            baseSelectClause += "  ,st_name as fullName";
            baseSelectClause += "  ,preDirAbrv ";
            baseSelectClause += "  ,preTypAbrv ";
            baseSelectClause += "  ,preQualAbr ";
            baseSelectClause += "  ,name ";
            // The stored soundex of the street name is returned as name_Soundex, while the WHERE
            // clauses filter on the underlying NameSoundex column.
            baseSelectClause += "  ,NameSoundex as name_Soundex ";
            baseSelectClause += "  ,sufDirAbrv ";
            baseSelectClause += "  ,sufTypAbrv ";
            baseSelectClause += "  ,sufQualAbr ";
            // Stored geography for the segment. It can be DBNull, and it is only attached to the
            // feature when present.
            baseSelectClause += "  , shape as shapeGeog ";


            baseSelectLeftClause = "";
            // Each range end is selected twice. The original text goes to ...Orig and feeds the
            // raw range. The NumberUnitMerged form feeds AddressRangeMajor and is the form the
            // range filters compare.
            baseSelectLeftClause += "  ,L_REFADDR as lFromAddOrig ";
            baseSelectLeftClause += "  ,L_REFADDR_NumberUnitMerged as lFromAdd ";
            baseSelectLeftClause += "  ,L_NREFADDR as lToAddOrig ";
            baseSelectLeftClause += "  ,L_NREFADDR_NumberUnitMerged as lToAdd ";
            baseSelectLeftClause += "  ,L_POSTCODE as lZip ";
            baseSelectLeftClause += "  ,cityNameLeft as lplaceName10 ";
            baseSelectLeftClause += "  ,cityNameLeft_Soundex as lplaceName10_Soundex ";
            // The right-side aliases are blank strings so the side test sees the right range as
            // empty. For example, a left row with lFromAdd 100 and lToAdd 198 gives isLeft true
            // and isRight false.
            baseSelectLeftClause += "  ,'' as rFromAdd ";
            baseSelectLeftClause += "  ,'' as rToAdd ";
            baseSelectLeftClause += "  ,'' as rZip ";
            baseSelectLeftClause += "  ,'' as rplaceName10 ";
            baseSelectLeftClause += "  ,'' as rplaceName10_Soundex ";

            baseSelectRightClause = "";
            // Same two-form range selection as the left clause, taken from the R_ columns.
            baseSelectRightClause += "  ,R_REFADDR as rFromAddOrig ";
            baseSelectRightClause += "  ,R_REFADDR_NumberUnitMerged as rFromAdd ";
            baseSelectRightClause += "  ,R_NREFADDR as rToAddOrig ";
            baseSelectRightClause += "  ,R_NREFADDR_NumberUnitMerged as rToAdd ";
            baseSelectRightClause += "  ,R_POSTCODE as rZip ";
            baseSelectRightClause += "  ,cityNameRight as rplaceName10 ";
            baseSelectRightClause += "  ,cityNameRight_Soundex as rplaceName10_Soundex ";
            // Blank left aliases do for right-side rows what the blank right aliases do for
            // left-side rows.
            baseSelectRightClause += "  ,'' as lFromAdd ";
            baseSelectRightClause += "  ,'' as lToAdd ";
            baseSelectRightClause += "  ,'' as lZip ";
            baseSelectRightClause += "  ,'' as lplaceName10 ";
        }

        /// <summary>
        /// Turns one result row into a set holding one feature. An exception inside the try does
        /// not propagate; it is recorded on both the feature and the set, so callers must check
        /// ExceptionOccurred rather than rely on a throw.
        /// </summary>
        public override ReferenceFeatureSet GetFeaturesFromRawDataRow(ParameterSet parameterSet, StreetAddress address, DataRow dr)
        {
            ReferenceFeatureSet ret = new ReferenceFeatureSet();
            // The Time... stamps bracket each phase (side detection, blocks-away, numeric
            // checking, alias parsing), so the cost of each can be read from the returned set.
            ret.TimeStartGetFeaturesFromDataRow = DateTime.Now;
            NickleReferenceFeature rf = new NickleReferenceFeature();
            try
            {
                IStreetAddressableGeographicFeature streetAddableFeature = null;

                rf.AddressComponent = AddressComponent;
                // Convert.ToString turns DBNull into an empty string, so a missing id yields ""
                // rather than an exception.
                rf.PrimaryId = Convert.ToString(dr["featurePrimaryId"]);
                if (!string.IsNullOrEmpty(IdFieldNameSecondary))
                {
                    rf.SecondaryId = Convert.ToString(dr["featureSecondaryId"]);
                }

                // Only the from/to ranges decide the side. A side counts as present when both its
                // from and to strings are non-empty, and DBNull values convert to empty strings
                // here.
                string rFromAdd = Convert.ToString(dr["rFromAdd"]);
                string lFromAdd = Convert.ToString(dr["lFromAdd"]);
                string rToAdd = Convert.ToString(dr["rToAdd"]);
                string lToAdd = Convert.ToString(dr["lToAdd"]);

                bool isLeft = false;
                bool isRight = false;

                if (!string.IsNullOrEmpty(lFromAdd) && !string.IsNullOrEmpty(lToAdd))
                {
                    isLeft = true;
                }

                if (!string.IsNullOrEmpty(rFromAdd) && !string.IsNullOrEmpty(rToAdd))
                {
                    isRight = true;
                }

                // A row with both sides filled is rejected, because each feature built here covers
                // a single side. The select clauses blank the opposite side, so this only fires if
                // a row carries both.
                if (isLeft)
                {
                    if (isRight)
                    {
                        throw new Exception("Address matches features on left and right side of street");
                    }
                }

                // A row with neither side complete is rejected too. For example, lFromAdd 100 with
                // an empty lToAdd gives isLeft false.
                if (!isLeft && !isRight)
                {
                    throw new Exception("Address does not matche features on either the left or right side of street");
                }

                ret.TimeStartGetFeatureFromDataRow = DateTime.Now;
                // The side found here decides whether GetSingleSidedFeatureFromRawDataRow reads
                // the l- or r-prefixed aliases.
                if (isLeft)
                {
                    streetAddableFeature = GetSingleSidedFeatureFromRawDataRow(address, dr, StreetSide.Left);
                }
                else if (isRight)
                {
                    streetAddableFeature = GetSingleSidedFeatureFromRawDataRow(address, dr, StreetSide.Right);
                }
                else
                {
                    throw new Exception("Address is neither left or right side");
                }
                ret.TimeEndGetFeatureFromDataRow = DateTime.Now;

                // Set before the candidate checks, because the numeric and alias steps below read
                // the street name and alias fields from this feature.
                rf.StreetAddressableGeographicFeature = streetAddableFeature;


                if (parameterSet.GeocoderConfiguration.FeatureMatchingConfiguration.ShouldAllowNearbyMatches)
                {
                    // don't check blocksaway unless allowing nearby, becuase geocoder will not return matches for null candidates, so it isn't needed if not returning nearby's
                    ret.TimeStartCalculatingMinBlocksAway = DateTime.Now;
                    // GetSingleSidedFeatureFromRawDataRow returns a NickleStreet, so this
                    // exact-type test holds for features built in this class. For any other type,
                    // this branch leaves IsValidCandidate untouched.
                    if (streetAddableFeature.GetType() == typeof(NickleStreet))
                    {
                        // 200 meters is taken as the spacing between streets when the distance is
                        // converted into blocks.
                        double distanceBetweenStreetsInMeters = 200;
                        double blocksAway = ((NickleStreet)streetAddableFeature).GetMinBlocksAway(address, distanceBetweenStreetsInMeters);

                        // The comparison is strictly less than. With MaxBlocksAway 3, a segment
                        // computed at 2.5 blocks away becomes a candidate, while one at exactly 3
                        // blocks does not.
                        double geocodeMaxBlocksAway = parameterSet.GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme.MaxBlocksAway;
                        if (blocksAway < geocodeMaxBlocksAway)
                        {
                            rf.IsValidCandidate = true;
                        }
                    }
                    ret.TimeEndCalculatingMinBlocksAway = DateTime.Now;
                }
                else
                {
                    // When nearby matches are off, every feature built from a row starts as a
                    // valid candidate and only the numeric check below can reject it.
                    rf.IsValidCandidate = true;
                }

                ret.TimeStartNumericChecking = DateTime.Now;
                // The candidate is rejected only when both the input street name and the feature
                // name are numeric forms that NumericStringManager does not treat as equivalent.
                // If just one of them is numeric, the flag stays as it was. For example, an input
                // name 5 against a feature named 7 is dropped if the manager reports them as
                // different values.
                if (rf.IsValidCandidate)
                {
                    if (NumericStringManager.IsSomeFormOfNumericValue(address.StreetName) || NumericStringManager.IsSomeFormOfNumericValue(streetAddableFeature.StreetName))
                    {
                        if (NumericStringManager.IsSomeFormOfNumericValue(address.StreetName) && NumericStringManager.IsSomeFormOfNumericValue(streetAddableFeature.StreetName))
                        {
                            if (!NumericStringManager.AreEquivalentNumericValues(address.StreetName, streetAddableFeature.StreetName))
                            {
                                rf.IsValidCandidate = false;
                            }
                        }
                    }
                }
                ret.TimeEndNumericChecking = DateTime.Now;

                ret.TimeStartAliasAddressParsing = DateTime.Now;
                if (rf.IsValidCandidate)
                {
                    // Alias parsing runs only for candidates still valid, only when the
                    // configuration asks for it, and only when the feature carries an alias full
                    // name.
                    if (parameterSet.GeocoderConfiguration.FeatureMatchingConfiguration.ShouldUseStreetFullnameAlias)
                    {
                        if (!string.IsNullOrEmpty(rf.StreetAddressableGeographicFeature.AliasFullName))
                        {
                            StreetAddress parsedSideAddress = null;
                            // A new normalizer is built for every row reaching this point, using
                            // the configured geocoder version and this source's address format.
                            AddressNormalizer addressNormalizer = new AddressNormalizer(AddressParserType.Default, parameterSet.GeocoderConfiguration.Version, AddressFormatType);
                            string tempAlias = "";
                            // The alias is appended to the full input address text before
                            // normalizing, so the parser sees it in address context. The parsed
                            // street parts are then copied one by one onto the feature's alias
                            // fields.
                            tempAlias = address + " " + rf.StreetAddressableGeographicFeature.AliasFullName;
                            parsedSideAddress = addressNormalizer.NormalizeStreetAddress(tempAlias);

                            rf.StreetAddressableGeographicFeature.AliasName = parsedSideAddress.StreetName;
                            rf.StreetAddressableGeographicFeature.AliasPostArticle = parsedSideAddress.PostArticle;
                            rf.StreetAddressableGeographicFeature.AliasPostDirectional = parsedSideAddress.PostDirectional;
                            rf.StreetAddressableGeographicFeature.AliasPostQualifier = parsedSideAddress.PostQualifier;
                            rf.StreetAddressableGeographicFeature.AliasPreArticle = parsedSideAddress.PreArticle;
                            rf.StreetAddressableGeographicFeature.AliasPreDirectional = parsedSideAddress.PreDirectional;
                            rf.StreetAddressableGeographicFeature.AliasPreQualifier = parsedSideAddress.PreQualifier;
                            rf.StreetAddressableGeographicFeature.AliasPreType = parsedSideAddress.PreType;
                            rf.StreetAddressableGeographicFeature.AliasSuffix = parsedSideAddress.Suffix;
                            rf.StreetAddressableGeographicFeature.AliasSuiteType = parsedSideAddress.SuiteType;
                            rf.StreetAddressableGeographicFeature.AliasSuiteNumber = parsedSideAddress.SuiteNumber;
                        }
                    }
                }
                ret.TimeEndAliasAddressParsing = DateTime.Now;
            }
            catch (Exception e)
            {
                // The failure is recorded on both the feature and the set, so it is visible
                // whether a caller inspects the set or the feature alone.
                rf.Exception = e;
                rf.ExceptionOccurred = true;
                rf.Error = e.Message;
                ret.Exception = e;
                ret.ExceptionOccurred = true;
                ret.Error = e.Message;
            }
            // Added after the try/catch, so the set holds this feature even when an exception was
            // recorded.
            ret.ReferenceFeatures.Add(rf);

            ret.TimeEndGetFeaturesFromDataRow = DateTime.Now;
            return ret;
        }


        /// <summary>
        /// Builds a street for one side of a row. Shared columns fill the geometry and name parts,
        /// and side-prefixed columns fill the ranges, ZIP and city. Exceptions are stored on the
        /// returned street instead of thrown, so a failed row still yields a partly filled street.
        /// </summary>
        public IStreetAddressableGeographicFeature GetSingleSidedFeatureFromRawDataRow(StreetAddress address, DataRow dr, StreetSide side)
        {
            NickleStreet ret = new NickleStreet();
            try
            {
                // The state comes from the input address, not from the row, and the country is
                // fixed to US.
                ret.State = address.State;
                ret.Country = "US";
                ret.StreetSide = side;

                // DataRow name lookup falls back to a case-insensitive match, so these lowercase
                // keys reach the fromLat, fromLon, toLat and toLon aliases of the select clause.
                double fromLat = Convert.ToDouble(dr["fromlat"]);
                double fromLon = Convert.ToDouble(dr["fromlon"]);
                double toLat = Convert.ToDouble(dr["tolat"]);
                double toLon = Convert.ToDouble(dr["tolon"]);
                // Point takes longitude first. The segment is represented as a straight line
                // between its two endpoints, in the decimal-degree units set in the constructor.
                Point fromPoint = new Point(fromLon, fromLat);
                Point toPoint = new Point(toLon, toLat);
                Line tempLine = new Line(fromPoint, toPoint);

                ret.Geometry = tempLine;
                ret.Geometry.CoordinateUnits = this.CoordinateUnits;

                // tlid holds the same link_id value as the primary id.
                ret.StreetId = Convert.ToString(dr["tlid"]);

                ret.FullName = Convert.ToString(dr["fullName"]);
                ret.PreDirectional = Convert.ToString(dr["preDirAbrv"]);
                ret.PreType = Convert.ToString(dr["preTypAbrv"]);
                ret.PreQualifier = Convert.ToString(dr["preQualAbr"]);
                ret.StreetName = Convert.ToString(dr["name"]);
                // The abbreviated type goes to Suffix and the abbreviated suffix directional goes
                // to PostDirectional.
                ret.Suffix = Convert.ToString(dr["sufTypAbrv"]);
                ret.PostDirectional = Convert.ToString(dr["sufDirAbrv"]);
                ret.PostQualifier = Convert.ToString(dr["sufQualAbr"]);
                // The stored geography is attached to the line geometry only when the column is
                // not DBNull, and its SRID is copied only when the geography value itself is not
                // null. Otherwise the geometry keeps only the straight from-to line.
                if (System.DBNull.Value != dr["shapeGeog"])
                {
                    ret.Geometry.SqlGeography = (Microsoft.SqlServer.Types.SqlGeography)dr["shapeGeog"];
                    if (!ret.Geometry.SqlGeography.IsNull)
                    {
                        ret.Geometry.SRID = (int)ret.Geometry.SqlGeography.STSrid;
                    }
                }


                #region side specific

                // The token prefixes the side columns: Left gives l, so the next read is
                // lFromAddOrig, and Right gives r. Any other side throws, and the catch below
                // records it.
                string sideToken = "";
                if (side == StreetSide.Left) { sideToken = "l"; }
                else if (side == StreetSide.Right) { sideToken = "r"; }
                else { throw new Exception("Street is neither a left or right side: " + side.ToString()); }

                // Raw Range
                string rawRangeFrom = Convert.ToString(dr[sideToken + "FromAddOrig"]);
                string rawRangeTo = Convert.ToString(dr[sideToken + "ToAddOrig"]);
                // The raw range keeps the text exactly as stored, before number and unit are
                // merged.
                ret.AddressRangeFromRaw = rawRangeFrom;
                ret.AddressRangeToRaw = rawRangeTo;

                // major
                string majorRangeFrom = Convert.ToString(dr[sideToken + "FromAdd"]);
                string majorRangeTo = Convert.ToString(dr[sideToken + "ToAdd"]);
                ret.AddressRangeMajor = new AddressRange(majorRangeFrom, majorRangeTo);


                // ZIP and city come from the side aliases, for example lZip and lplaceName10 on a
                // left row.
                ret.ZIP = Convert.ToString(dr[sideToken + "Zip"]);
                ret.City = Convert.ToString(dr[sideToken + "placeName10"]);


                // The lane count is derived from the street's lane category string. A result of
                // zero or less falls back to one lane, so later distance calculations always get
                // at least one.
                double numberOfLanes = Lanes.FromTIGERRoadClass(ret.LaneCategoryStr);
                if (numberOfLanes > 0)
                {
                    ret.NumberOfLanes = numberOfLanes;
                }
                else
                {
                    ret.NumberOfLanes = 1;
                }
                #endregion
            }
            catch (Exception e)
            {
                ret.Exception = e;
                ret.ExceptionOccurred = true;
                ret.Error = e.Message;
            }

            return ret;
        }

        /// <summary>
        /// Checks the state, the ZIP or city, the street name and the house number. With
        /// shouldThrowException true, the first failing check throws a RequiredParameterException.
        /// Otherwise every check runs and false is returned if any of them failed.
        /// </summary>
        public override bool ValidateParameters(StreetAddress streetAddress, bool shouldThrowException)
        {
            bool ret = true;
            ValidateableStreetAddress validatableStreetAddress = ValidateableStreetAddress.FromStreetAddress(streetAddress);
            // The address is wrapped as a ValidateableStreetAddress, which supplies the HasState,
            // HasValidZIP and HasCityState tests used below.
            if (!validatableStreetAddress.HasState)
            {
                ret = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(this.Name + ": state is required");
                }
            }
            else
            {
                // The state must be present and recognised by StateUtils. The query builders use
                // the state to name the table, and they only build SQL when it is non-empty.
                if (!StateUtils.isState(validatableStreetAddress.State))
                {
                    ret = false;
                    if (shouldThrowException)
                    {
                        throw new RequiredParameterException(this.Name + ": valid state is required");
                    }
                }
            }

            // A valid ZIP is enough on its own. Without one, city and state are both needed. The
            // query builders that OR a ZIP test with a city test rely on at least one of these
            // being present.
            if (!validatableStreetAddress.HasValidZIP)
            {
                if (!validatableStreetAddress.HasCityState)
                {
                    ret = false;
                    if (shouldThrowException)
                    {
                        throw new RequiredParameterException(this.Name + ": Either city and state or zip code are required");
                    }
                }
            }

            // Every query builder filters on the soundex of the street name, so an empty name is
            // refused here.
            if (string.IsNullOrEmpty(validatableStreetAddress.StreetName))
            {
                ret = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(this.Name + ": Street name is required");
                }
            }

            // The house number supplies the parity and range filters in the number-aware query
            // builders.
            if (string.IsNullOrEmpty(validatableStreetAddress.Number))
            {
                ret = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(this.Name + ": Street number is required");
                }
            }


            return ret;
        }

        /// <summary>
        /// Returns two queries, Left first and then Right, and each gets its own clone of the
        /// parameter set so building one cannot change the other.
        /// </summary>
        public override ReferenceSourceQuery[] BuildExactSoundexQueries(ParameterSet parameterSet)
        {
            List<ReferenceSourceQuery> queries = new List<ReferenceSourceQuery>();

            // With nearby matches allowed, the builder without house-number filters is used, so
            // segments are found by name and place alone and distance is judged per row
            // afterwards. Otherwise the builder that also filters by parity and range is used.
            if (parameterSet.ShouldAllowNearbyMatches)
            {
                queries.Add(BuildExactSoundexQueryAllPlacesTogetherNoNumbers(parameterSet.Clone(), "Left", PlaceTypes.Place));
                queries.Add(BuildExactSoundexQueryAllPlacesTogetherNoNumbers(parameterSet.Clone(), "Right", PlaceTypes.Place));
            }
            else
            {
                queries.Add(BuildExactSoundexQueryAllPlacesTogether(parameterSet.Clone(), "Left", PlaceTypes.Place));
                queries.Add(BuildExactSoundexQueryAllPlacesTogether(parameterSet.Clone(), "Right", PlaceTypes.Place));
            }
            return queries.ToArray();
        }

        /// <summary>
        /// Builds a one-side query filtered by street-name soundex and by ZIP prefix or city
        /// soundex, with no house-number condition. SQL text is built only when the validated
        /// address has a state.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQueryAllPlacesTogetherNoNumbers(ParameterSet parameterSet, string side, PlaceTypes placeType)
        {
            string sql = null;

            ValidateableStreetAddress validatedStreetAddress = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);

            // Without a state there is no table name, so the SQL block is skipped and the command
            // is created with null text.
            if (!string.IsNullOrEmpty(validatedStreetAddress.State))
            {

                #region sql string
                string top = "";
                string mid = "";
                string low = "";

                top += baseSelectClause;
                if (string.Compare(side, "left", true) == 0)
                {
                    top += baseSelectLeftClause;

                }

                if (string.Compare(side, "right", true) == 0)
                {
                    top += baseSelectRightClause;
                }

                mid += @"  from ";
                // The table is database.dbo.[STATE_Side]. For example, state CA with side Left
                // gives [db].[dbo].[CA_Left]. A closing bracket in the state is doubled, which is
                // how SQL Server keeps it inside a bracketed name.
                mid += @"[" + QueryManager.Connection.Database + "].[dbo].[" + validatedStreetAddress.State.Replace("]", "]]") + "_" + side + "] ";

                low += @"  where ";
                low += @"		( ";
                // @param1 is ORed with at most one alternative group, chosen by the first matching
                // test: a pre-type adds @param12, a numeric abbreviation adds @param12, number
                // words add @param13, and a bare number adds both. The parameter chain further
                // down follows the same order, so every @param named here gets a value.
                low += @"			NameSoundex=@param1 ";
                if (!string.IsNullOrEmpty(parameterSet.StreetAddress.PreType))
                {
                    low += @"			OR ";
                    low += @"			NameSoundex=@param12 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    low += @"			OR ";
                    low += @"			NameSoundex=@param12 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    low += @"			OR ";
                    low += @"			NameSoundex=@param13 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumber)
                {
                    low += @"			OR ";
                    low += @"			NameSoundex=@param12 ";
                    low += @"			OR ";
                    low += @"			NameSoundex=@param13 ";
                }
                low += @"			) ";
                low += @"		and  ";
                low += @"		(  ";
                // The ZIP and city tests are ORed inside one group. Because ValidateParameters
                // fails an address that has neither, at least one of them is expected here.
                if (!string.IsNullOrEmpty(validatedStreetAddress.ZIP))
                {
                    // The ZIP is matched with LIKE against the side's postcode column, using the
                    // prefix pattern built further down.
                    low += @"		    " + (string.Compare(side, "left", true) == 0 ? "L_POSTCODE" : "R_POSTCODE") + " like @param2";
                    if (!string.IsNullOrEmpty(validatedStreetAddress.City))
                    {
                        low += @"		    OR ";
                    }
                }
                if (!string.IsNullOrEmpty(validatedStreetAddress.City))
                {
                    low += @"		    " + (string.Compare(side, "left", true) == 0 ? "cityNameLeft_Soundex" : "cityNameRight_Soundex") + "=@param3 ";
                }
                low += @"		)  ";

                sql = top + mid + low;
                // Tabs and newlines from the verbatim pieces become spaces, leaving a single-line
                // statement.
                sql = sql.Replace("\t", " ");
                sql = sql.Replace("\n", " ");
                #endregion
            }


            // Only the first three ZIP characters are kept, so 12345 becomes 123 and the pattern
            // 123%, which matches segments in any ZIP sharing that prefix. A ZIP of three
            // characters or fewer is used whole.
            string zip = "";
            if (!string.IsNullOrEmpty(validatedStreetAddress.ZIP))
            {
                if (validatedStreetAddress.ZIP.Length > 3)
                {
                    zip = validatedStreetAddress.ZIP.Substring(0, 3);
                } 
                else
                {
                    zip = validatedStreetAddress.ZIP;
                } 
            }

            SqlCommand cmd = null;
            cmd = new SqlCommand(sql);
            // @param1 is the soundex of the street name as typed. The WHERE clause always names
            // it.
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName)));
            if (!string.IsNullOrEmpty(validatedStreetAddress.ZIP))
            {
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, zip+"%"));
            }

            if (!string.IsNullOrEmpty(validatedStreetAddress.City))
            {
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            }


            if (!string.IsNullOrEmpty(parameterSet.StreetAddress.PreType))
            {
                // With a pre-type, the alternative is the soundex of the pre-type and the name
                // together. For example, Avenue and B are encoded as Avenue B.
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.PreType + " " + parameterSet.StreetAddress.StreetName)));
            }
            else if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
            {
                // A numeric abbreviation is spelled out with IntegerToWords, and its encoding
                // becomes the alternative.
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true))));
            }
            else if (parameterSet.StreetAddress.NameIsNumberWords)
            {
                // Number words are turned into a numeric abbreviation, and its encoding becomes
                // @param13.
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName))));
            }
            else if (parameterSet.StreetAddress.NameIsNumber)
            {
                // A bare number tries two spellings: the spelled-out words in @param12, and the
                // number with its ordinal suffix appended in @param13. Convert.ToInt32 throws
                // unless the name is an integer string.
                string numberWords = NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true);
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(numberWords)));
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName + NumberUtils.getNumericAbbreviationSuffixForNumber(Convert.ToInt32(parameterSet.StreetAddress.StreetName)))));
            }

            // The query is tagged Exact with PlaceTypes.NotSpecified whatever placeType was
            // passed. It carries its own clone of the parameter set and the side string.
            ReferenceSourceQuery ret = new ReferenceSourceQuery(parameterSet.Clone(), cmd, FeatureMatchTypes.Exact, PlaceTypes.NotSpecified);
            ret.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            ret.Side = side;

            // The attempted address records the soundex encodings of the street and city, the
            // values actually searched for, in place of the raw text.
            ret.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName);
            ret.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City);

            return ret;
        }
        /// <summary>
        /// Builds a one-side query matching street-name soundex, then exact ZIP or city soundex,
        /// then house-number parity and range. SQL text is built only when a state is present.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQueryAllPlacesTogether(ParameterSet parameterSet, string side, PlaceTypes placeType)
        {
            string sql = null;

            ValidateableStreetAddress validatedStreetAddress = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);

            if (!string.IsNullOrEmpty(validatedStreetAddress.State))
            {
                // Parity of the house number: 1234 % 2 is 0, Convert.ToBoolean(0) is false, and
                // the negation marks it even. 1235 gives 1 and is marked odd.
                int tempMatchValue = validatedStreetAddress.NumberInt % 2;
                bool temp_matchIsEven = !Convert.ToBoolean(tempMatchValue);

                #region sql string
                string top = "";
                string mid = "";
                string low = "";

                top += baseSelectClause;
                if (string.Compare(side, "left", true) == 0)
                {
                    top += baseSelectLeftClause;

                }
                else if (string.Compare(side, "right", true) == 0)
                {
                    top += baseSelectRightClause;
                }

                mid += @"  from ";
                mid += @"[" + QueryManager.Connection.Database + "].[dbo].[" + validatedStreetAddress.State.Replace("]", "]]") + "_" + side + "] ";

                low += @"  where ";
                low += @"		( ";
                low += @"			NameSoundex=@param1 ";
                // Alternative name encodings are chosen by the first matching test: pre-type, a
                // SAINT prefix, numeric abbreviation, number words, bare number. The parameter
                // chain after the SQL follows the same order, so each @param12 to @param14 named
                // here is added there.
                if (!string.IsNullOrEmpty(parameterSet.StreetAddress.PreType))
                {
                    low += @"			OR ";
                    low += @"			NameSoundex=@param12 ";
                }
                else if (parameterSet.StreetAddress.StreetName.ToUpper().StartsWith("SAINT"))
                {
                    low += @"			OR ";
                    low += @"			NameSoundex=@param12 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    low += @"			OR ";
                    low += @"			NameSoundex=@param12 ";
                    low += @"			OR ";
                    low += @"			NameSoundex=@param13 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    low += @"			OR ";
                    low += @"			NameSoundex=@param13 ";
                    low += @"			OR ";
                    low += @"			NameSoundex=@param14 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumber)
                {
                    low += @"			OR ";
                    low += @"			NameSoundex=@param12 ";
                    low += @"			OR ";
                    low += @"			NameSoundex=@param13 ";
                    low += @"			OR ";
                    low += @"			NameSoundex=@param14 ";
                }
                low += @"			) ";
                low += @"		and  ";
                low += @"		(  ";
                // The side picks the column set for the place, parity and range tests. A side
                // other than left or right adds nothing after the opening parenthesis.
                if (string.Compare(side, "left", true) == 0)
                {

                    if (!string.IsNullOrEmpty(validatedStreetAddress.ZIP))
                    {
                        // The ZIP is matched exactly here, unlike the prefix match in the builder
                        // without numbers.
                        low += @"		    L_POSTCODE=@param2";
                        if (!string.IsNullOrEmpty(validatedStreetAddress.City))
                        {
                            low += @"		    OR ";
                        }
                    }
                    if (!string.IsNullOrEmpty(validatedStreetAddress.City))
                    {
                        low += @"		    cityNameLeft_Soundex=@param3 ";
                    }
                    low += @"		)  ";
                    low += @"	    and  ";
                    // The side's address scheme column must match the parity, E for even and O for
                    // odd. So 1234 only meets segments whose left side carries even numbers.
                    if (temp_matchIsEven)
                    {
                        low += @"		L_ADDRSCH = 'E' ";
                    }
                    else
                    {
                        low += @"		L_ADDRSCH = 'O' ";
                    }
                    low += @"		and  ";
                    low += @"		( ";
                    // Two tests cover both numbering directions, with both ends inclusive. With
                    // 1234, a range from 1298 down to 1200 passes the first test and a range from
                    // 1200 up to 1298 passes the second.
                    low += @"			( L_REFADDR_NumberUnitMerged >=@param8 and L_NREFADDR_NumberUnitMerged <=@param9 ) ";
                    low += @"			or  ";
                    low += @"			( L_REFADDR_NumberUnitMerged <=@param10 and L_NREFADDR_NumberUnitMerged >=@param11 ) ";
                    low += @"		) ";
                }
                else if (string.Compare(side, "right", true) == 0)
                {
                    if (!string.IsNullOrEmpty(validatedStreetAddress.ZIP))
                    {

                        low += @"		    R_POSTCODE=@param2";
                        if (!string.IsNullOrEmpty(validatedStreetAddress.City))
                        {
                            low += @"		    OR ";
                        }
                    }
                    if (!string.IsNullOrEmpty(validatedStreetAddress.City))
                    {
                        low += @"		    cityNameRight_Soundex=@param3 ";
                    }
                    low += @"		)  ";
                    low += @"	    and  ";
                    if (temp_matchIsEven)
                    {
                        low += @"		R_ADDRSCH = 'E' ";
                    }
                    else
                    {
                        low += @"		R_ADDRSCH = 'O' ";
                    }
                    low += @"		and  ";
                    low += @"		( ";
                    low += @"			( R_REFADDR_NumberUnitMerged >=@param8 and R_NREFADDR_NumberUnitMerged <=@param9 ) ";
                    low += @"			or  ";
                    low += @"			( R_REFADDR_NumberUnitMerged <=@param10 and R_NREFADDR_NumberUnitMerged >=@param11 ) ";
                    low += @"		) ";
                }

                sql = top + mid + low;
                sql = sql.Replace("\t", " ");
                sql = sql.Replace("\n", " ");


                #endregion
            }


            SqlCommand cmd = null;
            cmd = new SqlCommand(sql);
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName)));
            if (!string.IsNullOrEmpty(validatedStreetAddress.ZIP))
            {
                // Unlike the prefix version, the full ZIP is passed for the equality test.
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, validatedStreetAddress.ZIP));
            }
            if (!string.IsNullOrEmpty(validatedStreetAddress.City))
            {
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            }
            // All four range parameters carry the same house number, one for each bound in the two
            // range tests.
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", SqlDbType.VarChar, validatedStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", SqlDbType.VarChar, validatedStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", SqlDbType.VarChar, validatedStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", SqlDbType.VarChar, validatedStreetAddress.NumberInt));


            if (!string.IsNullOrEmpty(parameterSet.StreetAddress.PreType))
            {
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.PreType + " " + parameterSet.StreetAddress.StreetName)));
            }
            else if (parameterSet.StreetAddress.StreetName.ToUpper().StartsWith("SAINT"))
            {
                // The whole name is upper-cased and every SAINT is replaced by ST, so SAINT JAMES
                // is encoded as ST JAMES.
                string tempString = parameterSet.StreetAddress.StreetName.ToUpper().Replace("SAINT", "ST");
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(tempString)));
            }
            else if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
            {
                // The spelled-out form of the abbreviation becomes @param12.
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true))));
                int streetNumber = NumberUtils.GetNumberPartOfNumericAbbreviation(parameterSet.StreetAddress.StreetName);
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(streetNumber.ToString())));
            }
            else if (parameterSet.StreetAddress.NameIsNumberWords)
            {
                
                // Number words are turned into an abbreviation for @param13, and that
                // abbreviation's number part is encoded for @param14.
                string strNumericAbbreviation = NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName);
                int streetNumber = NumberUtils.GetNumberPartOfNumericAbbreviation(strNumericAbbreviation);

                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(strNumericAbbreviation)));
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param14", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(streetNumber.ToString())));
            }
            else if (parameterSet.StreetAddress.NameIsNumber)
            {
                // A bare number is tried three ways: spelled out (@param12), with its ordinal
                // suffix (@param13), and as the plain digits (@param14).
                string numberWords = NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true);
                string numberWordsEncoding = SoundexEncoder.ComputeEncoding(numberWords);
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar, numberWordsEncoding));

                // Convert.ToInt32 throws if the name is not an integer string, so this branch
                // depends on NameIsNumber having checked that.
                int streetNumber = System.Convert.ToInt32(parameterSet.StreetAddress.StreetName);
                string streetNumberSuffix = NumberUtils.getNumericAbbreviationSuffixForNumber(streetNumber);
                string streetNumberWithSuffix = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName + streetNumberSuffix);

                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", SqlDbType.VarChar, streetNumberWithSuffix));
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param14", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(streetNumber.ToString())));
            }


            // Tagged the same way as the other builders: Exact, NotSpecified place, a cloned
            // parameter set and the side.
            ReferenceSourceQuery ret = new ReferenceSourceQuery(parameterSet.Clone(), cmd, FeatureMatchTypes.Exact, PlaceTypes.NotSpecified);
            ret.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            ret.Side = side;

            ret.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName);
            ret.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City);

            return ret;
        }

        public ReferenceSourceQuery BuildExactSoundexQueryPlaceOrAllOtherTogether(ParameterSet parameterSet, string side, PlaceTypes placeType)
        {
            string sql = null;

            ValidateableStreetAddress validatedStreetAddress = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);

            if (!string.IsNullOrEmpty(validatedStreetAddress.State))
            {
                int tempMatchValue = validatedStreetAddress.NumberInt % 2;
                bool temp_matchIsEven = !Convert.ToBoolean(tempMatchValue);

                #region sql string
                string top = "";
                string mid = "";
                string low = "";

                top += baseSelectClause;
                if (string.Compare(side, "left", true) == 0)
                {
                    top += baseSelectLeftClause;

                }

                if (string.Compare(side, "right", true) == 0)
                {
                    top += baseSelectRightClause;
                }

                mid += @"  from ";
                mid += @"[" + QueryManager.Connection.Database + "].[dbo].[" + validatedStreetAddress.State.Replace("]", "]]") + "_" + side + "] ";

                low += @"  where ";
                // Only numeric abbreviations and number words get an alternative spelling here.
                // Any other name is tested with its own soundex alone.
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation || parameterSet.StreetAddress.NameIsNumberWords)
                {
                    low += @"		( ";
                    low += @"			NameSoundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName) + @"' ";
                    if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                    {
                        low += @"			OR ";
                        low += @"			NameSoundex = '" + SoundexEncoder.ComputeEncoding(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true)) + @"' ";
                    }
                    else if (parameterSet.StreetAddress.NameIsNumberWords)
                    {
                        low += @"			OR ";
                        low += @"			NameSoundex = '" + SoundexEncoder.ComputeEncoding(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName)) + @"' ";
                    }
                    low += @"			) ";

                }
                else
                {
                    low += @"			NameSoundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName) + @"' ";
                }
                low += @"		and  ";
                low += @"		(  ";

                // The zip column is compared with @param2, which is the one value this SQL takes
                // as a parameter.
                low += @"		zip = @param2 ";
                low += @"		OR ";

                // Place uses the place-name soundex column. The four larger place types accept a
                // match on any of four soundex name columns. Any other value, including Zip,
                // throws.
                switch (placeType)
                {

                    case PlaceTypes.Place:
                        low += @"		placeName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                        break;
                    case PlaceTypes.ConsolidatedCity:
                    case PlaceTypes.SubMinorCivilDivison:
                    case PlaceTypes.CountySubdivision:
                    case PlaceTypes.County:
                        low += @"      ( ";
                        low += @"		conCtyName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                        low += @"      OR ";
                        low += @"		subMcdName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                        low += @"      OR ";
                        low += @"		couSubName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                        low += @"      OR ";
                        low += @"		countyName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                        low += @"      ) ";
                        break;
                    default:
                        throw new Exception("Unexpected or unimplemented place type: " + placeType);
                }


                low += @"		)  ";
                low += @"	    and  ";

                // Convert.ToInt32 of the parity flag writes 1 for even and 0 for odd, so 1234
                // gives fromHn_Number_Even = 1.
                low += @"		fromHn_Number_Even = " + Convert.ToInt32(temp_matchIsEven) + @" ";
                low += @"		and  ";
                low += @"		( ";
                // The same two-direction inclusive range test as the other builders, with the
                // number inlined. For example, 1234 becomes fromHn_Number >= 1234 and toHn_Number
                // <= 1234.
                low += @"			( fromHn_Number >= " + validatedStreetAddress.NumberInt + @" and toHn_Number <= " + validatedStreetAddress.NumberInt + @" ) ";
                low += @"			or  ";
                low += @"			( fromHn_Number <= " + validatedStreetAddress.NumberInt + @" and toHn_Number >= " + validatedStreetAddress.NumberInt + @" ) ";
                low += @"		) ";

                sql = top + mid + low;
                sql = sql.Replace("\t", " ");
                sql = sql.Replace("\n", " ");


                #endregion
            }


            SqlCommand cmd = null;
            cmd = new SqlCommand(sql);
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, validatedStreetAddress.ZIP));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", SqlDbType.VarChar, validatedStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", SqlDbType.VarChar, validatedStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", SqlDbType.VarChar, validatedStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", SqlDbType.VarChar, validatedStreetAddress.NumberInt));

            ReferenceSourceQuery ret = new ReferenceSourceQuery(parameterSet.Clone(), cmd, FeatureMatchTypes.Exact, PlaceTypes.NotSpecified);
            ret.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            ret.Side = side;

            ret.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName);
            ret.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City);

            return ret;
        }

        public ReferenceSourceQuery BuildExactSoundexQueryByPlace(ParameterSet parameterSet, string side, PlaceTypes placeType)
        {
            string sql = null;

            ValidateableStreetAddress validatedStreetAddress = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);

            if (!string.IsNullOrEmpty(validatedStreetAddress.State))
            {
                int tempMatchValue = validatedStreetAddress.NumberInt % 2;
                bool temp_matchIsEven = !Convert.ToBoolean(tempMatchValue);

                #region sql string
                string top = "";
                string mid = "";
                string low = "";

                top += baseSelectClause;
                if (string.Compare(side, "left", true) == 0)
                {
                    top += baseSelectLeftClause;

                }

                if (string.Compare(side, "right", true) == 0)
                {
                    top += baseSelectRightClause;
                }

                mid += @"  from ";
                mid += @"[" + QueryManager.Connection.Database + "].[dbo].[" + validatedStreetAddress.State.Replace("]", "]]") + "_" + side + "] ";

                low += @"  where ";
                // Each place type picks one soundex column to compare with the city's encoding,
                // and Zip compares the zip column with @param2.
                switch (placeType)
                {

                    case PlaceTypes.Place:
                        low += @"		placeName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                        break;
                    case PlaceTypes.ConsolidatedCity:
                        low += @"		conCtyName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                        break;
                    case PlaceTypes.SubMinorCivilDivison:
                        low += @"		subMcdName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                        break;
                    case PlaceTypes.CountySubdivision:
                        low += @"		couSubName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                        break;
                    case PlaceTypes.County:
                        low += @"		countyName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                        break;
                    case PlaceTypes.Zip:
                        low += @"		zip = @param2 ";
                        break;
                }


                low += @"	    and  ";
                // The name test is wrapped in parentheses only when an alternative is ORed in, so
                // that the OR stays inside the surrounding AND.
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation || parameterSet.StreetAddress.NameIsNumberWords)
                {
                    low += @"		( ";
                    low += @"			NameSoundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName) + @"' ";
                    if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                    {
                        low += @"			OR ";
                        low += @"			NameSoundex = '" + SoundexEncoder.ComputeEncoding(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true)) + @"' ";
                    }
                    else if (parameterSet.StreetAddress.NameIsNumberWords)
                    {
                        low += @"			OR ";
                        low += @"			NameSoundex = '" + SoundexEncoder.ComputeEncoding(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName)) + @"' ";
                    }
                    low += @"			) ";

                }
                else
                {
                    low += @"			NameSoundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName) + @"' ";
                }
                low += @"		and  ";

                // Parity is written as 1 or 0, the same way as in
                // BuildExactSoundexQueryPlaceOrAllOtherTogether.
                low += @"		fromHn_Number_Even = " + Convert.ToInt32(temp_matchIsEven) + @" ";
                low += @"	    and  ";
                low += @"	    (  ";

                // Both numbering directions are accepted, so 1234 matches a segment numbered from
                // 1298 down to 1200 as well as one numbered from 1200 up to 1298.
                low += @"		 fromHn_Number >= " + validatedStreetAddress.NumberInt+ @" and toHn_Number <= " + validatedStreetAddress.NumberInt + @"  ";
                low += @"	    OR  ";
                low += @"		 fromHn_Number <= "+ validatedStreetAddress.NumberInt + @" and toHn_Number >= " + validatedStreetAddress.NumberInt+ @"  ";
                low += @"	    )  ";

                sql = top + mid + low;
                sql = sql.Replace("\t", " ");
                sql = sql.Replace("\n", " ");


                #endregion
            }

            SqlCommand cmd = null;
            cmd = new SqlCommand(sql);
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, validatedStreetAddress.ZIP));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", SqlDbType.VarChar, validatedStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", SqlDbType.VarChar, validatedStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", SqlDbType.VarChar, validatedStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", SqlDbType.VarChar, validatedStreetAddress.NumberInt));



            ReferenceSourceQuery ret = new ReferenceSourceQuery(parameterSet.Clone(), cmd, FeatureMatchTypes.Exact, PlaceTypes.NotSpecified);
            ret.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            ret.Side = side;

            ret.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName);
            ret.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City);

            return ret;
        }

        /// <summary>
        /// Same as BuildExactSoundexQueryByPlace except that only one numbering direction is
        /// tested, chosen by streetNumberRangeType.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQueryByPlaceAndAddressRangeOrder(ParameterSet parameterSet, string side, PlaceTypes placeType, StreetNumberRangeOrderType streetNumberRangeType)
        {
            string sql = null;

            ValidateableStreetAddress validatedStreetAddress = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);

            if (!string.IsNullOrEmpty(validatedStreetAddress.State))
            {
                int tempMatchValue = validatedStreetAddress.NumberInt % 2;
                bool temp_matchIsEven = !Convert.ToBoolean(tempMatchValue);


                #region sql string
                string top = "";
                string mid = "";
                string low = "";

                top += baseSelectClause;
                if (string.Compare(side, "left", true) == 0)
                {
                    top += baseSelectLeftClause;

                }

                if (string.Compare(side, "right", true) == 0)
                {
                    top += baseSelectRightClause;
                }

                mid += @"  from ";
                mid += @"[" + QueryManager.Connection.Database + "].[dbo].[" + validatedStreetAddress.State.Replace("]", "]]") + "_" + side + "] ";

                low += @"  where ";
                switch (placeType)
                {

                    case PlaceTypes.Place:
                        low += @"		placeName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                        break;
                    case PlaceTypes.ConsolidatedCity:
                        low += @"		conCtyName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                        break;
                    case PlaceTypes.SubMinorCivilDivison:
                        low += @"		subMcdName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                        break;
                    case PlaceTypes.CountySubdivision:
                        low += @"		couSubName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                        break;
                    case PlaceTypes.County:
                        low += @"		countyName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                        break;
                    case PlaceTypes.Zip:
                        low += @"		zip = @param2 ";
                        break;
                }


                low += @"	    and  ";
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation || parameterSet.StreetAddress.NameIsNumberWords)
                {
                    low += @"		( ";
                    low += @"			NameSoundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName) + @"' ";
                    if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                    {
                        low += @"			OR ";
                        low += @"			NameSoundex = '" + SoundexEncoder.ComputeEncoding(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true)) + @"' ";
                    }
                    else if (parameterSet.StreetAddress.NameIsNumberWords)
                    {
                        low += @"			OR ";
                        low += @"			NameSoundex = '" + SoundexEncoder.ComputeEncoding(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName)) + @"' ";
                    }
                    low += @"			) ";

                }
                else
                {
                    low += @"			NameSoundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName) + @"' ";
                }
                low += @"		and  ";

                low += @"		fromHn_Number_Even = " + Convert.ToInt32(temp_matchIsEven) + @" ";
                low += @"	    and  ";
                // Low keeps segments whose from number is at least the house number and whose to
                // number is at most it, meaning they are numbered downward. High keeps from ≤
                // number ≤ to. With 1234, a segment from 1298 to 1200 passes Low, and one from
                // 1200 to 1298 passes High.
                switch (streetNumberRangeType)
                {

                    case StreetNumberRangeOrderType.Low:
                        low += @"	     fromHn_Number >= " + validatedStreetAddress.NumberInt + @" and toHn_Number <= " + validatedStreetAddress.NumberInt + @"  ";
                        break;
                    case StreetNumberRangeOrderType.High:
                        low += @"	     fromHn_Number <= " + validatedStreetAddress.NumberInt + @" and toHn_Number >= " + validatedStreetAddress.NumberInt + @"  ";
                        break;
                }

                sql = top + mid + low;
                sql = sql.Replace("\t", " ");
                sql = sql.Replace("\n", " ");


                #endregion
            }

            SqlCommand cmd = null;
            cmd = new SqlCommand(sql);
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, validatedStreetAddress.ZIP));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", SqlDbType.VarChar, validatedStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", SqlDbType.VarChar, validatedStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", SqlDbType.VarChar, validatedStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", SqlDbType.VarChar, validatedStreetAddress.NumberInt));



            ReferenceSourceQuery ret = new ReferenceSourceQuery(parameterSet.Clone(), cmd, FeatureMatchTypes.Exact, PlaceTypes.NotSpecified);
            ret.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            ret.Side = side;

            ret.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName);
            ret.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City);

            return ret;
        }

        /// <summary>
        /// Builds a one-side query that tests parity and house-number range first, then the name
        /// soundex with its numeric alternative, and then the place.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQuery(ParameterSet parameterSet, string side, PlaceTypes placeType)
        {
            string sql = null;

            ValidateableStreetAddress validatedStreetAddress = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);

            if (!string.IsNullOrEmpty(validatedStreetAddress.State))
            {
                int tempMatchValue = validatedStreetAddress.NumberInt % 2;
                bool temp_matchIsEven = !Convert.ToBoolean(tempMatchValue);

                #region sql string
                string top = "";
                string mid = "";
                string low = "";

                top += baseSelectClause;
                if (string.Compare(side, "left", true) == 0)
                {
                    top += baseSelectLeftClause;

                }

                if (string.Compare(side, "right", true) == 0)
                {
                    top += baseSelectRightClause;
                }

                mid += @"  from ";
                mid += @"[" + QueryManager.Connection.Database + "].[dbo].[" + validatedStreetAddress.State.Replace("]", "]]") + "_" + side + "] ";

                low += @"  where ";
                // Parity and both range directions come first, with the values inlined as in the
                // other literal builders.
                low += @"		fromHn_Number_Even = " + Convert.ToInt32(temp_matchIsEven) + @" ";
                low += @"		and  ";
                low += @"		( ";
                low += @"			( fromHn_Number >= " + validatedStreetAddress.NumberInt + @" and toHn_Number <= " + validatedStreetAddress.NumberInt + @" ) ";
                low += @"			or  ";
                low += @"			( fromHn_Number <= " + validatedStreetAddress.NumberInt + @" and toHn_Number >= " + validatedStreetAddress.NumberInt + @" ) ";
                low += @"		) ";
                low += @"	    and  ";
                low += @"			( ";
                // The name soundex and at most one numeric alternative sit in parentheses, so the
                // OR is kept inside the AND chain.
                low += @"			NameSoundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName) + @"' ";
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    low += @"			OR ";
                    low += @"			NameSoundex = '" + SoundexEncoder.ComputeEncoding(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true)) + @"' ";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    low += @"			OR ";
                    low += @"			NameSoundex = '" + SoundexEncoder.ComputeEncoding(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName)) + @"' ";
                }
                low += @"			) ";

                // With both ZIP and city, a match on the ZIP or on any of five city soundex
                // columns is enough. With only one of them, that one is ANDed alone. With neither,
                // no place filter is added.
                if (!string.IsNullOrEmpty(validatedStreetAddress.ZIP) && !string.IsNullOrEmpty(validatedStreetAddress.City))
                {
                    low += @"		and  ";

                    low += @"		(  ";
                    low += @"		zip = @param2 ";
                    low += @"		OR ";

                    low += @"      ( ";
                    low += @"		placeName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                    low += @"      OR ";
                    low += @"		conCtyName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                    low += @"      OR ";
                    low += @"		subMcdName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                    low += @"      OR ";
                    low += @"		couSubName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                    low += @"      OR ";
                    low += @"		countyName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                    low += @"      ) ";
                    low += @"		)  ";
                }
                else
                {
                    // Each part has its own leading and, so either part can be present or absent
                    // without leaving a dangling operator.
                    if (!string.IsNullOrEmpty(validatedStreetAddress.ZIP))
                    {
                        low += @"		and  ";
                        low += @"		zip = @param2 ";
                    }
                    if (!string.IsNullOrEmpty(validatedStreetAddress.City))
                    {
                        low += @"		and ";
                        low += @"      ( ";
                        low += @"		placeName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                        low += @"      OR ";
                        low += @"		conCtyName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                        low += @"      OR ";
                        low += @"		subMcdName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                        low += @"      OR ";
                        low += @"		couSubName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                        low += @"      OR ";
                        low += @"		countyName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + @"' ";
                        low += @"      ) ";
                    }
                }



                sql = top + mid + low;
                sql = sql.Replace("\t", " ");
                sql = sql.Replace("\n", " ");
                #endregion
            }

            SqlCommand cmd = null;
            cmd = new SqlCommand(sql);
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, validatedStreetAddress.ZIP));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(validatedStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", SqlDbType.VarChar, validatedStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", SqlDbType.VarChar, validatedStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", SqlDbType.VarChar, validatedStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", SqlDbType.VarChar, validatedStreetAddress.NumberInt));


            ReferenceSourceQuery ret = new ReferenceSourceQuery(parameterSet.Clone(), cmd, FeatureMatchTypes.Exact, PlaceTypes.NotSpecified);
            ret.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            ret.Side = side;

            ret.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName);
            ret.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City);

            return ret;
        }
    }
}
