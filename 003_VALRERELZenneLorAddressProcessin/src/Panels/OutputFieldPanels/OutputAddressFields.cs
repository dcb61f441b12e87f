using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Databases.FieldMappings;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Panels.OutputFieldPanels
{
    /// <summary>
    /// The output fields of a parsed or matched address, the ones FrmOutputAddressFieldsPanel
    /// shows: the street line parts, the unit, the last line with its areas, and the post office
    /// box.
    /// </summary>
    public class OutputAddressFields
    {
        private static readonly string[] FieldNames = new string[]
        {
            "Number", "NumberFractional", "PreDirectional", "PreQualifier", "PreType", "PreArticle",
            "Name", "PostArticle", "PostQualifier", "Suffix", "PostDirectional",
            "SuiteType", "SuiteNumber",
            "City", "ConsolidatedCity", "MinorCivilDivision", "CountySubregion", "County", "State",
            "Zip", "ZipPlus1", "ZipPlus2", "ZipPlus3", "ZipPlus4", "ZipPlus5",
            "PostOfficeBoxType", "PostOfficeBoxNumber"
        };

        /// <summary>
        /// One text field of length 255 per part, in the panel's order; each field's DefaultValue
        /// is its name, the column the panel selects when the table has it.
        /// </summary>
        public static List<DatabaseFieldMapping> GetOutputFields()
        {
            List<DatabaseFieldMapping> list = new List<DatabaseFieldMapping>();

            foreach (string name in FieldNames)
            {
                list.Add(new DatabaseFieldMapping(name, DatabaseSuperDataType.T, name, 255, 0));
            }

            return list;
        }
    }
}
