using VALREREL.ZenneLor.Common.TemplateObjects.SingleValueObjects;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PrimaryStreetAddresses
{
    /// <summary>
    /// The street part of a primary street address, kept as one value as it was given.
    /// </summary>
    public class Street : SingleValueString
    {
        public Street(string value) : base(value)
        {
        }
    }
}
