using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;
using VALREREL.ZenneLor.Common.Geometries;

namespace VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces
{
    /// <summary>
    /// A reference feature found by its address: a street segment or an address point, with its
    /// address parts and its shape.
    /// </summary>
    public interface IStreetAddressableGeographicFeature : IStreetAddressBase
    {
        Geometry Geometry { get; set; }
    }
}
