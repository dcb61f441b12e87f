/*
 * Carries the outcome of one feature interpolation: the resulting geometry, its error measure, a
 * result type, and failure details held as a message, an exception and a flag.
 */
using System;
using System.Xml.Serialization;

using VALREREL.ZenneLor.Common.Core.Geocoders.ReferenceDatasets.Sources.Interfaces;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Interfaces;
using VALREREL.ZenneLor.Common.Core.Geocoders;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureInterpolationResults;
using VALREREL.ZenneLor.Common.Geometries;

namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods
{
		public class FeatureInterpolationResult
		{
			#region Constructors


			public FeatureInterpolationResult()
			{
				// GeocodedError is created up front so it is non-null on a new instance. Geometry
				// and the failure fields start unset.
				GeocodedError = new GeocodedError();
			}

			#endregion

			#region Properties

			public Geometry Geometry { get; set; }

			public GeocodedError GeocodedError { get; set; }

			public FeatureInterpolationResultType FeatureInterpolationResultType { get; set; }

			public string Error
			{
				get;
				set;
			}

			/// <summary>
			/// The exception is left out of XML serialization, so a deserialized result has a null
			/// Exception even when ExceptionOccurred is true.
			/// </summary>
			[XmlIgnore]
			public Exception Exception
			{
				get;
				set;
			}

			/// <summary>
			/// Not derived from Exception. The two are set independently, so test this flag rather
			/// than checking Exception for null.
			/// </summary>
			public bool ExceptionOccurred
			{
				get;
				set;
			}
			#endregion
		}
}
