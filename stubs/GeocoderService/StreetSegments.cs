// Part of the stand-in for the geocoder web service (it can't be had): the street segments of
// reference.csv, the search for the segment of a parsed address and the interpolation of the
// house number along it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace GeocoderService
{
    /// <summary>
    /// One street segment: its name parts, the address range from its first to its last end,
    /// the coordinates of both ends (longitude, latitude, NAD83), and the census 2010 block it
    /// lies in.
    /// </summary>
    public class StreetSegment
    {
        public string Id, PreDirectional, Name, Suffix, PostDirectional, City, State, Zip;
        public int FromAddress, ToAddress;
        public double FromLongitude, FromLatitude, ToLongitude, ToLatitude;
        public string StateFips, CountyFips, Tract, BlockGroup, Block;

        /// <summary>
        /// The segment's length in meters (haversine).
        /// </summary>
        public double LengthInMeters()
        {
            double rad = Math.PI / 180, dLat = (ToLatitude - FromLatitude) * rad, dLon = (ToLongitude - FromLongitude) * rad;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(FromLatitude * rad) * Math.Cos(ToLatitude * rad) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return 2 * 6371008.8 * Math.Asin(Math.Sqrt(a));
        }
    }

    /// <summary>
    /// A segment found for an address: the score (100 less 10 for each of pre-directional,
    /// suffix, post-directional, city and ZIP that differ) and the interpolated point.
    /// </summary>
    public class SegmentMatch
    {
        public StreetSegment Segment;
        public double Score, Longitude, Latitude;
        public int TieCount;
    }

    /// <summary>
    /// The reference segments and the search over them.
    /// </summary>
    public class StreetSegments
    {
        private readonly List<StreetSegment> segments = new List<StreetSegment>();

        /// <summary>
        /// Reads the comma-separated file whose first line names the columns.
        /// </summary>
        public StreetSegments(string path)
        {
            string[] lines = File.ReadAllLines(path);
            string[] names = lines[0].Split(',');
            foreach (string line in lines.Skip(1).Where(l => l.Trim().Length > 0))
            {
                string[] values = line.Split(',');
                Func<string, string> v = n => values[Array.IndexOf(names, n)].Trim();
                Func<string, double> d = n => Double.Parse(v(n), CultureInfo.InvariantCulture);
                segments.Add(new StreetSegment
                {
                    Id = v("Id"), PreDirectional = v("PreDirectional"), Name = v("Name"), Suffix = v("Suffix"), PostDirectional = v("PostDirectional"),
                    City = v("City"), State = v("State"), Zip = v("Zip"),
                    FromAddress = Int32.Parse(v("FromAddress")), ToAddress = Int32.Parse(v("ToAddress")),
                    FromLongitude = d("FromLongitude"), FromLatitude = d("FromLatitude"), ToLongitude = d("ToLongitude"), ToLatitude = d("ToLatitude"),
                    StateFips = v("StateFips"), CountyFips = v("CountyFips"), Tract = v("Tract"), BlockGroup = v("BlockGroup"), Block = v("Block"),
                });
            }
        }

        /// <summary>
        /// The best segment with the address's street name and state whose range holds its
        /// number, or null. Equal best scores are a tie: the first segment is taken.
        /// </summary>
        public SegmentMatch Find(string number, string preDirectional, string name, string suffix, string postDirectional, string city, string state, string zip)
        {
            int houseNumber;
            if (!Int32.TryParse(number, NumberStyles.None, CultureInfo.InvariantCulture, out houseNumber) || String.IsNullOrWhiteSpace(name))
            {
                return null;
            }
            string zip5 = (zip ?? "").Split('-')[0].Trim();

            List<SegmentMatch> candidates = new List<SegmentMatch>();
            foreach (StreetSegment s in segments)
            {
                if (!Same(s.Name, name) || (!String.IsNullOrWhiteSpace(state) && !Same(s.State, state))
                    || houseNumber < Math.Min(s.FromAddress, s.ToAddress) || houseNumber > Math.Max(s.FromAddress, s.ToAddress))
                {
                    continue;
                }
                double score = 100;
                score -= Same(s.PreDirectional, preDirectional) ? 0 : 10;
                score -= Same(s.Suffix, suffix) ? 0 : 10;
                score -= Same(s.PostDirectional, postDirectional) ? 0 : 10;
                score -= Same(s.City, city) ? 0 : 10;
                score -= Same(s.Zip, zip5) ? 0 : 10;

                double t = s.ToAddress == s.FromAddress ? 0.5 : (double)(houseNumber - s.FromAddress) / (s.ToAddress - s.FromAddress);
                candidates.Add(new SegmentMatch
                {
                    Segment = s,
                    Score = score,
                    Longitude = s.FromLongitude + t * (s.ToLongitude - s.FromLongitude),
                    Latitude = s.FromLatitude + t * (s.ToLatitude - s.FromLatitude),
                });
            }
            if (candidates.Count == 0)
            {
                return null;
            }
            double best = candidates.Max(c => c.Score);
            SegmentMatch ret = candidates.First(c => c.Score == best);
            ret.TieCount = candidates.Count(c => c.Score == best);
            return ret;
        }

        private static bool Same(string a, string b)
        {
            return String.Equals((a ?? "").Trim(), (b ?? "").Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
