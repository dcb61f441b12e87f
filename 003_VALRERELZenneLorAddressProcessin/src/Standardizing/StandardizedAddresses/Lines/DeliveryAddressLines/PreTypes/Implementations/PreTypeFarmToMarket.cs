/*
 * Defines the Farm To Market pre-type, abbreviated FM, for multi-token matching. It recognizes the
 * one-token forms FM and F-M, the two-token splits F M and F -M, and the spelled-out three-token
 * FARM TO MARKET. The parameterless constructor chains to this setup with no state.
 */
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    /// <summary>
    /// Summary description for PreTypeFarmToMarket.
    /// </summary>
    public class PreTypeFarmToMarket : MultiTokenMatchedComponent
    {
        #region Protected Methods
        /// <summary>
        /// Chains to the two-argument constructor with false and null, so it gets the full n-gram
        /// setup.
        /// </summary>
        public PreTypeFarmToMarket() :
            this(false, null)
        {
        }

        public PreTypeFarmToMarket(bool shouldoStateSpecific, string stateAbbreviation) :
            base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            // Name and full name are mixed case, while every n-gram entry below is upper case.
            Name = "Farm To Market";
            OfficialFullName = "Farm To Market";
            OfficialAbbrv = new string[] { "FM" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "FM" });
            UniGrams.Add(new string[] { "F-M" });

            BiGrams = new List<string[]>();
            // Covers input where the letters are split by a space, such as "F M" or "F -M", each
            // read as two tokens.
            BiGrams.Add(new string[] { "F", "M" });
            BiGrams.Add(new string[] { "F", "-M" });

            TriGrams = new List<string[]>();
            // The one spelled-out form, which must appear as exactly these three tokens in this
            // order.
            TriGrams.Add(new string[] { "FARM", "TO", "MARKET" });

            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }

        #endregion
    }
}
