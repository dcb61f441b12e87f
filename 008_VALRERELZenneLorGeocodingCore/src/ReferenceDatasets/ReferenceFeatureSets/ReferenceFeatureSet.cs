using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;

namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatureSets
{
    /// <summary>
    /// The features a source read from one returned row, with the times its steps took.
    /// </summary>
    public class ReferenceFeatureSet
    {
        public List<IReferenceFeature> ReferenceFeatures { get; set; }

        public Exception Exception { get; set; }
        public bool ExceptionOccurred { get; set; }
        public string Error { get; set; }

        public DateTime TimeStartGetFeaturesFromDataRow { get; set; }
        public DateTime TimeEndGetFeaturesFromDataRow { get; set; }
        public DateTime TimeStartGetFeatureFromDataRow { get; set; }
        public DateTime TimeEndGetFeatureFromDataRow { get; set; }
        public DateTime TimeStartCalculatingMinBlocksAway { get; set; }
        public DateTime TimeEndCalculatingMinBlocksAway { get; set; }
        public DateTime TimeStartNumericChecking { get; set; }
        public DateTime TimeEndNumericChecking { get; set; }
        public DateTime TimeStartAliasAddressParsing { get; set; }
        public DateTime TimeEndAliasAddressParsing { get; set; }

        public ReferenceFeatureSet()
        {
            ReferenceFeatures = new List<IReferenceFeature>();
        }

        public void Add(IReferenceFeature referenceFeature)
        {
            ReferenceFeatures.Add(referenceFeature);
        }
    }
}
