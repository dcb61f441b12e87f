/*
 * Describes the ACCESS post-qualifier for multi-token matching: its name, its full name, the
 * official abbreviation ACC, and the two single-token spellings it accepts, ACCESS and ACC.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers.Implementations
{
    public class PostQualifierAccess : MultiTokenMatchedComponent
    {
        public PostQualifierAccess()
        {
        }

        /// <summary>
        /// CanBeStateSpecific is false here. The parameterless constructor above sets none of these
        /// names or grams.
        /// </summary>
        public PostQualifierAccess(bool shouldoStateSpecific, string stateAbbreviation) : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "ACCESS";
            OfficialFullName = "ACCESS";
            OfficialAbbrv = new string[] { "ACC" };
            OfficialAbbrvSingle = OfficialAbbrv;
            // The official abbreviation is taken from the first entry of the abbreviation array,
            // so it becomes ACC.
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new System.Collections.Generic.List<string[]>();
            UniGrams.Add(new string[] { "ACCESS" });
            UniGrams.Add(new string[] { "ACC" });

            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
