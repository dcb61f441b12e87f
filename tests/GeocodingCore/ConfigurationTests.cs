using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Geocoding.Core.Configurations.FeatureMatchingConfigurations;
using Xunit;

namespace VALREREL.ZenneLor.Tests.GeocodingCore
{
    public class ConfigurationTests
    {
        [Fact]
        public void FeatureMatchingDefaultsAndRelaxedAttributesAsText()
        {
            FeatureMatchingConfiguration configuration = new FeatureMatchingConfiguration();
            configuration.SetDefaults();

            Assert.Equal("PreDirectional,PreQualifier,PreArticle,PostArticle,PostQualifier,Suffix,PostDirectional,City,Zip", configuration.GetRelaxedAttributesAsCSV());
            Assert.Equal(88, configuration.MinimumMatchScore);
            Assert.Equal(10, configuration.AttributeWeightingScheme.MaxBlocksAway);
            Assert.Equal(20, configuration.AttributeWeightingScheme.WeightNumber);
            Assert.Equal(45, configuration.AttributeWeightingScheme.WeightSoundexName);

            // The text form only adds flags; unknown entries are skipped.
            FeatureMatchingConfiguration fresh = new FeatureMatchingConfiguration();
            fresh.SetRelaxedAttributes(" pre , ZIP,bogus,State");
            Assert.Equal(new List<AddressComponents> { AddressComponents.PreDirectional, AddressComponents.Zip, AddressComponents.State }, fresh.GetRelaxedAttributes());
        }
    }
}
