using System.ComponentModel;
using System.Diagnostics;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders.Bing;

namespace VALREREL.ZenneLor.Geocoding.Core.Runners.Databases
{
    /// <summary>
    /// Geocodes each record through the Bing Maps locations service; the runner name is "Bing".
    /// </summary>
    public class BingGeocoderDatabaseRunner : AbstractExternalGeocoderDatabaseRunner
    {
        public BingGeocoderDatabaseRunner(BackgroundWorker backgroundWorker, TraceSource traceSource)
            : base(backgroundWorker, traceSource, "Bing")
        {
        }

        protected override AbstractExternalGeocoder CreateGeocoder()
        {
            return new ExternalBingGeocoder();
        }
    }
}
