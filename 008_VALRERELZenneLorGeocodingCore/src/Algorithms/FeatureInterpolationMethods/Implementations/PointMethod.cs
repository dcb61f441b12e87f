using System;
using VALREREL.ZenneLor.Common.Core.Geocoders.FeatureMatching;
using VALREREL.ZenneLor.Common.Core.Geocoders.ReferenceDatasets.Sources.Interfaces;
using VALREREL.ZenneLor.Common.Geographics.Units;
using VALREREL.ZenneLor.Common.Geometries;
using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Interfaces;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureInterpolationResults;

namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Implementations
{
    /// <summary>
    /// Takes the feature's own point, or the centroid of its shape: the centroid set on it, else
    /// the centroid of its SQL geometry. The error radius is 0 for a point, and for a shape the
    /// radius of a circle of its area when the area is in square meters.
    /// </summary>
    public class PointMethod : IInterpolationMethod
    {
        public IFeatureSource FeatureSource { get; set; }
        public string Name { get; set; }
        public int Method { get; set; }
        public InterpolationType InterpolationType { get; set; }
        public InterpolationSubType InterpolationSubType { get; set; }

        public PointMethod()
        {
        }

        public PointMethod(IFeatureSource featureSource)
        {
            FeatureSource = featureSource;
        }

        /// <summary>
        /// Never throws: a feature without a shape or centre comes back as a failure with its
        /// error.
        /// </summary>
        public FeatureInterpolationResult Interpolate(MatchedFeature matchedFeature)
        {
            FeatureInterpolationResult ret = new FeatureInterpolationResult();
            try
            {
                Geometry geometry = matchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry;
                if (geometry == null)
                {
                    throw new Exception("The matched feature has no geometry");
                }

                Point point = GetPoint(matchedFeature, geometry);
                point.CoordinateUnits = geometry.CoordinateUnits;
                point.SRID = geometry.SRID;
                point.Valid = true;

                ret.Geometry = point;
                ret.GeocodedError.ErrorBounds = GetErrorBounds(geometry);
                ret.FeatureInterpolationResultType = FeatureInterpolationResultType.Success;
            }
            catch (Exception e)
            {
                ret.FeatureInterpolationResultType = FeatureInterpolationResultType.Failure;
                ret.Error = Name + ": " + e.Message;
                ret.Exception = e;
                ret.ExceptionOccurred = true;
            }
            return ret;
        }

        /// <summary>
        /// The output point for the feature.
        /// </summary>
        protected virtual Point GetPoint(MatchedFeature matchedFeature, Geometry geometry)
        {
            Point point = geometry as Point;
            if (point != null)
            {
                return new Point(point.X, point.Y);
            }
            double[] centroid = geometry.Centroid;
            if (centroid != null)
            {
                return new Point(centroid[0], centroid[1]);
            }
            if (geometry.SqlGeometry != null && !geometry.SqlGeometry.IsNull)
            {
                return new Point(geometry.SqlGeometry.STCentroid().STX.Value, geometry.SqlGeometry.STCentroid().STY.Value);
            }
            throw new Exception("The matched feature's geometry has no centroid");
        }

        protected virtual double GetErrorBounds(Geometry geometry)
        {
            double ret = 0;
            if (!(geometry is Point) && geometry.Area > 0 && (geometry.AreaUnits == LinearUnitTypes.Meters || geometry.AreaUnits == LinearUnitTypes.SquareMeters))
            {
                ret = Math.Sqrt(geometry.Area / Math.PI);
            }
            return ret;
        }
    }
}
