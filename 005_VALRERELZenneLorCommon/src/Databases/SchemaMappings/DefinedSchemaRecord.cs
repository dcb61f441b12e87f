/*
 * Holds one DataTable, created empty by the constructor so it starts non-null.
 */
using System.Data;

namespace VALREREL.ZenneLor.Common.Databases.SchemaMappings
{
    public class DefinedSchemaRecord
    {
        public DataTable DataTable{get;set;}

        public DefinedSchemaRecord()
        {
			DataTable=new DataTable();
		}
    }
}
