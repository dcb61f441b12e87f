using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using VALREREL.ZenneLor.Common.Addresses.AbstractClasses;

namespace VALREREL.ZenneLor.Common.Addresses
{
    /// <summary>
    /// A US street address split into its parts: house number, the street line parts, the unit,
    /// post office box and rural, highway contract and star route parts, and the last line.
    /// Parsers fill it; standardizers, sources and runners read it.
    /// </summary>
    [Serializable]
    public class StreetAddress : AbstractStreetAddress, ICloneable
    {
        #region Fields

        private StreetAddress nonParsedOriginalStreetAddress;

        #endregion

        #region Constructors

        public StreetAddress()
        {
        }

        /// <summary>
        /// An address from its main parts, as a segment's name and last line give them.
        /// </summary>
        public StreetAddress(string number, string preDirectional, string streetName, string suffix, string postDirectional, string city, string state, string zip)
        {
            Number = number;
            PreDirectional = preDirectional;
            StreetName = streetName;
            Suffix = suffix;
            PostDirectional = postDirectional;
            City = city;
            State = state;
            ZIP = zip;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The input as given, before parsing: the street line in NonParsedStreetAddress and the
        /// raw City, State and ZIP. Made on first use; not written by XmlSerializer.
        /// </summary>
        [XmlIgnore]
        public StreetAddress NonParsedOriginalStreetAddress
        {
            get
            {
                if (nonParsedOriginalStreetAddress == null)
                {
                    nonParsedOriginalStreetAddress = new StreetAddress();
                }
                return nonParsedOriginalStreetAddress;
            }
            set { nonParsedOriginalStreetAddress = value; }
        }

        public string Number { get; set; }

        /// <summary>
        /// The fraction after the house number, such as "1/2" in "12 1/2 MAIN ST".
        /// </summary>
        public string NumberFractional { get; set; }

        public string ConsolidatedCity { get; set; }

        /// <summary>
        /// The reference source the address was read from.
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// Another city name and ZIP the same address goes by, as reference records give them.
        /// </summary>
        public string CityAlternate { get; set; }
        public string ZIPAlternate { get; set; }
        public string ZIPPlus1Alternate { get; set; }
        public string ZIPPlus2Alternate { get; set; }
        public string ZIPPlus3Alternate { get; set; }
        public string ZIPPlus4Alternate { get; set; }
        public string ZIPPlus5Alternate { get; set; }

        /// <summary>
        /// Whatever the input had besides the address, kept as given.
        /// </summary>
        public string OtherInformation { get; set; }

        /// <summary>
        /// How long parsing took.
        /// </summary>
        public TimeSpan TimeTaken { get; set; }

        #endregion

        #region Post office box and routes

        /// <summary>
        /// Type and number of a post office box. Parsers also copy a route and its box here
        /// ("RR 2", "BOX 5") so that older readers find them.
        /// </summary>
        public string PostOfficeBoxType { get; set; }
        public string PostOfficeBoxNumber { get; set; }
        public bool HasPostOfficeBox { get; set; }
        public bool HasPostOfficeBoxNumber
        {
            get { return !String.IsNullOrEmpty(PostOfficeBoxNumber); }
        }

        public string RuralRouteType { get; set; }
        public string RuralRouteNumber { get; set; }
        public bool HasRuralRoute { get; set; }
        public bool HasRuralRouteNumber
        {
            get { return !String.IsNullOrEmpty(RuralRouteNumber); }
        }

        public string RuralRouteBoxType { get; set; }
        public string RuralRouteBoxNumber { get; set; }
        public bool HasRuralRouteBox { get; set; }
        public bool HasRuralRouteBoxNumber
        {
            get { return !String.IsNullOrEmpty(RuralRouteBoxNumber); }
        }

        public string HighwayContractRouteType { get; set; }
        public string HighwayContractRouteNumber { get; set; }
        public bool HasHighwayContractRoute { get; set; }
        public bool HasHighwayContractRouteNumber
        {
            get { return !String.IsNullOrEmpty(HighwayContractRouteNumber); }
        }

        public string HighwayContractRouteBoxType { get; set; }
        public string HighwayContractRouteBoxNumber { get; set; }
        public bool HasHighwayContractRouteBox { get; set; }
        public bool HasHighwayContractRouteBoxNumber
        {
            get { return !String.IsNullOrEmpty(HighwayContractRouteBoxNumber); }
        }

        public string StarRouteType { get; set; }
        public string StarRouteNumber { get; set; }
        public bool HasStarRoute { get; set; }
        public bool HasStarRouteNumber
        {
            get { return !String.IsNullOrEmpty(StarRouteNumber); }
        }

        public string StarRouteBoxType { get; set; }
        public string StarRouteBoxNumber { get; set; }
        public bool HasStarRouteBox { get; set; }
        public bool HasStarRouteBoxNumber
        {
            get { return !String.IsNullOrEmpty(StarRouteBoxNumber); }
        }

        #endregion

        #region Copying

        /// <summary>
        /// A full copy, of the same class as this one; the original input parts are copied too.
        /// </summary>
        public virtual StreetAddress Clone()
        {
            StreetAddress ret = (StreetAddress)MemberwiseClone();
            if (nonParsedOriginalStreetAddress != null)
            {
                ret.nonParsedOriginalStreetAddress = nonParsedOriginalStreetAddress.Clone();
            }
            return ret;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Copies every part of source into this address, the original input parts as a copy.
        /// </summary>
        public void CopyFrom(StreetAddress source)
        {
            AddressFormatType = source.AddressFormatType;
            NonParsedStreetAddress = source.NonParsedStreetAddress;
            nonParsedOriginalStreetAddress = source.nonParsedOriginalStreetAddress == null ? null : source.nonParsedOriginalStreetAddress.Clone();

            Number = source.Number;
            NumberFractional = source.NumberFractional;
            PreDirectional = source.PreDirectional;
            PreQualifier = source.PreQualifier;
            PreType = source.PreType;
            PreArticle = source.PreArticle;
            StreetName = source.StreetName;
            PostArticle = source.PostArticle;
            PostQualifier = source.PostQualifier;
            Suffix = source.Suffix;
            PostDirectional = source.PostDirectional;
            SuiteType = source.SuiteType;
            SuiteNumber = source.SuiteNumber;

            PostOfficeBoxType = source.PostOfficeBoxType;
            PostOfficeBoxNumber = source.PostOfficeBoxNumber;
            HasPostOfficeBox = source.HasPostOfficeBox;
            RuralRouteType = source.RuralRouteType;
            RuralRouteNumber = source.RuralRouteNumber;
            HasRuralRoute = source.HasRuralRoute;
            RuralRouteBoxType = source.RuralRouteBoxType;
            RuralRouteBoxNumber = source.RuralRouteBoxNumber;
            HasRuralRouteBox = source.HasRuralRouteBox;
            HighwayContractRouteType = source.HighwayContractRouteType;
            HighwayContractRouteNumber = source.HighwayContractRouteNumber;
            HasHighwayContractRoute = source.HasHighwayContractRoute;
            HighwayContractRouteBoxType = source.HighwayContractRouteBoxType;
            HighwayContractRouteBoxNumber = source.HighwayContractRouteBoxNumber;
            HasHighwayContractRouteBox = source.HasHighwayContractRouteBox;
            StarRouteType = source.StarRouteType;
            StarRouteNumber = source.StarRouteNumber;
            HasStarRoute = source.HasStarRoute;
            StarRouteBoxType = source.StarRouteBoxType;
            StarRouteBoxNumber = source.StarRouteBoxNumber;
            HasStarRouteBox = source.HasStarRouteBox;

            City = source.City;
            ConsolidatedCity = source.ConsolidatedCity;
            State = source.State;
            ZIP = source.ZIP;
            ZIPPlus1 = source.ZIPPlus1;
            ZIPPlus2 = source.ZIPPlus2;
            ZIPPlus3 = source.ZIPPlus3;
            ZIPPlus4 = source.ZIPPlus4;
            ZIPPlus5 = source.ZIPPlus5;
            Source = source.Source;
            CityAlternate = source.CityAlternate;
            ZIPAlternate = source.ZIPAlternate;
            ZIPPlus1Alternate = source.ZIPPlus1Alternate;
            ZIPPlus2Alternate = source.ZIPPlus2Alternate;
            ZIPPlus3Alternate = source.ZIPPlus3Alternate;
            ZIPPlus4Alternate = source.ZIPPlus4Alternate;
            ZIPPlus5Alternate = source.ZIPPlus5Alternate;
            Country = source.Country;
            County = source.County;
            CountySubregion = source.CountySubregion;
            MinorCivilDivision = source.MinorCivilDivision;

            AliasFullName = source.AliasFullName;
            AliasPreDirectional = source.AliasPreDirectional;
            AliasPreQualifier = source.AliasPreQualifier;
            AliasPreType = source.AliasPreType;
            AliasPreArticle = source.AliasPreArticle;
            AliasName = source.AliasName;
            AliasPostArticle = source.AliasPostArticle;
            AliasPostQualifier = source.AliasPostQualifier;
            AliasSuffix = source.AliasSuffix;
            AliasPostDirectional = source.AliasPostDirectional;
            AliasSuiteType = source.AliasSuiteType;
            AliasSuiteNumber = source.AliasSuiteNumber;

            OtherInformation = source.OtherInformation;
            TimeTaken = source.TimeTaken;
        }

        #endregion

        #region Text

        /// <summary>
        /// The delivery line: number, fraction, street parts and unit, then the post office box or
        /// route, each part once, joined by single spaces, e.g. "12 1/2 N MAIN ST APT 4". Empty
        /// when there are no parts.
        /// </summary>
        public string GetStreetAddressPortionAsString()
        {
            return JoinNonEmpty(" ", Number, NumberFractional, PreDirectional, PreQualifier, PreType, PreArticle, StreetName,
                PostArticle, PostQualifier, Suffix, PostDirectional, SuiteType, SuiteNumber, PostOfficeBoxType, PostOfficeBoxNumber);
        }

        /// <summary>
        /// The address on one line: delivery line, city, then state and ZIP (with its +4 when
        /// known), e.g. "12 N MAIN ST, LOS ANGELES, CA 90089-0255".
        /// </summary>
        public override string ToString()
        {
            string zip = ZIP;
            if (!String.IsNullOrEmpty(zip) && !String.IsNullOrEmpty(ZIPPlus4))
            {
                zip += "-" + ZIPPlus4;
            }
            return JoinNonEmpty(", ", GetStreetAddressPortionAsString(), City, JoinNonEmpty(" ", State, zip));
        }

        /// <summary>
        /// Two addresses are equal when they read the same on one line (ToString), case aside.
        /// </summary>
        public override bool Equals(object obj)
        {
            StreetAddress other = obj as StreetAddress;
            return other != null && String.Equals(ToString(), other.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return ToString().ToUpperInvariant().GetHashCode();
        }

        private static string JoinNonEmpty(string separator, params string[] parts)
        {
            List<string> present = new List<string>();
            foreach (string part in parts)
            {
                if (!String.IsNullOrEmpty(part) && part.Trim().Length > 0)
                {
                    present.Add(part.Trim());
                }
            }
            return String.Join(separator, present);
        }

        #endregion
    }
}
