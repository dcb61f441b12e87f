/*
 * Wraps a secondary unit number string, passing the value straight to the SingleValueString
 * constructor and adding nothing else.
 */
using VALREREL.ZenneLor.Common.TemplateObjects.SingleValueObjects;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.SecondaryStreetAddresses
{
    public class SecondaryAddressUnitNumber : SingleValueString
    {
     
        public SecondaryAddressUnitNumber(string value)
            :base(value)
        {
        }

     
    }
}
