// Stand-in for the outside geocoding services' street data: a small table of street segments
// (segments.csv: street, house number range, city, county, state, ZIP and the segment's two end
// points). An address is found on the segment of its street whose number range holds its number,
// in its city or ZIP, and its point is interpolated along the segment.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace ExternalGeocoders
{
    public class Segment
    {
        public string Street, City, County, State, StateName, Zip;
        public int FromNumber, ToNumber;
        public double FromLat, FromLon, ToLat, ToLon;
    }

    /// <summary>
    /// A found address: the segment, the house number and the interpolated point.
    /// </summary>
    public class Match
    {
        public Segment Segment;
        public int Number;
        public double Latitude, Longitude;

        public string StreetLine { get { return Number + " " + ReferenceSegments.TitleCase(Segment.Street); } }
        public string City { get { return ReferenceSegments.TitleCase(Segment.City); } }
        public string Lat { get { return Latitude.ToString("0.000000", CultureInfo.InvariantCulture); } }
        public string Lon { get { return Longitude.ToString("0.000000", CultureInfo.InvariantCulture); } }
    }

    public class ReferenceSegments
    {
        private static readonly Dictionary<string, string> Abbreviations = new Dictionary<string, string>
        {
            { "STREET", "ST" }, { "AVENUE", "AVE" }, { "BOULEVARD", "BLVD" }, { "DRIVE", "DR" }, { "ROAD", "RD" },
            { "PLACE", "PL" }, { "NORTH", "N" }, { "SOUTH", "S" }, { "EAST", "E" }, { "WEST", "W" }, { "FIRST", "1ST" },
        };

        public List<Segment> Segments = new List<Segment>();

        public ReferenceSegments(TextReader reader)
        {
            reader.ReadLine();
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                string[] f = line.Split(',');
                Segments.Add(new Segment
                {
                    Street = f[0], FromNumber = Int32.Parse(f[1]), ToNumber = Int32.Parse(f[2]), City = f[3], County = f[4], State = f[5], StateName = f[6], Zip = f[7],
                    FromLat = D(f[8]), FromLon = D(f[9]), ToLat = D(f[10]), ToLon = D(f[11]),
                });
            }
        }

        private static double D(string s)
        {
            return Double.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Upper case, punctuation dropped, the usual words abbreviated as the table spells them.
        /// </summary>
        public static string Normalize(string text)
        {
            string[] words = Regex.Replace((text ?? "").ToUpperInvariant(), @"[^A-Z0-9 ]", " ").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            return String.Join(" ", words.Select(w => Abbreviations.ContainsKey(w) ? Abbreviations[w] : w));
        }

        public static string TitleCase(string text)
        {
            return String.Join(" ", text.Split(' ').Select(w => w.Substring(0, 1) + w.Substring(1).ToLowerInvariant()));
        }

        /// <summary>
        /// The address of a one-line request, "street, city, state zip" (city or state and zip may
        /// be missing).
        /// </summary>
        public Match FindOneLine(string address)
        {
            string[] parts = (address ?? "").Split(',').Select(p => p.Trim()).ToArray();
            string city = "", state = "", zip = "";
            if (parts.Length > 1)
            {
                System.Text.RegularExpressions.Match last = Regex.Match(parts[parts.Length - 1].ToUpperInvariant(), @"^([A-Z]{2})?\s*(\d{5})?(-\d{4})?$");
                if (last.Success && parts[parts.Length - 1].Length > 0)
                {
                    state = last.Groups[1].Value;
                    zip = last.Groups[2].Value;
                    city = parts.Length > 2 ? parts[1] : "";
                }
                else
                {
                    city = parts[1];
                }
            }
            return Find(parts[0], city, state, zip);
        }

        /// <summary>
        /// The segment of the street holding the number, in the state (when given) and in the
        /// city or ZIP (when either is given); null when there is none.
        /// </summary>
        public Match Find(string streetLine, string city, string state, string zip)
        {
            string street = Normalize(streetLine);
            System.Text.RegularExpressions.Match m = Regex.Match(street, @"^(\d+) (.+)$");
            if (!m.Success)
            {
                return null;
            }
            int number = Int32.Parse(m.Groups[1].Value);
            string name = m.Groups[2].Value;
            city = Normalize(city);
            state = Normalize(state);
            zip = (zip ?? "").Trim();
            if (zip.Length > 5)
            {
                zip = zip.Substring(0, 5);
            }

            foreach (Segment s in Segments)
            {
                bool inRange = number >= Math.Min(s.FromNumber, s.ToNumber) && number <= Math.Max(s.FromNumber, s.ToNumber);
                bool inState = state.Length == 0 || state == s.State || state == s.StateName.ToUpperInvariant();
                bool inPlace = (city.Length == 0 && zip.Length == 0) || city == s.City || zip == s.Zip;
                if (s.Street == name && inRange && inState && inPlace)
                {
                    double t = s.ToNumber == s.FromNumber ? 0 : (double)(number - s.FromNumber) / (s.ToNumber - s.FromNumber);
                    return new Match
                    {
                        Segment = s, Number = number,
                        Latitude = s.FromLat + t * (s.ToLat - s.FromLat),
                        Longitude = s.FromLon + t * (s.ToLon - s.FromLon),
                    };
                }
            }
            return null;
        }
    }
}
