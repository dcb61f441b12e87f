/*
 * Describes the "county road" street-name pre-qualifier as token data for
 * AbstractNamePreQualifier: the official form COUNTY ROAD, one-token variants such as CR and
 * two-token variants such as CO RD. The class is never state-specific, and it has no three- or
 * four-token forms.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.Implementations
{
    public class NamePreQualifierCountyRoad : AbstractNamePreQualifier
    {
        #region Properties
        /// <summary>
        /// This is a constant false, whatever values reach the second constructor.
        /// </summary>
        public override bool CanBeStateSpecific
        {
            get { return false; }
        }

        /// <summary>
        /// A new array is built on every read.
        /// </summary>
        public override string[] OfficialAbbrv
        {
            get { return new string[] { "COUNTY", "ROAD" }; }
        }

        /// <summary>
        /// Returns null, not an empty array, unlike TriGrams and QuadGrams.
        /// </summary>
        public override string[] OfficialAbbrvSingle
        {
            get { return null; }
        }

        public override string[] OfficialAbbrvDouble
        {
            get { return new string[] { "COUNTY", "ROAD" }; }
        }

        /// <summary>
        /// Each inner array is one token sequence, so every entry here holds a single token.
        /// </summary>
        public override string[][] UniGrams
        {
            get { return new string[][] { 
                new string[] { "CR" }, 
                new string[] { "CORD" }, 
                new string[] { "CNTRD" }
                }; }
        }

        public override string[] OfficialAbbrvTriple
        {
            get { return null; }
        }

        /// <summary>
        /// Each pair is matched as two tokens in order; for example, {"CNTY", "RD"}. The last pair
        /// is the official form itself.
        /// </summary>
        public override string[][] BiGrams
        {
            get
            {
                return new string[][] { 
                    new string[] { "C", "R" }, 
                    new string[] { "CO", "R" }, 
                    new string[] { "CO", "RD" }, 
                    new string[] { "CNT", "RD" }, 
                    new string[] { "CNTY", "RD" }, 
                    new string[] { "COUNTY", "RD" }, 
                    new string[] { "CO", "ROAD" }, 
                    new string[] { "CNT", "ROAD" }, 
                    new string[] { "CNTY", "ROAD" }, 
                    new string[] { "COUNTY", "ROAD" }
                    };
            }
        }

        /// <summary>
        /// Returns an empty array rather than null, so there is nothing to iterate.
        /// </summary>
        public override string[][] TriGrams
        {
            get { return new string[0][]; }
        }

        public override string[][] QuadGrams
        {
            get { return new string[0][]; }
        }
        #endregion

        #region Constructors
        public NamePreQualifierCountyRoad()
            : base()
        {
        }

        /// <summary>
        /// Passes both arguments straight to the base constructor.
        /// </summary>
        public NamePreQualifierCountyRoad(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
        }
        #endregion
    }
}
