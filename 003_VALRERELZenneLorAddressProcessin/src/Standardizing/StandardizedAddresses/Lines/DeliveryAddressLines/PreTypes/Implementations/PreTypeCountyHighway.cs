using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    /// <summary>
    /// County highway, as in "COUNTY HIGHWAY 12"; every spelling standardizes to the two
    /// words CO HWY.
    /// </summary>
    public class PreTypeCountyHighway : MultiTokenMatchedComponent
    {
        public PreTypeCountyHighway()
            : this(false, null)
        {
        }

        /// <summary>
        /// Never state specific. The official form has two words, so one- and two-token spellings
        /// both come out as CO HWY.
        /// </summary>
        public PreTypeCountyHighway(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "COUNTY HIGHWAY";
            OfficialFullName = "COUNTY HIGHWAY";

            OfficialAbbrv = new string[] { "CO", "HWY" };
            OfficialAbbrvDouble = new string[] { "CO", "HWY" };
            OfficialAbbreviation = "CO HWY";

            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "COHWY" });
            UniGrams.Add(new string[] { "CNTYHWY" });
            UniGrams.Add(new string[] { "CTYHWY" });

            BiGrams = new List<string[]>();
            BiGrams.Add(new string[] { "CO", "HWY" });
            BiGrams.Add(new string[] { "CO", "HIGHWAY" });
            BiGrams.Add(new string[] { "CO", "HY" });
            BiGrams.Add(new string[] { "CNTY", "HWY" });
            BiGrams.Add(new string[] { "CNTY", "HIGHWAY" });
            BiGrams.Add(new string[] { "CTY", "HWY" });
            BiGrams.Add(new string[] { "CTY", "HIGHWAY" });
            BiGrams.Add(new string[] { "COUNTY", "HWY" });
            BiGrams.Add(new string[] { "COUNTY", "HIGHWAY" });
            BiGrams.Add(new string[] { "COUNTY", "HY" });

            TriGrams = new List<string[]>();
            TriGrams.Add(new string[] { "CO", "HIGH", "WAY" });
            TriGrams.Add(new string[] { "CNTY", "HIGH", "WAY" });
            TriGrams.Add(new string[] { "COUNTY", "HIGH", "WAY" });

            // Runs last, after every spelling list is filled.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
