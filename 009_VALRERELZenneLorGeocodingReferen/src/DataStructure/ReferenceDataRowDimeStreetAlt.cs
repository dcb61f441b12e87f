/*
 * Writes the same two-sided street rows as ReferenceDataRowDimeStreet into a table that has no
 * geography, country, county, county subregion, minor civil division or state column. Parsing
 * works exactly as in that class. Each row does not get a new identity; its first value is a
 * global ID. Populate translates the record's UID into these IDs through a UIDMatcherTable: the
 * left side uses the UID itself and the right side uses it with a "+" prefix. GetAsInsertQuery
 * writes the pair with those two IDs and the per-side value lists, so Populate must have succeeded
 * first.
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
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure
{


    public class ReferenceDataRowDimeStreetAlt : AbstractReferenceDataRow
    {
        #region Properties




        /// <summary>
        /// Raw left-side "from" number from One2OneMatch; Populate clears it before BasicPopulate
        /// and builds addressL's range from it afterwards.
        /// </summary>
        string fromL = null;



        string toL = null;

        string fromR = null;

        string toR = null;

        /// <summary>
        /// Global ID of the right-side row; the inherited LocalID holds the left one.
        /// </summary>
        string LocalID2 = null;


        /// <summary>
        /// Left side, also the one exposed through Address.
        /// </summary>
        public NickleStreet addressL = null;

        public NickleStreet addressR = null;


        /// <summary>
        /// The mapping targets for this table: the same names as the main class minus Country,
        /// County, CountySubregion, MinorCivilDivision and State.
        /// </summary>
        public static string[] MappingColumnNames = new string[] { 
                  
                    "City",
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
                      "StreetName",
                      "Suffix",
                         "ZIP"
                };



        /// <summary>
        /// Column list taken from a throwaway ReferenceDataRowNickleStreetAlt on every read.
        /// </summary>
        public override List<string> StandardColumnNames
        {
            get
            {

                return new ReferenceDataRowNickleStreetAlt().StandardColumnNames;
            }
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
        /// Reads and replaces only the left side; the setter throws InvalidCastException for
        /// anything but a NickleStreet.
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
        /// Both sides exist from the start so One2OneMatch never writes to null.
        /// </summary>
        public ReferenceDataRowDimeStreetAlt()
        {
            addressL = new NickleStreet();
            addressR = new NickleStreet();
        }

        /// <summary>
        /// Routes a single column to one or both sides; a null obj throws NullReferenceException on
        /// ToString.
        /// </summary>
        protected override void One2OneMatch(string fieldColumn, object obj)
        {

            IAddressParser addressParser = null;
            AddressComponents addressComponents = AddressComponents.None;
            IAddressParserManager addressParserManager = AddressParserManagerFactory.GetAddressParserManager(AddressParserType.Dime_Left);

            switch (fieldColumn)
            {
                // Copied unparsed and identical to both sides.
                case "StreetName":
                    addressL.StreetName = obj.ToString();
                    addressR.StreetName = obj.ToString();
                    break;


                //these are non specific of left or right. The other needed fields are set later in this method
                case "City":
                    addressComponents = AddressComponents.City;
                    addressParser = addressParserManager.GetAddressParser(addressComponents);
                    // One parse per side of the same text keeps both cities equal.
                    addressParser.Parse(addressL, obj.ToString());
                    addressParser.Parse(addressR, obj.ToString());
                    break;

                case "ZIP":
                    addressComponents = AddressComponents.ZIP;
                    addressParser = addressParserManager.GetAddressParser(addressComponents);
                    addressParser.Parse(addressL, obj.ToString());
                    addressParser.Parse(addressR, obj.ToString());
                    break;


                // Held as a raw string until Populate builds the ranges.
                case "NumberFromL":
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
                    // Everything else goes to the base handler once per side.
                    base.One2OneMatch(fieldColumn, addressL, obj);
                    base.One2OneMatch(fieldColumn, addressR, obj);
                    break;
            }



        }


        /// <summary>
        /// OtherParams[0] must be a UIDMatcherTable and OtherParams[1] a boxed int, otherwise the
        /// casts throw InvalidCastException.
        /// </summary>
        public override void Populate(object[] records, ReferenceDataMappingTable mapping, object[] OtherParams)
        {


          

            addressL = new NickleStreet();
            addressR = new NickleStreet();
            // Reset per record before the lookups below overwrite it.
            LocalID = "-1";

            UIDMatcherTable uido = (UIDMatcherTable)OtherParams[0];
            int file = (int)OtherParams[1];

            // Same multi-column parsing as the main class: null, DBNull and empty values are
            // skipped, and a component set of None throws NotImplementedException.
            for (int i = 0; i < mapping.FieldList.Count; i++)
            {
                if (mapping.FieldList[i].MappedColumns.Count > 1)
                {
                    if (records[i] != null && !(records[i] is System.DBNull) && records[i].ToString() != string.Empty)
                    {
                        AddressComponents addressComponents = AddressParserConfiguration.BuildAddressComponentsFromStringList(mapping.FieldList[i].MappedColumns);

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

            // Empty defaults so ranges never pick up the previous record's numbers.
            fromL = "";
            toL = "";
            fromR = "";
            toR = "";

            // No geography is passed because this table has no shape column.
            BasicPopulate(null, records, mapping);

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

            // Runs last, after both sides are complete. Any exception from reading the UID field
            // or from either lookup is rethrown as one Exception that keeps the original as
            // InnerException.
            try
            {
                LocalID = uido.Get(file,records[mapping.UIDFieldIndex].ToString()).ToString();
                // The "+" key matches the Local_ID the main class reports for its right row, e.g.
                // UID 17 is looked up as "17" and "+17".
                LocalID2 = uido.Get(file,"+"+records[mapping.UIDFieldIndex].ToString()).ToString();
            }
            catch (Exception exc)
            {
                throw new Exception("Unable to translate local ID of alternative table into global SQL ID: " + exc.Message, exc);
            }

           
        }



      

        /// <summary>
        /// Plain CSV output is not available; GetAsCSV1 and GetAsCSV2 give the per-side lists.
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
        /// Returns 16 values in the table's positional order after the ID: City, the two range
        /// ends, the affix fields, literal "Left", name, suffix, ZIP, then Soundex codes of City
        /// and StreetName.
        /// </summary>
        public string[] GetAsCSV1()
        {
            //the do not specify left or right, so street range is set for left here for the first set of queries.

            string[] parts = new string[]{
                       addressL.City,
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
                       addressL.StreetName,
                       addressL.Suffix,
                       addressL.ZIP,
                       SoundexEncoder.ComputeEncoding(addressL.City),
                       SoundexEncoder.ComputeEncoding(addressL.StreetName)
            };

            return parts;
        }

        /// <summary>
        /// Same 16 positions as GetAsCSV1, from addressR with literal "Right".
        /// </summary>
        public string[] GetAsCSV2()
        {
            string[] parts = new string[]{addressR.City,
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
                       addressR.StreetName,
                       addressR.Suffix,
                       addressR.ZIP,
                       SoundexEncoder.ComputeEncoding(addressR.City),
                       SoundexEncoder.ComputeEncoding(addressR.StreetName)
            };

            return parts;
        }


        /// <summary>
        /// Two plain INSERTs with explicit IDs, so no identity capture and no result set are
        /// needed.
        /// </summary>
        public override string GetAsInsertQuery(string tabelName, int FileID, bool AlternativeStructure, ReferenceDataConfiguration input)
        {
            string[] part1 = GetAsCSV1();
            string[] part2 = GetAsCSV2();

            // Closing brackets are doubled, e.g. my]tab becomes [my]]tab].
            string quotedTableName = "[" + tabelName.Replace("]", "]]") + "]";

            // LocalID is inserted unquoted as the first value, e.g. "42" yields VALUES (42, ...).
            string insertSQL = "INSERT INTO " + quotedTableName + " VALUES (" + LocalID;
            foreach (string s in part1)
            {
                // Null becomes an empty literal and quotes are doubled, as in the main class.
                if (s != null)
                {
                    insertSQL += ", '" + s.Replace("'", "''") + "'";
                }
                else
                {
                    insertSQL += ", ''";
                }
            }
            // Original source values follow, identically in both rows.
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

            // The right row uses LocalID2, the ID looked up under the "+" key.
            insertSQL += "INSERT INTO " + quotedTableName + " VALUES (" + LocalID2;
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
            insertSQL += ");";


           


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
        /// Reading features back from a DataRow is not supported.
        /// </summary>
        public override void GetFeaturesFromRawDataRow(IStreetAddressableGeographicFeature Street, DataRow dr)
        {
            throw new NotSupportedException();
        }
    }
}
