using System;
using System.Collections.Generic;

namespace VALREREL.ZenneLor.Common.Synonyms
{
    /// <summary>
    /// Finds the synonym set a spelling belongs to. Spellings are compared in the form the given
    /// clean function gives them (null for one that can't be looked up); the first set added for a
    /// spelling keeps it.
    /// </summary>
    public class SynonymLookup
    {
        private readonly Dictionary<string, SynonymSet> _Sets = new Dictionary<string, SynonymSet>();
        private readonly Func<string, string> _Clean;

        public SynonymLookup(Func<string, string> clean)
        {
            _Clean = clean;
        }

        /// <summary>
        /// Every spelling of every set, in the order the sets are given.
        /// </summary>
        public SynonymLookup(IEnumerable<SynonymSet> sets, Func<string, string> clean)
            : this(clean)
        {
            foreach (SynonymSet set in sets)
            {
                foreach (string spelling in set.SynonymValues)
                {
                    Add(spelling, set);
                }
            }
        }

        /// <summary>
        /// The cleaned spellings that can be found.
        /// </summary>
        public ICollection<string> Spellings
        {
            get { return _Sets.Keys; }
        }

        public void Add(string spelling, SynonymSet set)
        {
            string key = _Clean(spelling);
            if (key != null && !_Sets.ContainsKey(key))
            {
                _Sets.Add(key, set);
            }
        }

        /// <summary>
        /// The set the value is a spelling of, or null.
        /// </summary>
        public SynonymSet Find(string value)
        {
            SynonymSet ret = null;
            string key = _Clean(value);
            if (key != null)
            {
                _Sets.TryGetValue(key, out ret);
            }
            return ret;
        }
    }
}
