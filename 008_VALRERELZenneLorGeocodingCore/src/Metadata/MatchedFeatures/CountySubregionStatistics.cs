/*
 * Extends FIPSStatistics with a numeric county and a text county subregion, exposed through
 * unchecked get/set properties. The constructor starts them at 0 and an empty string, so the
 * subregion reads as null only if a caller assigns null.
 */
using System.Text;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.MatchedFeatures;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.ReferenceSources;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.Interfaces;

namespace VALREREL.ZenneLor.Geocoding.Core.Metadata.MatchedFeatures
{
    public class CountySubregionStatistics : FIPSStatistics
    {
        private int _County;
        public int County
        {
            get { return _County; }
            set { _County = value; }
        }

        private string _CountySubregion;
        public string CountySubregion
        {
            get { return _CountySubregion; }
            set { _CountySubregion = value; }
        }

        /// <summary>
        /// Sets the backing fields directly; any initialization done by the FIPSStatistics
        /// constructor runs before this body.
        /// </summary>
        public CountySubregionStatistics()
        {
            _County = 0;
            _CountySubregion = "";
        }

        /// <summary>
        /// Prints the runtime type name and a line break only, so a subclass inherits the same
        /// output showing its own name and no field values.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(GetType().Name);
            return sb.ToString();
        }
    }
}
