using System;
using System.Collections.Generic;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.AbstractClasses
{
    /// <summary>
    /// The definition of a name pre-qualifier such as "COUNTY HIGHWAY" or "OLD US HIGHWAY": its
    /// official forms and its spellings by token count, given by read-only overrides. The
    /// NamePreQualifierMatcher turns each definition into a NamePreQualifier match set through
    /// CreateMatchSet.
    /// </summary>
    public abstract class AbstractNamePreQualifier
    {
        #region Properties

        /// <summary>
        /// True when the spellings may differ by state.
        /// </summary>
        public abstract bool CanBeStateSpecific { get; }

        /// <summary>
        /// The official form as words, such as {"COUNTY", "HIGHWAY"}.
        /// </summary>
        public abstract string[] OfficialAbbrv { get; }

        public abstract string[] OfficialAbbrvSingle { get; }

        public abstract string[] OfficialAbbrvDouble { get; }

        public abstract string[] OfficialAbbrvTriple { get; }

        public abstract string[][] UniGrams { get; }

        public abstract string[][] BiGrams { get; }

        public abstract string[][] TriGrams { get; }

        public abstract string[][] QuadGrams { get; }

        #endregion

        #region Fields

        /// <summary>
        /// Whether the match set is to be narrowed to the spellings of _StateAbbreviation, the
        /// state the address is known to be in (or null).
        /// </summary>
        private readonly bool _ShouldDoStateSpecific;
        private readonly string _StateAbbreviation;

        #endregion

        #region Constructors

        protected AbstractNamePreQualifier()
            : this(false, null)
        {
        }

        protected AbstractNamePreQualifier(bool shouldDoStateSpecific, string stateAbbreviation)
        {
            _ShouldDoStateSpecific = shouldDoStateSpecific;
            _StateAbbreviation = stateAbbreviation;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// A NamePreQualifier carrying this definition's official forms and spellings, its n-gram
        /// sets built for the state settings given at construction. Its full name and primary name
        /// are the words of OfficialAbbrv; its official abbreviation is the shortest official form.
        /// </summary>
        public NamePreQualifier CreateMatchSet()
        {
            NamePreQualifier ret = new NamePreQualifier(_ShouldDoStateSpecific, _StateAbbreviation);

            ret.CanBeStateSpecific = CanBeStateSpecific;
            ret.OfficialAbbrv = OfficialAbbrv;
            ret.OfficialAbbrvSingle = OfficialAbbrvSingle;
            ret.OfficialAbbrvDouble = OfficialAbbrvDouble;
            ret.OfficialAbbrvTriple = OfficialAbbrvTriple;

            string fullName = Join(OfficialAbbrv);
            ret.PrimaryName = fullName;
            ret.Name = fullName;
            ret.OfficialFullName = fullName;
            ret.OfficialAbbreviation = Join(OfficialAbbrvSingle) ?? Join(OfficialAbbrvDouble) ?? Join(OfficialAbbrvTriple) ?? fullName;

            ret.UniGrams = ToList(UniGrams);
            ret.BiGrams = ToList(BiGrams);
            ret.TriGrams = ToList(TriGrams);
            ret.QuadGrams = ToList(QuadGrams);
            ret.SetNGrams(_ShouldDoStateSpecific, _StateAbbreviation);

            return ret;
        }

        #endregion

        #region Private Methods

        private static string Join(string[] words)
        {
            string ret = null;
            if (words != null && words.Length > 0)
            {
                ret = String.Join(" ", words);
            }
            return ret;
        }

        private static List<string[]> ToList(string[][] grams)
        {
            List<string[]> ret = new List<string[]>();
            if (grams != null)
            {
                ret.AddRange(grams);
            }
            return ret;
        }

        #endregion
    }
}
