using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Configurations.ServerConfigurations;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Geocoders.FeatureMatching;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options;
using VALREREL.ZenneLor.Common.Core.Geocoders.ReferenceDatasets.Sources.AbstractClasses;
using VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Interfaces;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchingMethods;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.MatchScoreResults;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.Configurations.FeatureMatchingConfigurations;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureInterpolationResults;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.ReferenceSources;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure;

namespace VALREREL.ZenneLor.Geocoding.Core.Geocoders
{
    /// <summary>
    /// The local engine. It asks the configured reference sources in the configured order and
    /// stops at the first that gives a point (a source that covers other states only is
    /// skipped). Each source is asked for the address as given (Exact); when no candidate reaches
    /// the minimum score and the source is relaxable, again with one more of the configured
    /// relaxable attributes left out each time (Relaxed: a left-out attribute costs its whole
    /// weight in the score); and when still none does and the source is soundexable, a candidate
    /// of those queries whose configured soundex attributes (name, city) sound like the input's
    /// is scored without their spelling penalties (Soundex). The chosen candidate (the first of a
    /// tie) is interpolated by the source's methods in order, and with census output asked for,
    /// the point is placed in the census geographies. Every source asked adds one geocode.
    /// </summary>
    public class LocalGeocoder : AbstractGeocoder
    {
        #region Sources

        /// <summary>
        /// The class of each reference source type; a configured type without one is left out
        /// (see UnavailableSources).
        /// </summary>
        public static readonly Dictionary<ReferenceSourceType, Type> SourceClasses = new Dictionary<ReferenceSourceType, Type>
        {
            { ReferenceSourceType.ParcelGeometries, typeof(Parcels) },
            { ReferenceSourceType.BoundarySolutionsParcelCentroids, typeof(BoundarySolutionsParcelCentroids) },
            { ReferenceSourceType.Navteq2008, typeof(Navteq2008) },
            { ReferenceSourceType.Navteq2012, typeof(Navteq2012) },
            { ReferenceSourceType.ESRIStreetMapNorthAmerica, typeof(ESRIStreetMapNorthAmerica) },
            { ReferenceSourceType.Census2010TigerLines, typeof(TigerLines2010) },
            { ReferenceSourceType.Census2008TigerLines, typeof(TigerLines2008AsTables) },
            { ReferenceSourceType.Census2005TigerLines, typeof(TigerLines2005) },
            { ReferenceSourceType.Census2010Places, typeof(Census2010Places) },
            { ReferenceSourceType.Census2010States, typeof(Census2010States) },
            { ReferenceSourceType.Census2008States, typeof(Census2008States) },
        };

        /// <summary>
        /// The sources asked, in order.
        /// </summary>
        public List<AbstractFeatureSource> Sources { get; set; }

        /// <summary>
        /// Configured source types that no source of this build serves, and dynamic references
        /// whose rows cannot be read.
        /// </summary>
        public List<string> UnavailableSources { get; set; }

        #endregion

        public LocalGeocoder(GeocoderConfiguration geocoderConfiguration)
            : base(geocoderConfiguration)
        {
            UnavailableSources = new List<string>();
            Sources = BuildSources(geocoderConfiguration, UnavailableSources);
        }

        /// <summary>
        /// One source per configured type, in the order of the reference dataset configuration,
        /// each on the SQL Server of the server configuration in the database GetDatabaseName
        /// gives; then, with dynamic references on, one source for each reference data configuration
        /// in their folder.
        /// </summary>
        public static List<AbstractFeatureSource> BuildSources(GeocoderConfiguration geocoderConfiguration, List<string> unavailableSources)
        {
            List<AbstractFeatureSource> ret = new List<AbstractFeatureSource>();
            foreach (string name in geocoderConfiguration.ReferenceDatasetConfiguration.GetReferenceSourcesString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                ReferenceSourceType referenceSourceType;
                if (!Enum.TryParse(name.Trim(), out referenceSourceType))
                {
                    continue;
                }
                Type type;
                if (!SourceClasses.TryGetValue(referenceSourceType, out type))
                {
                    unavailableSources.Add(referenceSourceType.ToString());
                    continue;
                }
                string connectionString = GetConnectionString(geocoderConfiguration.ServerConfiguration, GetDatabaseName(referenceSourceType));
                ret.Add((AbstractFeatureSource)Activator.CreateInstance(type, DataProviderType.SqlServer, DatabaseType.SqlServer, connectionString));
            }
            if (geocoderConfiguration.ReferenceDatasetConfiguration.ShouldUseDynamicReferences)
            {
                foreach (ReferenceDataConfiguration configuration in geocoderConfiguration.ReferenceDatasetConfiguration.GetDynamicReferenceDatasets() ?? new List<ReferenceDataConfiguration>())
                {
                    try
                    {
                        ret.Add(new DynamicReferenceSource(configuration));
                    }
                    catch (NotSupportedException e)
                    {
                        unavailableSources.Add(e.Message);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// The reference database of a source: the census area sources read the census state or
        /// country files (as the census lookups do), every other source a database named after
        /// its type.
        /// </summary>
        public static string GetDatabaseName(ReferenceSourceType referenceSourceType)
        {
            switch (referenceSourceType)
            {
                case ReferenceSourceType.Census2010States:
                    return "Census2010CountryFiles";
                case ReferenceSourceType.Census2010Places:
                    return "Census2010StateFiles";
                case ReferenceSourceType.Census2008States:
                    return "Census2008CountryFiles";
                default:
                    return new ReferenceSourceTypeManager().GetReferenceSourceName(referenceSourceType);
            }
        }

        public static string GetConnectionString(ServerConfiguration serverConfiguration, string database)
        {
            return ConnectionStringManagerFactory.GetConnectionStringManager(DatabaseType.SqlServer, serverConfiguration.LocalServerPath, database, serverConfiguration.LocalServerUserName, serverConfiguration.LocalServerPassword, null).GetConnectionString(DataProviderType.SqlServer);
        }

        #region Geocoding

        protected override GeocodeResultSet GeocodeQuery(GeocodingQuery geocodingQuery)
        {
            GeocodeResultSet ret = new GeocodeResultSet();
            BaseOptions options = geocodingQuery.BaseOptions ?? new BaseOptions();
            GeocoderConfiguration configuration = options.GeocoderConfiguration ?? GeocoderConfiguration;
            double version = options.Version > 0 ? options.Version : configuration.Version;
            StreetAddress address = geocodingQuery.StreetAddress ?? new StreetAddress();

            foreach (AbstractFeatureSource source in Sources)
            {
                if (!Covers(source, address))
                {
                    continue;
                }
                Geocode geocode = GeocodeWithSource(source, address, configuration, options, version);
                ret.AddGeocode(geocode);
                if (geocode.Valid)
                {
                    break;
                }
            }

            if (ret.GeocodeCollection.Geocodes.Count == 0)
            {
                Geocode geocode = NewGeocode(address, version);
                geocode.Attempted = false;
                geocode.FM_ResultType = FeatureMatchingResultType.Unmatchable;
                geocode.QueryStatusCodes = QueryStatusCodes.NO_MATCH;
                geocode.ErrorMessage = "No reference source covers the address";
                if (UnavailableSources.Count > 0)
                {
                    geocode.ErrorMessage += "; not available in this build: " + String.Join(",", UnavailableSources.ToArray());
                }
                ret.AddGeocode(geocode);
            }
            return ret;
        }

        /// <summary>
        /// A source with coverage restrictions covers only the states they list.
        /// </summary>
        private static bool Covers(AbstractFeatureSource source, StreetAddress address)
        {
            if (!source.HasCoverageRestrictions || source.CoverageRestrictions == null)
            {
                return true;
            }
            foreach (string state in source.CoverageRestrictions)
            {
                if (String.Equals((state ?? "").Trim(), (address.State ?? "").Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        private static Geocode NewGeocode(StreetAddress address, double version)
        {
            Geocode geocode = new Geocode(version);
            geocode.InputAddress = address;
            geocode.ParsedAddress = address;
            return geocode;
        }

        /// <summary>
        /// The geocode one source gives; never throws.
        /// </summary>
        public Geocode GeocodeWithSource(AbstractFeatureSource source, StreetAddress address, GeocoderConfiguration configuration, BaseOptions options, double version)
        {
            DateTime start = DateTime.Now;
            Geocode geocode = NewGeocode(address, version);
            geocode.Attempted = true;
            geocode.SourceType = source.Name;
            geocode.FM_GeographyType = source.FeatureMatchingGeographyType;
            try
            {
                Attempt chosen = FindCandidate(source, address, configuration, geocode);
                if (chosen != null)
                {
                    SetMatch(geocode, source, chosen);
                    if (geocode.Valid && options.ShouldOutputCensusFields && configuration.CensusConfiguration.CensusPointIntersector != null)
                    {
                        AddCensus(geocode, configuration, address);
                    }
                }
            }
            catch (Exception e)
            {
                geocode.Valid = false;
                geocode.Exception = e;
                geocode.ExceptionOccurred = true;
                geocode.ErrorMessage = source.Name + ": " + e.Message;
                geocode.FM_ResultType = FeatureMatchingResultType.ExceptionOccurred;
                geocode.QueryStatusCodes = QueryStatusCodes.ERROR;
            }
            geocode.TimeTaken = DateTime.Now - start;
            geocode.TotalTimeTaken = geocode.TimeTaken;
            return geocode;
        }

        /// <summary>
        /// One query attempt: how it matched, what was left out, its best result and the candidate
        /// taken from it with its score.
        /// </summary>
        private class Attempt
        {
            public FeatureMatchTypes FeatureMatchType;
            public List<AddressComponents> RelaxedAttributes = new List<AddressComponents>();
            public ReferenceSourceQueryResultSet ResultSet;
            public ReferenceSourceQueryResult Result;
            public MatchedFeature Candidate;
            public double Score;
            public string Notes;
        }

        /// <summary>
        /// The first attempt whose candidate reaches the minimum score, or null with the reason
        /// written on the geocode.
        /// </summary>
        private Attempt FindCandidate(AbstractFeatureSource source, StreetAddress address, GeocoderConfiguration configuration, Geocode geocode)
        {
            FeatureMatchingConfiguration matching = configuration.FeatureMatchingConfiguration;
            List<Attempt> attempts = new List<Attempt>();

            Attempt attempt = RunAttempt(source, address, FeatureMatchTypes.Exact, new List<AddressComponents>(), configuration);
            attempts.Add(attempt);
            if (attempt.Score >= matching.MinimumMatchScore)
            {
                return attempt;
            }

            if (matching.ShouldUseAttributeRelaxation && source.IsRelaxable)
            {
                List<AddressComponents> relaxed = new List<AddressComponents>();
                foreach (AddressComponents addressComponent in matching.GetRelaxedAttributes())
                {
                    if (String.IsNullOrEmpty(GetPart(address, addressComponent)))
                    {
                        continue;
                    }
                    relaxed.Add(addressComponent);
                    attempt = RunAttempt(source, address, FeatureMatchTypes.Relaxed, new List<AddressComponents>(relaxed), configuration);
                    attempts.Add(attempt);
                    if (attempt.Score >= matching.MinimumMatchScore)
                    {
                        return attempt;
                    }
                }
            }

            if (matching.ShouldUseSoundex && source.IsSoundexable)
            {
                Attempt soundex = FindSoundexCandidate(attempts, matching.GetSoundexAttributes());
                if (soundex != null && soundex.Score >= matching.MinimumMatchScore)
                {
                    return soundex;
                }
            }

            double best = 0;
            List<string> errors = new List<string>();
            foreach (Attempt a in attempts)
            {
                best = Math.Max(best, a.Score);
                if (!String.IsNullOrEmpty(a.ResultSet.ErrorMessage) && !errors.Contains(a.ResultSet.ErrorMessage))
                {
                    errors.Add(a.ResultSet.ErrorMessage);
                }
            }
            geocode.Valid = false;
            geocode.MatchScore = best;
            geocode.QueryStatusCodes = QueryStatusCodes.NO_MATCH;
            geocode.FM_ResultType = best > 0 ? FeatureMatchingResultType.LessThanMinimumScore : FeatureMatchingResultType.Unmatchable;
            geocode.FM_Notes = best > 0 ? "Best score " + best + " is below the minimum " + matching.MinimumMatchScore : "No candidate found";
            geocode.ErrorMessage = String.Join("; ", errors.ToArray());
            return null;
        }

        private static Attempt RunAttempt(AbstractFeatureSource source, StreetAddress address, FeatureMatchTypes featureMatchType, List<AddressComponents> relaxedAttributes, GeocoderConfiguration configuration)
        {
            StreetAddress attempted = address.Clone();
            foreach (AddressComponents addressComponent in relaxedAttributes)
            {
                SetPart(attempted, addressComponent, null);
            }

            ParameterSet parameterSet = new ParameterSet(attempted, configuration);
            parameterSet.SourceStr = source.Name;
            parameterSet.MethodStr = FeatureMatcher.GetFeatureMatchTypeName(featureMatchType);
            parameterSet.ShouldAllowNearbyMatches = configuration.FeatureMatchingConfiguration.ShouldAllowNearbyMatches;
            parameterSet.AttemptedStreetAddress = attempted;
            parameterSet.RelaxableStreetAddress = RelaxableStreetAddress.FromStreetAddress(attempted);
            parameterSet.RelaxableStreetAddress.RelaxedAttributes = relaxedAttributes;

            Attempt ret = new Attempt();
            ret.FeatureMatchType = featureMatchType;
            ret.RelaxedAttributes = relaxedAttributes;
            if (relaxedAttributes.Count > 0)
            {
                ret.Notes = "Relaxed: " + String.Join(",", relaxedAttributes.ConvertAll(AddressComponentManager.GetAddressComponentName).ToArray());
            }
            return Score(ret, source, parameterSet);
        }

        private static Attempt Score(Attempt attempt, AbstractFeatureSource source, ParameterSet parameterSet)
        {
            attempt.ResultSet = source.GetFeaturesWithScoring(parameterSet);
            foreach (ReferenceSourceQueryResult result in attempt.ResultSet.ReferenceSourceQueryResults)
            {
                double score = result.GetTopCandidateScore();
                if (attempt.Result == null || score > attempt.Score)
                {
                    attempt.Result = result;
                    attempt.Score = score;
                }
            }
            if (attempt.Result != null && attempt.Score > 0)
            {
                attempt.Candidate = attempt.Result.GetTopCandidate();
            }
            return attempt;
        }

        /// <summary>
        /// The best candidate of the attempts once the spelling penalties of the soundex
        /// attributes that sound alike are given back.
        /// </summary>
        private static Attempt FindSoundexCandidate(List<Attempt> attempts, List<AddressComponents> soundexAttributes)
        {
            Attempt ret = null;
            foreach (Attempt attempt in attempts)
            {
                if (attempt.Result == null)
                {
                    continue;
                }
                foreach (ReferenceSourceQueryResult result in attempt.ResultSet.ReferenceSourceQueryResults)
                {
                    foreach (MatchedFeature candidate in result.MatchedFeatureCandidateSet.MatchedFeatures)
                    {
                        if (candidate.MatchScoreResult == null || candidate.MatchedAddress == null)
                        {
                            continue;
                        }
                        double score = candidate.MatchScore;
                        List<string> alike = new List<string>();
                        foreach (AddressComponents addressComponent in soundexAttributes)
                        {
                            string input = GetPart(candidate.MatchedAddress, addressComponent);
                            string feature = GetPart(candidate.MatchedFeatureAddress, addressComponent);
                            MatchScorePenaltyResult penalty = candidate.MatchScoreResult.GetMatchScorePenaltyResult(addressComponent);
                            if (penalty != null && penalty.PenaltyValue > 0 && !String.IsNullOrEmpty(input) && !String.IsNullOrEmpty(feature)
                                && SoundexEncoder.ComputeEncoding(input) == SoundexEncoder.ComputeEncoding(feature))
                            {
                                score += penalty.PenaltyValue;
                                alike.Add(AddressComponentManager.GetAddressComponentName(addressComponent));
                            }
                        }
                        score = Math.Min(100, score);
                        if (alike.Count > 0 && (ret == null || score > ret.Score))
                        {
                            ret = new Attempt();
                            ret.FeatureMatchType = FeatureMatchTypes.Soundex;
                            ret.RelaxedAttributes = attempt.RelaxedAttributes;
                            ret.ResultSet = attempt.ResultSet;
                            ret.Result = result;
                            ret.Candidate = candidate;
                            ret.Score = score;
                            ret.Notes = (attempt.Notes != null ? attempt.Notes + "; " : "") + "Soundex: " + String.Join(",", alike.ToArray());
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Fills the geocode from the chosen candidate and interpolates its point with the first
        /// of the source's methods that succeeds.
        /// </summary>
        private static void SetMatch(Geocode geocode, AbstractFeatureSource source, Attempt chosen)
        {
            MatchedFeature candidate = chosen.Candidate;
            geocode.MatchScore = chosen.Score;
            geocode.MatchType = FeatureMatcher.GetFeatureMatchTypeName(chosen.FeatureMatchType);
            geocode.MatchedLocationType = source.FeatureMatchingGeographyType.ToString();
            geocode.GeocodeQualityType = source.geocodeQualityType;
            geocode.MatchedFeature = candidate;
            geocode.MatchedAddress = candidate.MatchedAddress ?? new RelaxableStreetAddress();
            geocode.MatchedFeatureAddress = candidate.MatchedFeatureAddress;
            geocode.FM_Notes = chosen.Notes;

            int topCandidates = chosen.FeatureMatchType == FeatureMatchTypes.Soundex ? 1 : chosen.Result.NumberOfTopCandidates();
            geocode.FM_ResultCount = topCandidates;
            if (topCandidates > 1)
            {
                geocode.FM_ResultType = FeatureMatchingResultType.BrokenTie;
                geocode.FM_TieStrategy = TieHandlingStrategyType.FlipACoin;
                geocode.FM_TieNotes = topCandidates + " candidates tied at score " + chosen.Score + "; the first was taken";
            }
            else
            {
                geocode.FM_ResultType = FeatureMatchingResultType.Success;
            }

            List<string> errors = new List<string>();
            foreach (IInterpolationMethod method in source.InterpolationMethods)
            {
                FeatureInterpolationResult result = method.Interpolate(candidate);
                if (result.FeatureInterpolationResultType == FeatureInterpolationResultType.Success && result.Geometry is Point)
                {
                    geocode.Geometry = (Point)result.Geometry;
                    geocode.GeocodedError = result.GeocodedError;
                    geocode.RegionSize = result.GeocodedError.ErrorBounds.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    geocode.RegionSizeUnits = result.GeocodedError.ErrorBoundsUnit.ToString();
                    geocode.InterpolationType = method.InterpolationType;
                    geocode.InterpolationSubType = method.InterpolationSubType;
                    geocode.Valid = true;
                    geocode.QueryStatusCodes = QueryStatusCodes.MATCH;
                    return;
                }
                errors.Add(result.Error);
            }
            geocode.Valid = false;
            geocode.QueryStatusCodes = QueryStatusCodes.NO_MATCH;
            geocode.ErrorMessage = "Interpolation failed: " + String.Join("; ", errors.ToArray());
        }

        /// <summary>
        /// Places the point in the census geographies of its state; a failed lookup is noted on
        /// the geocode, which stays valid.
        /// </summary>
        private static void AddCensus(Geocode geocode, GeocoderConfiguration configuration, StreetAddress address)
        {
            string state = !String.IsNullOrEmpty(geocode.MatchedFeatureAddress.State) ? geocode.MatchedFeatureAddress.State : address.State;
            try
            {
                geocode.SetCensusRecords(configuration.CensusConfiguration.CensusPointIntersector.GetCensusRecords(geocode.Latitude, geocode.Longitude, state));
            }
            catch (Exception e)
            {
                geocode.ErrorMessage = "Census lookup failed: " + e.Message;
            }
        }

        #endregion

        #region Address parts

        private static string GetPart(StreetAddress address, AddressComponents addressComponent)
        {
            switch (addressComponent)
            {
                case AddressComponents.Number: return address.Number;
                case AddressComponents.PreDirectional: return address.PreDirectional;
                case AddressComponents.PreQualifier: return address.PreQualifier;
                case AddressComponents.PreType: return address.PreType;
                case AddressComponents.PreArticle: return address.PreArticle;
                case AddressComponents.StreetName: return address.StreetName;
                case AddressComponents.PostArticle: return address.PostArticle;
                case AddressComponents.PostQualifier: return address.PostQualifier;
                case AddressComponents.Suffix: return address.Suffix;
                case AddressComponents.PostDirectional: return address.PostDirectional;
                case AddressComponents.City: return address.City;
                case AddressComponents.State: return address.State;
                case AddressComponents.Zip: return address.ZIP;
                default: return null;
            }
        }

        private static void SetPart(StreetAddress address, AddressComponents addressComponent, string value)
        {
            switch (addressComponent)
            {
                case AddressComponents.Number: address.Number = value; break;
                case AddressComponents.PreDirectional: address.PreDirectional = value; break;
                case AddressComponents.PreQualifier: address.PreQualifier = value; break;
                case AddressComponents.PreType: address.PreType = value; break;
                case AddressComponents.PreArticle: address.PreArticle = value; break;
                case AddressComponents.StreetName: address.StreetName = value; break;
                case AddressComponents.PostArticle: address.PostArticle = value; break;
                case AddressComponents.PostQualifier: address.PostQualifier = value; break;
                case AddressComponents.Suffix: address.Suffix = value; break;
                case AddressComponents.PostDirectional: address.PostDirectional = value; break;
                case AddressComponents.City: address.City = value; break;
                case AddressComponents.State: address.State = value; break;
                case AddressComponents.Zip: address.ZIP = value; break;
            }
        }

        #endregion
    }
}
