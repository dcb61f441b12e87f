/*
 * Describes a worker package holding one record as an object, with file id, thread slot index and
 * error.
 */
using System;
using Tellelin.Esri;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.Interfaces
{
    public interface IWorkerParameterSet
    {
        Int32 FileID { get; set; }
        Object Record { get; set; }
        Exception Ex { get; set; }
        Int32 ThreadID { get; set; }

    }
}
