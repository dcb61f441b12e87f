using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;

namespace VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters
{
    /// <summary>
    /// What a reference source is asked with: the address (and its relaxable form), the
    /// configuration, and for logs the names of the source and method.
    /// </summary>
    public class ParameterSet
    {
        public StreetAddress StreetAddress { get; set; }
        public RelaxableStreetAddress RelaxableStreetAddress { get; set; }
        public StreetAddress AttemptedStreetAddress { get; set; }
        public string SourceStr { get; set; }
        public string MethodStr { get; set; }
        public bool ShouldAllowNearbyMatches { get; set; }
        public GeocoderConfiguration GeocoderConfiguration { get; set; }

        public ParameterSet()
        {
        }

        public ParameterSet(StreetAddress streetAddress, GeocoderConfiguration geocoderConfiguration)
        {
            StreetAddress = streetAddress;
            GeocoderConfiguration = geocoderConfiguration;
        }

        /// <summary>
        /// A copy whose addresses are copies too, so a source can standardize its own; the
        /// configuration is shared.
        /// </summary>
        public ParameterSet Clone()
        {
            ParameterSet ret = (ParameterSet)MemberwiseClone();
            if (StreetAddress != null)
            {
                ret.StreetAddress = StreetAddress.Clone();
            }
            if (RelaxableStreetAddress != null)
            {
                ret.RelaxableStreetAddress = (RelaxableStreetAddress)RelaxableStreetAddress.Clone();
            }
            if (AttemptedStreetAddress != null)
            {
                ret.AttemptedStreetAddress = AttemptedStreetAddress.Clone();
            }
            return ret;
        }
    }
}
