using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Core.Geocoders.FeatureMatching;
using VALREREL.ZenneLor.Common.Core.Geocoders.ReferenceDatasets.Sources.Interfaces;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.Common.Geometries;
using VALREREL.ZenneLor.Common.Geometries.Lines;
using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureInterpolationResults;

namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Implementations
{
    /// <summary>
    /// Places the house number along its street segment: the range's from-number sits at the
    /// segment's first point and its to-number at the last, whichever is larger, and the number
    /// is placed at its share of the way along the line (clamped to the ends). A range of one
    /// number gives the segment's middle.
    /// </summary>
    public class AddressRangeMethod : PointMethod
    {
        public AddressRangeMethod(IFeatureSource featureSource)
            : base(featureSource)
        {
            Name = "METHOD_ADDRESS_RANGE";
            Method = 11;
            InterpolationType = InterpolationType.LinearInterpolation;
            InterpolationSubType = InterpolationSubType.LinearInterpolationAddressRange;
        }

        protected override Point GetPoint(MatchedFeature matchedFeature, Geometry geometry)
        {
            NickleStreet street = matchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature as NickleStreet;
            PolyLine line = geometry as PolyLine;
            if (street == null || line == null || line.Points.Count == 0)
            {
                throw new Exception("Address range interpolation needs a street segment with a line");
            }

            int from, to, number;
            if (street.AddressRangeMajor == null
                || !Int32.TryParse((street.AddressRangeMajor.FromAddress ?? "").Trim(), out from)
                || !Int32.TryParse((street.AddressRangeMajor.ToAddress ?? "").Trim(), out to))
            {
                throw new Exception("The street segment has no numeric address range");
            }
            if (!Int32.TryParse((matchedFeature.MatchedAddress != null ? matchedFeature.MatchedAddress.Number ?? "" : "").Trim(), out number))
            {
                throw new Exception("The address has no numeric house number");
            }

            double fraction = from == to ? 0.5 : (double)(number - from) / (to - from);
            fraction = Math.Max(0, Math.Min(1, fraction));
            return PointAlong(line.Points, fraction);
        }

        /// <summary>
        /// The point the given share of the line's length from its first point.
        /// </summary>
        private static Point PointAlong(List<Point> points, double fraction)
        {
            double total = 0;
            for (int i = 1; i < points.Count; i++)
            {
                total += Distance(points[i - 1], points[i]);
            }

            double remaining = total * fraction;
            for (int i = 1; i < points.Count; i++)
            {
                double length = Distance(points[i - 1], points[i]);
                if (length > 0 && remaining <= length)
                {
                    double t = remaining / length;
                    return new Point(points[i - 1].X + t * (points[i].X - points[i - 1].X), points[i - 1].Y + t * (points[i].Y - points[i - 1].Y));
                }
                remaining -= length;
            }
            Point last = points[points.Count - 1];
            return new Point(last.X, last.Y);
        }

        private static double Distance(Point a, Point b)
        {
            return Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
        }
    }
}
