namespace VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options
{
    /// <summary>
    /// A batch whose addresses are one text column plus city, state and zip columns (and an
    /// optional column of other information).
    /// </summary>
    public class BatchNonParsed : BatchOptions
    {
        public string FieldAddress { get; set; }
        public string FieldCity { get; set; }
        public string FieldState { get; set; }
        public string FieldZip { get; set; }
        public string FieldOther { get; set; }
    }
}
