using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces;
using VALREREL.ZenneLor.Common.Geometries;
using VALREREL.ZenneLor.Common.Geometries.Lines;

namespace VALREREL.ZenneLor.Common.GeographicFeatures.Streets
{
    /// <summary>
    /// One side of a street segment: its address parts, house number range and line.
    /// </summary>
    public class NickleStreet : StreetAddress, IStreetAddressableGeographicFeature
    {
        public string StreetId { get; set; }
        public StreetSide StreetSide { get; set; }
        public AddressRange AddressRangeMajor { get; set; }

        /// <summary>
        /// The range of the house-number part of hyphenated numbers, and the range spanning both
        /// sides of the segment, where a source gives them.
        /// </summary>
        public AddressRange AddressRangeHouseNumberRangeMajor { get; set; }
        public AddressRange AddressRangeSuper { get; set; }

        /// <summary>
        /// The segment's line; a PolyLine unless a caller sets another shape.
        /// </summary>
        public Geometry Geometry { get; set; }

        public NickleStreet()
        {
            Geometry = new PolyLine();
        }
    }
}
