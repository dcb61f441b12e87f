/*
 * The concrete form of the alternative work item, the type that ReadAndInsertRecordAlt casts its
 * argument to; it only passes its constructors through to the base.
 */
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.AbstractClasses;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.DefaultImplementations
{
    public class WorkerAltParameterSet : AbstractWorkerAltParameterSet
    {
        public WorkerAltParameterSet(int fileID, object[] records, int threadID)
            : base(fileID,records, threadID)
        {
        }

        public WorkerAltParameterSet()
            : this(-1, null, -1)
        {
        }
    }
}
