using System;
using System.Xml.Serialization;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces;

namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures.Implementations
{
    /// <summary>
    /// A feature with one address or none: a parcel, an address point or an area such as a state or place.
    /// </summary>
    public class PennyReferenceFeature : IReferenceFeature
    {
        public AddressComponents AddressComponent { get; set; }
        public string PrimaryId { get; set; }
        public string SecondaryId { get; set; }
        public IStreetAddressableGeographicFeature StreetAddressableGeographicFeature { get; set; }
        public bool IsValidCandidate { get; set; }

        [XmlIgnore]
        public Exception Exception { get; set; }
        public bool ExceptionOccurred { get; set; }
        public string Error { get; set; }
    }
}
