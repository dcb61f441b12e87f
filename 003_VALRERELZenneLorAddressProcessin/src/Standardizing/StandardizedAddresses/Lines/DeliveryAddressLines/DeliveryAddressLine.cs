/*
 * Holds one delivery address line as a primary street address paired with a secondary street
 * address, both kept as plain settable properties. It can be built from the two ready-made parts,
 * left empty, or built from one raw line, in which case the same whole string goes to both part
 * constructors.
 */
using System.Windows;
using System.Data.SqlTypes;

using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PrimaryStreetAddresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.SecondaryStreetAddresses;


namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines
{
    public class DeliveryAddressLine
    {
        #region Properties

        PrimaryStreetAddress _PrimaryStreetAddress;
        public PrimaryStreetAddress PrimaryStreetAddress
        {
            get { return _PrimaryStreetAddress; }
            set { _PrimaryStreetAddress = value; }
        }

        SecondaryStreetAddress _SecondaryStreetAddress;
        public SecondaryStreetAddress SecondaryStreetAddress
        {
            get { return _SecondaryStreetAddress; }
            set { _SecondaryStreetAddress = value; }
        }
        #endregion

        public DeliveryAddressLine(PrimaryStreetAddress  primaryStreetAddress, SecondaryStreetAddress secondaryStreetAddress)
        {
            PrimaryStreetAddress = primaryStreetAddress;
            SecondaryStreetAddress = secondaryStreetAddress;
        }

        /// <summary>
        /// Leaves both parts null until the properties are set.
        /// </summary>
        public DeliveryAddressLine()
        {
        }

        /// <summary>
        /// Each part receives the full unsplit line, not a slice, so neither depends on what the
        /// other found. The primary part is built first, and its constructor splits the string, so
        /// a null line fails there.
        /// </summary>
        public DeliveryAddressLine(string completeAddressLine)
        {
            PrimaryStreetAddress = new PrimaryStreetAddress(completeAddressLine);
            SecondaryStreetAddress = new SecondaryStreetAddress(completeAddressLine);
        }

    }
}
