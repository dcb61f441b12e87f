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

        /// <summary>
        /// Works on a clone, of the same class as the given address, so the caller's address is
        /// left unchanged.
        /// </summary>
        public virtual StreetAddress StandardizeStreetAddress(StreetAddress streetAddress)
        {
            StreetAddress ret = streetAddress.Clone();
            StandardizeStreetAddress((IStreetAddressBase)ret);
            return ret;
        }
        public abstract void StandardizeStreetAddress(IStreetAddressBase output);
       
    }
}
