/*
 * Describes the OLD pre-qualifier for multi-token matching. OLD serves as its name, its full name
 * and its abbreviation, and it accepts four single-token spellings.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreQualifiers.Implementations
{
    public class PreQualifierOld : MultiTokenMatchedComponent
    {
        public PreQualifierOld()
        {
        }

        public PreQualifierOld(bool shouldoStateSpecific, string stateAbbreviation) : base(shouldoStateSpecific, stateAbbreviation)
        {
            // Unlike the other qualifiers and pre-types set up in this way, this one is marked as
            // able to be state-specific.
            CanBeStateSpecific = true;
            Name = "OLD";
            OfficialFullName = "OLD";
            OfficialAbbrv = new string[] { "OLD" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            // Besides OLD, the variant spellings OLDE, OLE and OL are each accepted as one token.
            UniGrams = new System.Collections.Generic.List<string[]>();
            UniGrams.Add(new string[] { "OLD" });
            UniGrams.Add(new string[] { "OLDE" });
            UniGrams.Add(new string[] { "OLE" });
            UniGrams.Add(new string[] { "OL" });

            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
