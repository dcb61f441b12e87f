/*
 * Defines CAMINO as a matchable pre-type whose official abbreviation is the full word, accepting
 * CM, CAM or CAMINO as a single token.
 */
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    public class PreTypeCamino : MultiTokenMatchedComponent
    {
        /// <summary>
        /// Chains to the full constructor with no state, so the names and grams are set even when
        /// this constructor is used.
        /// </summary>
        public PreTypeCamino()
            : this(false, null)
        {

        }

        public PreTypeCamino(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "CAMINO";
            OfficialFullName = "CAMINO";
            OfficialAbbrv = new string[1] { "CAMINO" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<string[]>();
            // CM and CAM are accepted as input, but the official abbreviation stays CAMINO.
            UniGrams.Add(new string[1] { "CM" });
            UniGrams.Add(new string[1] { "CAM" });
            UniGrams.Add(new string[1] { "CAMINO" });

            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
