/*
 * Defines the "OLD STATE HIGHWAY" name pre-qualifier. It supplies the official three-token form
 * and the one- to four-token sequences recognized as variants of it. It adds no matching logic;
 * constructing and state handling go to the abstract base.
 */
#region

using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.AbstractClasses;

#endregion

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.Implementations
{
    public class NamePreQualifierOldStateHighway : AbstractNamePreQualifier
    {
        /// <summary>
        /// Fixed at false, whatever is passed to the two-argument constructor.
        /// </summary>
        public override bool CanBeStateSpecific
        {
            get { return false; }
        }

        /// <summary>
        /// No one- or two-token official form exists, and null rather than an empty array is
        /// returned, so readers of these two properties must handle null.
        /// </summary>
        public override string[] OfficialAbbrvSingle
        {
            get { return null; }
        }

        public override string[] OfficialAbbrvDouble
        {
            get { return null; }
        }

        public override string[] OfficialAbbrvTriple
        {
            // Each access builds a new array, so a caller that changes the result does not affect
            // later reads.
            get { return new[] {"OLD", "STATE", "HIGHWAY"}; }
        }

        public override string[] OfficialAbbrv
        {
            get { return new[] {"OLD", "STATE", "HIGHWAY"}; }
        }

        #region Grams

        public override string[][] UniGrams
        {
            get
            {
                // Single tokens that stand for the whole "STATE HIGHWAY" phrase.
                return new[]
                       {
                           new[] {"SHWY"},
                           new[] {"STHWY"},
                           new[] {"STHY"}
                       };
            }
        }

        public override string[][] BiGrams
        {
            get
            {
                // "OLD" followed by each of the three single-token forms.
                return new[]
                       {
                           new[] {"OLD", "SHWY"},
                           new[] {"OLD", "STHWY"},
                           new[] {"OLD", "STHY"}
                       };
            }
        }

        public override string[][] TriGrams
        {
            get
            {
                // All four pairings of ST or STATE with HWY or HIGHWAY (2 × 2).
                return new[]
                       {
                           new[] {"OLD", "ST", "HWY"},
                           new[] {"OLD", "ST", "HIGHWAY"},
                           new[] {"OLD", "STATE", "HWY"},
                           new[] {"OLD", "STATE", "HIGHWAY"}
                       };
            }
        }

        public override string[][] QuadGrams
        {
            get
            {
                // Covers HIGHWAY written as the two tokens "HIGH" and "WAY".
                return new[]
                       {
                           new[] {"OLD", "ST", "HIGH", "WAY"},
                           new[] {"OLD", "STATE", "HIGH", "WAY"}
                       };
            }
        }

        #endregion

        public NamePreQualifierOldStateHighway()
        {
        }

        public NamePreQualifierOldStateHighway(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
        }
    }
}
