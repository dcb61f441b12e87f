using System.ComponentModel;
using System.Diagnostics;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders.Yahoo;

namespace VALREREL.ZenneLor.Geocoding.Core.Runners.Databases
{
    /// <summary>
    /// Geocodes each record through Yahoo's PlaceFinder search API; the runner name is "YahooSearchApi".
    /// </summary>
    public class YahooSearchApiGeocoderDatabaseRunner : AbstractExternalGeocoderDatabaseRunner
    {
        public YahooSearchApiGeocoderDatabaseRunner(BackgroundWorker backgroundWorker, TraceSource traceSource)
            : base(backgroundWorker, traceSource, "YahooSearchApi")
        {
        }

        protected override AbstractExternalGeocoder CreateGeocoder()
        {
            return new ExternalYahooSearchApiGeocoder();
        }
    }
}
