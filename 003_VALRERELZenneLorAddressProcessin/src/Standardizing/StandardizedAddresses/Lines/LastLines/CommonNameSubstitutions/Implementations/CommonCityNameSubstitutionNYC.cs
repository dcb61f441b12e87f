/*
 * Maps common ways of writing New York City onto the name NEW YORK for multi-token matching: NYC
 * as one token, NY C or NY CITY as two, and N Y C, N Y CITY or NEW YORK CITY as three.
 */
using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines.CommonNameSubstitutions.Implementations
{
    public class CommonCityNameSubstitutionNYC : MultiTokenMatchedComponent
    {
        #region constructors
        public CommonCityNameSubstitutionNYC()
            : this(false,null)
        {
        }

        public CommonCityNameSubstitutionNYC(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "NEW YORK";
            OfficialFullName = "NEW YORK";
            // The official abbreviation is held as the two tokens NEW and YORK, while
            // OfficialAbbreviation itself is set to the full name.
            this.OfficialAbbrvDouble = new string[2] { "NEW", "YORK" };
            OfficialAbbrv = OfficialAbbrvDouble;
            OfficialAbbreviation = OfficialFullName;

            UniGrams = new List<string[]>();
            UniGrams.Add(new String[] { "NYC" });

            BiGrams = new List<string[]>();
            BiGrams.Add(new String[] { "NY", "C" });
            BiGrams.Add(new String[] { "NY", "CITY" });

            TriGrams = new List<string[]>();
            TriGrams.Add(new String[] { "N", "Y", "C"});
            TriGrams.Add(new String[] { "N", "Y", "CITY" });
            TriGrams.Add(new String[] { "NEW", "YORK", "CITY" });

            // SetNGrams runs only after the one-, two- and three-token lists are all filled.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }

        #endregion
    }
}
