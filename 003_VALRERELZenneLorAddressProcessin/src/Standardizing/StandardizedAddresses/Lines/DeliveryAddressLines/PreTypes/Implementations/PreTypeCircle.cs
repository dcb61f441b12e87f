/*
 * Describes the pre-type CIRCLE for multi-token matching: a single token reading CIR or CIRCLE
 * matches it, and CIR is its official abbreviation.
 */
using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    public class PreTypeCircle : MultiTokenMatchedComponent
    {
        #region constructors
        /// <summary>
        /// Chains to the two-argument form with false and null, so this instance gets the same
        /// names and word lists.
        /// </summary>
        public PreTypeCircle()
            : this(false,null)
        {
        }

        public PreTypeCircle(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            // CanBeStateSpecific is set false after the base constructor has run, whatever flag
            // was passed in.
            CanBeStateSpecific = false;
            Name = "CIRCLE";
            OfficialFullName = "CIRCLE";
            OfficialAbbrv = new string[1] { "CIR" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<String[]>();
            UniGrams.Add(new String[] { "CIR" });
            UniGrams.Add(new String[] { "CIRCLE" });

            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }

        #endregion
    }
}
