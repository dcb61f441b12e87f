using VALREREL.ZenneLor.AddressProcessing.Core.Parsers.AddressParsers.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.Implementations.v2_95;
using VALREREL.ZenneLor.Common.Addresses;
using Xunit;

namespace VALREREL.ZenneLor.Tests.AddressProcessing
{
    /// <summary>
    /// The 2.95 parsers of one group of components: a street name without its number, or parts
    /// of the last line.
    /// </summary>
    public class ComponentParserTests
    {
        private static string[] StreetParts(StreetAddress a)
        {
            return Parts.Of(a.PreQualifier, a.PreType, a.PreArticle, a.StreetName, a.Suffix, a.PostDirectional);
        }

        [Fact]
        public void StreetNameParserSplitsQualifierTypeArticleSuffixAndPostDirectional()
        {
            IAddressParser parser = new AddressParser_PreNamePostSuffixPostDir();

            Assert.Equal(new[] { "OLD", "", "", "MAIN", "ST", "NW" }, StreetParts(parser.Parse("Old Main St NW")));
            Assert.Equal(new[] { "", "CLL", "DE LA", "LUNA", "", "" }, StreetParts(parser.Parse("Calle de la Luna")));
            Assert.Equal(new[] { "", "SH", "", "9", "", "" }, StreetParts(parser.Parse("State Highway 9", new StreetAddress(null, null, null, null, null, null, "TX", null))));
        }

        [Fact]
        public void StreetNameParserKeepsRoute66InTheNameAndNotAsARuralRoute()
        {
            IAddressParser parser = new AddressParser_PreNamePostSuffixPostDir();
            StreetAddress route66 = parser.Parse("Route 66");

            Assert.False(route66.HasRuralRoute);
            Assert.Equal(new[] { "", "RT", "", "66", "", "" }, StreetParts(route66));
            Assert.True(parser.Parse("Route 5").HasRuralRoute);
        }

        [Fact]
        public void NonDirectionalStreetNameParserKeepsTheDirectionalInTheName()
        {
            StreetAddress a = new AddressParser_PreNamePostSuffix_NonDirectional().Parse("US Highway 101 N");

            Assert.Equal(new[] { "", "US HWY", "", "101 N", "", "" }, StreetParts(a));
            Assert.Equal("PACIFIC COAST", new AddressParser_PreNamePostSuffix_NonDirectional().Parse("PCH", new StreetAddress(null, null, null, null, null, null, "CA", null)).StreetName);
        }

        [Fact]
        public void NonDirectionalStreetNameParserReadsAnArticleInsideTheNameOnce()
        {
            Assert.Equal("MAIN DEL MAR", new AddressParser_PreNamePostSuffix_NonDirectional().Parse("Main Del Mar").StreetName);
        }

        [Fact]
        public void NonDirectionalStreetNameParserClearsTheFlagsOfARuralRouteNotAtTheStart()
        {
            StreetAddress a = new AddressParser_PreNamePostSuffix_NonDirectional().Parse("Main St RR 2 Box 5");

            Assert.False(a.HasRuralRoute || a.HasRuralRouteBox);
            Assert.True(new AddressParser_PreNamePostSuffix_NonDirectional().Parse("RR 2 Box 5").HasRuralRouteBox);
        }

        [Fact]
        public void CityStateAndZipParsersStandardizeTheirPart()
        {
            IAddressParser city = new AddressParser_City(), state = new AddressParser_State(), zip = new AddressParser_ZIP();

            Assert.Equal("LOS ANGELES", city.Parse("LA").City);
            Assert.Equal("LA Puente", city.Parse(" LA Puente ").City);
            Assert.Equal("CA", state.Parse("california").State);
            Assert.Null(state.Parse("XX").State);
            Assert.Equal("00501", zip.Parse("501").ZIP);
            StreetAddress plus = zip.Parse("90089-0255");
            Assert.Equal(new[] { "90089", "0255" }, Parts.Of(plus.ZIP, plus.ZIPPlus4));
            Assert.Equal("12", zip.Parse("90089 12").ZIPPlus2);
            Assert.Equal("123", zip.Parse("90089-123").ZIPPlus3);
            Assert.Equal("12345", zip.Parse("90089-12345").ZIPPlus5);
        }

        [Fact]
        public void CityStateParsersFindTheStateFromTheRight()
        {
            StreetAddress cityState = new AddressParser_CityState().Parse("Kansas City, Missouri");
            StreetAddress newYork = new AddressParser_CityState().Parse("New York New York");
            StreetAddress cityStateZip = new AddressParser_CityStateZIP().Parse("Kansas City MO 64101-1234");
            StreetAddress parenthetical = new AddressParser_CityStateZIP().Parse("Springfield (East) IL 62701", new object[] { true });

            Assert.Equal(new[] { "KANSAS CITY", "MO" }, Parts.Of(cityState.City, cityState.State));
            Assert.Equal(new[] { "NEW YORK", "NY" }, Parts.Of(newYork.City, newYork.State));
            Assert.Equal(new[] { "KANSAS CITY", "MO", "64101", "1234" }, Parts.Of(cityStateZip.City, cityStateZip.State, cityStateZip.ZIP, cityStateZip.ZIPPlus4));
            Assert.Equal(new[] { "SPRINGFIELD", "IL", "62701" }, Parts.Of(parenthetical.City, parenthetical.State, parenthetical.ZIP));
        }

        [Fact]
        public void CityStateParserKeepsACityWithoutAStateAsTheCity()
        {
            StreetAddress a = new AddressParser_CityState().Parse("Austin");

            Assert.Equal(new[] { "AUSTIN", "" }, Parts.Of(a.City, a.State));
        }
    }
}
