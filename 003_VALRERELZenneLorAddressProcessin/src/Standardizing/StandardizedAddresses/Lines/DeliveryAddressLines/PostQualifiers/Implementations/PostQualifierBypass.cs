/*
 * Defines BYPASS as a matchable post-qualifier whose official abbreviation is BYP, accepting
 * BYPASS or BYP as a single token.
 */
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers.Implementations
{
    public class PostQualifierBypass : MultiTokenMatchedComponent
    {

        /// <summary>
        /// Calls only the base constructor, so none of the names or grams below are set on an
        /// instance built this way.
        /// </summary>
        public PostQualifierBypass()
            : base() { }

        public PostQualifierBypass(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "BYPASS";
            OfficialFullName = "BYPASS";
            OfficialAbbrv = new string[1] { "BYP" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<string[]>();
            UniGrams.Add(new string[1] { "BYPASS" });
            UniGrams.Add(new string[1] { "BYP" });

            // Called only after every field above is assigned, and it receives the same state
            // arguments.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
