/*
 * Defines the HISTORIC pre-qualifier for multi-token matching, with the official abbreviation
 * HIST. Its accepted one-token forms are HISTORIC, HIST and HIS. It is the one qualifier in this
 * group marked as able to be state-specific.
 */
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreQualifiers.Implementations
{
    /// <summary>
    /// Summary description for PreQualifierHistoric.
    /// </summary>
    public class PreQualifierHistoric : MultiTokenMatchedComponent
    {
        #region Protected Methods
        /// <summary>
        /// Sets none of the names or n-grams that the two-argument constructor assigns.
        /// </summary>
        public PreQualifierHistoric()
        {
        }

        public PreQualifierHistoric(bool shouldoStateSpecific, string stateAbbreviation) :
            base(shouldoStateSpecific, stateAbbreviation)
        {
            // True here, while the other qualifiers and types in this group set it to false.
            CanBeStateSpecific = true;
            Name = "HISTORIC";
            OfficialFullName = "HISTORIC";
            OfficialAbbrv = new string[] { "HIST" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "HISTORIC" });
            UniGrams.Add(new string[] { "HIST" });
            // HIS is accepted as input, but the output abbreviation stays HIST.
            UniGrams.Add(new string[] { "HIS" });

            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }

        #endregion
    }
}
