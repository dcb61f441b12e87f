using System.ComponentModel;
using System.Diagnostics;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders.Yahoo;

namespace VALREREL.ZenneLor.Geocoding.Core.Runners.Databases
{
    /// <summary>
    /// Geocodes each record through Yahoo's geocoding web service; the runner name is "Yahoo".
    /// </summary>
    public class YahooGeocoderDatabaseRunner : AbstractExternalGeocoderDatabaseRunner
    {
        public YahooGeocoderDatabaseRunner(BackgroundWorker backgroundWorker, TraceSource traceSource)
            : base(backgroundWorker, traceSource, "Yahoo")
        {
        }

        protected override AbstractExternalGeocoder CreateGeocoder()
        {
            return new ExternalYahooGeocoder();
        }
    }
}
