using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces;
using VALREREL.ZenneLor.Common.Geometries;
using VALREREL.ZenneLor.Common.Geometries.Lines;
using VALREREL.ZenneLor.Common.Geometries.Points;

namespace VALREREL.ZenneLor.Common.GeographicFeatures.Streets
{
    /// <summary>
    /// A named area a 2005 street segment side lies in (county, county subdivision, place).
    /// </summary>
    public class FIPSArea
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// A street segment of the 2005 census street files: a line with both sides' house number
    /// ranges, ZIPs and areas, and the side chosen as the candidate (StreetSide, FromAddress,
    /// ToAddress, ZIP, Place, CountySubregion, County). Name is the street name.
    /// </summary>
    public class Street : Line, IStreetAddressableGeographicFeature
    {
        #region Segment

        public string Id { get; set; }
        public string Source { get; set; }
        public bool IsReversed { get; set; }
        public string Cfcc { get; set; }
        public string LaneCategoryStr { get; set; }
        public double NumberOfLanes { get; set; }

        #endregion

        #region Both sides

        public string FromAddressHouseNumberMajorLeftStr { get; set; }
        public string ToAddressHouseNumberMajorLeftStr { get; set; }
        public string FromAddressHouseNumberMajorRightStr { get; set; }
        public string ToAddressHouseNumberMajorRightStr { get; set; }
        public string ZIPLeft { get; set; }
        public string ZIPRight { get; set; }
        public string CensusTractLeft { get; set; }
        public string CensusTractRight { get; set; }
        public string CensusBlockLeft { get; set; }
        public string CensusBlockRight { get; set; }
        public FIPSArea FIPSCountyLeft { get; set; }
        public FIPSArea FIPSCountyRight { get; set; }
        public FIPSArea FIPSCountySubLeft { get; set; }
        public FIPSArea FIPSCountySubRight { get; set; }
        public FIPSArea FIPSPlaceLeft { get; set; }
        public FIPSArea FIPSPlaceRight { get; set; }

        #endregion

        #region The candidate side

        public StreetSide StreetSide { get; set; }
        public string FromAddress { get; set; }
        public string ToAddress { get; set; }
        public string Place { get; set; }

        #endregion

        #region Address parts

        public string Name { get; set; }
        public string SoundexName { get; set; }
        public AddressFormatType AddressFormatType { get; set; }
        public string PreDirectional { get; set; }
        public string PreQualifier { get; set; }
        public string PreType { get; set; }
        public string PreArticle { get; set; }
        public string PostArticle { get; set; }
        public string PostQualifier { get; set; }
        public string Suffix { get; set; }
        public string PostDirectional { get; set; }
        public string SuiteType { get; set; }
        public string SuiteNumber { get; set; }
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

        public string StreetName
        {
            get { return Name; }
            set { Name = value; }
        }

        public bool NameIsNumberWords
        {
            get { return new StreetAddress { StreetName = Name }.NameIsNumberWords; }
        }

        /// <summary>
        /// The segment is its own shape.
        /// </summary>
        public Geometry Geometry
        {
            get { return this; }
            set { }
        }

        #endregion

        public Street()
        {
            FIPSCountyLeft = new FIPSArea();
            FIPSCountyRight = new FIPSArea();
            FIPSCountySubLeft = new FIPSArea();
            FIPSCountySubRight = new FIPSArea();
            FIPSPlaceLeft = new FIPSArea();
            FIPSPlaceRight = new FIPSArea();
        }

        public Street(Point from, Point to)
            : this()
        {
            Points.Add(from);
            Points.Add(to);
        }
    }
}
