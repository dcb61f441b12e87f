/*
 * Defines the WAY pre-type for multi-token matching. Its name, full name and abbreviation are all
 * WAY, and it accepts WAY and WY as one-token forms. The parameterless constructor chains to the
 * full setup with no state.
 */
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    /// <summary>
    /// Summary description for PreTypeWay.
    /// </summary>
    public class PreTypeWay : MultiTokenMatchedComponent
    {
        #region Protected Methods

        /// <summary>
        /// Chains to the two-argument constructor with false and null, so it gets the same names
        /// and n-grams.
        /// </summary>
        public PreTypeWay() :
            this(false, null)
        {
        }


        public PreTypeWay(bool shouldoStateSpecific, string stateAbbreviation) :
            base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "WAY";
            OfficialFullName = "WAY";
            OfficialAbbrv = new string[] { "WAY" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "WAY" });
            // WY is accepted as input, but the official abbreviation stays WAY.
            UniGrams.Add(new string[] { "WY" });

            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }

        #endregion
    }
}
