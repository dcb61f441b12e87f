/*
 * Describes the state-route name pre-qualifier as data for its abstract base: the official forms
 * written out, and the token sequences that spell it. Every getter builds and returns a fresh
 * array on each access.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.Implementations
{
    public class NamePreQualifierStateRoute : AbstractNamePreQualifier
    {
        /// <summary>
        /// Always true, so this pre-qualifier may be tied to a particular state.
        /// </summary>
        public override bool CanBeStateSpecific
        {
            get { return true; }
        }



        public override string[] OfficialAbbrv
        {
            get { return new[] { "STATE", "ROUTE" }; }
        }


        /// <summary>
        /// ROUTE is the official one-word form, and STATE ROUTE below is the two-word form.
        /// </summary>
        public override string[] OfficialAbbrvSingle
        {
            get { return new[] { "ROUTE" }; }
        }



        public override string[] OfficialAbbrvDouble
        {
            get { return new[] { "STATE", "ROUTE" }; }
        }


        public override string[] OfficialAbbrvTriple
        {
            get { return null; }
        }


        public override string[][] UniGrams
        {
            // Each inner array is one token sequence. This one includes the single token SRTE
            // along with RT, RTE and ROUTE.
            get { return new[] { new[] { "RT" }, new[] { "RTE" }, new[] { "ROUTE" }, new[] { "SRTE" } }; }
        }


        public override string[][] BiGrams
        {
            // Every pairing of ST or STATE with RT, RTE or ROUTE, which gives six two-token
            // patterns.
            get { return new[] { new[] { "ST", "RT" }, new[] { "ST", "RTE" }, new[] { "ST", "ROUTE" }, new[] { "STATE", "RT" }, new[] { "STATE", "RTE" }, new[] { "STATE", "ROUTE" } }; }
        }


        public override string[][] TriGrams
        {
            // No three-token or four-token patterns exist for this qualifier.
            get { return new string[][] { }; }
        }


        public override string[][] QuadGrams
        {
            get { return new string[][] { }; }
        }


        public NamePreQualifierStateRoute()
        {
        }


        /// <summary>
        /// Hands the state-specific flag and state abbreviation unchanged to the base constructor.
        /// </summary>
        public NamePreQualifierStateRoute(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
        }
    }
}
