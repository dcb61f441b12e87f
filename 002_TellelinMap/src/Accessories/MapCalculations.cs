using System;

namespace Tellelin.Map.Accessories
{
    /// <summary>
    /// Calculations on the sphere.
    /// </summary>
    public static class MapCalculations
    {
        /// <summary>
        /// The earth's mean radius in the unit.
        /// </summary>
        private static double EarthRadius(Units Unit)
        {
            switch (Unit)
            {
                case Units.Miles:
                    return 3958.761;
                case Units.NauticalMiles:
                    return 3440.065;
                case Units.Meters:
                    return 6371008.8;
                default:
                    return 6371.0088;
            }
        }

        /// <summary>
        /// The point reached from a start point going a distance along a great circle at a
        /// bearing.
        /// </summary>
        /// <param name="Center">The start point.</param>
        /// <param name="Radius">The distance, in Unit.</param>
        /// <param name="Bearing">The bearing in degrees clockwise from north.</param>
        /// <param name="Unit">The distance's unit.</param>
        public static GoogleLatLng CalculatePoint(GoogleLatLng Center, double Radius, double Bearing, Units Unit)
        {
            double d = Radius / EarthRadius(Unit);
            double lat1 = Center.Latitude * Math.PI / 180;
            double lng1 = Center.Longitude * Math.PI / 180;
            double brg = Bearing * Math.PI / 180;
            double lat2 = Math.Asin(Math.Sin(lat1) * Math.Cos(d) + Math.Cos(lat1) * Math.Sin(d) * Math.Cos(brg));
            double lng2 = lng1 + Math.Atan2(Math.Sin(brg) * Math.Sin(d) * Math.Cos(lat1), Math.Cos(d) - Math.Sin(lat1) * Math.Sin(lat2));
            double lng = lng2 * 180 / Math.PI;
            if (lng > 180)
                lng -= 360;
            else if (lng < -180)
                lng += 360;
            return new GoogleLatLng(lat2 * 180 / Math.PI, lng);
        }
    }
}
