using System;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces;

namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures
{
    /// <summary>
    /// One feature a reference source returned for an address: its ids, the kind of address
    /// component it stands for, and the street segment, address point or area it holds.
    /// </summary>
    public interface IReferenceFeature
    {
        AddressComponents AddressComponent { get; set; }
        string PrimaryId { get; set; }
        string SecondaryId { get; set; }
        IStreetAddressableGeographicFeature StreetAddressableGeographicFeature { get; set; }

        /// <summary>
        /// False when the source's checks (range, blocks away, numeric name) ruled it out.
        /// </summary>
        bool IsValidCandidate { get; set; }

        Exception Exception { get; set; }
        bool ExceptionOccurred { get; set; }
        string Error { get; set; }
    }
}
