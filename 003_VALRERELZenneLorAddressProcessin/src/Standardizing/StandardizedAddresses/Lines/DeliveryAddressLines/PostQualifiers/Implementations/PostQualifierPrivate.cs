/*
 * Defines the PRIVATE post-qualifier for multi-token matching. The two-argument constructor sets
 * the name and full name to PRIVATE and the official abbreviation to PVT. It accepts PRIVATE and
 * PVT as one-token forms, then calls SetNGrams with the state flags.
 */
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers.Implementations
{
    /// <summary>
    /// Summary description for PostQualifierPrivate.
    /// </summary>
    public class PostQualifierPrivate : MultiTokenMatchedComponent
    {
        #region Protected Methods
        /// <summary>
        /// Unlike the two-argument constructor, this one assigns no name, abbreviation or n-grams.
        /// </summary>
        public PostQualifierPrivate()
        {
        }

        public PostQualifierPrivate(bool shouldoStateSpecific, string stateAbbreviation) :
            base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "PRIVATE";
            OfficialFullName = "PRIVATE";
            OfficialAbbrv = new string[] { "PVT" };
            // Shares the OfficialAbbrv array, so its first element "PVT" is also the official
            // abbreviation.
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "PRIVATE" });
            UniGrams.Add(new string[] { "PVT" });

            // Comes after the unigram list is filled and receives the same state flags as the base
            // constructor.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }

        #endregion
    }
}
