/*
 * Maps one street-address point between a reference-data table and a StreetAddress. It lists the
 * table's columns, builds a parameterized lookup query, fills the address from imported records,
 * and reads query results back into an address-point feature. The address field is the shared
 * state: Populate and One2OneMatch write into it, and GetAsCSV reads it back in the same column
 * order as GetColumnNamesAsCSV. Lookups match ZIP, state and house number exactly, but city and
 * street name only by their Soundex codes, so spelling variants of those two still hit.
 * GetFeaturesFromRawDataRow expects rows shaped by the column list that GetSelectCommand writes.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Factories;
using VALREREL.ZenneLor.Common.Addresses.AbstractClasses;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Geocoding.ReferenceData.Properties;
using VALREREL.ZenneLor.Common.Utils.Numbers;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsers.AddressParsers.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Configurations.AddressParserConfigurations;
using VALREREL.ZenneLor.Common.Utils.Strings;
using System;
using Microsoft.SqlServer.Types;
using Tellelin.Esri;
using VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.GeographicFeatures.AddressPoints;
using VALREREL.ZenneLor.Common.Databases;
using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure
{
    public class ReferenceDataRowSingleAddress : AbstractReferenceDataRow
    {

        /// <summary>
        /// The constructor creates this, and Populate replaces it with a fresh instance for each
        /// record, so values from an earlier record never carry into the next.
        /// </summary>
        public StreetAddress address = null;
        /// <summary>
        /// These are columns that imported source data can be mapped onto. The last three hold
        /// geometry and also appear in GeometryColumns; GetSelectCommand spells out its own column
        /// list instead of reading this array.
        /// </summary>
        public static string[] MappingColumnNames = new string[] 
        {
             "City", 
             "Country", 
             "County", 
             "CountySubregion", 
             "MinorCivilDivision", 
             "Number", 
             "NumberFractional",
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
             "SuiteType", 
             "SuiteNumber", 
             "Zip", 
             "ZIPPlus1", 
             "ZIPPlus2", 
             "ZIPPlus3", 
             "ZIPPlus4", 
             "ZIPPlus5", 
             "SqlGeography",
             "SqlGeometry",
             "GeometryWKT",
        };

        /// <summary>
        /// These Soundex codes are derived from City and StreetName rather than mapped from source
        /// data: GetAsCSV computes them, and GetSelectCommand filters on them.
        /// </summary>
        public static string[] ExtraColumnNames = new string[] 
        {
             "Soundex_City", 
             "Soundex_StreetName", 
        };

        public static string[] GeometryColumns = new string[] 
        {
                    "SqlGeography",
                    "SqlGeometry",
                	"GeometryWKT"
        };
	 
		 /// <summary>
		 /// Builds a new list on every read, with the 28 mapping columns followed by the 2 extra
		 /// columns, giving 30 entries, so callers can change the list without affecting the static
		 /// arrays.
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

        

        public ReferenceDataRowSingleAddress()
            : base()
        {
			address = new StreetAddress();
        }


        /// <summary>
        /// Each read creates a new ReferenceDataRowSingleAddressAlt, so the rows it returns share
        /// no state.
        /// </summary>
        protected override AbstractReferenceDataRow AlternativeRow
        {
            get { return new ReferenceDataRowSingleAddressAlt(); }
        }

        public override string AllTableQuery
        {
            get { return VALREREL.ZenneLor.Geocoding.ReferenceData.Properties.Resources.PointAllTableQuery; }
        }

        public override IStreetAddressBase Address
        {
            get
            {
                return address;
            }
            set
            {
                // The cast throws InvalidCastException for any IStreetAddressBase that is not a
                // StreetAddress, while null is stored as is.
                address = (StreetAddress)value;
            }
        }


        public override SqlCommand GetSelectCommand(ReferenceDataConfiguration MyConf, StreetAddress streetAddress)
        {
            SqlCommand cmd = new SqlCommand();
            string commandText = "select ";


            string selectionColumns;
            string fromClause = string.Empty;
            string whereClause = string.Empty;
            string tableName = string.Empty;

            // [UID] and [shape] must stay first and second, because GetFeaturesFromRawDataRow
            // reads those two by position and everything else by name.
            selectionColumns = "[UID]";
            selectionColumns += ",[shape]";
            selectionColumns += ",[City]";
            selectionColumns += ",[Country]";
            selectionColumns += ",[County]";
            selectionColumns += ",[CountySubregion]";
            selectionColumns += ",[MinorCivilDivision]";
            selectionColumns += ",[Number]";
            selectionColumns += ",[NumberFractional]";
            selectionColumns += ",[PostArticle]";
            selectionColumns += ",[PreArticle]";
            selectionColumns += ",[PostDirectional]";
            selectionColumns += ",[PreDirectional]";
            selectionColumns += ",[PostQualifier]";
            selectionColumns += ",[PreQualifier]";
            selectionColumns += ",[PreType]";
            selectionColumns += ",[State]";
            selectionColumns += ",[StreetName]";
            selectionColumns += ",[Suffix]";
            selectionColumns += ",[SuiteType]";
            selectionColumns += ",[SuiteNumber]";
            selectionColumns += ",[ZIP]";
            selectionColumns += ",[ZIPPlus1]";
            selectionColumns += ",[ZIPPlus2]";
            selectionColumns += ",[ZIPPlus3]";
            selectionColumns += ",[ZIPPlus4]";
            selectionColumns += ",[ZIPPlus5]";
            selectionColumns += ",[Soundex_City]";
            selectionColumns += ",[Soundex_StreetName]";



            // In single-table mode every state shares TableBaseName; otherwise the state is
            // appended, e.g. base name Points with state CA queries Points_CA_All.
            if (MyConf.TableMultiplicityMode == TableMultiplicityModes.SingleTable)
            {
                tableName = MyConf.TableBaseName;
            }
            else
            {
                // The state is concatenated into the SQL text instead of being bound as a
                // parameter, so it is first checked to contain only letters, digits and
                // underscores.
                if (!IsTableNameSuffix(streetAddress.State))
                {
                    throw new ArgumentException("The state '" + streetAddress.State + "' cannot be used as part of a table name.");
                }
                tableName = MyConf.TableBaseName + "_" + streetAddress.State;
            }

            fromClause = " from " + tableName + "_All v";
            // The parameter numbers do not follow clause order; the bindings below make @param1
            // the house number, @param2 the street Soundex, @param3 the city Soundex, @param4 the
            // ZIP and @param5 the state.
            whereClause = " where v.[Zip] = @param4";

            whereClause += " AND v.[Soundex_City] = @param3";
            whereClause += " AND v.[Soundex_StreetName] = @param2 ";


            whereClause += " and v.[Number] = @param1";

            whereClause += " AND v.[State] = @param5";

            cmd.CommandType = System.Data.CommandType.Text;
            cmd.CommandText = commandText + selectionColumns + fromClause + whereClause;

            // if the street name is a number we need to account for the fact that they are stored in the file like "first" but in the address it can be #1. 
            // ideally this would be done during the data ingest but we dont have the numberprocessor in referencedata at that time
            // and to add it in just for this would force that project to have to reference lots of big libraries
            string streetName = string.Empty;
            string soundexStreetName = string.Empty;
            // The city is encoded as given; only the street name gets the number-word rewrite
            // below before encoding.
            string soundexCity = SoundexEncoder.ComputeEncoding(streetAddress.City);

            // Both branches end in the same Soundex step and differ only in whether the name is
            // first rewritten as a numeric abbreviation.
            if (streetAddress.NameIsNumberWords)
            {
                streetName = VALREREL.ZenneLor.Common.Utils.Numbers.NumberUtils.WordsToNumericAbbreviation(streetAddress.StreetName);
                soundexStreetName = SoundexEncoder.ComputeEncoding(streetName);
            }
            else
            {
                streetName = streetAddress.StreetName;
                soundexStreetName = SoundexEncoder.ComputeEncoding(streetName);
            }


            // All five values are bound as NVarChar, the house number and ZIP included.
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param1", SqlDbType.NVarChar, streetAddress.Number));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param2", SqlDbType.NVarChar, soundexStreetName));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param3", SqlDbType.NVarChar, soundexCity));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param4", SqlDbType.NVarChar, streetAddress.ZIP));
            cmd.Parameters.Add(SqlParameterUtils.BuildSqlParameter("param5", SqlDbType.NVarChar, streetAddress.State));

            return cmd;
        }

        /// <summary>
        /// Accepts null, and any string made only of letters, digits and underscores; an empty
        /// string also passes because the loop finds nothing to reject.
        /// </summary>
        private static bool IsTableNameSuffix(string value)
        {
            if (value == null)
            {
                return true;
            }
            foreach (char c in value)
            {
                if (!char.IsLetterOrDigit(c) && c != '_')
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Handles single-column fields that need special treatment: StreetName, Number and
        /// NumberFractional are copied verbatim, while City and Zip go through the shapefile parser
        /// for that one component, which decides how the text is stored on the address. Every other
        /// column falls through to the base implementation. In the cases handled here obj must be
        /// non-null, since each one calls obj.ToString().
        /// </summary>
        protected override void One2OneMatch(string fieldColumn, object obj)
        {
            IAddressParser addressParser = null;
            AddressComponents ac = AddressComponents.None;
            // The manager is fetched on every call, even for the branches that never use it.
            IAddressParserManager addressParserManager = AddressParserManagerFactory.GetAddressParserManager(AddressParserType.Shapefile);
            switch (fieldColumn)
            {
                case "StreetName":
                    address.StreetName = obj.ToString();
                    break;
                case "City":
                    ac = AddressComponents.City;
                    addressParser = addressParserManager.GetAddressParser(ac);
                    addressParser.Parse(address, obj.ToString());
                    break;
                case "Zip":
                    ac = AddressComponents.Zip;
                    addressParser = addressParserManager.GetAddressParser(ac);
                    addressParser.Parse(address, obj.ToString());
                    break;

                case "Number":
                    address.Number = obj.ToString();
                    break;
                case "NumberFractional":
                    address.NumberFractional = obj.ToString();
                    break;

                default:
                    base.One2OneMatch(fieldColumn, obj);
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the address from one source record: fields mapped onto several columns are
        /// parsed here as one combined value, and BasicPopulate then runs with the shape, the same
        /// records and the same mapping.
        /// </summary>
        public override void Populate(object[] records, ReferenceDataMappingTable mapping, object[] OtherParams)
        {
			address = new StreetAddress();

            // OtherParams needs at least one element, the record's shape as a SqlGeography or
            // null; any other type throws InvalidCastException.
            SqlGeography shapeContext = (SqlGeography)OtherParams[0];   
            
            // records is indexed in step with mapping.FieldList, so it must be at least as long
            // and in the same field order.
            for (int i = 0; i < mapping.FieldList.Count; i++)
            {
                // Fields mapped to a single column are not touched in this loop.
                if (mapping.FieldList[i].MappedColumns.Count > 1)
                {
					// Null, DBNull and empty values are skipped, which leaves those components at
					// the defaults of the fresh address.
					if (records[i] != null && ! (records[i] is DBNull) && records[i].ToString() != string.Empty)
					{
						// The mapped column names are combined into one AddressComponents value,
						// and the parser for that combination is used; a result of None is treated
						// as unsupported and throws.
						AddressComponents ac = AddressParserConfiguration.BuildAddressComponentsFromStringList(mapping.FieldList[i].MappedColumns);
						if (ac != AddressComponents.None)
						{
							IAddressParserManager addressParserManager = AddressParserManagerFactory.GetAddressParserManager(AddressParserType.Shapefile);
							IAddressParser addressParser = addressParserManager.GetAddressParser(ac);
							addressParser.Parse(address, records[i].ToString());
						}
						else
						{
							throw new NotImplementedException("The mapping for field '" + mapping.FieldList[i].Shapefield.Name + "' is not yet supported.");
						}
					}
                }
            }

            BasicPopulate(shapeContext, records, mapping);
        }

        /// <summary>
        /// Returns 27 names whose positions match GetAsCSV's values one for one; the geometry
        /// columns are not included.
        /// </summary>
        public override string[] GetColumnNamesAsCSV()
        {
           
            return new string[] {
				"City", 
                "Country", 
                "County", 
                "CountySubregion", 
                "MinorCivilDivision", 
                "Number", 
                "NumberFractional",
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
                "SuiteType", 
                "SuiteNumber", 
                "ZIP", 
                "ZIPPlus1", 
                "ZIPPlus2", 
                "ZIPPlus3", 
                "ZIPPlus4", 
                "ZIPPlus5", 
                "Soundex_City",
                "Soundex_StreetName"
			};
        }

        /// <summary>
        /// Reads the current address field, so the values reflect the last Populate or Address
        /// assignment. The two Soundex values are computed at call time from City and StreetName,
        /// and any reordering here must be mirrored in GetColumnNamesAsCSV.
        /// </summary>
        public override string[] GetAsCSV()
        {
            return new string[] {
				address.City,
				address.Country,
				address.County,
				address.CountySubregion,
				address.MinorCivilDivision,
				address.Number,
				address.NumberFractional,
				address.PostArticle,
                address.PreArticle,
                address.PostDirectional,
                address.PreDirectional,
                address.PostQualifier,      
                address.PreQualifier, 
                address.PreType, 
                address.State,
                address.StreetName, 
                address.Suffix, 
                address.SuiteType, 
                address.SuiteNumber, 
                address.ZIP, 
                address.ZIPPlus1, 
                address.ZIPPlus2, 
                address.ZIPPlus3, 
                address.ZIPPlus4, 
                address.ZIPPlus5, 
                SoundexEncoder.ComputeEncoding(address.City),
                SoundexEncoder.ComputeEncoding(address.StreetName)
            };
        }

		/// <summary>
		/// Fills a feature from one row of the select query. str must be a PennyAddressPoint, or
		/// the cast throws, and column 1 must hold a SqlGeography, since the cast fails on DBNull.
		/// </summary>
		public override void GetFeaturesFromRawDataRow(IStreetAddressableGeographicFeature str, System.Data.DataRow dr)
        {
            
            int i = 0;
            PennyAddressPoint point = (PennyAddressPoint)str;
			point.StreetId = dr[i++].ToString();
            point.Geometry.SqlGeography = (SqlGeography)dr[i++];

			// The point's coordinates are the centre of the shape's envelope, so a polygon
			// collapses to one representative point while STArea keeps its size. Lat.Value and
			// Long.Value throw if the centre has null coordinates.
			SqlGeography sqlGeogPt = point.Geometry.SqlGeography.EnvelopeCenter();
			Point pt = (Point) point.Geometry;
			pt.Y = sqlGeogPt.Lat.Value;
			pt.X = sqlGeogPt.Long.Value;
			pt.Area = point.Geometry.SqlGeography.STArea().Value;
			pt.Units = VALREREL.ZenneLor.Common.Geographics.Units.LinearUnitTypes.Meters;
			pt.AreaUnits = VALREREL.ZenneLor.Common.Geographics.Units.LinearUnitTypes.Meters;


			// These reads by name require each column to exist in the result; a DBNull value
			// becomes an empty string through ToString.
			point.City = dr["City"].ToString();
            point.Country =dr["Country"].ToString();
            point.County= dr["County"].ToString();
            point.CountySubregion= dr["CountySubregion"].ToString();
            point.MinorCivilDivision= dr["MinorCivilDivision"].ToString();
            point.Number= dr["Number"].ToString();
            point.NumberFractional= dr["NumberFractional"].ToString();
            point.PostArticle= dr["PostArticle"].ToString();
            point.PreArticle= dr["PreArticle"].ToString();
            point.PostDirectional= dr["PostDirectional"].ToString();
            point.PreDirectional= dr["PreDirectional"].ToString();
            point.PostQualifier= dr["PostQualifier"].ToString();      
            point.PreQualifier= dr["PreQualifier"].ToString();
            point.PreType= dr["PreType"].ToString();
            point.State= dr["State"].ToString();
            point.StreetName= dr["StreetName"].ToString();
            point.Suffix= dr["Suffix"].ToString();
            point.SuiteType= dr["SuiteType"].ToString();
            point.SuiteNumber= dr["SuiteNumber"].ToString();
            point.ZIP= dr["ZIP"].ToString();
            point.ZIPPlus1= dr["ZIPPlus1"].ToString();
            point.ZIPPlus2= dr["ZIPPlus2"].ToString();
            point.ZIPPlus3= dr["ZIPPlus3"].ToString();
            point.ZIPPlus4= dr["ZIPPlus4"].ToString();
            point.ZIPPlus5= dr["ZIPPlus5"].ToString();

		}
    }
}
