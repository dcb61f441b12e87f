using System;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Maths.NumericStrings;
using VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.Interfaces;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.MatchScoreResults;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;

namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.Implementations.EditDistanceScorers.LevenshteinEditDistanceScorers
{
    /// <summary>
    /// Scores by edit distance: an attribute costs its proportional weight (times 100) in the
    /// share of characters that must change to turn one value into the other, so equal values
    /// cost nothing and a value missing on one side costs the whole weight. The street name and
    /// the city also cost their soundex weight when their soundex codes differ; street names that
    /// are the same number in other forms ("5TH", "FIFTH") are equal. The house number is scored
    /// by the subclass.
    /// </summary>
    public abstract class AbstractLevenshteinEditDistanceScorer : IMatchScorer
    {
        public AttributeWeightingScheme AttributeWeightingScheme { get; set; }
        public NumericStringManager NumericStringManager { get; set; }

        protected AbstractLevenshteinEditDistanceScorer()
        {
        }

        protected AbstractLevenshteinEditDistanceScorer(AttributeWeightingScheme attributeWeightingScheme)
        {
            AttributeWeightingScheme = attributeWeightingScheme;
        }

        public MatchScoreResult GetMatchScore(ParameterSet parameterSet, StreetAddress inputAddress, StreetAddress featureAddress, IReferenceFeature referenceFeature, ReferenceSourceQueryResult referenceSourceQueryResult)
        {
            AttributeWeightingScheme w = AttributeWeightingScheme;
            MatchScoreResult ret = new MatchScoreResult();

            ret.MatchScorePenaltyResults.Add(GetNumberPenalty(inputAddress, featureAddress, referenceFeature));
            Add(ret, AddressComponents.PreDirectional, inputAddress.PreDirectional, featureAddress.PreDirectional, w.ProportionalWeightPreDirectional);
            Add(ret, AddressComponents.PreQualifier, inputAddress.PreQualifier, featureAddress.PreQualifier, w.ProportionalWeightPreQualifier);
            Add(ret, AddressComponents.PreType, inputAddress.PreType, featureAddress.PreType, w.ProportionalWeightPreType);
            Add(ret, AddressComponents.PreArticle, inputAddress.PreArticle, featureAddress.PreArticle, w.ProportionalWeightPreArticle);

            double namePenalty = 0;
            bool sameNumber = NumericStringManager != null
                && NumericStringManager.IsSomeFormOfNumericValue(inputAddress.StreetName)
                && NumericStringManager.AreEquivalentNumericValues(inputAddress.StreetName, featureAddress.StreetName);
            if (!sameNumber)
            {
                namePenalty = Penalty(inputAddress.StreetName, featureAddress.StreetName, w.ProportionalWeightName)
                    + SoundexPenalty(inputAddress.StreetName, featureAddress.StreetName, w.ProportionalWeightSoundexName);
            }
            ret.MatchScorePenaltyResults.Add(new MatchScorePenaltyResult(AddressComponents.StreetName, namePenalty));

            Add(ret, AddressComponents.PostArticle, inputAddress.PostArticle, featureAddress.PostArticle, w.ProportionalWeightPostArticle);
            Add(ret, AddressComponents.Suffix, inputAddress.Suffix, featureAddress.Suffix, w.ProportionalWeightSuffix);
            Add(ret, AddressComponents.PostQualifier, inputAddress.PostQualifier, featureAddress.PostQualifier, w.ProportionalWeightPostQualifier);
            Add(ret, AddressComponents.PostDirectional, inputAddress.PostDirectional, featureAddress.PostDirectional, w.ProportionalWeightPostDirectional);

            ret.MatchScorePenaltyResults.Add(new MatchScorePenaltyResult(AddressComponents.City,
                Penalty(inputAddress.City, featureAddress.City, w.ProportionalWeightCity)
                + SoundexPenalty(inputAddress.City, featureAddress.City, w.ProportionalWeightSoundexCity)));

            Add(ret, AddressComponents.State, inputAddress.State, featureAddress.State, w.ProportionalWeightState);
            Add(ret, AddressComponents.Zip, inputAddress.ZIP, featureAddress.ZIP, w.ProportionalWeightZip);

            return ret;
        }

        /// <summary>
        /// The house number's penalty, split into range and parity.
        /// </summary>
        protected abstract MatchScoreNumberPenaltyResult GetNumberPenalty(StreetAddress inputAddress, StreetAddress featureAddress, IReferenceFeature referenceFeature);

        private static void Add(MatchScoreResult result, AddressComponents addressComponent, string input, string feature, double proportionalWeight)
        {
            result.MatchScorePenaltyResults.Add(new MatchScorePenaltyResult(addressComponent, Penalty(input, feature, proportionalWeight)));
        }

        /// <summary>
        /// The weight (times 100) in the share of characters to change; both blank costs nothing.
        /// </summary>
        protected static double Penalty(string input, string feature, double proportionalWeight)
        {
            string a = Normalize(input);
            string b = Normalize(feature);
            int length = Math.Max(a.Length, b.Length);
            if (length == 0)
            {
                return 0;
            }
            return proportionalWeight * 100.0 * LevenshteinDistance(a, b) / length;
        }

        /// <summary>
        /// The whole weight (times 100) when the soundex codes differ; both blank costs nothing.
        /// </summary>
        protected static double SoundexPenalty(string input, string feature, double proportionalWeight)
        {
            if (Normalize(input).Length == 0 && Normalize(feature).Length == 0)
            {
                return 0;
            }
            return SoundexEncoder.ComputeEncoding(input) == SoundexEncoder.ComputeEncoding(feature) ? 0 : proportionalWeight * 100.0;
        }

        protected static string Normalize(string value)
        {
            return value == null ? "" : value.Trim().ToUpperInvariant();
        }

        /// <summary>
        /// The fewest single-character insertions, deletions and substitutions that turn a into b.
        /// </summary>
        protected static int LevenshteinDistance(string a, string b)
        {
            int[] previous = new int[b.Length + 1];
            int[] current = new int[b.Length + 1];
            for (int j = 0; j <= b.Length; j++)
            {
                previous[j] = j;
            }
            for (int i = 1; i <= a.Length; i++)
            {
                current[0] = i;
                for (int j = 1; j <= b.Length; j++)
                {
                    int cost = a[i - 1] == b[j - 1] ? 0 : 1;
                    current[j] = Math.Min(Math.Min(current[j - 1] + 1, previous[j] + 1), previous[j - 1] + cost);
                }
                int[] swap = previous;
                previous = current;
                current = swap;
            }
            return previous[b.Length];
        }
    }
}
