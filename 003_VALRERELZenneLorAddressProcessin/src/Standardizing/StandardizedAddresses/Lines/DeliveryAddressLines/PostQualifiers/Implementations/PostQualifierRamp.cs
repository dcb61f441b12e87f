/*
 * Describes the "RAMP" post-qualifier for delivery address lines. Its parameterized constructor
 * fills the inherited name and abbreviation fields and the two accepted spellings, then calls
 * SetNGrams.
 */
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers.Implementations
{
    public class PostQualifierRamp : MultiTokenMatchedComponent
    {
        public PostQualifierRamp()
            : base()
        {
        }

        public PostQualifierRamp(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "RAMP";
            OfficialFullName = "RAMP";
            // "RMP" becomes OfficialAbbreviation through the shared array two lines below.
            OfficialAbbrv = new string[] { "RMP" };

            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];
            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "RAMP" });
            UniGrams.Add(new string[] { "RMP" });

            // Called only after every field above is assigned.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
