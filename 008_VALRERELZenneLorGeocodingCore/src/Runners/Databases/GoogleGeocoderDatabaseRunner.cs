/*
 * Runs batch database geocoding by sending each record to the external Google geocoder. Every
 * constructor forwards its arguments to the base runner and sets RunnerName to "Google". The
 * two-argument ProcessRecord passes a fixed 2.95 to the three-argument overload. That overload
 * geocodes one StreetAddress with the runner's batch options and tags the result with a fresh
 * GUID. On failure it either aborts with a wrapped exception or counts the error and returns an
 * empty result set.
 */
using System;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Core.Databases;
using System.Diagnostics;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using System.ComponentModel;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;
using System.Threading;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders.Google;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options;
using VALREREL.ZenneLor.Common.Utils.Files;
using System.Reflection;
using VALREREL.ZenneLor.Common.Addresses;

namespace VALREREL.ZenneLor.Geocoding.Core.Runners.Databases
{
    public class GoogleGeocoderDatabaseRunner : NonParsedGeocoderDatabaseRunner
    {		
        #region Constructors


        public GoogleGeocoderDatabaseRunner()
            : base()
        {
            this.RunnerName = "Google";
        }


        public GoogleGeocoderDatabaseRunner(DataProviderType webStatusDataProviderStatus, DatabaseType webStatusDatabaseType, string webStatusConnectionString)
            : base(webStatusDataProviderStatus, webStatusDatabaseType, webStatusConnectionString)
        {
            this.RunnerName = "Google";
        }

        public GoogleGeocoderDatabaseRunner(TraceSource traceSource)
            : base(traceSource)
        {
            this.RunnerName = "Google";
        }


        public GoogleGeocoderDatabaseRunner(BackgroundWorker backgroundWorker)
            : base(backgroundWorker)
        {
            this.RunnerName = "Google";
        }

        public GoogleGeocoderDatabaseRunner(BackgroundWorker backgroundWorker, TraceSource traceSource)
            : base(backgroundWorker, traceSource)
        {
            this.RunnerName = "Google";
        }

        public GoogleGeocoderDatabaseRunner(BackgroundWorker backgroundWorker, TraceSource traceSource, DataProviderType webStatusDataProviderStatus, DatabaseType webStatusDatabaseType, string webStatusConnectionString)
            : base(backgroundWorker,traceSource,webStatusDataProviderStatus, webStatusDatabaseType, webStatusConnectionString)
        {
            this.RunnerName = "Google";
        }

        #endregion

        #region Runner Methods

        /// <summary>
        /// Entry point the base runner overrides; it always supplies 2.95 as the version.
        /// </summary>
        public override object ProcessRecord(object recordId, object record)
        {
            return ProcessRecord(recordId, record, 2.95);
        }

        


        /// <summary>
        /// Processes a record by using the GoogleGeocoder
        /// </summary>
        public object ProcessRecord(object recordId, object record, double version)
        {
            // An empty result set is created first, so a tolerated error still returns a non-null
            // set.
            GeocodeResultSet geocodeResultSet = new GeocodeResultSet();
            // Each call gets a new GUID, but it is written to the result only when geocoding
            // succeeds.
            Guid guid = Guid.NewGuid();
            
            try
            {
                // Both casts assume BatchDatabaseOptions is a BatchOptions and the record is a
                // StreetAddress. A mismatch throws inside the try and is handled like any other
                // error.
                BatchOptions gbo = (BatchOptions)BatchDatabaseOptions;
                StreetAddress streetAddress = (StreetAddress)record;

                ExternalGoogleGeocoder google = new ExternalGoogleGeocoder();
                geocodeResultSet = google.Geocode(streetAddress, gbo);

                geocodeResultSet.TransactionId = guid.ToString();
            }
            catch (ThreadAbortException ex)
            {
                throw ex;
            }
            catch (Exception exc)
            {
                // With AbortOnError set, the error is wrapped with the type name, method name,
                // record id and original message, which stops the run. Otherwise ErrorCount rises
                // by one and processing continues.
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


        #endregion
    }
}
