using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    /// <summary>
    /// State highway, as in "STATE HIGHWAY 71" or "SH 71"; every spelling standardizes to SH.
    /// </summary>
    public class PreTypeStateHighway : MultiTokenMatchedComponent
    {
        public PreTypeStateHighway()
            : this(false, null)
        {
        }

        /// <summary>
        /// May vary by state, like the state road and state route pre-types, so the state given
        /// here reaches SetNGrams.
        /// </summary>
        public PreTypeStateHighway(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = true;
            Name = "STATE HIGHWAY";
            OfficialFullName = "STATE HIGHWAY";

            OfficialAbbrv = new string[] { "SH" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbrvDouble = new string[] { "STATE", "HIGHWAY" };
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "SH" });
            UniGrams.Add(new string[] { "STHWY" });
            UniGrams.Add(new string[] { "SHWY" });

            BiGrams = new List<string[]>();
            BiGrams.Add(new string[] { "ST", "HWY" });
            BiGrams.Add(new string[] { "ST", "HIGHWAY" });
            BiGrams.Add(new string[] { "ST", "HY" });
            BiGrams.Add(new string[] { "STATE", "HWY" });
            BiGrams.Add(new string[] { "STATE", "HIGHWAY" });
            BiGrams.Add(new string[] { "STATE", "HY" });

            TriGrams = new List<string[]>();
            TriGrams.Add(new string[] { "STATE", "HIGH", "WAY" });
            TriGrams.Add(new string[] { "ST", "HIGH", "WAY" });

            // Runs last, after every spelling list is filled.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
