/*
 * Describes the street-name pre-qualifier whose official form is INTERSTATE HIGHWAY. It gives the
 * shared base class the official token forms and the accepted spellings, grouped by how many
 * tokens they span, from one to four. Every property builds a new array on each read, so a caller
 * that changes a returned array does not change the lists defined here.
 */
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.Implementations
{
    public class NamePreQualifierInterstateHighway : AbstractNamePreQualifier
    {
        #region Properties






        /// <summary>
        /// Constant false, whatever flag the two-argument constructor receives.
        /// </summary>
        public override bool CanBeStateSpecific { get { return false; } }
        public override string[] OfficialAbbrv { get { return new string[] { "INTERSTATE", "HIGHWAY" }; } }
        public override string[] OfficialAbbrvSingle { get { return new string[] { "INTERSTATE" }; } }
        public override string[] OfficialAbbrvDouble { get { return new string[] { "INTERSTATE", "HIGHWAY" }; } }
        /// <summary>
        /// No three-token official form exists, so this is null rather than an empty array.
        /// </summary>
        public override string[] OfficialAbbrvTriple { get { return null; } }

        public override string[][] UniGrams { get { return new string[][] { new string[] { "INTERSTATE" }, new string[] { "INTER" }, new string[] { "INTERST" } }; } }
        public override string[][] BiGrams { get { return new string[][] { new string[] { "INTERSTATE", "HIGHWAY" }, new string[] { "INTERSTATE", "HIWAY" }, new string[] { "INTERSTATE", "HYW" }, new string[] { "INTERSTATE", "HWY" } }; } }
        /// <summary>
        /// Splits either the prefix (INTER STATE) or the suffix (HIGH WAY, HI WAY), never both;
        /// spellings with both split have four tokens and are in QuadGrams.
        /// </summary>
        public override string[][] TriGrams { get { return new string[][] { new string[] { "INTER", "STATE", "HIGHWAY" }, new string[] { "INTER", "STATE", "HIWAY" }, new string[] { "INTER", "STATE", "HYW" }, new string[] { "INTER", "STATE", "HWY" }, new string[] { "INTERSTATE", "HIGH", "WAY" }, new string[] { "INTERSTATE", "HI", "WAY" } }; } }
        public override string[][] QuadGrams { get { return new string[][] { new string[] { "INTER", "STATE", "HIGH", "WAY" }, new string[] { "INTER", "STATE", "HI", "WAY" } }; } }


        #endregion

        #region Constructors

        public NamePreQualifierInterstateHighway()
            : base()
        {
        }

        /// <summary>
        /// Passes the state flag and abbreviation straight to the base constructor; this class
        /// keeps neither.
        /// </summary>
        public NamePreQualifierInterstateHighway(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
        }

        #endregion

        #region Methods


        #endregion

    }
}
