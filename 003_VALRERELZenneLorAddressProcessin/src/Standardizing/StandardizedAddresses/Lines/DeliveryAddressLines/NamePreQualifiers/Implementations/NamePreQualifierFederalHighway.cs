/*
 * Supplies its abstract base with the word sequences for the "FEDERAL HIGHWAY" name pre-qualifier.
 * The official form is the two words FEDERAL HIGHWAY. The recognized spellings are the bigrams
 * FEDERAL HWY and FEDERAL HIGHWAY. Each getter builds a new array on every read, so a caller that
 * changes a result does not change later reads. The single- and triple-word tables, unigrams and
 * trigrams are null, while quadgrams is an empty array, so readers must handle both.
 */
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Utils.Strings;

using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.AbstractClasses;





namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.Implementations
{
    public class NamePreQualifierFederalHighway : AbstractNamePreQualifier
    {
        #region Properties

        /// <summary>
        /// Fixed at false; the state-specific flag passed to the second constructor does not change
        /// this value.
        /// </summary>
        public override bool CanBeStateSpecific
        {
            get { return false; }
        }
        /// <summary>
        /// Two words in reading order, the same contents as OfficialAbbrvDouble.
        /// </summary>
        public override string[] OfficialAbbrv
        {
            get 
            {
                string[] ret = new string[2];
                ret[0] = "FEDERAL"; ret[1] = "HIGHWAY"; 
                return ret;
                
                 
            }
        }
        /// <summary>
        /// There is no one-word official form, so this is null rather than an empty array.
        /// </summary>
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
                ret[0] = "FEDERAL"; ret[1] = "HIGHWAY";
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
        public override string[][] UniGrams
        {
            get 
            {
                return null;
            }
        }
        /// <summary>
        /// Each inner array holds one two-word variant in order: index 0 is the abbreviated HWY
        /// form and index 1 is the spelled-out HIGHWAY form.
        /// </summary>
        public override string[][] BiGrams
        {
            get
            {
                string[][] ret = new string[2][];
                ret[0] = new string[2];
                ret[0][0] = "FEDERAL"; ret[0][1] = "HWY";
                ret[1] = new string[2];
                ret[1][0] = "FEDERAL"; ret[1][1] = "HIGHWAY";

                return ret;
            }
        }
        public override string[][] TriGrams
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Length 0, not null, unlike the unigram and trigram tables.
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

        public NamePreQualifierFederalHighway()
            : base()
        {
        }
        /// <summary>
        /// Hands the state-specific flag and state abbreviation unchanged to the base constructor.
        /// </summary>
        public NamePreQualifierFederalHighway(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {

        }
        #endregion



    }
}
