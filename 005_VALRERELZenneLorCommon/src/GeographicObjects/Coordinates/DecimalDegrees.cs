using System;
using VALREREL.ZenneLor.Common.Geographics.Units;

namespace VALREREL.ZenneLor.Common.GeographicObjects.Coordinates
{
    /// <summary>
    /// Coordinates given as latitude and longitude in decimal degrees.
    /// </summary>
    [Serializable]
    public class DecimalDegrees : Unit
    {
    }
}
