/*
 * Turns a parsed street address into SQL lookups against per-state, per-side street segment
 * tables, and turns the returned rows into single-sided street features. The constructor fills the
 * shared select fragments. Each query builder joins the common column list with the Left or Right
 * fragment, names the table from the state and side, and filters on Soundex codes of the street
 * name, on ZIP and city, and in most builders on house-number parity and range.
 * BuildExactSoundexQueries returns one Left and one Right query, choosing the builder by whether
 * nearby matches are allowed. Each result row goes to GetFeaturesFromRawDataRow, which works out
 * the populated side, builds the street through GetSingleSidedFeatureFromRawDataRow and then
 * screens the candidate, while ValidateParameters checks the address fields the builders depend
 * on.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using VALREREL.ZenneLor.Common.Utils.Numbers;
using VALREREL.ZenneLor.Common.GeographicObjects.Coordinates;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures.Implementations;
using Microsoft.SqlServer.Types;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Interfaces;
using System.Data;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Geometries;
using VALREREL.ZenneLor.Common.Geometries.Lines;
using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.AbstractClasses.LineSources.TigerLineSources;
using VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.AddressProcessing.Core.AddressNormalization.Implementations;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Factories;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatureSets;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchingMethods;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;
using VALREREL.ZenneLor.Common.Exceptions.Geocoding.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.ReferenceSources;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults;
using VALREREL.ZenneLor.Common.GeographicFeatures;



namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.Implementations
{
    /// <summary>
    /// Street-segment reference source whose rows carry separate left and right address ranges.
    /// Queries and rows are handled one side at a time, and the column aliases written into the
    /// select fragments are the names the row readers look up, so renaming an alias on one side
    /// means renaming the matching read.
    /// </summary>
    public class Navteq2008 : AbstractTigerLineSource
    {

        /// <summary>
        /// Always true for this source; the value does not depend on the address or the
        /// configuration.
        /// </summary>
        public override bool IsRelaxable
        {
            get { return true; }
        }

        /// <summary>
        /// Column list shared by every query, filled once in the constructor. It renames source
        /// columns to the aliases the row readers expect, such as tlid, fromLon and fullName. It
        /// ends without a trailing comma because each side fragment begins with one.
        /// </summary>
        public String baseSelectClause = "";
        /// <summary>
        /// Left-side columns appended after the shared list. Real values go to the l-prefixed
        /// aliases and the r-prefixed aliases are filled with '', so a left row has an empty right
        /// range, which is how GetFeaturesFromRawDataRow decides the row is left-sided.
        /// </summary>
        public String baseSelectLeftClause = "";
        /// <summary>
        /// Mirror of the left fragment: R_ columns fill the r-prefixed aliases, and the l-prefixed
        /// range, ZIP and place aliases come back as ''.
        /// </summary>
        public String baseSelectRightClause = "";

        /// <summary>
        /// A new array is built on each read, so a caller that changes the returned array does not
        /// change what later reads return.
        /// </summary>
        public override AddressComponents[] RequiredAddressComponents
        {
            get
            {
                return new AddressComponents[] { AddressComponents.City, AddressComponents.PostDirectional, AddressComponents.StreetName, AddressComponents.StateAbbreviation, AddressComponents.Zip };
            }
        }

        /// <summary>
        /// Sets fixed metadata, registers address-range interpolation and builds the three select
        /// fragments. Every query builder reads those fragments, so they only produce usable SQL
        /// after construction has finished.
        /// </summary>
        public Navteq2008(DataProviderType providerType, DatabaseType databaseType, string connectionString)
            : base(providerType, databaseType, connectionString)
        {
            AddressComponent = AddressComponents.USALine;
            ReferenceFeatureType = ReferenceFeatureType.Nickle;
            CoordinateUnits = new DecimalDegrees();
            SetReferenceSourceMetaData(ReferenceSourceType.Navteq2008);

            InterpolationMethods.Add(new AddressRangeMethod(this));

            // Results are tagged as address-range interpolation on street segments, in line with
            // the single interpolation method registered just above.
            geocodeQualityType = GeocodeQualityType.AddressRangeInterpolation;
            FeatureMatchingGeographyType = FeatureMatchingGeographyType.StreetSegment;

            // Primary ids come from link_id and secondary ids from uniqueId; both names are
            // spliced directly into the select text under the featurePrimaryId and
            // featureSecondaryId aliases.
            IdFieldNamePrimary = "link_id";
            IdFieldNameSecondary = "uniqueId";

            baseSelectClause = "";
            baseSelectClause += "  select ";
            baseSelectClause += "  " + IdFieldNamePrimary + " as featurePrimaryId, ";

            // The secondary id column is selected only when a secondary name is set.
            // GetFeaturesFromRawDataRow tests the same condition before reading
            // featureSecondaryId, so the two checks have to stay in step or the row read fails on
            // a missing column.
            if (!String.IsNullOrEmpty(IdFieldNameSecondary))
            {
                baseSelectClause += "  " + IdFieldNameSecondary + " as featureSecondaryId, ";
            }
            // link_id is selected a second time under the alias tlid, which
            // GetSingleSidedFeatureFromRawDataRow stores as the street id. Every later fragment
            // starts with a comma, keeping the list well formed.
            baseSelectClause += "  link_id as tlid";
            baseSelectClause += "  ,fromLong as fromLon";
            baseSelectClause += "  ,fromLat as fromLat";
            baseSelectClause += "  ,toLong as toLon";
            baseSelectClause += "  ,toLat as toLat";
            baseSelectClause += "  ,st_name as fullName";
            baseSelectClause += "  ,preDirAbrv ";
            baseSelectClause += "  ,preTypAbrv ";
            baseSelectClause += "  ,preQualAbr ";
            baseSelectClause += "  ,name ";
            // NameSoundex is the column that every builder's street-name test compares against; in
            // the result it appears as name_Soundex.
            baseSelectClause += "  ,NameSoundex as name_Soundex ";
            baseSelectClause += "  ,sufDirAbrv ";
            baseSelectClause += "  ,sufTypAbrv ";
            baseSelectClause += "  ,sufQualAbr ";
            // The stored shape comes back as shapeGeog and is later cast to SqlGeography when the
            // value is not DBNull.
            baseSelectClause += "  , shape as shapeGeog ";

            baseSelectLeftClause = "";
            // Each range end is selected twice. The Orig alias keeps the raw value, while the
            // merged column becomes lFromAdd or lToAdd; those merged values decide the row's side
            // and build the address range.
            baseSelectLeftClause += "  ,L_REFADDR as lFromAddOrig ";
            baseSelectLeftClause += "  ,L_REFADDR_NumberUnitMerged as lFromAdd ";
            baseSelectLeftClause += "  ,L_NREFADDR as lToAddOrig ";
            baseSelectLeftClause += "  ,L_NREFADDR_NumberUnitMerged as lToAdd ";
            baseSelectLeftClause += "  ,L_POSTCODE as lZip ";
            baseSelectLeftClause += "  ,cityNameLeft as lplaceName10 ";
            baseSelectLeftClause += "  ,cityNameLeft_Soundex as lplaceName10_Soundex ";
            // The right-side aliases are empty literals, so the column set is the same whichever
            // side is queried and the right range tests empty for this row.
            baseSelectLeftClause += "  ,'' as rFromAdd ";
            baseSelectLeftClause += "  ,'' as rToAdd ";
            baseSelectLeftClause += "  ,'' as rZip ";
            baseSelectLeftClause += "  ,'' as rplaceName10 ";
            baseSelectLeftClause += "  ,'' as rplaceName10_Soundex ";

            baseSelectRightClause = "";
            baseSelectRightClause += "  ,R_REFADDR as rFromAddOrig ";
            baseSelectRightClause += "  ,R_REFADDR_NumberUnitMerged as rFromAdd ";
            baseSelectRightClause += "  ,R_NREFADDR as rToAddOrig ";
            baseSelectRightClause += "  ,R_NREFADDR_NumberUnitMerged as rToAdd ";
            baseSelectRightClause += "  ,R_POSTCODE as rZip ";
            baseSelectRightClause += "  ,cityNameRight as rplaceName10 ";
            baseSelectRightClause += "  ,cityNameRight_Soundex as rplaceName10_Soundex ";
            // Left range, ZIP and place aliases are blanked here so a right-side row reports an
            // empty left range.
            baseSelectRightClause += "  ,'' as lFromAdd ";
            baseSelectRightClause += "  ,'' as lToAdd ";
            baseSelectRightClause += "  ,'' as lZip ";
            baseSelectRightClause += "  ,'' as lplaceName10 ";

        }

        /// <summary>
        /// Converts one result row into a set holding exactly one NickleReferenceFeature. Any
        /// exception, including the deliberate ones for ambiguous sides, is caught and recorded on
        /// both the feature and the set. The caller therefore always gets a set back and has to
        /// check ExceptionOccurred. The Time fields bracket each phase: side detection and
        /// building, block distance, numeric-name check and alias parsing.
        /// </summary>
        public override ReferenceFeatureSet GetFeaturesFromRawDataRow(ParameterSet parameterSet, StreetAddress address, DataRow dr)
        {
            ReferenceFeatureSet referenceFeatureSet = new ReferenceFeatureSet();
            // Start times of phases reached before a failure are recorded, but their end times are
            // not. Only the overall end time is always set.
            referenceFeatureSet.TimeStartGetFeaturesFromDataRow = DateTime.Now;

            NickleReferenceFeature nrf = new NickleReferenceFeature();

            try
            {
                IStreetAddressableGeographicFeature feature = null;

                nrf.AddressComponent = AddressComponent;

                // The secondary id is read under the same condition the constructor used when
                // adding it to the select list.
                nrf.PrimaryId = Convert.ToString(dr["featurePrimaryId"]);

                if (!String.IsNullOrEmpty(IdFieldNameSecondary))
                {
                    nrf.SecondaryId = Convert.ToString(dr["featureSecondaryId"]);
                }

                // These are the merged range values; the Orig columns play no part in choosing the
                // side.
                string rFromAdd = Convert.ToString(dr["rFromAdd"]);
                string lFromAdd = Convert.ToString(dr["lFromAdd"]);

                string rToAdd = Convert.ToString(dr["rToAdd"]);
                string lToAdd = Convert.ToString(dr["lToAdd"]);

                bool isMatchLeft = false;
                bool isMatchRight = false;

                // A side counts only when both range ends are non-empty. A row with a from value
                // but an empty to value counts as neither on that side.
                if (!string.IsNullOrEmpty(lFromAdd) && !string.IsNullOrEmpty(lToAdd))
                {
                    isMatchLeft = true;

                }

                if (!string.IsNullOrEmpty(rFromAdd) && !string.IsNullOrEmpty(rToAdd))
                {
                    isMatchRight = true;
                }

                // A row with complete ranges on both sides is treated as an error rather than
                // resolved in favour of one side; the message reaches Error through the catch
                // below.
                if (isMatchLeft)
                {
                    if (isMatchRight)
                    {
                        throw new Exception("Address matches features on left and right side of street");
                    }
                }

                // A row with no complete range on either side is also rejected, so a feature that
                // gets past this point has exactly one populated side.
                if (!isMatchLeft && !isMatchRight)
                {
                    throw new Exception("Address does not matche features on either the left or right side of street");
                }

                referenceFeatureSet.TimeStartGetFeatureFromDataRow = DateTime.Now;
                // After the two checks, exactly one side flag is true, so one of the first two
                // branches runs. Errors inside the side builder are stored on the returned street
                // rather than thrown, and processing continues with whatever fields were filled.
                if (isMatchLeft)
                {
                    feature = GetSingleSidedFeatureFromRawDataRow(address, dr, StreetSide.Left);
                }
                else if (isMatchRight)
                {
                    feature = GetSingleSidedFeatureFromRawDataRow(address, dr, StreetSide.Right);
                }
                else
                {
                    throw new Exception("Address is neither left or right side");
                }
                referenceFeatureSet.TimeEndGetFeatureFromDataRow = DateTime.Now;

                nrf.StreetAddressableGeographicFeature = feature;

                // With nearby matches allowed, a candidate is valid only if its distance in blocks
                // is below the configured maximum; without them every built feature starts valid.
                // The comparison is strict: with MaxBlocksAway 3, a result of 3 leaves the
                // candidate invalid and 2.5 makes it valid.
                if (parameterSet.GeocoderConfiguration.FeatureMatchingConfiguration.ShouldAllowNearbyMatches)
                {
                    referenceFeatureSet.TimeStartCalculatingMinBlocksAway = DateTime.Now;
                    // The test is on the exact runtime type, not on subclasses. The side builder
                    // here always returns a NickleStreet, so rows from this source take this
                    // branch and pass 200 meters to GetMinBlocksAway.
                    if (feature.GetType() == typeof(NickleStreet))
                    {
                        double minMeters = 200.0;
                        double minBlocksAway = ((NickleStreet)feature).GetMinBlocksAway(address, minMeters);

                        if (minBlocksAway < parameterSet.GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme.MaxBlocksAway)
                        {
                            nrf.IsValidCandidate = true;
                        }
                    }
                    referenceFeatureSet.TimeEndCalculatingMinBlocksAway = DateTime.Now;
                }
                else
                {
                    // Without nearby matching there is no distance test, so every row that reached
                    // this point starts as a valid candidate.
                    nrf.IsValidCandidate = true;
                }

                referenceFeatureSet.TimeStartNumericChecking = DateTime.Now;
                // Street names are compared as numbers only when both look numeric, and then a
                // mismatch rejects the candidate. An address name 5 against a feature name 7 is
                // rejected. A numeric address name against a non-numeric feature name leaves the
                // flag unchanged. An earlier rejection is never undone here.
                if (nrf.IsValidCandidate)
                {
                    if (NumericStringManager.IsSomeFormOfNumericValue(address.StreetName) || NumericStringManager.IsSomeFormOfNumericValue(feature.StreetName))
                    {
                        if (NumericStringManager.IsSomeFormOfNumericValue(address.StreetName) && NumericStringManager.IsSomeFormOfNumericValue(feature.StreetName))
                        {
                            if (!NumericStringManager.AreEquivalentNumericValues(address.StreetName, feature.StreetName))
                            {
                                nrf.IsValidCandidate = false;
                            }
                        }
                    }
                }
                referenceFeatureSet.TimeEndNumericChecking = DateTime.Now;

                referenceFeatureSet.TimeStartAliasAddressParsing = DateTime.Now;
                // Alias parsing runs only for candidates that are still valid, only when the
                // configuration enables it, and only when the feature carries an alias full name.
                if (nrf.IsValidCandidate)
                {
                    if (parameterSet.GeocoderConfiguration.FeatureMatchingConfiguration.ShouldUseStreetFullnameAlias)
                    {
                        if (!String.IsNullOrEmpty(nrf.StreetAddressableGeographicFeature.AliasFullName))
                        {
                            // A new normalizer is built for each row, using the configured version
                            // and this source's address format. The input address's string form is
                            // joined with the alias full name and normalized again, and the parsed
                            // parts become the alias fields. Here feature and
                            // nrf.StreetAddressableGeographicFeature refer to the same object, so
                            // the values land on the returned feature.
                            AddressNormalizer an = new AddressNormalizer(AddressParserType.RegularExpression, parameterSet.GeocoderConfiguration.Version, AddressFormatType);

                            string combinedStreet = address + " " + nrf.StreetAddressableGeographicFeature.AliasFullName;
                            StreetAddress combinedAddress = an.NormalizeStreetAddress(combinedStreet);

                            feature.AliasName = combinedAddress.StreetName;
                            feature.AliasPostArticle = combinedAddress.PostArticle;
                            feature.AliasPostDirectional = combinedAddress.PostDirectional;
                            feature.AliasPostQualifier = combinedAddress.PostQualifier;
                            feature.AliasPreArticle = combinedAddress.PreArticle;
                            feature.AliasPreDirectional = combinedAddress.PreDirectional;
                            feature.AliasPreQualifier = combinedAddress.PreQualifier;
                            feature.AliasPreType = combinedAddress.PreType;
                            feature.AliasSuffix = combinedAddress.Suffix;
                            feature.AliasSuiteType = combinedAddress.SuiteType;
                            feature.AliasSuiteNumber = combinedAddress.SuiteNumber;
                        }
                    }
                }
                referenceFeatureSet.TimeEndAliasAddressParsing = DateTime.Now;
            }
            catch (Exception e)
            {
                // Catches everything from the steps above. The feature keeps whatever was set
                // before the failure, and the same exception and message are copied onto the set.
                nrf.Exception = e;
                nrf.ExceptionOccurred = true;
                nrf.Error = e.Message;

                referenceFeatureSet.Exception = e;
                referenceFeatureSet.ExceptionOccurred = true;
                referenceFeatureSet.Error = e.Message;
            }

            // The feature is added whether or not an exception occurred, so the returned set is
            // never empty.
            referenceFeatureSet.ReferenceFeatures.Add(nrf);

            referenceFeatureSet.TimeEndGetFeaturesFromDataRow = DateTime.Now;
            return referenceFeatureSet;
        }

        /// <summary>
        /// Builds one street from a row, reading only the given side's aliases. Failures are caught
        /// and stored on the returned street, so a bad row yields a partly filled object instead of
        /// an exception.
        /// </summary>
        public IStreetAddressableGeographicFeature GetSingleSidedFeatureFromRawDataRow(StreetAddress address, DataRow dr, StreetSide side)
        {
            NickleStreet nls = new NickleStreet();
            try
            {

                // State comes from the input address, not from the row, and the country is fixed
                // to US.
                nls.State = address.State;
                nls.Country = "US";
                nls.StreetSide = side;

                // These names differ in case from the aliases, fromlat against fromLat. A DataRow
                // lookup by name falls back to a case-insensitive match when no exact one exists,
                // and these reads rely on that.
                double lat1 = Convert.ToDouble(dr["fromlat"]);
                double lon1 = Convert.ToDouble(dr["fromlon"]);

                double lat2 = Convert.ToDouble(dr["tolat"]);
                double lon2 = Convert.ToDouble(dr["tolon"]);

                // Points take longitude first, so x is longitude and y is latitude. The segment is
                // the straight line between the two endpoints, in this source's decimal-degree
                // units.
                Point p1 = new Point(lon1, lat1);
                Point p2 = new Point(lon2, lat2);

                nls.Geometry = new Line(p1, p2);
                nls.Geometry.CoordinateUnits = CoordinateUnits;

                // StreetId is taken from tlid, which the select list fills from link_id, the same
                // column as the primary id.
                nls.StreetId = Convert.ToString(dr["tlid"]);

                nls.FullName = Convert.ToString(dr["fullName"]);

                nls.PreDirectional = Convert.ToString(dr["preDirAbrv"]);
                nls.PreType = Convert.ToString(dr["preTypAbrv"]);
                nls.PreQualifier = Convert.ToString(dr["preQualAbr"]);

                // Name parts come from the abbreviated columns: sufTypAbrv becomes Suffix and
                // sufDirAbrv becomes PostDirectional.
                nls.StreetName = Convert.ToString(dr["name"]);
                nls.Suffix = Convert.ToString(dr["sufTypAbrv"]);
                nls.PostDirectional = Convert.ToString(dr["sufDirAbrv"]);
                nls.PostQualifier = Convert.ToString(dr["sufQualAbr"]);

                // When the shape column is not DBNull, the stored geography is attached to the
                // line alongside the two endpoints. Its SRID is copied only if the geography
                // itself is not a null instance.
                if (DBNull.Value != dr["shapeGeog"])
                {
                    nls.Geometry.SqlGeography = (SqlGeography)dr["shapeGeog"];
                    if (!nls.Geometry.SqlGeography.IsNull)
                    {
                        nls.Geometry.SRID = (int)nls.Geometry.SqlGeography.STSrid;
                    }
                }

                // The prefix decides which aliases are read. Left gives lFromAddOrig, lFromAdd,
                // lZip and lplaceName10, and Right gives the r-prefixed names. Any other side
                // value throws, and the catch below records it.
                string startingColumn = "";
                if (side == StreetSide.Left)
                {
                    startingColumn = "l";
                }
                else if (side == StreetSide.Right)
                {
                    startingColumn = "r";
                }
                else
                {
                    throw new Exception("Street is neither a left or right side: " + side);
                }

                // The raw range ends are kept as text, while the merged values form the address
                // range.
                string orignalFrom = Convert.ToString(dr[startingColumn + "FromAddOrig"]);
                string originalTo = Convert.ToString(dr[startingColumn + "ToAddOrig"]);
                nls.AddressRangeFromRaw = orignalFrom;
                nls.AddressRangeToRaw = originalTo;

                string majorFrom = Convert.ToString(dr[startingColumn + "FromAdd"]);
                string majorTo = Convert.ToString(dr[startingColumn + "ToAdd"]);
                AddressRange ar = new AddressRange(majorFrom, majorTo);
                nls.AddressRangeMajor = ar;

                // ZIP and city come from the chosen side only, so a segment whose two sides lie in
                // different ZIPs reports the one for this row's side.
                nls.ZIP = Convert.ToString(dr[startingColumn + "Zip"]);
                nls.City = Convert.ToString(dr[startingColumn + "placeName10"]);

                // The lane count is derived from the street's lane category text; a zero or
                // negative result falls back to a single lane.
                double lanes = Lanes.FromTIGERRoadClass(nls.LaneCategoryStr);
                if (lanes > 0)
                {
                    nls.NumberOfLanes = lanes;
                }
                else
                {
                    nls.NumberOfLanes = 1.0;
                }

            }
            catch (Exception e)
            {
                nls.Exception = e;
                nls.ExceptionOccurred = true;
                nls.Error = e.Message;
            }


            return nls;
        }

        /// <summary>
        /// Checks run in a fixed order: state present, state recognized, ZIP or city and state,
        /// street name, street number. With shouldThrowException set, the first failure throws a
        /// RequiredParameterException carrying this source's Name. Otherwise every check runs and
        /// the result is false if any failed. For example, an address missing both state and number
        /// returns false without throwing, or throws the state message when throwing is on.
        /// </summary>
        public override bool ValidateParameters(StreetAddress streetAddress, bool shouldThrowException)
        {
            bool isValid = true;

            ValidateableStreetAddress a = ValidateableStreetAddress.FromStreetAddress(streetAddress);

            if (!a.HasState)
            {
                isValid = false;

                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": state is required");
                }
            }
            else
            {
                // The state validity test runs only when a state is present, so a missing state
                // counts as one failure, not two.
                if (!StateUtils.isState(a.State))
                {
                    isValid = false;

                    if (shouldThrowException)
                    {
                        throw new RequiredParameterException(Name + ": valid state is required");
                    }
                }
            }


            // Either a valid ZIP or a city with state is enough; the address fails this check only
            // when it has neither.
            if (!a.HasValidZIP && !a.HasCityState)
            {
                isValid = false;

                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": Either city and state or zip code are required");
                }
            }

            if (String.IsNullOrEmpty(a.StreetName))
            {
                isValid = false;

                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": Street name is required");
                }
            }

            // A street number is required as well as a name; several builders compute parity and
            // range filters from it.
            if (String.IsNullOrEmpty(a.Number))
            {
                isValid = false;

                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": Street number is required");
                }
            }

            return isValid;
        }




        /// <summary>
        /// Always returns two queries, Left first and Right second, each built from its own clone
        /// of the parameter set. Nearby matching uses the builder that filters only on name codes
        /// and on a three-character ZIP prefix or city. Otherwise the builder that also requires
        /// the house number's parity and range is used.
        /// </summary>
        public override ReferenceSourceQuery[] BuildExactSoundexQueries(ParameterSet parameterSet)
        {
            List<ReferenceSourceQuery> list = new List<ReferenceSourceQuery>();



            if (parameterSet.ShouldAllowNearbyMatches)
            {
                list.Add(BuildExactSoundexQueryAllPlacesTogetherNoNumbers(parameterSet.Clone(), "Left", PlaceTypes.City));
                list.Add(BuildExactSoundexQueryAllPlacesTogetherNoNumbers(parameterSet.Clone(), "Right", PlaceTypes.City));
            }
            else
            {
                list.Add(BuildExactSoundexQueryAllPlacesTogether(parameterSet.Clone(), "Left", PlaceTypes.City));
                list.Add(BuildExactSoundexQueryAllPlacesTogether(parameterSet.Clone(), "Right", PlaceTypes.City));
            }

            return list.ToArray();
        }

        /// <summary>
        /// Builds a name-and-place query with no house-number filter. The table is the state joined
        /// to the side, so state CA and side Left query [CA_Left] in the current database's dbo
        /// schema. When the address has no state, the SQL text stays null, yet a command and a
        /// query object are still returned.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQueryAllPlacesTogetherNoNumbers(ParameterSet parameterSet, string side, PlaceTypes placeType)
        {
            string sql = null;

            ValidateableStreetAddress a = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);

            // The SELECT is built only when a state is known, because the table name is derived
            // from it.
            if (!String.IsNullOrEmpty(a.State))
            {
                string select = "";
                string from = "";
                string where = "";

                select += baseSelectClause;
                if (String.Compare(side, "left", true) == 0)
                {
                    select += baseSelectLeftClause;
                }

                if (String.Compare(side, "right", true) == 0)
                {
                    select += baseSelectRightClause;
                }

                from += "  from ";
                // The database and table names are bracket-quoted, and QuoteIdentifierPart doubles
                // any ] so the name cannot close the bracket early.
                from += "[" + QuoteIdentifierPart(QueryManager.Connection.Database) + "].[dbo].[" + QuoteIdentifierPart(a.State + "_" + side) + "] ";

                where += "  where ";
                where += "\t\t\t( ";
                where += "\t\t\tNameSoundex=@param1 ";
                // Alternate name codes are ORed with the plain name code. A pre-type adds param12
                // for the pre-type plus name. Otherwise, a numeric abbreviation adds param12 (the
                // name in words), number words add param13 (the numeric abbreviation), and a bare
                // number adds both. These branches must match the parameter branches further down,
                // or the command references a parameter with no value.
                if (!String.IsNullOrEmpty(parameterSet.StreetAddress.PreType))
                {
                    where += "\t\t\tOR ";
                    where += "\t\t\tNameSoundex=@param12 ";
                }
                else
                {

                    if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tNameSoundex=@param12 ";
                    }
                    else if (parameterSet.StreetAddress.NameIsNumberWords)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tNameSoundex=@param13 ";
                    }
                    else if (parameterSet.StreetAddress.NameIsNumber)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tNameSoundex=@param12 ";
                        where += "\t\t\tOR ";
                        where += "\t\t\tNameSoundex=@param13 ";
                    }
                }
                where += "\t\t\t) ";
                where += "\t\tand  ";
                where += "\t\t(  ";

                // The ZIP test uses LIKE with the prefix pattern set below and is ORed with the
                // city test when both are present. The column names follow the side: L_POSTCODE
                // for left, R_POSTCODE for right.
                if (!String.IsNullOrEmpty(a.ZIP))
                {
                    where += "\t\t    " + (String.Compare(side, "left", true) == 0 ? "L_POSTCODE" : "R_POSTCODE") + " like @param2";

                    if (!String.IsNullOrEmpty(a.City))
                    {
                        where += "\t\t    OR ";
                    }
                }

                // The city's Soundex code is compared with the side's city Soundex column, so
                // spellings that encode to the same code match.
                if (!String.IsNullOrEmpty(a.City))
                {
                    where += "\t\t    " + (String.Compare(side, "left", true) == 0 ? "cityNameLeft_Soundex" : "cityNameRight_Soundex") + "=@param3 ";
                }

                where += "\t\t)  ";

                sql = select + from + where;
                // Tabs and newlines used for layout become spaces, leaving a single line of SQL
                // text.
                sql = sql.Replace("\t", " ");
                sql = sql.Replace("\n", " ");
            }


            // Only the first three ZIP characters are matched, so 90089 becomes 900 and the
            // parameter becomes 900%. A ZIP of three or fewer characters is used whole.
            string zipPattern = "";
            if (!String.IsNullOrEmpty(a.ZIP))
            {
                if (a.ZIP.Length > 3)
                {
                    zipPattern = a.ZIP.Substring(0, 3);
                }
                else
                {
                    zipPattern = a.ZIP;
                }
            }

            SqlCommand sqlCommand = new SqlCommand(sql);
            // param1 is the Soundex code of the street name and is compared to NameSoundex.
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName)));
            if (!String.IsNullOrEmpty(a.ZIP))
            {
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, zipPattern + "%"));
            }
            // City-based parameters are added only when a city is present, matching the city
            // condition in the WHERE text.
            if (!String.IsNullOrEmpty(a.City))
            {
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            }
            // The alternate-name parameters follow the same branch order as the WHERE text, so
            // each @param it names gets a value.
            if (!String.IsNullOrEmpty(parameterSet.StreetAddress.PreType))
            {
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.PreType  + " " + parameterSet.StreetAddress.StreetName)));
            }
            else
            {
                // Without a pre-type, the numeric forms are tried in the same order as in the
                // WHERE text: abbreviation, then words, then bare number.
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true))));
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName))));
                }
                else if (parameterSet.StreetAddress.NameIsNumber)
                {
                    // A bare number yields two codes: param12 from the number spelled as words,
                    // and param13 from the digits joined with the suffix that
                    // getNumericAbbreviationSuffixForNumber returns. Convert.ToInt32 throws if the
                    // name does not parse as an integer.
                    string nameWords = NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true);
                    string nameWordsEncoded = SoundexEncoder.ComputeEncoding(nameWords);
                  
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar, nameWordsEncoded));
                    int nameNumber = Convert.ToInt32(parameterSet.StreetAddress.StreetName);
                    string suffix = NumberUtils.getNumericAbbreviationSuffixForNumber(nameNumber);
                    string numberFullEncoded = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName + suffix);
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", SqlDbType.VarChar, numberFullEncoded));
                }
            }

            // The attempted address holds the Soundex codes of street name and city instead of the
            // raw text, and Side keeps the side string exactly as passed, Left or Right.
            ReferenceSourceQuery rsq = new ReferenceSourceQuery(parameterSet.Clone(), sqlCommand, FeatureMatchTypes.Exact, PlaceTypes.None);
            rsq.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            rsq.Side = side;
            rsq.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName);
            rsq.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City);

            return rsq;
        }

        /// <summary>
        /// Builds the exact query used when nearby matches are off. It combines name codes, ZIP or
        /// city, the side's address scheme matching the number's parity, and a range containing the
        /// number in either direction. The side chooses both the select fragment and the L_ or R_
        /// filter columns.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQueryAllPlacesTogether(ParameterSet parameterSet, string side, PlaceTypes placeType)
        {
            string sql = null;

            ValidateableStreetAddress a = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);

            if (!String.IsNullOrEmpty(a.State))
            {
                string nums = a.NumberWithMultiRanges;

                // Parity comes from NumberInt % 2: 123 gives 1, so odd and scheme O, and 124 gives
                // 0, so even and scheme E. A negative remainder such as -1 also counts as odd.
                int mods = a.NumberInt % 2;
                bool isOdd = Convert.ToBoolean(mods);
                bool isEven = !isOdd;

                string select = "";
                string from = "";
                string where = "";

                select += baseSelectClause;
                if (String.Compare(side, "left", true) == 0)
                {
                    select += baseSelectLeftClause;
                }
                else if (String.Compare(side, "right", true) == 0)
                {
                    select += baseSelectRightClause;
                }

                from += "  from ";
                from += "[" + QuoteIdentifierPart(QueryManager.Connection.Database) + "].[dbo].[" + QuoteIdentifierPart(a.State + "_" + side) + "] ";

                where += "  where ";
                where += "\t\t\t( ";
                where += "\t\t\tNameSoundex=@param1 ";
                // A pre-type is checked first. Failing that, a name starting with SAINT adds
                // param12 for the name with SAINT shortened to ST. Only when neither applies are
                // the numeric forms tried: a numeric abbreviation adds param12 and param13, number
                // words add param13 and param14, and a bare number adds all three.
                if (!String.IsNullOrEmpty(parameterSet.StreetAddress.PreType))
                {
                    where += "\t\t\tOR ";
                    where += "\t\t\tNameSoundex=@param12 ";
                }
                else if (parameterSet.StreetAddress.StreetName.ToUpper().StartsWith("SAINT"))
                {
                    where += "\t\t\tOR ";
                    where += "\t\t\tNameSoundex=@param12 ";
                }
                else
                {
                    if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tNameSoundex=@param12 ";
                        where += "\t\t\tOR ";
                        where += "\t\t\tNameSoundex=@param13 ";
                    }
                    else if (parameterSet.StreetAddress.NameIsNumberWords)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tNameSoundex=@param13 ";
                        where += "\t\t\tOR ";
                        where += "\t\t\tNameSoundex=@param14 ";
                    }
                    else if (parameterSet.StreetAddress.NameIsNumber)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tNameSoundex=@param12 ";
                        where += "\t\t\tOR ";
                        where += "\t\t\tNameSoundex=@param13 ";
                        where += "\t\t\tOR ";
                        where += "\t\t\tNameSoundex=@param14 ";

                    }

                }
                where += "\t\t\t) ";
                where += "\t\tand  ";
                where += "\t\t(  ";

                // Left filters use L_ columns. Unlike the no-number builder, the ZIP has to match
                // exactly, with no prefix pattern.
                if (String.Compare(side, "left", true) == 0)
                {

                    if (!String.IsNullOrEmpty(a.ZIP))
                    {
                        where += "\t\t    L_POSTCODE=@param2";

                        if (!String.IsNullOrEmpty(a.City))
                        {
                            where += "\t\t    OR ";
                        }
                    }

                    // The city test uses the left city Soundex column and is ORed with the exact
                    // ZIP when both are given.
                    if (!String.IsNullOrEmpty(a.City))
                    {
                        where += "\t\t    cityNameLeft_Soundex=@param3 ";
                    }

                    where += "\t\t)  ";


                    where += "\t    and  ";
                    // The scheme column has to match the house number's parity: E for even and O
                    // for odd.
                    if (isEven)
                    {
                        where += "\t\tL_ADDRSCH = 'E' ";
                    }
                    else
                    {
                        where += "\t\tL_ADDRSCH = 'O' ";
                    }

                    where += "\t\tand  ";
                    where += "\t\t( ";
                    where += "\t\t\t( L_REFADDR_NumberUnitMerged >=@param8 and L_NREFADDR_NumberUnitMerged <=@param9 ) ";
                    where += "\t\t\tor  ";
                    where += "\t\t\t( L_REFADDR_NumberUnitMerged <=@param10 and L_NREFADDR_NumberUnitMerged >=@param11 ) ";
                    where += "\t\t) ";


                }
                else if (String.Compare(side, "right", true) == 0)
                {

                    // The right side mirrors the left, using R_ columns and cityNameRight_Soundex.
                    if (!String.IsNullOrEmpty(a.ZIP))
                    {
                        where += "\t\t    R_POSTCODE=@param2";

                        if (!String.IsNullOrEmpty(a.City))
                        {
                            where += "\t\t    OR ";
                        }
                    }

                    if (!String.IsNullOrEmpty(a.City))
                    {
                        where += "\t\t    cityNameRight_Soundex=@param3 ";
                    }

                    where += "\t\t)  ";


                    where += "\t    and  ";
                    if (isEven)
                    {
                        where += "\t\tR_ADDRSCH = 'E' ";
                    }
                    else
                    {
                        where += "\t\tR_ADDRSCH = 'O' ";
                    }

                    where += "\t\tand  ";
                    where += "\t\t( ";
                    where += "\t\t\t( R_REFADDR_NumberUnitMerged >=@param8 and R_NREFADDR_NumberUnitMerged <=@param9 ) ";
                    where += "\t\t\tor  ";
                    where += "\t\t\t( R_REFADDR_NumberUnitMerged <=@param10 and R_NREFADDR_NumberUnitMerged >=@param11 ) ";
                    where += "\t\t) ";
                }
                sql = select + from + where;
                sql = sql.Replace("\t", " ");
                sql = sql.Replace("\n", " ");



            }


            SqlCommand sqlCommand= new SqlCommand(sql);
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName)));
            if (!String.IsNullOrEmpty(a.ZIP))
            {
                // The full ZIP value is passed, not a prefix pattern.
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, a.ZIP));
            }
            if (!String.IsNullOrEmpty(a.City))
            {
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            }
            // All four range parameters hold the same house number, so the WHERE text accepts a
            // range stored either way round. For 150, a segment from 100 to 198 matches the second
            // pair and one from 198 to 100 matches the first.
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", SqlDbType.VarChar, a.NumberInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", SqlDbType.VarChar, a.NumberInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", SqlDbType.VarChar, a.NumberInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", SqlDbType.VarChar, a.NumberInt));
            if (!String.IsNullOrEmpty(parameterSet.StreetAddress.PreType))
            {
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.PreType +" "+ parameterSet.StreetAddress.StreetName)));
            }
            else if (parameterSet.StreetAddress.StreetName.ToUpper().StartsWith("SAINT"))
            {
                // ToUpper followed by Replace changes every SAINT in the name, so SAINT JAMES
                // becomes ST JAMES before encoding.
                string saintConvertedToST = parameterSet.StreetAddress.StreetName.ToUpper().Replace("SAINT", "ST");
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(saintConvertedToST)));
            }
            else
            {
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true))));

                    // For a numeric abbreviation, param13 is the Soundex code of its number part
                    // written as digits, next to the words form in param12.
                    int numberPart=NumberUtils.GetNumberPartOfNumericAbbreviation(parameterSet.StreetAddress.StreetName);

                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(numberPart.ToString())));
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    // Number words are first turned into a numeric abbreviation. param13 encodes
                    // that abbreviation and param14 encodes its number part as digits.
                    string numericAbbreviation = NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName);
                    int numberPart = NumberUtils.GetNumberPartOfNumericAbbreviation(numericAbbreviation);
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(numericAbbreviation)));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param14", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(numberPart.ToString())));
                }
                else if (parameterSet.StreetAddress.NameIsNumber)
                {
                    // A bare number gets three codes: the words in param12, the digits plus the
                    // suffix from getNumericAbbreviationSuffixForNumber in param13, and the digits
                    // alone in param14.
                    string nameWords = NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true);
                    string nameWordsEncoded = SoundexEncoder.ComputeEncoding(nameWords);
                  
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar, nameWordsEncoded));
                    int nameNumber = Convert.ToInt32(parameterSet.StreetAddress.StreetName);
                    string suffix = NumberUtils.getNumericAbbreviationSuffixForNumber(nameNumber);
                    string numberFullEncoded = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName + suffix);
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", SqlDbType.VarChar, numberFullEncoded));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param14", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(nameNumber.ToString())));
                   
                }
            }

            ReferenceSourceQuery rsq = new ReferenceSourceQuery(parameterSet.Clone(), sqlCommand, FeatureMatchTypes.Exact, PlaceTypes.None);
            rsq.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            rsq.Side = side;
            rsq.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName);
            rsq.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City);

            return rsq;
        }

        /// <summary>
        /// Builds a query whose place test depends on placeType. It works against the zip column,
        /// placeName10_Soundex and other place Soundex columns, and fromHn_Number. Name and place
        /// codes are written into the SQL text as quoted literals rather than passed as parameters.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQueryPlaceOrAllOtherTogether(ParameterSet parameterSet, string side, PlaceTypes placeType)
        {
            string sql = null;

            ValidateableStreetAddress a = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);

            if (!String.IsNullOrEmpty(a.State))
            {
                // Parity is written as 1 for an even house number and 0 for an odd one and
                // compared to fromHn_Number_Even. The number itself goes into a range test that
                // accepts either direction.
                int mods = a.NumberInt % 2;
                bool isOdd = Convert.ToBoolean(mods);
                bool isEven = !isOdd;

                string select = "";
                string from = "";
                string where = "";

                select += baseSelectClause;
                if (String.Compare(side, "left", true) == 0)
                {
                    select += baseSelectLeftClause;
                }

                if (String.Compare(side, "right", true) == 0)
                {
                    select += baseSelectRightClause;
                }

                from += "  from ";
                from += "[" + QuoteIdentifierPart(QueryManager.Connection.Database) + "].[dbo].[" + QuoteIdentifierPart(a.State + "_" + side) + "] ";

                where += "  where ";
                // For numeric abbreviations or number words, the plain name code is ORed with the
                // other spelling: words for an abbreviation, the abbreviation for number words.
                // Other names use the plain code alone.
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation || parameterSet.StreetAddress.NameIsNumberWords)
                {
                    where += "\t\t\t( ";
                    where += "\t\t\tNameSoundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName) + "' ";
                    if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tNameSoundex = '" + SoundexEncoder.ComputeEncoding(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true)) + "' ";
                    }
                    else if (parameterSet.StreetAddress.NameIsNumberWords)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tNameSoundex = '" + SoundexEncoder.ComputeEncoding(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName)) + "' ";
                    }
                    where += "\t\t\t) ";
                }
                else
                {
                    where += "\t\t\tNameSoundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName) + "' ";
                }
                where += "\t\tand  ";
                where += "\t\t(  ";
                where += "\t\tzip=@param2 ";
                where += "\t\tOR ";
                // City compares against placeName10_Soundex only, and the other four listed place
                // types share one test ORing four place-name Soundex columns. Any other place type
                // throws before a command is built.
                switch (placeType)
                {
                    case PlaceTypes.City:
                        where += "\t\tplaceName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.StateOrProvince:
                    case PlaceTypes.Cousub:
                    case PlaceTypes.County:
                    case PlaceTypes.Submcd:
                        where += "      ( ";
                        where += "\t\tconCtyName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                        where += "      OR ";
                        where += "\t\tsubMcdName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                        where += "      OR ";
                        where += "\t\tcouSubName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                        where += "      OR ";
                        where += "\t\tcountyName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                        where += "      ) ";
                        break;
                    default:
                        throw new Exception("Unexpected or unimplemented place type: " + placeType);

                }
                where += "\t\t)  ";
                where += "\t    and  ";

                where += "\t\tfromHn_Number_Even = " + Convert.ToInt32(isEven) + " ";
                where += "\t\tand  ";
                where += "\t\t( ";
                where += "\t\t\t( fromHn_Number >= " + a.NumberInt + " and toHn_Number <= " + a.NumberInt + " ) ";
                where += "\t\t\tor  ";
                where += "\t\t\t( fromHn_Number <= " + a.NumberInt + " and toHn_Number >= " + a.NumberInt + " ) ";
                where += "\t\t) ";

                sql = select + from + where;
                sql = sql.Replace("\t", " ");
                sql = sql.Replace("\n", " ");
            }

            SqlCommand sqlCommand= new SqlCommand(sql);
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName)));
            // When the address has no ZIP, param2 is an empty string rather than null, so the
            // zip=@param2 test always receives a value.
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, a.ZIP ?? String.Empty));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", SqlDbType.VarChar, a.NumberInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", SqlDbType.VarChar, a.NumberInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", SqlDbType.VarChar, a.NumberInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", SqlDbType.VarChar, a.NumberInt));

            ReferenceSourceQuery rsq = new ReferenceSourceQuery(parameterSet.Clone(), sqlCommand, FeatureMatchTypes.Exact, PlaceTypes.None);
            rsq.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            rsq.Side = side;
            rsq.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName);
            rsq.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City);

            return rsq;
        }

        /// <summary>
        /// Builds a query filtered first by one place column chosen by placeType, then by name
        /// codes, parity and a range containing the number in either direction. Each listed place
        /// type maps to exactly one column, and PostalCode uses the zip parameter instead of a city
        /// code.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQueryByPlace(ParameterSet parameterSet, string side, PlaceTypes placeType)
        {
            string sql = null;

            ValidateableStreetAddress a = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);

            if (!String.IsNullOrEmpty(a.State))
            {
                // Same parity rule as the other builders: fromHn_Number_Even must be 1 for an even
                // number and 0 for an odd one.
                int mods = a.NumberInt % 2;
                bool isOdd = Convert.ToBoolean(mods);
                bool isEven = !isOdd;

                string select = "";
                string from = "";
                string where = "";

                select += baseSelectClause;
                if (String.Compare(side, "left", true) == 0)
                {
                    select += baseSelectLeftClause;
                }

                if (String.Compare(side, "right", true) == 0)
                {
                    select += baseSelectRightClause;
                }

                from += "  from ";
                from += "[" + QuoteIdentifierPart(QueryManager.Connection.Database) + "].[dbo].[" + QuoteIdentifierPart(a.State + "_" + side) + "] ";

                where += "  where ";
                // The input city is Soundex-encoded for every place-name case and tested against
                // whichever column placeType names; County, for example, compares it to
                // countyName10_Soundex.
                switch (placeType)
                {
                    case PlaceTypes.StateOrProvince:
                        where += "\t\tconCtyName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.Cousub:
                        where += "\t\tcouSubName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.County:
                        where += "\t\tcountyName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.City:
                        where += "\t\tplaceName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.Submcd:
                        where += "\t\tsubMcdName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.PostalCode:
                        where += "\t\tzip=@param2 ";
                        break;
                }

                where += "\t    and  ";
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation || parameterSet.StreetAddress.NameIsNumberWords)
                {
                    where += "\t\t\t( ";
                    where += "\t\t\tNameSoundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName) + "' ";
                    if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tNameSoundex = '" + SoundexEncoder.ComputeEncoding(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true)) + "' ";
                    }
                    else if (parameterSet.StreetAddress.NameIsNumberWords)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tNameSoundex = '" + SoundexEncoder.ComputeEncoding(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName)) + "' ";
                    }
                    where += "\t\t\t) ";
                }
                else
                {
                    where += "\t\t\tNameSoundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName) + "' ";
                }
                where += "\t    and  ";

                where += "\t\tfromHn_Number_Even = " + Convert.ToInt32(isEven) + " ";
                where += "\t    and  ";

                where += "\t    (  ";
                where += "\t\t\t fromHn_Number >= " + a.NumberInt + " and toHn_Number <= " + a.NumberInt + "  ";
                where += "\t    OR  ";
                where += "\t\t\t fromHn_Number <= " + a.NumberInt + " and toHn_Number >= " + a.NumberInt + "  ";
                where += "\t    )  ";

                sql = select + from + where;
                sql = sql.Replace("\t", " ");
                sql = sql.Replace("\n", " ");
            }

            SqlCommand sqlCommand= new SqlCommand(sql);
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, a.ZIP ?? String.Empty));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", SqlDbType.VarChar, a.NumberInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", SqlDbType.VarChar, a.NumberInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", SqlDbType.VarChar, a.NumberInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", SqlDbType.VarChar, a.NumberInt));

            ReferenceSourceQuery rsq = new ReferenceSourceQuery(parameterSet.Clone(), sqlCommand, FeatureMatchTypes.Exact, PlaceTypes.None);
            rsq.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            rsq.Side = side;
            rsq.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName);
            rsq.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City);

            return rsq;
        }

        /// <summary>
        /// Same as the by-place query, but only one range direction is tested. Descending keeps rows
        /// with from &gt;= n and to &lt;= n, and Ascending the reverse, so a caller wanting both
        /// must run both.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQueryByPlaceAndAddressRangeOrder(ParameterSet parameterSet, string side, PlaceTypes placeType, StreetNumberRangeOrderType streetNumberRangeType)
        {
            string sql = null;

            ValidateableStreetAddress a = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);

            if (!String.IsNullOrEmpty(a.State))
            {
                // Parity follows the same rule, 1 for even and 0 for odd in fromHn_Number_Even.
                int mods = a.NumberInt % 2;
                bool isOdd = Convert.ToBoolean(mods);
                bool isEven = !isOdd;

                string select = "";
                string from = "";
                string where = "";

                select += baseSelectClause;
                if (String.Compare(side, "left", true) == 0)
                {
                    select += baseSelectLeftClause;
                }

                if (String.Compare(side, "right", true) == 0)
                {
                    select += baseSelectRightClause;
                }

                from += "  from ";
                from += "[" + QuoteIdentifierPart(QueryManager.Connection.Database) + "].[dbo].[" + QuoteIdentifierPart(a.State + "_" + side) + "] ";

                where += "  where ";
                // Place selection is the same as in the by-place builder, one column per place
                // type and zip=@param2 for PostalCode.
                switch (placeType)
                {
                    case PlaceTypes.StateOrProvince:
                        where += "\t\tconCtyName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.Cousub:
                        where += "\t\tcouSubName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.County:
                        where += "\t\tcountyName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.City:
                        where += "\t\tplaceName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.Submcd:
                        where += "\t\tsubMcdName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.PostalCode:
                        where += "\t\tzip=@param2 ";
                        break;
                }

                where += "\t    and  ";
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation || parameterSet.StreetAddress.NameIsNumberWords)
                {
                    where += "\t\t\t( ";
                    where += "\t\t\tNameSoundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName) + "' ";
                    if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tNameSoundex = '" + SoundexEncoder.ComputeEncoding(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true)) + "' ";
                    }
                    else if (parameterSet.StreetAddress.NameIsNumberWords)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tNameSoundex = '" + SoundexEncoder.ComputeEncoding(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName)) + "' ";
                    }
                    where += "\t\t\t) ";
                }
                else
                {
                    where += "\t\t\tNameSoundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName) + "' ";
                }
                where += "\t    and  ";

                where += "\t\tfromHn_Number_Even = " + Convert.ToInt32(isEven) + " ";
                where += "\t    and  ";

                // Only one direction is written. For 150, Descending accepts a segment from 198 to
                // 100 and Ascending accepts one from 100 to 198.
                switch (streetNumberRangeType)
                {
                    case StreetNumberRangeOrderType.Descending:
                        where += "\t\t\t fromHn_Number >= " + a.NumberInt + " and toHn_Number <= " + a.NumberInt + "  ";
                        break;
                    case StreetNumberRangeOrderType.Ascending:
                        where += "\t\t\t fromHn_Number <= " + a.NumberInt + " and toHn_Number >= " + a.NumberInt + "  ";
                        break;
                }
                sql = select + from + where;
                sql = sql.Replace("\t", " ");
                sql = sql.Replace("\n", " ");
            }

            SqlCommand sqlCommand= new SqlCommand(sql);
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, a.ZIP ?? String.Empty));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", SqlDbType.VarChar, a.NumberInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", SqlDbType.VarChar, a.NumberInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", SqlDbType.VarChar, a.NumberInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", SqlDbType.VarChar, a.NumberInt));

            ReferenceSourceQuery rsq = new ReferenceSourceQuery(parameterSet.Clone(), sqlCommand, FeatureMatchTypes.Exact, PlaceTypes.None);
            rsq.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            rsq.Side = side;
            rsq.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName);
            rsq.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City);

            return rsq;
        }

        /// <summary>
        /// Starts with parity and range, then the name codes, then location. With both ZIP and
        /// city, a row passes on a ZIP match or on any of five place-name Soundex columns. With
        /// only one of them, that one is ANDed in, and with neither, no location filter is added.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQuery(ParameterSet parameterSet, string side, PlaceTypes placeType)
        {
            string sql = null;

            ValidateableStreetAddress a = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);

            if (!String.IsNullOrEmpty(a.State))
            {
                int mods = a.NumberInt % 2;
                bool isOdd = Convert.ToBoolean(mods);
                bool isEven = !isOdd;

                string select = "";
                string from = "";
                string where = "";

                select += baseSelectClause;
                if (String.Compare(side, "left", true) == 0)
                {
                    select += baseSelectLeftClause;
                }

                if (String.Compare(side, "right", true) == 0)
                {
                    select += baseSelectRightClause;
                }

                from += "  from ";
                from += "[" + QuoteIdentifierPart(QueryManager.Connection.Database) + "].[dbo].[" + QuoteIdentifierPart(a.State + "_" + side) + "] ";

                where += "  where ";
                where += "\t\tfromHn_Number_Even = " + Convert.ToInt32(isEven) + " ";
                where += "\t\tand  ";
                where += "\t\t( ";
                where += "\t\t\t( fromHn_Number >= " + a.NumberInt + " and toHn_Number <= " + a.NumberInt + " ) ";
                where += "\t\t\tor  ";
                where += "\t\t\t( fromHn_Number <= " + a.NumberInt + " and toHn_Number >= " + a.NumberInt + " ) ";
                where += "\t\t) ";
                where += "\t    and  ";

                where += "\t\t\t( ";
                where += "\t\t\tNameSoundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName) + "' ";
                // Only abbreviations and number words add an alternate code here; a bare number is
                // matched on its plain code alone.
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    where += "\t\t\tOR ";
                    where += "\t\t\tNameSoundex = '" + SoundexEncoder.ComputeEncoding(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true)) + "' ";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {

                    where += "\t\t\tOR ";
                    where += "\t\t\tNameSoundex = '" + SoundexEncoder.ComputeEncoding(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName)) + "' ";
                }
                where += "\t\t\t) ";
                // When both values are present they are alternatives, so a row with the right ZIP
                // but a differently encoded place name still passes.
                if (!String.IsNullOrEmpty(a.ZIP) && !String.IsNullOrEmpty(a.City))
                {
                    where += "\t\tand  ";
                    where += "\t\t(  ";
                    where += "\t\tzip=@param2 ";
                    where += "\t\tOR ";
                    where += "      ( ";
                    where += "\t\tplaceName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                    where += "      OR ";
                    where += "\t\tconCtyName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                    where += "      OR ";
                    where += "\t\tsubMcdName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                    where += "      OR ";
                    where += "\t\tcouSubName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                    where += "      OR ";
                    where += "\t\tcountyName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                    where += "      ) ";
                    where += "\t\t)  ";
                }
                else
                {
                    if (!String.IsNullOrEmpty(a.ZIP))
                    {
                        where += "\t\tand  ";
                        where += "\t\tzip=@param2 ";
                    }

                    // A city alone is ANDed as one group ORing five place-name Soundex columns:
                    // placeName10, conCtyName10, subMcdName10, couSubName10 and countyName10.
                    if (!String.IsNullOrEmpty(a.City))
                    {
                        where += "\t\tand ";
                        where += "      ( ";
                        where += "\t\tplaceName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                        where += "      OR ";
                        where += "\t\tconCtyName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                        where += "      OR ";
                        where += "\t\tsubMcdName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                        where += "      OR ";
                        where += "\t\tcouSubName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                        where += "      OR ";
                        where += "\t\tcountyName10_Soundex = '" + SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City) + "' ";
                        where += "      ) ";
                    }
                }
                sql = select + from + where;
                sql = sql.Replace("\t", " ");
                sql = sql.Replace("\n", " ");
            }

            SqlCommand sqlCommand= new SqlCommand(sql);
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, a.ZIP ?? String.Empty));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(a.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", SqlDbType.VarChar, a.NumberInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", SqlDbType.VarChar, a.NumberInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", SqlDbType.VarChar, a.NumberInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", SqlDbType.VarChar, a.NumberInt));

            ReferenceSourceQuery rsq = new ReferenceSourceQuery(parameterSet.Clone(), sqlCommand, FeatureMatchTypes.Exact, PlaceTypes.None);
            rsq.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            rsq.Side = side;
            rsq.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.StreetName);
            rsq.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncoding(parameterSet.StreetAddress.City);

            return rsq;
        }

        /// <summary>
        /// Escapes a name for use inside [ ] by turning each ] into ]], so a]b becomes a]]b; null
        /// is returned unchanged.
        /// </summary>
        private static string QuoteIdentifierPart(string value)
        {
            return value == null ? value : value.Replace("]", "]]");
        }

    }
}
