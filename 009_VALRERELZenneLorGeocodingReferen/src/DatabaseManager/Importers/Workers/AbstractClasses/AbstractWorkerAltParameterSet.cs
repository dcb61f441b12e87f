/*
 * Carries one work item for the alternative tables: the source file id, the raw record values, the
 * thread slot whose row and query manager handle it, and Ex. ReadAndInsertRecordAlt fills Ex only
 * after a repeated error. Both constructors leave Ex null, and the parameterless one marks both
 * ids with -1.
 */
using System;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.Interfaces;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.AbstractClasses
{
    public abstract class AbstractWorkerAltParameterSet : IWorkerAltParameterSet
    {
        public int FileID
        {
            get;
            set;
        }
        
        public object[] Records
        {
            get;
            set;
        }
        
        public Exception Ex
        {
            get;
            set;
        }
        
        public int ThreadID
        {
            get;
            set;
        }

        public AbstractWorkerAltParameterSet(int fileID, object[] rec, int threadID)
        {
            FileID = fileID;
            Records = rec;
            ThreadID = threadID;
            Ex = null;
        }

        public AbstractWorkerAltParameterSet()
            : this(-1, null, -1)
        {
        }
    }
}
