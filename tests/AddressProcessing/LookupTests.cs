using System;
using System.Linq;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.Directionals;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PrimaryStreetAddresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.SecondaryStreetAddresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.Common.Utils.Numbers;
using Xunit;

namespace VALREREL.ZenneLor.Tests.AddressProcessing
{
    /// <summary>
    /// The word tables the parsers read tokens through.
    /// </summary>
    public class LookupTests
    {
        [Fact]
        public void StreetSuffixesGiveTheirPublication28Forms()
        {
            Assert.True(StreetSuffixUtils.isStreetSuffix(" ave. "));
            Assert.False(StreetSuffixUtils.isStreetSuffix("MAIN"));
            Assert.Equal("BLVD", StreetSuffixUtils.getStreetSuffixOfficialAbbreviation("Boulevard"));
            Assert.Equal("CIRCLE", StreetSuffixUtils.getStreetSuffixOfficialName("CIR"));
            Assert.Equal("SPURS", StreetSuffixUtils.getStreetSuffixOfficialName("SPURS"));
            Assert.Null(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation("MAIN"));

            string[] tokens = { "123", "PARK", "AVENUE", "N" };
            Assert.Equal(1, StreetSuffixUtils.GetStreetSuffixIndex(0, tokens));
            Assert.Equal(2, StreetSuffixUtils.GetStreetSuffixIndex(2, tokens));
            Assert.Equal(-1, StreetSuffixUtils.GetStreetSuffixIndex(3, tokens));
            Assert.Equal("AVE", StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(2, tokens));
        }

        [Fact]
        public void PrimaryAddressNumberIsTheFirstRunOfNumbers()
        {
            Assert.Equal("57 1/43", PrimaryAddressNumberUtils.getPrimaryAddressNumberFromCompleteStreetAddress("57 1/43 Sample Terrace #3"));
            Assert.Equal("123", PrimaryAddressNumberUtils.getPrimaryAddressNumberFromCompleteStreetAddress("123 Route 66"));
        }

        [Fact]
        public void DirectionalsGiveTheirOfficialAbbreviation()
        {
            Assert.Equal("NE", DirectionalUtils.getDirectionalOfficialAbbreviation("north east"));
            Assert.Equal("N", DirectionalUtils.getDirectionalOfficialAbbreviation("n."));
            Assert.Equal("SW", DirectionalUtils.getDirectionalOfficialAbbreviation("Southwest"));
            Assert.False(DirectionalUtils.isDirectional("MAIN"));
            Assert.Null(DirectionalUtils.getDirectionalOfficialAbbreviation("NORTHERN"));
            Directional south = DirectionalUtils.getDirectionalFromstringOrNull("so");
            Assert.Equal(new[] { "SOUTH", "S" }, new[] { south.OfficialFullName, south.OfficialAbbreviation });
        }

        [Fact]
        public void StatesGiveTheirUspsAbbreviation()
        {
            Assert.Equal("NY", StateUtils.getStateOfficialAbbreviation("new  york"));
            Assert.Equal("DC", StateUtils.getStateOfficialAbbreviation("D.C."));
            Assert.False(StateUtils.isState("MAIN"));
            Assert.Equal("CALIFORNIA", StateUtils.getStateFromstringOrNull("Calif").OfficialFullName);
            Assert.True(StateUtils.containsState("FORT WAYNE IN 46802"));
            Assert.False(StateUtils.containsState("SPRINGFIELD 62701"));

            string[] keys = StateUtils.STATE_SYNS.Select(s => s.Key).ToArray();
            Assert.Contains("CA", keys);
            Assert.All(keys, k => Assert.Matches("^[A-Z]{2}$", k));
            Assert.Equal(keys.Length, keys.Distinct().Count());
        }

        [Fact]
        public void UnitDesignatorsGiveTheirAbbreviationAndSplitTheLine()
        {
            Assert.Equal("STE", SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation("Suite"));
            Assert.Equal("#", SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation("NO"));
            Assert.False(SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator("MAIN"));

            Assert.Equal(new[] { "123 MAIN ST", "APT 4" }, SecondaryAddressUnitDesignatorUtils.splitPrimaryAndSecondayAddress("123  MAIN ST APT 4"));
            Assert.Equal(new[] { "123 MAIN ST", "#12" }, SecondaryAddressUnitDesignatorUtils.splitPrimaryAndSecondayAddress("123 MAIN ST #12"));
            Assert.Equal(new[] { "123 MAIN ST", "REAR" }, SecondaryAddressUnitDesignatorUtils.splitPrimaryAndSecondayAddress("123 MAIN ST REAR"));
            Assert.Equal(new[] { "123 LOT ST" }, SecondaryAddressUnitDesignatorUtils.splitPrimaryAndSecondayAddress("123 LOT ST"));
        }

        [Fact]
        public void ASecondaryUnitTakesOnlyItsNumberFromTheLine()
        {
            Assert.Equal("4", new SecondaryStreetAddress("123 MAIN ST APT 4").SecondaryAddressUnit.SecondaryAddressUnitNumber.Value);
            Assert.Equal("12", new SecondaryAddressUnit("123 MAIN ST #12").SecondaryAddressUnitNumber.Value);
            Assert.Equal("100", new SecondaryAddressUnit("STE 100").SecondaryAddressUnitNumber.Value);
            Assert.Null(new SecondaryAddressUnit("123 MAIN ST REAR").SecondaryAddressUnitNumber.Value);
        }

        [Fact]
        public void NumberWordsAndNumeralsConvertBothWays()
        {
            Assert.Equal("21ST", NumberUtils.WordsToNumericAbbreviation("TWENTY FIRST"));
            Assert.Equal("112th", NumberUtils.WordsToNumericAbbreviation("one hundred and twelfth"));
            Assert.Equal(22, NumberUtils.WordsToInteger("TWENTYSECOND"));
            Assert.Throws<FormatException>(() => NumberUtils.WordsToInteger("MAIN"));
            Assert.Equal("TWENTY FIRST", NumberUtils.IntegerToWords("21ST", true));
            Assert.Equal("ONE HUNDRED TWELVE", NumberUtils.IntegerToWords("112", false));
            Assert.Equal(new[] { "ST", "TH", "ND" }, new[] { 1, 11, 22 }.Select(NumberUtils.getNumericAbbreviationSuffixForNumber).ToArray());

            Assert.True(NumberUtils.isFraction("12-1/2"));
            Assert.False(NumberUtils.isFraction("12-1/2", false));
            Assert.True(NumberUtils.isAnyTypeOfNumber("130-134"));
            Assert.False(NumberUtils.isAnyTypeOfNumber("12A"));
        }
    }
}
