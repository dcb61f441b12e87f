/*
 * Row for an alternative-name table of single-address data, built on a StreetAddress. Populate
 * parses fields mapped to several columns first, then lets BasicPopulate map the single columns.
 * City goes through the city parser, and all other names go through the base mapping. LocalID is
 * then replaced by the global ID that UIDMatcherTable gives for the source UID and file ID.
 * GetAsCSV returns the MappingColumnNames values followed by two Soundex codes, which the base
 * insert writes after that ID.
 */
using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Configurations.AddressParserConfigurations;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsers.AddressParsers.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Factories;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Interfaces;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;
using VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex;
using VALREREL.ZenneLor.Geocoding.ReferenceData.Properties;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager;
using System.Data;
using Microsoft.SqlServer.Types;
using System.Data.SqlClient;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure
{
    public class ReferenceDataRowSingleAddressAlt : AbstractReferenceDataRow
    {
        /// <summary>
        /// Order must match the values from GetAsCSV, which are paired with the names by position.
        /// </summary>
        public static string[] MappingColumnNames = new string[] { "City", "PostArticle", "PreArticle", "PostDirectional",
            "PreDirectional", "PostQualifier", "PreQualifier", "PreType", "StreetName", "Suffix", 
            "ZIP", "ZIPPlus1", "ZIPPlus2", "ZIPPlus3", "ZIPPlus4", "ZIPPlus5" };
        /// <summary>
        /// Soundex codes of City and StreetName, always the last two values of GetAsCSV.
        /// </summary>
        public static string[] ExtraColumnNames = new string[] { "Soundex_City", "Soundex_StreetName"  };
        
        public StreetAddress address;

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
                return Resources.PointAllTableQuery;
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
                // The setter accepts only a StreetAddress; by the language's cast rules any other
                // type throws InvalidCastException.
                address = (StreetAddress)value;
            }
        }

        public ReferenceDataRowSingleAddressAlt()
        {
            address = new StreetAddress();
        }

        /// <summary>
        /// StreetName is copied and City is parsed. Every other column goes to the base mapping,
        /// which has no ZIP case, so a ZIP column is set by reflection on the StreetAddress
        /// property of that name.
        /// </summary>
        protected override void One2OneMatch(string fieldColumn, Object obj)
        {
            IAddressParser MyAddressParser = null;
            AddressComponents addressComponents = AddressComponents.None;
            IAddressParserManager manager = AddressParserManagerFactory.GetAddressParserManager(AddressParserType.standard);
            switch (fieldColumn)
            {
                case "StreetName":
                    address.StreetName = obj.ToString();
                    break;
                case "City":
                    addressComponents = AddressComponents.City;
                    MyAddressParser = manager.GetAddressParser(addressComponents);
                    MyAddressParser.Parse(address, obj.ToString());
                    break;
                default:
                    base.One2OneMatch(fieldColumn, obj);
                    break;
            }
        }

        /// <summary>
        /// Works on a freshly constructed row too, but only reflects a record after Populate has
        /// run.
        /// </summary>
        public override string[] GetAsCSV()
        {
            string[] values = new string[] { 
                address.City, 
                address.PostArticle, 
                address.PreArticle, 
                address.PostDirectional, 
                address.PreDirectional, 
                address.PostQualifier, 
                address.PreQualifier, 
                address.PreType, 
                address.StreetName, 
                address.Suffix, 
                address.ZIP,
                address.ZIPPlus1,
                address.ZIPPlus2,
                address.ZIPPlus3,
                address.ZIPPlus4,
                address.ZIPPlus5,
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
        /// Fields mapped to several columns are parsed into the address before the single-column
        /// mapping runs.
        /// </summary>
        public override void Populate(object[] records, ReferenceDataMappingTable mapping, object[] OtherParams)
        {
            // A fresh address keeps nothing from the previous record. LocalID stays -1 until the
            // lookup below succeeds.
            address = new StreetAddress();
            LocalID = "-1";
            UIDMatcherTable UidMatcherTable = (UIDMatcherTable)OtherParams[0];
            int fileID = (int)OtherParams[1];

            int index = 0;
            for (index = 0; index < mapping.FieldList.Count; index++)
            {
                // Only fields mapped to several columns are handled here. A non-empty value is
                // parsed by the parser for the combined components, and a combination that yields
                // None throws NotImplementedException.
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

            // No geography is passed, because the alternative table stores the main row's ID in
            // [shape].
            BasicPopulate(null, records, mapping);

            try
            {
                // Overwrites the source UID that BasicPopulate stored. Any exception from the
                // lookup, including one from a UIDFieldIndex of -1, is rethrown wrapped, with the
                // original as inner exception.
                LocalID = UidMatcherTable.Get(fileID, records[mapping.UIDFieldIndex].ToString()).ToString();
            }
            catch(Exception e)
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
