using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.CommonNameSubstitutions;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.MatchableAddressComponents;
using Xunit;

namespace VALREREL.ZenneLor.Tests.AddressProcessing
{
    public class MatcherTests
    {
        private static string[] Tokens(string line)
        {
            return line.Split(' ');
        }

        [Fact]
        public void MultiTokenMatchersTakeTheLongestTermStartingAtThePosition()
        {
            string[] stars = Tokens("AVENUE OF THE STARS");
            MatchableAddressComponent avenue = new PreTypeMatcher().GetLongestMatchWithName(0, stars);
            Assert.Equal(new object[] { "AVE", 1, "OF" }, new object[] { avenue.OfficialAbbreviation, avenue.NumberOfMatchTokens, avenue.Name });
            Assert.False(new PreTypeMatcher().HasMatchStartingAt(1, stars));

            string[] business = Tokens("MAIN ST BUSINESS");
            Assert.Equal("BUS", new PostQualifierMatcher().GetLongestMatch(2, business).OfficialAbbreviation);
            Assert.Null(new PostQualifierMatcher().GetLongestMatch(0, business));

            MatchableAddressComponent king = new CommonNameSubstitutionMatcher().GetLongestMatch(0, Tokens("M L K JR BLVD"));
            Assert.Equal(new object[] { "MARTIN LUTHER KING", 4 }, new object[] { king.OfficialFullName, king.NumberOfMatchTokens });
            Assert.Null(new CommonNameSubstitutionMatcher().GetLongestMatch(0, Tokens("MAIN ST")));

            NamePreQualifier county = (NamePreQualifier)new NamePreQualifierMatcher(true, "TX").GetLongestMatchWithName(0, Tokens("COUNTY ROAD 5 N"));
            Assert.Equal(new object[] { "5", 2, 3 }, new object[] { county.Name, county.NumberOfMatchTokens, county.NumberOfTokensIncludingName });
            Assert.Null(new NamePreQualifierMatcher(true, "TX").GetLongestMatchWithName(0, Tokens("MAIN ST")));
        }

        [Fact]
        public void CommonNameSubstitutionTakesTheSeparatedInitialsWithoutJr()
        {
            MatchableAddressComponent king = new CommonNameSubstitutionMatcher().GetLongestMatch(0, Tokens("M L K BLVD"));
            Assert.Equal(new object[] { "MARTIN LUTHER KING", 3 }, new object[] { king.OfficialFullName, king.NumberOfMatchTokens });
        }

        [Fact]
        public void BoxMatchersTakeTheBoxOrRouteWithItsNumber()
        {
            PostOfficeBox box = PostOfficeBoxMatcher.GetPostOfficeBoxWithNumber(Tokens("P O BOX 123"));
            Assert.Equal(new object[] { "PO BOX", "123", 4 }, new object[] { box.OfficialAbbreviation, box.PostOfficeBoxNumber, box.NumberOfTokens });

            RuralRoute rural = RuralRouteMatcher.GetRuralRouteWithNumber(Tokens("RR 2 BOX 45"));
            RuralRouteBox ruralBox = RuralRouteBoxMatcher.GetRuralRouteBoxWithNumber(Tokens("BOX 45"));
            Assert.Equal(new[] { "RURAL ROUTE", "2", "BOX", "45" }, new[] { rural.OfficialAbbreviation, rural.RuralRouteNumber, ruralBox.OfficialAbbreviation, ruralBox.RuralRouteBoxNumber });

            HighwayContractRoute contract = HighwayContractRouteMatcher.GetHighwayContractRouteWithNumber(Tokens("HC RTE 3 BOX 12"));
            HighwayContractRouteBox contractBox = HighwayContractRouteBoxMatcher.GetHighwayContractRouteBoxWithNumber(Tokens("BOX 12"));
            Assert.Equal(new[] { "HIGHWAY CONTRACT ROUTE", "3", "BOX", "12" }, new[] { contract.OfficialAbbreviation, contract.HighwayContractRouteNumber, contractBox.OfficialAbbreviation, contractBox.HighwayContractRouteBoxNumber });

            StarRoute star = StarRouteMatcher.GetStarRouteWithNumber(Tokens("STAR ROUTE 2 BOX 7"));
            StarRouteBox starBox = StarRouteBoxMatcher.GetStarRouteBoxWithNumber(Tokens("BOX 7"));
            Assert.Equal(new[] { "STAR ROUTE", "2", "BOX", "7" }, new[] { star.OfficialAbbreviation, star.StarRouteNumber, starBox.OfficialAbbreviation, starBox.StarRouteBoxNumber });

            string[] street = Tokens("123 MAIN ST");
            Assert.Null(PostOfficeBoxMatcher.GetPostOfficeBoxWithNumber(street));
            Assert.Null(RuralRouteMatcher.GetRuralRouteWithNumber(street));
            Assert.Null(RuralRouteBoxMatcher.GetRuralRouteBoxWithNumber(street));
            Assert.Null(HighwayContractRouteMatcher.GetHighwayContractRouteWithNumber(street));
            Assert.Null(HighwayContractRouteBoxMatcher.GetHighwayContractRouteBoxWithNumber(street));
            Assert.Null(StarRouteMatcher.GetStarRouteWithNumber(street));
            Assert.Null(StarRouteBoxMatcher.GetStarRouteBoxWithNumber(street));
        }

        [Fact]
        public void BoxMatchersPassOverTheEmptyTokenOfADoubleSpace()
        {
            Assert.Equal("12", HighwayContractRouteBoxMatcher.GetHighwayContractRouteBoxWithNumber("BOX  12").HighwayContractRouteBoxNumber);
            Assert.Equal("3", HighwayContractRouteMatcher.GetHighwayContractRouteWithNumber("HC  3").HighwayContractRouteNumber);
            Assert.Equal("2", RuralRouteMatcher.GetRuralRouteWithNumber("RR  2").RuralRouteNumber);
            Assert.Equal("45", RuralRouteBoxMatcher.GetRuralRouteBoxWithNumber("BOX  45").RuralRouteBoxNumber);
            Assert.Equal("7", StarRouteBoxMatcher.GetStarRouteBoxWithNumber("BOX  7").StarRouteBoxNumber);
            Assert.Equal("123", PostOfficeBoxMatcher.GetPostOfficeBoxWithNumber("PO BOX  123").PostOfficeBoxNumber);
        }
    }
}
