using System;
using System.Xml.Serialization;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Common.Census.PointIntersecters;

namespace VALREREL.ZenneLor.Geocoding.Core.Configurations.CensusConfigurations
{
    /// <summary>
    /// The census year geocodes are placed in.
    /// </summary>
    [Serializable]
    public class CensusYearConfiguration
    {
        public CensusYear CensusYear { get; set; }

        public void SetDefaults()
        {
            CensusYear = CensusYear.Year2010;
        }
    }

    /// <summary>
    /// How census geographies are looked up: the version of the rules, the year, and the point
    /// intersector that runs the lookups (set by the caller, who knows the census databases; it
    /// is not saved).
    /// </summary>
    [Serializable]
    public class CensusConfiguration
    {
        public double Version { get; set; }
        public CensusYearConfiguration CensusYearConfiguration { get; set; }

        [XmlIgnore]
        public CensusPointIntersector CensusPointIntersector { get; set; }

        public CensusConfiguration()
        {
            CensusYearConfiguration = new CensusYearConfiguration();
        }

        public void SetDefaults()
        {
            Version = 3.01;
            CensusYearConfiguration.SetDefaults();
        }
    }
}
