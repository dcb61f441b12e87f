/*
 * Lists the four text output columns for an address (address, city, state and zip), each 255 long,
 * with an optional name prefix. The subclass adds nothing and exposes the same static methods
 * under a second name.
 */
namespace VALREREL.ZenneLor.AddressProcessing.Core.Metadata.OutputFields
{
    using System.Collections.Generic;

    using VALREREL.ZenneLor.Common.Databases.FieldMappings;
    using VALREREL.ZenneLor.Common.Databases.TypeConverters;

    public class OutputNonParsedAddressFields
    {
        public static List<DatabaseFieldMapping> GetOutputFields()
        {
            return GetOutputFields(null);
        }

        public static List<DatabaseFieldMapping> GetOutputFields(string prefix)
        {
            // String concatenation treats a null prefix as empty, so null gives "Address" and
            // "Out_" gives "Out_Address".
            List<DatabaseFieldMapping> list = new List<DatabaseFieldMapping>();

            list.Add(new DatabaseFieldMapping(prefix + "Address", DatabaseSuperDataType.T, 255));
            list.Add(new DatabaseFieldMapping(prefix + "City", DatabaseSuperDataType.T, 255));
            list.Add(new DatabaseFieldMapping(prefix + "State", DatabaseSuperDataType.T, 255));
            list.Add(new DatabaseFieldMapping(prefix + "Zip", DatabaseSuperDataType.T, 255));

            return list;
        }
    }

    public class OutputInputAddressFields : OutputNonParsedAddressFields
    {

    }
}
