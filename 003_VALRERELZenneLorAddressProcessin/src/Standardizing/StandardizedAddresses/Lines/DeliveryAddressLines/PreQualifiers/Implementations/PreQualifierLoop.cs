/*
 * Defines the LOOP pre-qualifier for multi-token matching, with the official abbreviation LP. It
 * accepts LOOP and LP as one-token forms and is marked as not state-specific. SetNGrams is called
 * last with the constructor's state flags.
 */
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreQualifiers.Implementations
{
    /// <summary>
    /// Summary description for PreQualifierLoop.
    /// </summary>
    public class PreQualifierLoop : MultiTokenMatchedComponent
    {
        #region Protected Methods
        /// <summary>
        /// Sets none of the names or n-grams that the two-argument constructor assigns.
        /// </summary>
        public PreQualifierLoop()
        {
        }

        public PreQualifierLoop(bool shouldoStateSpecific, string stateAbbreviation) :
            base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "LOOP";
            OfficialFullName = "LOOP";
            OfficialAbbrv = new string[] { "LP" };
            OfficialAbbrvSingle = OfficialAbbrv;
            // "LP", the first element of the shared abbreviation array, becomes the official
            // abbreviation.
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "LOOP" });
            UniGrams.Add(new string[] { "LP" });

            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
        #endregion
    }
}
