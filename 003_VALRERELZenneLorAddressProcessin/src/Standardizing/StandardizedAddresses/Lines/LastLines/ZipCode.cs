/*
 * Wraps a ZIP code as a single string value held by SingleValueString.
 */
using VALREREL.ZenneLor.Common.TemplateObjects.SingleValueObjects;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines
{
    public class ZipCode : SingleValueString
    {
        public ZipCode(string value) : base(value)
        {
        }
    }
}
