/*
 * Describes a worker package holding several records as an object array, with file id, slot index
 * and error.
 */
using System;
using Tellelin.Esri;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.Interfaces
{
    public interface IWorkerAltParameterSet
    {
        Int32 FileID { get; set; }
        Object[] Records { get; set; }
        Exception Ex { get; set; }
        Int32 ThreadID { get; set; }
    }
}
