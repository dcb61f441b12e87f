namespace VALREREL.ZenneLor.Core.WebServices.ResultCodes
{
    /// <summary>
    /// Trace event ids of the failures the runners report.
    /// </summary>
    public enum FailureMessageIDs
    {
        RUNNERS_GEOCODER_CLASSIFY_EXCEPTION = 1000,
    }
}
