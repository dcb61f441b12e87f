/*
 * Describes the common name "PACIFIC COAST HWY" as a multi-token matchable component. It records
 * its official forms and fills n-gram lists of spellings grouped by token count, from one-token
 * forms like "PCH" to the four-token "PACIFIC COAST HIGH WAY". Only after every list is assigned
 * does the constructor call SetNGrams with the state arguments it was given.
 */
namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.CommonNameSubstitutions.Implementations
{
    using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

    public class CommonNameSubstitutionPCH : MultiTokenMatchedComponent
    {
        public CommonNameSubstitutionPCH()
            : this(false, null)
        {
        }

        public CommonNameSubstitutionPCH(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            // Set to false here even though the state arguments are still passed to the base
            // constructor and to SetNGrams.
            CanBeStateSpecific = false;
            Name = "PACIFIC COAST HWY";
            OfficialFullName = "PACIFIC COAST";

            OfficialAbbrvSingle = new string[] { "1" };
            OfficialAbbrvTriple = new string[] { "PACIFIC", "COAST", "HWY" };

            // The active abbreviation is the single token "1", while OfficialAbbreviation is the
            // full name "PACIFIC COAST" rather than an abbreviation.
            OfficialAbbrv = OfficialAbbrvSingle;
            OfficialAbbreviation = OfficialFullName;


            UniGrams = new System.Collections.Generic.List<string[]>();
            UniGrams.Add(new string[] { "PCH" });
            UniGrams.Add(new string[] { "PCHY" });
            UniGrams.Add(new string[] { "PCHWY" });

            BiGrams = new System.Collections.Generic.List<string[]>();
            BiGrams.Add(new string[] { "PACIFIC", "COAST" });
            BiGrams.Add(new string[] { "PAC", "HWY" });
            BiGrams.Add(new string[] { "PAC", "HIGHWAY" });
            BiGrams.Add(new string[] { "PC", "HWY" });

            TriGrams = new System.Collections.Generic.List<string[]>();
            // Spelled-out letters, so the input "P C H" matches as three tokens.
            TriGrams.Add(new string[] { "P", "C", "H" });
            TriGrams.Add(new string[] { "PAC", "COAST", "HWY" });
            TriGrams.Add(new string[] { "PACIFIC", "COAST", "HWY" });
            TriGrams.Add(new string[] { "PACIFIC", "COAST", "HIWY" });
            TriGrams.Add(new string[] { "PACIFIC", "COAST", "HIGHWAY" });
            TriGrams.Add(new string[] { "PACIFIC", "COAST", "HIWAY" });

            QuadGrams = new System.Collections.Generic.List<string[]>();
            QuadGrams.Add(new string[] { "PACIFIC", "COAST", "HIGH", "WAY" });

            // Called last so it receives the lists already filled above.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
