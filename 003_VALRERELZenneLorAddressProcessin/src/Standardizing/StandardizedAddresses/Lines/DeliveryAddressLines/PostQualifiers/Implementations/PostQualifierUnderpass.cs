/*
 * Defines the UNDERPASS post-qualifier entry that PostQualifierMatcher searches: its full name,
 * the single official abbreviation UNP, and the one-word forms UNDERPASS and UNP, all stored
 * before SetNGrams is called.
 */
using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers.Implementations
{
    public class PostQualifierUnderpass : MultiTokenMatchedComponent
    {
        public PostQualifierUnderpass() : base() { }
        public PostQualifierUnderpass(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            // Assigned after base(...) has run, so this value replaces whatever the base
            // constructor set.
            CanBeStateSpecific = false;

            Name = "UNDERPASS";
            OfficialFullName = "UNDERPASS";

            OfficialAbbrv = new String[1] { "UNP" };
            // Both properties now refer to the same one-element array, not to a copy.
            OfficialAbbrvSingle = OfficialAbbrv;

            OfficialAbbreviation = OfficialAbbrvSingle[0];


            UniGrams = new List<String[]>();
            UniGrams.Add(new String[1] { "UNDERPASS" });
            UniGrams.Add(new String[1] { "UNP" });

            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }


}
