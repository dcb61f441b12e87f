using VALREREL.ZenneLor.AddressProcessing.Core.AddressNormalization.Implementations;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Factories;
using VALREREL.ZenneLor.Common.Addresses;
using Xunit;

namespace VALREREL.ZenneLor.Tests.AddressProcessing
{
    /// <summary>
    /// The normalizer as the single-address panel (004) and the database runners (008) call it.
    /// </summary>
    public class AddressNormalizerTests
    {
        private static string[] StreetParts(StreetAddress a)
        {
            return Parts.Of(a.Number, a.NumberFractional, a.PreDirectional, a.StreetName, a.Suffix, a.SuiteType, a.SuiteNumber);
        }

        private static string[] LastLine(StreetAddress a)
        {
            return Parts.Of(a.City, a.State, a.ZIP, a.ZIPPlus4);
        }

        [Fact]
        public void From295EachBoxOfThePanelFillsTheSameAddress()
        {
            AddressNormalizer street = new AddressNormalizer(AddressParserType.Hybrid, AddressComponents.StreetLine | AddressComponents.SubBuilding, 2.95, AddressFormatType.NoCommas);

            StreetAddress a = street.Normalize("123 1/2 N Main St Apt 4", new[] { "CA" });
            new AddressNormalizer(AddressParserType.Hybrid, AddressComponents.PostCity, 2.95, AddressFormatType.NoCommas).Normalize(a, "LA", null);
            new AddressNormalizer(AddressParserType.Hybrid, AddressComponents.State, 2.95, AddressFormatType.NoCommas).Normalize(a, "california", null);
            new AddressNormalizer(AddressParserType.Hybrid, AddressComponents.Zip, 2.95, AddressFormatType.NoCommas).Normalize(a, "90089-0255", null);

            Assert.Equal(new[] { "123", "1/2", "N", "MAIN", "ST", "APT", "4" }, StreetParts(a));
            Assert.Equal(new[] { "LOS ANGELES", "CA", "90089", "0255" }, LastLine(a));
            Assert.Equal(AddressFormatType.USPS_PUB_28_TYPE_1, a.AddressFormatType);
        }

        [Fact]
        public void Before295OneCallReadsAllFourBoxesWithTheVersionsParser()
        {
            AddressNormalizer normalizer = new AddressNormalizer(AddressParserType.Regex, 2.6, AddressFormatType.None);

            StreetAddress a = normalizer.NormalizeStreetAddress("123 1/2 N Main St Apt 4", "Los Angeles", "California", "90089-0255");

            Assert.Equal(new[] { "123", "1/2", "N", "MAIN", "ST", "APT", "4" }, StreetParts(a));
            Assert.Equal(new[] { "Los Angeles", "CA", "90089", "0255" }, LastLine(a));
            Assert.Equal(AddressFormatType.USPS_PUB_28_TYPE_1, a.AddressFormatType);
        }

        [Fact]
        public void OneLineAddressesSplitAtTheirCommas()
        {
            AddressNormalizer normalizer = new AddressNormalizer();

            Assert.Equal(new[] { "LOS ANGELES", "CA", "90089", "0255" }, LastLine(normalizer.NormalizeStreetAddress("123 N Main St, Los Angeles CA 90089-0255")));
            Assert.Equal(new[] { "Salt Lake City", "UT", "84101", "" }, LastLine(normalizer.NormalizeStreetAddress("123 N Main St, Salt Lake City, UT 84101")));
            Assert.Equal(new[] { "Salt Lake City", "UT", "", "" }, LastLine(normalizer.NormalizeStreetAddress("123 N Main St, Salt Lake City, Utah")));
            Assert.Equal(new[] { "Salt Lake City", "UT", "84101", "" }, LastLine(normalizer.NormalizeStreetAddress("123 N Main St, Salt Lake City, UT, 84101")));
            StreetAddress streetOnly = normalizer.NormalizeStreetAddress("123 N Main St");
            Assert.Equal(new[] { "123", "", "N", "MAIN", "ST", "", "" }, StreetParts(streetOnly));
            Assert.Equal(new[] { "", "", "", "" }, LastLine(streetOnly));
        }
    }
}
