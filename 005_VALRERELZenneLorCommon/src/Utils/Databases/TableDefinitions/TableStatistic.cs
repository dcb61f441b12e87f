/*
 * An empty class whose only member is a public parameterless constructor.
 */
using System.Xml.Serialization;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Core.Databases;

namespace VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions
{
    public class TableStatistic
    {
        public TableStatistic()
        {

        }
    }
}
