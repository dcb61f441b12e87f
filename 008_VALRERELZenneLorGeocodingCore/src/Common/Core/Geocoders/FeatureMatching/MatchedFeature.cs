using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchingMethods;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.MatchScoreResults;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;

namespace VALREREL.ZenneLor.Common.Core.Geocoders.FeatureMatching
{
    /// <summary>
    /// A candidate: a reference feature, the input address it was found for (MatchedAddress),
    /// the feature's own address (MatchedFeatureAddress), and its score and match type once
    /// scored.
    /// </summary>
    public class MatchedFeature
    {
        public IReferenceFeature MatchedReferenceFeature { get; set; }
        public RelaxableStreetAddress MatchedAddress { get; set; }
        public StreetAddress MatchedFeatureAddress { get; set; }

        public double MatchScore { get; set; }
        public MatchScoreResult MatchScoreResult { get; set; }
        public FeatureMatchTypes FeatureMatchTypes { get; set; }
        public bool Valid { get; set; }

        public string PrimaryIdField { get; set; }
        public string PrimaryIdValue { get; set; }
        public string SecondaryIdField { get; set; }
        public string SecondaryIdValue { get; set; }

        public DateTime MatchScoreStartTimer { get; set; }
        public DateTime MatchScoreEndTimer { get; set; }
        public DateTime MatchTypeStartTimer { get; set; }
        public DateTime MatchTypeEndTimer { get; set; }

        [XmlIgnore]
        public Exception Exception { get; set; }
        public bool ExceptionOccurred { get; set; }
        public string Error { get; set; }

        public MatchedFeature()
        {
            MatchedFeatureAddress = new StreetAddress();
            FeatureMatchTypes = FeatureMatchTypes.Unknown;
        }
    }

    /// <summary>
    /// The candidates one query found.
    /// </summary>
    public class MatchedFeatureCandidateSet
    {
        public List<MatchedFeature> MatchedFeatures { get; set; }

        public MatchedFeatureCandidateSet()
        {
            MatchedFeatures = new List<MatchedFeature>();
        }
    }
}
