namespace VALREREL.ZenneLor.Common.GeographicFeatures.Streets
{
    /// <summary>
    /// How many lanes a road of a given Census road class usually has.
    /// </summary>
    public class Lanes
    {
        /// <summary>
        /// The lanes of a road by its TIGER feature class: a CFCC code (A1x limited-access
        /// highways 4, A2x primary roads 4, A3x secondary roads 2, A4x local roads 2, A5x to A7x
        /// tracks, ramps and walkways 1) or an MTFCC code (S1100 4, S1200 2, S1400 2, other S1xxx
        /// 1). Anything else, empty included, gives 0.
        /// </summary>
        public static double FromTIGERRoadClass(string roadClass)
        {
            string c = roadClass == null ? "" : roadClass.Trim().ToUpperInvariant();
            if (c.Length >= 2 && c[0] == 'A')
            {
                switch (c[1])
                {
                    case '1':
                    case '2':
                        return 4;
                    case '3':
                    case '4':
                        return 2;
                    case '5':
                    case '6':
                    case '7':
                        return 1;
                }
            }
            else if (c.StartsWith("S1"))
            {
                switch (c)
                {
                    case "S1100":
                        return 4;
                    case "S1200":
                    case "S1400":
                        return 2;
                    default:
                        return 1;
                }
            }
            return 0;
        }
    }
}
