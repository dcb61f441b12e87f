namespace VALREREL.ZenneLor.Common.Databases.SqlServer
{
    /// <summary>
    /// Which databases a listing returns. OnlyAsDBOwner is another spelling of DatabasesIOwnerOnly.
    /// </summary>
    public enum DatabaseNameListingOptions
    {
        DatabasesCurrentUserCanAccess,
        DatabasesIOwnerOnly,
        OnlyAsDBOwner = DatabasesIOwnerOnly,
    }
}
