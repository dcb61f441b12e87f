/*
 * Describes the CONNECTOR post-qualifier for multi-token matching. It accepts three single-token
 * spellings, the full word, CONNECT and CON, and gives CON as its official abbreviation.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers.Implementations
{
    public class PostQualifierConnector : MultiTokenMatchedComponent
    {
        public PostQualifierConnector()
        {
        }

        /// <summary>
        /// Only this constructor fills the component. The parameterless one leaves Name, the
        /// abbreviations and UniGrams unset.
        /// </summary>
        public PostQualifierConnector(bool shouldoStateSpecific, string stateAbbreviation) : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "CONNECTOR";
            OfficialFullName = "CONNECTOR";
            OfficialAbbrv = new string[] { "CON" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            // SetNGrams is called after this list is filled and receives the same two constructor
            // arguments.
            UniGrams = new System.Collections.Generic.List<string[]>();
            UniGrams.Add(new string[] { "CONNECTOR" });
            UniGrams.Add(new string[] { "CONNECT" });
            UniGrams.Add(new string[] { "CON" });

            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
