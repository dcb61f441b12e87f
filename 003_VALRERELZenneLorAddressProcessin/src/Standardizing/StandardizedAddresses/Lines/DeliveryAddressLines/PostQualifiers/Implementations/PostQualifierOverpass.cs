/*
 * Describes the post-qualifier OVERPASS for multi-token matching: a single token reading OVERPASS
 * or OVP matches it, and OVP is its official abbreviation.
 */
using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers.Implementations
{
    public class PostQualifierOverpass : MultiTokenMatchedComponent
    {
        #region constructors
        /// <summary>
        /// This constructor does not chain to the two-argument one, so none of the names or word
        /// lists below are assigned on an instance built with it.
        /// </summary>
        public PostQualifierOverpass()
        {
        }

        public PostQualifierOverpass(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "OVERPASS";
            OfficialFullName = "OVERPASS";
            OfficialAbbrv = new string[1] { "OVP" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<String[]>();
            UniGrams.Add(new String[] { "OVERPASS" });
            UniGrams.Add(new String[] { "OVP" });

            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }

        #endregion
    }
}
