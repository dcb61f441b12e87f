using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Geocoders.FeatureMatching;
using VALREREL.ZenneLor.Common.Core.Maths.NumericStrings;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchingMethods;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.Implementations.EditDistanceScorers.LevenshteinEditDistanceScorers;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.MatchScoreResults;
using VALREREL.ZenneLor.Geocoding.Core.Configurations.FeatureMatchingConfigurations;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;
using Xunit;

namespace VALREREL.ZenneLor.Tests.GeocodingCore
{
    public class ScoringTests
    {
        private static NickleStreet Segment(string from, string to, string pre, string name, string suffix, string zip)
        {
            NickleStreet segment = new NickleStreet();
            segment.AddressRangeMajor = new AddressRange(from, to);
            segment.PreDirectional = pre;
            segment.StreetName = name;
            segment.Suffix = suffix;
            segment.City = "LOS ANGELES";
            segment.State = "CA";
            segment.ZIP = zip;
            return segment;
        }

        private static MatchedFeature Candidate(NickleStreet segment, string number)
        {
            MatchedFeature matchedFeature = new MatchedFeature();
            matchedFeature.MatchedReferenceFeature = new NickleReferenceFeature { StreetAddressableGeographicFeature = segment, AddressComponent = AddressComponents.All };
            matchedFeature.MatchedFeatureAddress = new StreetAddress(number, segment.PreDirectional, segment.StreetName, segment.Suffix, "", segment.City, segment.State, segment.ZIP);
            return matchedFeature;
        }

        private static AttributeWeightingScheme Weights()
        {
            AttributeWeightingScheme weights = FeatureMatchingConfiguration.DefaultAttributeWeightingScheme;
            weights.WeightNumberParity = 10;
            return weights;
        }

        private static readonly StreetAddress Input = new StreetAddress("123", "", "MAIN", "ST", "", "LOS ANGELES", "CA", "90089");

        [Fact]
        public void CalculateScorePanelScoresASegmentPerAttribute()
        {
            AttributeWeightingScheme weights = Weights();
            NickleStreet segment = Segment("101", "199", "", "MAIN", "AVE", "90089");
            StreetAddress segmentAddress = new StreetAddress("", segment.PreDirectional, segment.StreetName, segment.Suffix, segment.PostDirectional, segment.City, segment.State, segment.ZIP);

            MatchScoreResult result = new LevenshteinEditDistanceNickleScorer(weights).GetMatchScore(new ParameterSet(), Input, segmentAddress,
                new NickleReferenceFeature { StreetAddressableGeographicFeature = segment }, new ReferenceSourceQueryResult());

            // "ST" against "AVE": every character changes, so the whole suffix weight is taken.
            double suffixPenalty = weights.ProportionalWeightSuffix * 100;
            Assert.Equal(suffixPenalty, result.GetMatchScorePenaltyResult(AddressComponents.Suffix).PenaltyValue, 6);
            Assert.Equal(100 - suffixPenalty, result.MatchScore, 6);
            MatchScoreNumberPenaltyResult number = (MatchScoreNumberPenaltyResult)result.GetMatchScorePenaltyResult(AddressComponents.Number);
            Assert.Equal(0, number.PenaltyRangeValue);
            Assert.Equal(0, number.PenaltyParityValue);
        }

        [Fact]
        public void EachAttributeCostsItsShareOfEditsAndSoundexWhenItSoundsDifferent()
        {
            AttributeWeightingScheme weights = Weights();
            LevenshteinEditDistanceNickleScorer scorer = new LevenshteinEditDistanceNickleScorer(weights) { NumericStringManager = new NumericStringManager() };
            NickleReferenceFeature feature = new NickleReferenceFeature { StreetAddressableGeographicFeature = Segment("100", "198", "", "MAIN", "ST", "90089") };

            // One letter of four: a quarter of the name weight, and the same soundex costs nothing more.
            MatchScoreResult typo = scorer.GetMatchScore(new ParameterSet(), Input, new StreetAddress("", "", "MAIM", "ST", "", "LOS ANGELES", "CA", "90089"), feature, null);
            Assert.Equal(weights.ProportionalWeightName * 25, typo.GetMatchScorePenaltyResult(AddressComponents.StreetName).PenaltyValue, 6);

            // Another sounding name adds the soundex weight.
            MatchScoreResult other = scorer.GetMatchScore(new ParameterSet(), Input, new StreetAddress("", "", "ROSE", "ST", "", "LOS ANGELES", "CA", "90089"), feature, null);
            Assert.Equal((weights.ProportionalWeightName + weights.ProportionalWeightSoundexName) * 100, other.GetMatchScorePenaltyResult(AddressComponents.StreetName).PenaltyValue, 6);

            // A pre-directional missing from the input costs its whole weight; a ZIP one digit off a fifth.
            MatchScoreResult pre = scorer.GetMatchScore(new ParameterSet(), Input, new StreetAddress("", "N", "MAIN", "ST", "", "LOS ANGELES", "CA", "90088"), feature, null);
            Assert.Equal(weights.ProportionalWeightPreDirectional * 100, pre.GetMatchScorePenaltyResult(AddressComponents.PreDirectional).PenaltyValue, 6);
            Assert.Equal(weights.ProportionalWeightZip * 20, pre.GetMatchScorePenaltyResult(AddressComponents.Zip).PenaltyValue, 6);

            // The same number written otherwise is the same name.
            StreetAddress fifth = new StreetAddress("123", "", "5TH", "ST", "", "LOS ANGELES", "CA", "90089");
            MatchScoreResult words = scorer.GetMatchScore(new ParameterSet(), fifth, new StreetAddress("", "", "FIFTH", "ST", "", "LOS ANGELES", "CA", "90089"), feature, null);
            Assert.Equal(0, words.GetMatchScorePenaltyResult(AddressComponents.StreetName).PenaltyValue);
        }

        [Theory]
        [InlineData("123", "100", "198", false, true)]   // in range, odd number on an even side
        [InlineData("124", "198", "100", false, false)]  // in a descending range, same side
        [InlineData("224", "100", "198", true, false)]   // past the range
        public void NumberPaysForRangeAndParity(string number, string from, string to, bool outOfRange, bool otherSide)
        {
            AttributeWeightingScheme weights = Weights();
            NickleReferenceFeature feature = new NickleReferenceFeature { StreetAddressableGeographicFeature = Segment(from, to, "", "MAIN", "ST", "90089") };
            StreetAddress input = new StreetAddress(number, "", "MAIN", "ST", "", "LOS ANGELES", "CA", "90089");

            MatchScoreResult result = new LevenshteinEditDistanceNickleScorer(weights).GetMatchScore(new ParameterSet(), input, input, feature, null);
            MatchScoreNumberPenaltyResult penalty = (MatchScoreNumberPenaltyResult)result.GetMatchScorePenaltyResult(AddressComponents.Number);

            Assert.Equal(outOfRange ? weights.ProportionalWeightNumber * 100 : 0, penalty.PenaltyRangeValue, 6);
            Assert.Equal(otherSide ? weights.ProportionalWeightNumberParity * 100 : 0, penalty.PenaltyParityValue, 6);
        }

        [Fact]
        public void QueryResultScoresEveryCandidateAndPicksTheTop()
        {
            ReferenceSourceQueryResult result = new ReferenceSourceQueryResult();
            result.ReferenceFeatureType = ReferenceFeatureType.Nickle;
            MatchedFeature exact = Candidate(Segment("101", "199", "", "MAIN", "ST", "90089"), "123");
            MatchedFeature soundsLike = Candidate(Segment("101", "199", "", "MAINE", "ST", "90089"), "123");
            MatchedFeature relaxed = Candidate(Segment("101", "199", "", "MAIN", "AVE", "90089"), "123");
            result.MatchedFeatureCandidateSet.MatchedFeatures.AddRange(new[] { relaxed, soundsLike, exact });

            result.ScoreAllMatchedFeatures(new ParameterSet { StreetAddress = Input }, Weights());

            Assert.Same(exact, result.GetTopCandidate());
            Assert.Equal(100, result.GetTopCandidateScore());
            Assert.False(result.HasTopCandidateTie());
            Assert.Equal(FeatureMatchTypes.Exact, exact.FeatureMatchTypes);
            Assert.Equal(FeatureMatchTypes.Soundex, soundsLike.FeatureMatchTypes);
            Assert.Equal(FeatureMatchTypes.Relaxed, relaxed.FeatureMatchTypes);
            Assert.True(soundsLike.MatchScore < relaxed.MatchScore && relaxed.MatchScore < 100);
        }

        [Fact]
        public void TiesCountDistinctAddressesOnly()
        {
            ReferenceSourceQueryResult result = new ReferenceSourceQueryResult();
            result.ReferenceFeatureType = ReferenceFeatureType.Nickle;
            MatchedFeature first = Candidate(Segment("101", "199", "", "MAIN", "ST", "90089"), "123");
            MatchedFeature sameAddress = Candidate(Segment("121", "199", "", "MAIN", "ST", "90089"), "123");
            result.MatchedFeatureCandidateSet.MatchedFeatures.AddRange(new[] { first, sameAddress });
            result.ScoreAllMatchedFeatures(new ParameterSet { StreetAddress = Input }, Weights());

            // Two segments of one address are one top candidate; the first in set order is taken.
            Assert.Equal(1, result.NumberOfTopCandidates());
            Assert.Same(first, result.GetTopCandidate());

            // Another ZIP at the same score is a tie.
            StreetAddress noZip = new StreetAddress("123", "", "MAIN", "ST", "", "LOS ANGELES", "CA", "");
            MatchedFeature otherZip = Candidate(Segment("100", "198", "", "MAIN", "ST", "90007"), "123");
            MatchedFeature otherZip2 = Candidate(Segment("100", "198", "", "MAIN", "ST", "90008"), "123");
            ReferenceSourceQueryResult tie = new ReferenceSourceQueryResult { ReferenceFeatureType = ReferenceFeatureType.Nickle };
            tie.MatchedFeatureCandidateSet.MatchedFeatures.AddRange(new[] { otherZip, otherZip2 });
            tie.ScoreAllMatchedFeatures(new ParameterSet { StreetAddress = noZip }, Weights());
            Assert.True(tie.HasTopCandidateTie());
            Assert.Equal(2, tie.NumberOfTopCandidates());
        }

        [Fact]
        public void BlockSizesAverageByStreetAndZip()
        {
            ReferenceSourceQueryResult result = new ReferenceSourceQueryResult { ReferenceFeatureType = ReferenceFeatureType.Nickle };
            result.MatchedFeatureCandidateSet.MatchedFeatures.AddRange(new[]
            {
                Candidate(Segment("100", "200", "", "Main", "ST", "90089"), "123"),
                Candidate(Segment("398", "200", "", "MAIN", "ST", "90089"), "123"),
                Candidate(Segment("1", "1", "", "MAIN", "ST", "90089"), "123"),
            });

            result.CalculateAverageBlockSizes();

            Assert.Equal(149, result.GetAverageBlockSize("main", "90089"));
            Assert.Equal(0, result.GetAverageBlockSize("MAIN", "90007"));
        }
    }
}
