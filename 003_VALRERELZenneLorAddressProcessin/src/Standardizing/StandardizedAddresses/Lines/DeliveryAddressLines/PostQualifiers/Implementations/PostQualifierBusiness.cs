/*
 * Defines the BUSINESS post-qualifier for multi-token matching. The two-argument constructor sets
 * the name and full name to BUSINESS and the official abbreviation to BUS. It lists BUSINESS and
 * BUS as the accepted one-token forms, then calls SetNGrams with the same state flags the base
 * constructor received.
 */
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers.Implementations
{
    /// <summary>
    /// Summary description for PostQualifierBusiness.
    /// </summary>
    public class PostQualifierBusiness : MultiTokenMatchedComponent
    {
        #region Protected Methods
        /// <summary>
        /// Unlike the two-argument constructor, this one sets no name, abbreviation or n-grams.
        /// </summary>
        public PostQualifierBusiness()
        {
        }

        public PostQualifierBusiness(bool shouldoStateSpecific, string stateAbbreviation) :
            base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "BUSINESS";
            OfficialFullName = "BUSINESS";
            OfficialAbbrv = new string[] { "BUS" };
            // Both properties refer to the same array, and element 0, "BUS", becomes the official
            // abbreviation.
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "BUSINESS" });
            UniGrams.Add(new string[] { "BUS" });

            // Runs after the unigram list is built and receives the same state flags as the base
            // constructor.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }

        #endregion
    }
}
