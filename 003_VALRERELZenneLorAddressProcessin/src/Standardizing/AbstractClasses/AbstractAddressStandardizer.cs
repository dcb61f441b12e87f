using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.Interfaces;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.AbstractClasses
{
    /// <summary>
    /// Holds the format type that implementations stamp on every address they produce.
    /// </summary>
    public abstract class AbstractAddressStandardizer: IAddressStandardizer
    {        
        public AddressFormatType AddressFormatType { get; set; }

        protected AbstractAddressStandardizer()
        {
            
        }

        public abstract StreetAddress StandardizeStreetAddress(StreetAddress streetAddress);
        public abstract void StandardizeStreetAddress(IStreetAddressBase output);
       
    }
}
