/*
 * Holds a primary address number as a string by passing the value straight to the
 * SingleValueString base, with no checks of its own.
 */
using VALREREL.ZenneLor.Common.TemplateObjects.SingleValueObjects;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PrimaryStreetAddresses
{
    public class PrimaryAddressNumber : SingleValueString
    {
        public PrimaryAddressNumber(string value) : base(value)
        {
        }
    }
}
