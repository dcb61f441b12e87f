using VALREREL.ZenneLor.Common.Addresses;

namespace VALREREL.ZenneLor.Common.Core.Addresses.Interfaces
{
    /// <summary>
    /// The address parts that parsers, standardizers and reference data rows read and write without
    /// knowing the concrete address class: street line parts, the last line, the areas around the
    /// address and an alias street name.
    /// </summary>
    public interface IStreetAddressBase
    {
        #region Format

        /// <summary>
        /// The form the parts are written in; a standardizer sets it when it has rewritten them.
        /// </summary>
        AddressFormatType AddressFormatType { get; set; }

        #endregion

        #region Street line

        string PreDirectional { get; set; }
        string PreQualifier { get; set; }
        string PreType { get; set; }
        string PreArticle { get; set; }
        string StreetName { get; set; }
        string PostArticle { get; set; }
        string PostQualifier { get; set; }
        string Suffix { get; set; }
        string PostDirectional { get; set; }
        string SuiteType { get; set; }
        string SuiteNumber { get; set; }

        /// <summary>
        /// True when the street name is a number written in words, such as "TWENTY FIRST".
        /// </summary>
        bool NameIsNumberWords { get; }

        #endregion

        #region Last line and areas

        string State { get; set; }
        string ZIP { get; set; }
        string ZIPPlus1 { get; set; }
        string ZIPPlus2 { get; set; }
        string ZIPPlus3 { get; set; }
        string ZIPPlus4 { get; set; }
        string ZIPPlus5 { get; set; }
        string Country { get; set; }
        string County { get; set; }
        string CountySubregion { get; set; }
        string MinorCivilDivision { get; set; }

        #endregion

        #region Alias street name

        /// <summary>
        /// Another full name of the same street, as read from reference data; the Alias parts below
        /// hold it once parsed.
        /// </summary>
        string AliasFullName { get; set; }
        string AliasPreDirectional { get; set; }
        string AliasPreQualifier { get; set; }
        string AliasPreType { get; set; }
        string AliasPreArticle { get; set; }
        string AliasName { get; set; }
        string AliasPostArticle { get; set; }
        string AliasPostQualifier { get; set; }
        string AliasSuffix { get; set; }
        string AliasPostDirectional { get; set; }
        string AliasSuiteType { get; set; }
        string AliasSuiteNumber { get; set; }

        #endregion
    }
}
