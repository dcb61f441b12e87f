/*
 * Gives best-match selectors a shared base: each subclass supplies GetBestMatch, which picks one
 * Geocode out of a GeocodeResultSet. The base stores a grid size with its area unit, plus the
 * feature-matching selection method. The parameterless constructor fills the grid settings with
 * 100 in SquareMetersKilometers. FeatureMatchingHierarchy is not set here and keeps its default
 * until a subclass or caller assigns it.
 */
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Geocoders.FeatureMatching;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Geographics.Units;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.BestMatchMethods.Interfaces;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Interfaces;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;
using VALREREL.ZenneLor.Geocoding.Core.Queries;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;

namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.BestMatchMethods.AbstractClasses
{
		public abstract class AbstractBestMatchMethod : IBestMatchMethod
		{
			/// <summary>
			/// Subclasses decide how to handle a null or empty result set; this class adds no
			/// checks around the call.
			/// </summary>
			public abstract Geocode GetBestMatch(GeocodeResultSet geocodeResultSet );

			public AbstractBestMatchMethod()
				: this(100, AreaUnitType.SquareMetersKilometers)
			{
			}

			/// <summary>
			/// Values are stored as given, with no range or unit check, so a zero or negative size
			/// is kept.
			/// </summary>
			public AbstractBestMatchMethod(double gridSize, AreaUnitType gridSizeUnit)
			{
				GridSize = gridSize;
				GridSizeUnit = gridSizeUnit;
			}

			public FeatureMatchingSelectionMethod FeatureMatchingHierarchy
			{
				get;
				set;
			}

			public double GridSize
			{
				get;
				set;
			}

			public AreaUnitType GridSizeUnit
			{
				get;
				set;
			}
		}
}
