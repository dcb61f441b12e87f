/*
 * Defines the LOS ANGELES city substitution. The single token LA and the two-token forms LOS
 * ANGELES, L A and LS ANGELES are its match forms. The full name also serves as its abbreviation,
 * and the parameterless constructor builds the variant with (false, null).
 */
using VALREREL.ZenneLor.Common.Synonyms;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines.CommonNameSubstitutions.Implementations
{
    public class CommonCityNameSubstitutionLA: MultiTokenMatchedComponent
    {

        // CAUTION: DO NOT PUT STATE SPECIFIC IN THIS CONSTRUCTOR
        // this signals that we don't want to use state specifica
        // as the constructor is called elsewhere
        // as a default.

        public CommonCityNameSubstitutionLA()
            :this(false, null)
        {

        }

        public CommonCityNameSubstitutionLA(bool shouldoStateSpecific, string stateAbbreviation)
            :base(shouldoStateSpecific, stateAbbreviation)
        {
           

            this.CanBeStateSpecific = false;
            this.Name = "LOS ANGELES";
            this.OfficialFullName = "LOS ANGELES";
            this.OfficialAbbrvDouble = new string[] { "LOS","ANGELES" };
            this.OfficialAbbrv = OfficialAbbrvDouble;
            // OfficialAbbreviation is the full name, so code reading the abbreviation gets LOS
            // ANGELES, not LA.
            this.OfficialAbbreviation = OfficialFullName;

            

            this.UniGrams = new System.Collections.Generic.List<string[]> { new string[] { "LA" } };

            // Each bigram must match two consecutive tokens, so "L A" with a space between the
            // letters matches, while a single token such as "L.A." appears in none of these lists.
            this.BiGrams = new System.Collections.Generic.List<string[]> { 
                new string[] { "LOS", "ANGELES" }, 
                new string[] { "L", "A" },
                new string[] { "LS", "ANGELES" } 
            };

            this.SetNGrams(shouldoStateSpecific,  stateAbbreviation);
        }

        
    }
}
