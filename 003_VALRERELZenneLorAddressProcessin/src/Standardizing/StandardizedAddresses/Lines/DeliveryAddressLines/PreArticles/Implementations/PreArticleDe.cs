/*
 * Defines the pre-article DE for multi-token matching. The name, the full name and the
 * abbreviation are all DE, and DE is the one accepted token. The parameterless constructor chains
 * to the full setup with state-specific matching turned off and no state.
 */
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreArticles.Implementations
{
    /// <summary>
    /// Summary description for PreArticleDe.
    /// </summary>
    public class PreArticleDe : MultiTokenMatchedComponent
    {
        #region Protected Methods
        /// <summary>
        /// Chains to the two-argument constructor, so this form also gets the full name and n-gram
        /// setup, with false and a null state.
        /// </summary>
        public PreArticleDe() :
            this(false, null)
        {
        }

        public PreArticleDe(bool shouldoStateSpecific, string stateAbbreviation) :
            base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "DE";
            OfficialFullName = "DE";
            OfficialAbbrv = new string[] { "DE" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<string[]>();
            // DE is the only form listed; no longer n-gram lists are assigned here.
            UniGrams.Add(new string[] { "DE" });

            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
        #endregion
    }
}
