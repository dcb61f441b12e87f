/*
 * Represents one normalized street segment. It fills a NickleStreet address from shapefile records
 * and a column mapping, writes it as a CSV row, reads it back from a database row, and builds the
 * lookup query against the "_All" table. Populate first parses fields mapped to several standard
 * columns, then calls BasicPopulate, and turns the from and to values set by One2OneMatch into the
 * address range. The order of MappingColumnNames is shared by StandardColumnNames, GetAsCSV and
 * GetFeaturesFromRawDataRow, so the three must change together.
 */
using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Utils.Databases;
using Microsoft.SqlServer.Types;
using System.Data.SqlClient;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex;
using System.Data;
using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions;
using VALREREL.ZenneLor.Common.Core.Geographics.Features;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces;
using VALREREL.ZenneLor.Common.Geometries.Lines;
using VALREREL.ZenneLor.Geocoding.ReferenceData.Properties;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Results;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Factories;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Interfaces;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsers.AddressParsers.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Configurations.AddressParserConfigurations;
using VALREREL.ZenneLor.Common.Utils.Numbers;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;


namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure
{
    /// <summary>
    /// Normalized street
    /// </summary>
    public class ReferenceDataRowNickleStreet : AbstractReferenceDataRow
    {

        /// <summary>
        /// The order here is the CSV and database column order, 19 names in all.
        /// </summary>
        public static string[] MappingColumnNames = { ReferenceDataRowNickleStreetColumnNames.City, ReferenceDataRowNickleStreetColumnNames.Country, ReferenceDataRowNickleStreetColumnNames.County, ReferenceDataRowNickleStreetColumnNames.CountySubregion, ReferenceDataRowNickleStreetColumnNames.MinorCivilDivision, ReferenceDataRowNickleStreetColumnNames.NumberFrom, ReferenceDataRowNickleStreetColumnNames.NumberTo, ReferenceDataRowNickleStreetColumnNames.PostArticle, ReferenceDataRowNickleStreetColumnNames.PreArticle, ReferenceDataRowNickleStreetColumnNames.PostDirectional, ReferenceDataRowNickleStreetColumnNames.PreDirectional, ReferenceDataRowNickleStreetColumnNames.PostQualifier, ReferenceDataRowNickleStreetColumnNames.PreQualifier, ReferenceDataRowNickleStreetColumnNames.PreType, ReferenceDataRowNickleStreetColumnNames.Side, ReferenceDataRowNickleStreetColumnNames.State, ReferenceDataRowNickleStreetColumnNames.StreetName, ReferenceDataRowNickleStreetColumnNames.Suffix, ReferenceDataRowNickleStreetColumnNames.ZIP };
        /// <summary>
        /// These Soundex columns are computed from City and StreetName, not mapped from the source.
        /// </summary>
        public static string[] ExtraColumnNames = { ReferenceDataRowNickleStreetColumnNames.SoundexCity, ReferenceDataRowNickleStreetColumnNames.SoundexStreetName };

        /// <summary>
        /// Builds a new list on each call, with the 19 mapped names first and the 2 Soundex names
        /// last, 21 in all.
        /// </summary>
        public override List<string> StandardColumnNames
        {
            get
            {
                List<string> ret = new List<string>(MappingColumnNames.Length + ExtraColumnNames.Length);
                ret.AddRange(MappingColumnNames);
                ret.AddRange(ExtraColumnNames);
                return ret;
            }
        }

        public override string AllTableQuery
        {
            get
            {
                return Resources.NickleALLTableQuery;
            }
        }

        protected override AbstractReferenceDataRow AlternativeRow
        {
            get { return new ReferenceDataRowNickleStreetAlt(); }
        }

        public override IStreetAddressBase Address { get { return address; } set { address = (NickleStreet)value; } }
        /// <summary>
        /// Populate replaces this with a new NickleStreet on each call.
        /// </summary>
        public NickleStreet address;

        /// <summary>
        /// These hold the raw address numbers between single-column matches until Populate builds
        /// the range from them.
        /// </summary>
        private string from, to;
        /// <summary>
        /// Handles the standard columns that need more than a plain copy and passes every other
        /// column to the base class. obj must not be null, because its ToString is called first.
        /// </summary>
        protected override void One2OneMatch(string fieldColumn, Object obj)
        {
            IAddressParser asp = null;
            AddressComponents ac = AddressComponents.Unknown;

            IAddressParserManager manager = AddressParserManagerFactory.GetAddressParserManager(AddressParserType.Default);

            bool done = false;

            string value = obj.ToString();
            switch (fieldColumn)
            {
                case ReferenceDataRowNickleStreetColumnNames.StreetName:
                    {
                        address.StreetName = value;
                        done = true;
                        break;
                    }
                // City and ZIP values go through the default parser for that component, which
                // writes the result into address.
                case ReferenceDataRowNickleStreetColumnNames.City:
                    {
                        ac = AddressComponents.City;
                        asp = manager.GetAddressParser(ac);

                        asp.Parse(address, value);
                        done = true;
                        break;
                    }
                case ReferenceDataRowNickleStreetColumnNames.ZIP:
                    {
                        ac = AddressComponents.Zip;
                        asp = manager.GetAddressParser(ac);

                        asp.Parse(address, value);
                        done = true;
                        break;
                    }
                // The numbers are only stored here; AddressRangeMajor is built once both may have
                // been seen.
                case ReferenceDataRowNickleStreetColumnNames.NumberFrom:
                    {
                        from = value;
                        done = true;
                        break;
                    }
                case ReferenceDataRowNickleStreetColumnNames.NumberTo:
                    {
                        to = value;
                        done = true;
                        break;
                    }
                // Only the first letter counts, in either case. "Left" gives Left and "r" gives
                // Right, while "" or "X" throws EvaluateException.
                case ReferenceDataRowNickleStreetColumnNames.Side:
                    {
                        if (value.StartsWith("l") || value.StartsWith("L"))
                        {
                            address.StreetSide = StreetSide.Left;
                            done = true;
                        }
                        else if (value.StartsWith("r") || value.StartsWith("R"))
                        {
                            address.StreetSide = StreetSide.Right;
                            done = true;
                        }

                        if (!done)
                        {
                            throw new EvaluateException("Street Side should be either 'L' or 'R'. '" + value + "' is not understood.");
                        }
                        else
                        {
                            done = true;
                        }
                        break;
                    }                
                default:
                    {
                        break;
                    }
            }

            // Columns not handled above, including those matched by the default branch, fall
            // through to the base matching.
            if (!done)
            {
                base.One2OneMatch(fieldColumn, obj);
            }
        }

        /// <summary>
        /// Populates row data from shapefile row data and table mapping
        /// </summary>
        /// <param name="records"></param>
        /// <param name="mapping"></param>
        /// <param name="OtherParams"></param>
        public override void Populate(object[] records, ReferenceDataMappingTable mapping, object[] OtherParams)
        {
            // The first extra parameter must be the segment's SqlGeography, or the cast throws.
            SqlGeography geog = (SqlGeography)OtherParams[0];

            address = new NickleStreet();

            for (int i = 0; i < mapping.FieldList.Count; i++)
            {
                // Only fields mapped to more than one standard column and carrying a non-empty
                // value are parsed here. The set of mapped names is turned into an
                // address-component combination for a single parser call.
                if ((mapping.FieldList[i].MappedColumns.Count > 1) && records[i] != null && !(records[i] is DBNull) && records[i].ToString() != string.Empty)
                {
                    AddressComponents addressComponents = AddressParserConfiguration.BuildAddressComponentsFromStringList(mapping.FieldList[i].MappedColumns);
                    if (addressComponents != AddressComponents.Unknown)
                    {
                        IAddressParserManager manager = AddressParserManagerFactory.GetAddressParserManager(AddressParserType.Default);
                        IAddressParser asp = manager.GetAddressParser(addressComponents);

                        asp.Parse(address, records[i].ToString());

                    }
                    else
                    {
                        // A combination the parser configuration does not recognise stops the
                        // import of this row.
                        throw new NotImplementedException("The mapping for field '" + mapping.FieldList[i].Shapefield.Name + "' is not yet supported.");
                    }
                }
            }

            // Cleared before BasicPopulate so a range cannot carry numbers left from the previous
            // row. If no number column is matched, the range is built from two empty strings.
            from = "";
            to = "";

            BasicPopulate(geog, records, mapping);

            address.AddressRangeMajor = new AddressRange(from, to);
        }

        /// <summary>
        /// Get as CSV string.
        /// </summary>
        /// <returns>String containing CSV format</returns>
        public override string[] GetAsCSV()
        {
            // Values follow MappingColumnNames in order and then the two Soundex encodings,
            // matching StandardColumnNames. Side is written as the enum name, which
            // GetFeaturesFromRawDataRow parses back.
            string[] items = { address.City, address.Country, address.County, address.CountySubregion, address.MinorCivilDivision, address.AddressRangeMajor.FromAddress.ToString(), address.AddressRangeMajor.ToAddress.ToString(), address.PostArticle, address.PreArticle, address.PostDirectional, address.PreDirectional, address.PostQualifier, address.PreQualifier, address.PreType, address.StreetSide.ToString(), address.State, address.StreetName, address.Suffix, address.ZIP,
                VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncoding(address.City), VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex.SoundexEncoder.ComputeEncoding(address.StreetName)};
            return items;
        }

        /// <summary>
        /// Get CSV headings.
        /// </summary>
        /// <returns>String containing CSV headings</returns>
        public override string[] GetColumnNamesAsCSV()
        {
            // The mapped columns and then the two Soundex columns, as GetAsCSV gives the values.
            return StandardColumnNames.ToArray();
        }

        /// <summary>
        /// Fills in an address from a result returned from the database
        /// </summary>
        /// <param name="str">Street to be filled in</param>
        /// <param name="dr">Datarow from the database</param>
        public override void GetFeaturesFromRawDataRow(IStreetAddressableGeographicFeature str, DataRow dr)
        {
            // Columns are read by position, so the query result must list the id, the geography
            // and then the 19 mapped columns in MappingColumnNames order.
            int i = 0;
            from = "";
            to = "";
            NickleStreet loc = (NickleStreet)str;

            loc.StreetId = dr[i++].ToString();            
            loc.Geometry.SqlGeography = (SqlGeography)dr[i++];

            SqlGeography geog = loc.Geometry.SqlGeography;
            // The feature's Geometry must be a PolyLine, or the cast throws.
            PolyLine pl = (PolyLine)loc.Geometry;
            // STPointN is 1-based, so the loop runs from 1 to STNumPoints inclusive and adds
            // longitude as x and latitude as y.
            for (int j = 1; j <= geog.STNumPoints().Value; j++)
            {
                pl.AddPoint(geog.STPointN(j).Long.Value, geog.STPointN(j).Lat.Value);
            }

            loc.City = dr[i++].ToString();
            loc.Country = dr[i++].ToString();
            loc.County = dr[i++].ToString();
            loc.CountySubregion = dr[i++].ToString();
            loc.MinorCivilDivision = dr[i++].ToString();
            from = dr[i++].ToString();
            to = dr[i++].ToString();
            loc.AddressRangeMajor = new AddressRange(from, to);
            loc.PostArticle = dr[i++].ToString();
            loc.PreArticle = dr[i++].ToString();
            loc.PostDirectional = dr[i++].ToString();
            loc.PreDirectional = dr[i++].ToString();
            loc.PostQualifier = dr[i++].ToString();
            loc.PreQualifier = dr[i++].ToString();
            loc.PreType = dr[i++].ToString();
            // Parsing ignores case, and a value that is not a StreetSide name throws.
            loc.StreetSide = (StreetSide)Enum.Parse(typeof(StreetSide), dr[i++].ToString(), true);
            loc.State = dr[i++].ToString();
            loc.StreetName = dr[i++].ToString();
            loc.Suffix = dr[i++].ToString();
            loc.ZIP = dr[i++].ToString();
        }

        /// <summary>
        /// Returns a SqlCommand for getting a street from the database matching given address
        /// </summary>
        /// <param name="MyConf">Data configuration</param>
        /// <param name="streetAddress">Street address to be matched</param>
        /// <returns>SqlCommand for the given query</returns>
        public override SqlCommand GetSelectCommand(ReferenceDataConfiguration MyConf, VALREREL.ZenneLor.Common.Addresses.StreetAddress streetAddress)
        {
            SqlCommand ret = new SqlCommand();

            // select name
            string field = "select *";
            // from
            string table = string.Empty;

            // where
            string where = string.Empty;
            string extraWhere = string.Empty;

            string tableName = string.Empty;
            // In multi-table mode each state has its own table. For example, base "Streets" with
            // State "CA" reads from [Streets_CA_All].
            if (MyConf.TableMultiplicityMode == TableMultiplicityModes.SingleTable)
                tableName = MyConf.TableBaseName;
            else
                tableName = MyConf.TableBaseName + "_" + streetAddress.State;

            // The name is bracket-quoted so a ']' in the base name or state cannot end the
            // identifier.
            table = " from " + QuoteIdentifier(tableName + "_All") + " v";
            // where search same name
            where = " where (v.[Soundex_StreetName] = @param2)"
                + " AND (v.[Soundex_City] = @param3)"
                + " AND (v.[ZIP] = @param4)"
                + " AND (v.[State] = @param5)";
            extraWhere = string.Empty;

            ret.CommandType = CommandType.Text;
            ret.CommandText = field + table + where + extraWhere;

            // A street name written in number words is turned into its numeric abbreviation before
            // Soundex encoding.
            if (streetAddress.NameIsNumberWords)
            {
                ret.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(NumberUtils.WordsToNumericAbbreviation(streetAddress.StreetName))));
            }
            else
            {
                ret.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(streetAddress.StreetName)));
            }

            ret.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.VarChar, streetAddress.Number));
            ret.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.VarChar, SoundexEncoder.ComputeEncoding(streetAddress.City)));
            ret.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.VarChar, (streetAddress.ZIP)));
            ret.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.VarChar, (streetAddress.State)));

            return ret;
        }

        /// <summary>
        /// Wraps the name in brackets and doubles any ']', so "a]b" becomes "[a]]b]". Null gives
        /// "[]".
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }
    }
}
