using System;
using System.Data;
using Microsoft.SqlServer.Types;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardization.AddressStandardConverters;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Geocoders.ReferenceDatasets.Sources.AbstractClasses;
using VALREREL.ZenneLor.Common.GeographicFeatures.AddressPoints;
using VALREREL.ZenneLor.Common.Geographics.Units;
using VALREREL.ZenneLor.Common.Geometries.Polygons;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatureSets;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;

namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.AbstractClasses
{
    /// <summary>
    /// Base for sources that search by soundex codes: validate, standardize a copy of the address,
    /// build the soundex queries and run them.
    /// </summary>
    public abstract class AbstractSoundexFeatureSource : AbstractFeatureSource
    {
        public abstract ReferenceSourceQuery[] BuildExactSoundexQueries(ParameterSet parameterSet);

        public override bool IsRelaxable { get { return true; } }
        public override bool IsFuzzyable { get { return false; } }
        public override bool IsCacheable { get { return true; } }
        public override bool IsSoundexable { get { return true; } }

        protected AbstractSoundexFeatureSource(DataProviderType providerType, DatabaseType databaseType, string connectionString)
            : base(providerType, databaseType, connectionString)
        {
        }

        /// <summary>
        /// Never throws; failed validation or a failed query come back as the set's ErrorMessage.
        /// </summary>
        public override ReferenceSourceQueryResultSet GetFeaturesWithScoring(ParameterSet parameterSet)
        {
            ReferenceSourceQueryResultSet ret = new ReferenceSourceQueryResultSet();
            if (!ValidateParameters(parameterSet.StreetAddress, false))
            {
                ret.ErrorMessage = "user input failed validation for querying source " + Name + ": user input: '" + parameterSet.StreetAddress + "'";
                return ret;
            }
            try
            {
                ParameterSet clone = parameterSet.Clone();
                clone.StreetAddress = AddressStandardConverter.Convert(parameterSet.StreetAddress, AddressFormatType);
                ret = GetFeatures(clone, BuildExactSoundexQueries(clone));
            }
            catch (Exception e)
            {
                ret.ErrorMessage = "Error Querying Source: " + Name + ": " + e.Message;
                ret.Exception = e;
                ret.ExceptionOccurred = true;
            }
            return ret;
        }

        /// <summary>
        /// One area feature from a polygon row (featurePrimaryId, featureSecondaryId, the name
        /// column, shapeGeog, shapeGeom, area, centroidX, centroidY): the state is the input's,
        /// the name is the city unless the source matches states.
        /// </summary>
        protected ReferenceFeatureSet GetPolygonFeaturesFromRawDataRow(StreetAddress address, DataRow dr, string nameColumn)
        {
            ReferenceFeatureSet ret = new ReferenceFeatureSet();
            ret.TimeStartGetFeaturesFromDataRow = DateTime.Now;
            PennyReferenceFeature referenceFeature = new PennyReferenceFeature();
            try
            {
                referenceFeature.AddressComponent = AddressComponent;
                referenceFeature.PrimaryId = Convert.ToString(dr["featurePrimaryId"]);
                if (!String.IsNullOrEmpty(IdFieldNameSecondary))
                {
                    referenceFeature.SecondaryId = Convert.ToString(dr["featureSecondaryId"]);
                }

                PennyAddressPoint area = new PennyAddressPoint();
                area.State = address.State;
                area.Country = "US";
                if (AddressComponent != AddressComponents.State)
                {
                    area.City = Convert.ToString(dr[nameColumn]);
                }

                Polygon polygon = new Polygon();
                if (dr["centroidX"] != DBNull.Value && dr["centroidY"] != DBNull.Value)
                {
                    polygon.Centroid = new double[] { Convert.ToDouble(dr["centroidX"]), Convert.ToDouble(dr["centroidY"]) };
                }
                if (dr["area"] != DBNull.Value)
                {
                    polygon.Area = Convert.ToDouble(dr["area"]);
                    polygon.AreaUnits = LinearUnitTypes.SquareMeters;
                }
                if (dr["shapeGeog"] != DBNull.Value)
                {
                    polygon.SqlGeography = (SqlGeography)dr["shapeGeog"];
                }
                if (dr["shapeGeom"] != DBNull.Value)
                {
                    polygon.SqlGeometry = (SqlGeometry)dr["shapeGeom"];
                    polygon.SRID = polygon.SqlGeometry.STSrid.Value;
                }
                polygon.CoordinateUnits = CoordinateUnits;
                polygon.Valid = true;
                area.Geometry = polygon;

                referenceFeature.StreetAddressableGeographicFeature = area;
                referenceFeature.IsValidCandidate = true;
            }
            catch (Exception e)
            {
                referenceFeature.Exception = e;
                referenceFeature.ExceptionOccurred = true;
                referenceFeature.Error = e.Message;
                ret.Exception = e;
                ret.ExceptionOccurred = true;
                ret.Error = e.Message;
            }
            ret.Add(referenceFeature);
            ret.TimeEndGetFeaturesFromDataRow = DateTime.Now;
            return ret;
        }
    }
}
