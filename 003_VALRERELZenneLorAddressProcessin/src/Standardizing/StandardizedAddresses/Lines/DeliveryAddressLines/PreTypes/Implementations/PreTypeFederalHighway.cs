/*
 * Describes the pre-type "FEDERAL HIGHWAY" as a matchable component. It is recognised from the
 * two-token forms FEDERAL HWY and FEDERAL HIGHWAY, and its official abbreviation string is "FED
 * HWY".
 */
using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;
namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{

    public class PreTypeFederalHighway : MultiTokenMatchedComponent
    {

        #region Constructors + supporting methods
        public PreTypeFederalHighway()
            : this(false, null)
        {

        }
        public PreTypeFederalHighway(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            this.Name = "FEDERAL HIGHWAY";
            this.OfficialFullName = "FEDERAL HIGHWAY";
            this.OfficialAbbreviation = "FED HWY";

            // OfficialAbbrv and OfficialAbbrvDouble are separate arrays with the same contents.
            // Both hold the full words, while the abbreviation string above is "FED HWY".
            this.OfficialAbbrv = new String[] { "FEDERAL", "HIGHWAY" };
            this.OfficialAbbrvDouble = new String[] { "FEDERAL", "HIGHWAY" };


            //Bigram Synonyms
            this.BiGrams = new List<string[]>();
            this.BiGrams.Add(new string[] { "FEDERAL", "HWY" });
            this.BiGrams.Add(new string[] { "FEDERAL", "HIGHWAY" });


            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }

        #endregion

    }
}
