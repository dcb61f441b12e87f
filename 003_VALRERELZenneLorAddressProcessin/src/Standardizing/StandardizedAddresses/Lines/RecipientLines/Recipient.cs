/*
 * Holds a recipient line as a single string value, with all behaviour inherited from
 * SingleValueString.
 */
using VALREREL.ZenneLor.Common.TemplateObjects.SingleValueObjects;
namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.RecipientLines
{
    public class Recipient : SingleValueString
    {
        public Recipient(string value) : base(value) { }
    }
}
