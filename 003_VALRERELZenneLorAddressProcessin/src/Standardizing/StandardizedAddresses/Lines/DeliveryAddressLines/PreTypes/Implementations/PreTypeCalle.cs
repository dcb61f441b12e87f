/*
 * Defines the CALLE pre-type component, with official abbreviation CLL; it is matched by the
 * single token CLL or CALLE and is never state specific.
 */
using System;

using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
	public class PreTypeCalle : MultiTokenMatchedComponent
	{
		/// <summary>
		/// Chains with state-specific matching off and no state abbreviation, giving the same
		/// values as the other constructor.
		/// </summary>
		public PreTypeCalle()
			: this(false, null)
		{
		}

		public PreTypeCalle(bool shouldoStateSpecific, string stateAbbreviation)
			: base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "CALLE";
            OfficialFullName = "CALLE";

            OfficialAbbrv = new string[1] { "CLL" };

            OfficialAbbrvSingle = OfficialAbbrv;

            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new System.Collections.Generic.List<string[]>();
            UniGrams.Add(new String[] { "CLL" });
            UniGrams.Add(new String[] { "CALLE" });

            // Called last, once UniGrams holds both spellings.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
		}
	}
}
