/*
 * Geocodes batch database records by sending each one to a remote HTTP geocoding client instead of
 * parsing it locally. Every constructor forwards to the matching base constructor and then sets
 * IsParsed to false. ProcessRecord passes the record id, the record and the base class's
 * BatchDatabaseOptions to HttpGeocodeClient. On a failure it either throws or counts the error,
 * depending on AbortOnError.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;

using VALREREL.ZenneLor.Geocoding.Core.Runners.Databases;
using VALREREL.ZenneLor.Geocoding.Core.Clients;


namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.Runners
{
    public class NonParsedRemoteHttpGeocoderDatabaseRunner : NonParsedGeocoderDatabaseRunner
    {
        public NonParsedRemoteHttpGeocoderDatabaseRunner()
        {
            // The flag is set after the base constructor has run, so false holds whichever
            // overload is used.
            IsParsed = false;
        }

        public NonParsedRemoteHttpGeocoderDatabaseRunner(DataProviderType webStatusDataProviderStatus, DatabaseType webStatusDatabaseType, string webStatusConnectionString)
            : base(webStatusDataProviderStatus, webStatusDatabaseType, webStatusConnectionString)
        {
            IsParsed = false;

        }
        public NonParsedRemoteHttpGeocoderDatabaseRunner(TraceSource traceSource)
            : base(traceSource)
        {
            IsParsed = false;

        }
        public NonParsedRemoteHttpGeocoderDatabaseRunner(BackgroundWorker backgroundWorker)
            : base(backgroundWorker)
        {
            IsParsed = false;

        }

        public NonParsedRemoteHttpGeocoderDatabaseRunner(BackgroundWorker backgroundWorker, TraceSource traceSource)
            : base(backgroundWorker, traceSource)
        {
            IsParsed = false;

        }


        public NonParsedRemoteHttpGeocoderDatabaseRunner(BackgroundWorker backgroundWorker, TraceSource traceSource, DataProviderType webStatusDataProviderStatus, DatabaseType webStatusDatabaseType, string webStatusConnectionString)
            : base(backgroundWorker, traceSource, webStatusDataProviderStatus, webStatusDatabaseType, webStatusConnectionString)
        {
            IsParsed = false;

        }

        override public object ProcessRecord(object recordId, object record)
        {
            // Starting with an empty result set means a tolerated failure still returns a
            // non-null, empty result.
            GeocodeResultSet retval = new GeocodeResultSet();
            try
            {
                retval = VALREREL.ZenneLor.Geocoding.Core.Clients.HttpGeocodeClient.ProcessRecord(recordId, record, BatchDatabaseOptions);


            }
            catch (System.Threading.ThreadAbortException tae)
            {
                // A thread abort is passed up before the general handler can count it as a record
                // error.
                throw tae;
            }
            catch (Exception e)
            {

                if (BatchDatabaseOptions.AbortOnError)
                {
                    // The wrapped exception keeps the original as its inner exception and names
                    // the failing record id.
                    throw new Exception("Error occured processing record: " + recordId + " : " + e.Message, e);
                }
                else
                {
                    // With AbortOnError off, this count is the only trace of the failure.
                    ErrorCount++;
                }
            }

            return retval;
        }

    }
}
