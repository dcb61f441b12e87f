/*
 * Defines the DEL pre-article component: its name, full name, official abbreviation and sole
 * unigram are all DEL, and it is never state specific.
 */
using System;

using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreArticles.Implementations
{
    public class PreArticleDel: MultiTokenMatchedComponent
	{

        /// <summary>
        /// Chains with state-specific matching off and no state, so it gives the same fixed values.
        /// </summary>
        public PreArticleDel()
			: this(false,null)
        {
        }

        public PreArticleDel(bool shouldoStateSpecific, string stateAbbreviation)
			: base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "DEL";
            OfficialFullName = "DEL";

            OfficialAbbrv = new string[1] { "DEL" };

            OfficialAbbrvSingle = OfficialAbbrv;

            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new System.Collections.Generic.List<string[]>();
            UniGrams.Add(new String[] { "DEL" });

            // Runs after UniGrams is filled and passes the constructor's own arguments on.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
	}
}
