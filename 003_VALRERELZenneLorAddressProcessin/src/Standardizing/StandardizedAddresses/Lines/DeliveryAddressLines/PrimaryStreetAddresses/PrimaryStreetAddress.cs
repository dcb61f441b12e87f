/*
 * Pairs a primary address number with a street, either given directly or derived from one complete
 * street address string. From a string, PrimaryAddressNumberUtils pulls the first run of numeric,
 * fractional or dashed tokens. That run may be null when none is found, and it is wrapped in a
 * PrimaryAddressNumber, while Street receives the whole unmodified string.
 */
using System.Windows;
using System.Data.SqlTypes;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PrimaryStreetAddresses
{
    public class PrimaryStreetAddress
    {
        
        #region Properties

        PrimaryAddressNumber _PrimaryAddressNumber;
        public PrimaryAddressNumber PrimaryAddressNumber
        {
            get { return _PrimaryAddressNumber; }
            set { _PrimaryAddressNumber = value; }
        }

        Street _Street;
        public Street Street
        {
            get { return _Street; }
            set { _Street = value; }
        }

        #endregion
	

        public PrimaryStreetAddress(string completeStreetAddress)
        {
            string primaryAddressNumberString = PrimaryAddressNumberUtils.getPrimaryAddressNumberFromCompleteStreetAddress(completeStreetAddress);

            PrimaryAddressNumber = new PrimaryAddressNumber(primaryAddressNumberString);
            Street = new Street(completeStreetAddress);
        }

        /// <summary>
        /// Stores both parts as given, with no parsing or checks.
        /// </summary>
        public PrimaryStreetAddress(PrimaryAddressNumber primaryAddressNumber, Street street)
		{
            PrimaryAddressNumber = primaryAddressNumber;
            Street = street;

        }
	


    }
}
