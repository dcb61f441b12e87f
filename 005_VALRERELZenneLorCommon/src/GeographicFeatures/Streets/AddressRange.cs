namespace VALREREL.ZenneLor.Common.GeographicFeatures.Streets
{
    /// <summary>
    /// The house numbers a street side runs from and to, as the source wrote them.
    /// </summary>
    public class AddressRange
    {
        public string FromAddress { get; set; }
        public string ToAddress { get; set; }

        public AddressRange(string fromAddress, string toAddress)
        {
            FromAddress = fromAddress;
            ToAddress = toAddress;
        }
    }
}
