/*
 * Wraps one string value, passed straight to SingleValueString, and adds no members of its own.
 */
using VALREREL.ZenneLor.Common.TemplateObjects.SingleValueObjects;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines
{
    public class Plus4 : SingleValueString
    {
        public Plus4(string value)
            : base(value)
        {
        }
    }
}
