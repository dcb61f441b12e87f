using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Factories;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.AbstractClasses;
using VALREREL.ZenneLor.Common.Addresses;
using Xunit;

namespace VALREREL.ZenneLor.Tests.AddressProcessing
{
    /// <summary>
    /// Each token-based parser version on an address that shows what it reads beyond the version
    /// before it.
    /// </summary>
    public class TokenBasedParserTests
    {
        private static StreetAddress Parse(double version, string street, string city = "Austin", string state = "TX", string zip = "78701")
        {
            return AddressParserManagerFactory.GetAddressParser(AddressParserType.TokenBased, version).ParseStreetAddress(street, city, state, zip);
        }

        [Fact]
        public void Version200SplitsTheStreetLineAndCopiesTheLastLine()
        {
            StreetAddress a = Parse(2.0, "123 n. Main St., Apt 4", "Los Angeles", "california", "90089-0255");

            Assert.Equal(new[] { "123", "N", "MAIN", "ST", "APT", "4" }, Parts.Of(a.Number, a.PreDirectional, a.StreetName, a.Suffix, a.SuiteType, a.SuiteNumber));
            Assert.Equal(new[] { "Los Angeles", "CA", "90089", "0255" }, Parts.Of(a.City, a.State, a.ZIP, a.ZIPPlus4));
        }

        [Fact]
        public void Version210SplitsTheFractionFromTheHouseNumber()
        {
            StreetAddress a = Parse(2.1, "123 1/2 N Main St");

            Assert.Equal(new[] { "123", "1/2", "N", "MAIN", "ST" }, Parts.Of(a.Number, a.NumberFractional, a.PreDirectional, a.StreetName, a.Suffix));
        }

        [Fact]
        public void Version210PutsATrailingUnitNumberAfterANameWithoutSuffixInTheSuite()
        {
            StreetAddress a = Parse(2.1, "123 Main 5");

            Assert.Equal(new[] { "123", "MAIN", "#", "5" }, Parts.Of(a.Number, a.StreetName, a.SuiteType, a.SuiteNumber));
            Assert.Equal("HIGHWAY 9", Parse(2.1, "123 Highway 9").StreetName);
        }

        [Fact]
        public void Version220GivesABareUnitNumberTheNumberSign()
        {
            StreetAddress a = Parse(2.2, "123 Main St 5");

            Assert.Equal(new[] { "MAIN", "ST", "#", "5" }, Parts.Of(a.StreetName, a.Suffix, a.SuiteType, a.SuiteNumber));
        }

        [Fact]
        public void Version230ReadsARuralRouteAndItsBox()
        {
            StreetAddress a = Parse(2.3, "RR 2 Box 45", "Smallville", "KS", "66002");

            Assert.True(a.HasRuralRoute && a.HasRuralRouteBox);
            Assert.Equal(new[] { "RURAL ROUTE", "2", "BOX", "45" }, Parts.Of(a.RuralRouteType, a.RuralRouteNumber, a.RuralRouteBoxType, a.RuralRouteBoxNumber));
            Assert.True(string.IsNullOrEmpty(a.StreetName));
        }

        [Fact]
        public void Version250KeepsALeadingSaintAbbreviatedInTheName()
        {
            StreetAddress a = Parse(2.5, "123 St Louis Ave");

            Assert.Equal(new[] { "ST LOUIS", "AVE" }, Parts.Of(a.StreetName, a.Suffix));
        }

        [Fact]
        public void Version260KeepsALeadingSpanishArticleInTheName()
        {
            StreetAddress a = Parse(2.6, "123 La Cienega Blvd", "Los Angeles", "CA", "90048");

            Assert.Equal(new[] { "LA CIENEGA", "BLVD" }, Parts.Of(a.StreetName, a.Suffix));
        }

        [Fact]
        public void Version293ReadsQualifiersAndTheTypeAroundTheName()
        {
            AbstractTokenBasedAddressParser parser = (AbstractTokenBasedAddressParser)AddressParserManagerFactory.GetAddressParser(AddressParserType.TokenBased, 2.93);

            StreetAddress a = parser.NormalizeAddress("123 Old US Highway 66 Business E", "Flagstaff", "AZ", "86001");

            Assert.Equal(new[] { "123", "OLD", "US HWY", "66", "BUS", "E" }, Parts.Of(a.Number, a.PreQualifier, a.PreType, a.StreetName, a.PostQualifier, a.PostDirectional));
        }

        [Fact]
        public void Version293SplitsTheNumberSignFromAUnitNumber()
        {
            StreetAddress a = Parse(2.93, "4500 W 3rd Ave #12");

            Assert.Equal(new[] { "3RD", "AVE", "#", "12" }, Parts.Of(a.StreetName, a.Suffix, a.SuiteType, a.SuiteNumber));
        }

        [Fact]
        public void Version293ReadsAnArticleInsideTheNameOnce()
        {
            StreetAddress lane = Parse(2.93, "123 Main La");

            Assert.Equal("MAIN DEL MAR", Parse(2.93, "123 Main Del Mar").StreetName);
            Assert.Equal(new[] { "MAIN", "LN" }, Parts.Of(lane.StreetName, lane.Suffix));
        }

        [Fact]
        public void EveryVersionStillReadsTheLastLineWhenTheStreetLineIsEmpty()
        {
            foreach (double version in new[] { 2.0, 2.1, 2.2, 2.3, 2.5, 2.6, 2.93 })
            {
                StreetAddress a = Parse(version, "", "Austin", "texas", "78701-1234");

                Assert.True(string.IsNullOrEmpty(a.StreetName), "version " + version);
                Assert.Equal("AUSTIN", a.City, ignoreCase: true);
                Assert.Equal(new[] { "TX", "78701", "1234" }, Parts.Of(a.State, a.ZIP, a.ZIPPlus4));
            }
        }

        [Fact]
        public void RoutesAndBoxesTheLineDoesNotHoldLeaveTheirFlagsClear()
        {
            foreach (double version in new[] { 2.3, 2.5, 2.6, 2.93 })
            {
                Assert.False(Parse(version, "123 State Route 1").HasRuralRoute);
                Assert.False(Parse(version, "123 Main St HC").HasHighwayContractRoute);
                Assert.True(Parse(version, "PO Box 123").HasPostOfficeBox);
            }
        }

        [Fact]
        public void ANamePreQualifierEndingTheLineIsReadOnce()
        {
            StreetAddress a = Parse(2.2, "123 Main Hwy");

            Assert.Equal("123", a.Number);
            Assert.StartsWith("MAIN", a.StreetName);
        }
    }
}
