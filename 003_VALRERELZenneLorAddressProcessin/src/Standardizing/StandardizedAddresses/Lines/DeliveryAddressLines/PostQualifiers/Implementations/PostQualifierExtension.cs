/*
 * Describes the "EXTENSION" post-qualifier of a delivery address line as a multi-token matchable
 * component. The parameterized constructor sets the inherited naming fields and accepted
 * single-token spellings, then hands off to SetNGrams.
 */
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers.Implementations
{
    public class PostQualifierExtension : MultiTokenMatchedComponent
    {
        public PostQualifierExtension()
            : base()
        {
        }

        public PostQualifierExtension(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "EXTENSION";
            OfficialFullName = "EXTENSION";
            OfficialAbbrv = new string[] { "EXT" };

            // Both fields reference one array, so OfficialAbbreviation comes out as "EXT".
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];
            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "EXTENSION" });
            UniGrams.Add(new string[] { "EXT" });
            UniGrams.Add(new string[] { "EXTEN" });

            // Runs last, after the UniGrams list holds its three spellings.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }


    }
}
