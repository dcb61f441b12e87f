/*
 * Turns a street-segment table into geocoding candidates and builds the Soundex-based queries that
 * fetch rows from it. There is one table or procedure set per state, and each row carries a main
 * name, five alternate names (NAME1 to NAME5), and a from/to address range for each side.
 * BuildExactSoundexQueries sends its query as a call to a per-state stored procedure.
 * BuildQueryAsUnion and BuildQuery build equivalent inline SQL that selects the columns in
 * baseSelectClause. GetFeaturesFromRawDataRow turns each returned row into candidates, one per
 * side and per usable name, and each one is built by GetSingleSidedFeatureFromRawDataRow. The
 * constructor must run first, because it fixes the id field names and baseSelectClause that the
 * SQL builders and row readers depend on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using VALREREL.ZenneLor.Common.Utils.Databases;

using VALREREL.ZenneLor.Common.Exceptions.Geocoding.Parameters;
using VALREREL.ZenneLor.Common.Core.Databases;

using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;

using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Common.Geometries.Lines;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;

using Microsoft.SqlServer.Types;
using VALREREL.ZenneLor.Common.Utils.Numbers;
using VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex;
using VALREREL.ZenneLor.Common.GeographicObjects.Coordinates;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.AbstractClasses.LineSources.TigerLineSources;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchingMethods;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.ReferenceSources;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatureSets;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces;
using ADO = System.Data.SqlClient;

namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.Implementations
{
    /// <summary>
    /// Besides baseSelectClause this class keeps no state of its own; everything else it needs is
    /// written into inherited members by the constructor and read back by the query builders and
    /// row readers.
    /// </summary>
    public class ESRIStreetMapNorthAmerica : AbstractTigerLineSource
    {
        /// <summary>
        /// Column list shared by BuildQueryAsUnion and BuildQuery, but not used by the
        /// stored-procedure path. It is rebuilt in the constructor and ends with a column that has
        /// no trailing comma, so a " from ..." clause can be appended directly.
        /// </summary>
        public string baseSelectClause = "";

        /// <summary>
        /// A new array is built on every read, so a caller that changes the returned array does not
        /// affect later callers. Note that ValidateParameters applies its own, different set of
        /// checks.
        /// </summary>
        public override AddressComponents[] RequiredAddressComponents
        {
            get
            {
                return new AddressComponents[] { 
                    AddressComponents.Number, 
                    AddressComponents.PreDirectonal, 
                    AddressComponents.StreetName,
                    AddressComponents.Location,
                    AddressComponents.State 
                };
            }
            
        }

        #region Constructors
        /// <summary>
        /// The base constructor receives the provider, database type and connection string.
        /// Everything after it configures this source, and the id field names must be set before
        /// baseSelectClause is assembled, because they are concatenated into it.
        /// </summary>
        public ESRIStreetMapNorthAmerica(DataProviderType providerType, DatabaseType databaseType, string connectionString)
            : base(providerType, databaseType, connectionString)
        {

            // Addresses are handled as a street line plus a last line, and each row yields Nickle
            // features at street-segment level; GetFeaturesFromRawDataRow creates
            // NickleReferenceFeature and NickleStreet objects to match.
            AddressFormatType = AddressFormatType.AddressLastLine;
            AddressComponent = AddressComponents.StreetSegment;
            ReferenceFeatureType = ReferenceFeatureType.Nickle;

            // These units are copied onto every Line built in GetSingleSidedFeatureFromRawDataRow,
            // whose coordinates come from SqlGeography latitude and longitude.
            CoordinateUnits = new DecimalDegrees();

            SetReferenceSourceMetaData(ReferenceSourceType.ESRIStreetMapNorthAmerica);

            // The source registers an address-range interpolation method bound to itself, and
            // reports the matching quality type, so candidates are placed along a segment by their
            // address range.
            InterpolationMethods.Add(new AddressRangeMethod(this));
            geocodeQualityType = GeocodeQualityType.AddressRangeInterpolation;
            FeatureMatchingGeographyType = FeatureMatchingGeographyType.StreetSegment;

            // The primary id column must be assigned before the select clause below reads it. Its
            // value is selected twice: once as featurePrimaryId and once under its own name.
            IdFieldNamePrimary = "ObjectID";
            // The source declares coverage restrictions with a single entry.
            HasCoverageRestrictions = true;
            CoverageRestrictions = new string[] { "CA" };

            // The clause is reset before being built, so the text holds only the columns appended
            // in this constructor.
            baseSelectClause = "";

            baseSelectClause += "  select ";
            // The alias featurePrimaryId is the name GetFeaturesFromRawDataRow reads to fill
            // PrimaryId on every candidate.
            baseSelectClause += "  " + IdFieldNamePrimary + " as featurePrimaryId, ";
            // The secondary id column is only selected if IdFieldNameSecondary is already
            // non-empty here. The row readers check the same property before reading
            // featureSecondaryId, so the two stay consistent only while the property is unchanged
            // after construction.
            if (!String.IsNullOrEmpty(IdFieldNameSecondary))
            {
                baseSelectClause += "  " + IdFieldNameSecondary + " as featureSecondaryId, ";
            }
            // ObjectID is selected again under its own name because
            // GetSingleSidedFeatureFromRawDataRow reads dr["ObjectID"] for StreetId, separately
            // from the featurePrimaryId alias.
            baseSelectClause += "  ObjectID ";
            // These are the left and right from/to address columns. Each side is read as a pair:
            // L_F_ADD with L_T_ADD, and R_F_ADD with R_T_ADD.
            baseSelectClause += "  ,L_F_ADD ";
            baseSelectClause += "  ,L_T_ADD ";
            baseSelectClause += "  ,R_F_ADD ";
            baseSelectClause += "  ,R_T_ADD ";
            // Name slot 0 is PREFIX, PRETYPE, NAME, TYPE, SUFFIX.
            // GetSingleSidedFeatureFromRawDataRow maps these to PreDirectional, PreType,
            // StreetName, Suffix and PostDirectional.
            baseSelectClause += "  ,PREFIX ";
            baseSelectClause += "  ,PRETYPE ";
            baseSelectClause += "  ,NAME ";
            baseSelectClause += "  ,TYPE ";
            baseSelectClause += "  ,SUFFIX ";
            // Slots 1 to 5 repeat the slot 0 layout with a digit suffix. The row reader builds
            // these names at run time from the slot index, so the digits must stay 1 to 5.
            baseSelectClause += "  ,PREFIX1 ";
            baseSelectClause += "  ,PRETYPE1 ";
            baseSelectClause += "  ,NAME1 ";
            baseSelectClause += "  ,TYPE1 ";
            baseSelectClause += "  ,SUFFIX1 ";
            baseSelectClause += "  ,PREFIX2 ";
            baseSelectClause += "  ,PRETYPE2 ";
            baseSelectClause += "  ,NAME2 ";
            baseSelectClause += "  ,TYPE2 ";
            baseSelectClause += "  ,SUFFIX2 ";
            baseSelectClause += "  ,PREFIX3 ";
            baseSelectClause += "  ,PRETYPE3 ";
            baseSelectClause += "  ,NAME3 ";
            baseSelectClause += "  ,TYPE3 ";
            baseSelectClause += "  ,SUFFIX3 ";
            baseSelectClause += "  ,PREFIX4 ";
            baseSelectClause += "  ,PRETYPE4 ";
            baseSelectClause += "  ,NAME4 ";
            baseSelectClause += "  ,TYPE4 ";
            baseSelectClause += "  ,SUFFIX4 ";
            baseSelectClause += "  ,PREFIX5 ";
            baseSelectClause += "  ,PRETYPE5 ";
            baseSelectClause += "  ,NAME5 ";
            baseSelectClause += "  ,TYPE5 ";
            baseSelectClause += "  ,SUFFIX5 ";
            baseSelectClause += "  ,SHIELD ";
            baseSelectClause += "  ,HWY_NUM ";
            baseSelectClause += "  ,FCC ";
            baseSelectClause += "  ,ACC ";
            baseSelectClause += "  ,TOLL ";
            baseSelectClause += "  ,SPEED ";
            baseSelectClause += "  ,ONE_WAY ";
            baseSelectClause += "  ,F_ZLEV ";
            baseSelectClause += "  ,T_ZLEV ";
            // The per-side postal and place-name columns give each candidate its ZIP and City, and
            // the opposite side's alternates. The WHERE clauses also filter on them.
            baseSelectClause += "  ,POSTAL_L ";
            baseSelectClause += "  ,POSTAL_R ";
            baseSelectClause += "  ,GEONAME_L ";
            baseSelectClause += "  ,GEONAME_R ";
            baseSelectClause += "  ,STATE_L ";
            baseSelectClause += "  ,STATE_R ";
            baseSelectClause += "  ,STATE_NAME ";
            baseSelectClause += "  ,COUNTRY ";
            // shapeGeog and shapeGeom are read back as SqlGeography and SqlGeometry. Both may be
            // DBNull, and each is checked for that before being cast.
            baseSelectClause += "  ,shapeType ";
            baseSelectClause += "  ,shapeGeog ";
            baseSelectClause += "  ,shapeGeom ";
            // These Soundex columns are what the WHERE clauses compare against the encoded street
            // and city parameters; the query builders never compare plain names.
            baseSelectClause += "  ,NAME_Soundex ";
            baseSelectClause += "  ,NAME1_Soundex ";
            baseSelectClause += "  ,NAME2_Soundex ";
            baseSelectClause += "  ,NAME3_Soundex ";
            baseSelectClause += "  ,NAME4_Soundex ";
            baseSelectClause += "  ,NAME5_Soundex ";
            baseSelectClause += "  ,GEONAME_L_Soundex ";
            // This is the last column and has no trailing comma; the builders append the " from "
            // text right after it.
            baseSelectClause += "  ,GEONAME_R_Soundex ";

        }
        #endregion Constructors

        #region Derived Implementations
        /// <summary>
        /// Expands one raw row into up to twelve candidates: per side, the main name and up to five
        /// alternates. A side contributes only when both of its range strings are non-empty and the
        /// range Size exceeds 1. If the address matches the main name exactly on a side, that
        /// side's alternates are skipped. For example, a row with NAME "Main" and NAME1 "Oak", and
        /// a matching "Main" address, gives one candidate per side; an "Oak" address gives two per
        /// side. Any exception is stored on the returned set rather than thrown.
        /// </summary>
        public override ReferenceFeatureSet GetFeaturesFromRawDataRow(ParameterSet parameterSet, StreetAddress address, DataRow dr)
        {
            // Candidates are appended in a fixed order: left main, left alternates, right main,
            // right alternates. If an exception occurs partway, the set keeps what was already
            // added and also carries the error.
            ReferenceFeatureSet ret = new ReferenceFeatureSet();
            try
            {
                // Convert.ToString turns a DBNull column into an empty string, so a missing range
                // end makes the IsNullOrEmpty checks below skip that whole side.
                String raddRangeString = Convert.ToString(dr["R_F_ADD"]);
                String laddRangeString = Convert.ToString(dr["L_F_ADD"]);
                String raddRangeStringEnd = Convert.ToString(dr["R_T_ADD"]);
                String laddRangeStringEnd = Convert.ToString(dr["L_T_ADD"]);

                // All six names are read up front. An empty name means its slot produces no
                // candidate on either side, while the range columns decide whether the side is
                // considered at all.
                String name = Convert.ToString(dr["NAME"]);
                String name1 = Convert.ToString(dr["NAME1"]);
                String name2 = Convert.ToString(dr["NAME2"]);
                String name3 = Convert.ToString(dr["NAME3"]);
                String name4 = Convert.ToString(dr["NAME4"]);
                String name5 = Convert.ToString(dr["NAME5"]);

                // The left side is processed only when both its from and to strings are present.
                // The right side is checked independently further down, so a row can contribute
                // one side, both, or neither.
                if (!String.IsNullOrEmpty(laddRangeString) && !String.IsNullOrEmpty(laddRangeStringEnd))
                {
                    AddressRange addressRange = new AddressRange(laddRangeString, laddRangeStringEnd);
                    // Size is taken from the AddressRange built from the two strings. A range
                    // whose Size is 1 or less adds nothing for this side, not even the main name.
                    if (addressRange.Size > 1)
                    {
                        // The flag is reset for each side, so an exact main-name match on the left
                        // does not suppress the alternates on the right.
                        bool shouldAddAlternates = true;
                        if (!String.IsNullOrEmpty(name))
                        {
                            NickleReferenceFeature nickleFeature = new NickleReferenceFeature();
                            nickleFeature.AddressComponent = AddressComponent;

                            // Every candidate from this row, on either side and for any slot,
                            // carries the same primary id taken from the featurePrimaryId alias.
                            nickleFeature.PrimaryId = Convert.ToString(dr["featurePrimaryId"]);
                            if (!String.IsNullOrEmpty(IdFieldNameSecondary))
                            {
                                nickleFeature.SecondaryId = Convert.ToString(dr["featureSecondaryId"]);
                            }

                            // ESRIStreetMapNorthAmerica's data model is / was flawed so it contains a row fr the primary name as provided in the 
                            // row in Tiger. BUT ESRIStreetMapNorthAmerica's primary name is a "non-primary name" so they arranged the rows differently for that 
                            // record... as a result each record in tiger has 6 records. The 5 records that correspond to the secondaries, AND the
                            // primary name as it exists in the tiger row unaltered from tiger. 
                            IStreetAddressableGeographicFeature feature = GetSingleSidedFeatureFromRawDataRow(address, dr, StreetSide.Left, 0);
                            // A case-insensitive match on street name, pre-directional,
                            // post-directional and suffix against name slot 0 clears shouldAddAlternates.
                            // Once the address matches the main name exactly, only that candidate
                            // comes from the left side and the alternates NAME1..NAME5 are skipped.
                            if (String.Compare(address.StreetName, feature.StreetName, true) == 0
                                && String.Compare(address.PreDirectional, feature.PreDirectional, true) == 0
                                && String.Compare(address.PostDirectional, feature.PostDirectional, true) == 0
                                && String.Compare(address.Suffix, feature.Suffix, true) == 0)
                            {
                                shouldAddAlternates = false;
                            }


                            // The feature is attached before the cast below, which assumes it is a
                            // NickleStreet, as GetSingleSidedFeatureFromRawDataRow returns.
                            nickleFeature.StreetAddressableGeographicFeature = feature;
                            // For the left main name, candidate validity follows the feature's own
                            // range Size: above 1 is valid, otherwise invalid. The right-side main
                            // name and all alternates are marked valid unconditionally.
                            if (((NickleStreet)nickleFeature.StreetAddressableGeographicFeature).AddressRangeMajor.Size > 1)
                            {
                                nickleFeature.IsValidCandidate = true;
                            }
                            else
                            {
                                nickleFeature.IsValidCandidate = false;
                            }

                            // The main-name candidate is added before any alternates, so it always
                            // comes first among the left-side entries.
                            ret.Add(nickleFeature);
                        }

                        // The alternates are reached when the main name did not match exactly or
                        // when NAME was empty. With an empty NAME no comparison happens, so the
                        // flag stays true.
                        if (shouldAddAlternates)
                        {

                            #region Primary / Alt0

                            // Slot 1 gets its own candidate with the same ids as the main name.
                            // The feature is built from the PREFIX1..SUFFIX1 columns and is always
                            // marked valid.
                            if (!String.IsNullOrEmpty(name1))
                            {
                                NickleReferenceFeature nickleFeature = new NickleReferenceFeature();
                                nickleFeature.AddressComponent = AddressComponent;

                                // id
                                nickleFeature.PrimaryId = Convert.ToString(dr["featurePrimaryId"]);
                                if (!String.IsNullOrEmpty(IdFieldNameSecondary))
                                {
                                    nickleFeature.SecondaryId = Convert.ToString(dr["featureSecondaryId"]);
                                }

                                // feature
                                IStreetAddressableGeographicFeature feature = GetSingleSidedFeatureFromRawDataRow(address, dr, StreetSide.Left, 1);
                                nickleFeature.StreetAddressableGeographicFeature = feature;

                                nickleFeature.IsValidCandidate = true;

                                ret.Add(nickleFeature);
                            }

                            // Slots 2 to 5 repeat the slot 1 steps with their own index. A blank
                            // name skips only its own slot, so NAME3 still yields a candidate when
                            // NAME2 is empty.
                            if (!String.IsNullOrEmpty(name2))
                            {
                                NickleReferenceFeature nickleFeature = new NickleReferenceFeature();
                                nickleFeature.AddressComponent = AddressComponent;

                                // id
                                nickleFeature.PrimaryId = Convert.ToString(dr["featurePrimaryId"]);
                                if (!String.IsNullOrEmpty(IdFieldNameSecondary))
                                {
                                    nickleFeature.SecondaryId = Convert.ToString(dr["featureSecondaryId"]);
                                }

                                // feature
                                IStreetAddressableGeographicFeature feature = GetSingleSidedFeatureFromRawDataRow(address, dr, StreetSide.Left, 2);
                                nickleFeature.StreetAddressableGeographicFeature = feature;

                                nickleFeature.IsValidCandidate = true;

                                ret.Add(nickleFeature);
                            }

                            if (!String.IsNullOrEmpty(name3))
                            {
                                NickleReferenceFeature nickleFeature = new NickleReferenceFeature();
                                nickleFeature.AddressComponent = AddressComponent;

                                // id
                                nickleFeature.PrimaryId = Convert.ToString(dr["featurePrimaryId"]);
                                if (!String.IsNullOrEmpty(IdFieldNameSecondary))
                                {
                                    nickleFeature.SecondaryId = Convert.ToString(dr["featureSecondaryId"]);
                                }

                                // feature
                                IStreetAddressableGeographicFeature feature = GetSingleSidedFeatureFromRawDataRow(address, dr, StreetSide.Left, 3);
                                nickleFeature.StreetAddressableGeographicFeature = feature;

                                nickleFeature.IsValidCandidate = true;

                                ret.Add(nickleFeature);
                            }

                            if (!String.IsNullOrEmpty(name4))
                            {
                                NickleReferenceFeature nickleFeature = new NickleReferenceFeature();
                                nickleFeature.AddressComponent = AddressComponent;

                                // id
                                nickleFeature.PrimaryId = Convert.ToString(dr["featurePrimaryId"]);
                                if (!String.IsNullOrEmpty(IdFieldNameSecondary))
                                {
                                    nickleFeature.SecondaryId = Convert.ToString(dr["featureSecondaryId"]);
                                }

                                // feature
                                IStreetAddressableGeographicFeature feature = GetSingleSidedFeatureFromRawDataRow(address, dr, StreetSide.Left, 4);
                                nickleFeature.StreetAddressableGeographicFeature = feature;

                                nickleFeature.IsValidCandidate = true;

                                ret.Add(nickleFeature);
                            }

                            if (!String.IsNullOrEmpty(name5))
                            {
                                NickleReferenceFeature nickleFeature = new NickleReferenceFeature();
                                nickleFeature.AddressComponent = AddressComponent;

                                // id
                                nickleFeature.PrimaryId = Convert.ToString(dr["featurePrimaryId"]);
                                if (!String.IsNullOrEmpty(IdFieldNameSecondary))
                                {
                                    nickleFeature.SecondaryId = Convert.ToString(dr["featureSecondaryId"]);
                                }

                                // feature
                                IStreetAddressableGeographicFeature feature = GetSingleSidedFeatureFromRawDataRow(address, dr, StreetSide.Left, 5);
                                nickleFeature.StreetAddressableGeographicFeature = feature;

                                nickleFeature.IsValidCandidate = true;

                                ret.Add(nickleFeature);
                            }

                            #endregion Primary / Alt0
                        }
                    }

                }


                // The right side mirrors the left, using R_F_ADD and R_T_ADD. It is evaluated
                // whether or not the left side produced anything.
                if (!String.IsNullOrEmpty(raddRangeString) && !String.IsNullOrEmpty(raddRangeStringEnd))
                {
                    AddressRange addressRange = new AddressRange(raddRangeString, raddRangeStringEnd);
                    if (addressRange.Size > 1)
                    {

                        #region Primary / Alt0
                        // This is a fresh flag for the right side; the left side's result has no
                        // effect here.
                        bool shouldAddAlternates = true;
                        if (!String.IsNullOrEmpty(name))
                        {
                            NickleReferenceFeature nickleFeature = new NickleReferenceFeature();
                            nickleFeature.AddressComponent = AddressComponent;

                            // id
                            nickleFeature.PrimaryId = Convert.ToString(dr["featurePrimaryId"]);
                            if (!String.IsNullOrEmpty(IdFieldNameSecondary))
                            {
                                nickleFeature.SecondaryId = Convert.ToString(dr["featureSecondaryId"]);
                            }

                            // feature
                            IStreetAddressableGeographicFeature feature = GetSingleSidedFeatureFromRawDataRow(address, dr, StreetSide.Right, 0);
                            // This is the same four-part case-insensitive comparison as on the
                            // left, run against the right-side feature for slot 0. A match
                            // suppresses only the right-side alternates.
                            if (String.Compare(address.StreetName, feature.StreetName, true) == 0
                                && String.Compare(address.PreDirectional, feature.PreDirectional, true) == 0
                                && String.Compare(address.PostDirectional, feature.PostDirectional, true) == 0
                                && String.Compare(address.Suffix, feature.Suffix, true) == 0)
                            {
                                shouldAddAlternates = false;
                            }

                            nickleFeature.StreetAddressableGeographicFeature = feature;


                            // Unlike the left main name, the right main name is marked valid
                            // without checking its feature's range Size; the side-level Size check
                            // above is the only gate.
                            nickleFeature.IsValidCandidate = true;

                            ret.Add(nickleFeature);

                        }
                        if (shouldAddAlternates)
                        {

                            // The right-side alternates use the same slot rules as the left, with
                            // StreetSide.Right, so the ZIP and City come from the right-hand
                            // columns.
                            if (!String.IsNullOrEmpty(name1))
                            {
                                NickleReferenceFeature nickleFeature = new NickleReferenceFeature();
                                nickleFeature.AddressComponent = AddressComponent;

                                // id
                                nickleFeature.PrimaryId = Convert.ToString(dr["featurePrimaryId"]);
                                if (!String.IsNullOrEmpty(IdFieldNameSecondary))
                                {
                                    nickleFeature.SecondaryId = Convert.ToString(dr["featureSecondaryId"]);
                                }

                                // feature
                                IStreetAddressableGeographicFeature feature = GetSingleSidedFeatureFromRawDataRow(address, dr, StreetSide.Right, 1);
                                nickleFeature.StreetAddressableGeographicFeature = feature;

                                nickleFeature.IsValidCandidate = true;

                                ret.Add(nickleFeature);
                            }

                            if (!String.IsNullOrEmpty(name2))
                            {
                                NickleReferenceFeature nickleFeature = new NickleReferenceFeature();
                                nickleFeature.AddressComponent = AddressComponent;

                                // id
                                nickleFeature.PrimaryId = Convert.ToString(dr["featurePrimaryId"]);
                                if (!String.IsNullOrEmpty(IdFieldNameSecondary))
                                {
                                    nickleFeature.SecondaryId = Convert.ToString(dr["featureSecondaryId"]);
                                }

                                // feature
                                IStreetAddressableGeographicFeature feature = GetSingleSidedFeatureFromRawDataRow(address, dr, StreetSide.Right, 2);
                                nickleFeature.StreetAddressableGeographicFeature = feature;

                                nickleFeature.IsValidCandidate = true;

                                ret.Add(nickleFeature);
                            }

                            if (!String.IsNullOrEmpty(name3))
                            {
                                NickleReferenceFeature nickleFeature = new NickleReferenceFeature();
                                nickleFeature.AddressComponent = AddressComponent;

                                // id
                                nickleFeature.PrimaryId = Convert.ToString(dr["featurePrimaryId"]);
                                if (!String.IsNullOrEmpty(IdFieldNameSecondary))
                                {
                                    nickleFeature.SecondaryId = Convert.ToString(dr["featureSecondaryId"]);
                                }

                                // feature
                                IStreetAddressableGeographicFeature feature = GetSingleSidedFeatureFromRawDataRow(address, dr, StreetSide.Right, 3);
                                nickleFeature.StreetAddressableGeographicFeature = feature;

                                nickleFeature.IsValidCandidate = true;

                                ret.Add(nickleFeature);
                            }

                            if (!String.IsNullOrEmpty(name4))
                            {
                                NickleReferenceFeature nickleFeature = new NickleReferenceFeature();
                                nickleFeature.AddressComponent = AddressComponent;

                                // id
                                nickleFeature.PrimaryId = Convert.ToString(dr["featurePrimaryId"]);
                                if (!String.IsNullOrEmpty(IdFieldNameSecondary))
                                {
                                    nickleFeature.SecondaryId = Convert.ToString(dr["featureSecondaryId"]);
                                }

                                // feature
                                IStreetAddressableGeographicFeature feature = GetSingleSidedFeatureFromRawDataRow(address, dr, StreetSide.Right, 4);
                                nickleFeature.StreetAddressableGeographicFeature = feature;

                                nickleFeature.IsValidCandidate = true;

                                ret.Add(nickleFeature);
                            }

                            if (!String.IsNullOrEmpty(name5))
                            {
                                NickleReferenceFeature nickleFeature = new NickleReferenceFeature();
                                nickleFeature.AddressComponent = AddressComponent;

                                // id
                                nickleFeature.PrimaryId = Convert.ToString(dr["featurePrimaryId"]);
                                if (!String.IsNullOrEmpty(IdFieldNameSecondary))
                                {
                                    nickleFeature.SecondaryId = Convert.ToString(dr["featureSecondaryId"]);
                                }

                                // feature
                                IStreetAddressableGeographicFeature feature = GetSingleSidedFeatureFromRawDataRow(address, dr, StreetSide.Right, 5);
                                nickleFeature.StreetAddressableGeographicFeature = feature;

                                nickleFeature.IsValidCandidate = true;

                                ret.Add(nickleFeature);
                            }



                            #endregion Primary / Alt0
                        }

                    }

                }
            }
            catch (Exception exc)
            {
                // The exception, the flag and the message are all recorded, so callers can tell a
                // failed row from one that simply produced no candidates.
                ret.Exception = exc;
                ret.ExceptionOccurred = true;
                ret.Error = exc.Message;
            }

            // The set is returned in every case. It may be empty when neither side passes its
            // range checks or no name is present.
            return ret;



        }

        /// <summary>
        /// Builds one street feature for one side and one name slot of a row. It takes the
        /// requested side's from/to range, the slot's name parts, and the requested side's ZIP and
        /// city, with the opposite side's ZIP and city as alternates. It then draws a straight line
        /// between the first and last points of the shape. Errors, including an unsupported side,
        /// are recorded on the returned object rather than thrown.
        /// </summary>
        public IStreetAddressableGeographicFeature GetSingleSidedFeatureFromRawDataRow(StreetAddress address, DataRow dr, StreetSide side, int nameIndex)
        {

            // A NickleStreet is always returned. When an exception is caught it keeps whatever
            // fields were set before the failure, plus the error details.
            NickleStreet ret = new NickleStreet();

            try
            {
                // The state comes from the input address, not the row, and the country is fixed to
                // "US"; the row's STATE and COUNTRY columns are not read here.
                ret.State = address.State;
                ret.Country = "US";
                ret.StreetSide = side;

                // laddrLetter is the requested side and raddrLetter the opposite one. They are
                // lower case, yet they still reach columns such as L_F_ADD, because DataRow lookup
                // by column name falls back to a case-insensitive match.
                string laddrLetter = "";
                string raddrLetter = "";

                if (side == StreetSide.Left)
                {
                    laddrLetter = "l";
                    raddrLetter = "r";
                }
                else if (side == StreetSide.Right)
                {
                    laddrLetter = "r";
                    raddrLetter = "l";
                }
                else
                {
                    // Any side other than Left or Right throws. The catch below in this same
                    // method turns that into an error on the returned feature.
                    throw new Exception("Street is neither a left or right side: " + side);
                }

                // Both range ends come from the requested side. For Left this is L_F_ADD to
                // L_T_ADD, and for Right it is R_F_ADD to R_T_ADD.
                String fromAddRangeString = Convert.ToString(dr[laddrLetter + "_F_ADD"]);
                String toAddRangeString = Convert.ToString(dr[laddrLetter + "_T_ADD"]);

                // AddressRangeMajor holds this side's range only. GetFeaturesFromRawDataRow reads
                // its Size to decide whether the left main candidate is valid.
                ret.AddressRangeMajor = new AddressRange(fromAddRangeString, toAddRangeString);
                // StreetId is read from the plain ObjectID column, which is why baseSelectClause
                // selects that column in addition to the featurePrimaryId alias.
                ret.StreetId = Convert.ToString(dr["ObjectID"]);

                // Slot 0 reads the columns that have no digit suffix.
                if (nameIndex == 0)
                {
                    ret.PreDirectional = Convert.ToString(dr["PREFIX"]);
                    ret.PreType = Convert.ToString(dr["PRETYPE"]);
                    ret.StreetName = Convert.ToString(dr["NAME"]);
                    ret.Suffix = Convert.ToString(dr["TYPE"]);
                    ret.PostDirectional = Convert.ToString(dr["SUFFIX"]);

                }
                else
                {
                    // For slots above 0 the column name is built from the index. For nameIndex 3
                    // this reads PREFIX3, PRETYPE3, NAME3, TYPE3 and SUFFIX3; the extra unary plus
                    // in "NAME" + +nameIndex leaves the number unchanged.
                    ret.PreDirectional = Convert.ToString(dr["PREFIX" + nameIndex]);
                    ret.PreType = Convert.ToString(dr["PRETYPE" + nameIndex]);
                    ret.StreetName = Convert.ToString(dr["NAME" + +nameIndex]);
                    ret.Suffix = Convert.ToString(dr["TYPE" + +nameIndex]);
                    ret.PostDirectional = Convert.ToString(dr["SUFFIX" + +nameIndex]);

                }

                // The ZIP and City come from the requested side and the alternates from the other.
                // For the Right side this reads POSTAL_r and GEONAME_r, with POSTAL_l and
                // GEONAME_l as alternates.
                ret.ZIP = Convert.ToString(dr["POSTAL_" + laddrLetter]);
                ret.City = Convert.ToString(dr["GEONAME_" + laddrLetter]);

                ret.ZIPAlternate = Convert.ToString(dr["POSTAL_" + raddrLetter]);
                ret.CityAlternate = Convert.ToString(dr["GEONAME_" + raddrLetter]);

                // Any positive lane count from the road-class lookup is kept. Zero or a negative
                // result falls back to one lane.
                double lanes = Lanes.FromTIGERRoadClass(ret.LaneCategoryStr);
                if (lanes > 0)
                {
                    ret.NumberOfLanes = lanes;
                }
                else
                {
                    ret.NumberOfLanes = 1;
                }


                // A DBNull shape skips geometry building, and the feature's Valid flag is then not
                // set by this method.
                if (DBNull.Value != dr["shapeGeog"])
                {
                    SqlGeography shapeGeog = (SqlGeography)dr["shapeGeog"];
                    if (null != shapeGeog)
                    {
                        // Only the shape's first and last points are used for the Line. Both must
                        // be non-null and not SQL-null, otherwise the else branch marks the
                        // feature invalid.
                        SqlGeography start = shapeGeog.STStartPoint();
                        SqlGeography end = shapeGeog.STEndPoint();

                        if (null != start && null != end && !start.IsNull && !end.IsNull)
                        {
                            // The Point takes longitude first, as x, and latitude second, as y.
                            // Swapping these would put every interpolated position in the wrong
                            // place.
                            double lat1 = (double)start.Lat;
                            double lon1 = (double)start.Long;
                            double lat2 = (double)end.Lat;
                            double lon2 = (double)end.Long;

                            Point x = new Point(lon1, lat1);
                            Point y = new Point(lon2, lat2);

                            // The Line runs straight between the two end points, while the full
                            // curved shape is kept on it as SqlGeography for any later use.
                            ret.Geometry = new Line(x, y);
                            ret.Geometry.CoordinateUnits = CoordinateUnits;
                            ret.Geometry.SqlGeography = shapeGeog;
                            if (!ret.Geometry.SqlGeography.IsNull)
                            {
                                // The SRID is copied from the SqlGeography so the Line reports the
                                // same spatial reference as the stored shape.
                                ret.Geometry.SRID = (int)ret.Geometry.SqlGeography.STSrid;
                            }
                            ret.Valid = true;
                            ret.Geometry.Valid = true;
                        }
                        else
                        {
                            // An empty Line marked invalid replaces the geometry, and the feature
                            // itself is also marked invalid.
                            ret.Geometry = new Line();
                            ret.Geometry.Valid = false;
                            ret.Valid = false;
                        }
                    }


                }

                // When present, the projected shape is attached to the Line created in the
                // geography step above.
                if (DBNull.Value != dr["shapeGeom"])
                {
                    SqlGeometry shapeGeom = (SqlGeometry)dr["shapeGeom"];
                    if (null != shapeGeom)
                    {
                        ret.Geometry.SqlGeometry = shapeGeom;
                    }
                }




            }
            catch (Exception exc)
            {
                // The message is prefixed with the method name and this source's Name, so the
                // failing source can be identified in a mixed candidate list.
                String errorMessage = "GetSingleSidedFeatureFromRawDataRow: " + Name + ": " + exc.Message;
                ret.Error = errorMessage;
                ret.Exception = exc;
                ret.ExceptionOccurred = true;
            }

            return ret;
        }

        /// <summary>
        /// Runs five checks in a fixed order: state present, state valid, valid ZIP or city and
        /// state, street name, number. When shouldThrowException is true, the first failing check
        /// throws a RequiredParameterException. Otherwise every check runs and the method returns
        /// false if any failed. For example, an address with a valid ZIP but no street number
        /// returns false without throwing when the flag is off.
        /// </summary>
        public override bool ValidateParameters(StreetAddress streetAddress, bool shouldThrowException)
        {
            bool ret = true;

            // The checks run on a ValidateableStreetAddress built from the input, which provides
            // HasState, HasValidZIP and HasCityState.
            ValidateableStreetAddress streetAddress2 = ValidateableStreetAddress.FromStreetAddress(streetAddress);

            // A missing state and an invalid state are reported separately. Because of the
            // else-if, an address with no state is never tested with StateUtils.isState.
            if (!streetAddress2.HasState)
            {
                ret = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": state is required");
                }
            }
            else if (!StateUtils.isState(streetAddress2.State))
            {
                ret = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": valid state is required");
                }
            }
            // One location form is enough: either a valid ZIP or a city with a state. Only when
            // both are missing does this check fail.
            if (!streetAddress2.HasValidZIP && !streetAddress2.HasCityState)
            {
                ret = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": Either city and state or zip code are required");
                }
            }

            // The street name and number are checked last, so with throwing enabled, a missing
            // state is reported before a missing street name.
            if (string.IsNullOrEmpty(streetAddress2.StreetName))
            {
                ret = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": Street name is required");
                }
            }

            if (String.IsNullOrEmpty(streetAddress2.Number))
            {
                ret = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": Street number is required");
                }
            }
            return ret;
        }

        #region Query Building

        #region Soundex
        /// <summary>
        /// Exact Soundex matching uses only the stored-procedure form, so the result always holds
        /// exactly one query, built from a clone of the parameter set. BuildQueryAsUnion and
        /// BuildQuery are not called from here.
        /// </summary>
        public override ReferenceSourceQuery[] BuildExactSoundexQueries(VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters.ParameterSet parameterSet)
        {
            List<ReferenceSourceQuery> ret = new List<ReferenceSourceQuery>();

            // When the address has no state, the called method returns a default
            // ReferenceSourceQuery with no command, and that default is still added to the array.
            ReferenceSourceQuery query = BuildQueryAsUnionStoredProcedure(parameterSet.Clone());
            ret.Add(query);

            return ret.ToArray();
        }

        /// <summary>
        /// Picks a per-state stored procedure and fills its parameters with Soundex codes.
        /// Parameters 1 to 10 (street name code six times, ZIP prefix twice, city code twice) are
        /// always sent. At most one variant then adds its own set, tested in this order: a
        /// pre-type, a numeric abbreviation, number words, a plain number, or a street code ending
        /// in 0. The chosen variant also replaces the procedure name, so the procedure and its
        /// parameter set always change together.
        /// </summary>
        public ReferenceSourceQuery BuildQueryAsUnionStoredProcedure(ParameterSet parameterSet)
        {
            SqlCommand sqlCommand = null;
            ValidateableStreetAddress streetAddress = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);
            ReferenceSourceQuery query = new ReferenceSourceQuery();
            // Without a state there is no procedure to call, so the method skips everything and
            // returns the ReferenceSourceQuery created above.
            if (!String.IsNullOrEmpty(streetAddress.State))
            {
                // Only the first two ZIP characters are kept for a prefix match. "90210" becomes
                // "90" and is sent as "90%". A one-character ZIP is used whole, and an empty ZIP
                // gives "%", which matches any non-null postal value.
                string zipPattern = "";
                if (!String.IsNullOrEmpty(streetAddress.ZIP))
                {
                    if (streetAddress.ZIP.Length > 2)
                    {
                        zipPattern = streetAddress.ZIP.Substring(0, 2);
                    }
                    else
                    {
                        zipPattern = streetAddress.ZIP;
                    }
                }

                // The procedure name is the state followed by "_Query". For example, "CA" calls
                // CA_Query unless a variant below renames it.
                sqlCommand = new ADO.SqlCommand();
                sqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
                sqlCommand.CommandText = streetAddress.State + "_Query";

                // The street name is encoded once and reused for all six name-slot parameters,
                // param1 to param6.
                string soundexedStreetName = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName);

                // Six copies of the same code are sent, one for each of the name slots 0 to 5.
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, soundexedStreetName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, soundexedStreetName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, soundexedStreetName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, soundexedStreetName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, soundexedStreetName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, soundexedStreetName));
                // param7 and param8 carry the same ZIP prefix pattern, one for the left postal
                // side and one for the right.
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, zipPattern + "%"));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", SqlDbType.VarChar, zipPattern + "%"));
                // param9 and param10 are the city's Soundex code, one for each side's place-name
                // column.
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(streetAddress.City)));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(streetAddress.City)));


                // The pre-type branch is tested first, so a street with a pre-type never reaches
                // the number branches. The combined code is the pre-type, a space and the name,
                // encoded together.
                if (!String.IsNullOrEmpty(parameterSet.StreetAddress.PreType))
                {
                    sqlCommand.CommandText = streetAddress.State + "_QueryPreType";

                    string combinedStreetName = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.PreType + " " + parameterSet.StreetAddress.StreetName);

                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param35", SqlDbType.VarChar, combinedStreetName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param36", SqlDbType.VarChar, combinedStreetName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param37", SqlDbType.VarChar, combinedStreetName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param38", SqlDbType.VarChar, combinedStreetName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param39", SqlDbType.VarChar, combinedStreetName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param40", SqlDbType.VarChar, combinedStreetName));
                }
                else if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    // For a numeric abbreviation, the name is passed to IntegerToWords with the
                    // second argument true, and the encoded result fills param11 to param16, one
                    // per name slot.
                    sqlCommand.CommandText = streetAddress.State + "_QueryNumericAbbreviation";

                    //get the ordinal name
                    string ordinalName = NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true);
                    string soundexOrdinalName = SoundexEncoder.ComputeEncodingOld(ordinalName);

                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", SqlDbType.VarChar, soundexOrdinalName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar, soundexOrdinalName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", SqlDbType.VarChar, soundexOrdinalName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param14", SqlDbType.VarChar, soundexOrdinalName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param15", SqlDbType.VarChar, soundexOrdinalName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param16", SqlDbType.VarChar, soundexOrdinalName));

                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    // For a name written in words, WordsToNumericAbbreviation converts it first,
                    // and its code fills param17 to param22.
                    sqlCommand.CommandText = streetAddress.State + "_QueryNumberWords";
                    //get the written name
                    string writtenName = NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName);
                    string soundexWrittenName = SoundexEncoder.ComputeEncodingOld(writtenName);

                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param17", SqlDbType.VarChar, soundexWrittenName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param18", SqlDbType.VarChar, soundexWrittenName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param19", SqlDbType.VarChar, soundexWrittenName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param20", SqlDbType.VarChar, soundexWrittenName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param21", SqlDbType.VarChar, soundexWrittenName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param22", SqlDbType.VarChar, soundexWrittenName));

                }
                else if (parameterSet.StreetAddress.NameIsNumber)
                {
                    // A plain number sends two sets of codes: the IntegerToWords form in param23
                    // to param28, and the digits with a suffix in param29 to param34.
                    sqlCommand.CommandText = streetAddress.State + "_QueryNumber";

                    //get the ordinal name
                    string ordinalName = NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true);
                    string soundexOrdinalName = SoundexEncoder.ComputeEncodingOld(ordinalName);

                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param23", SqlDbType.VarChar, soundexOrdinalName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param24", SqlDbType.VarChar, soundexOrdinalName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param25", SqlDbType.VarChar, soundexOrdinalName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param26", SqlDbType.VarChar, soundexOrdinalName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param27", SqlDbType.VarChar, soundexOrdinalName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param28", SqlDbType.VarChar, soundexOrdinalName));
                    

                    //get the written name
                    int numberName = Convert.ToInt32(parameterSet.StreetAddress.StreetName);
                    // The Convert.ToInt32 call just above throws for text that is not an integer,
                    // and nothing in this method catches it. The suffix it feeds is chosen by
                    // getNumericAbbreviationSuffixForNumber from the parsed value.
                    string writtenName = NumberUtils.getNumericAbbreviationSuffixForNumber(numberName);

                    // The digits and the suffix are encoded together as one string, not as two
                    // separate codes.
                    string soundexWrittenName = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName + writtenName);

                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param29", SqlDbType.VarChar, soundexWrittenName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param30", SqlDbType.VarChar, soundexWrittenName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param31", SqlDbType.VarChar, soundexWrittenName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param32", SqlDbType.VarChar, soundexWrittenName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param33", SqlDbType.VarChar, soundexWrittenName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param34", SqlDbType.VarChar, soundexWrittenName));
                    

                }
                else if (soundexedStreetName.EndsWith("0"))
                {
                    // Every "0" in the code is removed and "%" is appended for a prefix match. For
                    // example, "B400" becomes "B4%" and is sent to the _QueryShortName procedure
                    // as param41 to param46.
                    string shortenedStreetName = soundexedStreetName.Replace("0", "") + "%";
                    sqlCommand.CommandText = streetAddress.State + "_QueryShortName";
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param41", SqlDbType.VarChar, shortenedStreetName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param42", SqlDbType.VarChar, shortenedStreetName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param43", SqlDbType.VarChar, shortenedStreetName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param44", SqlDbType.VarChar, shortenedStreetName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param45", SqlDbType.VarChar, shortenedStreetName));
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param46", SqlDbType.VarChar, shortenedStreetName));
                }


                // The query is marked as an exact match at city level and holds its own clone of
                // the parameter set, so later changes to the caller's set do not reach it.
                query = new VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries.ReferenceSourceQuery(parameterSet.Clone(), sqlCommand, FeatureMatchTypes.Exact, PlaceTypes.City);
                // The attempted address is a clone whose street name and city are then replaced by
                // their Soundex codes, because the query was matched against those codes. The side
                // stays Unknown because one query covers both sides.
                query.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
                query.Side = StreetSide.Unknown.ToString();
                query.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName);
                query.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City);

            }

            return query;
        }

        /// <summary>
        /// Builds one inline SQL statement against the state's table. An OBJECTID IN subquery joins
        /// six SELECTs with UNION ALL, one per name-slot Soundex column, and the outer WHERE
        /// requires a ZIP prefix or city code match on either side. Parameter numbers line up with
        /// BuildQueryAsUnionStoredProcedure. When the state is empty no SQL is built, but the
        /// command and its parameters are still created.
        /// </summary>
        public ReferenceSourceQuery BuildQueryAsUnion(ParameterSet parameterSet)
        {
            string sql = null;
            ValidateableStreetAddress streetAddress = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);
            if (!String.IsNullOrEmpty(streetAddress.State))
            {

                string qualifiedTableName = "";
                string whereClause = "";

                // The state names the table, and any "]" is doubled so the name stays inside its
                // bracket quoting. For example, state "CA" on database D gives [D].[dbo].[CA].
                qualifiedTableName = "[" + QueryManager.Connection.Database + "].[dbo].[" + streetAddress.State.Replace("]", "]]") + "] ";

                string fieldList = "";
                string joinTables = "";


                // The shared column list supplies the featurePrimaryId and ObjectID aliases that
                // the row readers expect.
                fieldList += baseSelectClause;

                joinTables += "  from ";
                joinTables += qualifiedTableName;

                whereClause += "  where ";
                // Because the UNION ALL branches feed an IN test, a row matched by several name
                // slots is still returned only once.
                whereClause += "  OBJECTID IN ";
                whereClause += "\t\t\t( ";
                whereClause += "\t\t\tSELECT  ";
                whereClause += "\t\t\tOBJECTID ";
                whereClause += "\t\t\tFROM ";
                whereClause += "          " + qualifiedTableName;
                whereClause += "          WHERE ";
                whereClause += "\t\t\tName_Soundex=@param1 ";

                // The extra OR terms follow the same else-if order as the parameter block below.
                // That way every parameter named in the SQL is also added to the command.
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName_Soundex=@param11 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName_Soundex=@param17 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumber)
                {
                    // In the plain-number case, each UNION branch adds a pair of OR terms on
                    // Name_Soundex. Slot 0 uses param23/param24, and later branches continue with
                    // param25/param26 up to param33/param34.
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName_Soundex=@param23 ";
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName_Soundex=@param24 ";
                }
                whereClause += "\t\t\tUNION ALL  ";
                whereClause += "\t\t\tSELECT  ";
                whereClause += "\t\t\tOBJECTID ";
                whereClause += "\t\t\tFROM ";
                whereClause += "          " + qualifiedTableName;
                whereClause += "          WHERE ";
                whereClause += "\t\t\tName1_Soundex=@param2 ";
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName1_Soundex=@param12 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName1_Soundex=@param18 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumber)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName_Soundex=@param25 ";
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName_Soundex=@param26 ";
                }
                whereClause += "\t\t\tUNION ALL  ";
                whereClause += "\t\t\tSELECT  ";
                whereClause += "\t\t\tOBJECTID ";
                whereClause += "\t\t\tFROM ";
                whereClause += "          " + qualifiedTableName;
                whereClause += "          WHERE ";
                whereClause += "\t\t\tName2_Soundex=@param3 ";
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName2_Soundex=@param13 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName2_Soundex=@param19 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumber)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName_Soundex=@param27 ";
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName_Soundex=@param28 ";
                }
                whereClause += "\t\t\tUNION ALL  ";
                whereClause += "\t\t\tSELECT  ";
                whereClause += "\t\t\tOBJECTID ";
                whereClause += "\t\t\tFROM ";
                whereClause += "          " + qualifiedTableName;
                whereClause += "          WHERE ";
                whereClause += "\t\t\tName3_Soundex=@param4 ";
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName3_Soundex=@param14 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName3_Soundex=@param20 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumber)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName_Soundex=@param29 ";
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName_Soundex=@param30 ";
                }
                whereClause += "\t\t\tUNION ALL  ";
                whereClause += "\t\t\tSELECT  ";
                whereClause += "\t\t\tOBJECTID ";
                whereClause += "\t\t\tFROM ";
                whereClause += "          " + qualifiedTableName;
                whereClause += "          WHERE ";
                whereClause += "\t\t\tName4_Soundex=@param5 ";
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName4_Soundex=@param15 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName4_Soundex=@param21 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumber)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName_Soundex=@param31 ";
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName_Soundex=@param32 ";
                }
                whereClause += "\t\t\tUNION ALL  ";
                whereClause += "\t\t\tSELECT  ";
                whereClause += "\t\t\tOBJECTID ";
                whereClause += "\t\t\tFROM ";
                whereClause += "          " + qualifiedTableName;
                whereClause += "          WHERE ";
                whereClause += "\t\t\tName5_Soundex=@param6 ";
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName5_Soundex=@param16 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName5_Soundex=@param22 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumber)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName_Soundex=@param33 ";
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName_Soundex=@param34 ";
                }
                // The subquery closes here, and the location filter is ANDed with it, so a name
                // match alone is not enough.
                whereClause += "\t\t\t) ";
                whereClause += "\t\tand  ";

                // A row passes when either side's postal code starts with the ZIP prefix or either
                // side's place-name code equals the city code.
                whereClause += "\t\t(  ";
                whereClause += "\t\t    POSTAL_L like @param7";
                whereClause += "\t\t    OR ";
                whereClause += "\t\t    POSTAL_R like @param8";
                whereClause += "\t\t    OR ";
                whereClause += "\t\t    GEONAME_L_Soundex=@param9 ";
                whereClause += "\t\t    OR ";
                whereClause += "\t\t    GEONAME_R_Soundex=@param10 ";
                whereClause += "\t\t)  ";

                sql = fieldList + joinTables + whereClause;

                // Tabs and newlines are turned into spaces so the statement is a single line; the
                // fragments above rely on their own spaces to stay separated.
                sql = sql.Replace("\t", " ");

                sql = sql.Replace("\n", " ");

            }

            // The ZIP pattern is computed even when no SQL was built, with the same two-character
            // rule as the stored-procedure path.
            string zipPattern = "";
            if (!String.IsNullOrEmpty(streetAddress.ZIP))
            {
                if (streetAddress.ZIP.Length > 2)
                {
                    zipPattern = streetAddress.ZIP.Substring(0, 2);
                }
                else
                {
                    zipPattern = streetAddress.ZIP;
                }
            }

            // When the state was empty, sql is still null here, and the command is created without
            // text.
            SqlCommand sqlCommand = new SqlCommand(sql);

            string soundexedStreetName = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName);


            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, soundexedStreetName));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, soundexedStreetName));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, soundexedStreetName));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, soundexedStreetName));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, soundexedStreetName));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, soundexedStreetName));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, zipPattern + "%"));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", SqlDbType.VarChar, zipPattern + "%"));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(streetAddress.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(streetAddress.City)));


            // These branches mirror the SQL's else-if order, so only the parameter set the text
            // refers to is added.
            if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
            {
                string ordinalName = NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true);

                string soundexOrdinalName = SoundexEncoder.ComputeEncodingOld(ordinalName);

                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", SqlDbType.VarChar, soundexOrdinalName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar, soundexOrdinalName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", SqlDbType.VarChar, soundexOrdinalName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param14", SqlDbType.VarChar, soundexOrdinalName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param15", SqlDbType.VarChar, soundexOrdinalName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param16", SqlDbType.VarChar, soundexOrdinalName));

            }
            else if (parameterSet.StreetAddress.NameIsNumberWords)
            {
                string cardinalName = NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName);
                string soundexCardinalName = SoundexEncoder.ComputeEncodingOld(cardinalName);

                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param17", SqlDbType.VarChar, soundexCardinalName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param18", SqlDbType.VarChar, soundexCardinalName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param19", SqlDbType.VarChar, soundexCardinalName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param20", SqlDbType.VarChar, soundexCardinalName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param21", SqlDbType.VarChar, soundexCardinalName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param22", SqlDbType.VarChar, soundexCardinalName));

            }
            else if (parameterSet.StreetAddress.NameIsNumber)
            {
                string ordinalName = NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true);
                string soundexOrdinalName = SoundexEncoder.ComputeEncodingOld(ordinalName);

                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param23", SqlDbType.VarChar, soundexOrdinalName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param24", SqlDbType.VarChar, soundexOrdinalName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param25", SqlDbType.VarChar, soundexOrdinalName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param26", SqlDbType.VarChar, soundexOrdinalName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param27", SqlDbType.VarChar, soundexOrdinalName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param28", SqlDbType.VarChar, soundexOrdinalName));


                // This is the same digits-plus-suffix encoding as the stored-procedure path. A
                // non-integer name throws here, uncaught.
                int numberName = Convert.ToInt32(parameterSet.StreetAddress.StreetName);
                string suffix = NumberUtils.getNumericAbbreviationSuffixForNumber(numberName);
                string soundexedCardinalName = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName + suffix);

                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param29", SqlDbType.VarChar, soundexedCardinalName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param30", SqlDbType.VarChar, soundexedCardinalName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param31", SqlDbType.VarChar, soundexedCardinalName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param32", SqlDbType.VarChar, soundexedCardinalName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param33", SqlDbType.VarChar, soundexedCardinalName));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param34", SqlDbType.VarChar, soundexedCardinalName));

            }



            // The query is built exactly as in the stored-procedure path: an exact match at city
            // level, a cloned parameter set, and street name and city in the attempted address
            // replaced by their Soundex codes.
            ReferenceSourceQuery query = new VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries.ReferenceSourceQuery(parameterSet.Clone(), sqlCommand, FeatureMatchTypes.Exact, PlaceTypes.City);

            query.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            query.Side = StreetSide.Unknown.ToString();
            query.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName);
            query.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City);
            return query;
        }

        /// <summary>
        /// Builds a single SELECT whose first condition ORs the six name-slot Soundex columns, then
        /// ANDs the same location filter used by BuildQueryAsUnion. Only the numeric-abbreviation
        /// and number-words forms add extra terms. A plain numeric street name is matched only
        /// through param1 to param6.
        /// </summary>
        public ReferenceSourceQuery BuildQuery(ParameterSet parameterSet)
        {
            string sql = null;
            ValidateableStreetAddress streetAddress = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);
            if (!String.IsNullOrEmpty(streetAddress.State))
            {

                string qualifiedTableName = "";
                string whereClause = "";

                qualifiedTableName = "[" + QueryManager.Connection.Database + "].[dbo].[" + streetAddress.State.Replace("]", "]]") + "] ";

                string fieldList = "";
                string joinTables = "";


                fieldList += baseSelectClause;

                joinTables += "  from ";
                joinTables += qualifiedTableName;

                whereClause += "  where ";
                // All name conditions sit in one parenthesised OR group, so the AND with the
                // location filter applies to the group as a whole.
                whereClause += "\t\t\t( ";
                whereClause += "\t\t\tName_Soundex=@param1 ";

                if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName_Soundex=@param11 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName_Soundex=@param17 ";
                }
                
                whereClause += "\t\t\tOR ";
                whereClause += "\t\t\tName1_Soundex=@param2 ";

                if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName1_Soundex=@param12 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName1_Soundex=@param18 ";
                }
                
                whereClause += "\t\t\tOR ";
                whereClause += "\t\t\tName2_Soundex=@param3 ";

                if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName2_Soundex=@param13 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName2_Soundex=@param19 ";
                }
                
                whereClause += "\t\t\tOR ";
                whereClause += "\t\t\tName3_Soundex=@param4 ";

                if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName3_Soundex=@param14 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName3_Soundex=@param20 ";
                }
                
                whereClause += "\t\t\tOR ";
                whereClause += "\t\t\tName4_Soundex=@param5 ";

                if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName4_Soundex=@param15 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName4_Soundex=@param21 ";
                }
                
                whereClause += "\t\t\tOR ";
                whereClause += "\t\t\tName5_Soundex=@param6 ";

                if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName5_Soundex=@param16 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    whereClause += "\t\t\tOR ";
                    whereClause += "\t\t\tName5_Soundex=@param22 ";
                }
                // This group closes the name conditions, and the location group follows with the
                // same parameter numbers, param7 to param10.
                whereClause += "\t\t\t) ";
                whereClause += "\t\tand  ";

                whereClause += "\t\t(  ";
                whereClause += "\t\t    POSTAL_L like @param7";
                whereClause += "\t\t    OR ";
                whereClause += "\t\t    POSTAL_R like @param8";
                whereClause += "\t\t    OR ";
                whereClause += "\t\t    GEONAME_L_Soundex=@param9 ";
                whereClause += "\t\t    OR ";
                whereClause += "\t\t    GEONAME_R_Soundex=@param10 ";
                whereClause += "\t\t)  ";

                sql = fieldList + joinTables + whereClause;

                sql = sql.Replace("\t", " ");

                sql = sql.Replace("\n", " ");

            }


            string zipPattern = "";
            if (!String.IsNullOrEmpty(streetAddress.ZIP))
            {
                if (streetAddress.ZIP.Length > 2)
                {
                    zipPattern = streetAddress.ZIP.Substring(0, 2);
                }
                else
                {
                    zipPattern = streetAddress.ZIP;
                }
            }

            SqlCommand sqlCommand = new SqlCommand(sql);

            // The street code is recomputed for each of the six parameters; every call gets the
            // same input, so all six carry the same value.
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, zipPattern + "%"));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", SqlDbType.VarChar, zipPattern + "%"));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(streetAddress.City)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(streetAddress.City)));


            // As in the SQL text, a numeric abbreviation wins over number words, so at most one of
            // the two parameter sets is added.
            if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
            {
                string numberName = NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true);

                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(numberName)));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(numberName)));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(numberName)));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param14", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(numberName)));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param15", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(numberName)));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param16", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(numberName)));

            }
            else if (parameterSet.StreetAddress.NameIsNumberWords)
            {
                string wordName = NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName);

                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param17", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(wordName)));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param18", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(wordName)));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param19", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(wordName)));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param20", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(wordName)));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param21", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(wordName)));
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param22", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(wordName)));

            }





            // The finished query mirrors the other builders: an exact match at city level, with
            // the attempted street name and city replaced by their Soundex codes and the side left
            // as Unknown.
            ReferenceSourceQuery query = new VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries.ReferenceSourceQuery(parameterSet.Clone(), sqlCommand, FeatureMatchTypes.Exact, PlaceTypes.City);

            query.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            query.Side = StreetSide.Unknown.ToString();
            query.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName);
            query.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City);
            return query;
        }
        #endregion Soundex

        #endregion
        #endregion Derived Implementations
    }
}
