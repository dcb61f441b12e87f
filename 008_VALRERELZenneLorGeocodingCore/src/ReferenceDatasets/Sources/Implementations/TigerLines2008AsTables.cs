/*
 * Turns street addresses into SQL Server queries against per-state street-segment tables, one
 * table per side of the street, and turns the returned rows back into one-sided street features.
 * The constructor builds three SELECT fragments once; every query builder joins the shared
 * fragment with the left or right fragment, so each result row carries both l- and r-prefixed
 * columns under the same names that the row readers look up. The expected order is
 * ValidateParameters, then BuildExactSoundexQueries, which returns a left and a right query, then
 * GetFeaturesFromRawDataRow for each returned row. That method calls
 * GetSingleSidedFeatureFromRawDataRow to build the segment, then applies the nearby-match,
 * numeric-name and alias steps. Street and place names are matched by Soundex codes from
 * ComputeEncodingOld, and house numbers by parity and by a from/to range test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using VALREREL.ZenneLor.AddressProcessing.Core.AddressNormalization.Implementations;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Factories;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Exceptions.Geocoding.Parameters;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.Common.GeographicObjects.Coordinates;
using VALREREL.ZenneLor.Common.Geometries;
using VALREREL.ZenneLor.Common.Geometries.Lines;
using VALREREL.ZenneLor.Common.Geometries.Points;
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
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.AbstractClasses.LineSources.TigerLineSources;
using VALREREL.ZenneLor.Geocoding.ReferenceData;

namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.Implementations
{
    /// <summary>
    /// Reference source for street-segment rows split into left-side and right-side tables per
    /// state. Each query targets one side, and each row yields one NickleStreet whose address
    /// ranges, ZIP and place names come from that side only. All failures while reading rows are
    /// stored on the returned objects rather than thrown, so callers must check the
    /// ExceptionOccurred flags.
    /// </summary>
    public class TigerLines2008AsTables : AbstractTigerLineSource
    {



        /// <summary>
        /// Always reports true; this class does not decide what a relaxed query looks like.
        /// </summary>
        public override bool IsRelaxable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// A new array is built on every get, listing five components. ValidateParameters is looser
        /// than this list: it accepts either a valid ZIP or a city with state, not both.
        /// </summary>
        public override AddressComponents[] RequiredAddressComponents
        {
            get
            {
                return new AddressComponents[] { AddressComponents.Number, AddressComponents.StreetName, AddressComponents.City, AddressComponents.State, AddressComponents.Zip };
            }
        }

        /// <summary>
        /// Shared leading part of every SELECT list: the feature id aliases plus the segment-level
        /// columns that do not depend on side. Filled once in the constructor and read by every
        /// query builder. Because it is a public field, any later change to it alters every query
        /// built afterwards.
        /// </summary>
        public string baseSelectClause = "";
        /// <summary>
        /// Column list for a left-side query: the real left columns under l-prefixed names,
        /// followed by empty-string placeholders for every r-prefixed name. It starts with a comma
        /// so it can be appended straight after baseSelectClause.
        /// </summary>
        public string baseSelectLeftClause = "";
        /// <summary>
        /// Mirror of the left fragment: the real right columns under r-prefixed names, then
        /// empty-string placeholders for every l-prefixed name. With both fragments defining both
        /// prefixes, GetFeaturesFromRawDataRow can read l and r columns from any row without a
        /// missing-column error.
        /// </summary>
        public string baseSelectRightClause = "";

        /// <summary>
        /// Sets the source metadata first and the three SELECT fragments last. IdFieldNamePrimary
        /// must already hold its value when baseSelectClause is assembled, because its text is
        /// copied into the fragment at that moment.
        /// </summary>
        public TigerLines2008AsTables(DataProviderType providerType, DatabaseType databaseType, string connectionString)
            : base(providerType, databaseType, connectionString)
        {
            // Copied onto every NickleReferenceFeature built in GetFeaturesFromRawDataRow.
            AddressComponent = AddressComponents.PostalCode;

            // Matches the NickleReferenceFeature and NickleStreet objects that the row readers
            // below create.
            ReferenceFeatureType = ReferenceFeatureType.Nickle;
            CoordinateUnits = new DecimalDegrees();
            SetReferenceSourceMetaData(ReferenceSourceType.Census2008TigerLines);
            // Registers the address-range interpolation method with this source as its argument.
            // This agrees with the AddressRangeInterpolation quality type set just below and with
            // the AddressRangeMajor and AddressRangeMinor values filled per row.
            InterpolationMethods.Add(new AddressRangeMethod(this));

            geocodeQualityType = GeocodeQualityType.AddressRangeInterpolation;
            FeatureMatchingGeographyType = FeatureMatchingGeographyType.StreetSegment;
            // Used as the featurePrimaryId alias in the SELECT list. GetFeaturesFromRawDataRow
            // reads it back under that alias as the feature's PrimaryId.
            IdFieldNamePrimary = "tlid";

            // Example start of the built text: "  select   tlid as featurePrimaryId,   tlid
            // ,fromLon ...". The comma after the id alias is what lets the next column follow it.
            baseSelectClause = "";
            baseSelectClause += "  select ";

            // The id column is selected under a fixed alias, so the row reader does not need to
            // know the real column name.
            baseSelectClause += "  " + IdFieldNamePrimary + " as featurePrimaryId, ";

            // The secondary id column is added only when IdFieldNameSecondary already has a value
            // at construction time. GetFeaturesFromRawDataRow reads featureSecondaryId under the
            // same test, so the two checks must stay in step, or the reader will ask for a column
            // the query never selected.
            if (!String.IsNullOrEmpty(IdFieldNameSecondary))
            {
                baseSelectClause += "  " + IdFieldNameSecondary + " as featureSecondaryId, ";

            }

            //edge level
            baseSelectClause += "  tlid ";
            // The two endpoint pairs become the straight Line geometry in
            // GetSingleSidedFeatureFromRawDataRow. The fuller shapes come from shapeGeog and
            // shapeGeom further down.
            baseSelectClause += "  ,fromLon ";
            baseSelectClause += "  ,fromLat ";
            baseSelectClause += "  ,toLon ";
            baseSelectClause += "  ,toLat ";
            // Read back as the feature's AliasFullName. The reader asks for edges_fullName, and
            // the DataRow lookup by name falls back to case-insensitive matching.
            baseSelectClause += "  ,edges_fullname ";
            baseSelectClause += "  ,fullName ";
            // The abbreviated name parts fill PreDirectional, PreType, PreQualifier, StreetName,
            // Suffix, PostDirectional and PostQualifier on the feature.
            baseSelectClause += "  ,preDirAbrv ";
            baseSelectClause += "  ,preTypAbrv ";
            baseSelectClause += "  ,preQualAbr ";
            baseSelectClause += "  ,name ";
            baseSelectClause += "  ,name_Soundex ";
            baseSelectClause += "  ,name_SoundexDM ";
            baseSelectClause += "  ,sufDirAbrv ";
            baseSelectClause += "  ,sufTypAbrv ";
            baseSelectClause += "  ,sufQualAbr ";
            // Spatial columns read only when not DBNull. Their values are cast to the SQL Server
            // spatial types.
            baseSelectClause += "  , shapeGeog ";
            baseSelectClause += "  , shapeGeom ";

            //left side
            baseSelectLeftClause = "";
            // Columns that are side-specific in the left table are selected under their own names.
            // The reader builds their names as the prefix "l" plus a fixed suffix, for example "l"
            // + "FromAdd_Number".
            baseSelectLeftClause += "  ,lFromAdd ";
            baseSelectLeftClause += "  ,lToAdd ";

            baseSelectLeftClause += "  ,lFromAdd_Number ";
            baseSelectLeftClause += "  ,lToAdd_Number ";
            baseSelectLeftClause += "  ,lFromAdd_Unit ";
            baseSelectLeftClause += "  ,lToAdd_Unit ";

            // Columns shared by name between sides, such as fromHn, get an l prefix through
            // aliases here. GetFeaturesFromRawDataRow uses lfromHN_Number and ltoHN_Number to
            // decide the side. Some aliases have no trailing space, but each next piece starts
            // with spaces, so the words stay apart.
            baseSelectLeftClause += "  ,fromHn as lFromHn ";
            baseSelectLeftClause += "  ,fromHN_Number as lfromHN_Number";
            baseSelectLeftClause += "  ,fromHN_Unit as lfromHN_Unit";

            baseSelectLeftClause += "  ,toHn as lToHn ";
            baseSelectLeftClause += "  ,toHN_Number as ltoHN_Number";
            baseSelectLeftClause += "  ,toHN_Unit as ltoHN_Unit";

            // ZIP, place, county, subdivision and census columns are aliased with the l prefix.
            // GetSingleSidedFeatureFromRawDataRow reads them back as sidePrefix plus the
            // unprefixed suffix, so these alias names are the contract between the two.
            baseSelectLeftClause += "  ,zip as lZip ";
            baseSelectLeftClause += "  ,plus4 as lZipPlus4 ";
            baseSelectLeftClause += "  ,placeFp00 as lplaceFp00 ";

            baseSelectLeftClause += "  ,placeName00 as lplaceName00 ";
            baseSelectLeftClause += "  ,placeName00_Soundex as lplaceName00_Soundex ";
            baseSelectLeftClause += "  ,placeName00_SoundexDM as lplaceName00_SoundexDM ";
            baseSelectLeftClause += "  ,conCtyFp00 as lconCtyFp00 ";
            baseSelectLeftClause += "  ,conCtyName00 as lconCtyName00 ";
            baseSelectLeftClause += "  ,conCtyName00_Soundex as lconCtyName00_Soundex ";
            baseSelectLeftClause += "  ,conCtyName00_SoundexDM as lconCtyName00_SoundexDM ";
            baseSelectLeftClause += "  ,subMcdFp00 as lsubMcdFp00 ";
            baseSelectLeftClause += "  ,subMcdName00 as lsubMcdName00 ";
            baseSelectLeftClause += "  ,subMcdName00_Soundex as lsubMcdName00_Soundex ";
            baseSelectLeftClause += "  ,subMcdName00_SoundexDM as lsubMcdName00_SoundexDM ";
            baseSelectLeftClause += "  ,couSubFp00 as lcouSubFp00 ";
            baseSelectLeftClause += "  ,couSubName00 as lcouSubName00 ";
            baseSelectLeftClause += "  ,couSubName00_Soundex as lcouSubName00_Soundex ";
            baseSelectLeftClause += "  ,couSubName00_SoundexDM as lcouSubName00_SoundexDM ";
            baseSelectLeftClause += "  ,countyFp00 as lcountyFp00 ";
            baseSelectLeftClause += "  ,countyName00 as lcountyName00 ";
            baseSelectLeftClause += "  ,countyName00_Soundex as lcountyName00_Soundex ";
            baseSelectLeftClause += "  ,countyName00_SoundexDM as lcountyName00_SoundexDM ";
            baseSelectLeftClause += "  ,stateFp00 as lstateFp00 ";
            baseSelectLeftClause += "  ,tractCe00 as ltractCe00 ";
            baseSelectLeftClause += "  ,blkGrpCe00 as lblkGrpCe00 ";
            baseSelectLeftClause += "  ,blockCe00 as lblockCe00 ";
            baseSelectLeftClause += "  ,suffix1Ce as lsuffix1Ce ";

            //BLANK RIGHT side
            baseSelectLeftClause += "  ,'' as rFromAdd ";
            // Every right-side name returns an empty string in a left query. Convert.ToString then
            // gives "" for rfromHN_Number and rtoHN_Number, which makes GetFeaturesFromRawDataRow
            // classify the row as left only. Together with the line above this lists the same r
            // names as the right fragment, so both queries return the same column names.
            baseSelectLeftClause += "  ,'' as rToAdd ";

            baseSelectLeftClause += "  ,'' as rFromAdd_Number ";
            baseSelectLeftClause += "  ,'' as rToAdd_Number ";
            baseSelectLeftClause += "  ,'' as rFromAdd_Unit ";
            baseSelectLeftClause += "  ,'' as rToAdd_Unit ";

            baseSelectLeftClause += "  ,'' as rFromHn ";
            baseSelectLeftClause += "  ,'' as rfromHN_Number";
            baseSelectLeftClause += "  ,'' as rfromHN_Unit";

            baseSelectLeftClause += "  ,'' as rToHn ";
            baseSelectLeftClause += "  ,'' as rtoHN_Number";
            baseSelectLeftClause += "  ,'' as rtoHN_Unit";



            baseSelectLeftClause += "  ,'' as rZip ";
            baseSelectLeftClause += "  ,'' as rZipPlus4 ";
            baseSelectLeftClause += "  ,'' as rplaceFp00 ";

            baseSelectLeftClause += "  ,'' as rplaceName00 ";
            baseSelectLeftClause += "  ,'' as rplaceName00_Soundex ";
            baseSelectLeftClause += "  ,'' as rplaceName00_SoundexDM ";
            baseSelectLeftClause += "  ,'' as rconCtyFp00 ";
            baseSelectLeftClause += "  ,'' as rconCtyName00 ";
            baseSelectLeftClause += "  ,'' as rconCtyName00_Soundex ";
            baseSelectLeftClause += "  ,'' as rconCtyName00_SoundexDM ";
            baseSelectLeftClause += "  ,'' as rsubMcdFp00 ";
            baseSelectLeftClause += "  ,'' as rsubMcdName00 ";
            baseSelectLeftClause += "  ,'' as rsubMcdName00_Soundex ";
            baseSelectLeftClause += "  ,'' as rsubMcdName00_SoundexDM ";
            baseSelectLeftClause += "  ,'' as rcouSubFp00 ";
            baseSelectLeftClause += "  ,'' as rcouSubName00 ";
            baseSelectLeftClause += "  ,'' as rcouSubName00_Soundex ";
            baseSelectLeftClause += "  ,'' as rcouSubName00_SoundexDM ";
            baseSelectLeftClause += "  ,'' as rcountyFp00 ";
            baseSelectLeftClause += "  ,'' as rcountyName00 ";
            baseSelectLeftClause += "  ,'' as rcountyName00_Soundex ";
            baseSelectLeftClause += "  ,'' as rcountyName00_SoundexDM ";
            baseSelectLeftClause += "  ,'' as rstateFp00 ";
            baseSelectLeftClause += "  ,'' as rtractCe00 ";
            baseSelectLeftClause += "  ,'' as rblkGrpCe00 ";
            baseSelectLeftClause += "  ,'' as rblockCe00 ";
            baseSelectLeftClause += "  ,'' as rsuffix1Ce ";


            //right side
            baseSelectRightClause = "";
            // Right-side columns under their own names. The reader asks for rFromAdd_Number while
            // this selects rFromAdd_number; the DataRow lookup by name matches them
            // case-insensitively.
            baseSelectRightClause += "  ,rFromAdd ";
            baseSelectRightClause += "  ,rToAdd ";
            baseSelectRightClause += "  ,rFromAdd_number ";
            baseSelectRightClause += "  ,rToAdd_number ";
            baseSelectRightClause += "  ,rFromAdd_unit ";
            baseSelectRightClause += "  ,rToAdd_unit ";

            // The shared fromHn and toHn columns get the r prefix here, so the right table's
            // house-number ranges reach rfromHN_Number and rtoHN_Number. Those two columns drive
            // the side decision in GetFeaturesFromRawDataRow.
            baseSelectRightClause += "  ,fromHn as rFromHn ";
            baseSelectRightClause += "  ,fromHN_Number as rfromHN_Number";
            baseSelectRightClause += "  ,fromHN_Unit as rfromHN_Unit";

            baseSelectRightClause += "  ,toHn as rToHn ";
            baseSelectRightClause += "  ,toHN_Number as rtoHN_Number";
            baseSelectRightClause += "  ,toHN_Unit as rtoHN_Unit";

            // Same place and census columns as the left fragment, now aliased with r.
            // GetSingleSidedFeatureFromRawDataRow reads them for StreetSide.Right.
            baseSelectRightClause += "  ,zip as rZip ";
            baseSelectRightClause += "  ,plus4 as rZipPlus4 ";
            baseSelectRightClause += "  ,placeFp00 as rplaceFp00 ";
            baseSelectRightClause += "  ,placeName00 as rplaceName00 ";
            baseSelectRightClause += "  ,placeName00_Soundex as rplaceName00_Soundex ";
            baseSelectRightClause += "  ,placeName00_SoundexDM as rplaceName00_SoundexDM ";
            baseSelectRightClause += "  ,conCtyFp00 as rconCtyFp00 ";
            baseSelectRightClause += "  ,conCtyName00 as rconCtyName00 ";
            baseSelectRightClause += "  ,conCtyName00_Soundex as rconCtyName00_Soundex ";
            baseSelectRightClause += "  ,conCtyName00_SoundexDM as rconCtyName00_SoundexDM ";
            baseSelectRightClause += "  ,subMcdFp00 as rsubMcdFp00 ";
            baseSelectRightClause += "  ,subMcdName00 as rsubMcdName00 ";
            baseSelectRightClause += "  ,subMcdName00_Soundex as rsubMcdName00_Soundex ";
            baseSelectRightClause += "  ,subMcdName00_SoundexDM as rsubMcdName00_SoundexDM ";
            baseSelectRightClause += "  ,couSubFp00 as rcouSubFp00 ";
            baseSelectRightClause += "  ,couSubName00 as rcouSubName00 ";
            baseSelectRightClause += "  ,couSubName00_Soundex as rcouSubName00_Soundex ";
            baseSelectRightClause += "  ,couSubName00_SoundexDM as rcouSubName00_SoundexDM ";
            baseSelectRightClause += "  ,countyFp00 as rcountyFp00 ";
            baseSelectRightClause += "  ,countyName00 as rcountyName00 ";
            baseSelectRightClause += "  ,countyName00_Soundex as rcountyName00_Soundex ";
            baseSelectRightClause += "  ,countyName00_SoundexDM as rcountyName00_SoundexDM ";
            baseSelectRightClause += "  ,stateFp00 as rstateFp00 ";
            baseSelectRightClause += "  ,tractCe00 as rtractCe00 ";
            baseSelectRightClause += "  ,blkGrpCe00 as rblkGrpCe00 ";
            baseSelectRightClause += "  ,blockCe00 as rblockCe00 ";
            baseSelectRightClause += "  ,suffix1Ce as rsuffix1Ce ";

            //BLANK LEFT side
            baseSelectRightClause += "  ,'' as lFromAdd ";
            // Empty-string placeholders for every l-prefixed name. In a right query the l
            // house-number columns are therefore empty, so GetFeaturesFromRawDataRow sets isLeft
            // to false.
            baseSelectRightClause += "  ,'' as lToAdd ";
            baseSelectRightClause += "  ,'' as lFromAdd_number ";
            baseSelectRightClause += "  ,'' as lToAdd_number ";
            baseSelectRightClause += "  ,'' as lFromAdd_unit ";
            baseSelectRightClause += "  ,'' as lToAdd_unit ";

            baseSelectRightClause += "  ,'' as lFromHn ";
            baseSelectRightClause += "  ,'' as lfromHN_Number";
            baseSelectRightClause += "  ,'' as lfromHN_Unit";

            baseSelectRightClause += "  ,'' as lToHn ";
            baseSelectRightClause += "  ,'' as ltoHN_Number";
            baseSelectRightClause += "  ,'' as ltoHN_Unit";

            baseSelectRightClause += "  ,'' as lZip ";
            baseSelectRightClause += "  ,'' as lZipPlus4 ";
            baseSelectRightClause += "  ,'' as lplaceFp00 ";
            baseSelectRightClause += "  ,'' as lplaceName00 ";
            baseSelectRightClause += "  ,'' as lplaceName00_Soundex ";
            baseSelectRightClause += "  ,'' as lplaceName00_SoundexDM ";
            baseSelectRightClause += "  ,'' as lconCtyFp00 ";
            baseSelectRightClause += "  ,'' as lconCtyName00 ";
            baseSelectRightClause += "  ,'' as lconCtyName00_Soundex ";
            baseSelectRightClause += "  ,'' as lconCtyName00_SoundexDM ";
            baseSelectRightClause += "  ,'' as lsubMcdFp00 ";
            baseSelectRightClause += "  ,'' as lsubMcdName00 ";
            baseSelectRightClause += "  ,'' as lsubMcdName00_Soundex ";
            baseSelectRightClause += "  ,'' as lsubMcdName00_SoundexDM ";
            baseSelectRightClause += "  ,'' as lcouSubFp00 ";
            baseSelectRightClause += "  ,'' as lcouSubName00 ";
            baseSelectRightClause += "  ,'' as lcouSubName00_Soundex ";
            baseSelectRightClause += "  ,'' as lcouSubName00_SoundexDM ";
            baseSelectRightClause += "  ,'' as lcountyFp00 ";
            baseSelectRightClause += "  ,'' as lcountyName00 ";
            baseSelectRightClause += "  ,'' as lcountyName00_Soundex ";
            baseSelectRightClause += "  ,'' as lcountyName00_SoundexDM ";
            baseSelectRightClause += "  ,'' as lstateFp00 ";
            baseSelectRightClause += "  ,'' as ltractCe00 ";
            baseSelectRightClause += "  ,'' as lblkGrpCe00 ";
            baseSelectRightClause += "  ,'' as lblockCe00 ";
            baseSelectRightClause += "  ,'' as lsuffix1Ce ";

        }


        #region abstract class implementation

        /// <summary>
        /// Converts one result row into a ReferenceFeatureSet holding exactly one
        /// NickleReferenceFeature, whether or not an error occurs. Steps run in order: read ids,
        /// decide the side, build the one-sided street, check nearby-match distance, compare
        /// numeric street names, then parse the alias. A thrown exception skips the remaining steps
        /// and is stored on both the feature and the set.
        /// </summary>
        public override ReferenceFeatureSet GetFeaturesFromRawDataRow(ParameterSet parameterSet, StreetAddress address, DataRow dr)
        {
            ReferenceFeatureSet referenceFeatureSet = new ReferenceFeatureSet();
            // Paired start and end stamps are set around each phase below. When an exception skips
            // a phase, that phase keeps no end stamp, but the overall end stamp at the bottom is
            // still written.
            referenceFeatureSet.TimeStartGetFeaturesFromDataRow = DateTime.Now;
            NickleReferenceFeature referenceFeature = new NickleReferenceFeature();

            try
            {
                referenceFeature.AddressComponent = AddressComponent;
                // The alias comes from baseSelectClause, so this works for any primary id column
                // name.
                referenceFeature.PrimaryId = Convert.ToString(dr["featurePrimaryId"]);

                if (!String.IsNullOrEmpty(IdFieldNameSecondary))
                {
                    referenceFeature.SecondaryId = Convert.ToString(dr["featureSecondaryId"]);
                }

                String lFromAdd = Convert.ToString(dr["lFromAdd"]);
                String rFromAdd = Convert.ToString(dr["rFromAdd"]);
                String lToAdd = Convert.ToString(dr["lToAdd"]);
                String rToAdd = Convert.ToString(dr["rToAdd"]);

                // Both prefixes are readable from any row because each side fragment defines the
                // other side's names as empty strings. DBNull also converts to "", so a missing
                // house number reads as empty here.
                String rfromHnNumber = Convert.ToString(dr["rfromHN_Number"]);
                String lfromHnNumber = Convert.ToString(dr["lfromHN_Number"]);
                String rtoHnNumber = Convert.ToString(dr["rToHN_Number"]);
                String ltoHnNumber = Convert.ToString(dr["lToHN_Number"]);

                bool isLeft = false;
                bool isRight = false;

                // A side counts as present only when both its from and to house numbers are
                // non-empty. Example: a row from a left query with lfromHN_Number "100",
                // ltoHN_Number "198" and both r values "" gives isLeft true and isRight false.
                if (!string.IsNullOrEmpty(lfromHnNumber) && !string.IsNullOrEmpty(ltoHnNumber))
                {
                    isLeft = true;
                }

                if (!string.IsNullOrEmpty(rfromHnNumber) && !string.IsNullOrEmpty(rtoHnNumber))
                {
                    isRight = true;
                }


                IStreetAddressableGeographicFeature streetAddressableGeographicFeature = null;

                // Rows with both sides filled or with neither are rejected by throwing. The catch
                // below turns this into ExceptionOccurred on the feature and the set instead of
                // stopping the caller.
                if (isLeft)
                {
                    if (isRight)
                    {
                        throw new Exception("Address matches features on left and right side of street");
                    }
                }
                if (!isLeft && !isRight)
                {
                    throw new Exception("Address does not matche features on either the left or right side of street");
                }


                referenceFeatureSet.TimeStartGetFeatureFromDataRow = DateTime.Now;
                // Only the detected side is read, so the feature holds the ranges, ZIP and places
                // of that one side of the segment.
                if (isLeft)
                {
                    streetAddressableGeographicFeature = GetSingleSidedFeatureFromRawDataRow(address, dr, StreetSide.Left);
                }
                else if (isRight)
                {

                    streetAddressableGeographicFeature = GetSingleSidedFeatureFromRawDataRow(address, dr, StreetSide.Right);
                }
                else
                {
                    throw new Exception("Address is neither left or right side");

                }

                referenceFeatureSet.TimeEndGetFeatureFromDataRow = DateTime.Now;



                // The street is attached before the checks below, because the numeric and alias
                // steps read it through this feature.
                referenceFeature.StreetAddressableGeographicFeature = streetAddressableGeographicFeature;

                // The candidate flag is decided here. With nearby matches off, any row that got
                // this far is valid. With them on, validity depends on the block distance from the
                // input number.
                if (parameterSet.GeocoderConfiguration.FeatureMatchingConfiguration.ShouldAllowNearbyMatches)
                {

                    referenceFeatureSet.TimeStartCalculatingMinBlocksAway = DateTime.Now;
                    // Exact type comparison, so subclasses of NickleStreet would not qualify.
                    // GetSingleSidedFeatureFromRawDataRow constructs a NickleStreet, so its result
                    // passes this test.
                    if (streetAddressableGeographicFeature.GetType() == typeof(NickleStreet))
                    {
                        double geocodingMatchIncrement = 200;
                        // The increment value 200 is passed to GetMinBlocksAway unchanged; the
                        // distance is computed there.
                        double blocksAway = ((NickleStreet)streetAddressableGeographicFeature).GetMinBlocksAway(address, geocodingMatchIncrement);
                        // Strict comparison. With MaxBlocksAway 3, a distance of 2 makes the
                        // feature valid, while a distance of exactly 3 leaves IsValidCandidate as
                        // it was.
                        if (blocksAway < parameterSet.GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme.MaxBlocksAway)
                        {
                            referenceFeature.IsValidCandidate = true;
                        }
                    }
                    referenceFeatureSet.TimeEndCalculatingMinBlocksAway = DateTime.Now;

                }
                else
                {
                    referenceFeature.IsValidCandidate = true;
                }

                referenceFeatureSet.TimeStartNumericChecking = DateTime.Now;
                if (referenceFeature.IsValidCandidate)
                {
                    //make sure numbers in the street name are exact
                    if ((NumericStringManager.IsSomeFormOfNumericValue(address.StreetName)) || (NumericStringManager.IsSomeFormOfNumericValue(streetAddressableGeographicFeature.StreetName)))
                    {
                        // Outcomes: if both names count as numeric and AreEquivalentNumericValues
                        // says they differ, the candidate is dropped. If only one of the two names
                        // is numeric, or neither is, the flag stays as it was. Only valid
                        // candidates are checked.
                        if ((NumericStringManager.IsSomeFormOfNumericValue(address.StreetName)) && (NumericStringManager.IsSomeFormOfNumericValue(streetAddressableGeographicFeature.StreetName)))
                        {
                            if (!NumericStringManager.AreEquivalentNumericValues(address.StreetName, streetAddressableGeographicFeature.StreetName))
                            {
                                referenceFeature.IsValidCandidate = false;
                            }
                        }
                    }
                }
                referenceFeatureSet.TimeEndNumericChecking = DateTime.Now;

                // The alias stamps are set even when the condition below skips parsing.
                referenceFeatureSet.TimeStartAliasAddressParsing = DateTime.Now;

                // The alias full name is put in place of the street in the input address and
                // normalized again, so the alias pieces come out in the same parsed form as the
                // address. This runs only for valid candidates that have an alias, when aliases
                // are turned on.
                if ((referenceFeature.IsValidCandidate) && (parameterSet.GeocoderConfiguration.FeatureMatchingConfiguration.ShouldUseStreetFullnameAlias) && (!String.IsNullOrEmpty(referenceFeature.StreetAddressableGeographicFeature.AliasFullName)))
                {
                    // A new normalizer is built per call, using the configured version and this
                    // source's AddressFormatType, so the alias is parsed the same way as the input
                    // address.
                    AddressNormalizer addressNormalizer = new AddressNormalizer(AddressParserType.VALREREL, parameterSet.GeocoderConfiguration.Version, AddressFormatType);
                    // Example: number "123", alias "N MAIN ST", empty suite type and number give
                    // "123 N MAIN ST  ". The trailing spaces come from the empty suite parts.
                    // City, state and ZIP come from the input address, not from the row.
                    String fullAddress = address.Number + " " + referenceFeature.StreetAddressableGeographicFeature.AliasFullName + " " + address.SuiteType + " " + address.SuiteNumber;
                    StreetAddress normalizedAliasAddress = addressNormalizer.NormalizeStreetAddress(fullAddress, address.City, address.State, address.ZIP);

                    // Each parsed part is copied into its matching Alias field, overwriting
                    // whatever those fields held before. The suite parts copied here come from the
                    // input address's own suite, re-parsed.
                    referenceFeature.StreetAddressableGeographicFeature.AliasName = normalizedAliasAddress.StreetName;
                    referenceFeature.StreetAddressableGeographicFeature.AliasPostArticle = normalizedAliasAddress.PostArticle;
                    referenceFeature.StreetAddressableGeographicFeature.AliasPostDirectional = normalizedAliasAddress.PostDirectional;
                    referenceFeature.StreetAddressableGeographicFeature.AliasPostQualifier = normalizedAliasAddress.PostQualifier;
                    referenceFeature.StreetAddressableGeographicFeature.AliasPreArticle = normalizedAliasAddress.PreArticle;
                    referenceFeature.StreetAddressableGeographicFeature.AliasPreDirectional = normalizedAliasAddress.PreDirectional;
                    referenceFeature.StreetAddressableGeographicFeature.AliasPreQualifier = normalizedAliasAddress.PreQualifier;
                    referenceFeature.StreetAddressableGeographicFeature.AliasPreType = normalizedAliasAddress.PreType;
                    referenceFeature.StreetAddressableGeographicFeature.AliasSuffix = normalizedAliasAddress.Suffix;
                    referenceFeature.StreetAddressableGeographicFeature.AliasSuiteType = normalizedAliasAddress.SuiteType;
                    referenceFeature.StreetAddressableGeographicFeature.AliasSuiteNumber = normalizedAliasAddress.SuiteNumber;

                }
                referenceFeatureSet.TimeEndAliasAddressParsing = DateTime.Now;

            }
            catch (Exception e)
            {
                referenceFeature.Exception = e;
                referenceFeature.ExceptionOccurred = true;
                referenceFeature.Error = e.Message;

                referenceFeatureSet.Exception = e;
                referenceFeatureSet.ExceptionOccurred = true;
                referenceFeatureSet.Error = e.Message;

            }



            // Added on every path, so the set always holds exactly one feature.
            referenceFeatureSet.ReferenceFeatures.Add(referenceFeature);

            referenceFeatureSet.TimeEndGetFeaturesFromDataRow = DateTime.Now;



            return referenceFeatureSet;

        }


        /// <summary>
        /// Builds one NickleStreet for the given side from a row whose columns follow the SELECT
        /// fragments. Segment-level fields use fixed names, and side fields use "l" or "r" plus a
        /// fixed suffix. Errors such as a DBNull coordinate, an unknown side or a failed cast are
        /// caught and stored on the feature, which is still returned, so callers must check
        /// ExceptionOccurred.
        /// </summary>
        public IStreetAddressableGeographicFeature GetSingleSidedFeatureFromRawDataRow(StreetAddress address, DataRow dr, StreetSide side)
        {
            NickleStreet feature = new NickleStreet();

            try
            {
                // State comes from the input address rather than from the row; the country is
                // fixed to "US".
                feature.State = address.State;
                feature.Country = "US";

                feature.StreetSide = side;



                double fromlat = Convert.ToDouble(dr["fromlat"]);
                double fromlon = Convert.ToDouble(dr["fromlon"]);
                double tolat = Convert.ToDouble(dr["tolat"]);
                double tolon = Convert.ToDouble(dr["tolon"]);
                // Points take longitude first, as x, and latitude second, as y. The segment
                // geometry is the straight line between the two endpoints, in the decimal-degree
                // units set in the constructor.
                Point point1 = new Point(fromlon, fromlat);
                Point point2 = new Point(tolon, tolat);
                feature.Geometry = new Line(point1, point2);
                feature.Geometry.CoordinateUnits = CoordinateUnits;

                // Each abbreviated name part goes to its own feature field. Note that Suffix takes
                // the suffix type and PostDirectional takes the suffix direction.
                feature.StreetId = Convert.ToString(dr["tlid"]);
                feature.FullName = Convert.ToString(dr["fullName"]);
                feature.PreDirectional = Convert.ToString(dr["preDirAbrv"]);
                feature.PreType = Convert.ToString(dr["preTypAbrv"]);
                feature.PreQualifier = Convert.ToString(dr["preQualAbr"]);
                feature.StreetName = Convert.ToString(dr["name"]);
                feature.Suffix = Convert.ToString(dr["sufTypAbrv"]);
                feature.PostDirectional = Convert.ToString(dr["sufDirAbrv"]);
                feature.PostQualifier = Convert.ToString(dr["sufQualAbr"]);

                // The edges_fullname column becomes the alias. GetFeaturesFromRawDataRow parses it
                // only when aliases are enabled and the value is non-empty.
                feature.AliasFullName = Convert.ToString(dr["edges_fullName"]);

                // The geography is assigned only when the column is not DBNull. Its SRID is copied
                // only when the geography value itself is not null, because STSrid is read through
                // .Value.
                if (DBNull.Value != dr["shapeGeog"])
                {
                    feature.Geometry.SqlGeography = (Microsoft.SqlServer.Types.SqlGeography)dr["shapeGeog"];
                    if (!feature.Geometry.SqlGeography.IsNull)
                    {
                        feature.Geometry.SRID = feature.Geometry.SqlGeography.STSrid.Value;
                    }
                }
                // The planar geometry is stored alongside the geography, without an SRID being set
                // from it here.
                if (DBNull.Value != dr["shapeGeom"])
                {
                    feature.Geometry.SqlGeometry = (Microsoft.SqlServer.Types.SqlGeometry)dr["shapeGeom"];
                }





                // The prefix picks which half of the row to read. Any side other than Left or
                // Right throws, and the catch below records the error.
                String sidePrefix = "";
                if (side == StreetSide.Left)
                {
                    sidePrefix = "l";
                }
                else if (side == StreetSide.Right)
                {
                    sidePrefix = "r";
                }
                else
                {
                    throw new Exception("Street is neither a left or right side: " + side);
                }

                // Names such as "lFromAdd_Number" must match the aliases in the SELECT fragments.
                // Case differences, as with the right fragment's "rFromAdd_number", are tolerated
                // by the DataRow lookup.
                String fromAdd_number = Convert.ToString(dr[sidePrefix + "FromAdd_Number"]);
                String toAdd_number = Convert.ToString(dr[sidePrefix + "ToAdd_Number"]);
                String fromAdd_unit = Convert.ToString(dr[sidePrefix + "FromAdd_Unit"]);
                String toAdd_unit = Convert.ToString(dr[sidePrefix + "ToAdd_Unit"]);

                String fromhn_number = Convert.ToString(dr[sidePrefix + "fromHN_Number"]);
                String tohn_number = Convert.ToString(dr[sidePrefix + "toHN_Number"]);
                String fromhn_unit = Convert.ToString(dr[sidePrefix + "fromHN_Unit"]);
                String tohn_unit = Convert.ToString(dr[sidePrefix + "ToHN_Unit"]);

                // The major range holds the number parts and the minor range holds the unit parts
                // of the side's from and to addresses.
                feature.AddressRangeMajor = new AddressRange(fromAdd_number, toAdd_number);
                feature.AddressRangeMinor = new AddressRange(fromAdd_unit, toAdd_unit);

                // A second house-number range is added only when both HN numbers are present and
                // at least one differs from its FromAdd/ToAdd counterpart, compared
                // case-insensitively. Example: numbers 100–198 and HN 100–198 add nothing, while
                // HN 101–199 sets the house-number ranges and calls CreateSuperAddressRange.
                if (!string.IsNullOrEmpty(fromhn_number) && !string.IsNullOrEmpty(tohn_number))
                {
                    if (string.Compare(fromAdd_number, fromhn_number, true) != 0 || string.Compare(toAdd_number, tohn_number, true) != 0)
                    {
                        feature.AddressRangeHouseNumberRangeMajor = new AddressRange(fromhn_number, tohn_number);
                        feature.AddressRangeHouseNumberRangeMinor = new AddressRange(fromhn_unit, tohn_unit);
                        feature.CreateSuperAddressRange();
                    }
                }

                // With the prefix "l" these read lZip, lZipPlus4, lplaceFp00 and so on; with "r",
                // the r columns. Place codes and names land in paired Code and name fields.
                feature.ZIP = Convert.ToString(dr[sidePrefix + "Zip"]);
                feature.ZIPPlus4 = Convert.ToString(dr[sidePrefix + "ZipPlus4"]);
                feature.CityCode = Convert.ToString(dr[sidePrefix + "placeFp00"]);

                feature.City = Convert.ToString(dr[sidePrefix + "placeName00"]);

                feature.ConsolidatedCityCode = Convert.ToString(dr[sidePrefix + "conCtyFp00"]);
                feature.ConsolidatedCity = Convert.ToString(dr[sidePrefix + "conCtyName00"]);

                feature.MinorCivilDivisionCode = Convert.ToString(dr[sidePrefix + "subMcdFp00"]);
                feature.MinorCivilDivision = Convert.ToString(dr[sidePrefix + "subMcdName00"]);

                feature.CountySubregionCode = Convert.ToString(dr[sidePrefix + "couSubFp00"]);
                feature.CountySubregion = Convert.ToString(dr[sidePrefix + "couSubName00"]);

                feature.CountyCode = Convert.ToString(dr[sidePrefix + "countyFp00"]);
                feature.County = Convert.ToString(dr[sidePrefix + "countyName00"]);

                // Census geography codes are copied as strings, just as they come from the row.
                feature.CensusBlockGroup = Convert.ToString(dr[sidePrefix + "blkGrpCe00"]);
                feature.CensusBlock = Convert.ToString(dr[sidePrefix + "blockCe00"]);
                feature.CensusTract = Convert.ToString(dr[sidePrefix + "tractCe00"]);

                //finally feature type
                double numberOfLanes = Lanes.FromTIGERRoadClass(feature.LaneCategoryStr);

                // Any positive lane count from FromTIGERRoadClass is used as is; zero or a
                // negative result becomes 1. Example: 0 gives 1 lane, and 2 stays 2.
                if (numberOfLanes > 0)
                {
                    feature.NumberOfLanes = numberOfLanes;
                }
                else
                {
                    feature.NumberOfLanes = 1;
                }

            }
            catch (Exception e)
            {
                feature.Exception = e;
                feature.ExceptionOccurred = true;
                feature.Error = e.Message;
            }

            return feature;

        }



        #endregion abstract class implementation

        #region Query Validate

        /// <summary>
        /// Checks that the address has what the query builders need: a valid state, a valid ZIP or
        /// a city with state, a street name and a number. With shouldThrowException true, the first
        /// failed check throws a RequiredParameterException prefixed with Name. With it false,
        /// every check runs and the method returns false if any fails.
        /// </summary>
        public override bool ValidateParameters(StreetAddress streetAddress, bool shouldThrowException)
        {
            bool ret = true;

            // Checks read the wrapped address, which supplies HasState, HasValidZIP and
            // HasCityState.
            ValidateableStreetAddress validateableStreetAddress = ValidateableStreetAddress.FromStreetAddress(streetAddress);

            // A missing state and an invalid state are exclusive branches, so at most one state
            // error is reported. The query builders put the state into the table name, so this
            // check guards the FROM clause.
            if (!validateableStreetAddress.HasState)
            {
                ret = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": state is required");
                }
            }
            else if (!StateUtils.isState(validateableStreetAddress.State))
            {
                ret = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": valid state is required");
                }
            }

            // Passes if either a valid ZIP or city and state are present. Example: a city with a
            // valid state and no ZIP passes; a missing ZIP with no city fails.
            if ((!validateableStreetAddress.HasValidZIP) && (!validateableStreetAddress.HasCityState))
            {
                ret = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": Either city and state or zip code are required");
                }
            }
            // A street name is required because every query filters on the Soundex of the street
            // name.
            if ((string.IsNullOrEmpty(validateableStreetAddress.StreetName)))
            {
                ret = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": Street name is required");
                }
            }

            // A number is required because most builders compare it with the house-number ranges
            // and use its parity.
            if ((string.IsNullOrEmpty(validateableStreetAddress.Number)))
            {
                ret = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": Street number is required");
                }
            }


            return ret;


        }

        #endregion Query Validate

        #region Street Query Building

        /// <summary>
        /// Always returns two queries, one for the Left table and one for the Right table, each
        /// given its own clone of the parameter set. When the parameter set allows nearby matches,
        /// the variant without house-number filters is used, so segments anywhere on the street are
        /// returned and GetFeaturesFromRawDataRow later judges their block distance.
        /// </summary>
        public override ReferenceSourceQuery[] BuildExactSoundexQueries(ParameterSet parameterSet)
        {
            List<ReferenceSourceQuery> referenceSourceQueries = new List<ReferenceSourceQuery>();

            if (parameterSet.ShouldAllowNearbyMatches)
            {
                // The side string is used both to pick the SELECT fragment and as the table-name
                // suffix, so "Left" and "Right" must match the table names.
                referenceSourceQueries.Add(BuildExactSoundexQueryAllPlacesTogetherNoNumbers(parameterSet.Clone(), "Left", PlaceTypes.City));
                referenceSourceQueries.Add(BuildExactSoundexQueryAllPlacesTogetherNoNumbers(parameterSet.Clone(), "Right", PlaceTypes.City));
            }
            else
            {
                referenceSourceQueries.Add(BuildExactSoundexQueryAllPlacesTogether(parameterSet.Clone(), "Left", PlaceTypes.City));
                referenceSourceQueries.Add(BuildExactSoundexQueryAllPlacesTogether(parameterSet.Clone(), "Right", PlaceTypes.City));
            }
            return referenceSourceQueries.ToArray();

        }


        /// <summary>
        /// Builds one side's query matching the street name's Soundex, and its alternate forms,
        /// within the input's three-digit ZIP prefix or any of five place-name Soundex columns. No
        /// house-number parity or range is tested. The SQL alternates and the parameters added
        /// below are chosen by the same branch order, so each placeholder in the text has a
        /// parameter.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQueryAllPlacesTogetherNoNumbers(ParameterSet parameterSet, String side, PlaceTypes placeType)
        {
            string st = null;
            ValidateableStreetAddress validateableStreetAddress = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);


            // All SQL is built only when a state is present, since the state names the table;
            // ValidateParameters requires one.
            if (!String.IsNullOrEmpty(validateableStreetAddress.State))
            {
                String select = "";
                String from = "";
                String where = "";

                select += baseSelectClause;

                // Case-insensitive, so "left", "Left" and "LEFT" all pick the left fragment.
                if (string.Compare(side, "left", true) == 0)
                {
                    select += baseSelectLeftClause;
                }

                if (string.Compare(side, "right", true) == 0)
                {
                    select += baseSelectRightClause;
                }

                from += "  from ";
                // Example: database "geo", state "CA", side "Left" give "[geo].[dbo].[CA_Left]".
                // Any "]" in the state is doubled so it cannot end the bracketed name early.
                from += "[" + QueryManager.Connection.Database + "].[dbo].[" + validateableStreetAddress.State.Replace("]", "]]") + "_" + side + "] ";

                where += "  where ";
                where += "\t\t\t( ";
                where += "\t\t\tName_Soundex=@param1 ";

                // Only the first true test adds alternates, in this order: pre-type, numeric
                // abbreviation, number words, plain number. The plain-number branch adds both
                // @param12 and @param13. The parameter code below uses the same order, which must
                // be kept.
                if (!string.IsNullOrEmpty(parameterSet.StreetAddress.PreType))
                {
                    where += "\t\t\tOR ";
                    where += "\t\t\tName_Soundex=@param12 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    where += "\t\t\tOR ";
                    where += "\t\t\tName_Soundex=@param12 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    where += "\t\t\tOR ";
                    where += "\t\t\tName_Soundex=@param13 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumber)
                {
                    where += "\t\t\tOR ";
                    where += "\t\t\tName_Soundex=@param12 ";
                    where += "\t\t\tOR ";
                    where += "\t\t\tName_Soundex=@param13 ";
                }

                where += "\t\t\t) ";
                where += "\t\tand  ";
                where += "\t\t(  ";

                // Uses LIKE, paired with the three-character prefix built below, so neighbouring
                // ZIPs that share a prefix also match.
                if (!string.IsNullOrEmpty(validateableStreetAddress.ZIP))
                {
                    where += "\t\t    zip like @param2";
                    // OR is added only when a city test follows, so a ZIP-only group stays well
                    // formed.
                    if (!String.IsNullOrEmpty(validateableStreetAddress.City))
                    {
                        where += "\t\t    OR ";
                    }
                }

                // The same city Soundex is compared with five place columns, so a match on any
                // place kind counts. Each column gets its own placeholder, @param3 to @param7.
                if (!String.IsNullOrEmpty(validateableStreetAddress.City))
                {
                    where += "\t\t    placeName00_Soundex=@param3 ";
                    where += "          OR ";
                    where += "\t\t    conCtyName00_Soundex=@param4 ";
                    where += "          OR ";
                    where += "\t\t    subMcdName00_Soundex=@param5 ";
                    where += "          OR ";
                    where += "\t\t    couSubName00_Soundex=@param6 ";
                    where += "          OR ";
                    where += "\t\t    countyName00_Soundex=@param7 ";
                }

                where += "\t\t)  ";


                // Tabs and newlines become spaces, so the command text is a single line.
                st = select + from + where;
                st = st.Replace("\t", " ");
                st = st.Replace("\n", " ");

            }

            // The ZIP prefix keeps at most three characters. Example: "90089" becomes "900", and
            // at the line below "900%", which LIKE matches against any ZIP starting with 900. A
            // ZIP of three characters or fewer is used whole.
            string zip = "";
            if (!string.IsNullOrEmpty(validateableStreetAddress.ZIP))
            {
                if (validateableStreetAddress.ZIP.Length > 3)
                {
                    zip = validateableStreetAddress.ZIP.Substring(0, 3);
                }
                else
                {
                    zip = validateableStreetAddress.ZIP;
                }
            }
            // The command has no connection here; only its text and parameters are set.
            SqlCommand cmd = new SqlCommand(st);
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName)));
            if (!string.IsNullOrEmpty(validateableStreetAddress.ZIP))
            {
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, zip + "%"));
            }
            // One parameter per city placeholder, each carrying the same Soundex code of the city.
            if (!String.IsNullOrEmpty(validateableStreetAddress.City))
            {
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            }

            // Mirrors the SQL alternate branches in the same order. With a pre-type, @param12 is
            // the Soundex of pre-type plus name, for example "AVE" + " " + "B".
            if (!string.IsNullOrEmpty(parameterSet.StreetAddress.PreType))
            {
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar,
                    VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.PreType + " " + parameterSet.StreetAddress.StreetName)));
            }
            else if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
            {
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar,
                    VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true))));
            }
            else if (parameterSet.StreetAddress.NameIsNumberWords)
            {
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", SqlDbType.VarChar,
                    VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName))));
            }
            else if (parameterSet.StreetAddress.NameIsNumber)
            {
                // For a plain number, @param12 holds the Soundex of the number spelled in words
                // and @param13 the Soundex of the number with its ordinal suffix appended.
                // Convert.ToInt32 throws if the name does not parse as an Int32.
                string wordVersion = NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true);
                string wordVersionSoundex = VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(wordVersion);
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar, wordVersionSoundex));

                int intValue = Convert.ToInt32(parameterSet.StreetAddress.StreetName);
                string abbreviationSuffix = NumberUtils.getNumericAbbreviationSuffixForNumber(intValue);
                string abbrevationVersionSoundex = VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName + abbreviationSuffix);
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", SqlDbType.VarChar, abbrevationVersionSoundex));
            }

            // The query is marked Exact with place type Unknown whatever placeType was passed, and
            // it receives another fresh clone of the parameter set.
            ReferenceSourceQuery referenceSourceQuery = new ReferenceSourceQuery(parameterSet.Clone(), cmd, FeatureMatchTypes.Exact, PlaceTypes.Unknown);
            // The attempted address is a clone whose street name and city are replaced by their
            // Soundex codes, recording the values this query actually matched on.
            referenceSourceQuery.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            referenceSourceQuery.Side = side;
            referenceSourceQuery.AttemptedStreetAddress.StreetName = VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName);
            referenceSourceQuery.AttemptedStreetAddress.City = VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City);
            return referenceSourceQuery;

        }




        /// <summary>
        /// Builds one side's query with the exact ZIP or any of five place-name Soundex columns,
        /// plus house-number parity and a range test in both orders. Name alternates add SAINT
        /// handling and extra number forms compared with the no-numbers variant. The SQL text
        /// branches and parameter branches follow the same order and must stay aligned.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQueryAllPlacesTogether(ParameterSet parameterSet, String side, PlaceTypes placeType)
        {
            string st = null;
            ValidateableStreetAddress validateableStreetAddress = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);


            if (!String.IsNullOrEmpty(validateableStreetAddress.State))
            {
                // Parity of the input number chooses the fromHn_Number_Even value. Example: 123 %
                // 2 = 1, which is odd, so the filter uses 0; 124 gives remainder 0, which is even,
                // so it uses 1. A negative odd number gives remainder -1, which Convert.ToBoolean
                // also treats as odd.
                int remainder = validateableStreetAddress.NumberInt % 2;
                bool isOdd = Convert.ToBoolean(remainder);
                bool isEven = !isOdd;

                String select = "";
                String from = "";
                String where = "";

                select += baseSelectClause;

                if (string.Compare(side, "left", true) == 0)
                {
                    select += baseSelectLeftClause;
                }

                if (string.Compare(side, "right", true) == 0)
                {
                    select += baseSelectRightClause;
                }

                from += "  from ";
                // Same table naming as the other builders: database, dbo schema, then state plus
                // "_" plus side, with "]" doubled.
                from += "[" + QueryManager.Connection.Database + "].[dbo].[" + validateableStreetAddress.State.Replace("]", "]]") + "_" + side + "] ";

                where += "  where ";
                where += "\t\t\t( ";
                where += "\t\t\tName_Soundex=@param1 ";

                // Precedence: pre-type, then names starting with SAINT, then numeric abbreviation
                // (two alternates), number words (two) and plain number (three). Only the first
                // match applies, and the parameter branches below use the same order.
                if (!string.IsNullOrEmpty(parameterSet.StreetAddress.PreType))
                {
                    where += "\t\t\tOR ";
                    where += "\t\t\tName_Soundex=@param12 ";
                }
                else if (parameterSet.StreetAddress.StreetName.ToUpper().StartsWith("SAINT"))
                {
                    where += "\t\t\tOR ";
                    where += "\t\t\tName_Soundex=@param12 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    where += "\t\t\tOR ";
                    where += "\t\t\tName_Soundex=@param12 ";
                    where += "\t\t\tOR ";
                    where += "\t\t\tName_Soundex=@param13 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    where += "\t\t\tOR ";
                    where += "\t\t\tName_Soundex=@param13 ";
                    where += "\t\t\tOR ";
                    where += "\t\t\tName_Soundex=@param14 ";
                }
                else if (parameterSet.StreetAddress.NameIsNumber)
                {
                    where += "\t\t\tOR ";
                    where += "\t\t\tName_Soundex=@param12 ";
                    where += "\t\t\tOR ";
                    where += "\t\t\tName_Soundex=@param13 ";
                    where += "\t\t\tOR ";
                    where += "\t\t\tName_Soundex=@param14 ";
                }

                where += "\t\t\t) ";
                where += "\t\tand  ";
                where += "\t\t(  ";

                // Exact ZIP equality here, unlike the LIKE prefix match in the no-numbers variant.
                if (!string.IsNullOrEmpty(validateableStreetAddress.ZIP))
                {
                    where += "\t\t    zip=@param2";
                    if (!String.IsNullOrEmpty(validateableStreetAddress.City))
                    {
                        where += "\t\t    OR ";
                    }
                }

                // All five place kinds share one city Soundex, so the city may match a place, a
                // consolidated city, a subdivision or a county name.
                if (!String.IsNullOrEmpty(validateableStreetAddress.City))
                {
                    where += "\t\t    placeName00_Soundex=@param3 ";
                    where += "          OR ";
                    where += "\t\t    conCtyName00_Soundex=@param4 ";
                    where += "          OR ";
                    where += "\t\t    subMcdName00_Soundex=@param5 ";
                    where += "          OR ";
                    where += "\t\t    couSubName00_Soundex=@param6 ";
                    where += "          OR ";
                    where += "\t\t    countyName00_Soundex=@param7 ";
                }

                where += "\t\t)  ";
                where += "\t    and  ";
                where += "\t\tfromHn_Number_Even = " + Convert.ToInt32(isEven) + " ";
                where += "\t\tand  ";
                where += "\t\t( ";
                where += "\t\t\t( fromHn_Number >=@param8 and toHn_Number <=@param9 ) ";
                where += "\t\t\tor  ";
                where += "\t\t\t( fromHn_Number <=@param10 and toHn_Number >=@param11 ) ";
                where += "\t\t) ";
                // Just before assembly the filter ends with parity and two range tests with the
                // number in @param8 to @param11. Both orders are needed: for 150, a row stored 100
                // to 198 passes the second test, and one stored 198 to 100 passes the first.
                st = select + from + where;
                st = st.Replace("\t", " ");
                st = st.Replace("\n", " ");

            }

            SqlCommand cmd = new SqlCommand(st);
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName)));
            if (!string.IsNullOrEmpty(validateableStreetAddress.ZIP))
            {
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, validateableStreetAddress.ZIP));
            }
            if (!String.IsNullOrEmpty(validateableStreetAddress.City))
            {
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            }
            // The same house number fills all four range placeholders, one per bound compared.
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", SqlDbType.VarChar, validateableStreetAddress.NumberInt));

            // Each branch adds exactly the parameters its SQL branch named, keeping placeholders
            // and parameters in step.
            if (!string.IsNullOrEmpty(parameterSet.StreetAddress.PreType))
            {
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar,
                    VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.PreType + " " + parameterSet.StreetAddress.StreetName)));
            }
            else if (parameterSet.StreetAddress.StreetName.ToUpper().StartsWith("SAINT"))
            {
                // The upper-cased name has every "SAINT" replaced with "ST". Example: "Saint
                // Louis" becomes "ST LOUIS", and its Soundex code goes into @param12.
                string st1 = parameterSet.StreetAddress.StreetName.ToUpper().Replace("SAINT", "ST");

                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar,
                    VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(st1)));
            }
            else if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
            {
                // For a numeric abbreviation, @param12 is the Soundex of the name in words, and
                // @param13 the Soundex of the integer that GetNumberPartOfNumericAbbreviation
                // returns, as text.
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar,
                    VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true))));
                int numberPortion = NumberUtils.GetNumberPartOfNumericAbbreviation(parameterSet.StreetAddress.StreetName);
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", SqlDbType.VarChar,
                    VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(numberPortion.ToString())));
            }
            else if (parameterSet.StreetAddress.NameIsNumberWords)
            {
                // For number words, the name is first turned into a numeric abbreviation. @param13
                // matches that abbreviation and @param14 its integer part.
                string numberAbbreviation = NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName);
                int numberPortion = NumberUtils.GetNumberPartOfNumericAbbreviation(numberAbbreviation);
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", SqlDbType.VarChar,
                    VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(numberAbbreviation)));
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param14", SqlDbType.VarChar,
                    VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(numberPortion.ToString())));
            }
            else if (parameterSet.StreetAddress.NameIsNumber)
            {
                // For a plain number, three forms are matched: the words (@param12), the number
                // with its ordinal suffix (@param13) and the bare digits (@param14).
                // Convert.ToInt32 throws if the name is not an Int32.
                string wordVersion = NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true);
                string wordVersionSoundex = VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(wordVersion);
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", SqlDbType.VarChar, wordVersionSoundex));

                int intValue = Convert.ToInt32(parameterSet.StreetAddress.StreetName);
                string abbreviationSuffix = NumberUtils.getNumericAbbreviationSuffixForNumber(intValue);
                string abbrevationVersionSoundex = VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName + abbreviationSuffix);
                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", SqlDbType.VarChar, abbrevationVersionSoundex));

                cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param14", SqlDbType.VarChar,
                    VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(intValue.ToString())));
            }

            // As in the other builders, the query is Exact with place type Unknown, and the
            // attempted address records the Soundex codes of the street and city.
            ReferenceSourceQuery referenceSourceQuery = new ReferenceSourceQuery(parameterSet.Clone(), cmd, FeatureMatchTypes.Exact, PlaceTypes.Unknown);
            referenceSourceQuery.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            referenceSourceQuery.Side = side;
            referenceSourceQuery.AttemptedStreetAddress.StreetName = VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName);
            referenceSourceQuery.AttemptedStreetAddress.City = VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City);

            return referenceSourceQuery;

        }

        /// <summary>
        /// Builds one side's query whose name, ZIP, place and house-number values are written into
        /// the SQL text as literals rather than placeholders. The place filter is the ZIP or one
        /// place group chosen by placeType: the place name for City, or the four other place
        /// columns for the county and subdivision kinds.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQueryPlaceOrAllOtherTogether(ParameterSet parameterSet, String side, PlaceTypes placeType)
        {
            string st = null;
            ValidateableStreetAddress validateableStreetAddress = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);


            if (!String.IsNullOrEmpty(validateableStreetAddress.State))
            {
                // Same parity rule as the other builders: odd numbers use fromHn_Number_Even = 0
                // and even numbers use 1.
                int remainder = validateableStreetAddress.NumberInt % 2;
                bool isOdd = Convert.ToBoolean(remainder);
                bool isEven = !isOdd;

                String select = "";
                String from = "";
                String where = "";

                select += baseSelectClause;

                if (string.Compare(side, "left", true) == 0)
                {
                    select += baseSelectLeftClause;
                }

                if (string.Compare(side, "right", true) == 0)
                {
                    select += baseSelectRightClause;
                }

                from += "  from ";
                from += "[" + QueryManager.Connection.Database + "].[dbo].[" + validateableStreetAddress.State.Replace("]", "]]") + "_" + side + "] ";

                where += "  where ";

                // Numeric-abbreviation and number-word names match either their own Soundex or the
                // other written form. Example: a numeric abbreviation also matches the Soundex of
                // IntegerToWords for the same name. Other names match their own Soundex only.
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation || parameterSet.StreetAddress.NameIsNumberWords)
                {
                    where += "\t\t\t( ";
                    where += "\t\t\tName_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName) + "' ";

                    if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tName_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true)) + "' ";
                    }
                    else if (parameterSet.StreetAddress.NameIsNumberWords)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tName_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName)) + "' ";
                    }

                    where += "\t\t\t) ";
                }
                else
                {
                    where += "\t\t\tName_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName) + "' ";
                }

                where += "\t\tand  ";
                where += "\t\t(  ";
                where += "\t\tzip = '" + (validateableStreetAddress.ZIP ?? "").Replace("'", "''") + "' ";
                where += "\t\tOR ";
                // The ZIP test is ORed with this group. A null ZIP becomes an empty literal, with
                // single quotes doubled.
                switch (placeType)
                {
                    case PlaceTypes.City:
                        where += "\t\tplaceName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.County:
                    case PlaceTypes.CountyUS:
                    case PlaceTypes.CountySubdivision:
                    case PlaceTypes.MinorCivilDivision:
                        where += "      ( ";
                        where += "\t\tconCtyName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        where += "      OR ";
                        where += "\t\tsubMcdName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        where += "      OR ";
                        where += "\t\tcouSubName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        where += "      OR ";
                        where += "\t\tcountyName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        where += "      ) ";
                        break;
                    default:
                        // Thrown out of this method, not caught here, so a place type outside the
                        // listed cases fails the query build.
                        throw new Exception("Unexpected or unimplemented place type: " + placeType);
                }
                where += "\t\t)  ";
                where += "\t    and  ";
                where += "\t\tfromHn_Number_Even = " + Convert.ToInt32(isEven) + " ";
                where += "\t\tand  ";
                where += "\t\t( ";
                where += "\t\t\t( fromHn_Number >= " + validateableStreetAddress.NumberInt + " and toHn_Number <= " + validateableStreetAddress.NumberInt + " ) ";
                where += "\t\t\tor  ";
                where += "\t\t\t( fromHn_Number <= " + validateableStreetAddress.NumberInt + " and toHn_Number >= " + validateableStreetAddress.NumberInt + " ) ";
                where += "\t\t) ";
                // The number is written straight into the range tests. For 150 the text reads
                // "fromHn_Number >= 150 and toHn_Number <= 150" or the reverse order.
                st = select + from + where;
                st = st.Replace("\t", " ");
                st = st.Replace("\n", " ");

            }

            SqlCommand cmd = new SqlCommand(st);
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, validateableStreetAddress.ZIP));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", SqlDbType.VarChar, validateableStreetAddress.NumberInt));

            // The resulting query carries the same Exact and Unknown metadata and the
            // Soundex-coded attempted address as the other builders.
            ReferenceSourceQuery referenceSourceQuery = new ReferenceSourceQuery(parameterSet.Clone(), cmd, FeatureMatchTypes.Exact, PlaceTypes.Unknown);
            referenceSourceQuery.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            referenceSourceQuery.Side = side;
            referenceSourceQuery.AttemptedStreetAddress.StreetName = VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName);
            referenceSourceQuery.AttemptedStreetAddress.City = VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City);

            return referenceSourceQuery;
        }

        /// <summary>
        /// Builds one side's query that filters on a single place kind picked by placeType, then on
        /// the street name Soundex and its number alternates, then on parity and the range in both
        /// orders. All values are written as literals in the SQL text.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQueryByPlace(ParameterSet parameterSet, String side, PlaceTypes placeType)
        {
            string st = null;
            ValidateableStreetAddress validateableStreetAddress = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);


            if (!String.IsNullOrEmpty(validateableStreetAddress.State))
            {
                // Odd numbers select rows flagged 0 in fromHn_Number_Even and even numbers select
                // rows flagged 1.
                int remainder = validateableStreetAddress.NumberInt % 2;
                bool isOdd = Convert.ToBoolean(remainder);
                bool isEven = !isOdd;

                String select = "";
                String from = "";
                String where = "";

                select += baseSelectClause;

                if (string.Compare(side, "left", true) == 0)
                {
                    select += baseSelectLeftClause;
                }

                if (string.Compare(side, "right", true) == 0)
                {
                    select += baseSelectRightClause;
                }

                from += "  from ";
                from += "[" + QueryManager.Connection.Database + "].[dbo].[" + validateableStreetAddress.State.Replace("]", "]]") + "_" + side + "] ";

                where += "  where ";

                // Mapping: CountyUS goes to conCtyName00_Soundex, County to countyName00_Soundex,
                // CountySubdivision to couSubName00_Soundex, City to placeName00_Soundex,
                // MinorCivilDivision to subMcdName00_Soundex, and Zip to an exact zip literal.
                // Each name column is compared with the city's Soundex code.
                switch (placeType)
                {
                    case PlaceTypes.CountyUS:
                        where += "\t\tconCtyName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.County:
                        where += "\t\tcountyName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.CountySubdivision:
                        where += "\t\tcouSubName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.City:
                        where += "\t\tplaceName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.MinorCivilDivision:
                        where += "\t\tsubMcdName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.Zip:
                        where += "\t\tzip = '" + (validateableStreetAddress.ZIP ?? "").Replace("'", "''") + "' ";
                        break;
                }


                where += "\t    and  ";

                // Same name rule as the other literal builders: number forms also match the other
                // written form, and other names match only their own Soundex.
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation || parameterSet.StreetAddress.NameIsNumberWords)
                {
                    where += "\t\t\t( ";
                    where += "\t\t\tName_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName) + "' ";

                    if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tName_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true)) + "' ";
                    }
                    else if (parameterSet.StreetAddress.NameIsNumberWords)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tName_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName)) + "' ";
                    }

                    where += "\t\t\t) ";
                }
                else
                {
                    where += "\t\t\tName_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName) + "' ";
                }

                where += "\t    and  ";
                where += "\t\tfromHn_Number_Even = " + Convert.ToInt32(isEven) + " ";
                where += "\t    and  ";
                where += "\t    (  ";
                where += "\t\t\t fromHn_Number >= " + validateableStreetAddress.NumberInt + " and toHn_Number <= " + validateableStreetAddress.NumberInt + "  ";
                where += "\t    OR  ";
                where += "\t\t\t fromHn_Number <= " + validateableStreetAddress.NumberInt + " and toHn_Number >= " + validateableStreetAddress.NumberInt + "  ";
                where += "\t    )  ";

                // The range group just closed accepts the number in either range order. Example:
                // 150 matches a row stored 198 to 100 through the first test.
                st = select + from + where;
                st = st.Replace("\t", " ");
                st = st.Replace("\n", " ");

            }

            // The command is built from whatever text was assembled. The named parameters follow
            // the same pattern as the other builders.
            SqlCommand cmd = new SqlCommand(st);
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, validateableStreetAddress.ZIP));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", SqlDbType.VarChar, validateableStreetAddress.NumberInt));

            // Metadata matches the other builders, whatever placeType was passed.
            ReferenceSourceQuery referenceSourceQuery = new ReferenceSourceQuery(parameterSet.Clone(), cmd, FeatureMatchTypes.Exact, PlaceTypes.Unknown);
            referenceSourceQuery.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            referenceSourceQuery.Side = side;
            referenceSourceQuery.AttemptedStreetAddress.StreetName = VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName);
            referenceSourceQuery.AttemptedStreetAddress.City = VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City);
            return referenceSourceQuery;

        }


        /// <summary>
        /// Like BuildExactSoundexQueryByPlace, but it tests only one range order, chosen by
        /// streetNumberRangeType, instead of both. This lets a caller ask separately for segments
        /// stored high to low and low to high.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQueryByPlaceAndAddressRangeOrder(ParameterSet parameterSet, String side, PlaceTypes placeType, StreetNumberRangeOrderType streetNumberRangeType)
        {
            string st = null;
            ValidateableStreetAddress validateableStreetAddress = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);


            if (!String.IsNullOrEmpty(validateableStreetAddress.State))
            {
                // Parity works as in the other builders: remainder 1 gives fromHn_Number_Even = 0.
                int remainder = validateableStreetAddress.NumberInt % 2;
                bool isOdd = Convert.ToBoolean(remainder);
                bool isEven = !isOdd;

                String select = "";
                String from = "";
                String where = "";

                select += baseSelectClause;

                if (string.Compare(side, "left", true) == 0)
                {
                    select += baseSelectLeftClause;
                }

                if (string.Compare(side, "right", true) == 0)
                {
                    select += baseSelectRightClause;
                }

                from += "  from ";
                from += "[" + QueryManager.Connection.Database + "].[dbo].[" + validateableStreetAddress.State.Replace("]", "]]") + "_" + side + "] ";

                where += "  where ";

                // Same place-column mapping as BuildExactSoundexQueryByPlace, with the city
                // Soundex or ZIP written as a literal.
                switch (placeType)
                {
                    case PlaceTypes.CountyUS:
                        where += "\t\tconCtyName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.County:
                        where += "\t\tcountyName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.CountySubdivision:
                        where += "\t\tcouSubName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.City:
                        where += "\t\tplaceName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.MinorCivilDivision:
                        where += "\t\tsubMcdName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.Zip:
                        where += "\t\tzip = '" + (validateableStreetAddress.ZIP ?? "").Replace("'", "''") + "' ";
                        break;
                }


                where += "\t    and  ";

                // The name filter is the same as in BuildExactSoundexQueryByPlace.
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation || parameterSet.StreetAddress.NameIsNumberWords)
                {
                    where += "\t\t\t( ";
                    where += "\t\t\tName_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName) + "' ";

                    if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tName_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true)) + "' ";
                    }
                    else if (parameterSet.StreetAddress.NameIsNumberWords)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tName_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName)) + "' ";
                    }
                    where += "\t\t\t) ";
                }
                else
                {
                    where += "\t\t\tName_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName) + "' ";
                }

                where += "\t    and  ";
                where += "\t\tfromHn_Number_Even = " + Convert.ToInt32(isEven) + " ";
                where += "\t    and  ";

                // FromTo means the from number is at least the input and the to number at most it,
                // for example 198 to 100 for input 150. ToFrom is the reverse, for example 100 to
                // 198. Each call tests one order only.
                switch (streetNumberRangeType)
                {
                    case StreetNumberRangeOrderType.FromTo:
                        where += "\t\t\t fromHn_Number >= " + validateableStreetAddress.NumberInt + " and toHn_Number <= " + validateableStreetAddress.NumberInt + "  ";
                        break;
                    case StreetNumberRangeOrderType.ToFrom:
                        where += "\t\t\t fromHn_Number <= " + validateableStreetAddress.NumberInt + " and toHn_Number >= " + validateableStreetAddress.NumberInt + "  ";
                        break;
                }

                st = select + from + where;
                st = st.Replace("\t", " ");
                st = st.Replace("\n", " ");

            }

            SqlCommand cmd = new SqlCommand(st);
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, validateableStreetAddress.ZIP));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", SqlDbType.VarChar, validateableStreetAddress.NumberInt));

            // Exact and Unknown metadata, plus the Soundex-coded attempted address, as elsewhere.
            ReferenceSourceQuery referenceSourceQuery = new ReferenceSourceQuery(parameterSet.Clone(), cmd, FeatureMatchTypes.Exact, PlaceTypes.Unknown);
            referenceSourceQuery.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            referenceSourceQuery.Side = side;
            referenceSourceQuery.AttemptedStreetAddress.StreetName = VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName);
            referenceSourceQuery.AttemptedStreetAddress.City = VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City);

            return referenceSourceQuery;

        }


        /// <summary>
        /// Builds one side's query that puts parity and the two-order range test first, then the
        /// street-name Soundex with one number alternate, then a place filter whose form depends on
        /// which of ZIP and city are present. All values are literals in the SQL text.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQuery(ParameterSet parameterSet, String side, PlaceTypes placeType)
        {
            string st = null;
            ValidateableStreetAddress validateableStreetAddress = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);


            if (!String.IsNullOrEmpty(validateableStreetAddress.State))
            {
                // Example: input 57 gives remainder 1, odd, so only rows with fromHn_Number_Even =
                // 0 qualify.
                int remainder = validateableStreetAddress.NumberInt % 2;
                bool isOdd = Convert.ToBoolean(remainder);
                bool isEven = !isOdd;

                String select = "";
                String from = "";
                String where = "";

                select += baseSelectClause;

                if (string.Compare(side, "left", true) == 0)
                {
                    select += baseSelectLeftClause;
                }

                if (string.Compare(side, "right", true) == 0)
                {
                    select += baseSelectRightClause;
                }

                from += "  from ";
                from += "[" + QueryManager.Connection.Database + "].[dbo].[" + validateableStreetAddress.State.Replace("]", "]]") + "_" + side + "] ";

                where += "  where ";

                where += "\t\tfromHn_Number_Even = " + Convert.ToInt32(isEven) + " ";
                where += "\t\tand  ";
                where += "\t\t( ";
                where += "\t\t\t( fromHn_Number >= " + validateableStreetAddress.NumberInt + " and toHn_Number <= " + validateableStreetAddress.NumberInt + " ) ";
                where += "\t\t\tor  ";
                where += "\t\t\t( fromHn_Number <= " + validateableStreetAddress.NumberInt + " and toHn_Number >= " + validateableStreetAddress.NumberInt + " ) ";
                where += "\t\t) ";
                where += "\t    and  ";

                where += "\t\t\t( ";
                where += "\t\t\tName_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName) + "' ";

                // Only number forms add an alternate here; there is no pre-type or SAINT branch.
                // Non-numeric names match their own Soundex alone inside the parentheses.
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    where += "\t\t\tOR ";
                    where += "\t\t\tName_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true)) + "' ";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    where += "\t\t\tOR ";
                    where += "\t\t\tName_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName)) + "' ";
                }

                where += "\t\t\t) ";

                // With both a ZIP and a city, a row passes if either its ZIP equals the input or
                // any of the five place columns matches the city Soundex. A ZIP mismatch is
                // forgiven when the city matches.
                if (!string.IsNullOrEmpty(validateableStreetAddress.ZIP) && !string.IsNullOrEmpty(validateableStreetAddress.City))
                {
                    where += "\t\tand  ";
                    where += "\t\t(  ";
                    where += "\t\tzip = '" + validateableStreetAddress.ZIP.Replace("'", "''") + "' ";
                    where += "\t\tOR ";
                    where += "      ( ";
                    where += "\t\tplaceName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                    where += "      OR ";
                    where += "\t\tconCtyName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                    where += "      OR ";
                    where += "\t\tsubMcdName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                    where += "      OR ";
                    where += "\t\tcouSubName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                    where += "      OR ";
                    where += "\t\tcountyName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                    where += "      ) ";
                    where += "\t\t)  ";
                }
                else
                {
                    // With only one of the two present, that one becomes a required AND condition.
                    // With neither, the query has no place filter at all and matches the name and
                    // number within the whole state table.
                    if (!string.IsNullOrEmpty(validateableStreetAddress.ZIP))
                    {
                        where += "\t\tand  ";
                        where += "\t\tzip = '" + validateableStreetAddress.ZIP.Replace("'", "''") + "' ";
                    }

                    if (!String.IsNullOrEmpty(validateableStreetAddress.City))
                    {
                        where += "\t\tand ";
                        where += "      ( ";
                        where += "\t\tplaceName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        where += "      OR ";
                        where += "\t\tconCtyName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        where += "      OR ";
                        where += "\t\tsubMcdName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        where += "      OR ";
                        where += "\t\tcouSubName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        where += "      OR ";
                        where += "\t\tcountyName00_Soundex = '" + VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        where += "      ) ";
                    }
                }

                // Assembled as select, then from, then where, with tabs and newlines turned into
                // spaces.
                st = select + from + where;
                st = st.Replace("\t", " ");
                st = st.Replace("\n", " ");

            }

            SqlCommand cmd = new SqlCommand(st);
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, validateableStreetAddress.ZIP));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(validateableStreetAddress.City)));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", SqlDbType.VarChar, validateableStreetAddress.NumberInt));

            // The returned query holds its own clone of the parameter set. Its attempted address
            // records the Soundex codes of the street and city, as in every builder here.
            ReferenceSourceQuery referenceSourceQuery = new ReferenceSourceQuery(parameterSet.Clone(), cmd, FeatureMatchTypes.Exact, PlaceTypes.Unknown);
            referenceSourceQuery.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            referenceSourceQuery.Side = side;
            referenceSourceQuery.AttemptedStreetAddress.StreetName = VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName);
            referenceSourceQuery.AttemptedStreetAddress.City = VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City);

            return referenceSourceQuery;
        }



        #endregion Street Query Building

    }
}
