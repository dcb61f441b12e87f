using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardization.Implementations.USPSPublication28;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardization.AddressStandardizers.Implementations.LACounty
{
    /// <summary>
    /// Writes an address the way the Los Angeles County assessor's parcel rows hold it: number,
    /// pre-directional, name, suffix and post-directional only, so pre-qualifier, pre-type,
    /// articles and post-qualifier are folded into the name as USPS Publication 28 does ("OLD" +
    /// "HWY" + "MAIN" gives "OLD HWY MAIN"). The result is stamped LACounty.
    /// </summary>
    public class LACountyAddressStandardizer : USPSPublication28AddressStandardizer
    {
        public LACountyAddressStandardizer()
        {
            this.AddressFormatType = AddressFormatType.LACounty;
        }
    }
}
