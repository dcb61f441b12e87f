using System;

namespace VALREREL.ZenneLor.Geocoding.Core.Configurations.OutputHierarchyConfigurations
{
    /// <summary>
    /// How the output geocode is chosen among those of several sources.
    /// </summary>
    [Serializable]
    public class OutputHierarchyConfiguration
    {
        /// <summary>
        /// Sent to the remote service, which then ranks single-feature matches by the area of the
        /// feature (its uncertainty) instead of by the feature class hierarchy.
        /// </summary>
        public bool ShouldUseUncertaintyMethodSingleFeatureArea { get; set; }

        public void SetDefaults()
        {
            ShouldUseUncertaintyMethodSingleFeatureArea = false;
        }
    }
}
