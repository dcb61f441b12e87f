namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchingMethods
{
    /// <summary>
    /// Which way a segment's house-number range runs in a range query. Each source spells the two
    /// values its own way; a name given as "= X" is another spelling for X. FromTo selects ranges
    /// with from &gt;= number &gt;= to, ToFrom those with from &lt;= number &lt;= to.
    /// </summary>
    public enum StreetNumberRangeOrderType
    {
        FromTo,
        Descending = FromTo,
        Low = FromTo,
        FromGreaterThanTo = FromTo,

        ToFrom,
        Ascending = ToFrom,
        High = ToFrom,
        FromLessThanTo = ToFrom,
    }
}
