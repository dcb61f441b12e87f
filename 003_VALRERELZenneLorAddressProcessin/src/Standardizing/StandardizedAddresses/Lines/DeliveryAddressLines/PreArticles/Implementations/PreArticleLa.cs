/*
 * Describes the pre-article "LA" as a matchable component. Its only synonym is the single token
 * LA, and it uses "LA" for its name and all official forms.
 */
using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;
namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreArticles.Implementations
{

    public class PreArticleLa : MultiTokenMatchedComponent
    {
        #region Constructors + supporting methods
        public PreArticleLa()
            : this(false, null)
        {

        }
        public PreArticleLa(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            // The base constructor runs before this line, so the component is always marked not
            // state-specific regardless of the arguments.
            CanBeStateSpecific = false;
            this.Name = "LA";
            this.OfficialFullName = "LA";

            // OfficialAbbrv and OfficialAbbrvSingle share this one-element array, and
            // OfficialAbbreviation is read from it. The three assignments must stay in this order.
            this.OfficialAbbrv = new String[] { "LA" };
            this.OfficialAbbrvSingle = OfficialAbbrv;
            this.OfficialAbbreviation = OfficialAbbrvSingle[0];

            //Unigram Synonyms
            this.UniGrams = new List<string[]>();
            this.UniGrams.Add(new string[] { "LA" });

            // Runs only after the unigram list is set. No bigram list is assigned for this
            // component.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }

        #endregion
    }
}
