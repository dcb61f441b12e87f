namespace VALREREL.ZenneLor.Common.Exceptions.ProcessExceptionModules
{
    /// <summary>
    /// Whether an error lets the process go on or ends it.
    /// </summary>
    public enum ExceptionFatalityType
    {
        NonFatal,
        Fatal
    }
}
