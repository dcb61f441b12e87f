/*
 * Sets up a PointMethod as the geometric-centroid form of areal interpolation over a given feature
 * source, named METHOD_POLYGON_CENTROID with method number 21.
 */
using System.Xml.Serialization;

using VALREREL.ZenneLor.Common.Core.Geocoders.ReferenceDatasets.Sources.Interfaces;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Interfaces;
using VALREREL.ZenneLor.Common.Core.Geocoders;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Geocoding.Core.Queries;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureInterpolationResults;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;

namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Implementations
{
		public class PolygonCentroidMethod : PointMethod
		{
			#region Constructors


			/// <summary>
			/// Sets none of the values the other constructor fills; they keep whatever
			/// PointMethod's constructor gives them.
			/// </summary>
			public PolygonCentroidMethod()
				: base()
			{
			}

			/// <summary>
			/// PointMethod's parameterless constructor runs first, and its values for source, name,
			/// method number, type and subtype are then overwritten here.
			/// </summary>
			public PolygonCentroidMethod(IFeatureSource featureSource)
			{
				FeatureSource = featureSource;
				Name = "METHOD_POLYGON_CENTROID";
				Method = 21;
				InterpolationType = InterpolationType.ArealInterpolation;
				InterpolationSubType = InterpolationSubType.ArealInterpolationGeometricCentroid;
			}

			#endregion
		}

}
