using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    /// <summary>
    /// County road, as in "COUNTY ROAD 5" or "CR 5"; every spelling standardizes to CR.
    /// </summary>
    public class PreTypeCountyRoad : MultiTokenMatchedComponent
    {
        public PreTypeCountyRoad()
            : this(false, null)
        {
        }

        /// <summary>
        /// Never state specific. The one-token form CR is written for every match.
        /// </summary>
        public PreTypeCountyRoad(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "COUNTY ROAD";
            OfficialFullName = "COUNTY ROAD";

            OfficialAbbrv = new string[] { "CR" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbrvDouble = new string[] { "COUNTY", "ROAD" };
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "CR" });
            UniGrams.Add(new string[] { "CORD" });
            UniGrams.Add(new string[] { "CNTYRD" });
            UniGrams.Add(new string[] { "CTYRD" });

            BiGrams = new List<string[]>();
            BiGrams.Add(new string[] { "CO", "RD" });
            BiGrams.Add(new string[] { "CO", "ROAD" });
            BiGrams.Add(new string[] { "CNTY", "RD" });
            BiGrams.Add(new string[] { "CNTY", "ROAD" });
            BiGrams.Add(new string[] { "CTY", "RD" });
            BiGrams.Add(new string[] { "CTY", "ROAD" });
            BiGrams.Add(new string[] { "COUNTY", "RD" });
            BiGrams.Add(new string[] { "COUNTY", "ROAD" });

            // Runs last, after every spelling list is filled.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
