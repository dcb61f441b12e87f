/*
 * Describes the pre-type ROAD for multi-token matching: a single token reading ROAD or RD matches
 * it, and RD is its official abbreviation.
 */
using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    public class PreTypeRoad : MultiTokenMatchedComponent
    {
        #region constructors
        /// <summary>
        /// Chains to the two-argument form with false and null, so this instance gets the same
        /// names and word lists.
        /// </summary>
        public PreTypeRoad()
            : this(false,null)
        {
        }

        public PreTypeRoad(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "ROAD";
            OfficialFullName = "ROAD";
            OfficialAbbrv = new string[1] { "RD" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<String[]>();
            UniGrams.Add(new String[] { "ROAD" });
            UniGrams.Add(new String[] { "RD" });

            // SetNGrams is called last, after every field above is set, with the same two
            // arguments the base constructor received.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }

        #endregion
    }
}
