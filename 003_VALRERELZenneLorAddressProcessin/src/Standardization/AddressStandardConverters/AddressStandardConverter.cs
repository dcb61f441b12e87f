using VALREREL.ZenneLor.AddressProcessing.Core.Standardization.Implementations;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.Interfaces;
using VALREREL.ZenneLor.Common.Addresses;
using System;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardization.AddressStandardConverters
{
    public class AddressStandardConverter
    {
        /// <summary>
        /// Only USPS_PUB_28_TYPE_1 input goes through a standardizer chosen by outputFormat; an
        /// outputFormat that only tells how address text is laid out (USA, NoCommas, AddressOnly,
        /// AddressLastLine, StreetCommaCityCommaState, lastline, ...) gives a copy with the parts
        /// unchanged. A null inputAddress throws NullReferenceException when the switch reads its
        /// format.
        /// </summary>
        public static StreetAddress Convert(StreetAddress inputAddress, AddressFormatType outputFormat)
        {
            StreetAddress convertedAddress = new StreetAddress();

            switch (inputAddress.AddressFormatType)
            {
                case AddressFormatType.USPS_PUB_28_TYPE_1:

                    switch (outputFormat)
                    {
                        case AddressFormatType.USPostalService:
                        case AddressFormatType.USCensusTiger:
                        case AddressFormatType.LACounty:
                        case AddressFormatType.forDatabase:
                            IAddressStandardizer AddressStandardizer = AddressStandardizerFactory.GetAddressStandardizer(outputFormat);

                            convertedAddress = AddressStandardizer.StandardizeStreetAddress(inputAddress);
                            break;

                        default:
                            convertedAddress = inputAddress.Clone();
                            break;
                    }
                    break;

                case AddressFormatType.USPS_PUB_28_TYPE_2:
                    // TYPE_2 and MIX input come back as the same object, not a copy, whatever
                    // outputFormat is.
                    convertedAddress = inputAddress;
                    break;

                case AddressFormatType.MIX:
                    convertedAddress = inputAddress;
                    break;

                // Any other format value ends in an exception rather than a pass-through.
                default:
                    throw new Exception("Unexpected or unimplemented input AddressFormatType: " + inputAddress.AddressFormatType);
            }

            return convertedAddress;
        }
    }
}
