/*
 * Describes the "STATE ROAD" name pre-qualifier as data for its abstract base: a two-token
 * official form plus the one- and two-token spellings that stand for it, grouped by token count.
 * Each getter builds a new array on every call, so editing a returned array does not affect later
 * calls.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.Implementations
{
    public class NamePreQualifierStateRoad : AbstractNamePreQualifier
    {
        /// <summary>
        /// Marks this qualifier as able to be state-specific; the state flag and abbreviation come
        /// in through the second constructor.
        /// </summary>
        public override bool CanBeStateSpecific { get { return true; } }

        public override string[] OfficialAbbrv { get { string[] arr = { "STATE", "ROAD" }; return arr; } }
        public override string[] OfficialAbbrvSingle { get { return null; } }
        /// <summary>
        /// The official form is two tokens, so it fills the double slot and repeats OfficialAbbrv,
        /// while the single and triple slots are null.
        /// </summary>
        public override string[] OfficialAbbrvDouble { get { string[] arr = { "STATE", "ROAD" }; return arr; } }

        public override string[] OfficialAbbrvTriple { get { return null; } }

        public override string[][] UniGrams
        {
            get
            {
                string[][] arrs = new string[3][];

                string[] arr1 = { "SR" };
                arrs[0] = arr1;

                string[] arr2 = { "STRD" };
                arrs[1] = arr2;

                string[] arr3 = { "STR" };
                arrs[2] = arr3;

                return arrs;
            }
        }
        /// <summary>
        /// The four two-token sequences are every pairing of ST or STATE with RD or ROAD.
        /// </summary>
        public override string[][] BiGrams
        {
            get
            {
                string[][] arrs = new string[4][];
    
                string[] arr1 = { "ST", "RD" };
                arrs[0] = arr1;

                string[] arr2 = { "ST", "ROAD" };
                arrs[1] = arr2;

                string[] arr3 = { "STATE", "ROAD" };
                arrs[2] = arr3;

                string[] arr4 = { "STATE", "RD" };
                arrs[3] = arr4;

                return arrs;
            }
        }
        /// <summary>
        /// No three- or four-token spellings exist, so these return empty arrays rather than null.
        /// </summary>
        public override string[][] TriGrams { get { return new string[0][]; } }
        public override string[][] QuadGrams { get { return new string[0][]; } }

        public NamePreQualifierStateRoad()
            : base()
        {
        }

        public NamePreQualifierStateRoad(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {

        }
    }
}
