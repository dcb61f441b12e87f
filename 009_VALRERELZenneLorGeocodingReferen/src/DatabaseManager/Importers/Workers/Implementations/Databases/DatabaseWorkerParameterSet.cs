/*
 * Carries one source row to a DatabaseImporter worker thread as a one-row DataTable. It also holds
 * the row's position in the read loop as FileID, the worker's slot index, and Ex, which the worker
 * sets to make Run abort.
 */
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.AbstractClasses;
using Tellelin.Esri;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure;
using System.Data;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.Implementations.Databases
{
    public class DatabaseWorkerParameterSet : AbstractWorkerParameterSet
    {
        public DataTable Record;

        public DatabaseWorkerParameterSet(int fileID, DataTable rec, int threadID)
        {
            FileID = fileID;
            Record = rec;
            ThreadID = threadID;
            Ex = null;
        }

        /// <summary>
        /// The default gives -1 for the file and thread ids and no record.
        /// </summary>
        public DatabaseWorkerParameterSet() : this(-1, null, -1)
        {
            
        }
    }
}
