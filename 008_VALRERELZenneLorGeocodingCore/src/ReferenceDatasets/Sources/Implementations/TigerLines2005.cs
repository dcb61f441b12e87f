/*
 * Turns rows of per-state TIGER line tables into street-segment reference features for
 * address-range geocoding. The exact soundex lookup builds two SQL commands, one per street side.
 * Each filters by the street name's soundex code, by ZIP, place or county subdivision, and by a
 * house-number range on that side whose from number shares the input number's parity. Each
 * returned row goes to GetFeaturesFromRawDataRow, which scales the stored coordinates, trims
 * fields, strips place-name suffixes through RemoveStopWords and picks the side whose range fits.
 * The select clause built in the constructor supplies the column aliases that row mapping reads,
 * so the two must change together; GetIntersectingLines separately lists the segments that start
 * or end at a given point.
 */
using 
System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;

using VALREREL.ZenneLor.Common.Databases;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;


using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Common.GeographicObjects.Coordinates;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Implementations;

using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.AbstractClasses.LineSources.TigerLineSources;
using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatureSets;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures.Implementations;
using VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchingMethods;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;
using VALREREL.ZenneLor.Common.Exceptions.Geocoding.Parameters;
using VALREREL.ZenneLor.Common.Utils.Numbers;
using VALREREL.ZenneLor.Common.Exceptions.Geocoding.Sources;

using VALREREL.ZenneLor.Geocoding.Core.Metadata.ReferenceSources;
using VALREREL.ZenneLor.Common.Geometries;

namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.Implementations
{
    public class TigerLines2005 : AbstractTigerLineSource
    {
        
		/// <summary>
		/// Column list shared by both side queries, assembled once in the constructor;
		/// GetFeaturesFromRawDataRow reads its aliases featurePrimaryId and featureSecondaryId by
		/// name, so a column dropped here must also be dropped from that method.
		/// </summary>
		public string baseSelectClause = "";

        /// <summary>
        /// Trailing words stripped from left and right place names by RemoveStopWords; matching
        /// ignores case, so "city" also removes "City", and only the last word of a name is ever
        /// tested.
        /// </summary>
        private string[] placesStopList = { 
			                                          "CDP"
		                                              ,"zona"	
		                                              ,"urbana"	
		                                              ,"town"	
		                                              ,"city"	
		                                              ,"village"	
		                                              ,"comunidad"	
		                                              ,"borough"	
		                                              ,"municipality"	
                                                      
		                                          };

		/// <summary>
		/// Trailing words stripped from county subdivision names, e.g. "Springfield township"
		/// becomes "Springfield"; a name of a single word, such as "Census", is kept as it is.
		/// </summary>
		private string[] countySubStopList = {
		                                              "CCD"	
		                                              ,"township"	
		                                              ,"town"	
		                                              ,"Municipality"	
		                                              ,"UT"	
		                                              ,"Census"	
		                                              ,"subArea"	
		                                              ,"Area"	
		                                              ,"Borough"	
		                                              ,"County"	
		                                              ,"City"	
		                                              ,"and"	
		                                              ,"Parish"	
		                                              ,"Municipio"	
		                                              ,"precinct"	
		                                              ,"district"
													  ,"village"
													  ,"barrio"
													  ,"barrio-pueblo"
		                                          };

 


		/// <summary>
		/// Trailing words stripped from county names, e.g. "Los Angeles County" becomes "Los
		/// Angeles" and "Orleans Parish" becomes "Orleans".
		/// </summary>
		private string[] countyStopList = {
		                                              "County"	
		                                              ,"Parish"	
		                                              ,"city"	
		                                              ,"Municipio"	
		                                              ,"CCD"	
		                                              ,"Census"	
		                                              ,"subarea"	
		                                              ,"Area"	
		                                              ,"Borough"	
		                                          };


        /// <summary>
        /// A new array is built on each read: house number, street name, city, state and ZIP.
        /// ValidateParameters is looser and accepts a valid ZIP or a city with state.
        /// </summary>
        public override AddressComponents[] RequiredAddressComponents
        {
            get { return new AddressComponents[] { AddressComponents.Number, AddressComponents.StreetName, AddressComponents.City, AddressComponents.State, AddressComponents.Zip }; }
        }


        /// <summary>
        /// Sets the source's metadata, units and interpolation method, then builds
        /// baseSelectClause; the clause reads IdFieldNamePrimary and IdFieldNameSecondary, so both
        /// must hold their final values before the clause is built.
        /// </summary>
        public TigerLines2005(DataProviderType providerType, DatabaseType databaseType, string connectionString)
            : base(providerType, databaseType, connectionString)
        {
            AddressComponent = AddressComponents.Nickle;

            ReferenceFeatureType = ReferenceDatasets.ReferenceFeatures.ReferenceFeatureType.Nickle;

            SetReferenceSourceMetaData(ReferenceSourceType.Census2005TigerLines);

            // Coordinates are in decimal degrees once GetFeaturesFromRawDataRow and
            // GetIntersectingLines divide the stored integers by one million.
            CoordinateUnits = new DecimalDegrees();

            // Address range interpolation is the only interpolation method added here, in step
            // with the quality type set next.
            InterpolationMethods.Add(new AddressRangeMethod(this));

            geocodeQualityType = GeocodeQualityType.AddressRangeInterpolation;

            FeatureMatchingGeographyType = FeatureMatchingGeographyType.StreetSegment;
            
			 // The tlid column serves as the primary id; the select clause aliases it as
			 // featurePrimaryId.
			 IdFieldNamePrimary = "tlid";   
	

			baseSelectClause += "  select ";
			baseSelectClause += "  " + IdFieldNamePrimary + " as featurePrimaryId, ";
			// A secondary id column is selected only when one is set; GetFeaturesFromRawDataRow
			// makes the same check before reading featureSecondaryId.
			if (!string.IsNullOrEmpty(IdFieldNameSecondary))
			{
				baseSelectClause += "  " + IdFieldNameSecondary + " as featureSecondaryId, ";
			}
			// tlid is selected a second time under its own name because row mapping reads both
			// dr["tlid"] and dr["featurePrimaryId"].
			baseSelectClause += " tlid ";
	
            // Next come the from and to coordinates, left and right address ranges and ZIPs, the
            // name parts with the stored soundex code, the road class, and left and right tract,
            // block, county, county subdivision and place names; GetFeaturesFromRawDataRow reads
            // each of them by name.
            baseSelectClause += " ,frlat ";
            baseSelectClause += " ,frlong ";
            baseSelectClause += " ,tolat ";
            baseSelectClause += " ,tolong ";
            baseSelectClause += " ,fraddr ";
            baseSelectClause += " ,fraddl ";
            baseSelectClause += " ,toaddl ";
            baseSelectClause += " ,toaddr ";
            baseSelectClause += " ,zipl ";
            baseSelectClause += " ,zipr ";
            baseSelectClause += " ,fename ";
            baseSelectClause += " ,soundexName ";
            baseSelectClause += " ,fetype ";
            baseSelectClause += " ,fedirp ";
            baseSelectClause += " ,fedirs ";  
            baseSelectClause += " ,cfcc ";
            baseSelectClause += " ,TRACTL ";
			baseSelectClause += " ,TRACTR ";
            baseSelectClause += " ,BLOCKL ";
			baseSelectClause += " ,BLOCKR ";       
            baseSelectClause += " ,COUntyLNAME ";
            baseSelectClause += " ,COUntyRNAME ";
            baseSelectClause += " ,COUntySUBLNAME ";
            baseSelectClause += " ,COUntySUBRNAME ";
            baseSelectClause += " ,PLACELNAME ";
            baseSelectClause += " ,PLACERNAME ";  
            baseSelectClause += " ,CFCC ";

			
		}

        /// <summary>
        /// Maps one result row to a set holding a single NickleReferenceFeature whose geometry is a
        /// Street. Values are read by column name, so the row must carry the aliases from
        /// baseSelectClause. The input address supplies only the state and the parity of its house
        /// number.
        /// </summary>
        public override ReferenceFeatureSet GetFeaturesFromRawDataRow(ParameterSet parameterSet, StreetAddress address, DataRow dr)
        {
            ReferenceFeatureSet referenceFeatures = new ReferenceFeatureSet();

            NickleReferenceFeature nickleReferenceFeature = new NickleReferenceFeature();
            nickleReferenceFeature.AddressComponent = this.AddressComponent;
            

            // The validateable form supplies NumberInt, whose parity decides which side of the
            // segment is kept.
            ValidateableStreetAddress validateableAddress = ValidateableStreetAddress.FromStreetAddress(address);

            Street referenceFeatureGeometry = new Street();

            string recordId = "";

            double lat1 = 0;
            double lon1 = 0;
            double lat2 = 0;
            double lon2 = 0;

			recordId = Convert.ToString(dr["tlid"]);
			lat1 = (Convert.ToDouble(dr["frlat"]));
			lon1 = (Convert.ToDouble(dr["frlong"]));
			lat2 = (Convert.ToDouble(dr["tolat"]));
			lon2 = (Convert.ToDouble(dr["tolong"]));


			// Coordinates are stored as integer millionths of a degree: a stored frlat of 34052235
			// becomes 34.052235, and a frlong of -118243683 becomes -118.243683.
			lat1 = lat1 / 1000000;
			lon1 = lon1 / 1000000;
			lat2 = lat2 / 1000000;
			lon2 = lon2 / 1000000;


            // Point takes longitude first.
            Point p0 = new Point(lon1, lat1);
            Point p1 = new Point(lon2, lat2);

            // The segment runs from the stored from end to the stored to end;
            // GetIntersectingLines, by contrast, may swap them.
            referenceFeatureGeometry = new Street(p0, p1);

            // The state comes from the input address, not from the row; the table itself was
            // chosen by that state.
            referenceFeatureGeometry.State = address.State;
          
            referenceFeatureGeometry.CoordinateUnits = CoordinateUnits;

            referenceFeatureGeometry.Id = recordId;
			// featurePrimaryId is the aliased tlid, so PrimaryId and the geometry's Id hold the
			// same text.
			nickleReferenceFeature.PrimaryId = Convert.ToString(dr["featurePrimaryId"]);
			if (!string.IsNullOrEmpty(IdFieldNameSecondary))
			{
				nickleReferenceFeature.SecondaryId = Convert.ToString(dr["featureSecondaryId"]);
			}
		
			// House-number range ends stay strings here; they may be empty or non-numeric, which
			// the side selection below checks before parsing.
			referenceFeatureGeometry.FromAddressHouseNumberMajorRightStr = Convert.ToString(dr["fraddr"]);
	        referenceFeatureGeometry.FromAddressHouseNumberMajorLeftStr = Convert.ToString(dr["fraddl"]);
	        referenceFeatureGeometry.ToAddressHouseNumberMajorLeftStr = Convert.ToString(dr["toaddl"]);
	        referenceFeatureGeometry.ToAddressHouseNumberMajorRightStr = Convert.ToString(dr["toaddr"]);
	
	        referenceFeatureGeometry.ZIPLeft = Convert.ToString(dr["zipl"]);
	        referenceFeatureGeometry.ZIPRight = Convert.ToString(dr["zipr"]);
            referenceFeatureGeometry.Name = Convert.ToString(dr["fename"]);
            referenceFeatureGeometry.SoundexName = Convert.ToString(dr["soundexName"]);
			// A database null converts to an empty string; these three fields are assigned again
			// further down from the same columns.
			referenceFeatureGeometry.Suffix = string.IsNullOrEmpty(Convert.ToString(dr["fetype"])) ? "" :  Convert.ToString(dr["fetype"]);
			referenceFeatureGeometry.PreDirectional = string.IsNullOrEmpty(Convert.ToString(dr["fedirp"])) ? "" : Convert.ToString(dr["fedirp"]);
			referenceFeatureGeometry.PostDirectional = string.IsNullOrEmpty(Convert.ToString(dr["fedirs"])) ? "" : Convert.ToString(dr["fedirs"]);

            // The road class code, turned into a lane count further down.
            referenceFeatureGeometry.LaneCategoryStr = Convert.ToString(dr["cfcc"]);

		
	        referenceFeatureGeometry.CensusTractLeft = Convert.ToString(dr["TRACTL"]);
	        referenceFeatureGeometry.CensusTractRight = Convert.ToString(dr["TRACTR"]);
			
	        referenceFeatureGeometry.CensusBlockLeft = Convert.ToString(dr["BLOCKL"]);
	        referenceFeatureGeometry.CensusBlockRight = Convert.ToString(dr["BLOCKR"]);
			
	
	        // County, county subdivision and place names are copied raw, then stripped of trailing
	        // type words below, each kind with its own stop list.
	        referenceFeatureGeometry.FIPSCountyLeft.Name = Convert.ToString(dr["COUntyLNAME"]);
	        referenceFeatureGeometry.FIPSCountyRight.Name = Convert.ToString(dr["COUntyRNAME"]);
	        referenceFeatureGeometry.FIPSCountySubLeft.Name = Convert.ToString(dr["COUntySUBLNAME"]);
	        referenceFeatureGeometry.FIPSCountySubRight.Name = Convert.ToString(dr["COUntySUBRNAME"]);
	        referenceFeatureGeometry.FIPSPlaceLeft.Name = Convert.ToString(dr["PLACELNAME"]);
	        referenceFeatureGeometry.FIPSPlaceRight.Name = Convert.ToString(dr["PLACERNAME"]);
      
	        // RemoveStopWords returns null, empty or single-word names unchanged, so these
	        // assignments only shorten multi-word names.
	        referenceFeatureGeometry.FIPSCountyLeft.Name = RemoveStopWords(referenceFeatureGeometry.FIPSCountyLeft.Name, countyStopList);
	        referenceFeatureGeometry.FIPSCountyRight.Name = RemoveStopWords(referenceFeatureGeometry.FIPSCountyRight.Name, countyStopList);
	        referenceFeatureGeometry.FIPSCountySubLeft.Name = RemoveStopWords(referenceFeatureGeometry.FIPSCountySubLeft.Name, countySubStopList);
	        referenceFeatureGeometry.FIPSCountySubRight.Name = RemoveStopWords(referenceFeatureGeometry.FIPSCountySubRight.Name, countySubStopList);
	        referenceFeatureGeometry.FIPSPlaceLeft.Name = RemoveStopWords(referenceFeatureGeometry.FIPSPlaceLeft.Name, placesStopList);
	        referenceFeatureGeometry.FIPSPlaceRight.Name = RemoveStopWords(referenceFeatureGeometry.FIPSPlaceRight.Name, placesStopList);
	
	
	        // The ZIPs, name parts and road class are read again under upper-case column names and
	        // replace the values set above; the trims below apply to these values.
	        referenceFeatureGeometry.ZIPLeft = Convert.ToString(dr["ZIPL"]);
	        referenceFeatureGeometry.ZIPRight = Convert.ToString(dr["ZIPR"]);
	
	        referenceFeatureGeometry.PreDirectional = Convert.ToString(dr["FEDIRP"]);
	        referenceFeatureGeometry.Name = Convert.ToString(dr["FENAME"]);
	        referenceFeatureGeometry.Suffix = Convert.ToString(dr["FETYPE"]);
	        referenceFeatureGeometry.PostDirectional = Convert.ToString(dr["FEDIRS"]);
	        referenceFeatureGeometry.Cfcc = Convert.ToString(dr["CFCC"]);
	        // Country is fixed to "US" for every row.
	        referenceFeatureGeometry.Country = "US";

			// Each field is trimmed only when it has content, which keeps a null from throwing on
			// Trim; the house-number trims run before the integer checks of the side selection.
			if (!string.IsNullOrEmpty(referenceFeatureGeometry.FromAddressHouseNumberMajorRightStr))
			{
				referenceFeatureGeometry.FromAddressHouseNumberMajorRightStr = referenceFeatureGeometry.FromAddressHouseNumberMajorRightStr.Trim();
			}
			if (!string.IsNullOrEmpty(referenceFeatureGeometry.FromAddressHouseNumberMajorLeftStr))
			{
				referenceFeatureGeometry.FromAddressHouseNumberMajorLeftStr = referenceFeatureGeometry.FromAddressHouseNumberMajorLeftStr.Trim();
			}
			if (!string.IsNullOrEmpty(referenceFeatureGeometry.ToAddressHouseNumberMajorLeftStr))
			{
				referenceFeatureGeometry.ToAddressHouseNumberMajorLeftStr = referenceFeatureGeometry.ToAddressHouseNumberMajorLeftStr.Trim();
			}
			if (!string.IsNullOrEmpty(referenceFeatureGeometry.ToAddressHouseNumberMajorRightStr))
			{
				referenceFeatureGeometry.ToAddressHouseNumberMajorRightStr = referenceFeatureGeometry.ToAddressHouseNumberMajorRightStr.Trim();
			}
			if (!string.IsNullOrEmpty(referenceFeatureGeometry.ZIPLeft))
			{
				referenceFeatureGeometry.ZIPLeft = referenceFeatureGeometry.ZIPLeft.Trim();
			}
			if (!string.IsNullOrEmpty(referenceFeatureGeometry.ZIPRight))
			{
				referenceFeatureGeometry.ZIPRight = referenceFeatureGeometry.ZIPRight.Trim();
			}
			if (!string.IsNullOrEmpty(referenceFeatureGeometry.Name))
			{
				referenceFeatureGeometry.Name = referenceFeatureGeometry.Name.Trim();
			}
			if (!string.IsNullOrEmpty(referenceFeatureGeometry.SoundexName))
			{
				referenceFeatureGeometry.SoundexName = referenceFeatureGeometry.SoundexName.Trim();
			}
			if (!string.IsNullOrEmpty(referenceFeatureGeometry.Suffix))
			{
				referenceFeatureGeometry.Suffix = referenceFeatureGeometry.Suffix.Trim();
			}
			if (!string.IsNullOrEmpty(referenceFeatureGeometry.PreDirectional))
			{
				referenceFeatureGeometry.PreDirectional = referenceFeatureGeometry.PreDirectional.Trim();
			}
			if (!string.IsNullOrEmpty(referenceFeatureGeometry.PostDirectional))
			{
				referenceFeatureGeometry.PostDirectional = referenceFeatureGeometry.PostDirectional.Trim();
			}


            // Lanes.FromTIGERRoadClass maps the road class code to a lane count; zero, a negative
            // value or NaN falls back to one lane, so NumberOfLanes is always positive.
            double lanes = Lanes.FromTIGERRoadClass(referenceFeatureGeometry.LaneCategoryStr);
            if (lanes > 0)
            {
                referenceFeatureGeometry.NumberOfLanes = lanes;
            }
            else
            {
                referenceFeatureGeometry.NumberOfLanes = 1;
            }

            // The left side is used only when both ends of its range parse as integers and its
            // from number has the parity of the input's number, as the left query asks. Ranges
            // such as hyphenated numbers leave the side unset.
            if (StringUtils.StringIsInt(referenceFeatureGeometry.FromAddressHouseNumberMajorLeftStr) && StringUtils.StringIsInt(referenceFeatureGeometry.ToAddressHouseNumberMajorLeftStr) && StringUtils.ToInt(referenceFeatureGeometry.FromAddressHouseNumberMajorLeftStr) % 2 == validateableAddress.NumberInt % 2)
            {
                int l1 = StringUtils.ToInt(referenceFeatureGeometry.ToAddressHouseNumberMajorLeftStr);
                int rem = l1 % 2;

                EvenOdd evenOdd = validateableAddress.EvenOdd;

                // Only parity and integer form are tested before this side is chosen, not whether
                // the number lies in the range: input 125 with a left range 101 to 199 passes
                // because 101 % 2 equals 125 % 2, and so would input 501.
                referenceFeatureGeometry.StreetSide = StreetSide.Left;

                referenceFeatureGeometry.Valid = true;
                referenceFeatureGeometry.FromAddress = referenceFeatureGeometry.FromAddressHouseNumberMajorLeftStr;
                referenceFeatureGeometry.ToAddress = referenceFeatureGeometry.ToAddressHouseNumberMajorLeftStr;
                referenceFeatureGeometry.ZIP = referenceFeatureGeometry.ZIPLeft;
                // Empty place, subdivision and county names are stored as empty strings rather
                // than null.
                referenceFeatureGeometry.Place = string.IsNullOrEmpty(referenceFeatureGeometry.FIPSPlaceLeft.Name) ? "" : referenceFeatureGeometry.FIPSPlaceLeft.Name;
                referenceFeatureGeometry.CountySubregion = string.IsNullOrEmpty(referenceFeatureGeometry.FIPSCountySubLeft.Name) ? "" : referenceFeatureGeometry.FIPSCountySubLeft.Name;
                referenceFeatureGeometry.County = string.IsNullOrEmpty(referenceFeatureGeometry.FIPSCountyLeft.Name) ? "" : referenceFeatureGeometry.FIPSCountyLeft.Name;

            }
            // This block runs after the left one, under the same parity test as the right query.
            // When both sides have integer ranges of the input's parity, the right side's side,
            // range, ZIP and place values are the ones kept.
            if (StringUtils.StringIsInt(referenceFeatureGeometry.FromAddressHouseNumberMajorRightStr) && StringUtils.StringIsInt(referenceFeatureGeometry.ToAddressHouseNumberMajorRightStr) && StringUtils.ToInt(referenceFeatureGeometry.FromAddressHouseNumberMajorRightStr) % 2 == validateableAddress.NumberInt % 2)
            {
                int r1 = StringUtils.ToInt(referenceFeatureGeometry.ToAddressHouseNumberMajorRightStr);
                int rem = r1 % 2;

                EvenOdd evenOdd = validateableAddress.EvenOdd;

                referenceFeatureGeometry.StreetSide = StreetSide.Right;

                referenceFeatureGeometry.Valid = true;
                referenceFeatureGeometry.FromAddress = referenceFeatureGeometry.FromAddressHouseNumberMajorRightStr;
                referenceFeatureGeometry.ToAddress = referenceFeatureGeometry.ToAddressHouseNumberMajorRightStr;
                referenceFeatureGeometry.ZIP = referenceFeatureGeometry.ZIPRight;
                referenceFeatureGeometry.Place = string.IsNullOrEmpty(referenceFeatureGeometry.FIPSPlaceRight.Name) ? "" : referenceFeatureGeometry.FIPSPlaceRight.Name;
                referenceFeatureGeometry.CountySubregion = string.IsNullOrEmpty(referenceFeatureGeometry.FIPSCountySubRight.Name) ? "" : referenceFeatureGeometry.FIPSCountySubRight.Name;
                referenceFeatureGeometry.County = string.IsNullOrEmpty(referenceFeatureGeometry.FIPSCountyRight.Name) ? "" : referenceFeatureGeometry.FIPSCountyRight.Name;
            }

            nickleReferenceFeature.Geometry = referenceFeatureGeometry;

            // The feature counts as a candidate when a side was set to Left or Right.
            nickleReferenceFeature.IsValidCandidate = (referenceFeatureGeometry.StreetSide == StreetSide.Left || referenceFeatureGeometry.StreetSide == StreetSide.Right);
            
			// The set holds exactly this one feature, candidate or not.
			referenceFeatures.Add(nickleReferenceFeature);
            return referenceFeatures;
        }

        /// <summary>
        /// Drops the last space-separated word of s when it equals any entry of stopWords, ignoring
        /// case, and returns the rest trimmed. Null, empty or single-word input is returned as
        /// given, so a name that is only a stop word survives. At most one word is removed:
        /// "Fairfax County County" becomes "Fairfax County".
        /// </summary>
        public string RemoveStopWords(string s, string[] stopWords)
        {
            string ret = s;
            if (!string.IsNullOrEmpty(s))
            {

                string s1 = "";
                string s2 = "";
                // Splitting on single spaces keeps empty pieces for repeated spaces, and rejoining
                // them with single spaces restores the inner spacing, so "A  B" with B kept comes
                // back as "A  B".
                string[] pieces = s.Split(new char[] { ' ' });
                if (pieces.Length > 1)
                {
                    // s2 is the candidate stop word and s1 rebuilds every earlier piece:
                    // "Arlington CDP" gives s1 "Arlington" and s2 "CDP".
                    s2 = pieces[pieces.Length - 1];

                    for (int i = 0; i < pieces.Length - 1; i++)
                    {
                        if (i > 0)
                        {
                            s1 += " ";
                        }
                        s1 += pieces[i];

                    }

                    bool addS2 = true;

                    for (int j = 0; j < stopWords.Length; j++)
                    {
                        // A stop word must equal the whole last word, so "Townsend" is not matched
                        // by "town".
                        if (string.Compare(s2, stopWords[j], true) == 0)
                        {
                            addS2 = false;
                            break;
                        }

                    }

                    if (addS2)
                    {
                        s1 += " " + s2;
                    }
                    // Trim also removes the leading space left when the first piece is empty: "
                    // County" with the county list gives "".
                    ret = s1.Trim();
                }

            }

            return ret;
        }


        /// <summary>
        /// Checks, in this order, that a state is present, that StateUtils.isState accepts it, that
        /// there is a valid ZIP or a city with state, and that there is a street name. With
        /// shouldThrowException set, the first failing check throws a RequiredParameterException.
        /// Without it, every check runs and the result is false if any failed. The house number is
        /// not checked here.
        /// </summary>
        public override bool ValidateParameters(StreetAddress streetAddress, bool shouldThrowException)
        {
            bool valid = true;

            ValidateableStreetAddress validateableStreetAddress = ValidateableStreetAddress.FromStreetAddress(streetAddress);

            if (!validateableStreetAddress.HasState)
            {
                valid = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": state is required");
                }
            }
            else if (!StateUtils.isState(validateableStreetAddress.State))
            {
                valid = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": valid state is required");
                }
            }
			// Either location key is enough because both side queries keep a row when the ZIP, the
			// place name or the county subdivision name matches.
			if (!validateableStreetAddress.HasValidZIP && !validateableStreetAddress.HasCityState)
			{
                valid = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": Either city and state or zip code are required");
                }
			}


            // The street name feeds the soundex match that both side queries require.
            if (string.IsNullOrEmpty(validateableStreetAddress.StreetName))
            {
                valid = false;
                if (shouldThrowException)
                {
                    throw new RequiredParameterException(Name + ": Street name is required");
                }
            }

            return valid;
        }


        /// <summary>
        /// One exact soundex query per street side, left then right.
        /// </summary>
        public override ReferenceSourceQuery[] BuildExactSoundexQueries(ParameterSet parameterSet)
        {
            // The left query comes first in the array; the two commands carry the same parameters
            // and differ only in which side's columns they test.
            return new ReferenceSourceQuery[] { BuildExactSoundexQueryLeft(parameterSet, PlaceTypes.Undefined), BuildExactSoundexQueryRight(parameterSet, PlaceTypes.Undefined) };
        }

        /// <summary>
        /// Builds the left-side command. The row's soundex name must equal the input's, or the
        /// alternate spelling of a numbered name. Its zipl, placelname or countysublname must match
        /// the ZIP or city. fraddl and toaddl must be numeric, with fraddl sharing the input
        /// number's parity, and the input number must lie between them in either direction.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQueryLeft(ParameterSet parameterSet, PlaceTypes placeType)
        {
            string sql = null;
            ValidateableStreetAddress validateableStreetAddress = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);
            if (!string.IsNullOrEmpty(validateableStreetAddress.State))
            {
                // The table name is "tigerlines" plus the state's letters and digits, e.g.
                // "tigerlinesCA" for "CA"; a table name cannot be a SQL parameter, so it is
                // filtered and concatenated.
                string tablename = "tigerlines";
                tablename += SafeTableSuffix(validateableStreetAddress.State);
                // The parity is written into the SQL as a literal, 0 or 1, or -1 for a negative
                // number, since C# % keeps the sign of the dividend.
                int rem = validateableStreetAddress.NumberInt % 2;


                string select = "";
                string from = "";
                string where = "";

				// The shared column list from the constructor; changing it changes both side
				// queries.
				select += baseSelectClause;


                from += "  from ";
                from += " " + tablename + " t ";

                where += "  where ";
                where += "\t\t\t( ";
                where += "\t\t\tt.SoundexName=@param1";

                // A numbered street name also matches its other spelling: @param9 is added when
                // the name is a numeric abbreviation and @param10 when it is written in words, and
                // the parameter block below adds the same one under the same test.
                if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    where += "\t\t\tOR ";
                    where += "\t\t\tt.SoundexName=@param9";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    where += "\t\t\tOR ";
                    where += "\t\t\tt.SoundexName=@param10";
                }
                where += "\t\t\t) ";


                where += "\t\tand  ";
                where += "\t\t(  ";
                where += "\t\tzipl=@param2";
                where += "\t\tOR ";
                where += "\t\tplacelname=@param3";
                where += "\t\tOR ";
                where += "\t\tcountysublname=@param4";
                where += "\t\t)  ";
                where += "\t    and  ";
                where += "\t\tISNUMERIC(fraddl)=1 and ISnumeric(toaddl)=1 ";
                where += "\t\tand ";
                where += "\t\tconvert(int,fraddl)%2 = " + rem + " ";
                where += "\t\tand  ";
                where += "\t\t( ";
                where += "\t\t\t( CONVERT(int, fraddl) >=@param5 and CONVERT(int, toaddl) <=@param6 ) ";

                where += "\t\t\tor  ";
                where += "\t\t\t( CONVERT(int, fraddl) <=@param7 and CONVERT(int, toaddl) >=@param8 ) ";
                where += "\t\t) ";



                // Range test worked for input 125: an ascending range 101 to 199 meets fraddl <=
                // 125 and toaddl >= 125, a descending range 199 to 101 meets the other branch, and
                // 201 to 299 fails both.
                sql = select + from + where;
                // Tabs become spaces; the clause holds no newlines, so the second replace leaves
                // it unchanged.
                sql = sql.Replace("\t", " ");
                sql = sql.Replace("\n", " ");

            }
            // When the address has no state, sql is still null here and the command is created
            // without text.
            SqlCommand sqlCommand = new SqlCommand(sql);

            // param1 is the soundex code of the raw street name, compared for equality with the
            // stored SoundexName, so both must come from the same encoding.
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName)));
            // The ZIP goes to param2 as an integer and is compared with zipl; the city goes to
            // both param3 and param4, compared with the place name and the county subdivision
            // name, so a match on any one of the three keeps the row.
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, validateableStreetAddress.ZIPInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, validateableStreetAddress.City));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, validateableStreetAddress.City));
            // param5 through param8 all carry the same house number, one for each bound in the two
            // range branches.
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
            {
                // The numeric abbreviation is turned into words before encoding, so rows whose
                // name is spelled out also match.
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName,true))));
            }
            else if (parameterSet.StreetAddress.NameIsNumberWords)
            {
                // The reverse case: a spelled-out number is turned into its numeric abbreviation
                // before encoding.
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName))));
            }
            // The query is tagged as an exact match; Side records which address columns it tested.
            ReferenceSourceQuery rsq = new ReferenceSourceQuery(parameterSet.Clone(), sqlCommand, FeatureMatchTypes.Exact, PlaceTypes.Undefined);
            rsq.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            rsq.Side = "Left";

            // The attempted address holds the soundex code in place of the street name, recording
            // what the query compared.
            rsq.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName);

            return rsq;
        }

        /// <summary>
        /// Mirror of the left builder using zipr, placername, countysubrname, fraddr and toaddr,
        /// with the same parameters; keeping the two builders in step keeps both sides searched
        /// alike.
        /// </summary>
        public ReferenceSourceQuery BuildExactSoundexQueryRight(ParameterSet parameterSet, PlaceTypes placeType)
        {
            string sql = null;
            ValidateableStreetAddress validateableStreetAddress = ValidateableStreetAddress.FromStreetAddress(parameterSet.StreetAddress);
            if (!string.IsNullOrEmpty(validateableStreetAddress.State))
            {
                string tablename = "tigerlines";
                tablename += SafeTableSuffix(validateableStreetAddress.State);
                // Same parity literal as the left query; GetFeaturesFromRawDataRow tests each
                // side's from number against this parity again.
                int rem = validateableStreetAddress.NumberInt % 2;


                string select = "";
                string from = "";
                string where = "";

				select += baseSelectClause;


                from += "  from ";
                from += " " + tablename + " t ";
                where += "  where ";

                where += "\t\t\t( ";
                where += "\t\t\tt.SoundexName=@param1";

                if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
                {
                    where += "\t\t\tOR ";
                    where += "\t\t\tt.SoundexName=@param9";
                }
                else if (parameterSet.StreetAddress.NameIsNumberWords)
                {
                    where += "\t\t\tOR ";
                    where += "\t\t\tt.SoundexName=@param10";
                }
                where += "\t\t\t) ";


                where += "\t\tand  ";
                where += "\t\t(  ";
                where += "\t\tzipr=@param2 ";
                where += "\t\tOR ";
                where += "\t\tplacername=@param3 ";
                where += "\t\tOR ";
                where += "\t\tcountysubrname=@param4 ";
                where += "\t\t)  ";
                where += "\t    and  ";
                where += "\t\tISNUMERIC(fraddr)=1 and ISnumeric(toaddr)=1 ";
                where += "\t\tand ";
                where += "\t\tconvert(int,fraddr)%2 = " + rem + " ";
                where += "\t\tand  ";
                where += "\t\t( ";
                where += "\t\t\t( CONVERT(int, fraddr) >=@param5 and CONVERT(int, toaddr) <=@param6 ) ";

                where += "\t\t\tor  ";
                where += "\t\t\t( CONVERT(int, fraddr) <=@param7 and CONVERT(int, toaddr) >= @param8 ) ";
                where += "\t\t) ";

                // Same range test as the left side, applied to fraddr and toaddr.
                sql = select + from + where;
                sql = sql.Replace("\t", " ");
                sql = sql.Replace("\n", " ");

            }
            SqlCommand sqlCommand = new SqlCommand(sql);


            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName)));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, validateableStreetAddress.ZIPInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, validateableStreetAddress.City));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, validateableStreetAddress.City));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param6", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param7", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param8", SqlDbType.VarChar, validateableStreetAddress.NumberInt));
            if (parameterSet.StreetAddress.NameIsNumericAbbreviation)
            {
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param9", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(NumberUtils.IntegerToWords(parameterSet.StreetAddress.StreetName, true))));
            }
            else if (parameterSet.StreetAddress.NameIsNumberWords)
            {
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param10", SqlDbType.VarChar, SoundexEncoder.ComputeEncodingOld(NumberUtils.WordsToNumericAbbreviation(parameterSet.StreetAddress.StreetName))));
            }
            ReferenceSourceQuery rsq = new ReferenceSourceQuery(parameterSet.Clone(), sqlCommand, FeatureMatchTypes.Exact, PlaceTypes.Undefined);
            rsq.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            // Side is "Right" here, against "Left" from the other builder.
            rsq.Side = "Right";

            rsq.AttemptedStreetAddress.StreetName = SoundexEncoder.ComputeEncodingOld(parameterSet.StreetAddress.StreetName);
            return rsq;
        }


        /// <summary>
        /// Keeps only letters and digits, so "C A;" gives "CA"; char.IsLetterOrDigit also accepts
        /// non-ASCII letters. Callers pass a non-empty state, since a null would throw in the loop.
        /// </summary>
        private static string SafeTableSuffix(string state)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in state)
            {
                if (char.IsLetterOrDigit(c))
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// Returns SQL selecting every column of the state's table where either end of a segment
        /// equals the given coordinates, or null when state is null or empty. The coordinates are
        /// compared as quoted text literals.
        /// </summary>
        public static string buildInsectionQuery(string lat, string lon, string state)
        {
            string ret = null;
            if (!string.IsNullOrEmpty(state))
            {
                string tablename = "tigerlines";
                tablename += SafeTableSuffix(state);
                // Doubling single quotes keeps a quote inside a value from ending the literal
                // early.
                string safeLat = lat == null ? null : lat.Replace("'", "''");
                string safeLon = lon == null ? null : lon.Replace("'", "''");
                string select = "";
                string from = "";
                string where = "";

                // select * returns the table's columns in their stored order, and
                // GetIntersectingLines reads the results by position, so its indexes depend on
                // that order.
                select += "  select * ";


                from += "  from ";
                from += " " + tablename + " t ";



                where += "  where ";
                where += "\t\t(   ";
                where += "\t\t\tt.frlat = '" + safeLat + "' ";
                where += "\t\t\tand  ";
                where += "\t\t\tt.frlong = '" + safeLon + "' ";
                where += "\t\t)  ";
                where += "\t\tor  ";
                where += "\t\t( ";
                where += "\t\t\tt.Tolat = '" + safeLat + "' ";
                where += "\t\t\tand  ";
                where += "\t\t\tt.Tolong = '" + safeLon + "' ";
                where += "\t\t) ";

                ret = select + from + where;
            }
            return ret;
        }


        /// <summary>
        /// Returns the segments touching a point, or null when none are found. Coordinates are
        /// scaled to millionths of a degree for the lookup, e.g. 34.052235 becomes 34052235, and
        /// scaled back when rows are read.
        /// </summary>
        public Geometry[] GetIntersectingLines(double lat, double lon, string state)
		{
			Read();
            Geometry[] ret = null;

			double dlat = lat * 1000000;
			double dlon = lon * 1000000;

			// double.ToString formats with the current culture; its text is what gets compared
			// with frlat, frlong, tolat and tolong.
			string query = buildInsectionQuery(dlat.ToString(), dlon.ToString(), state);

			try
			{
				// An empty state yields a null query, so this Replace throws inside the try and
				// reaches the caller as a SourceException.
				query = query.Replace("\t", " ");
				query = query.Replace("\n", " ");
				
				DataTable dt = QueryManager.ExecuteDataTable(CommandType.Text, query, true);

				// A table with zero rows still counts as a hit and leaves the result null.
				if (dt != null)
				{
					Hit();
					for (int i = 0; i < dt.Rows.Count; i++)
					{
						DataRow dr = dt.Rows[i];



                        // Columns are read by index: 0 to 3 as from lat, from long, to lat and to
                        // long, 4 as the id, then the right and left ranges, left and right ZIPs,
                        // name, suffix, road class and post-directional. A stored 34052235 becomes
                        // 34.052235 after the division.
                        double lat1 = Convert.ToInt32(dr[0]);
                        lat1 = lat1 / 1000000;

                        double lon1 = Convert.ToInt32(dr[1]);
                        lon1 = lon1 / 1000000;

                        double lat2 = Convert.ToInt32(dr[2]);
                        lat2 = lat2 / 1000000;

                        double lon2 = Convert.ToInt32(dr[3]);
                        lon2 = lon2 / 1000000;

						int id = Convert.ToInt32(dr[4]);

						string rFromAdd = Convert.ToString(dr[5]).Trim();
						string rToAdd = Convert.ToString(dr[6]).Trim();
						string lFromAdd = Convert.ToString(dr[7]).Trim();
						string lToAdd = Convert.ToString(dr[8]).Trim();
						string lpc = Convert.ToString(dr[9]);
						string rpc = Convert.ToString(dr[10]);
						string name = Convert.ToString(dr[11]).Trim();
						string suffix = Convert.ToString(dr[12]).Trim();
						string laneCategory = Convert.ToString(dr[13]).Trim();
						string postDir = Convert.ToString(dr[14]).Trim();

						Point p = null;
						Point p1 = null;
						bool isReversed = false;
						// The from end is compared exactly with the input point. When it matches,
						// p is that end; otherwise the ends are swapped and IsReversed is set, so
						// p is the stored to point even when neither end matched exactly.
						if (lat1 == lat && lon1 == lon)
						{
							p = new Point(lon1, lat1);
							p1 = new Point(lon2, lat2);
							isReversed = false;
						}
						else
						{
							p1 = new Point(lon1, lat1);
							p = new Point(lon2, lat2);
							isReversed = true;
						}
						Street l = new Street(p, p1);
						l.IsReversed = isReversed;
						l.Id = id.ToString();
						l.Source = "tiger2000";

						l.FromAddressHouseNumberMajorLeftStr = lFromAdd;
						l.ToAddressHouseNumberMajorLeftStr = lToAdd;
						l.FromAddressHouseNumberMajorRightStr = rFromAdd;
						l.ToAddressHouseNumberMajorRightStr = rToAdd;

						l.ZIPLeft = lpc;
						l.ZIPRight = rpc;

						l.LaneCategoryStr = laneCategory;
						l.Name = name;
						l.Suffix = suffix;
						l.PostDirectional = postDir;
						l.State = state;

						// The array grows by one element per row, copying the earlier ones each
						// time; the result stays null until the first row.
						if (ret == null)
						{
							ret = new Geometry[0];
						}

						Geometry[] temp = new Geometry[ret.Length + 1];

						ret.CopyTo(temp, 0);

						temp[temp.Length - 1] = l;

						ret = temp;

					}
				}
				else
				{
					Miss();
				}
			}
			catch (Exception e)
			{
				// Any failure, including the SQL execution, is rethrown as a SourceException whose
				// message holds the original exception text followed directly by the query.
				string msg = "Error running getting Intersecting Segments: ";
				msg += e.ToString();
				msg += query;
				throw new SourceException(msg);
			}

			return ret;
		}



    }
}
