using System;

namespace VALREREL.ZenneLor.Common.Exceptions.ProcessExceptionModules
{
    /// <summary>
    /// An error met while processing, with how serious it is and how often errors have occurred.
    /// </summary>
    public class ProcessExceptionModule
    {
        public Exception Exception { get; set; }
        public string ExceptionMessage { get; set; }
        public ExceptionFatalityType ExceptionFatalityType { get; set; }
        public ExceptionOccuranceType ExceptionOccuranceType { get; set; }
        public int NumberOfErrors { get; set; }
        public int NumberOfRepeatedErrors { get; set; }
    }
}
