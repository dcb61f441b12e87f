namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager
{
    /// <summary>
    /// Constants of the reference data importers.
    /// </summary>
    public static class ReferenceDataManagerConstants
    {
        /// <summary>
        /// Trace event ids of an import; the importers pass them to TraceSource.TraceEvent as (int).
        /// </summary>
        public enum ReferenceDataManagerProcessEvents
        {
            Icompleted,
            ICreate,
            IAtemptMissed,
            IAccepted,
        }
    }
}
