namespace VALREREL.ZenneLor.Common.GeographicFeatures.Streets
{
    /// <summary>
    /// The house numbers a street side runs from and to, as the source wrote them.
    /// </summary>
    public class AddressRange
    {
        public string FromAddress { get; set; }
        public string ToAddress { get; set; }

        /// <summary>
        /// How many house numbers the range spans, |to - from|, e.g. 100 to 198 gives 98; 0 when
        /// either end is not a number.
        /// </summary>
        public int Size
        {
            get
            {
                int from, to;
                if (int.TryParse((FromAddress ?? "").Trim(), out from) && int.TryParse((ToAddress ?? "").Trim(), out to))
                {
                    return System.Math.Abs(to - from);
                }
                return 0;
            }
        }

        public AddressRange(string fromAddress, string toAddress)
        {
            FromAddress = fromAddress;
            ToAddress = toAddress;
        }
    }
}
