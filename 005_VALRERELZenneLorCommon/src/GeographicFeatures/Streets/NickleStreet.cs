using System;
using System.Xml.Serialization;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces;
using VALREREL.ZenneLor.Common.Geometries;
using VALREREL.ZenneLor.Common.Geometries.Lines;

namespace VALREREL.ZenneLor.Common.GeographicFeatures.Streets
{
    /// <summary>
    /// One side of a street segment: its address parts, house number range and line.
    /// </summary>
    public class NickleStreet : StreetAddress, IStreetAddressableGeographicFeature
    {
        public string StreetId { get; set; }
        public string FullName { get; set; }
        public StreetSide StreetSide { get; set; }

        /// <summary>
        /// The range as the source wrote it, e.g. "100-1" to "198-1"; the ranges below hold its
        /// number parts (Major) and unit parts (Minor).
        /// </summary>
        public string AddressRangeFromRaw { get; set; }
        public string AddressRangeToRaw { get; set; }
        public AddressRange AddressRangeMajor { get; set; }
        public AddressRange AddressRangeMinor { get; set; }

        /// <summary>
        /// The range of the house-number part of hyphenated numbers, and the range spanning both
        /// sides of the segment, where a source gives them.
        /// </summary>
        public AddressRange AddressRangeHouseNumberRangeMajor { get; set; }
        public AddressRange AddressRangeHouseNumberRangeMinor { get; set; }
        public AddressRange AddressRangeSuper { get; set; }

        #region Codes and census geography

        public string CityCode { get; set; }
        public string ConsolidatedCityCode { get; set; }
        public string MinorCivilDivisionCode { get; set; }
        public string CountySubregionCode { get; set; }
        public string CountyCode { get; set; }
        public string CensusTract { get; set; }
        public string CensusBlockGroup { get; set; }
        public string CensusBlock { get; set; }

        #endregion

        /// <summary>
        /// The road class (a TIGER feature class code) and the lanes it gives.
        /// </summary>
        public string LaneCategoryStr { get; set; }
        public double NumberOfLanes { get; set; }

        /// <summary>
        /// The segment's line; a PolyLine unless a caller sets another shape.
        /// </summary>
        public Geometry Geometry { get; set; }

        public bool Valid { get; set; }
        [XmlIgnore]
        public Exception Exception { get; set; }
        public bool ExceptionOccurred { get; set; }
        public string Error { get; set; }

        public NickleStreet()
        {
            Geometry = new PolyLine();
        }

        /// <summary>
        /// Sets AddressRangeSuper to the range from the lowest to the highest number of the
        /// major and house-number ranges, e.g. 100-198 and 101-251 give 100-251; left unset when
        /// no end is a number.
        /// </summary>
        public void CreateSuperAddressRange()
        {
            int low = int.MaxValue, high = int.MinValue;
            foreach (AddressRange range in new AddressRange[] { AddressRangeMajor, AddressRangeHouseNumberRangeMajor })
            {
                if (range != null)
                {
                    foreach (string end in new string[] { range.FromAddress, range.ToAddress })
                    {
                        int n;
                        if (int.TryParse((end ?? "").Trim(), out n))
                        {
                            low = Math.Min(low, n);
                            high = Math.Max(high, n);
                        }
                    }
                }
            }
            if (low <= high)
            {
                AddressRangeSuper = new AddressRange(low.ToString(), high.ToString());
            }
        }

        /// <summary>
        /// How many blocks of the given length (meters) the address's number lies beyond the
        /// nearer range (major or house-number), 0 inside one: the house numbers outside the range
        /// times the segment's meters per house number, or 100 house numbers a block when the
        /// segment has no length. E.g. 450 on a 200 m segment 100-198 lies 252 numbers past it,
        /// 514 m, about 2.6 blocks of 200 m. Without a numeric number or range it is
        /// double.MaxValue.
        /// </summary>
        public double GetMinBlocksAway(StreetAddress address, double blockLengthMeters)
        {
            double ret = double.MaxValue;
            int number;
            if (address == null || !int.TryParse((address.Number ?? "").Trim(), out number))
            {
                return ret;
            }
            foreach (AddressRange range in new AddressRange[] { AddressRangeMajor, AddressRangeHouseNumberRangeMajor })
            {
                int from, to;
                if (range == null || !int.TryParse((range.FromAddress ?? "").Trim(), out from) || !int.TryParse((range.ToAddress ?? "").Trim(), out to))
                {
                    continue;
                }
                int low = Math.Min(from, to), high = Math.Max(from, to);
                int numbersAway = number < low ? low - number : number > high ? number - high : 0;

                double lengthMeters = LengthInMeters();
                double blocks = lengthMeters > 0 && high > low && blockLengthMeters > 0
                    ? numbersAway * (lengthMeters / (high - low)) / blockLengthMeters
                    : numbersAway / 100.0;
                ret = Math.Min(ret, blocks);
            }
            return ret;
        }

        /// <summary>
        /// The great-circle length of the segment's line in meters (points as longitude,
        /// latitude); 0 without a line.
        /// </summary>
        private double LengthInMeters()
        {
            PolyLine line = Geometry as PolyLine;
            double ret = 0;
            for (int i = 1; line != null && i < line.Points.Count; i++)
            {
                double lat1 = line.Points[i - 1].Y * Math.PI / 180, lat2 = line.Points[i].Y * Math.PI / 180;
                double dLat = lat2 - lat1, dLon = (line.Points[i].X - line.Points[i - 1].X) * Math.PI / 180;
                double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
                ret += 6371000 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            }
            return ret;
        }
    }
}
