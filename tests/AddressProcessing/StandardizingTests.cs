using System;
using VALREREL.ZenneLor.AddressProcessing.Core.AddressNormalization.Implementations;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardization.AddressStandardConverters;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardization.Implementations;
using VALREREL.ZenneLor.Common.Addresses;
using Xunit;

namespace VALREREL.ZenneLor.Tests.AddressProcessing
{
    public class StandardizingTests
    {
        private static StreetAddress Parsed(string street)
        {
            return new AddressNormalizer().NormalizeStreetAddress(street, "Los Angeles", "CA", "90012");
        }

        [Fact]
        public void EachFormatFoldsTheNameItsOwnWay()
        {
            StreetAddress highway = Parsed("12 Old US Highway 66 E");

            StreetAddress usps = AddressStandardConverter.Convert(highway, AddressFormatType.USPostalService);
            Assert.Equal("OLD US HWY 66", usps.StreetName);
            Assert.Equal("", usps.PreType);

            StreetAddress tiger = AddressStandardConverter.Convert(highway, AddressFormatType.USCensusTiger);
            Assert.Equal(AddressFormatType.USCensusTiger, tiger.AddressFormatType);
            Assert.Equal("US HWY", tiger.PreType);
            Assert.Equal("OLD", tiger.PreQualifier);
            Assert.Equal("66", tiger.StreetName);

            StreetAddress laCounty = AddressStandardConverter.Convert(highway, AddressFormatType.LACounty);
            Assert.Equal(AddressFormatType.LACounty, laCounty.AddressFormatType);
            Assert.Equal("OLD US HWY 66", laCounty.StreetName);

            Assert.Equal("66", highway.StreetName);
        }

        [Fact]
        public void DatabaseFormAbbreviatesTheWrittenOutParts()
        {
            StreetAddress written = new StreetAddress("  12 ", "north east", "Main  Street", "Avenue", "south", "Los Angeles", "california", "90012");
            written.SuiteType = "suite";

            StreetAddress stored = AddressStandardizerFactory.GetAddressStandardizer(AddressFormatType.forDatabase).StandardizeStreetAddress(written);

            Assert.Equal("12", stored.Number);
            Assert.Equal("NE", stored.PreDirectional);
            Assert.Equal("MAIN STREET", stored.StreetName);
            Assert.Equal("AVE", stored.Suffix);
            Assert.Equal("S", stored.PostDirectional);
            Assert.Equal("STE", stored.SuiteType);
            Assert.Equal("CA", stored.State);
        }

        [Fact]
        public void LayoutFormatsPassTheAddressThroughAndUnknownInputIsRefused()
        {
            StreetAddress parsed = Parsed("123 N Main St");

            StreetAddress asStored = AddressStandardConverter.Convert(parsed, AddressFormatType.StreetCommaCityCommaState);
            Assert.Equal("MAIN", asStored.StreetName);
            Assert.Equal("N", asStored.PreDirectional);

            Assert.Throws<Exception>(() => AddressStandardConverter.Convert(new StreetAddress(), AddressFormatType.USPostalService));
        }
    }
}
