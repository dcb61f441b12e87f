using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Geocoders.FeatureMatching;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;

namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.AbstractClasses.LineSources.TigerLineSources
{
    /// <summary>
    /// Base for the street segment sources: each candidate is one side of a segment with a house
    /// number range, matched at the input's house number. Counts its point look-ups (Read) and
    /// whether they found rows (Hit) or not (Miss).
    /// </summary>
    public abstract class AbstractTigerLineSource : AbstractSoundexFeatureSource
    {
        public int Reads { get; set; }
        public int Hits { get; set; }
        public int Misses { get; set; }

        protected AbstractTigerLineSource(DataProviderType providerType, DatabaseType databaseType, string connectionString)
            : base(providerType, databaseType, connectionString)
        {
        }

        public void Read()
        {
            Reads++;
        }

        public void Hit()
        {
            Hits++;
        }

        public void Miss()
        {
            Misses++;
        }

        /// <summary>
        /// A candidate for a segment side: a 2005 Street first becomes a NickleStreet of its
        /// candidate side (range, ZIP, place as city, census tract and block, same line), so scoring and address range
        /// interpolation read it as any other segment; the matched feature address is the
        /// segment's at the input's house number.
        /// </summary>
        public override MatchedFeature GetMatchedFeatureFromReferenceFeature(StreetAddress address, IReferenceFeature referenceFeature)
        {
            Street street = referenceFeature.StreetAddressableGeographicFeature as Street;
            if (street != null)
            {
                referenceFeature.StreetAddressableGeographicFeature = FromStreet(street);
            }

            MatchedFeature ret = base.GetMatchedFeatureFromReferenceFeature(address, referenceFeature);
            ret.MatchedFeatureAddress.Number = address.Number;
            ret.MatchedFeatureAddress.NumberFractional = address.NumberFractional;
            return ret;
        }

        private static NickleStreet FromStreet(Street street)
        {
            NickleStreet ret = new NickleStreet();
            ret.StreetId = street.Id;
            ret.StreetSide = street.StreetSide;
            ret.AddressRangeMajor = new AddressRange(street.FromAddress, street.ToAddress);
            ret.PreDirectional = street.PreDirectional;
            ret.StreetName = street.Name;
            ret.Suffix = street.Suffix;
            ret.PostDirectional = street.PostDirectional;
            ret.City = street.Place;
            ret.CountySubregion = street.CountySubregion;
            ret.County = street.County;
            ret.State = street.State;
            ret.ZIP = street.ZIP;
            ret.Country = street.Country;
            bool right = street.StreetSide == StreetSide.Right;
            ret.CensusTract = right ? street.CensusTractRight : street.CensusTractLeft;
            ret.CensusBlock = right ? street.CensusBlockRight : street.CensusBlockLeft;
            ret.LaneCategoryStr = street.LaneCategoryStr;
            ret.NumberOfLanes = street.NumberOfLanes;
            ret.Valid = street.Valid;
            ret.Geometry = street;
            return ret;
        }
    }
}
