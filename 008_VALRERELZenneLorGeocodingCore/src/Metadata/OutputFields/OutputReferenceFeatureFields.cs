using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Databases.FieldMappings;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;

namespace VALREREL.ZenneLor.Geocoding.Core.Metadata.OutputFields
{
    /// <summary>
    /// The matched reference feature's output columns: its id, its address parts, its area, its
    /// geometry (GML) and its source; each field's default column is its own name.
    /// </summary>
    public class OutputReferenceFeatureFields
    {
        private static readonly string[] AddressFields =
        {
            "Number", "NumberFractional", "Predirectional", "PreQualifier", "PreType", "PreArticle", "Name", "PostArticle",
            "PostQualifier", "Suffix", "PostDirectional", "SuiteType", "SuiteNumber", "City", "ConsolidatedCity",
            "MinorCivilDivision", "CountySubRegion", "County", "State", "Zip", "ZipPlus1", "ZipPlus2", "ZipPlus3", "ZipPlus4", "ZipPlus5",
        };

        public static List<DatabaseFieldMapping> GetOutputFields()
        {
            return GetOutputFields(null);
        }

        public static List<DatabaseFieldMapping> GetOutputFields(string prefix)
        {
            List<DatabaseFieldMapping> output = new List<DatabaseFieldMapping>();
            output.Add(new DatabaseFieldMapping(prefix + "PrimaryIdField", DatabaseSuperDataType.STRING, "PrimaryIdField", 100, 0));
            output.Add(new DatabaseFieldMapping(prefix + "PrimaryIdValue", DatabaseSuperDataType.STRING, "PrimaryIdValue", 100, 0));
            foreach (string name in AddressFields)
            {
                output.Add(new DatabaseFieldMapping(prefix + name, DatabaseSuperDataType.STRING, name, 100, 0));
            }
            output.Add(new DatabaseFieldMapping(prefix + "Area", DatabaseSuperDataType.Decimal, "Area", 18, 2));
            output.Add(new DatabaseFieldMapping(prefix + "AreaType", DatabaseSuperDataType.STRING, "AreaType", 50, 0));
            output.Add(new DatabaseFieldMapping(prefix + "GeometrySRID", DatabaseSuperDataType.Int32, "GeometrySRID"));
            output.Add(new DatabaseFieldMapping(prefix + "Geometry", DatabaseSuperDataType.TEXT, "Geometry"));
            output.Add(new DatabaseFieldMapping(prefix + "Source", DatabaseSuperDataType.STRING, "Source", 100, 0));
            output.Add(new DatabaseFieldMapping(prefix + "Vintage", DatabaseSuperDataType.STRING, "Vintage", 50, 0));
            return output;
        }
    }
}
