using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Geocoders.FeatureMatching;
using VALREREL.ZenneLor.Common.GeographicFeatures.AddressPoints;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.Common.Geographics.Units;
using VALREREL.ZenneLor.Common.Geometries.Lines;
using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Common.Geometries.Polygons;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureInterpolationResults;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures.Implementations;
using Xunit;

namespace VALREREL.ZenneLor.Tests.GeocodingCore
{
    public class InterpolationTests
    {
        private static MatchedFeature OnSegment(string from, string to, string number)
        {
            NickleStreet segment = new NickleStreet();
            segment.AddressRangeMajor = new AddressRange(from, to);
            PolyLine line = new PolyLine();
            line.AddPoint(-118.0, 34.0);
            line.AddPoint(-118.0, 34.1);
            line.AddPoint(-117.8, 34.1);
            segment.Geometry = line;

            MatchedFeature matchedFeature = new MatchedFeature();
            matchedFeature.MatchedReferenceFeature = new NickleReferenceFeature { StreetAddressableGeographicFeature = segment };
            matchedFeature.MatchedAddress = RelaxableStreetAddress.FromStreetAddress(new StreetAddress(number, "", "MAIN", "ST", "", "", "CA", ""));
            return matchedFeature;
        }

        [Theory]
        [InlineData("100", "400", "200", -118.0, 34.1)]   // a third of the way, at the bend
        [InlineData("400", "100", "200", -117.9, 34.1)]   // the range runs the other way
        [InlineData("100", "400", "900", -117.8, 34.1)]   // past the range, at the end
        public void AddressRangePlacesTheNumberAlongTheSegment(string from, string to, string number, double x, double y)
        {
            FeatureInterpolationResult result = new AddressRangeMethod(null).Interpolate(OnSegment(from, to, number));

            Assert.Equal(FeatureInterpolationResultType.Success, result.FeatureInterpolationResultType);
            Assert.Equal(x, ((Point)result.Geometry).X, 9);
            Assert.Equal(y, ((Point)result.Geometry).Y, 9);
        }

        [Fact]
        public void PolygonCentroidIsTheCentreOfArea()
        {
            // An L of three unit squares: (0,0)-(2,0)-(2,1)-(1,1)-(1,2)-(0,2).
            Polygon polygon = new Polygon();
            polygon.Points = new[] { new Point(0, 0), new Point(2, 0), new Point(2, 1), new Point(1, 1), new Point(1, 2), new Point(0, 2) };
            polygon.Area = 3;
            polygon.AreaUnits = LinearUnitTypes.SquareMeters;
            PennyAddressPoint place = new PennyAddressPoint { Geometry = polygon };
            MatchedFeature matchedFeature = new MatchedFeature { MatchedReferenceFeature = new PennyReferenceFeature { StreetAddressableGeographicFeature = place } };

            FeatureInterpolationResult result = new PolygonCentroidMethod(null).Interpolate(matchedFeature);

            Assert.Equal(5.0 / 6, ((Point)result.Geometry).X, 9);
            Assert.Equal(5.0 / 6, ((Point)result.Geometry).Y, 9);
            Assert.Equal(System.Math.Sqrt(3 / System.Math.PI), result.GeocodedError.ErrorBounds, 9);

            // A parcel's actual point is taken as it is; a feature without a shape fails.
            place.Geometry = new Point(-118.25, 34.05);
            FeatureInterpolationResult point = new ActualGeometryMethod(null).Interpolate(matchedFeature);
            Assert.Equal(-118.25, ((Point)point.Geometry).X);
            Assert.Equal(0, point.GeocodedError.ErrorBounds);
            place.Geometry = null;
            Assert.Equal(FeatureInterpolationResultType.Failure, new ParcelCentroidPointInterplationMethod(null).Interpolate(matchedFeature).FeatureInterpolationResultType);
        }
    }
}
