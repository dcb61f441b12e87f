/*
 * Turns one source record for a street segment that has separate left and right house-number
 * ranges into two address rows, one per side, and writes SQL that inserts both. Populate fills
 * both sides from the same record: multi-column fields are parsed straight into addressL and
 * addressR, and single columns reaching One2OneMatch are copied to both. The exception is the four
 * range numbers, which are kept per side. After BasicPopulate, Populate builds each side's range
 * and StreetSide. GetAsInsertQuery then reads both sides through GetAsCSV1 and GetAsCSV2, so
 * Populate must run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsers.AddressParsers.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Factories;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;
using VALREREL.ZenneLor.Common.Core.Geographics;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Configurations.AddressParserConfigurations;
using Microsoft.SqlServer.Types;
using VALREREL.ZenneLor.Common.Utils.Numbers;
using VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Common.Addresses.AbstractClasses;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure
{


    public class ReferenceDataRowDimeStreet : AbstractReferenceDataRow
    {
        #region Properties

    


        /// <summary>
        /// Raw left-side "from" number as set by One2OneMatch; Populate clears it to empty before
        /// BasicPopulate and turns it, with toL, into addressL's AddressRangeMajor afterwards.
        /// </summary>
        string fromL = null;

     

        string toL = null;

        string fromR = null;

        string toR = null;


        /// <summary>
        /// Left-side address; it is also what the Address property returns and replaces, so
        /// base-class work done through Address reaches only this side.
        /// </summary>
        public NickleStreet addressL = null;

        /// <summary>
        /// Right-side address; only this class's own methods write it, copying every shared field
        /// onto it next to addressL.
        /// </summary>
        public NickleStreet addressR = null;


        /// <summary>
        /// Target column names for the mapping; of these, only the four Number entries are kept
        /// apart per side by One2OneMatch, and every other one is written to both sides.
        /// </summary>
        public static string[] MappingColumnNames = new string[] { 
                  "City",
                    "Country",
                    "County",
                    "CountySubregion",
                    "MinorCivilDivision",
                    "NumberFromL",
                    "NumberToL",
                    "NumberFromR",
                    "NumberToR",
                    "PostArticle",
                    "PreArticle",
                    "PostDirectional",
                    "PreDirectional",
                    "PostQualifier",
                    "PreQualifier",
                    "PreType",
                    "State",
                     "StreetName",
                      "Suffix",
                         "ZIP"
                };

   

        /// <summary>
        /// Reuses the column list of ReferenceDataRowNickleStreet, building a throwaway instance on
        /// every read.
        /// </summary>
        public override List<string> StandardColumnNames
        {
            get
            {

                return new ReferenceDataRowNickleStreet().StandardColumnNames;
            }
        }



        /// <summary>
        /// The companion row type that writes the same left/right pair into the alternative table
        /// without shape, country, county or state columns.
        /// </summary>
        protected override AbstractReferenceDataRow AlternativeRow
        {
            get { return new ReferenceDataRowDimeStreetAlt(); }
        }

        public override string AllTableQuery
        {
            get
            {

                return Properties.Resources.NickleALLTableQuery;
            }
        }





        #endregion



        /// <summary>
        /// Only the left side is reachable here; the setter casts, so assigning a non-NickleStreet
        /// address throws InvalidCastException.
        /// </summary>
        public override IStreetAddressBase Address
        {
            get
            {

                return addressL;
            }
            set
            {
                addressL = (NickleStreet)value;
            }
        }
        /// <summary>
        /// Both sides start non-null so One2OneMatch can write to them even before Populate
        /// replaces them.
        /// </summary>
        public ReferenceDataRowDimeStreet()
        {
            addressL = new NickleStreet();
            addressR = new NickleStreet();
        }

        /// <summary>
        /// Handles one source column whose value is already known. A null obj throws
        /// NullReferenceException on ToString in every branch.
        /// </summary>
        protected override void One2OneMatch(string fieldColumn, object obj)
        {

            IAddressParser addressParser = null;
            AddressComponents addressComponents = AddressComponents.None;
            // The Dime_Left parser manager serves both sides; the side itself is only set later by
            // Populate through StreetSide.
            IAddressParserManager addressParserManager = AddressParserManagerFactory.GetAddressParserManager(AddressParserType.Dime_Left);

            switch (fieldColumn)
            {
                case "StreetName":
                    // The street name is stored unparsed and identical on both sides.
                    addressL.StreetName = obj.ToString();
                    addressR.StreetName = obj.ToString();
                    break;

                //these are non specific of left or right. They will be parsed the same for both. The other needed fields are set later in this method
                case "City":
                    addressComponents = AddressComponents.City;
                    addressParser = addressParserManager.GetAddressParser(addressComponents);
                    // The same raw text is parsed once per side, so both addresses end up with the
                    // same city parts.
                    addressParser.Parse(addressL, obj.ToString());
                    addressParser.Parse(addressR, obj.ToString());
                    break;

                case "ZIP":
                    addressComponents = AddressComponents.ZIP;
                    addressParser = addressParserManager.GetAddressParser(addressComponents);
                    addressParser.Parse(addressL, obj.ToString());
                    addressParser.Parse(addressR, obj.ToString());
                    break;


                case "NumberFromL":
                    // Range numbers stay raw strings here; nothing reaches the addresses until
                    // Populate wraps them in AddressRange.
                    fromL = obj.ToString();
                    break;

                case "NumberToL":
                    toL = obj.ToString();
                    break;

                case "NumberFromR":
                    fromR = obj.ToString();
                    break;

                case "NumberToR":
                    toR = obj.ToString();
                    break;

                default:
                    // Any other column goes to the base handler once for each side.
                    base.One2OneMatch(fieldColumn, addressL, obj);
                    base.One2OneMatch(fieldColumn, addressR, obj);
                    break;
            }



        }

        /// <summary>
        /// OtherParams[0] must be a SqlGeography or null; an empty array throws
        /// IndexOutOfRangeException. records must line up index by index with mapping.FieldList.
        /// </summary>
        public override void Populate(object[] records, ReferenceDataMappingTable mapping, object[] OtherParams)
        {

            SqlGeography shape = (SqlGeography)OtherParams[0];

            // Fresh addresses per call, so values from a previously populated record cannot carry
            // over when the row object is reused.
            addressL = new NickleStreet();
            addressR = new NickleStreet();

            for (int i = 0; i < mapping.FieldList.Count; i++)
            {
                // Only fields mapped to several target columns are handled here; a field mapped to
                // one column is left untouched by this loop.
                if (mapping.FieldList[i].MappedColumns.Count > 1)
                {
                    // Null, DBNull and empty values are skipped rather than parsed.
                    if (records[i] != null && !(records[i] is System.DBNull) && records[i].ToString() != string.Empty)
                    {
                        AddressComponents addressComponents = AddressParserConfiguration.BuildAddressComponentsFromStringList(mapping.FieldList[i].MappedColumns);

                        // A component set of None stops the whole record with
                        // NotImplementedException naming the source field.
                        if (addressComponents != AddressComponents.None)
                        {
                            IAddressParserManager addressParserManager = AddressParserManagerFactory.GetAddressParserManager(AddressParserType.Dime_Left);
                            IAddressParser addressParser = addressParserManager.GetAddressParser(addressComponents);
                            addressParser.Parse(addressL, records[i].ToString());
                            addressParser.Parse(addressR, records[i].ToString());
                        }
                        else
                        {
                            throw new NotImplementedException("The mapping for field '" + mapping.FieldList[i].Shapefield.Name + "' is not yet supported.");
                        }
                    }
                }
            }


            // Empty strings rather than null, so a record lacking a number column still gives
            // AddressRange empty values, and the previous record's numbers are cleared.
            fromL = "";
            toL = "";
            fromR = "";
            toR = "";

            BasicPopulate(shape, records, mapping);

            // Built only after BasicPopulate, which is where the four numbers can have been filled
            // in.
            addressL.AddressRangeMajor = new AddressRange(fromL, toL);
            addressR.AddressRangeMajor = new AddressRange(fromR, toR);

            addressL.StreetSide = StreetSide.Left;
            addressR.StreetSide = StreetSide.Right;

            // BasicPopulate already applied the country default and number-word conversion to
            // Address, which is addressL; here the right side gets them too.
            if (string.IsNullOrEmpty(addressR.Country))
            {
                addressR.Country = "USA";
            }

            if (addressR.NameIsNumberWords)
            {
                addressR.StreetName = NumberUtils.WordsToNumericAbbreviation(addressR.StreetName);
            }

        }

        /// <summary>
        /// Plain CSV output is not available; GetAsCSV1 and GetAsCSV2 give the two per-side value
        /// lists instead.
        /// </summary>
        public override string[] GetAsCSV()
        {
            throw new NotSupportedException();
        }


        public override string[] GetColumnNamesAsCSV()
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Returns 21 values in the positional order of the target table after its shape column:
        /// place fields, the two range ends, the affix fields, a literal "Left", State, name,
        /// suffix, ZIP, then Soundex codes of City and StreetName. The order differs from
        /// MappingColumnNames and must match the table, because the INSERT has no column list.
        /// </summary>
        public string[] GetAsCSV1()
        {
            //the do not specify left or right, so street range is set for left here for the first set of queries.

            string[] parts = new string[]{
                       addressL.City,
                       addressL.Country,
                       addressL.County,
                       addressL.CountySubregion,
                       addressL.MinorCivilDivision,
                        addressL.AddressRangeMajor.FromAddress.ToString(),
                       addressL.AddressRangeMajor.ToAddress.ToString(),
                       addressL.PostArticle,
                       addressL.PreArticle,
                       addressL.PostDirectional,
                       addressL.PreDirectional,
                       addressL.PostQualifier,
                       addressL.PreQualifier,
                       addressL.PreType,
                       "Left",
                       addressL.State,
                       addressL.StreetName,
                       addressL.Suffix,
                       addressL.ZIP,
                       SoundexEncoder.ComputeEncoding(addressL.City),
                       SoundexEncoder.ComputeEncoding(addressL.StreetName)
            };

            return parts;
        }

        /// <summary>
        /// Same 21 positions as GetAsCSV1, taken from addressR with the literal "Right".
        /// </summary>
        public string[] GetAsCSV2()
        {
            string[] parts = new string[]{
                       addressR.City,
                       addressR.Country,
                       addressR.County,
                       addressR.CountySubregion,
                       addressR.MinorCivilDivision,
                        addressR.AddressRangeMajor.FromAddress.ToString(),
                       addressR.AddressRangeMajor.ToAddress.ToString(),
                       addressR.PostArticle,
                       addressR.PreArticle,
                       addressR.PostDirectional,
                       addressR.PreDirectional,
                       addressR.PostQualifier,
                       addressR.PreQualifier,
                       addressR.PreType,
                       "Right",
                       addressR.State,
                       addressR.StreetName,
                       addressR.Suffix,
                       addressR.ZIP,
                       SoundexEncoder.ComputeEncoding(addressR.City),
                       SoundexEncoder.ComputeEncoding(addressR.StreetName)
            };

            return parts;
        }


        public override string GetAsInsertQuery(string tabelName, int FileID, bool AlternativeStructure, ReferenceDataConfiguration input)
        {
            string[] part1 = GetAsCSV1();
            string[] part2 = GetAsCSV2();


            // Doubling closing brackets keeps the name a single quoted identifier, e.g. my]tab
            // becomes [my]]tab].
            string quotedTableName = "[" + tabelName.Replace("]", "]]") + "]";

            // Holds the identity values of the two new rows for the optional result set at the
            // end.
            string insertSQL = "declare @s1 int,@s2 int;" + Environment.NewLine;

            insertSQL += "INSERT INTO " + quotedTableName + " VALUES (@shape";
            foreach (string s in part1)
            {
                // A null value is written as an empty string literal, so the value count per row
                // never changes.
                if (s != null)
                {
                    // Quotes are doubled inside the literal, e.g. O'Hara is written as 'O''Hara'.
                    insertSQL += ", '" + s.Replace("'", "''") + "'";
                }
                else
                {
                    insertSQL += ", ''";
                }
            }
            // The original source values follow the address values, identically for both rows.
            foreach (string org in OriginalData)
            {
                if (org != null)
                {
                    insertSQL += ", '" + org.Replace("'", "''") + "'";
                }
                else
                {
                    insertSQL += ", ''";
                }
            }

            insertSQL += ");" + Environment.NewLine;
            // Must come right after the left INSERT; after the second one SCOPE_IDENTITY would
            // return the right row's ID.
            insertSQL += "set @s1 = SCOPE_IDENTITY();" + Environment.NewLine;

            insertSQL += "INSERT INTO " + quotedTableName + " VALUES (@shape";
            foreach (string s in part2)
            {
                if (s != null)
                {
                    insertSQL += ", '" + s.Replace("'", "''") + "'";
                }
                else
                {
                    insertSQL += ", ''";
                }
            }
            foreach (string org in OriginalData)
            {
                if (org != null)
                {
                    insertSQL += ", '" + org.Replace("'", "''") + "'";
                }
                else
                {
                    insertSQL += ", ''";
                }
            }
            insertSQL += ");" + Environment.NewLine;
            insertSQL += "set @s2 = SCOPE_IDENTITY();" + Environment.NewLine;


            // The mapping result set is produced only for a real file (FileID of 0 or more) and a
            // non-empty LocalID; otherwise the batch returns no rows.
            if (FileID > -1 && !String.IsNullOrEmpty(LocalID))
            {
                string escapedLocalID = LocalID.Replace("'", "''");
                // Left row gets LocalID and right row gets LocalID prefixed with "+", e.g. LocalID
                // 17 and FileID 3 give (@s1,'17',3) and (@s2,'+17',3).
                // ReferenceDataRowDimeStreetAlt looks up the same "+"-prefixed key.
                insertSQL += "select a.* from (Select @s1 as ID,'" + escapedLocalID + "' as Local_ID, " + FileID + " as [File_ID] union all Select @s2 as ID,'+" + escapedLocalID + "' as Local_ID, " + FileID + " as [File_ID]) as a;";
            }

            


            return insertSQL;
        }




        /// <summary>
        /// Lookups are not supported for this row type.
        /// </summary>
        public override SqlCommand GetSelectCommand(ReferenceDataConfiguration MyConf, StreetAddress streetAddress)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reading features back from a DataRow is not supported for this row type.
        /// </summary>
        public override void GetFeaturesFromRawDataRow(IStreetAddressableGeographicFeature Street, DataRow dr)
        {
            throw new NotSupportedException();
        }





    }
}
