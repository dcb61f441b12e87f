using System;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;
using VALREREL.ZenneLor.Common.Utils.Numbers;

namespace VALREREL.ZenneLor.Common.Addresses.AbstractClasses
{
    /// <summary>
    /// Holds the parts every street address has: the street line as given and as parsed, the
    /// last line, the areas around it and an alias street name. Text parts start out null.
    /// </summary>
    [Serializable]
    public abstract class AbstractStreetAddress : IStreetAddressBase
    {
        #region Format

        /// <summary>
        /// None until a standardizer rewrites the parts in a known form.
        /// </summary>
        public AddressFormatType AddressFormatType { get; set; }

        #endregion

        #region Street line

        /// <summary>
        /// The street line as it was given, before parsing.
        /// </summary>
        public string NonParsedStreetAddress { get; set; }

        public string PreDirectional { get; set; }
        public string PreQualifier { get; set; }
        public string PreType { get; set; }
        public string PreArticle { get; set; }
        public string StreetName { get; set; }
        public string PostArticle { get; set; }
        public string PostQualifier { get; set; }
        public string Suffix { get; set; }
        public string PostDirectional { get; set; }
        public string SuiteType { get; set; }
        public string SuiteNumber { get; set; }

        /// <summary>
        /// The street name is digits only, such as "5" in "5 AVE".
        /// </summary>
        public bool NameIsNumber
        {
            get { return NumberUtils.isNumber(StreetName); }
        }

        /// <summary>
        /// The street name is digits with an ordinal suffix, such as "21ST".
        /// </summary>
        public bool NameIsNumericAbbreviation
        {
            get { return NumberUtils.IsNumberAndNumericAbbreviationSuffix(StreetName); }
        }

        /// <summary>
        /// The street name is a number in words, such as "TWENTY FIRST" or "FIFTH".
        /// </summary>
        public bool NameIsNumberWords
        {
            get { return NumberUtils.IsNumberWords(StreetName); }
        }

        #endregion

        #region Last line and areas

        public string City { get; set; }
        public string State { get; set; }
        public string ZIP { get; set; }
        public string ZIPPlus1 { get; set; }
        public string ZIPPlus2 { get; set; }
        public string ZIPPlus3 { get; set; }
        public string ZIPPlus4 { get; set; }
        public string ZIPPlus5 { get; set; }
        public string Country { get; set; }
        public string County { get; set; }
        public string CountySubregion { get; set; }
        public string MinorCivilDivision { get; set; }

        #endregion

        #region Alias street name

        public string AliasFullName { get; set; }
        public string AliasPreDirectional { get; set; }
        public string AliasPreQualifier { get; set; }
        public string AliasPreType { get; set; }
        public string AliasPreArticle { get; set; }
        public string AliasName { get; set; }
        public string AliasPostArticle { get; set; }
        public string AliasPostQualifier { get; set; }
        public string AliasSuffix { get; set; }
        public string AliasPostDirectional { get; set; }
        public string AliasSuiteType { get; set; }
        public string AliasSuiteNumber { get; set; }

        #endregion
    }
}
