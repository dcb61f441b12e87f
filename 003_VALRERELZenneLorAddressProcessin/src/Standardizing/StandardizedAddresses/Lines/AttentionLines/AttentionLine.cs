using VALREREL.ZenneLor.Common.TemplateObjects.SingleValueObjects;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.AttentionLines
{
    /// <summary>
    /// The attention line of a mail piece, such as "ATTN: ACCOUNTS PAYABLE", kept as one value.
    /// </summary>
    public class AttentionLine : SingleValueString
    {
        public AttentionLine(string value) : base(value)
        {
        }
    }
}
