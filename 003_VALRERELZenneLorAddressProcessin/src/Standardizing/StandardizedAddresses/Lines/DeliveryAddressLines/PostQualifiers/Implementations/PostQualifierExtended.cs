/*
 * Defines the EXTENDED post qualifier, matched as either the single token EXTENDED or EXD, with
 * EXD as its official abbreviation.
 */
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers.Implementations;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers.Implementations
{
    public class PostQualifierExtended : MultiTokenMatchedComponent
    {
        /// <summary>
        /// Does none of the setup below, so names, abbreviations and n-grams stay at whatever the
        /// base class leaves.
        /// </summary>
        public PostQualifierExtended()
        {

        }

        public PostQualifierExtended(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {

            // Fixed to false regardless of the shouldoStateSpecific argument.
            this.CanBeStateSpecific = false;
			
			this.Name = "EXTENDED";
			this.OfficialFullName = "EXTENDED";
			this.OfficialAbbrv = new string[] { "EXD" };
			this.OfficialAbbrvSingle = this.OfficialAbbrv;
            // Taken from the first element of the one-item array, which is EXD.
            this.OfficialAbbreviation = this.OfficialAbbrvSingle[0];
			
			UniGrams = new List<string[]>();
			UniGrams.Add(new string[]{"EXTENDED"});
			UniGrams.Add(new string[]{"EXD"});

			SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }



    }
}
