using System.ComponentModel;
using System.Diagnostics;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders.Google;

namespace VALREREL.ZenneLor.Geocoding.Core.Runners.Databases
{
    /// <summary>
    /// Geocodes each record through Google's local search API; the runner name is "GoogleSearchApi".
    /// </summary>
    public class GoogleSearchApiGeocoderDatabaseRunner : AbstractExternalGeocoderDatabaseRunner
    {
        public GoogleSearchApiGeocoderDatabaseRunner(BackgroundWorker backgroundWorker, TraceSource traceSource)
            : base(backgroundWorker, traceSource, "GoogleSearchApi")
        {
        }

        protected override AbstractExternalGeocoder CreateGeocoder()
        {
            return new ExternalGoogleSearchApiGeocoder();
        }
    }
}
