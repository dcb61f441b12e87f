using VALREREL.ZenneLor.Common.Addresses;

namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.MatchScoreResults
{
    /// <summary>
    /// The points one address attribute took off a match score.
    /// </summary>
    public class MatchScorePenaltyResult
    {
        public AddressComponents AddressComponent { get; set; }
        public double PenaltyValue { get; set; }

        public MatchScorePenaltyResult()
        {
        }

        public MatchScorePenaltyResult(AddressComponents addressComponent, double penaltyValue)
        {
            AddressComponent = addressComponent;
            PenaltyValue = penaltyValue;
        }
    }

    /// <summary>
    /// The house number's penalty, split into the part for being outside the range and the part
    /// for being on the other side (parity) of the street; PenaltyValue is their sum.
    /// </summary>
    public class MatchScoreNumberPenaltyResult : MatchScorePenaltyResult
    {
        public double PenaltyRangeValue { get; set; }
        public double PenaltyParityValue { get; set; }

        public MatchScoreNumberPenaltyResult(double penaltyRangeValue, double penaltyParityValue)
            : base(AddressComponents.Number, penaltyRangeValue + penaltyParityValue)
        {
            PenaltyRangeValue = penaltyRangeValue;
            PenaltyParityValue = penaltyParityValue;
        }
    }
}
