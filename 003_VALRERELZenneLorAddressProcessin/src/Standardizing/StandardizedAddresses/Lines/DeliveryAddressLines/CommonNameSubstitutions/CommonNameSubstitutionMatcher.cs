/*
 * Builds a multi-token matcher whose match sets are the MLK and PCH common name substitutions,
 * each given the same state-specific flag and state abbreviation that the matcher receives.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.CommonNameSubstitutions.Implementations;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.CommonNameSubstitutions
{
	public class CommonNameSubstitutionMatcher : AbstractMultiTokenMatcher
	{

		/// <summary>
		/// Chains with state-specific matching off and no state abbreviation.
		/// </summary>
		public CommonNameSubstitutionMatcher()
			: this(false, null)
		{
		}

		public CommonNameSubstitutionMatcher(bool shouldDoStateSpecific, string stateAbbreviation)
			: base(shouldDoStateSpecific, stateAbbreviation)
		{
            // Appended to the base class's MatchSets after the base constructor has run, MLK
            // first.
            MatchSets.Add(new CommonNameSubstitutionMLK(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new CommonNameSubstitutionPCH(shouldDoStateSpecific, stateAbbreviation));
		}
	}
}
