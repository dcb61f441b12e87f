using System;
using System.Data;

using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Geocoders.FeatureMatching;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces;
using VALREREL.ZenneLor.Common.Exceptions.Geocoding.Parameters;
using VALREREL.ZenneLor.Common.GeographicFeatures.AddressPoints;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.Common.GeographicObjects.Coordinates;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchingMethods;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatureSets;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.AbstractClasses;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure;

namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.Implementations
{
    /// <summary>
    /// Reference source over the tables that a reference data configuration (*.georefconf) had
    /// imported: the row type its AddressType picks, as ShapefileImporter picks it, builds the
    /// SELECT over the [TableBaseName][_state]_All table and reads its rows. A street segment
    /// is interpolated along its address range, an address point at its point.
    /// </summary>
    public class DynamicReferenceSource : AbstractSoundexFeatureSource
    {
        public ReferenceDataConfiguration ReferenceDataConfiguration { get; set; }
        public AbstractReferenceDataRow Row { get; set; }

        public override AddressComponents[] RequiredAddressComponents
        {
            get
            {
                return new AddressComponents[] { AddressComponents.Number, AddressComponents.StreetName, AddressComponents.City, AddressComponents.State, AddressComponents.Zip };
            }
        }

        /// <summary>
        /// Reaches the configuration's own server, database and credentials as the importer does.
        /// The rows of DIME street tables cannot be read, so their configuration throws
        /// NotSupportedException.
        /// </summary>
        public DynamicReferenceSource(ReferenceDataConfiguration configuration)
            : base(DataProviderType.SqlServer, DatabaseType.SqlServer, configuration.ConnectionString.GetConnectionString(DataProviderType.SqlServer))
        {
            ReferenceDataConfiguration = configuration;
            Name = configuration.TableBaseName;
            // The importer stores the rows in this form.
            AddressFormatType = AddressFormatType.forDatabase;
            CoordinateUnits = new DecimalDegrees();
            IdFieldNamePrimary = "UID";
            switch (configuration.AddressType)
            {
                case AddressTypes.SingleAddress:
                    Row = new ReferenceDataRowSingleAddress();
                    ReferenceFeatureType = ReferenceFeatureType.Penny;
                    AddressComponent = AddressComponents.ParcelPoint;
                    FeatureMatchingGeographyType = FeatureMatchingGeographyType.Parcel;
                    geocodeQualityType = GeocodeQualityType.ExactParcelCentroidPoint;
                    InterpolationMethods.Add(new ParcelCentroidPointInterplationMethod(this));
                    break;
                case AddressTypes.RangeAddressNickle:
                    Row = new ReferenceDataRowNickleStreet();
                    ReferenceFeatureType = ReferenceFeatureType.Nickle;
                    AddressComponent = AddressComponents.StreetSegment;
                    FeatureMatchingGeographyType = FeatureMatchingGeographyType.StreetSegment;
                    geocodeQualityType = GeocodeQualityType.AddressRangeInterpolation;
                    InterpolationMethods.Add(new AddressRangeMethod(this));
                    break;
                default:
                    throw new NotSupportedException(Name + ": the rows of " + configuration.AddressType + " reference data cannot be read");
            }
        }

        /// <summary>
        /// The SELECT looks the address up by its number (address points), street name and city
        /// soundex, ZIP and state.
        /// </summary>
        public override bool ValidateParameters(StreetAddress streetAddress, bool shouldThrowException)
        {
            bool ret = !String.IsNullOrEmpty(streetAddress.Number) && !String.IsNullOrEmpty(streetAddress.StreetName) && !String.IsNullOrEmpty(streetAddress.City)
                && !String.IsNullOrEmpty(streetAddress.State) && !String.IsNullOrEmpty(streetAddress.ZIP);
            if (!ret && shouldThrowException)
            {
                throw new RequiredParameterException(Name + ": number, name, city, state and ZIP are required");
            }
            return ret;
        }

        public override ReferenceSourceQuery[] BuildExactSoundexQueries(ParameterSet parameterSet)
        {
            ReferenceSourceQuery query = new ReferenceSourceQuery(parameterSet.Clone(), Row.GetSelectCommand(ReferenceDataConfiguration, parameterSet.StreetAddress), FeatureMatchTypes.Exact, PlaceTypes.None);
            query.AttemptedStreetAddress = parameterSet.StreetAddress.Clone();
            return new ReferenceSourceQuery[] { query };
        }

        /// <summary>
        /// One feature read from a row by the row type; a failure is kept on the feature and the
        /// set instead of being thrown.
        /// </summary>
        public override ReferenceFeatureSet GetFeaturesFromRawDataRow(ParameterSet parameterSet, StreetAddress address, DataRow dr)
        {
            ReferenceFeatureSet ret = new ReferenceFeatureSet();
            bool street = ReferenceFeatureType == ReferenceFeatureType.Nickle;
            IReferenceFeature rf = street ? (IReferenceFeature)new NickleReferenceFeature() : new PennyReferenceFeature();
            rf.AddressComponent = AddressComponent;
            rf.StreetAddressableGeographicFeature = street ? (IStreetAddressableGeographicFeature)new NickleStreet() : new PennyAddressPoint();
            try
            {
                Row.GetFeaturesFromRawDataRow(rf.StreetAddressableGeographicFeature, dr);
                rf.PrimaryId = Convert.ToString(dr[0]);
                rf.IsValidCandidate = true;
            }
            catch (Exception e)
            {
                rf.Exception = e;
                rf.ExceptionOccurred = true;
                rf.Error = e.Message;
                ret.Exception = e;
                ret.ExceptionOccurred = true;
                ret.Error = e.Message;
            }
            ret.Add(rf);
            return ret;
        }

        /// <summary>
        /// A street segment's candidate is the segment at the input's house number, as the other
        /// street segment sources give it.
        /// </summary>
        public override MatchedFeature GetMatchedFeatureFromReferenceFeature(StreetAddress address, IReferenceFeature referenceFeature)
        {
            MatchedFeature ret = base.GetMatchedFeatureFromReferenceFeature(address, referenceFeature);
            if (ReferenceFeatureType == ReferenceFeatureType.Nickle)
            {
                ret.MatchedFeatureAddress.Number = address.Number;
            }
            return ret;
        }
    }
}
