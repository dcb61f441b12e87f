using System;
using System.Collections;
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.MatchableAddressComponents;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses
{
    /// <summary>
    /// A term that may take up several tokens, such as "COUNTY ROAD" or "MARTIN LUTHER KING": its
    /// spellings by token count (UniGrams to QuadGrams) and its official forms by token count
    /// (OfficialAbbrvSingle to OfficialAbbrvTriple). Subclasses fill the lists and then call
    /// SetNGrams, which builds the nGramSynonymSets that AbstractMultiTokenMatcher searches.
    /// </summary>
    public abstract class AbstractMultiTokenMatchableAddressComponent : MatchableAddressComponent
    {
        #region Static

        /// <summary>
        /// Words passed over between a term and its name, as "NO" in "COUNTY ROAD NO 5".
        /// </summary>
        public static List<string> NumberSkipWords = new List<string> { "#", "NO", "NUM", "NUMBER", "NMB", "NMBR", "NBR" };

        #endregion

        #region Properties

        /// <summary>
        /// True when the term's spellings may differ by state; SetNGrams then keeps, of the
        /// one-token spellings that are state abbreviations, only the given state's.
        /// </summary>
        public bool CanBeStateSpecific { get; set; }

        /// <summary>
        /// The official form as words, such as {"SR"} or {"FEDERAL", "HIGHWAY"}.
        /// </summary>
        public string[] OfficialAbbrv { get; set; }

        /// <summary>
        /// The one-word official form, or null when there is none.
        /// </summary>
        public string[] OfficialAbbrvSingle { get; set; }

        /// <summary>
        /// The two-word official form, or null when there is none.
        /// </summary>
        public string[] OfficialAbbrvDouble { get; set; }

        /// <summary>
        /// The three-word official form, or null when there is none.
        /// </summary>
        public string[] OfficialAbbrvTriple { get; set; }

        public bool HasSingleAbbreviation
        {
            get { return OfficialAbbrvSingle != null && OfficialAbbrvSingle.Length > 0; }
        }

        public bool HasDoubleAbbreviation
        {
            get { return OfficialAbbrvDouble != null && OfficialAbbrvDouble.Length > 0; }
        }

        public bool HasTripleAbbreviation
        {
            get { return OfficialAbbrvTriple != null && OfficialAbbrvTriple.Length > 0; }
        }

        /// <summary>
        /// Spellings of one token each.
        /// </summary>
        public List<string[]> UniGrams { get; set; }

        /// <summary>
        /// Spellings of two tokens each.
        /// </summary>
        public List<string[]> BiGrams { get; set; }

        /// <summary>
        /// Spellings of three tokens each.
        /// </summary>
        public List<string[]> TriGrams { get; set; }

        /// <summary>
        /// Spellings of four tokens each.
        /// </summary>
        public List<string[]> QuadGrams { get; set; }

        /// <summary>
        /// The spellings searched, one list per token count (uni-, bi-, tri-, quad-grams), as
        /// SetNGrams last built them; empty until then.
        /// </summary>
        public List<List<string[]>> nGramSynonymSets { get; set; }

        #endregion

        #region Constructors

        public AbstractMultiTokenMatchableAddressComponent()
            : this(null, null, null, false, null)
        {
        }

        /// <summary>
        /// The name doubles as the official abbreviation.
        /// </summary>
        public AbstractMultiTokenMatchableAddressComponent(string primaryName)
            : this(primaryName, primaryName, null, false, null)
        {
        }

        public AbstractMultiTokenMatchableAddressComponent(string primaryName, string officialAbbreviation)
            : this(primaryName, officialAbbreviation, null, false, null)
        {
        }

        public AbstractMultiTokenMatchableAddressComponent(string primaryName, string officialAbbreviation, ArrayList synonymList)
            : this(primaryName, officialAbbreviation, synonymList, false, null)
        {
        }

        /// <summary>
        /// Subclasses pass the state settings on and call SetNGrams with them again once their
        /// spellings are set.
        /// </summary>
        public AbstractMultiTokenMatchableAddressComponent(bool shouldDoStateSpecific, string stateAbbreviation)
            : this(null, null, null, shouldDoStateSpecific, stateAbbreviation)
        {
        }

        /// <summary>
        /// Sets the names and adds each string of synonymList as a synonym; the n-gram lists start
        /// empty and nGramSynonymSets is built from them.
        /// </summary>
        public AbstractMultiTokenMatchableAddressComponent(string primaryName, string officialAbbreviation, ArrayList synonymList, bool shouldDoStateSpecific, string stateAbbreviation)
        {
            PrimaryName = primaryName;
            OfficialAbbreviation = officialAbbreviation;

            if (synonymList != null)
            {
                foreach (object synonym in synonymList)
                {
                    if (synonym != null)
                    {
                        addSynonym(synonym.ToString());
                    }
                }
            }

            UniGrams = new List<string[]>();
            BiGrams = new List<string[]>();
            TriGrams = new List<string[]>();
            QuadGrams = new List<string[]>();

            SetNGrams(shouldDoStateSpecific, stateAbbreviation);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Rebuilds nGramSynonymSets from UniGrams, BiGrams, TriGrams and QuadGrams (null lists and
        /// empty spellings are passed over). When shouldDoStateSpecific is set, the term
        /// CanBeStateSpecific and a state is given, a one-token spelling that is another state's
        /// abbreviation is left out, so "CA" in Florida is not taken for a state road.
        /// </summary>
        public void SetNGrams(bool shouldDoStateSpecific, string stateAbbreviation)
        {
            string keptState = null;
            bool filterStates = shouldDoStateSpecific && CanBeStateSpecific && !String.IsNullOrEmpty(stateAbbreviation) && stateAbbreviation.Trim().Length > 0;
            if (filterStates)
            {
                keptState = StateUtils.getStateOfficialAbbreviation(stateAbbreviation);
                if (keptState == null)
                {
                    keptState = stateAbbreviation.Trim();
                }
            }

            List<List<string[]>> sets = new List<List<string[]>>();
            List<string[]>[] grams = new List<string[]>[] { UniGrams, BiGrams, TriGrams, QuadGrams };
            for (int i = 0; i < grams.Length; i++)
            {
                List<string[]> kept = new List<string[]>();
                if (grams[i] != null)
                {
                    foreach (string[] gram in grams[i])
                    {
                        if (gram != null && gram.Length > 0)
                        {
                            if (!filterStates || !IsOtherStatesAbbreviation(gram, keptState))
                            {
                                kept.Add(gram);
                            }
                        }
                    }
                }
                sets.Add(kept);
            }

            nGramSynonymSets = sets;
        }

        #endregion

        #region Private Methods

        private static bool IsOtherStatesAbbreviation(string[] gram, string keptState)
        {
            bool ret = false;
            if (gram.Length == 1)
            {
                string abbreviation = StateUtils.getStateOfficialAbbreviation(gram[0]);
                ret = abbreviation != null
                    && String.Equals(abbreviation, gram[0].Trim(), StringComparison.OrdinalIgnoreCase)
                    && !String.Equals(abbreviation, keptState, StringComparison.OrdinalIgnoreCase);
            }
            return ret;
        }

        #endregion
    }
}
