using System;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces;
using VALREREL.ZenneLor.Common.Geometries;
using VALREREL.ZenneLor.Common.Geometries.Points;

namespace VALREREL.ZenneLor.Common.GeographicFeatures.AddressPoints
{
    /// <summary>
    /// One address point, such as a parcel centre: its address parts and point.
    /// </summary>
    public class PennyAddressPoint : StreetAddress, IStreetAddressableGeographicFeature
    {
        public string StreetId { get; set; }

        /// <summary>
        /// The address's point; a Point unless a caller sets another shape.
        /// </summary>
        public Geometry Geometry { get; set; }

        /// <summary>
        /// What went wrong reading the point, if anything.
        /// </summary>
        public string Error { get; set; }
        public Exception Exception { get; set; }
        public bool ExceptionOccurred { get; set; }

        public PennyAddressPoint()
        {
            Geometry = new Point();
        }
    }
}
