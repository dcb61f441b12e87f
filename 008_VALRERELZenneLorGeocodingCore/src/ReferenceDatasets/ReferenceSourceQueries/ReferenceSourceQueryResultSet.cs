using System;
using System.Collections.Generic;

namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries
{
    /// <summary>
    /// The results of every query a source ran for one address, or the error that stopped it.
    /// </summary>
    public class ReferenceSourceQueryResultSet
    {
        public List<ReferenceSourceQueryResult> ReferenceSourceQueryResults { get; set; }
        public string ErrorMessage { get; set; }
        public Exception Exception { get; set; }
        public bool ExceptionOccurred { get; set; }

        public ReferenceSourceQueryResultSet()
        {
            ReferenceSourceQueryResults = new List<ReferenceSourceQueryResult>();
        }
    }
}
