/*
 * Wraps a single SecondaryAddressUnit that stands for the secondary part of a delivery address
 * line. Any parsing is done by that unit's constructor, not by this class.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.MatchableAddressComponents;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.SecondaryStreetAddresses;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.SecondaryStreetAddresses
{
    public class SecondaryStreetAddress
    {

        private SecondaryAddressUnit _SecondaryAddressUnit;
        public SecondaryAddressUnit SecondaryAddressUnit
        {
            get
            {
                return _SecondaryAddressUnit;
            }
            set
            {
                _SecondaryAddressUnit = value;
            }
        }


        #region constructors

        /// <summary>
        /// Leaves SecondaryAddressUnit null, so callers must assign it before reading its members.
        /// </summary>
        public SecondaryStreetAddress()
        {
        }

        /// <summary>
        /// Hands the whole line string to the SecondaryAddressUnit constructor unchanged, without
        /// trimming, splitting or null checks here.
        /// </summary>
        public SecondaryStreetAddress(string completeAddressLine)
        {
            this.SecondaryAddressUnit = new SecondaryAddressUnit(completeAddressLine);
        }

        #endregion


    }
}
