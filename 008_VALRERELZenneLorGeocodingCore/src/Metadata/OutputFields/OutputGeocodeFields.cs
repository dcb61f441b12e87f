using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Databases.FieldMappings;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;

namespace VALREREL.ZenneLor.Geocoding.Core.Metadata.OutputFields
{
    /// <summary>
    /// The geocode output columns of a batch geocode, by the names the runner and the field panel
    /// look them up with; each field's default column is its own name.
    /// </summary>
    public class OutputGeocodeFields
    {
        public static List<DatabaseFieldMapping> GetOutputFields()
        {
            return GetOutputFields(null);
        }

        public static List<DatabaseFieldMapping> GetOutputFields(string prefix)
        {
            List<DatabaseFieldMapping> output = new List<DatabaseFieldMapping>();
            output.Add(new DatabaseFieldMapping(prefix + "Latitude", DatabaseSuperDataType.Decimal, "Latitude", 18, 8));
            output.Add(new DatabaseFieldMapping(prefix + "Longitude", DatabaseSuperDataType.Decimal, "Longitude", 18, 8));
            output.Add(new DatabaseFieldMapping(prefix + "MatchType", DatabaseSuperDataType.STRING, "MatchType", 100, 0));
            output.Add(new DatabaseFieldMapping(prefix + "MatchScore", DatabaseSuperDataType.Decimal, "MatchScore", 18, 8));
            output.Add(new DatabaseFieldMapping(prefix + "GeocodeQualityType", DatabaseSuperDataType.STRING, "GeocodeQualityType", 100, 0));
            output.Add(new DatabaseFieldMapping(prefix + "NAACCRQualCode", DatabaseSuperDataType.STRING, "NAACCRQualCode", 10, 0));
            output.Add(new DatabaseFieldMapping(prefix + "NAACCRQualType", DatabaseSuperDataType.STRING, "NAACCRQualType", 100, 0));
            output.Add(new DatabaseFieldMapping(prefix + "LocationType", DatabaseSuperDataType.STRING, "LocationType", 100, 0));
            output.Add(new DatabaseFieldMapping(prefix + "FM_ResultType", DatabaseSuperDataType.STRING, "FM_ResultType", 100, 0));
            output.Add(new DatabaseFieldMapping(prefix + "FM_Notes", DatabaseSuperDataType.TEXT, "FM_Notes"));
            output.Add(new DatabaseFieldMapping(prefix + "FM_TieNotes", DatabaseSuperDataType.TEXT, "FM_TieNotes"));
            output.Add(new DatabaseFieldMapping(prefix + "FM_TieStrategy", DatabaseSuperDataType.STRING, "FM_TieStrategy", 100, 0));
            output.Add(new DatabaseFieldMapping(prefix + "FM_ResultCount", DatabaseSuperDataType.STRING, "FM_ResultCount", 10, 0));
            output.Add(new DatabaseFieldMapping(prefix + "FM_GeographyType", DatabaseSuperDataType.STRING, "FM_GeographyType", 100, 0));
            output.Add(new DatabaseFieldMapping(prefix + "InterpolationType", DatabaseSuperDataType.STRING, "InterpolationType", 100, 0));
            output.Add(new DatabaseFieldMapping(prefix + "InterpolationSubType", DatabaseSuperDataType.STRING, "InterpolationSubType", 100, 0));
            output.Add(new DatabaseFieldMapping(prefix + "FM_SelectionMethod", DatabaseSuperDataType.STRING, "FM_SelectionMethod", 100, 0));
            output.Add(new DatabaseFieldMapping(prefix + "FM_SelectionNotes", DatabaseSuperDataType.TEXT, "FM_SelectionNotes"));
            output.Add(new DatabaseFieldMapping(prefix + "RegionSize", DatabaseSuperDataType.STRING, "RegionSize", 50, 0));
            output.Add(new DatabaseFieldMapping(prefix + "RegionSizeUnits", DatabaseSuperDataType.STRING, "RegionSizeUnits", 50, 0));
            return output;
        }
    }
}
