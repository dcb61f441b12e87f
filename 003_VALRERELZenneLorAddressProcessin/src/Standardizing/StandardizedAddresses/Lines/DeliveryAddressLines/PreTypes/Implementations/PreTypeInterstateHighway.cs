using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    /// <summary>
    /// Summary description for PreTypeInterstateHighway.
    /// </summary>
    public class PreTypeInterstateHighway : MultiTokenMatchedComponent
    {
        #region Protected Methods
        /// <summary>
        /// Chains to the two-argument constructor with false and null, so it gets the full n-gram
        /// setup.
        /// </summary>
        public PreTypeInterstateHighway() :
            this(false, null)
        {
        }


        public PreTypeInterstateHighway(bool shouldoStateSpecific, string stateAbbreviation) :
            base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "INTERSTATE HIGHWAY";
            OfficialFullName = "INTERSTATE HIGHWAY";
            OfficialAbbrv = new string[] { "I" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];
            // A two-token official form kept alongside the one-token abbreviation "I".
            OfficialAbbrvDouble = new string[] { "INTERSTATE", "HIGHWAY" };

            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "I" });
            // "I-" covers a hyphen left attached, as in "I- 95" split on spaces.
            UniGrams.Add(new string[] { "I-" });
            UniGrams.Add(new string[] { "INTERSTATE" });
            UniGrams.Add(new string[] { "INTER" });
            UniGrams.Add(new string[] { "INTERST" });

            BiGrams = new List<string[]>();
            // Pairs INTERSTATE with the full word and three variant spellings: HIWAY, HYW and HWY.
            BiGrams.Add(new string[] { "INTERSTATE", "HIGHWAY" });
            BiGrams.Add(new string[] { "INTERSTATE", "HIWAY" });
            BiGrams.Add(new string[] { "INTERSTATE", "HYW" });
            BiGrams.Add(new string[] { "INTERSTATE", "HWY" });

            TriGrams = new List<string[]>();
            // The first four entries split INTERSTATE into INTER STATE; the last two split HIGHWAY
            // into HIGH WAY or HI WAY.
            TriGrams.Add(new string[] { "INTER", "STATE", "HIGHWAY" });
            TriGrams.Add(new string[] { "INTER", "STATE", "HIWAY" });
            TriGrams.Add(new string[] { "INTER", "STATE", "HYW" });
            TriGrams.Add(new string[] { "INTER", "STATE", "HWY" });
            TriGrams.Add(new string[] { "INTERSTATE", "HIGH", "WAY" });
            TriGrams.Add(new string[] { "INTERSTATE", "HI", "WAY" });

            QuadGrams = new List<string[]>();
            // Both words split, giving four tokens, as in "INTER STATE HIGH WAY".
            QuadGrams.Add(new string[] { "INTER", "STATE", "HIGH", "WAY" });
            QuadGrams.Add(new string[] { "INTER", "STATE", "HI", "WAY" });

            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }

        #endregion
    }
}
