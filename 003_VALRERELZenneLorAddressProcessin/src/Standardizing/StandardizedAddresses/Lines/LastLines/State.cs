/*
 * Represents a state in an address's last line as a matchable component with a primary name and an
 * official abbreviation.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.MatchableAddressComponents;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines
{
    public class State : MatchableAddressComponent
    {

        #region constructors
		public State()
		{
		}

		/// <summary>
		/// With one argument, that string becomes both the primary name and the official
		/// abbreviation.
		/// </summary>
		public State(string primaryName)
		{
			PrimaryName = primaryName;
			OfficialAbbreviation = primaryName;
		}

		public State(string primaryName, string officialAbbreviation)
		{
			PrimaryName = primaryName;
			OfficialAbbreviation = officialAbbreviation;
		}
		#endregion


    }
}
