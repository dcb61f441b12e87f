/*
 * Describes the LOOP post-qualifier for multi-token matching. It accepts LOOP or LP as a single
 * token and reports LP as its official abbreviation.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers.Implementations
{
    public class PostQualifierLoop : MultiTokenMatchedComponent
    {
        public PostQualifierLoop()
        {
        }

        /// <summary>
        /// CanBeStateSpecific is false, and the state arguments are only forwarded to the base
        /// constructor and to SetNGrams.
        /// </summary>
        public PostQualifierLoop(bool shouldoStateSpecific, string stateAbbreviation) : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "LOOP";
            OfficialFullName = "LOOP";
            OfficialAbbrv = new string[] { "LP" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new System.Collections.Generic.List<string[]>();
            UniGrams.Add(new string[] { "LOOP" });
            UniGrams.Add(new string[] { "LP" });

            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
