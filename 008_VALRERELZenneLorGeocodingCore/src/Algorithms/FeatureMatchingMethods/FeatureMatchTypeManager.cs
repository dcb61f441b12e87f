using System;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Geocoders.FeatureMatching;
using VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex;

namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchingMethods
{
    /// <summary>
    /// Tells how a candidate matched the input: Exact when the number, street parts, city, state
    /// and ZIP read the same (case aside, the candidate's blanks matching the input's), Soundex when
    /// the street name differs but sounds the same, Relaxed otherwise.
    /// </summary>
    public class FeatureMatchTypeManager
    {
        public static FeatureMatchTypes GetMatchType(MatchedFeature matchedFeature, StreetAddress inputAddress)
        {
            StreetAddress f = matchedFeature.MatchedFeatureAddress;

            if (!Same(inputAddress.StreetName, f.StreetName))
            {
                return SoundexEncoder.ComputeEncoding(inputAddress.StreetName) == SoundexEncoder.ComputeEncoding(f.StreetName)
                    ? FeatureMatchTypes.Soundex : FeatureMatchTypes.Relaxed;
            }

            bool exact = Same(inputAddress.Number, f.Number)
                && Same(inputAddress.PreDirectional, f.PreDirectional) && Same(inputAddress.PreQualifier, f.PreQualifier)
                && Same(inputAddress.PreType, f.PreType) && Same(inputAddress.PreArticle, f.PreArticle)
                && Same(inputAddress.PostArticle, f.PostArticle) && Same(inputAddress.Suffix, f.Suffix)
                && Same(inputAddress.PostQualifier, f.PostQualifier) && Same(inputAddress.PostDirectional, f.PostDirectional)
                && Same(inputAddress.City, f.City) && Same(inputAddress.State, f.State) && Same(inputAddress.ZIP, f.ZIP);

            return exact ? FeatureMatchTypes.Exact : FeatureMatchTypes.Relaxed;
        }

        private static bool Same(string a, string b)
        {
            return String.Equals((a ?? "").Trim(), (b ?? "").Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
