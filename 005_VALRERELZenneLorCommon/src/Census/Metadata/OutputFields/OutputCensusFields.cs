using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Databases.FieldMappings;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;

namespace VALREREL.ZenneLor.Common.Census.Metadata.OutputFields
{
    /// <summary>
    /// The census output columns a batch geocode can write, by the names the runner looks them up
    /// with; each field's default column is its own name.
    /// </summary>
    public class OutputCensusFields
    {
        public static List<DatabaseFieldMapping> GetOutputFields()
        {
            return GetOutputFields(null);
        }

        public static List<DatabaseFieldMapping> GetOutputFields(string prefix)
        {
            List<DatabaseFieldMapping> output = new List<DatabaseFieldMapping>();
            output.Add(new DatabaseFieldMapping(prefix + "CensusYear", DatabaseSuperDataType.STRING, "CensusYear", 10, 0));
            output.Add(new DatabaseFieldMapping(prefix + "NaaccrCertCode", DatabaseSuperDataType.STRING, "NaaccrCertCode", 10, 0));
            output.Add(new DatabaseFieldMapping(prefix + "NaaccrCertType", DatabaseSuperDataType.STRING, "NaaccrCertType", 100, 0));
            output.Add(new DatabaseFieldMapping(prefix + "Block", DatabaseSuperDataType.STRING, "Block", 10, 0));
            output.Add(new DatabaseFieldMapping(prefix + "BlockGroup", DatabaseSuperDataType.STRING, "BlockGroup", 10, 0));
            output.Add(new DatabaseFieldMapping(prefix + "Tract", DatabaseSuperDataType.STRING, "Tract", 10, 0));
            output.Add(new DatabaseFieldMapping(prefix + "CountyFips", DatabaseSuperDataType.STRING, "CountyFips", 10, 0));
            output.Add(new DatabaseFieldMapping(prefix + "PlaceFips", DatabaseSuperDataType.STRING, "PlaceFips", 10, 0));
            output.Add(new DatabaseFieldMapping(prefix + "MSAFips", DatabaseSuperDataType.STRING, "MSAFips", 10, 0));
            output.Add(new DatabaseFieldMapping(prefix + "MCDFips", DatabaseSuperDataType.STRING, "MCDFips", 10, 0));
            output.Add(new DatabaseFieldMapping(prefix + "CBSAFips", DatabaseSuperDataType.STRING, "CBSAFips", 10, 0));
            output.Add(new DatabaseFieldMapping(prefix + "CBSAMicro", DatabaseSuperDataType.STRING, "CBSAMicro", 10, 0));
            output.Add(new DatabaseFieldMapping(prefix + "MetDivFips", DatabaseSuperDataType.STRING, "MetDivFips", 10, 0));
            output.Add(new DatabaseFieldMapping(prefix + "StateFips", DatabaseSuperDataType.STRING, "StateFips", 10, 0));
            return output;
        }
    }
}
