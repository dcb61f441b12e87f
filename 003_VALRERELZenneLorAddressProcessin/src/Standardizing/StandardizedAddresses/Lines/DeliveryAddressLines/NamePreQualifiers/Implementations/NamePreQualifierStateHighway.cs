/*
 * Supplies the token lists that describe a state highway name pre-qualifier: official spellings as
 * one, two or three tokens, and variant spellings grouped by how many tokens they span, from
 * one-token forms such as HWY up to four-token forms. Every property builds a new array on each
 * read, so changing a returned array does not change later reads. The class holds no state of its
 * own beyond what its constructors pass to the base class.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.Implementations
{
    public class NamePreQualifierStateHighway:AbstractNamePreQualifier
    {
        /// <summary>
        /// Always true, which marks this qualifier as one that can be tied to a particular state.
        /// </summary>
        public override bool CanBeStateSpecific
        {
            get
            {
                return true;
            }
        }
		#region Abbreviations
        /// <summary>
        /// The full official form is two tokens, and it is the same as OfficialAbbrvDouble.
        /// </summary>
        public override string[] OfficialAbbrv
        {
            get{ return new string[] { "STATE", "HIGHWAY" }; }
        }
        public override string[] OfficialAbbrvSingle
        {
            get { return new string[] { "HIGHWAY" }; }
        }
        public override string[] OfficialAbbrvDouble
        {
            get { return new string[] { "STATE", "HIGHWAY" }; }
        }
        /// <summary>
        /// Returns null, whereas QuadGrams returns an empty array when it has no entries.
        /// </summary>
        public override string[] OfficialAbbrvTriple
        {
            get { return null; }
        }
		#endregion

		#region Grams
		/// <summary>
		/// Each entry is a one-element array, matching the shape that BiGrams and TriGrams use for
		/// their longer entries.
		/// </summary>
		public override string[][] UniGrams
        {
            get
            {
                return new string[][]{ 
                                new string[] {"HWY"},
                                new string[] {"HYW"},
                                new string[] {"HYWAY"},
                                new string[] {"HIGHWAY"},
                                new string[] {"HIWY"},
                                new string[] {"HIWAY"},
                                new string[] {"SHWY"},
                                new string[] {"STHWY"},
                                new string[] {"STHIWY"},
                                new string[] {"STHY"}
                           };
            }
        }
        public override string[][] BiGrams
        {
            get
            {
                return new string[][]{ 
                                new string[] {"ST", "HWY"},
                                new string[] {"ST", "HIWY"},
                                new string[] {"ST", "HIWAY"},
                                new string[] {"ST", "HIGHWAY"},
                                new string[] {"STATE", "HWY"},
                                new string[] {"STATE", "HIWY"},
                                new string[] {"STATE", "HIWAY"},
                                new string[] {"STATE", "HIGHWAY"}
                            };
            }
        }
        /// <summary>
        /// Each entry splits the word highway into two tokens, such as HI and WAY, and puts ST or
        /// STATE in front of it.
        /// </summary>
        public override string[][] TriGrams
        {
            get
            {
                return new string[][]{
                                new string[] {"ST", "HI", "WAY"},
                                new string[] {"ST", "HIGH", "WAY"},
                                new string[] {"STATE", "HI", "WAY"},
                                new string[] {"STATE", "HIGH", "WAY"}
                            };
            }
        }
        public override string[][] QuadGrams
        {
            get
            {
                return new string[][]{};
            }
        }
		#endregion

        public NamePreQualifierStateHighway()
		{
		}

        /// <summary>
        /// Passes the state-specific flag and the state abbreviation on to the base constructor
        /// unchanged.
        /// </summary>
        public NamePreQualifierStateHighway(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
		{
		}
	}
}
