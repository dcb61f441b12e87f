/*
 * Describes the pre-article "DE LOS" as a matchable component. It is recognised either as the two
 * tokens DE LOS or as the joined token DELOS, and uses "DE LOS" as its name and official forms.
 */
using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;
namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreArticles.Implementations
{
    public class PreArticleDeLos : MultiTokenMatchedComponent
    {
        #region Constructors + supporting methods
        public PreArticleDeLos()
            : this(false, null)
        {

        }
        public PreArticleDeLos(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            // This is set after the base constructor runs, so the component is never
            // state-specific, even when the caller asks for state-specific matching.
            CanBeStateSpecific = false;
            this.Name = "DE LOS";
            this.OfficialFullName = "DE LOS";
            this.OfficialAbbreviation = "DE LOS";
            // OfficialAbbrv is pointed at this same two-element array rather than a copy.
            this.OfficialAbbrvDouble = new String[] { "DE", "LOS" };
            this.OfficialAbbrv = OfficialAbbrvDouble;

            //Unigram Synonyms
            this.UniGrams = new List<string[]>();
            this.UniGrams.Add(new string[] { "DELOS" });

            //Bigram Synonyms
            this.BiGrams = new List<string[]>();
            this.BiGrams.Add(new string[] { "DE", "LOS" });

            // This is called last, after UniGrams and BiGrams are filled, and receives the
            // caller's state arguments.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
        #endregion
    }
}
