/*
 * Supplies its abstract base with the word sequences for the "OLD HIGHWAY" name pre-qualifier. The
 * official form is the two words OLD HIGHWAY. Input can match as one token (OHWY), as two tokens
 * (OLD HWY or OLD HIGHWAY), or as three tokens (OLD HIGH WAY), where highway is split into two
 * words. Every getter allocates a fresh array, so results are not shared between reads. The
 * single- and triple-word official tables are null, while quadgrams is an empty array, so callers
 * need to handle both null and zero-length results.
 */
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Utils.Strings;

using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.AbstractClasses;




namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.Implementations
{
    public class NamePreQualifierOldHighway : AbstractNamePreQualifier
    {
        #region Properties
        /// <summary>
        /// Fixed at false, whatever flag the second constructor passes to the base.
        /// </summary>
        public override bool CanBeStateSpecific
        {
            get { return false; }
        }
        public override string[] OfficialAbbrvSingle
        {
            get 
            {
                return null;
                 
            }
        }
        public override string[] OfficialAbbrvDouble
        {
            get 
            {
                string[] ret = new string[2];
                ret[0] = "OLD"; ret[1] = "HIGHWAY"; 
                return ret;
                 
            }
        }
        /// <summary>
        /// Same two words as OfficialAbbrvDouble, in the same order.
        /// </summary>
        public override string[] OfficialAbbrv
        {
            get
            {
                string[] ret = new string[2];
                ret[0] = "OLD"; ret[1] = "HIGHWAY"; 
                return ret;

            }
        }
        public override string[] OfficialAbbrvTriple
        {
            get
            {
                return null;

            }
        }

        /// <summary>
        /// One entry whose inner array has length 1, the run-together token OHWY.
        /// </summary>
        public override string[][] UniGrams
        {
            get 
            {
                string[][] ret = new string[1][];
                ret[0] = new string[1];
                ret[0][0] = "OHWY";
                return ret;
            }
        }
        public override string[][] BiGrams
        {
            get
            {
                string[][] ret = new string[2][];
                ret[0] = new string[2];
                ret[0][0] = "OLD"; ret[0][1] = "HWY";
                ret[1] = new string[2];
                ret[1][0] = "OLD"; ret[1][1] = "HIGHWAY";

                return ret;

            }
        }
        /// <summary>
        /// One three-word sequence in which the word highway is written as the two words HIGH and
        /// WAY after OLD.
        /// </summary>
        public override string[][] TriGrams
        {
            get
            {
                
                string[][] ret = new string[1][];
                ret[0] = new string[3];
                ret[0][0] = "OLD"; ret[0][1] = "HIGH"; ret[0][2] = "WAY";
                return ret;
            }
        }
        /// <summary>
        /// Zero entries rather than null, unlike OfficialAbbrvSingle and OfficialAbbrvTriple.
        /// </summary>
        public override string[][] QuadGrams
        {
            get 
            {
                return new string[0][];
            }
        }
        #endregion

        #region Constructors

        public NamePreQualifierOldHighway()
            : base()
        {
        }
        /// <summary>
        /// Forwards the state-specific flag and state abbreviation unchanged to the base
        /// constructor.
        /// </summary>
        public NamePreQualifierOldHighway(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {

        }
        #endregion


    }
}
