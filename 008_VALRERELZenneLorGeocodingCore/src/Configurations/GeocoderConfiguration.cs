using System;
using VALREREL.ZenneLor.Geocoding.Core.Configurations.FeatureMatchingConfigurations;

namespace VALREREL.ZenneLor.Geocoding.Core.Configurations
{
    /// <summary>
    /// The settings a geocode runs with: the version of its rules and the feature matching
    /// settings.
    /// </summary>
    [Serializable]
    public class GeocoderConfiguration
    {
        public double Version { get; set; }
        public FeatureMatchingConfiguration FeatureMatchingConfiguration { get; set; }

        public GeocoderConfiguration()
        {
            FeatureMatchingConfiguration = new FeatureMatchingConfiguration();
        }
    }
}
