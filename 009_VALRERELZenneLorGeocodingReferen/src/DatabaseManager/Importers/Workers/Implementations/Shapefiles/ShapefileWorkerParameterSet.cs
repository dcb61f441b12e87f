/*
 * Packs a ShapefileRecord with a file id, a thread slot index and an error slot, so a thread
 * method taking an object receives them together. The default constructor uses -1 for both ids and
 * a null record.
 */
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.AbstractClasses;
using Tellelin.Esri;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.Implementations.Shapefiles
{
    public class ShapefileWorkerParameterSet : AbstractWorkerParameterSet
    {
        public ShapefileRecord Record;

        public ShapefileWorkerParameterSet(int fileID, ShapefileRecord rec, int threadID)
        {
            FileID = fileID;
            Record = rec;
            ThreadID = threadID;
            Ex = null;
        }

        public ShapefileWorkerParameterSet():this(-1, null, -1)
        {
            
        }
    }
}
