/*
 * Defines SPUR as a matchable pre-qualifier whose official abbreviation is SPR, accepting SPUR or
 * SPR as a single token.
 */
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreQualifiers.Implementations
{
    public class PreQualifierSpur : MultiTokenMatchedComponent
    {

        /// <summary>
        /// Calls only the base constructor, so none of the names or grams below are set on an
        /// instance built this way.
        /// </summary>
        public PreQualifierSpur()
            : base() { }
        
        public PreQualifierSpur(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "SPUR";
            OfficialFullName = "SPUR";
            OfficialAbbrv = new string[1] { "SPR" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<string[]>();
            UniGrams.Add(new string[1] { "SPUR" });
            UniGrams.Add(new string[1] { "SPR" });

            // Called only after every field above is assigned, and it receives the same state
            // arguments.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
