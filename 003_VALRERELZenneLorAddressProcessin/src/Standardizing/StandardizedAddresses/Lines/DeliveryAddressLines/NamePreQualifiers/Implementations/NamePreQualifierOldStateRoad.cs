/*
 * Defines the "OLD STATE ROAD" name pre-qualifier by overriding base-class properties with its
 * official three-word form and the spellings that stand for it, grouped by token count. Every
 * getter builds a fresh array on each call, and no state is held beyond what the base constructors
 * receive.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.Implementations
{
    public class NamePreQualifierOldStateRoad : AbstractNamePreQualifier
    {
        #region Properties
        /// <summary>
        /// The getter ignores the constructor arguments and always returns false.
        /// </summary>
        public override bool CanBeStateSpecific
        {
            get
            {
                return false;
            }
        }

        public override string[] OfficialAbbrv
        {
            get { return new string[] { "OLD", "STATE", "ROAD" }; }
        }
        /// <summary>
        /// The single- and double-word forms return null, not an empty array, since the official
        /// form has three words.
        /// </summary>
        public override string[] OfficialAbbrvSingle
        {
            get { return null; }
        }
        public override string[] OfficialAbbrvDouble
        {
            get { return null; }
        }
        /// <summary>
        /// Holds the same three words as OfficialAbbrv.
        /// </summary>
        public override string[] OfficialAbbrvTriple
        {
            get { return new string[] { "OLD", "STATE", "ROAD" }; }
        }

        public override string[][] UniGrams
        {
            get
            {
                // One token: the fully joined spelling "OSTRD".
                return new string[][] { new string[] { "OSTRD" } };
            }
        }
        public override string[][] BiGrams
        {
            get
            {
                return new string[][] { new string[] { "OLD", "SR" }, new string[] { "OLD", "STRD" } };
            }
        }
        public override string[][] TriGrams
        {
            get
            {
                // Covers all four combinations of ST/STATE with RD/ROAD after "OLD".
                return new string[][] { new string[] { "OLD", "ST", "RD" }, new string[] { "OLD", "ST", "ROAD" }, new string[] { "OLD", "STATE", "RD" }, new string[] { "OLD", "STATE", "ROAD" } };
            }
        }
        public override string[][] QuadGrams
        {
            get
            {
                // No four-token spellings; this is an empty array rather than null.
                return new string[][] { };
            }
        }

        #endregion
        #region Constructors
        public NamePreQualifierOldStateRoad()
            : base()
        {
        }
        
        /// <summary>
        /// Passes both arguments to the base constructor unchanged.
        /// </summary>
        public NamePreQualifierOldStateRoad(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
        }
        #endregion
    }
}
