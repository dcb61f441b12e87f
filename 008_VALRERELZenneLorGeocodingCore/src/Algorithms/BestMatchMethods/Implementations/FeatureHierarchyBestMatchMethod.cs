/*
 * Picks one Geocode from a result set in up to three passes over the same list. The first pass
 * takes the earliest candidate that is Valid with non-negative error bounds. If none qualifies,
 * the second takes the earliest Attempted one, and the third takes the first entry. If no pass
 * yields a geocode, which covers a null set, a null collection, an empty list or a null first
 * entry, a new Geocode built with 2.94 is returned instead. Callers therefore always get a
 * non-null object, stamped with FeatureMatchingHierarchy, which the constructor sets to
 * FeatureClassBased.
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
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.BestMatchMethods.AbstractClasses;

namespace VALREREL.ZenneLor.Geocoding.Core.Algorithms.BestMatchMethods.Implementations
{
		public class FeatureHierarchyBestMatchMethod : AbstractBestMatchMethod
		{
			public FeatureHierarchyBestMatchMethod()
				: base()
			{			
				FeatureMatchingHierarchy = FeatureMatchingSelectionMethod.FeatureClassBased;
			}
			
			public override Geocode GetBestMatch(GeocodeResultSet geocodeResultSet )
			{
				Geocode geocode = null;

				if (geocodeResultSet != null)
				{
					if (geocodeResultSet.GeocodeCollection != null)
					{
						if (geocodeResultSet.GeocodeCollection.Geocodes.Count > 0)
						{
							//best case, we get a valid match
							for (int i = 0; i < geocodeResultSet.GeocodeCollection.Geocodes.Count; i++)
							{
								Geocode candidate = geocodeResultSet.GeocodeCollection.Geocodes[i];

								// Null entries are skipped. Error bounds of exactly 0 pass and
								// negative bounds reject the candidate. Example: for [invalid,
								// valid with bounds -1, valid with bounds 5], the third entry is
								// chosen.
								if (candidate != null && candidate.Valid && candidate.GeocodedError.ErrorBounds >= 0)
								{
									geocode = candidate;
									break;
								}
							}

							//if we didn't get a valid match, lets look for anyone attempted
							if (geocode == null)
							{
								// This pass runs only when no valid candidate was found. It takes
								// the first non-null entry with Attempted set, whether or not it
								// is valid.
								for (int i = 0; i < geocodeResultSet.GeocodeCollection.Geocodes.Count; i++)
								{
									Geocode candidate = geocodeResultSet.GeocodeCollection.Geocodes[i];

									if (candidate != null)
									{
										if (candidate.Attempted)
										{
											geocode = candidate;
											break;
										}

									}
								}
							}

							//if we stil didn't get a valid match, then return the first result
							if (geocode == null)
							{
								// Index 0 cannot be out of range because the count was checked
								// above. A null first entry leaves geocode null for the fallback
								// below.
								Geocode first = geocodeResultSet.GeocodeCollection.Geocodes[0];
								if (first != null)
								{
									geocode = geocodeResultSet.GeocodeCollection.Geocodes[0];
								}
							}
						}

						
					}
					else
					{
						// This is the same fallback the null check below would produce; it is
						// built here for the null-collection case.
						geocode = new Geocode(2.94);
					}
				}
				if (geocode == null)
				{
					geocode = new Geocode(2.94);
				}
				// Applied on every return path, including to freshly built fallback objects.
				geocode.FM_SelectionMethod = this.FeatureMatchingHierarchy;
				return geocode;
			}
		}
}
