/*
 * Holds the word tables for a US route name pre-qualifier, overriding AbstractNamePreQualifier
 * with the canonical words UNITED STATES ROUTE and their spelling variants grouped by token count.
 * Only the triple official form is set. The single and double forms are null, and the four-token
 * group is empty. Each getter builds a new array on every call.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.AbstractClasses;

using VALREREL.ZenneLor.Common.Core.Databases;

using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;


using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Databases;
using VALREREL.ZenneLor.Common.Utils.Databases;

using VALREREL.ZenneLor.Common.Utils.Strings;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.Implementations
{
    public class NamePreQualifierUSRoute : AbstractNamePreQualifier
    {
        #region Properties

        public override bool CanBeStateSpecific
        {
            get
            {
                // Always false, whatever arguments reach the two-argument constructor.
                return false;
            }
        }

        public override string[] OfficialAbbrv
        {
            get
            {
                // Three tokens long, which is why the same words are returned by
                // OfficialAbbrvTriple.
                return new string[] { "UNITED", "STATES", "ROUTE" };
            }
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
                // Null, like the single form, so readers must check for null before use.
                return null;
            }
        }

        public override string[] OfficialAbbrvTriple
        {
            get
            {
                return new string[] { "UNITED", "STATES", "ROUTE" };
            }
        }

        public override string[][] UniGrams
        {
            get
            {
                // A single fused token is the only one-word variant.
                return new string[][] { new string[] { "USRT" }  };
            }
        }

        public override string[][] BiGrams
        {
            get
            {
                // US followed by RT, RTE or ROUTE.
                return new string[][] { new string[] { "US", "RT" }, new string[] { "US", "RTE" }, new string[] { "US", "ROUTE" } };
            }
        }

        public override string[][] TriGrams
        {
            get
            {
                // Two US spellings (U S, UNITED STATES) times three route spellings (RT, RTE,
                // ROUTE) give 2 × 3 = 6 entries; the last equals the canonical form.
                return new string[][] { new string[] { "U", "S", "RT" }, new string[] { "U", "S", "RTE" }, new string[] { "U", "S", "ROUTE" }, new string[] { "UNITED", "STATES", "RT" }, new string[] { "UNITED", "STATES", "RTE" }, new string[] { "UNITED", "STATES", "ROUTE" } };
            }
        }

        public override string[][] QuadGrams
        {
            get
            {
                // Empty array rather than null: no four-token spelling is listed.
                return new string[][] { };
            }
        }
        #endregion

        #region Constructors

        public NamePreQualifierUSRoute()
        {

        }

        /// <summary>
        /// Passes both arguments to the base constructor unchanged.
        /// </summary>
        public NamePreQualifierUSRoute(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {

        }

        #endregion
    }
}
