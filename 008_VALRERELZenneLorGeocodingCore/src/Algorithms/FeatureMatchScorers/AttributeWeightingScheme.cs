using System;

namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers
{
    /// <summary>
    /// The weight of each address attribute in a match score. A scorer takes off at most an
    /// attribute's proportional weight (its weight over the sum of all weights, times 100) when
    /// the attribute does not match, so a candidate that matches everything scores 100.
    /// </summary>
    [Serializable]
    public class AttributeWeightingScheme
    {
        #region Properties

        public double WeightNumber { get; set; }
        public double WeightNumberParity { get; set; }
        public double WeightPreDirectional { get; set; }
        public double WeightPreQualifier { get; set; }
        public double WeightPreType { get; set; }
        public double WeightPreArticle { get; set; }
        public double WeightName { get; set; }
        public double WeightPostArticle { get; set; }
        public double WeightSuffix { get; set; }
        public double WeightPostQualifier { get; set; }
        public double WeightPostDirectional { get; set; }
        public double WeightCity { get; set; }
        public double WeightState { get; set; }
        public double WeightZip { get; set; }
        public double WeightSoundexName { get; set; }
        public double WeightSoundexCity { get; set; }

        /// <summary>
        /// How many blocks from its segment a house number may be and still count as nearby.
        /// </summary>
        public double MaxBlocksAway { get; set; }

        /// <summary>
        /// The sum of all weights.
        /// </summary>
        public double TotalWeight
        {
            get
            {
                return WeightNumber + WeightNumberParity + WeightPreDirectional + WeightPreQualifier + WeightPreType + WeightPreArticle
                    + WeightName + WeightPostArticle + WeightSuffix + WeightPostQualifier + WeightPostDirectional
                    + WeightCity + WeightState + WeightZip + WeightSoundexName + WeightSoundexCity;
            }
        }

        public double ProportionalWeightNumber { get { return Proportion(WeightNumber); } }
        public double ProportionalWeightNumberParity { get { return Proportion(WeightNumberParity); } }
        public double ProportionalWeightPreDirectional { get { return Proportion(WeightPreDirectional); } }
        public double ProportionalWeightPreQualifier { get { return Proportion(WeightPreQualifier); } }
        public double ProportionalWeightPreType { get { return Proportion(WeightPreType); } }
        public double ProportionalWeightPreArticle { get { return Proportion(WeightPreArticle); } }
        public double ProportionalWeightName { get { return Proportion(WeightName); } }
        public double ProportionalWeightPostArticle { get { return Proportion(WeightPostArticle); } }
        public double ProportionalWeightSuffix { get { return Proportion(WeightSuffix); } }
        public double ProportionalWeightPostQualifier { get { return Proportion(WeightPostQualifier); } }
        public double ProportionalWeightPostDirectional { get { return Proportion(WeightPostDirectional); } }
        public double ProportionalWeightCity { get { return Proportion(WeightCity); } }
        public double ProportionalWeightState { get { return Proportion(WeightState); } }
        public double ProportionalWeightZip { get { return Proportion(WeightZip); } }
        public double ProportionalWeightSoundexName { get { return Proportion(WeightSoundexName); } }
        public double ProportionalWeightSoundexCity { get { return Proportion(WeightSoundexCity); } }

        #endregion

        #region Constructors

        public AttributeWeightingScheme()
        {
        }

        /// <summary>
        /// The weights in the order FeatureMatchingConfiguration gives them; the number parity and
        /// pre-type weights start at zero.
        /// </summary>
        public AttributeWeightingScheme(double number, double preDirectional, double preQualifier, double preArticle, double name,
            double postArticle, double suffix, double postQualifier, double postDirectional, double city, double state, double zip,
            double soundexName, double soundexCity)
        {
            WeightNumber = number;
            WeightPreDirectional = preDirectional;
            WeightPreQualifier = preQualifier;
            WeightPreArticle = preArticle;
            WeightName = name;
            WeightPostArticle = postArticle;
            WeightSuffix = suffix;
            WeightPostQualifier = postQualifier;
            WeightPostDirectional = postDirectional;
            WeightCity = city;
            WeightState = state;
            WeightZip = zip;
            WeightSoundexName = soundexName;
            WeightSoundexCity = soundexCity;
        }

        #endregion

        private double Proportion(double weight)
        {
            double total = TotalWeight;
            return total > 0 ? weight / total : 0;
        }
    }
}
