using System;
using System.Data.SqlClient;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchingMethods;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;

namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries
{
    /// <summary>
    /// One query a reference source runs for an address: its command, the address it was built
    /// for, the side of the street it searches, and, once run, its timing and row count.
    /// </summary>
    public class ReferenceSourceQuery
    {
        public ParameterSet ParameterSet { get; set; }
        public SqlCommand SqlCommand { get; set; }
        public FeatureMatchTypes FeatureMatchType { get; set; }
        public PlaceTypes PlaceType { get; set; }
        public StreetAddress StreetAddress { get; set; }
        public StreetAddress AttemptedStreetAddress { get; set; }
        public string Side { get; set; }
        public bool Attempted { get; set; }
        public TimeSpan Duration { get; set; }
        public int NumberOfResultRows { get; set; }

        /// <summary>
        /// The names of the relaxed address components, joined with commas.
        /// </summary>
        public string RelaxedAttributes { get; set; }

        public string Sql
        {
            get { return SqlCommand != null ? SqlCommand.CommandText : ""; }
        }

        public ReferenceSourceQuery()
        {
        }

        public ReferenceSourceQuery(ParameterSet parameterSet, SqlCommand sqlCommand, FeatureMatchTypes featureMatchType, PlaceTypes placeType)
        {
            ParameterSet = parameterSet;
            SqlCommand = sqlCommand;
            FeatureMatchType = featureMatchType;
            PlaceType = placeType;
            if (parameterSet != null)
            {
                StreetAddress = parameterSet.StreetAddress;
                AttemptedStreetAddress = parameterSet.AttemptedStreetAddress;
                if (parameterSet.RelaxableStreetAddress != null && parameterSet.RelaxableStreetAddress.RelaxedAttributes != null)
                {
                    RelaxedAttributes = String.Join(",", parameterSet.RelaxableStreetAddress.RelaxedAttributes.ConvertAll(AddressComponentManager.GetAddressComponentName).ToArray());
                }
            }
        }
    }
}
