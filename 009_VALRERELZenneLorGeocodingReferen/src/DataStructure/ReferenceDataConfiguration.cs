/*
 * Holds the settings for one reference-data import: the database target, how tables are named and
 * split, whether input comes from one shapefile or a folder matched by patterns, the column
 * mappings and the thread count. The constructor fills every setting with a default, so an
 * instance is usable before any values are set. Members marked XmlIgnore stay out of XML
 * serialization; the connection string is rebuilt from the four SingleDatabaseTable fields each
 * time it is read. The two private string properties turn the hull and box geographies into
 * well-known text and back, always using SRID 4326.
 */
using System.Data.SqlTypes;
using Microsoft.SqlServer.Types;
using System.Xml.Serialization;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Core.Databases;
using System.Data.SqlClient;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure
{
    // Input and output parameter definitions
    public class ReferenceDataConfiguration
    {
        //Database key fields
        [XmlIgnore]
        public SqlGeography ConvexHull;
        [XmlIgnore]
        public SqlGeography BoundingBox;
        [XmlIgnore]
        public string ConfigFileLocation { get; set; }

        //Database table connection data provider and info
        public ConnectionStringManager ConnectionString { get; set; }

        //reference data geography types
        public ReferenceDataGeographyTypes GeographyType { get; set; }

        //Settings
        public string TableBaseName { get; set; }
        public string Description { get; set; }
        public TableMultiplicityModes TableMultiplicityMode { get; set; }
        public AddressTypes AddressType { get; set; }
        public InputSourceModes InputSourceMode { get; set; }
        public ReferenceDataMappingTable Mapping { get; set; }
        public ReferenceDataMappingTable AlternativeMapping { get; set; }

        //the formed connection string for the queries
        [XmlIgnore]
        public string SingleDatabaseTableConnectionString
        {
            // Builds a fresh SQL Server connection string from the server, database, user name and
            // password on every read. Any exception from the factory or manager is caught, and an
            // empty string is returned instead, so callers must treat an empty result as failure.
            get 
            {
                string connStr = string.Empty;
                try
                {
                    IConnectionStringManager csm = ConnectionStringManagerFactory.GetConnectionStringManager(DatabaseType.Sql_Server, SingleDatabaseTableServer, SingleDatabaseTableDatabase, SingleDatabaseTableUsername, SingleDatabaseTablePassword, null);
                    connStr = csm.GetConnectionString(DataProviderType.SqlServer);
                }
                catch
                {
                }
                return connStr;
            }
        }

        //the password credential to single database table  (usually Sql Server)
        public string SingleDatabaseTablePassword { get; set; }
        //the user credential to single database table  (usually Sql Server)
        public string SingleDatabaseTableUsername { get; set; }
        //the server name for single database table  (usually Sql Server)
        public string SingleDatabaseTableServer { get; set; }
        //the database name for single database table  (usually Sql Server)
        public string SingleDatabaseTableDatabase { get; set; }
        //the table name for single database table  (usually Sql Server)
        public string SingleDatabaseTableTable { get; set; }
        /// <summary>
        /// Defaults to 1 in the constructor. AbstractImporter.CreateOutputTables creates this many
        /// query managers, so the importer's QueryManagers array needs at least this many slots.
        /// </summary>
        public int ThreadMaxCount { get; set; }

        // shapes
        public string SingleShapefileName;
        public string SingleShapefileAlternativeName;
        public string MultipleShapefileFolder;
        public string MultipleShapefileSearchPattern;
        public string MultipleShapefileAlternativeNamesSearchPattern;

        public ReferenceDataConfiguration()
        {
            ConnectionString = new ConnectionStringManager(DatabaseType.Sql_Server);
            TableMultiplicityMode = TableMultiplicityModes.SingleTable;
            GeographyType = ReferenceDataGeographyTypes.Unknown;
            // Both geographies start as SqlGeography.Null, the value the string getters check for
            // before they return SqlChars.Null.
            ConvexHull = SqlGeography.Null;
            BoundingBox = SqlGeography.Null;
            TableBaseName = string.Empty;
            Description = string.Empty;
            InputSourceMode = InputSourceModes.OneShapefile;
            TableMultiplicityMode = TableMultiplicityModes.SingleTable;
            AddressType = AddressTypes.SingleAddress;
            ConfigFileLocation = string.Empty;
            SingleShapefileName = string.Empty;
            SingleShapefileAlternativeName = string.Empty;
            MultipleShapefileFolder = string.Empty;
            MultipleShapefileSearchPattern = string.Empty;
            MultipleShapefileAlternativeNamesSearchPattern = string.Empty;

            // A default of 1 means single-threaded import unless a caller changes it.
            ThreadMaxCount = 1;
        }

        /// <summary>
        /// The getter gives the hull as well-known text, or SqlChars.Null when no hull is set. The
        /// setter parses text into a geography with SRID 4326 (WGS 84).
        /// </summary>
        private SqlChars ConvexHullString
        {
            get
            {
                if (ConvexHull == SqlGeography.Null)
                {
                    return SqlChars.Null;
                }
                else
                {
                    return ConvexHull.STAsText();
                }
            }
            set
            {
                ConvexHull = SqlGeography.STGeomFromText(value, 4326);
            }
        }
        /// <summary>
        /// This works the same way as ConvexHullString but on BoundingBox, also with SRID 4326.
        /// </summary>
        private SqlChars BoundingBoxString
        {
            get
            {
                if (BoundingBox == SqlGeography.Null)
                {
                    return SqlChars.Null;
                }
                else
                {
                    return BoundingBox.STAsText();
                }
            }
            set
            {
                BoundingBox = SqlGeography.STGeomFromText(value, 4326);
            }
        }

        /// <summary>
        /// Adds nothing: it returns Object's default text, the full type name.
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }
    }
}
