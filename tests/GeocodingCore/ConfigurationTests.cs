using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Geocoding.Core.Configurations.FeatureMatchingConfigurations;
using VALREREL.ZenneLor.Geocoding.Core.Configurations.ReferenceDatasets;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure;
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
    
        [Fact]
        public void ReferenceSourcesAsTextAndDynamicSourcesFromAFolder()
        {
            ReferenceDatasetConfiguration configuration = new ReferenceDatasetConfiguration();
            configuration.SetReferenceSources(" Census2010TigerLines, navteq2012 ,unknown");
            Assert.Equal("Navteq2012,Census2010TigerLines", configuration.GetReferenceSourcesString());
            Assert.Equal("NAV12,TL10", configuration.GetReferenceSourcesShortString());

            configuration.SetDefaults();
            Assert.Contains("Census2010States", configuration.GetReferenceSourcesString());

            string folder = Path.Combine(Path.GetTempPath(), "georefconf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                using (StreamWriter writer = new StreamWriter(Path.Combine(folder, "la.georefconf")))
                {
                    new XmlSerializer(typeof(ReferenceDataConfiguration)).Serialize(writer, new ReferenceDataConfiguration { TableBaseName = "la_streets", Description = "LA" });
                }
                File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a configuration");
                configuration.DynamicReferencesFolder = folder;

                List<ReferenceDataConfiguration> dynamic = configuration.GetDynamicReferenceDatasets();

                Assert.Single(dynamic);
                Assert.Equal("la_streets", dynamic[0].TableBaseName);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
}
}
