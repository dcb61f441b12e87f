/*
 * Turns street addresses into SQL lookups against per-state street-segment tables, and turns the
 * returned rows into candidate street features with address ranges, place names and census codes.
 * The constructor builds three SELECT fragments once: a shared column list, plus a left and a
 * right list in which the other side's columns are filled with empty-string literals, so rows from
 * either table carry the same l- and r- aliases. Each query builder joins the shared fragment and
 * one side fragment to a FROM on the [State_side] table and a WHERE made of Soundex, ZIP, parity
 * and house-number-range tests. It then binds parameters and wraps the command in a
 * ReferenceSourceQuery tagged with its side. For each returned row, GetFeaturesFromRawDataRow
 * works out the side from which house-number columns are filled, has
 * GetSingleSidedFeatureFromRawDataRow read the columns with that side's prefix, and then applies
 * the nearby-match, numeric-name and alias steps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Microsoft.SqlServer.Types;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Exceptions.Geocoding.Parameters;
using VALREREL.ZenneLor.Common.GeographicObjects.Coordinates;
using VALREREL.ZenneLor.Common.Geometries.Lines;
using VALREREL.ZenneLor.Common.Utils.Numbers;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.ReferenceSources;
using VALREREL.ZenneLor.Geocoding.Core.Queries;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatureSets;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.AbstractClasses.LineSources.TigerLineSources;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchingMethods;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.AddressProcessing.Core.AddressNormalization.Implementations;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Factories;
using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex;
using System.Data.Common;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Interfaces;

namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.Implementations
{
    /// <summary>
    /// Reference source whose rows are single street segments, with one database table per state
    /// and street side. The query builders and the row readers here depend on each other through
    /// the column aliases set up in the constructor: every alias a reader looks up must be produced
    /// by the SELECT fragments.
    /// </summary>
    public class TigerLines2010 : AbstractTigerLineSource
    {
        /// <summary>
        /// Shared column list beginning with the word select and ending without a trailing comma.
        /// Every query builder puts it first and appends exactly one side fragment, whose leading
        /// comma continues the list.
        /// </summary>
        public string baseSelectClause = "";
        /// <summary>
        /// Column list used when querying a left-side table: real columns aliased with an l prefix,
        /// followed by empty-string literals under every r alias, so the row reader finds all r
        /// columns present but empty.
        /// </summary>
        public string baseSelectLeftClause = "";
        /// <summary>
        /// Mirror of baseSelectLeftClause for right-side tables: real columns aliased with an r
        /// prefix, then empty-string literals under every l alias.
        /// </summary>
        public string baseSelectRightClause = "";


        /// <summary>
        /// Fixed at true for every instance; no field or argument affects the value.
        /// </summary>
        public override bool IsRelaxable
        {
            get { return true; }
        }



        /// <summary>
        /// A new array is built on each read, so a caller that edits the returned array does not
        /// change what later reads return.
        /// </summary>
        public override AddressComponents[] RequiredAddressComponents
        {
            get
            {
                return new AddressComponents[] 
                { 
                    AddressComponents.HouseNumber, 
                    AddressComponents.StreetName, 
                    AddressComponents.City,
                    AddressComponents.State, 
                    AddressComponents.ZipCode 
                };
            }
        }


        #region Constructors



        /// <summary>
        /// Sets the source metadata, registers AddressRangeMethod as an interpolation method and
        /// builds the three SELECT fragments. The field assignments come before the fragment
        /// building because the fragments embed IdFieldNamePrimary and test IdFieldNameSecondary.
        /// </summary>
        public TigerLines2010(DataProviderType providerType, DatabaseType databaseType, string connectionString) :
            base(providerType, databaseType, connectionString)
        {
            AddressComponent = AddressComponents.All;
            ReferenceFeatureType = ReferenceFeatureType.Nickle;
            CoordinateUnits = new DecimalDegrees();
            SetReferenceSourceMetaData(ReferenceSourceType.Census2010TigerLines);
            // The interpolation method receives this source itself, so it is bound to this
            // instance and its settings.
            InterpolationMethods.Add(new AddressRangeMethod(this));
            geocodeQualityType = GeocodeQualityType.AddressRangeInterpolation;
            FeatureMatchingGeographyType = FeatureMatchingGeographyType.StreetSegment;
            // Must be assigned before baseSelectClause is built, because the clause text copies
            // the value in as the featurePrimaryId column; changing this field later does not
            // rewrite the already-built clause.
            IdFieldNamePrimary = "tlid";

            baseSelectClause = "";
		    baseSelectClause += "  select ";
		    baseSelectClause += "  " + IdFieldNamePrimary + " as featurePrimaryId, ";
            // IdFieldNameSecondary is not set by this constructor, so the featureSecondaryId
            // column is only selected if the base class supplied a value.
            // GetFeaturesFromRawDataRow reads that column under the same test, so the two checks
            // must stay in step or the row lookup fails.
            if(!string.IsNullOrEmpty(IdFieldNameSecondary))
            {
                baseSelectClause += "  " + IdFieldNameSecondary + " as featureSecondaryId, ";
            }
            // tlid is selected a second time under its own name because
            // GetSingleSidedFeatureFromRawDataRow reads dr["tlid"] for StreetId, while
            // GetFeaturesFromRawDataRow reads the featurePrimaryId alias.
            baseSelectClause += "  tlid ";
		    baseSelectClause += "  ,fromLon ";
		    baseSelectClause += "  ,fromLat ";
		    baseSelectClause += "  ,toLon ";
		    baseSelectClause += "  ,toLat ";
		    // edges_fullname becomes the feature's AliasFullName, which drives the alias
		    // normalization step in GetFeaturesFromRawDataRow.
		    baseSelectClause += "  ,edges_fullname ";
		    baseSelectClause += "  ,fullName ";
		    baseSelectClause += "  ,preDirAbrv ";
		    baseSelectClause += "  ,preTypAbrv ";
		    baseSelectClause += "  ,preQualAbr ";
		    baseSelectClause += "  ,name ";
		    // The _Soundex columns are what the WHERE clauses compare against; the _SoundexDM
		    // columns are selected but not read by the row readers in this class.
		    baseSelectClause += "  ,name_Soundex ";
		    baseSelectClause += "  ,name_SoundexDM ";
		    baseSelectClause += "  ,sufDirAbrv ";
		    baseSelectClause += "  ,sufTypAbrv ";
		    baseSelectClause += "  ,sufQualAbr ";
            // Full segment shapes, read into SqlGeography and SqlGeometry when not DBNull; the
            // Line built from the endpoint coordinates is kept alongside them.
            baseSelectClause += "  , shapeGeog ";
            baseSelectClause += "  , shapeGeom ";

            // Starts with a leading comma, so it only forms valid SQL when appended directly after
            // baseSelectClause.
            baseSelectLeftClause = "";
            //left
            baseSelectLeftClause += "  ,lFromAdd ";
            baseSelectLeftClause += "  ,lToAdd ";
            baseSelectLeftClause += "  ,lFromAdd_Number ";
            baseSelectLeftClause += "  ,lToAdd_Number ";
            baseSelectLeftClause += "  ,lFromAdd_Unit ";
            baseSelectLeftClause += "  ,lToAdd_Unit ";

		    // The per-side tables store their house numbers in side-neutral fromHn/toHn columns;
		    // the l aliases make a left table's values look like left-side data to the row reader.
		    baseSelectLeftClause += "  ,fromHn as lFromHn ";
		    // The reader looks up names such as lToHN_Number and lFromAdd_Number that differ from
		    // these aliases only in letter case. This works because DataRow column lookup by name
		    // falls back to a case-insensitive match.
		    baseSelectLeftClause += "  ,fromHN_Number as lfromHN_Number";
		    baseSelectLeftClause += "  ,fromHN_Unit as lfromHN_Unit";
		    baseSelectLeftClause += "  ,toHn as lToHn ";
		    baseSelectLeftClause += "  ,toHN_Number as ltoHN_Number";
		    baseSelectLeftClause += "  ,toHN_Unit as ltoHN_Unit";
		    // zip and plus4 become the feature's ZIP and ZIPPlus4 through the side-prefixed
		    // lookups lZip and lZipPlus4.
		    baseSelectLeftClause += "  ,zip as lZip ";
		    baseSelectLeftClause += "  ,plus4 as lZipPlus4 ";
		    baseSelectLeftClause += "  ,placeFp10 as lplaceFp10 ";
		    baseSelectLeftClause += "  ,placeName10 as lplaceName10 ";
		    baseSelectLeftClause += "  ,placeName10_Soundex as lplaceName10_Soundex ";
		    baseSelectLeftClause += "  ,placeName10_SoundexDM as lplaceName10_SoundexDM ";
		    baseSelectLeftClause += "  ,conCtyFp10 as lconCtyFp10 ";
		    baseSelectLeftClause += "  ,conCtyName10 as lconCtyName10 ";
		    baseSelectLeftClause += "  ,conCtyName10_Soundex as lconCtyName10_Soundex ";
		    baseSelectLeftClause += "  ,conCtyName10_SoundexDM as lconCtyName10_SoundexDM ";
		    baseSelectLeftClause += "  ,subMcdFp10 as lsubMcdFp10 ";
		    baseSelectLeftClause += "  ,subMcdName10 as lsubMcdName10 ";
		    baseSelectLeftClause += "  ,subMcdName10_Soundex as lsubMcdName10_Soundex ";
		    baseSelectLeftClause += "  ,subMcdName10_SoundexDM as lsubMcdName10_SoundexDM ";
		    baseSelectLeftClause += "  ,couSubFp10 as lcouSubFp10 ";
		    baseSelectLeftClause += "  ,couSubName10 as lcouSubName10 ";
		    baseSelectLeftClause += "  ,couSubName10_Soundex as lcouSubName10_Soundex ";
		    baseSelectLeftClause += "  ,couSubName10_SoundexDM as lcouSubName10_SoundexDM ";
		    baseSelectLeftClause += "  ,countyFp10 as lcountyFp10 ";
		    baseSelectLeftClause += "  ,countyName10 as lcountyName10 ";
		    baseSelectLeftClause += "  ,countyName10_Soundex as lcountyName10_Soundex ";
		    baseSelectLeftClause += "  ,countyName10_SoundexDM as lcountyName10_SoundexDM ";
		    // State, tract, block group and block codes feed the feature's census fields; the
		    // state code is selected but not read by the row reader.
		    baseSelectLeftClause += "  ,stateFp10 as lstateFp10 ";
		    baseSelectLeftClause += "  ,tractCe10 as ltractCe10 ";
		    baseSelectLeftClause += "  ,blkGrpCe10 as lblkGrpCe10 ";
		    baseSelectLeftClause += "  ,blockCe10 as lblockCe10 ";

            //right
            baseSelectLeftClause += "  ,'' as rFromAdd ";
            // The empty-string placeholders make the r-columns present in left-side results, so
            // GetFeaturesFromRawDataRow can read rfromHN_Number unconditionally and find it empty.
            // That emptiness is what makes the row count as left-sided rather than right-sided.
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
		    baseSelectLeftClause += "  ,'' as rplaceFp10 ";
		    baseSelectLeftClause += "  ,'' as rplaceName10 ";
		    baseSelectLeftClause += "  ,'' as rplaceName10_Soundex ";
		    baseSelectLeftClause += "  ,'' as rplaceName10_SoundexDM ";
		    baseSelectLeftClause += "  ,'' as rconCtyFp10 ";
		    baseSelectLeftClause += "  ,'' as rconCtyName10 ";
		    baseSelectLeftClause += "  ,'' as rconCtyName10_Soundex ";
		    baseSelectLeftClause += "  ,'' as rconCtyName10_SoundexDM ";
		    baseSelectLeftClause += "  ,'' as rsubMcdFp10 ";
		    baseSelectLeftClause += "  ,'' as rsubMcdName10 ";
		    baseSelectLeftClause += "  ,'' as rsubMcdName10_Soundex ";
		    baseSelectLeftClause += "  ,'' as rsubMcdName10_SoundexDM ";
		    baseSelectLeftClause += "  ,'' as rcouSubFp10 ";
		    baseSelectLeftClause += "  ,'' as rcouSubName10 ";
		    baseSelectLeftClause += "  ,'' as rcouSubName10_Soundex ";
		    baseSelectLeftClause += "  ,'' as rcouSubName10_SoundexDM ";
		    baseSelectLeftClause += "  ,'' as rcountyFp10 ";
		    baseSelectLeftClause += "  ,'' as rcountyName10 ";
		    baseSelectLeftClause += "  ,'' as rcountyName10_Soundex ";
		    baseSelectLeftClause += "  ,'' as rcountyName10_SoundexDM ";
		    baseSelectLeftClause += "  ,'' as rstateFp10 ";
		    baseSelectLeftClause += "  ,'' as rtractCe10 ";
		    baseSelectLeftClause += "  ,'' as rblkGrpCe10 ";
		    baseSelectLeftClause += "  ,'' as rblockCe10 ";





            // Same column set as baseSelectLeftClause with the sides swapped; the order of columns
            // differs, but the reader uses names only, so order does not matter.
            baseSelectRightClause = "";
            //right
            baseSelectRightClause += "  ,rFromAdd ";
            baseSelectRightClause += "  ,rToAdd ";
            // Spelled with lowercase number and unit here, and read as FromAdd_Number and
            // FromAdd_Unit; the case-insensitive DataRow lookup makes these match.
            baseSelectRightClause += "  ,rFromAdd_number ";
            baseSelectRightClause += "  ,rToAdd_number ";
            baseSelectRightClause += "  ,rFromAdd_unit ";
            baseSelectRightClause += "  ,rToAdd_unit ";
		    // On a right-side table the same side-neutral fromHn/toHn columns now carry right-side
		    // numbers, aliased with the r prefix.
		    baseSelectRightClause += "  ,fromHn as rFromHn ";
		    baseSelectRightClause += "  ,fromHN_Number as rfromHN_Number";
		    baseSelectRightClause += "  ,fromHN_Unit as rfromHN_Unit";
		    baseSelectRightClause += "  ,toHn as rToHn ";
		    baseSelectRightClause += "  ,toHN_Number as rtoHN_Number";
		    baseSelectRightClause += "  ,toHN_Unit as rtoHN_Unit";
		    baseSelectRightClause += "  ,zip as rZip ";
		    baseSelectRightClause += "  ,plus4 as rZipPlus4 ";
		    baseSelectRightClause += "  ,placeFp10 as rplaceFp10 ";
		    baseSelectRightClause += "  ,placeName10 as rplaceName10 ";
		    baseSelectRightClause += "  ,placeName10_Soundex as rplaceName10_Soundex ";
		    baseSelectRightClause += "  ,placeName10_SoundexDM as rplaceName10_SoundexDM ";
		    baseSelectRightClause += "  ,conCtyFp10 as rconCtyFp10 ";
		    baseSelectRightClause += "  ,conCtyName10 as rconCtyName10 ";
		    baseSelectRightClause += "  ,conCtyName10_Soundex as rconCtyName10_Soundex ";
		    baseSelectRightClause += "  ,conCtyName10_SoundexDM as rconCtyName10_SoundexDM ";
		    baseSelectRightClause += "  ,subMcdFp10 as rsubMcdFp10 ";
		    baseSelectRightClause += "  ,subMcdName10 as rsubMcdName10 ";
		    baseSelectRightClause += "  ,subMcdName10_Soundex as rsubMcdName10_Soundex ";
		    baseSelectRightClause += "  ,subMcdName10_SoundexDM as rsubMcdName10_SoundexDM ";
		    baseSelectRightClause += "  ,couSubFp10 as rcouSubFp10 ";
		    baseSelectRightClause += "  ,couSubName10 as rcouSubName10 ";
		    baseSelectRightClause += "  ,couSubName10_Soundex as rcouSubName10_Soundex ";
		    baseSelectRightClause += "  ,couSubName10_SoundexDM as rcouSubName10_SoundexDM ";
		    baseSelectRightClause += "  ,countyFp10 as rcountyFp10 ";
		    baseSelectRightClause += "  ,countyName10 as rcountyName10 ";
		    baseSelectRightClause += "  ,countyName10_Soundex as rcountyName10_Soundex ";
		    baseSelectRightClause += "  ,countyName10_SoundexDM as rcountyName10_SoundexDM ";
		    baseSelectRightClause += "  ,stateFp10 as rstateFp10 ";
		    baseSelectRightClause += "  ,tractCe10 as rtractCe10 ";
		    baseSelectRightClause += "  ,blkGrpCe10 as rblkGrpCe10 ";
		    baseSelectRightClause += "  ,blockCe10 as rblockCe10 ";


           

          

            //left
            baseSelectRightClause += "  ,'' as lFromAdd ";
            // With these placeholders a right-side row has empty l house numbers, so
            // GetFeaturesFromRawDataRow sets isLeft false and picks the right side.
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
		    baseSelectRightClause += "  ,'' as lplaceFp10 ";
		    baseSelectRightClause += "  ,'' as lplaceName10 ";
		    baseSelectRightClause += "  ,'' as lplaceName10_Soundex ";
		    baseSelectRightClause += "  ,'' as lplaceName10_SoundexDM ";
		    baseSelectRightClause += "  ,'' as lconCtyFp10 ";
		    baseSelectRightClause += "  ,'' as lconCtyName10 ";
		    baseSelectRightClause += "  ,'' as lconCtyName10_Soundex ";
		    baseSelectRightClause += "  ,'' as lconCtyName10_SoundexDM ";
		    baseSelectRightClause += "  ,'' as lsubMcdFp10 ";
		    baseSelectRightClause += "  ,'' as lsubMcdName10 ";
		    baseSelectRightClause += "  ,'' as lsubMcdName10_Soundex ";
		    baseSelectRightClause += "  ,'' as lsubMcdName10_SoundexDM ";
		    baseSelectRightClause += "  ,'' as lcouSubFp10 ";
		    baseSelectRightClause += "  ,'' as lcouSubName10 ";
		    baseSelectRightClause += "  ,'' as lcouSubName10_Soundex ";
		    baseSelectRightClause += "  ,'' as lcouSubName10_SoundexDM ";
		    baseSelectRightClause += "  ,'' as lcountyFp10 ";
		    baseSelectRightClause += "  ,'' as lcountyName10 ";
		    baseSelectRightClause += "  ,'' as lcountyName10_Soundex ";
		    baseSelectRightClause += "  ,'' as lcountyName10_SoundexDM ";
		    baseSelectRightClause += "  ,'' as lstateFp10 ";
		    baseSelectRightClause += "  ,'' as ltractCe10 ";
		    baseSelectRightClause += "  ,'' as lblkGrpCe10 ";
		    baseSelectRightClause += "  ,'' as lblockCe10 ";

        }









        /// <summary>
        /// Converts one result row into a ReferenceFeatureSet holding exactly one
        /// NickleReferenceFeature. The steps run in order: pick the side, build the street feature,
        /// decide candidacy (by nearby-match distance or unconditionally), reject mismatched
        /// numeric street names, and parse the alias name. Each stage is bracketed by start and end
        /// timestamps on the set. Any exception is recorded on both the feature and the set instead
        /// of being thrown.
        /// </summary>
        public override ReferenceFeatureSet GetFeaturesFromRawDataRow(ParameterSet parameterSet, StreetAddress address, DataRow dr)
        {

            ReferenceFeatureSet referenceFeatureSet = new ReferenceFeatureSet();

            referenceFeatureSet.TimeStartGetFeaturesFromDataRow = DateTime.Now;


            // Created before the try block so the catch can record the error on it and it is still
            // added to the set afterwards.
            NickleReferenceFeature referenceFeature = new NickleReferenceFeature();

            try
            {


                referenceFeature.AddressComponent = this.AddressComponent;

                //asssumed not null
                referenceFeature.PrimaryId = Convert.ToString(dr["featurePrimaryId"]);

                if (!string.IsNullOrEmpty(IdFieldNameSecondary))
                {
                    referenceFeature.SecondaryId = Convert.ToString(dr["featureSecondaryId"]);
                }

                string rFromAdd = Convert.ToString(dr["rFromAdd"]);
                string lFromAdd = Convert.ToString(dr["lFromAdd"]);
                string rToAdd = Convert.ToString(dr["rToAdd"]);
                string lToAdd = Convert.ToString(dr["lToAdd"]);

                // Convert.ToString turns DBNull into an empty string, so a NULL house number
                // counts as missing, just as the empty-string placeholder from the other side's
                // clause does.
                string rFromNumber = Convert.ToString(dr["rfromHN_Number"]);
                string lFromNumber = Convert.ToString(dr["lfromHN_Number"]);
                string rToNumber = Convert.ToString(dr["rToHN_Number"]);
                string lToNumber = Convert.ToString(dr["lToHN_Number"]);

                // A side counts only when both its from and to numbers are non-empty. Example: a
                // left-table row with lfromHN_Number "100" and ltoHN_Number "198" and empty r
                // values gives isLeft true and isRight false.
                bool isLeft = false;
                bool isRight = false;

                if (!string.IsNullOrEmpty(lFromNumber))
                    if (!string.IsNullOrEmpty(lToNumber))
                        isLeft = true;

                if (!string.IsNullOrEmpty(rFromNumber))
                    if (!string.IsNullOrEmpty(rToNumber))
                        isRight = true;

                IStreetAddressableGeographicFeature f = null;

                // A row with numbers on both sides is refused. The throw lands in the catch below,
                // so it becomes an error on the feature rather than leaving this method.
                if (isLeft)
                {
                    if (isRight)
                    {
                        throw new Exception("Address matches features on left and right side of street");
                    }
                }

                // A row with a number missing on both sides is also recorded as an error. Because
                // of these two checks, exactly one side is set when the code reaches the branch
                // below.
                if (!isLeft && !isRight)
                {
                    throw new Exception("Address does not matche features on either the left or right side of street");
                }

                referenceFeatureSet.TimeStartGetFeatureFromDataRow = DateTime.Now;

                if (isLeft)
                {
                    // The returned feature may carry its own ExceptionOccurred flag from
                    // GetSingleSidedFeatureFromRawDataRow; this method continues with it either
                    // way.
                    f = GetSingleSidedFeatureFromRawDataRow(address, dr, StreetSide.Left);

                }
                else if (isRight)
                {
                    f = GetSingleSidedFeatureFromRawDataRow(address, dr, StreetSide.Right);

                }
                else
                {
                    throw new Exception("Address is neither left or right side");
                }


                referenceFeatureSet.TimeEndGetFeatureFromDataRow = DateTime.Now;


                referenceFeature.StreetAddressableGeographicFeature = f;


                // With nearby matches allowed, the feature becomes a candidate only when its
                // computed minimum distance in blocks is strictly below MaxBlocksAway. A distance
                // equal to the limit is rejected, and this branch never sets the flag to false.
                if (parameterSet.GeocoderConfiguration.FeatureMatchingConfiguration.ShouldAllowNearbyMatches)
                {
                    referenceFeatureSet.TimeStartCalculatingMinBlocksAway = DateTime.Now;
                    // Exact type test, so a subclass of NickleStreet would skip the distance
                    // check. Features built by GetSingleSidedFeatureFromRawDataRow are always
                    // plain NickleStreet objects.
                    if (f.GetType() == typeof(NickleStreet))
                    {
                        double startingMinBlocksAway = 200;
                        double calcedMinBlocksAway = ((NickleStreet)f).GetMinBlocksAway(address, startingMinBlocksAway);

                        if (calcedMinBlocksAway < parameterSet.GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme.MaxBlocksAway)
                        {
                            referenceFeature.IsValidCandidate = true;
                        }
                    }
                    referenceFeatureSet.TimeEndCalculatingMinBlocksAway = DateTime.Now;
                }
                else
                {
                    // Without nearby matches every row that got this far is a candidate, whatever
                    // its house-number distance.
                    referenceFeature.IsValidCandidate = true;
                }


                referenceFeatureSet.TimeStartNumericChecking = DateTime.Now;

                // The numeric check only rejects when both street names are numeric and not
                // equivalent. Example: address "5" against feature "7" is rejected; "5" against
                // "Main" keeps the candidate, because only one side is numeric.
                if (referenceFeature.IsValidCandidate)
                {
                    if (NumericStringManager.IsSomeFormOfNumericValue(address.StreetName) || NumericStringManager.IsSomeFormOfNumericValue(f.StreetName))
                    {
                        if (NumericStringManager.IsSomeFormOfNumericValue(address.StreetName) && NumericStringManager.IsSomeFormOfNumericValue(f.StreetName))
                        {
                            if (!NumericStringManager.AreEquivalentNumericValues(address.StreetName, f.StreetName))
                            {
                                referenceFeature.IsValidCandidate = false;
                            }
                        }
                    }
                }

                referenceFeatureSet.TimeEndNumericChecking = DateTime.Now;

                referenceFeatureSet.TimeStartAliasAddressParsing = DateTime.Now;

                // For candidates with an alias full name, a temporary address line is built from
                // the input's house number and suite plus the alias. It is normalized with the
                // input's city, state and ZIP, and the parsed parts are copied into the feature's
                // Alias fields so they can be compared like the primary name.
                if (referenceFeature.IsValidCandidate)
                {
                    if (parameterSet.GeocoderConfiguration.FeatureMatchingConfiguration.ShouldUseStreetFullnameAlias)
                    {
                        if (!string.IsNullOrEmpty(referenceFeature.StreetAddressableGeographicFeature.AliasFullName))
                        {
                            // A new normalizer is built for each row, using the configured
                            // geocoder version and this source's AddressFormatType.
                            AddressNormalizer normalizer = new AddressNormalizer(AddressParserType.Default, parameterSet.GeocoderConfiguration.Version, AddressFormatType);

                            //normalize alias
                            string tmpAliasAddressStr = address.Number + " " + referenceFeature.StreetAddressableGeographicFeature.AliasFullName + " " + address.SuiteType + " " + address.SuiteNumber;
                            
                            StreetAddress tmpAddress = normalizer.NormalizeStreetAddress(tmpAliasAddressStr, address.City, address.State, address.ZIP);

                            referenceFeature.StreetAddressableGeographicFeature.AliasName = tmpAddress.StreetName;
                            referenceFeature.StreetAddressableGeographicFeature.AliasPostArticle = tmpAddress.PostArticle;
                            referenceFeature.StreetAddressableGeographicFeature.AliasPostDirectional = tmpAddress.PostDirectional;
                            referenceFeature.StreetAddressableGeographicFeature.AliasPostQualifier = tmpAddress.PostQualifier;
                            referenceFeature.StreetAddressableGeographicFeature.AliasPreArticle = tmpAddress.PreArticle;
                            referenceFeature.StreetAddressableGeographicFeature.AliasPreDirectional = tmpAddress.PreDirectional;
                            referenceFeature.StreetAddressableGeographicFeature.AliasPreQualifier = tmpAddress.PreQualifier;
                            referenceFeature.StreetAddressableGeographicFeature.AliasPreType = tmpAddress.PreType;
                            referenceFeature.StreetAddressableGeographicFeature.AliasSuffix = tmpAddress.Suffix;
                            referenceFeature.StreetAddressableGeographicFeature.AliasSuiteType = tmpAddress.SuiteType;
                            referenceFeature.StreetAddressableGeographicFeature.AliasSuiteNumber = tmpAddress.SuiteNumber;

                        }
                    }
                }

                referenceFeatureSet.TimeEndAliasAddressParsing = DateTime.Now;
            }
            catch (Exception e)
            {
                // The same exception is stored on the feature and on the set; since the set holds
                // only this one feature, the two stay consistent.
                referenceFeature.Exception = e;
                referenceFeature.ExceptionOccurred = true;
                referenceFeature.Error = e.Message;

                referenceFeatureSet.Exception = e;
                referenceFeatureSet.ExceptionOccurred = true;
                referenceFeatureSet.Error = e.Message;
                
            }

            // The feature is added even after a failure, so consumers must check ExceptionOccurred
            // rather than assuming every feature in the set is usable.
            referenceFeatureSet.ReferenceFeatures.Add(referenceFeature);

            referenceFeatureSet.TimeEndGetFeaturesFromDataRow = DateTime.Now;

            return referenceFeatureSet;


        }

        /// <summary>
        /// Builds a NickleStreet from the shared columns plus the columns carrying the given side's
        /// prefix ("l" or "r"). Any exception, including a missing column or an unsupported side,
        /// is stored on the returned feature instead of being thrown, so the caller always gets an
        /// object back.
        /// </summary>
        public IStreetAddressableGeographicFeature GetSingleSidedFeatureFromRawDataRow(StreetAddress address, DataRow dr, StreetSide side)
        {
            NickleStreet f = new NickleStreet();

            try
            {

                // State comes from the input address, not from the row, and Country is fixed to
                // "US".
                f.State = address.State;
                f.Country = "US";
                f.StreetSide = side;

                double fromlat = Convert.ToDouble(dr["fromlat"]);
                double fromlon = Convert.ToDouble(dr["fromlon"]);
                double tolat = Convert.ToDouble(dr["tolat"]);
                double tolon = Convert.ToDouble(dr["tolon"]);

                // Point takes longitude first and latitude second (x then y). The Line spans only
                // the two end coordinates of the segment.
                Point p1 = new Point(fromlon, fromlat);
                Point p2 = new Point(tolon, tolat);

                f.Geometry = new Line(p1, p2);
                // Uses the source's CoordinateUnits, which the constructor set to DecimalDegrees.
                f.Geometry.CoordinateUnits = this.CoordinateUnits;




                f.StreetId = Convert.ToString(dr["tlid"]);
                f.FullName = Convert.ToString(dr["fullName"]);
                f.PreDirectional = Convert.ToString(dr["preDirAbrv"]);
                f.PreType = Convert.ToString(dr["preTypAbrv"]);
                f.PreQualifier = Convert.ToString(dr["preQualAbr"]);
                f.StreetName = Convert.ToString(dr["name"]);
                // Suffix is read from the suffix-type column and PostDirectional from the
                // suffix-direction column; the pre- columns map the same way.
                f.Suffix = Convert.ToString(dr["sufTypAbrv"]);
                f.PostDirectional = Convert.ToString(dr["sufDirAbrv"]);
                f.PostQualifier = Convert.ToString(dr["sufQualAbr"]);
                // Selected as edges_fullname; the lookup with a capital N matches through the
                // case-insensitive column lookup.
                f.AliasFullName = Convert.ToString(dr["edges_fullName"]);




                // DBNull is checked before the cast because casting DBNull to SqlGeography would
                // throw. The SRID is copied only from a non-null geography; STSrid is a SqlInt32,
                // so the cast to int needs a value.
                if (DBNull.Value != dr["shapeGeog"])
                {
                    f.Geometry.SqlGeography = (SqlGeography)(dr["shapeGeog"]);
                    if (!f.Geometry.SqlGeography.IsNull)
                    {
                        f.Geometry.SRID = (int)f.Geometry.SqlGeography.STSrid;
                    }
                }
                if (DBNull.Value != dr["shapeGeom"])
                {
                    f.Geometry.SqlGeometry = (SqlGeometry)(dr["shapeGeom"]);
                }



                // The prefix chooses which half of the row to read; any StreetSide other than Left
                // or Right throws, and the catch below records it.
                string leftRight = "";
                if (side == StreetSide.Left)
                {
                    leftRight = "l";
                }
                else if (side == StreetSide.Right)
                {
                    leftRight = "r";
                }
                else
                {
                    throw new Exception("Street is neither a left or right side: " + side);
                }


                // The unparsed range strings are kept as read so the original text stays available
                // next to the parsed ranges.
                string addressRangeFromRaw = Convert.ToString(dr[leftRight + "FromAdd"]);
                string addressRangeToRaw = Convert.ToString(dr[leftRight + "ToAdd"]);

                f.AddressRangeFromRaw = addressRangeFromRaw;
                f.AddressRangeToRaw = addressRangeToRaw;



                // The Add columns give the main range: the _Number columns hold the numeric parts
                // and the _Unit columns the unit parts of the from and to values.
                string cleansedMajorStartNumber = Convert.ToString(dr[leftRight + "FromAdd_Number"]);
                string cleansedMajorEndNumber = Convert.ToString(dr[leftRight + "ToAdd_Number"]);
                string cleansedMajorUnit = Convert.ToString(dr[leftRight + "FromAdd_Unit"]);
                string cleansedMajorEndUnit = Convert.ToString(dr[leftRight + "ToAdd_Unit"]);


                // The HN columns give a second from/to pair used below only when it differs from
                // the Add pair.
                string cleansedMinorStartNumber = Convert.ToString(dr[leftRight + "fromHN_Number"]);
                string cleansedMinorEndNumber = Convert.ToString(dr[leftRight + "toHN_Number"]);
                string cleansedMinorUnit = Convert.ToString(dr[leftRight + "fromHN_Unit"]);
                string cleansedMinorEndUnit = Convert.ToString(dr[leftRight + "ToHN_Unit"]);


                


                // AddressRangeMajor holds the numeric parts of the Add pair and AddressRangeMinor
                // holds their unit parts.
                f.AddressRangeMajor = new AddressRange(cleansedMajorStartNumber, cleansedMajorEndNumber);
                f.AddressRangeMinor = new AddressRange(cleansedMajorUnit, cleansedMajorEndUnit);

                // The HN pair is attached only when both of its numbers exist and either differs
                // from the Add pair, compared ignoring case. Example: Add 100–198 with HN 100–198
                // adds nothing; HN 101–199 sets the HouseNumberRange ranges and calls
                // CreateSuperAddressRange.
                if (!string.IsNullOrEmpty(cleansedMinorStartNumber))
                {
                    if (!string.IsNullOrEmpty(cleansedMinorEndNumber))
                    {
                        if ((string.Compare(cleansedMajorStartNumber, cleansedMinorStartNumber, true) != 0) ||
                            (string.Compare(cleansedMajorEndNumber, cleansedMinorEndNumber, true) != 0))
                        {
                            f.AddressRangeHouseNumberRangeMajor = new AddressRange(cleansedMinorStartNumber, cleansedMinorEndNumber);
                            f.AddressRangeHouseNumberRangeMinor = new AddressRange(cleansedMinorUnit, cleansedMinorEndUnit);
                            f.CreateSuperAddressRange();
                        }
                    }
                }


                // All place fields come from the side-prefixed aliases, so a right-side feature
                // gets the right-side ZIP and place names.
                f.ZIP = Convert.ToString(dr[leftRight + "Zip"]);
                f.ZIPPlus4 = Convert.ToString(dr[leftRight + "ZipPlus4"]);
                f.CityCode = Convert.ToString(dr[leftRight + "placeFp10"]);
                f.City = Convert.ToString(dr[leftRight + "placeName10"]);
                f.ConsolidatedCityCode = Convert.ToString(dr[leftRight + "conCtyFp10"]);
                f.ConsolidatedCity = Convert.ToString(dr[leftRight + "conCtyName10"]);
                f.MinorCivilDivisionCode = Convert.ToString(dr[leftRight + "subMcdFp10"]);
                f.MinorCivilDivision = Convert.ToString(dr[leftRight + "subMcdName10"]);
                f.CountySubregionCode = Convert.ToString(dr[leftRight + "couSubFp10"]);
                f.CountySubregion = Convert.ToString(dr[leftRight + "couSubName10"]);
                f.CountyCode = Convert.ToString(dr[leftRight + "countyFp10"]);
                f.County = Convert.ToString(dr[leftRight + "countyName10"]);

                // The census tract, block group and block codes come from the same side-prefixed
                // columns.
                f.CensusBlockGroup = Convert.ToString(dr[leftRight + "blkGrpCe10"]);
                f.CensusBlock = Convert.ToString(dr[leftRight + "blockCe10"]);
                f.CensusTract = Convert.ToString(dr[leftRight + "tractCe10"]);


                // When the place name is empty, City is filled from the first non-empty of
                // consolidated city, minor civil division, county subdivision and county. Example:
                // empty place and consolidated city with a non-empty minor civil division gives
                // that division's name. CityCode is left unchanged.
                if (string.IsNullOrEmpty(f.City))
                {
                    if (!string.IsNullOrEmpty(f.ConsolidatedCity))
                    {
                        f.City = f.ConsolidatedCity;
                    }
                    else if (!string.IsNullOrEmpty(f.MinorCivilDivision))
                    {
                        f.City = f.MinorCivilDivision;
                    }
                    else if (!string.IsNullOrEmpty(f.CountySubregion))
                    {
                        f.City = f.CountySubregion;
                    }
                    else if (!string.IsNullOrEmpty(f.County))
                    {
                        f.City = f.County;
                    }
                }

                // Lane count comes from Lanes.FromTIGERRoadClass on LaneCategoryStr; zero or a
                // negative result falls back to one lane.
                double numberOfLanes = Lanes.FromTIGERRoadClass(f.LaneCategoryStr);
                if (numberOfLanes > 0)
                {
                    f.NumberOfLanes = numberOfLanes;
                }
                else
                {
                    f.NumberOfLanes = 1;
                }



            }
            catch (Exception e)
            {
                // The error is recorded on the feature and the partly filled feature is returned;
                // fields set before the failure keep their values.
                f.Exception = e;
                f.ExceptionOccurred = true;
                f.Error = e.Message;
            }

            return f;
        }


        

        #endregion


        #region Validation

        /// <summary>
        /// Checks, in order: state present, state valid, ZIP or city-and-state, street name, house
        /// number. With shouldThrowException true, the first failure throws
        /// RequiredParameterException. With false, every check runs and the method returns false if
        /// any failed.
        /// </summary>
        public override bool ValidateParameters(StreetAddress streetAddress, bool shouldThrowException)
        {


            bool ret = true;

            // The ValidateableStreetAddress wrapper supplies the HasState, HasValidZIP and
            // HasCityState tests used below.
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
                // State validity is checked only when a state exists, so a missing state gives one
                // failure, not two.
                if (!StateUtils.isState(address.State))
                {

                    ret = false;
                    if (shouldThrowException)
                    {
                        throw new RequiredParameterException(Name + ": valid state is required");
                    }

                }
            }

            
            {
                // A valid ZIP alone satisfies this check; without one, city and state are both
                // needed. Example: no ZIP with city and state present passes, while no ZIP and no
                // city fails.
                if (!address.HasValidZIP)
                {
                    if (!address.HasCityState)
                    {
                        ret = false;
                        if (shouldThrowException)
                        {
                            throw new RequiredParameterException(Name + ": Either city and state or zip code are required");
                        }
                    }
                }

            }


            // Both the street name and the house number are required because every query builder
            // filters on the street-name Soundex, and most also filter on the house number.
            if (string.IsNullOrEmpty(address.StreetName))
            {
                ret = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": Street name is required");
                }

            }
            if (string.IsNullOrEmpty(address.Number))
            {
                ret = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": Street number is required");
                }

            }



            return ret;

        }
        #endregion Validation


        #region Build Queries



        /// <summary>
        /// Returns exactly two queries, Left first and then Right, one for each per-state table.
        /// Allowing nearby matches switches to the variant without house-number filtering and with
        /// a ZIP prefix match, so segments away from the number can still be found. Each builder
        /// call receives its own clone of parameterSet.
        /// </summary>
        public override ReferenceSourceQuery[] BuildExactSoundexQueries(ParameterSet parameterSet)
        {

            List<ReferenceSourceQuery> queries = new List<ReferenceSourceQuery>();
            

            if (parameterSet.ShouldAllowNearbyMatches)
            {
                queries.Add(
                    BuildExactSoundexQueryAllPlacesTogetherNoNumbers(parameterSet.Clone(), "Left", PlaceTypes.City));
                queries.Add(
                    BuildExactSoundexQueryAllPlacesTogetherNoNumbers(parameterSet.Clone(), "Right", PlaceTypes.City));
            }
            else
            {
                queries.Add(
                    BuildExactSoundexQueryAllPlacesTogether(parameterSet.Clone(), "Left", PlaceTypes.City));
                
                queries.Add(
                        BuildExactSoundexQueryAllPlacesTogether(parameterSet.Clone(), "Right", PlaceTypes.City));
            }


            


            return queries.ToArray();

        }


        /// <summary>
        /// Builds a query with no parity or house-number range test: the street name's Soundex
        /// (plus alternate spellings) must match, together with a ZIP prefix or the city's Soundex
        /// in any of the five place-name columns. The side string picks both the table and the
        /// SELECT fragment.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQueryAllPlacesTogetherNoNumbers(ParameterSet parameterSet, string side, PlaceTypes placeType)
        {


            string baseSql = null;
            ValidateableStreetAddress address = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress); 
            // Without a state there is no table to read, so baseSql stays null and the command
            // below is created without any SQL text.
            if (!string.IsNullOrEmpty(address.State))
            {
                string select = "";
                string from = "";
                string where = "";






                select += baseSelectClause;
                // The side is compared ignoring case, so "Left" and "left" both select the left
                // fragment.
                if (string.Compare(side, "left", true) == 0)
                {
                    select += baseSelectLeftClause;
                }
                if (string.Compare(side, "right", true) == 0)
                {
                    select += baseSelectRightClause;
                }

                from += "  from ";
                // Database name from the open connection, state with any "]" doubled to stay
                // inside the bracket quoting, and the side appended as given. Example: state "CA",
                // side "Left" gives [db].[dbo].[CA_Left], so side must match the table suffix
                // exactly.
                from += "[" + QueryManager.Connection.Database + "].[dbo].[" + address.State.Replace("]", "]]") + "_" + side + "] ";

                where += "  where ";

                where += "\t\t\t( ";
                where += "\t\t\tName_Soundex=@param1 ";

                // Only the first true condition adds alternate name terms: pre-type, then numeric
                // abbreviation, then number words, then a plain number. The parameter block
                // further down follows the same if/else chain, so any referenced @param12 or
                // @param13 gets a value; the two chains must be changed together.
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

                // ZIP and city are OR-ed inside one parenthesized group, with OR written only when
                // both are present.
                if (!string.IsNullOrEmpty(address.ZIP))
                {
                    where += "\t\t    zip like @param2" ;
                    if (!string.IsNullOrEmpty(address.City))
                    {
                        where += "\t\t    OR ";
                    }
                }
                if (!string.IsNullOrEmpty(address.City))
                {
                    where += "\t\t    placeName10_Soundex=@param3 ";
                    where += "          OR ";
                    where += "\t\t    conCtyName10_Soundex=@param4 ";
                    where += "          OR ";
                    where += "\t\t    subMcdName10_Soundex=@param5 ";
                    where += "          OR ";
                    where += "\t\t    couSubName10_Soundex=@param6 ";
                    where += "          OR ";
                    where += "\t\t    countyName10_Soundex=@param7 ";
                }

                where += "\t\t)  ";


                baseSql = select + from + where;
                baseSql = baseSql.Replace("\t", " ");
                baseSql = baseSql.Replace("\n", " ");
            }


            // Only the first three characters of the ZIP are used for the LIKE prefix. Example:
            // "90089" gives "900", so param2 becomes "900%" and matches any ZIP starting with 900;
            // a ZIP of three or fewer characters is used whole.
            string zipPattern = "";
            if (!string.IsNullOrEmpty(address.ZIP))
            {
                if (address.ZIP.Length > 3)
                {
                    zipPattern = address.ZIP.Substring(0, 3);
                }
                else
                {
                    zipPattern = address.ZIP;
                }
            }
            // param1 is always bound; param2 only with a ZIP and param3 to param7 only with a
            // city, matching the conditions used when the WHERE text was built.
            SqlCommand command = new SqlCommand(baseSql);
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName)));
            if (!string.IsNullOrEmpty(address.ZIP))
            {
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", System.Data.SqlDbType.VarChar, zipPattern + "%"));
            }
            if (!string.IsNullOrEmpty(address.City))
            {
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            }


            if (!string.IsNullOrEmpty(parameterSet.StreetAddress.PreType))
            {
                // With a pre-type, the alternate code is the Soundex of pre-type and street name
                // joined by a space.
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.PreType + " " + parameterSet.StreetAddress.StreetName)));
            }
            else if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
            {
                // A numeric abbreviation gets the Soundex of its spelled-out words as the
                // alternate.
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true))));
            }
            else if (parameterSet.StreetAddress.NameIsNumberWords)
            {
                // Number words get the Soundex of their numeric-abbreviation form, bound as
                // param13 because the SQL above references @param13 in this case.
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName))));
            }
            else if (parameterSet.StreetAddress.NameIsNumber)
            {
                // A plain number gets two alternates: its spelled-out words and the digits
                // followed by their ordinal suffix. Convert.ToInt32 throws on a name outside
                // Int32, and nothing in this builder catches that.
                string wordNoSuffix = NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true);
                string encodingNoSuffix = SoundexEncoder.ComputeEncodingOld(wordNoSuffix);

                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", System.Data.SqlDbType.VarChar, encodingNoSuffix));


                int number = Convert.ToInt32(parameterSet.StreetAddress.StreetName);
                string suffix = NumberUtils.getNumericAbbreviationSuffixForNumber(number);

                string encodingWithSuffix = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName + suffix);
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", System.Data.SqlDbType.VarChar, encodingWithSuffix));
            }


            // The query is always tagged Exact with PlaceTypes.None, whatever placeType was passed
            // in. AttemptedStreetAddress stores the Soundex codes of street name and city in place
            // of the original text, recording what was actually compared.
            ReferenceSourceQuery query = new ReferenceSourceQuery(parameterSet.Clone(), command, FeatureMatchTypes.Exact, PlaceTypes.None);
            query.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            query.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName);
            query.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City);
            // Side stays with the query so its results can be tied back to the table it read.
            query.Side = side;


            return query;
            
        }



        /// <summary>
        /// Like BuildExactSoundexQueryAllPlacesTogetherNoNumbers, but the ZIP must match exactly,
        /// and segments must share the house number's parity and contain the number in either
        /// direction. A leading SAINT gets an ST alternate, and numeric forms get a third
        /// alternate, the bare number.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQueryAllPlacesTogether(ParameterSet parameterSet, string side, PlaceTypes placeType)
        {


            string baseSql = null;
            ValidateableStreetAddress address = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress); 
            if (!string.IsNullOrEmpty(address.State))
            {


                // For 123: remainder is 1, isHouseNumberOdd is true, isFromHouseNumberEven is false,
                // and the filter is fromHn_Number_Even = 0. For 124 the filter is
                // fromHn_Number_Even = 1.
                int remainder = address.NumberInt % 2;
                bool isHouseNumberOdd = Convert.ToBoolean(remainder);
                bool isFromHouseNumberEven = !isHouseNumberOdd;


                string select = "";
                string from = "";
                string where = "";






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
                from += "[" + QueryManager.Connection.Database + "].[dbo].[" + address.State.Replace("]", "]]") + "_" + side + "] ";

                where += "  where ";

                where += "\t\t\t( ";
                where += "\t\t\tName_Soundex=@param1 ";

                // Order of the chain matters: a pre-type wins over a SAINT name, which wins over
                // the numeric forms. The parameter chain further down repeats this order so every
                // referenced parameter is bound.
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

                // Exact ZIP equality, unlike the three-character LIKE prefix used when nearby
                // matches are allowed.
                if (!string.IsNullOrEmpty(address.ZIP))
                {
                    where += "\t\t    zip=@param2" ;
                    if (!string.IsNullOrEmpty(address.City))
                    {
                        where += "\t\t    OR ";
                    }
                }
                if (!string.IsNullOrEmpty(address.City))
                {
                    where += "\t\t    placeName10_Soundex=@param3 ";
                    where += "          OR ";
                    where += "\t\t    conCtyName10_Soundex=@param4 ";
                    where += "          OR ";
                    where += "\t\t    subMcdName10_Soundex=@param5 ";
                    where += "          OR ";
                    where += "\t\t    couSubName10_Soundex=@param6 ";
                    where += "          OR ";
                    where += "\t\t    countyName10_Soundex=@param7 ";
                }

                where += "\t\t)  ";


                where += "\t    and  ";
                where += "\t\tfromHn_Number_Even = " + Convert.ToInt32(isFromHouseNumberEven) + " ";
                where += "\t\tand  ";

                where += "\t\t( ";
                where += "\t\t\t( fromHn_Number >=@param8 and toHn_Number <=@param9 ) ";
                where += "\t\t\tor  ";
                where += "\t\t\t( fromHn_Number <=@param10 and toHn_Number >=@param11 ) ";
                where += "\t\t) ";


                baseSql = select + from + where;
                baseSql = baseSql.Replace("\t", " ");
                baseSql = baseSql.Replace("\n", " ");
            }


            


            SqlCommand command = new SqlCommand(baseSql);
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName)));
            if (!string.IsNullOrEmpty(address.ZIP))
            {
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", System.Data.SqlDbType.VarChar, address.ZIP));
            }

            if (!string.IsNullOrEmpty(address.City))
            {
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            }
            // The four range placeholders all carry the same house number, one for each bound in
            // the two containment tests.
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", System.Data.SqlDbType.VarChar, address.NumberInt));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", System.Data.SqlDbType.VarChar, address.NumberInt));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", System.Data.SqlDbType.VarChar, address.NumberInt));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", System.Data.SqlDbType.VarChar, address.NumberInt));


            if (!string.IsNullOrEmpty(parameterSet.StreetAddress.PreType))
            {
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.PreType + " " + parameterSet.StreetAddress.StreetName)));
            }
            else if (parameterSet.StreetAddress.StreetName.ToUpper().StartsWith("SAINT"))
            {
                // Every occurrence of SAINT in the upper-cased name is replaced. Example: "Saint
                // Marys" becomes "ST MARYS" before encoding.
                string tmpStr = parameterSet.StreetAddress.StreetName.ToUpper().Replace("SAINT", "ST");
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(tmpStr)));
            }
            else if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
            {
                // A numeric abbreviation gets two alternates: its spelled-out words as param12 and
                // its number part alone as param13.
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true))));
                int validNumber = NumberUtils.GetNumberPartOfNumericAbbreviation(parameterSet.StreetAddress.StreetName);
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(validNumber.ToString())));

            }
            else if (parameterSet.StreetAddress.NameIsNumberWords)
            {
                // Number words are converted to a numeric abbreviation; that form's code is
                // param13 and the code of its number part is param14.
                string validString = NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName);
                int validNumber = NumberUtils.GetNumberPartOfNumericAbbreviation(validString);
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(validString)));
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param14", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(validNumber.ToString())));
            }
            else if (parameterSet.StreetAddress.NameIsNumber)
            {
                // A plain number gets three alternates: its words (param12), the digits with an
                // ordinal suffix (param13) and the bare digits (param14).
                string wordNoSuffix = NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true);
                string encodingNoSuffix = SoundexEncoder.ComputeEncodingOld(wordNoSuffix);

                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param12", System.Data.SqlDbType.VarChar, encodingNoSuffix));


                int number = Convert.ToInt32(parameterSet.StreetAddress.StreetName);
                string suffix = NumberUtils.getNumericAbbreviationSuffixForNumber(number);

                string encodingWithSuffix = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName + suffix);
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param13", System.Data.SqlDbType.VarChar, encodingWithSuffix));
                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param14", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(number.ToString())));
            }


            ReferenceSourceQuery query = new ReferenceSourceQuery(parameterSet.Clone(), command, FeatureMatchTypes.Exact, PlaceTypes.None);
            query.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            query.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName);
            query.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City);
            query.Side = side;


            return query;
            
        }


        public ReferenceSourceQuery BuildExactSoundexQueryPlaceOrAllOtherTogether(ParameterSet parameterSet, string side, PlaceTypes placeType)
        {


            string baseSql = null;
            ValidateableStreetAddress address = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress); 
            if (!string.IsNullOrEmpty(address.State))
            {


                // Same parity selection as in the other number-filtered builders: an even number
                // gives 1 and an odd number 0 in the fromHn_Number_Even filter.
                int remainder = address.NumberInt % 2;
                bool isHouseNumberOdd = Convert.ToBoolean(remainder);
                bool isFromHouseNumberEven = !isHouseNumberOdd;



                string select = "";
                string from = "";
                string where = "";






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
                from += "[" + QueryManager.Connection.Database + "].[dbo].[" + address.State.Replace("]", "]]") + "_" + side + "] ";

                where += "  where ";


                // Numeric abbreviations and number words get one alternate spelling in
                // parentheses; all other names, including those with a pre-type or starting with
                // SAINT, match on their own Soundex only.
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation || parameterSet.StreetAddress.NameIsNumberWords)
                {
                    where += "\t\t\t( ";
                    where += "\t\t\tName_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName) + "' ";
                    if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tName_Soundex = '" + SoundexEncoder.ComputeEncodingOld(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true)) + "' ";
                    }
                    else if (parameterSet.StreetAddress.NameIsNumberWords)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tName_Soundex = '" + SoundexEncoder.ComputeEncodingOld(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName)) + "' ";
                    }
                    where += "\t\t\t) ";
                }
                else
                {
                    where += "\t\t\tName_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName) + "' ";
                }


                where += "\t\tand  ";

                where += "\t\t(  ";

                where += "\t\tzip = @param2 ";
                where += "\t\tOR ";

                switch (placeType)
                {

                    case PlaceTypes.City:
                        where += "\t\tplaceName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    // These four place types fall through to one shared group, so asking for any
                    // of them tests all four non-city place columns.
                    case PlaceTypes.ConsolidatedCity:
                    case PlaceTypes.County:
                    case PlaceTypes.MinorCivilDivision:
                    case PlaceTypes.CountySubregion:
                        where += "      ( ";
                        where += "\t\tconCtyName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        where += "      OR ";
                        where += "\t\tsubMcdName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        where += "      OR ";
                        where += "\t\tcouSubName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        where += "      OR ";
                        where += "\t\tcountyName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        where += "      ) ";
                        break;
                    // Any other place type, such as None or Zip, throws from the builder itself;
                    // the exception is not caught here.
                    default:
                        throw new Exception("Unexpected or unimplemented place type: " + placeType);

                }
                where += "\t\t)  ";


                
                

                where += "\t    and  ";
                where += "\t\tfromHn_Number_Even = " + Convert.ToInt32(isFromHouseNumberEven) + " ";
                where += "\t\tand  ";

                where += "\t\t( ";
                where += "\t\t\t( fromHn_Number >= " + address.NumberInt + " and toHn_Number <= " + address.NumberInt + " ) ";
                where += "\t\t\tor  ";
                where += "\t\t\t( fromHn_Number <= " + address.NumberInt + " and toHn_Number >= " + address.NumberInt + " ) ";
                where += "\t\t) ";


                baseSql = select + from + where;
                baseSql = baseSql.Replace("\t", " ");
                baseSql = baseSql.Replace("\n", " ");
            }

            SqlCommand command = new SqlCommand(baseSql);
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", System.Data.SqlDbType.VarChar, address.ZIP));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", System.Data.SqlDbType.VarChar, address.NumberInt));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", System.Data.SqlDbType.VarChar, address.NumberInt));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", System.Data.SqlDbType.VarChar, address.NumberInt));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", System.Data.SqlDbType.VarChar, address.NumberInt));


            ReferenceSourceQuery query = new ReferenceSourceQuery(parameterSet.Clone(), command, FeatureMatchTypes.Exact, PlaceTypes.None);
            query.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            query.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName);
            query.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City);
            query.Side = side;


            return query;
            
        }





        public ReferenceSourceQuery BuildExactSoundexQueryByPlace(ParameterSet parameterSet, string side, PlaceTypes placeType)
        {


            string baseSql = null;
            ValidateableStreetAddress address = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress); 
            if (!string.IsNullOrEmpty(address.State))
            {
                int remainder = address.NumberInt % 2; 
                bool isHouseNumberOdd = Convert.ToBoolean(remainder);
                bool isFromHouseNumberEven = !isHouseNumberOdd;


                string select = "";
                string from = "";
                string where = "";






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

                from += "[" + QueryManager.Connection.Database + "].[dbo].[" + address.State.Replace("]", "]]") + "_" + side + "] ";


                where += "  where ";

                // Each place type maps to exactly one column; Zip compares the raw ZIP and the
                // others compare the city's Soundex.
                switch(placeType)
                {
                    case PlaceTypes.City:
                        where += "\t\tplaceName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.ConsolidatedCity:
                        where += "\t\tconCtyName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.County:
                        where += "\t\tcountyName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.CountySubregion:
                        where += "\t\tcouSubName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.MinorCivilDivision:
                        where += "\t\tsubMcdName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.Zip:
                        where += "\t\tzip = @param2 ";
                        break;
                }
               
                where += "\t    and  ";
                // Same street-name rule as BuildExactSoundexQueryPlaceOrAllOtherTogether: one
                // alternate for numeric abbreviations or number words, none otherwise.
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation || parameterSet.StreetAddress.NameIsNumberWords)
                {
                    where += "\t\t\t( ";
                    where += "\t\t\tName_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName) + "' ";
                    if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tName_Soundex = '" + SoundexEncoder.ComputeEncodingOld(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true)) + "' ";
                    }
                    else if (parameterSet.StreetAddress.NameIsNumberWords)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tName_Soundex = '" + SoundexEncoder.ComputeEncodingOld(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName)) + "' ";
                    }
                    where += "\t\t\t) ";
                }
                else
                {
                    where += "\t\t\tName_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName) + "' ";
                }
                where += "\t    and  ";
                where += "\t\tfromHn_Number_Even = " + Convert.ToInt32(isFromHouseNumberEven) + " ";
                where += "\t    and  ";
                where += "\t    (  ";
                where += "\t\t\t fromHn_Number >= " + address.NumberInt + " and toHn_Number <= " + address.NumberInt + "  ";
                where += "\t    OR  ";
                where += "\t\t\t fromHn_Number <= " + address.NumberInt + " and toHn_Number >= " + address.NumberInt + "  ";
                where += "\t    )  ";



                baseSql = select + from + where;
                baseSql = baseSql.Replace("\t", " ");
                baseSql = baseSql.Replace("\n", " ");
            }

            SqlCommand command = new SqlCommand(baseSql);
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", System.Data.SqlDbType.VarChar, address.ZIP));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", System.Data.SqlDbType.VarChar, address.NumberInt));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", System.Data.SqlDbType.VarChar, address.NumberInt));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", System.Data.SqlDbType.VarChar, address.NumberInt));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", System.Data.SqlDbType.VarChar, address.NumberInt));


            ReferenceSourceQuery query = new ReferenceSourceQuery(parameterSet.Clone(), command, FeatureMatchTypes.Exact, PlaceTypes.None);
            query.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            query.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName);
            query.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City);
            query.Side = side;


            return query;
            
        }


        /// <summary>
        /// Same filters as BuildExactSoundexQueryByPlace, except that the range test is limited to
        /// the one direction named by streetNumberRangeType. Running both orders separately lets
        /// results be told apart by how the segment's numbers run.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQueryByPlaceAndAddressRangeOrder(ParameterSet parameterSet, string side, PlaceTypes placeType, StreetNumberRangeOrderType streetNumberRangeType)
        {


            string baseSql = null;
            ValidateableStreetAddress address = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress); 
            if (!string.IsNullOrEmpty(address.State))
            {
                int remainder = address.NumberInt % 2; 
                bool isHouseNumberOdd = Convert.ToBoolean(remainder);
                bool isFromHouseNumberEven = !isHouseNumberOdd;


                string select = "";
                string from = "";
                string where = "";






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

                from += "[" + QueryManager.Connection.Database + "].[dbo].[" + address.State.Replace("]", "]]") + "_" + side + "] ";


                where += "  where ";

                // Place filtering is identical to BuildExactSoundexQueryByPlace, one column per
                // place type.
                switch (placeType)
                {
                    case PlaceTypes.City:
                        where += "\t\tplaceName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.ConsolidatedCity:
                        where += "\t\tconCtyName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.County:
                        where += "\t\tcountyName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.CountySubregion:
                        where += "\t\tcouSubName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.MinorCivilDivision:
                        where += "\t\tsubMcdName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        break;
                    case PlaceTypes.Zip:
                        where += "\t\tzip = @param2 ";
                        break;
                }
                where += "\t    and  ";
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation || parameterSet.StreetAddress.NameIsNumberWords)
                {
                    where += "\t\t\t( ";
                    where += "\t\t\tName_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName) + "' ";
                    if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tName_Soundex = '" + SoundexEncoder.ComputeEncodingOld(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true)) + "' ";
                    }
                    else if (parameterSet.StreetAddress.NameIsNumberWords)
                    {
                        where += "\t\t\tOR ";
                        where += "\t\t\tName_Soundex = '" + SoundexEncoder.ComputeEncodingOld(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName)) + "' ";
                    }
                    where += "\t\t\t) ";
                }
                else
                {
                    where += "\t\t\tName_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName) + "' ";
                }
                where += "\t    and  ";
                where += "\t\tfromHn_Number_Even = " + Convert.ToInt32(isFromHouseNumberEven) + " ";
                where += "\t    and  ";


                switch (streetNumberRangeType)
                {
                    // For FromGreaterThanTo this test keeps rows where from >= number >= to. For 150
                    // it matches a range of 198 to 100, not 100 to 198.
                    case StreetNumberRangeOrderType.FromGreaterThanTo:
                        where += "\t\t\t fromHn_Number >= " + address.NumberInt + " and toHn_Number <= " + address.NumberInt + "  ";
                        break;
                    // For FromLessThanTo the row must satisfy from <= number <= to. For 150, a
                    // range of 100 to 198 passes and 198 to 100 does not.
                    case StreetNumberRangeOrderType.FromLessThanTo:
                        where += "\t\t\t fromHn_Number <= " + address.NumberInt + " and toHn_Number >= " + address.NumberInt + "  ";
                        break;
                }



                baseSql = select + from + where;
                baseSql = baseSql.Replace("\t", " ");
                baseSql = baseSql.Replace("\n", " ");
            }


            SqlCommand command = new SqlCommand(baseSql);
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", System.Data.SqlDbType.VarChar, address.ZIP));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", System.Data.SqlDbType.VarChar, address.NumberInt));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", System.Data.SqlDbType.VarChar, address.NumberInt));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", System.Data.SqlDbType.VarChar, address.NumberInt));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", System.Data.SqlDbType.VarChar, address.NumberInt));


            ReferenceSourceQuery query = new ReferenceSourceQuery(parameterSet.Clone(), command, FeatureMatchTypes.Exact, PlaceTypes.None);
            query.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            query.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName);
            query.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City);
            query.Side = side;


            return query;

        }




        
        /// <summary>
        /// Filters first on parity and two-direction range, then the street-name Soundex with at
        /// most one alternate, then location. When both ZIP and city exist, either may match; when
        /// only one exists, it is required; with neither, no location filter is added at all.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQuery(ParameterSet parameterSet, string side, PlaceTypes placeType)
        {


            string baseSql = null;
            ValidateableStreetAddress address = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress); 
            if (!string.IsNullOrEmpty(address.State))
            {
                int remainder = address.NumberInt % 2; 
                bool isHouseNumberOdd = Convert.ToBoolean(remainder);
                bool isFromHouseNumberEven = !isHouseNumberOdd;


                string select = "";
                string from = "";
                string where = "";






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

                from += "[" + QueryManager.Connection.Database + "].[dbo].[" + address.State.Replace("]", "]]") + "_" + side + "] ";


                where += "  where ";
             

                where += "\t\tfromHn_Number_Even = " + Convert.ToInt32(isFromHouseNumberEven) + " ";
                where += "\t\tand  ";
                where += "\t\t( ";
                where += "\t\t\t( fromHn_Number >= " + address.NumberInt + " and toHn_Number <= " + address.NumberInt + " ) ";
                where += "\t\t\tor  ";
                where += "\t\t\t( fromHn_Number <= " + address.NumberInt + " and toHn_Number >= " + address.NumberInt + " ) ";
                where += "\t\t) ";

                where += "\t    and  ";
                where += "\t\t\t( ";
                where += "\t\t\tName_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName) + "' ";
                // Only numeric abbreviations and number words add an alternate; pre-type and SAINT
                // names are not expanded in this builder.
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    where += "\t\t\tOR ";
                    where += "\t\t\tName_Soundex = '" + SoundexEncoder.ComputeEncodingOld(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true)) + "' ";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    where += "\t\t\tOR ";
                    where += "\t\t\tName_Soundex = '" + SoundexEncoder.ComputeEncodingOld(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName)) + "' ";
                }
                where += "\t\t\t) ";





                // With both ZIP and city, the ZIP OR any of the five place-name Soundex columns
                // satisfies the location test. Example: a segment in the given ZIP whose place
                // name differs still matches.
                if (!string.IsNullOrEmpty(address.ZIP) && !string.IsNullOrEmpty(address.City))
                {
                    where += "\t\tand  ";
                    where += "\t\t(  ";
                    
                    where += "\t\tzip = @param2 ";
                    where += "\t\tOR ";
                    where += "      ( ";

                    where += "\t\tplaceName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                    where += "      OR ";
                    where += "\t\tconCtyName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                    where += "      OR ";
                    where += "\t\tsubMcdName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                    where += "      OR ";
                    where += "\t\tcouSubName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                    where += "      OR ";
                    where += "\t\tcountyName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                    where += "      ) ";

                    where += "\t\t)  ";


                }
                else
                {
                    // With only a ZIP, the exact ZIP is required; with only a city, one of the
                    // five place columns must match. Both are written with a leading AND, so they
                    // can stand alone after the street-name group.
                    if (!string.IsNullOrEmpty(address.ZIP))
                    {
                        where += "\t\tand  ";
                        where += "\t\tzip = @param2 ";
                    }
                    if (!string.IsNullOrEmpty(address.City))
                    {
                        where += "\t\tand ";
                        where += "      ( ";
                        where += "\t\tplaceName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        where += "      OR ";
                        where += "\t\tconCtyName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        where += "      OR ";
                        where += "\t\tsubMcdName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        where += "      OR ";
                        where += "\t\tcouSubName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        where += "      OR ";
                        where += "\t\tcountyName10_Soundex = '" + SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City) + "' ";
                        where += "      ) ";

                    }
                }



                baseSql = select + from + where;
                baseSql = baseSql.Replace("\t", " ");
                baseSql = baseSql.Replace("\n", " ");
            }

            SqlCommand command = new SqlCommand(baseSql);

            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", System.Data.SqlDbType.VarChar, address.ZIP));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", System.Data.SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(address.City)));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", System.Data.SqlDbType.VarChar, address.NumberInt));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", System.Data.SqlDbType.VarChar, address.NumberInt));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", System.Data.SqlDbType.VarChar, address.NumberInt));
            command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param11", System.Data.SqlDbType.VarChar, address.NumberInt));


            // As in the other builders, the query is tagged Exact with PlaceTypes.None, and
            // AttemptedStreetAddress carries Soundex codes rather than the typed street name and
            // city.
            ReferenceSourceQuery query = new ReferenceSourceQuery(parameterSet.Clone(), command, FeatureMatchTypes.Exact, PlaceTypes.None);
            query.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            query.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName);
            query.AttemptedStreetAddress.City = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.City);
            query.Side = side;


            return query;

        }


        #endregion
    }
}
