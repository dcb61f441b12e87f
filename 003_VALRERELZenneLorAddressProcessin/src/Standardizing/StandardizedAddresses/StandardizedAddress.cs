/*
 * Groups one standardized address as four separate lines: attention, recipient, delivery address
 * and last line. Each is exposed through a plain get/set property over a private field, with no
 * validation. The class has no constructor, so every line stays null until a caller assigns it,
 * and code reading these properties must allow for a line that was never set.
 */
namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses
{
    using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.AttentionLines;
    using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines;
    using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.CommonNameSubstitutions.Implementations;
    using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations;
    using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.SecondaryStreetAddresses;
    using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
    using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.RecipientLines;
    using VALREREL.ZenneLor.Common.Core.Databases;
    
    public class StandardizedAddress
    {
        /// <summary>
        /// Backing field for AttentionLine; null by default.
        /// </summary>
        private AttentionLine _AttentionLine;
        private RecipientLine _RecipientLine;
        /// <summary>
        /// Backing field for DeliveryAddressLine; null by default.
        /// </summary>
        private DeliveryAddressLine _DeliveryAddressLine;
        private LastLine _LastLine;

        public AttentionLine AttentionLine
        {
            get { return _AttentionLine; }
            set { _AttentionLine = value; }
        }

        public RecipientLine RecipientLine
        {
            get { return _RecipientLine; }
            set { _RecipientLine = value; }
        }

        public DeliveryAddressLine DeliveryAddressLine
        {
            get { return _DeliveryAddressLine; }
            set { _DeliveryAddressLine = value; }
        }

        public LastLine LastLine
        {
            get { return _LastLine; }
            set { _LastLine = value; }
        }

    }
}
