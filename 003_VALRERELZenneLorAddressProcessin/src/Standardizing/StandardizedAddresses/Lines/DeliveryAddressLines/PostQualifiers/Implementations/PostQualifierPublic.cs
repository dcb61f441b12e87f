/*
 * Describes the post-qualifier PUBLIC for multi-token matching: a single token reading PUBLIC or
 * PUB matches it, and PUB is its official abbreviation.
 */
using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers.Implementations
{
    public class PostQualifierPublic : MultiTokenMatchedComponent
    {
        #region constructors
        /// <summary>
        /// This constructor does not chain to the two-argument one, so none of the names or word
        /// lists below are assigned on an instance built with it.
        /// </summary>
        public PostQualifierPublic()
        {
        }

        public PostQualifierPublic(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "PUBLIC";
            OfficialFullName = "PUBLIC";
            OfficialAbbrv = new string[1] { "PUB" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<String[]>();
            UniGrams.Add(new String[] { "PUBLIC" });
            UniGrams.Add(new String[] { "PUB" });

            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }

        #endregion
    }
}
