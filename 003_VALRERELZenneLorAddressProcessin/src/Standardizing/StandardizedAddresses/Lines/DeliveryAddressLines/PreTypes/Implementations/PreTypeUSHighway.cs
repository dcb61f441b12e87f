using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    /// <summary>
    /// US highway, as in "US HIGHWAY 101" or "UNITED STATES HIGHWAY 101"; every spelling
    /// standardizes to the two words US HWY.
    /// </summary>
    public class PreTypeUSHighway : MultiTokenMatchedComponent
    {
        public PreTypeUSHighway()
            : this(false, null)
        {
        }

        /// <summary>
        /// Never state specific. A lone US is left to the US route pre-type, which needs RT, RTE
        /// or ROUTE after it.
        /// </summary>
        public PreTypeUSHighway(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "US HIGHWAY";
            OfficialFullName = "US HIGHWAY";

            OfficialAbbrv = new string[] { "US", "HWY" };
            OfficialAbbrvDouble = new string[] { "US", "HWY" };
            OfficialAbbreviation = "US HWY";

            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "USHWY" });
            UniGrams.Add(new string[] { "USHY" });
            UniGrams.Add(new string[] { "USHIGHWAY" });

            BiGrams = new List<string[]>();
            BiGrams.Add(new string[] { "US", "HWY" });
            BiGrams.Add(new string[] { "US", "HIGHWAY" });
            BiGrams.Add(new string[] { "US", "HY" });
            BiGrams.Add(new string[] { "US", "HIWAY" });
            BiGrams.Add(new string[] { "US", "HIWY" });

            TriGrams = new List<string[]>();
            TriGrams.Add(new string[] { "U", "S", "HWY" });
            TriGrams.Add(new string[] { "U", "S", "HIGHWAY" });
            TriGrams.Add(new string[] { "UNITED", "STATES", "HWY" });
            TriGrams.Add(new string[] { "UNITED", "STATES", "HIGHWAY" });
            TriGrams.Add(new string[] { "US", "HIGH", "WAY" });

            QuadGrams = new List<string[]>();
            QuadGrams.Add(new string[] { "U", "S", "HIGH", "WAY" });
            QuadGrams.Add(new string[] { "UNITED", "STATES", "HIGH", "WAY" });

            // Runs last, after every spelling list is filled.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
