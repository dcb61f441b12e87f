using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using VALREREL.ZenneLor.AddressProcessing.Core.Configurations;
using VALREREL.ZenneLor.AddressProcessing.Core.Configurations.AddressParserConfigurations;
using VALREREL.ZenneLor.Common.Addresses;
using Xunit;

namespace VALREREL.ZenneLor.Tests.AddressProcessing
{
    public class ConfigurationTests
    {
        [Fact]
        public void ConfigurationSavedToXmlLoadsBackEqual()
        {
            AddressProcessingConfiguration configuration = new AddressProcessingConfiguration();
            configuration.SetDefaults();
            configuration.ServerConfiguration.ApiKey = "key-1";
            configuration.ServerConfiguration.LocalServerPath = "srv";
            configuration.AddressParserConfiguration.AddressParserVersion = 2.6;
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");

            configuration.SaveToFile(path);
            AddressProcessingConfiguration read = AddressProcessingConfiguration.LoadFromFile(path, false);

            Assert.Equal("key-1", read.ServerConfiguration.ApiKey);
            Assert.Equal("srv", read.ServerConfiguration.LocalServerPath);
            Assert.Equal(2.6, read.AddressParserConfiguration.AddressParserVersion);
            Assert.Equal(configuration.AddressParserConfiguration.GetAddressComponents(), read.AddressParserConfiguration.GetAddressComponents());
            File.Delete(path);

            Assert.NotNull(AddressProcessingConfiguration.LoadFromFile(path, true).ServerConfiguration);
            Assert.Throws<Exception>(() => AddressProcessingConfiguration.LoadFromFile(path, false));
        }

        [Fact]
        public void AddressComponentsTableAndNamesGiveTheComponents()
        {
            DataTable all = AddressParserConfiguration.BuildDefaultAddressComponetsDataTable(true);
            DataTable none = AddressParserConfiguration.BuildDefaultAddressComponetsDataTable(false);

            AddressComponents selected = AddressParserConfiguration.GetAddressComponentsFromDataTable(all);
            Assert.Equal(AddressComponents.Number | AddressComponents.StreetName | AddressComponents.City | AddressComponents.Zip, selected & (AddressComponents.Number | AddressComponents.StreetName | AddressComponents.City | AddressComponents.Zip));
            Assert.Equal(AddressComponents.NotSet, AddressParserConfiguration.GetAddressComponentsFromDataTable(none));
            Assert.Equal(AddressComponents.City | AddressComponents.ZIPPlus2, AddressParserConfiguration.BuildAddressComponentsFromStringList(new List<string> { "City", "ZipPlus2" }));
            Assert.Throws<Exception>(() => AddressParserConfiguration.BuildAddressComponentsFromStringList(new List<string> { "County" }));
        }
    }
}
