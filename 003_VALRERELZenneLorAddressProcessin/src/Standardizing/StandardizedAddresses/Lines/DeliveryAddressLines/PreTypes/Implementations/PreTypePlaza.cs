/*
 * Defines the PLAZA pre-type, with the official abbreviation PLZ, for multi-token matching. It
 * accepts PLZ and PLAZA as one-token forms. The parameterless constructor chains to the full setup
 * with no state.
 */
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    /// <summary>
    /// Summary description for PreTypePlaza.
    /// </summary>
    public class PreTypePlaza : MultiTokenMatchedComponent
    {
        #region Protected Methods

        /// <summary>
        /// Chains to the two-argument constructor with false and null, so it gets the same names
        /// and n-grams.
        /// </summary>
        public PreTypePlaza() :
            this(false, null)
        {
        }


        public PreTypePlaza(bool shouldoStateSpecific, string stateAbbreviation) :
            base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "PLAZA";
            OfficialFullName = "PLAZA";
            OfficialAbbrv = new string[] { "PLZ" };
            OfficialAbbrvSingle = OfficialAbbrv;
            // "PLZ", the first element of the shared array, becomes the official abbreviation.
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "PLZ" });
            UniGrams.Add(new string[] { "PLAZA" });

            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
        #endregion
    }
}
