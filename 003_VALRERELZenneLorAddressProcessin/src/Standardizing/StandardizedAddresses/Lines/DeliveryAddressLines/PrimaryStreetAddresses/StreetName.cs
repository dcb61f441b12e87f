/*
 * Wraps a street name string as a typed single value, passing it to the SingleValueString base
 * constructor.
 */
using System.Xml.Serialization;
using VALREREL.ZenneLor.Common.TemplateObjects.SingleValueObjects;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PrimaryStreetAddresses
{
    public class StreetName : SingleValueString
    {
        public StreetName(string value): base(value)
        {
        }
    }
}
