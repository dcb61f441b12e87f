using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;

namespace VALREREL.ZenneLor.Geocoding.Core.Runners.Databases
{
    /// <summary>
    /// Geocodes each record through an outside geocoding service, as GoogleGeocoderDatabaseRunner
    /// does through Google's: the subclass names the runner and gives the service's client.
    /// </summary>
    public abstract class AbstractExternalGeocoderDatabaseRunner : NonParsedGeocoderDatabaseRunner
    {
        protected AbstractExternalGeocoderDatabaseRunner(BackgroundWorker backgroundWorker, TraceSource traceSource, string runnerName)
            : base(backgroundWorker, traceSource)
        {
            this.RunnerName = runnerName;
        }

        /// <summary>
        /// The client of the runner's service.
        /// </summary>
        protected abstract AbstractExternalGeocoder CreateGeocoder();

        /// <summary>
        /// The record's geocodes from the service, under a fresh transaction id. An error is
        /// raised with AbortOnError, otherwise counted, and the record gets an empty result set.
        /// </summary>
        public override object ProcessRecord(object recordId, object record)
        {
            GeocodeResultSet geocodeResultSet = new GeocodeResultSet();
            Guid guid = Guid.NewGuid();

            try
            {
                BatchOptions options = (BatchOptions)BatchDatabaseOptions;
                StreetAddress streetAddress = (StreetAddress)record;

                geocodeResultSet = CreateGeocoder().Geocode(streetAddress, options);
                geocodeResultSet.TransactionId = guid.ToString();
            }
            catch (ThreadAbortException ex)
            {
                throw ex;
            }
            catch (Exception exc)
            {
                if (BatchDatabaseOptions.AbortOnError)
                {
                    string msg = this.GetType().Name + " - " + MethodBase.GetCurrentMethod().Name + " - Error occured processing record: " + recordId + " : " + exc.Message;
                    throw new Exception(msg, exc);
                }
                else
                {
                    ErrorCount++;
                }
            }

            return geocodeResultSet;
        }
    }
}
