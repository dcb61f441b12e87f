/*
 * Row for an alternative-name table of address-range street data, built on a NickleStreet.
 * Populate first parses fields mapped to several columns, then runs BasicPopulate, holding the
 * from and to house numbers aside until it finishes. It then builds the major address range from
 * those two numbers. LocalID is replaced by the global ID that UIDMatcherTable gives for the
 * source UID and file ID. The base insert writes that ID into the [shape] column of the
 * alternative structure. Select and feature reading throw NotSupportedException on this row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALREREL.ZenneLor.AddressProcessing.Core.Configurations.AddressParserConfigurations;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsers.AddressParsers.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Factories;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Interfaces;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;
using VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager;
using VALREREL.ZenneLor.Geocoding.ReferenceData.Properties;
using System.Data.SqlClient;
using VALREREL.ZenneLor.Common.Core.Databases;
using System.Data;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure
{
    public class ReferenceDataRowNickleStreetAlt : AbstractReferenceDataRow
    {
        /// <summary>
        /// Together with ExtraColumnNames these names line up one by one with the GetAsCSV values:
        /// City, then NumberFrom and NumberTo as the range ends, and so on through ZIP.
        /// </summary>
        public static string[] MappingColumnNames = new string[] { "City", "NumberFrom", "NumberTo", "PostArticle", "PreArticle", "PostDirectional",
            "PreDirectional", "PostQualifier", "PreQualifier", "PreType", "Side", "StreetName", "Suffix", "ZIP" };
        /// <summary>
        /// The last two columns of GetColumnNamesAsCSV, for the last two values of GetAsCSV.
        /// </summary>
        public static string[] ExtraColumnNames = new string[] { "Soundex_City", "Soundex_StreetName" };

        public NickleStreet address;
        /// <summary>
        /// Raw NumberFrom and NumberTo values, kept only between One2OneMatch and the AddressRange
        /// that Populate builds from them.
        /// </summary>
        private string from;
        private string to;

        public override List<string> StandardColumnNames
        {
            get
            {
                // A new list on each call, so callers may change it freely.
                List<string> retVal = new List<string>(MappingColumnNames.Length + ExtraColumnNames.Length);
                retVal.AddRange(MappingColumnNames);
                retVal.AddRange(ExtraColumnNames);
                return retVal;
            }
        }

        public override string AllTableQuery
        {
            get
            {
                return Resources.NickleALLTableQuery;
            }
        }

        public override IStreetAddressBase Address
        {
            get
            {
                return address;
            }
            set
            {
                // The setter accepts only a NickleStreet; by the language's cast rules any other
                // type throws InvalidCastException, including a standardizer result assigned in
                // BasicPopulate.
                address = (NickleStreet)value;
            }
        }

        public ReferenceDataRowNickleStreetAlt()
        {
            address = new NickleStreet();
        }

        /// <summary>
        /// StreetName is copied as is, while City and ZIP go through the standard parser for that
        /// one component. NumberFrom and NumberTo are only stored, and anything else goes to the
        /// base mapping.
        /// </summary>
        protected override void One2OneMatch(string fieldColumn, Object obj)
        {
            IAddressParser MyAddressParser = null;
            AddressComponents addressComponents = AddressComponents.None;
            IAddressParserManager manager = AddressParserManagerFactory.GetAddressParserManager(AddressParserType.standard);
            string value = obj.ToString();
            switch (fieldColumn)
            {
                case "StreetName":
                    address.StreetName = value;
                    break;
                case "City":
                    addressComponents = AddressComponents.City;
                    MyAddressParser = manager.GetAddressParser(addressComponents);
                    MyAddressParser.Parse(address, value);
                    break;
                case "ZIP":
                    addressComponents = AddressComponents.ZIP;
                    MyAddressParser = manager.GetAddressParser(addressComponents);
                    MyAddressParser.Parse(address, value);
                    break;
                case "NumberFrom":
                    from = value;
                    break;
                case "NumberTo":
                    to = value;
                    break;
                case "Side":
                    // Only the first letter counts: Right or r gives Right. Anything else, such as
                    // Both or an empty value, throws EvaluateException.
                    if (value.StartsWith("l") || value.StartsWith("L"))
                    {
                        address.StreetSide = VALREREL.ZenneLor.Common.Addresses.StreetSide.Left;
                    }
                    else if (value.StartsWith("r") || value.StartsWith("R"))
                    {
                        address.StreetSide = VALREREL.ZenneLor.Common.Addresses.StreetSide.Right;
                    }
                    else
                    {
                        throw new EvaluateException("Street Side should be either 'L' or 'R'. '" + value + "' is not understood.");
                    }
                    break;
                default:
                    base.One2OneMatch(fieldColumn, obj);
                    break;
            }
        }

        /// <summary>
        /// Reads AddressRangeMajor, which Populate sets, so call this only after Populate. The last
        /// two values are Soundex codes of the city and the street name.
        /// </summary>
        public override string[] GetAsCSV()
        {
            string[] values = new string[] { 
                address.City, 
                address.AddressRangeMajor.FromAddress.ToString(),
                address.AddressRangeMajor.ToAddress.ToString(),                
                address.PostArticle, 
                address.PreArticle, 
                address.PostDirectional, 
                address.PreDirectional, 
                address.PostQualifier, 
                address.PreQualifier, 
                address.PreType, 
                address.StreetSide.ToString(),
                address.StreetName,
                address.Suffix,                
                address.ZIP, 
                SoundexEncoder.ComputeEncoding(address.City), 
                SoundexEncoder.ComputeEncoding(address.StreetName) };

            return values;
        }

        public override string[] GetColumnNamesAsCSV()
        {
            return StandardColumnNames.ToArray();
        }

        /// <summary>
        /// OtherParams must hold a UIDMatcherTable at index 0 and an int file ID at index 1.
        /// Fields mapped to several columns are parsed first, then BasicPopulate sets the rest.
        /// </summary>
        public override void Populate(object[] records, ReferenceDataMappingTable mapping, object[] OtherParams)
        {
            // A fresh address keeps nothing from the previous record. LocalID stays -1 until the
            // lookup below succeeds.
            address = new NickleStreet();
            LocalID = "-1";
            UIDMatcherTable UidMatcherTable = (UIDMatcherTable)OtherParams[0];
            int fileID = (int)OtherParams[1];

            int index = 0;
            for (index = 0; index < mapping.FieldList.Count; index++)
            {
                // Only fields mapped to several columns are handled here. A non-empty value is
                // parsed by the parser for the combined components, and a combination that yields
                // None throws. Single-column fields are left to BasicPopulate.
                if (mapping.FieldList[index].MappedColumns.Count > 1)
                {
                    if (records[index] != null && !(records[index] is DBNull) && records[index].ToString() != string.Empty)
                    {
                        AddressComponents addressComponents = AddressParserConfiguration.BuildAddressComponentsFromStringList(mapping.FieldList[index].MappedColumns);



                        if (addressComponents != AddressComponents.None)
                        {
                            IAddressParserManager manager = AddressParserManagerFactory.GetAddressParserManager(AddressParserType.standard);
                            IAddressParser MyAddressParser = manager.GetAddressParser(addressComponents);

                            MyAddressParser.Parse(address, records[index].ToString());
                        }
                        else
                        {
                            throw new NotImplementedException("The mapping for field '" + mapping.FieldList[index].Shapefield.Name + "' is not yet supported.");
                        }
                    }
                }
            }

            // Reset so a record without NumberFrom or NumberTo does not reuse the previous row's
            // numbers; the range is then built from empty strings.
            from = "";
            to = "";
            // No geography is passed, because the alternative table stores the main row's ID in
            // [shape].
            BasicPopulate(null, records, mapping);
            // Must follow BasicPopulate, because its One2OneMatch calls are what fill from and to.
            address.AddressRangeMajor = new AddressRange(from, to);

            try
            {
                // Overwrites the source UID that BasicPopulate stored. Any exception from the
                // lookup, including one from a UIDFieldIndex of -1, is rethrown wrapped, with the
                // original as inner exception.
                LocalID = UidMatcherTable.Get(fileID, records[mapping.UIDFieldIndex].ToString()).ToString();
            }
            catch (Exception e)
            {
                throw new System.Exception("Unable to translate local ID of alternative table into global SQL ID: " + e.Message, e);
            }
        }

        public override SqlCommand GetSelectCommand(ReferenceDataConfiguration MyConf, VALREREL.ZenneLor.Common.Addresses.StreetAddress streetAddress)
        {
            // This row type offers neither selecting nor feature reading.
            throw new NotSupportedException();
        }

        public override void GetFeaturesFromRawDataRow(IStreetAddressableGeographicFeature Street, DataRow dr)
        {
            throw new NotSupportedException();
        }
    }
}
