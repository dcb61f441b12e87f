/*
 * Holds one record's work for a worker thread: the source file index, the record, the thread slot,
 * and an exception the worker can leave for its caller; Ex starts null.
 */
using System;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.AbstractClasses
{
    public class AbstractWorkerParameterSet
    {
        public int FileID { get; set; }
        public object Record { get; set; }
        public Exception Ex { get; set; }
        public int ThreadID { get; set; }
        public AbstractWorkerParameterSet(int fileID, object rec, int threadID)
        {
            FileID = fileID;
            Record = rec;
            this.ThreadID = threadID;
            Ex = null;
        }
        public AbstractWorkerParameterSet()
            : this(-1, null, -1)
        { }
    }
}
