using System;
using System.Xml.Serialization;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces;

namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures.Implementations
{
    /// <summary>
    /// A street segment (or one side of it) with an address range.
    /// </summary>
    public class NickleReferenceFeature : IReferenceFeature
    {
        public AddressComponents AddressComponent { get; set; }
        public string PrimaryId { get; set; }
        public string SecondaryId { get; set; }
        public IStreetAddressableGeographicFeature StreetAddressableGeographicFeature { get; set; }
        public bool IsValidCandidate { get; set; }

        /// <summary>
        /// The segment under the name the 2005 sources use for it.
        /// </summary>
        public IStreetAddressableGeographicFeature Geometry
        {
            get { return StreetAddressableGeographicFeature; }
            set { StreetAddressableGeographicFeature = value; }
        }

        [XmlIgnore]
        public Exception Exception { get; set; }
        public bool ExceptionOccurred { get; set; }
        public string Error { get; set; }
    }
}
