using System.ComponentModel;
using System.Diagnostics;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders.Mapquest;

namespace VALREREL.ZenneLor.Geocoding.Core.Runners.Databases
{
    /// <summary>
    /// Geocodes each record through MapQuest's geocoding API; the runner name is "MapquestSearchApi".
    /// </summary>
    public class MapquestSearchApiGeocoderDatabaseRunner : AbstractExternalGeocoderDatabaseRunner
    {
        public MapquestSearchApiGeocoderDatabaseRunner(BackgroundWorker backgroundWorker, TraceSource traceSource)
            : base(backgroundWorker, traceSource, "MapquestSearchApi")
        {
        }

        protected override AbstractExternalGeocoder CreateGeocoder()
        {
            return new ExternalMapquestSearchApiGeocoder();
        }
    }
}
