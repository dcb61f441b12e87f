/*
 * Describes the US ROUTE pre-type for multi-token matching: its official name, its abbreviation
 * US, and the one-, two- and three-token spellings it accepts, such as USRT, US RTE and UNITED
 * STATES ROUTE. The parameterless constructor chains to the two-argument one with false and null.
 */
using System.Collections.Generic;

using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    public class PreTypeUSRoute : MultiTokenMatchedComponent
    {
        public PreTypeUSRoute() : this(false, null)
        {
            
        }

        public PreTypeUSRoute(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
		{
            // Set after the base constructor has run, so it stays false whatever arguments were
            // passed.
            CanBeStateSpecific = false;

			Name = "US ROUTE";
            OfficialFullName = "US ROUTE";

			OfficialAbbrv = new string[] { "US" };
			OfficialAbbrvSingle = OfficialAbbrv;
			OfficialAbbreviation = OfficialAbbrvSingle[0];

			OfficialAbbrvTriple = new string[] { "UNITED", "STATES", "ROUTE" };

			UniGrams = new List<string[]>();
			UniGrams.Add(new string[] { "USRT" });


			BiGrams = new List<string[]>();
			BiGrams.Add(new string[] { "US", "RT" });
			BiGrams.Add(new string[] { "US", "RTE" });
			BiGrams.Add(new string[] { "US", "ROUTE" });

			TriGrams = new List<string[]>();
			TriGrams.Add(new string[] { "U", "S", "RT" });
			TriGrams.Add(new string[] { "U", "S", "RTE" });
			TriGrams.Add(new string[] { "U", "S", "ROUTE" });
			TriGrams.Add(new string[] { "UNITED", "STATES", "RT" });
			TriGrams.Add(new string[] { "UNITED", "STATES", "RTE" });
			TriGrams.Add(new string[] { "UNITED", "STATES", "ROUTE" });

            // Called last, after every spelling list is filled, with the constructor's two
            // arguments.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);

		}

    }
}
