namespace VALREREL.ZenneLor.Common.Exceptions.ProcessExceptionModules
{
    /// <summary>
    /// Whether an error is new or one that has occurred before in the same process.
    /// </summary>
    public enum ExceptionOccuranceType
    {
        Single,
        Repeated
    }
}
