/*
 * Defines the EXTENDED pre-qualifier component, with official abbreviation EXD; it is matched by
 * either the single token EXTENDED or EXD and is never state specific.
 */
using System;

using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreQualifiers.Implementations
{
    public class PreQualifierExtended : MultiTokenMatchedComponent
	{
        /// <summary>
        /// Does not chain to the other constructor, so none of the name, abbreviation or unigram
        /// values below are set on objects made this way.
        /// </summary>
        public PreQualifierExtended()
        {
        }

		public PreQualifierExtended(bool shouldoStateSpecific, string stateAbbreviation)
			: base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "EXTENDED";
            OfficialFullName = "EXTENDED";

            OfficialAbbrv = new string[1] { "EXD" };

            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new System.Collections.Generic.List<string[]>();
            UniGrams.Add(new String[] { "EXTENDED" });
            UniGrams.Add(new String[] { "EXD" });

            SetNGrams(shouldoStateSpecific, stateAbbreviation);
		}
	}
}
