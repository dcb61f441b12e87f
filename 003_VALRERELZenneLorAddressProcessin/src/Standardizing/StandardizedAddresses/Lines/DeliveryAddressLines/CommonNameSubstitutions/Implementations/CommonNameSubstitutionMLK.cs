/*
 * Defines one street-name substitution matched over several tokens: spellings of MARTIN LUTHER
 * KING from one to four tokens all map to the spelled-out name. The constructor sets the base
 * class's name fields, fills n-gram lists grouped by token count, and then calls SetNGrams with
 * the state options.
 */
using System.Collections.Generic;

using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.CommonNameSubstitutions.Implementations
{
    public class CommonNameSubstitutionMLK : MultiTokenMatchedComponent
    {
        /// <summary>
        /// Defaults to no state-specific matching and no state abbreviation.
        /// </summary>
        public CommonNameSubstitutionMLK()
            : this(false, null)
        {

        }

        public CommonNameSubstitutionMLK(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {

            // Set to false whatever shouldoStateSpecific says, so this substitution is not marked
            // state-specific.
            this.CanBeStateSpecific = false;

            this.Name = "MARTIN LUTHER KING";
            this.OfficialFullName = "MARTIN LUTHER KING";
            this.OfficialAbbrvTriple = new string[] { "MARTIN", "LUTHER", "KING" };

			this.OfficialAbbrv = this.OfficialAbbrvTriple;
            // OfficialAbbreviation is the full name rather than a shorter form, and OfficialAbbrv
            // shares the same array as OfficialAbbrvTriple.
            this.OfficialAbbreviation = this.OfficialFullName;

            // Each list holds spellings of exactly its token count: one, two, three and four
            // tokens.
            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "MLK" });
            UniGrams.Add(new string[] { "MLKING" });

            BiGrams = new List<string[]>();
            BiGrams.Add(new string[] { "MLK", "JR" });
            BiGrams.Add(new string[] { "MLKING", "JR" });

            TriGrams = new List<string[]>();
            TriGrams.Add(new string[] { "MARTIN", "LUTHER", "KING" });
            TriGrams.Add(new string[] { "ML", "KING", "JR" });
            TriGrams.Add(new string[] { "M", "L", "K" });

            QuadGrams = new List<string[]>();
            QuadGrams.Add(new string[] { "MARTIN", "LUTHER", "KING", "JR" });
            QuadGrams.Add(new string[] { "MARTIN", "L", "KING", "JR" });
            QuadGrams.Add(new string[] { "M", "L", "KING", "JR" });
            QuadGrams.Add(new string[] { "M", "L", "K", "JR" });

			SetNGrams(shouldoStateSpecific, stateAbbreviation);

        }



    }
}
