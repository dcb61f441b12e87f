/*
 * Describes the ALTERNATE pre-qualifier for multi-token matching. It accepts ALTERNATE or ALT as a
 * single token and uses ALT as its official abbreviation.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreQualifiers.Implementations
{
    public class PreQualifierAlternate : MultiTokenMatchedComponent
    {
        public PreQualifierAlternate()
        {
        }

        /// <summary>
        /// The parameterless constructor skips all of this setup. Only this overload assigns the
        /// names and the unigram list before calling SetNGrams.
        /// </summary>
        public PreQualifierAlternate(bool shouldoStateSpecific, string stateAbbreviation) : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "ALTERNATE";
            OfficialFullName = "ALTERNATE";
            OfficialAbbrv = new string[] { "ALT" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new System.Collections.Generic.List<string[]>();
            UniGrams.Add(new string[] { "ALTERNATE" });
            UniGrams.Add(new string[] { "ALT" });

            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
