using System;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Addresses.AbstractClasses;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.AbstractClasses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.Directionals;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PrimaryStreetAddresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.SecondaryStreetAddresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardization.Implementations.Databases
{
    /// <summary>
    /// Writes an address the way reference data rows store it (AddressFormatType.forDatabase):
    /// every part stays in a field of its own, as each has a column, and every value is trimmed,
    /// single-spaced and upper case, with directionals, suffix, unit type and state in their
    /// official abbreviations ("Avenue" gives "AVE", "north east" gives "NE", "California" gives
    /// "CA"). A value that is no known directional, suffix, unit type or state is kept as written.
    /// </summary>
    public class DatabaseAddressStandardizer : AbstractAddressStandardizer
    {
        public DatabaseAddressStandardizer()
        {
            this.AddressFormatType = AddressFormatType.forDatabase;
        }

        /// <summary>
        /// Changes the given object directly; City, Number and NumberFractional are standardized
        /// too when the object has them.
        /// </summary>
        public override void StandardizeStreetAddress(IStreetAddressBase output)
        {
            output.AddressFormatType = base.AddressFormatType;

            output.PreDirectional = Abbreviate(output.PreDirectional, DirectionalUtils.getDirectionalOfficialAbbreviation);
            output.PreQualifier = Clean(output.PreQualifier);
            output.PreType = Clean(output.PreType);
            output.PreArticle = Clean(output.PreArticle);
            output.StreetName = Clean(output.StreetName);
            output.PostArticle = Clean(output.PostArticle);
            output.PostQualifier = Clean(output.PostQualifier);
            output.Suffix = Abbreviate(output.Suffix, StreetSuffixUtils.getStreetSuffixOfficialAbbreviation);
            output.PostDirectional = Abbreviate(output.PostDirectional, DirectionalUtils.getDirectionalOfficialAbbreviation);
            output.SuiteType = Abbreviate(output.SuiteType, SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation);
            output.SuiteNumber = Clean(output.SuiteNumber);

            output.State = Abbreviate(output.State, StateUtils.getStateOfficialAbbreviation);
            output.ZIP = Clean(output.ZIP);
            output.ZIPPlus1 = Clean(output.ZIPPlus1);
            output.ZIPPlus2 = Clean(output.ZIPPlus2);
            output.ZIPPlus3 = Clean(output.ZIPPlus3);
            output.ZIPPlus4 = Clean(output.ZIPPlus4);
            output.ZIPPlus5 = Clean(output.ZIPPlus5);
            output.Country = Clean(output.Country);
            output.County = Clean(output.County);
            output.CountySubregion = Clean(output.CountySubregion);
            output.MinorCivilDivision = Clean(output.MinorCivilDivision);

            AbstractStreetAddress abstractStreetAddress = output as AbstractStreetAddress;
            if (abstractStreetAddress != null)
            {
                abstractStreetAddress.City = Clean(abstractStreetAddress.City);
            }

            StreetAddress streetAddress = output as StreetAddress;
            if (streetAddress != null)
            {
                streetAddress.Number = Clean(streetAddress.Number);
                streetAddress.NumberFractional = Clean(streetAddress.NumberFractional);
            }
        }

        /// <summary>
        /// Trimmed, upper case, one blank between words; null stays null.
        /// </summary>
        private static string Clean(string value)
        {
            if (value == null)
            {
                return null;
            }
            string[] words = value.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            return String.Join(" ", words).ToUpperInvariant();
        }

        /// <summary>
        /// The official abbreviation officialAbbreviation gives for the cleaned value, or the
        /// cleaned value when it gives none.
        /// </summary>
        private static string Abbreviate(string value, Func<string, string> officialAbbreviation)
        {
            string cleaned = Clean(value);
            if (String.IsNullOrEmpty(cleaned))
            {
                return cleaned;
            }
            return officialAbbreviation(cleaned) ?? cleaned;
        }
    }
}
