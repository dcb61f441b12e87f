/*
 * Bundles what one geocoding work item needs: an integer index, the query to run and the
 * interpolation method to apply, all supplied together through the constructor.
 */
using System;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Interfaces;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries;


namespace VALREREL.ZenneLor.Geocoding.Core.Threads
{
		public class GeocoderThreadWorkObject
		{
			private int _Index;
			private IInterpolationMethod _InterpolationMethod;
			private GeocodingQuery _GeocodingQuery;

			#region Properties
			public int Index
			{
				get
				{
					return _Index;
				}
				set
				{
					_Index = value;
				}
			}


			public IInterpolationMethod InterpolationMethod
			{
				get
				{
					return _InterpolationMethod;
				}
				set
				{
					_InterpolationMethod = value;
				}
			}

			public GeocodingQuery GeocodingQuery
			{
				get
				{
					return _GeocodingQuery;
				}
				set
				{
					_GeocodingQuery = value;
				}
			}
			#endregion

			/// <summary>
			/// No null or range checks: all three values are stored as given and can still be
			/// replaced through the setters afterwards.
			/// </summary>
			public GeocoderThreadWorkObject(int index, GeocodingQuery query, IInterpolationMethod interpolationMethod)
			{
				Index = index;
				GeocodingQuery = query;
				InterpolationMethod = interpolationMethod;
			}

		}
}
