/*
 * Lists the written forms of a United States highway name pre-qualifier as token sequences grouped
 * by length, for the abstract base to match against address tokens. The official form has three
 * tokens, and no one-token or two-token official form is given.
 */
#region

using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.AbstractClasses;

#endregion

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.Implementations
{
    public class NamePreQualifierUSHighway : AbstractNamePreQualifier
    {
        #region Properties

        public override bool CanBeStateSpecific => false;

        /// <summary>
        /// Expression-bodied, so each read builds a new array, and a caller changing the result
        /// does not affect later reads.
        /// </summary>
        public override string[] OfficialAbbrv => new[] {"UNITED", "STATES", "HIGHWAY"};

        public override string[] OfficialAbbrvSingle => null;

        public override string[] OfficialAbbrvDouble => null;

        public override string[] OfficialAbbrvTriple => new[] {"UNITED", "STATES", "HIGHWAY"};

        public override string[][] UniGrams => new[]
        {
        new[] {"US"},
        new[] {"USHWY"}
        };

        public override string[][] BiGrams => new[]
        {
            new[] {"US", "HWY"},
            new[] {"US", "HYW"},
            new[] {"US", "HIWY"},
            new[] {"US", "HYWY"},
            new[] {"US", "HIWAY"},
            new[] {"US", "HYWAY"},
            new[] {"US", "HIGHWAY"}
        };

        /// <summary>
        /// "US HIGH WAY" is a three-token entry because the highway word is split in two.
        /// </summary>
        public override string[][] TriGrams => new[]
        {
            new[] {"U", "S", "HWY"},
            new[] {"U", "S", "HYW"},
            new[] {"U", "S", "HIWY"},
            new[] {"U", "S", "HYWY"},
            new[] {"U", "S", "HIWAY"},
            new[] {"U", "S", "HYWAY"},
            new[] {"U", "S", "HIGHWAY"},
            new[] {"UNITED", "STATES", "HIGHWAY"},
            new[] {"UNITED", "STATES", "HWY"},
            new[] {"US", "HIGH", "WAY"}
        };

        /// <summary>
        /// An empty array here, not null as the single and double official forms are.
        /// </summary>
        public override string[][] QuadGrams => new string[0][];

        #endregion

        #region Constructors

        public NamePreQualifierUSHighway()
        {
            // nothing
        }

        /// <summary>
        /// Passes the state settings to the base, while CanBeStateSpecific still returns false.
        /// </summary>
        public NamePreQualifierUSHighway(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            // nothing
        }

        #endregion
    }
}
