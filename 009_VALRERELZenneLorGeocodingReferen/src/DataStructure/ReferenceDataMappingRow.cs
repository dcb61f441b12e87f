/*
 * Pairs one source table column with the standard column names it is mapped to. Both constructors
 * start the name list empty, and the parameterless one leaves the column null.
 */
using System.Collections.Generic;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure
{
    public class ReferenceDataMappingRow
    {
        public VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions.TableColumn Shapefield;
        public List<string> MappedColumns;

        public ReferenceDataMappingRow() : this(null) { }
        public ReferenceDataMappingRow(VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions.TableColumn s)
        {
            Shapefield = s;
            MappedColumns = new List<string>();            
        }

        
    }
}
