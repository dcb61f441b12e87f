using System;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Factories;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.Implementations;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.Implementations.v2_95;
using VALREREL.ZenneLor.Common.Addresses;
using Xunit;

namespace VALREREL.ZenneLor.Tests.AddressProcessing
{
    public class ParserChoiceTests
    {
        [Fact]
        public void EveryParserTypeCallersNameIsServedByTheTokenBasedParsers()
        {
            AddressParserType[] types = { AddressParserType.TokenBased, AddressParserType.Default, AddressParserType.standard, AddressParserType.VALREREL, AddressParserType.Hybrid,
                AddressParserType.Regex, AddressParserType.RegularExpression, AddressParserType.Shapefile, AddressParserType.Dime_Left };

            foreach (AddressParserType type in types)
            {
                IAddressParserManager manager = AddressParserManagerFactory.GetAddressParserManager(type);
                Assert.IsType<TokenBasedAddressParserManager>(manager);
                Assert.Equal(2.95, manager.LatestVersion);
                Assert.IsType<TokenBasedAddressParser_V_02_60>(AddressParserManagerFactory.GetAddressParser(type, 2.6));
                Assert.IsType<AddressParser_ZIP>(AddressParserManagerFactory.GetAddressParser(type, AddressComponents.Zip, 2.95));
            }
            Assert.Throws<Exception>(() => AddressParserManagerFactory.GetAddressParserManager((AddressParserType)99));
        }

        [Fact]
        public void AVersionGetsTheNewestWholeLineParserAtOrBelowIt()
        {
            IAddressParserManager manager = new TokenBasedAddressParserManager();

            Assert.IsType<TokenBasedAddressParser_V_02_00>(manager.GetAddressParser(1.5));
            Assert.IsType<TokenBasedAddressParser_V_02_10>(manager.GetAddressParser(2.15));
            Assert.IsType<TokenBasedAddressParser_V_02_20>(manager.GetAddressParser(2.2));
            Assert.IsType<TokenBasedAddressParser_V_02_30>(manager.GetAddressParser(2.4));
            Assert.IsType<TokenBasedAddressParser_V_02_50>(manager.GetAddressParser(2.5));
            Assert.IsType<TokenBasedAddressParser_V_02_60>(manager.GetAddressParser(2.9));
            Assert.IsType<TokenBasedAddressParser_V_02_93>(manager.GetAddressParser(2.93));
            Assert.IsType<TokenBasedAddressParser_V_02_93>(manager.GetAddressParser(2.95));
        }

        [Fact]
        public void FromVersion295TheComponentsChooseTheParser()
        {
            IAddressParserManager manager = new TokenBasedAddressParserManager();

            Assert.IsType<TokenBasedAddressParser_V_02_93>(manager.GetAddressParser(AddressComponents.StreetLine | AddressComponents.SubBuilding, 2.95));
            Assert.IsType<AddressParser_PreNamePostSuffixPostDir>(manager.GetAddressParser(AddressComponents.StreetName | AddressComponents.Suffix | AddressComponents.PostDirectional, 2.95));
            Assert.IsType<AddressParser_PreNamePostSuffix_NonDirectional>(manager.GetAddressParser(AddressComponents.PreType | AddressComponents.StreetName | AddressComponents.Suffix));
            Assert.IsType<AddressParser_CityStateZIP>(manager.GetAddressParser(AddressComponents.City | AddressComponents.State | AddressComponents.ZipPlus4, 2.95));
            Assert.IsType<AddressParser_CityState>(manager.GetAddressParser(AddressComponents.PostCity | AddressComponents.State, 2.95));
            Assert.IsType<AddressParser_CityState>(manager.GetAddressParser(AddressComponents.StateCity, 2.95));
            Assert.IsType<AddressParser_City>(manager.GetAddressParser(AddressComponents.PostCity, 2.95));
            Assert.IsType<AddressParser_State>(manager.GetAddressParser(AddressComponents.State, 2.95));
            Assert.IsType<AddressParser_ZIP>(manager.GetAddressParser(AddressComponents.Zip | AddressComponents.ZipPlus4, 2.95));
            Assert.IsType<TokenBasedAddressParser_V_02_93>(manager.GetAddressParser(AddressComponents.NotSet, 2.95));
            Assert.IsType<TokenBasedAddressParser_V_02_60>(manager.GetAddressParser(AddressComponents.City, 2.6));
        }
    }
}
