/*
 * Maps .NET types to the column type names used in OLE DB table definitions. It works either from
 * a Type directly or from a type name that TypeUtils.FromName resolves first. Only five exact
 * types are mapped, and anything else throws.
 */
using System;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Utils.Files;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Common.Utils.Types;

namespace VALREREL.ZenneLor.Common.Databases.DataTypes
{
    public class DatabaseTypeUtils
    {
        public static string GetOleDbTypeFromText(string name)
        {
            string result = null;

            // Null is returned only when the name cannot be resolved. A name that resolves to an
            // unmapped type, such as Int64, still throws from GetOleDbDbType.
            Type type = TypeUtils.FromName(name);
            if (type != null)
            {
                result = GetOleDbDbType(type);
            }

            return result;
        }

        public static string GetOleDbDbType(Type type)
        {
            string result = "";

            // Matching is by exact type, so Int16 or a nullable int throws. A null type throws
            // NullReferenceException at this first Equals call.
            if (type.Equals(typeof(System.Int32)))
            {
                result = "INTEGER";
            }
            else if (type.Equals(typeof(System.String)))
            {
                result = "TEXT";
            }
            else if (type.Equals(typeof(System.Double)))
            {
                result = "DOUBLE";
            }
            else if (type.Equals(typeof(System.Decimal)))
            {
                result = "DECIMAL";
            }
            else if (type.Equals(typeof(System.Single)))
            {
                result = "SINGLE";
            }
            else
            {
                throw new Exception("GetOleDbType exception: Unknown type: " + type.ToString());
            }

            return result;
        }

    }
}
