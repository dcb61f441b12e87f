/*
 * Holds the outcome of one reference-source query for a street address: the SqlCommand that was
 * run, the matched feature candidates, timing marks, per-step duration arrays, and statistics that
 * computed properties derive from them. A caller builds it from a ParameterSet and a command,
 * brackets the query with Start and End, and fills MatchedFeatureCandidateSet. It then calls
 * ScoreAllMatchedFeatures so that each candidate carries a MatchScore before GetTopCandidateScore,
 * NumberOfTopCandidates, GetTopCandidate and GetTopCandidateArea read those scores. For Census or
 * Nickle feature types, CalculateAverageBlockSizes groups candidate block sizes by lowercased
 * street name and ZIP into two nested Hashtables, which GetAverageBlockSize then reads. The
 * scorers receive this instance itself together with its NumericStringManager.
 */
using System;
using System.Data.SqlClient;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchingMethods;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.Common.Core.Geocoders.FeatureMatching;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Core.Maths.NumericStrings;
using VALREREL.ZenneLor.Geocoding.Core.Queries;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms;

namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries
{

    /// <summary>
    /// The public parameterless constructor lets serializers create an instance before setting its
    /// properties. The other constructor is where the candidate set, the tables and the derived
    /// names are set up.
    /// </summary>
    [Serializable]
    public class ReferenceSourceQueryResult
    {
        public string Error;
        /// <summary>
        /// Created empty in the constructor and filled by callers. Every scoring, block-size and
        /// top-candidate method iterates its MatchedFeatures.
        /// </summary>
        public MatchedFeatureCandidateSet MatchedFeatureCandidateSet { get; set; }
        public string SourceName { get; set; }
        public string MethodName { get; set; }
        public string Side { get; set; }
        public RelaxableStreetAddress RelaxableStreetAddress { get; set; }
        public StreetAddress StreetAddress { get; set; }
        public StreetAddress AttemptedStreetAddress { get; set; }
        /// <summary>
        /// Maps a lowercased street name to an inner Hashtable of ZIP to a List&lt;int&gt; of raw
        /// block sizes. CalculateAverageBlockSizes fills it, and it starts empty from the
        /// constructor.
        /// </summary>
        public Hashtable BlockSizesRawNamesHashTable { get; set; }
        /// <summary>
        /// Uses the same two-level keys as the raw table, but each ZIP maps to a boxed double
        /// average. GetAverageBlockSize reads only this table.
        /// </summary>
        public Hashtable BlockSizesCalculatedNamesHashTable { get; set; }

        public ReferenceFeatureType ReferenceFeatureType { get; set; }
        /// <summary>
        /// Handed to both scorers in ScoreAllMatchedFeatures; if it is never set, they receive
        /// null.
        /// </summary>
        public NumericStringManager NumericStringManager { get; set; }

        // these may or may not be serialized into the xml log file
        [XmlIgnore]
        public SqlCommand SqlCommand { get; set; } // underlying Sql for this street address
        /// <summary>
        /// Returns the bare command text, or an empty string when no command is attached, so
        /// ToString never dereferences a null command.
        /// </summary>
        public string Sql
        { 
            get { 
                
                string ret = "";
                if (SqlCommand != null)
                {
                    
                    ret = SqlCommand.CommandText;
                }

                return ret;
            } 
        } // underlying Sql for this street address

        public string SqlQueryable
        {
            get
            {
           
                string ret = "";
                if (SqlCommand != null)
                {

                    if (SqlCommand.Parameters != null)
                    {
                        foreach (SqlParameter sqlParameter in SqlCommand.Parameters)
                        {
                            ret += "DECLARE @" + sqlParameter.ParameterName + " VARCHAR(255) ;" + Environment.NewLine;
                        }
                        // A second pass, so that every variable is declared before any assignment.
                        foreach (SqlParameter sqlParameter in SqlCommand.Parameters)
                        {
                            ret += "SELECT @" + sqlParameter.ParameterName + "='" + sqlParameter.SqlValue + "' ;" + Environment.NewLine;
                        }
                    }

                    ret += SqlCommand.CommandText;
                }

                return ret;
            }
        } // underlying Sql for this street address

        // for diagnostics
        [XmlIgnore]
        public Exception Exception { get; set; }
        public bool ExceptionOccurred { get; set; }
        public string ErrorMessage { get; set; } // for mirroring
        /// <summary>
        /// Set by End(int) from the record count passed in; it stays 0 when only End() is used.
        /// </summary>
        public int NumberOfResultRows { get; set; }


        public int NumberOfValidCandidates { get; set; }
        public int NumberOfInValidCandidates { get; set; }

        public TimeSpan Duration
        {
            get
            {
                // The 99-hour span is what callers and ToString see whenever either time mark is
                // missing.
                TimeSpan ts = new TimeSpan(99, 0, 0);
                // A time never set is DateTime.MinValue, and then the fallback is returned.
                if (this.TimeStart != DateTime.MinValue && this.TimeEnd != DateTime.MinValue)
                {
                    // Subtracting ticks gives a negative span if End is called before Start.
                    ts = new TimeSpan(this.TimeEnd.Ticks - this.TimeStart.Ticks);
                }
                return ts;
            }
        }

        /// <summary>
        /// Same rule as Duration, over the result-set looping marks: both must be set, otherwise
        /// the 99-hour fallback is returned.
        /// </summary>
        public TimeSpan DurationResultSetLooping
        {
            get
            {
                TimeSpan ts = new TimeSpan(99, 0, 0);
                if (this.TimeStartResultSetLooping != DateTime.MinValue && this.TimeEndResultSetLooping != DateTime.MinValue)
                {
                    ts = new TimeSpan(this.TimeEndResultSetLooping.Ticks - this.TimeStartResultSetLooping.Ticks);
                }
                return ts;
            }
        }

        /// <summary>
        /// Same rule as Duration, over the block-size calculating marks.
        /// </summary>
        public TimeSpan DurationBlockSizeCalculating
        {
            get
            {
                TimeSpan ts = new TimeSpan(99, 0, 0);
                if (this.TimeStartBlockSizeCalculating != DateTime.MinValue && this.TimeEndBlockSizeCalculating != DateTime.MinValue)
                {
                    ts = new TimeSpan(this.TimeEndBlockSizeCalculating.Ticks - this.TimeStartBlockSizeCalculating.Ticks);
                }
                return ts;
            }
        }

        /// <summary>
        /// Same rule as Duration, over the scoring marks.
        /// </summary>
        public TimeSpan DurationScoring
        {
            get
            {
                TimeSpan ts = new TimeSpan(99, 0, 0);
                if (this.TimeStartScoring != DateTime.MinValue && this.TimeEndScoring != DateTime.MinValue)
                {
                    ts = new TimeSpan(this.TimeEndScoring.Ticks - this.TimeStartScoring.Ticks);
                }
                return ts;
            }
        }
        /// <summary>
        /// Arrays of per-item timings supplied by callers. Average properties exist for the
        /// minimum-blocks, numeric-checking, both data-row and alias-parsing arrays.
        /// GetMatchFromFeature, CheckMatchesContainsFeatureId and AddMatch have only Sum
        /// properties.
        /// </summary>
        public double[] DurationCalculatingMinBlocksAway { get; set; }
        public double[] DurationNumericChecking { get; set; }
        public double[] DurationGetFeaturesFromDataRow { get; set; }
        public double[] DurationGetFeatureFromDataRow { get; set; }
        public double[] DurationGetMatchFromFeature { get; set; }
        public double[] DurationCheckMatchesContainsFeatureId { get; set; }
        public double[] DurationAddMatch { get; set; }
        
        public double[] DurationAliasAddressParsing { get; set; }

        /// <summary>
        /// Each read builds a new DescriptiveStatisticsCalculator over the whole array and runs
        /// CalculateStatistics, so the work is repeated on every access. A null array gives 0
        /// without touching the calculator.
        /// </summary>
        public double AverageDurationCalculatingMinBlocksAway
        {
            get
            {
                double ret = 0;
                if (DurationCalculatingMinBlocksAway != null)
                {
                    Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator descriptiveStatisticsCalculator = new Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator(DurationCalculatingMinBlocksAway);
                    descriptiveStatisticsCalculator.CalculateStatistics();
                    ret = descriptiveStatisticsCalculator.Average;
                }

                return ret;
            }
        }

        /// <summary>
        /// Same pattern over DurationNumericChecking.
        /// </summary>
        public double AverageDurationNumericChecking
        {
            get
            {
                double ret = 0;
                if (DurationNumericChecking != null)
                {
                    Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator descriptiveStatisticsCalculator = new Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator(DurationNumericChecking);
                    descriptiveStatisticsCalculator.CalculateStatistics();
                    ret = descriptiveStatisticsCalculator.Average;
                }

                return ret;
            }
        }

        /// <summary>
        /// Same pattern over DurationGetFeatureFromDataRow, the single-feature timings.
        /// </summary>
        public double AverageDurationGetFeatureFromDataRow
        {
            get
            {
                double ret = 0;
                if (DurationGetFeatureFromDataRow != null)
                {
                    Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator descriptiveStatisticsCalculator = new Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator(DurationGetFeatureFromDataRow);
                    descriptiveStatisticsCalculator.CalculateStatistics();
                    ret = descriptiveStatisticsCalculator.Average;
                }

                return ret;
            }
        }

        /// <summary>
        /// Same pattern over DurationGetFeaturesFromDataRow, the plural-name timings.
        /// </summary>
        public double AverageDurationGetFeaturesFromDataRow
        {
            get
            {
                double ret = 0;
                if (DurationGetFeaturesFromDataRow != null)
                {
                    Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator descriptiveStatisticsCalculator = new Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator(DurationGetFeaturesFromDataRow);
                    descriptiveStatisticsCalculator.CalculateStatistics();
                    ret = descriptiveStatisticsCalculator.Average;
                }

                return ret;
            }
        }

        /// <summary>
        /// Same pattern over DurationAliasAddressParsing.
        /// </summary>
        public double AverageDurationAliasAddressParsing
        {
            get
            {
                double ret = 0;
                if (DurationAliasAddressParsing != null)
                {
                    Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator descriptiveStatisticsCalculator = new Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator(DurationAliasAddressParsing);
                    descriptiveStatisticsCalculator.CalculateStatistics();
                    ret = descriptiveStatisticsCalculator.Average;
                }

                return ret;
            }
        }

        /// <summary>
        /// Same construction as the averages, but it reads Sum; a null array gives 0.
        /// </summary>
        public double SumDurationCalculatingMinBlocksAway
        {
            get
            {
                double ret = 0;
                if (DurationCalculatingMinBlocksAway != null)
                {
                    Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator descriptiveStatisticsCalculator = new Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator(DurationCalculatingMinBlocksAway);
                    descriptiveStatisticsCalculator.CalculateStatistics();
                    ret = descriptiveStatisticsCalculator.Sum;
                }

                return ret;
            }
        }

        public double SumDurationNumericChecking
        {
            get
            {
                double ret = 0;
                if (DurationNumericChecking != null)
                {
                    Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator descriptiveStatisticsCalculator = new Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator(DurationNumericChecking);
                    descriptiveStatisticsCalculator.CalculateStatistics();
                    ret = descriptiveStatisticsCalculator.Sum;
                }

                return ret;
            }
        }

        public double SumDurationGetFeatureFromDataRow
        {
            get
            {
                double ret = 0;
                if (DurationGetFeatureFromDataRow != null)
                {
                    Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator descriptiveStatisticsCalculator = new Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator(DurationGetFeatureFromDataRow);
                    descriptiveStatisticsCalculator.CalculateStatistics();
                    ret = descriptiveStatisticsCalculator.Sum;
                }

                return ret;
            }
        }

        public double SumDurationGetFeaturesFromDataRow
        {
            get
            {
                double ret = 0;
                if (DurationGetFeaturesFromDataRow != null)
                {
                    Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator descriptiveStatisticsCalculator = new Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator(DurationGetFeaturesFromDataRow);
                    descriptiveStatisticsCalculator.CalculateStatistics();
                    ret = descriptiveStatisticsCalculator.Sum;
                }

                return ret;
            }
        }

        public double SumDurationAliasAddressParsing
        {
            get
            {
                double ret = 0;
                if (DurationAliasAddressParsing != null)
                {
                    Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator descriptiveStatisticsCalculator = new Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator(DurationAliasAddressParsing);
                    descriptiveStatisticsCalculator.CalculateStatistics();
                    ret = descriptiveStatisticsCalculator.Sum;
                }

                return ret;
            }
        }

        /// <summary>
        /// The sum of this array and the next two are the only statistics offered for them.
        /// </summary>
        public double SumDurationGetMatchFromFeature
        {
            get
            {
                double ret = 0;
                if (DurationGetMatchFromFeature != null)
                {
                    Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator descriptiveStatisticsCalculator = new Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator(DurationGetMatchFromFeature);
                    descriptiveStatisticsCalculator.CalculateStatistics();
                    ret = descriptiveStatisticsCalculator.Sum;
                }

                return ret;
            }
        }

        public double SumDurationCheckMatchesContainsFeatureId
        {
            get
            {
                double ret = 0;
                if (DurationCheckMatchesContainsFeatureId != null)
                {
                    Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator descriptiveStatisticsCalculator = new Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator(DurationCheckMatchesContainsFeatureId);
                    descriptiveStatisticsCalculator.CalculateStatistics();
                    ret = descriptiveStatisticsCalculator.Sum;
                }

                return ret;
            }
        }

        public double SumDurationAddMatch
        {
            get
            {
                double ret = 0;
                if (DurationAddMatch != null)
                {
                    Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator descriptiveStatisticsCalculator = new Common.Core.Maths.Statistics.DescriptiveStatisticsCalculator(DurationAddMatch);
                    descriptiveStatisticsCalculator.CalculateStatistics();
                    ret = descriptiveStatisticsCalculator.Sum;
                }

                return ret;
            }
        }

        /// <summary>
        /// Nothing in this class sets this flag; ToString prints it as the first column.
        /// </summary>
        public bool Attempted { get; set; }

        public DateTime TimeStart { get; set; } // start time for the underlying query
        public DateTime TimeEnd { get; set; } // end time for the underlying query

        public DateTime TimeStartResultSetLooping { get; set; } // start time for the result set looping
        public DateTime TimeEndResultSetLooping { get; set; } // end time for the result set looping

        public DateTime TimeStartBlockSizeCalculating { get; set; } // start time for the block size calculating
        public DateTime TimeEndBlockSizeCalculating { get; set; } // end time for the block size calculating

        public DateTime TimeStartScoring { get; set; } // start time for the scoring
        public DateTime TimeEndScoring { get; set; } // end time for the scoring

        /// <summary>
        /// Set once in the constructor from FeatureMatchType. Assigning FeatureMatchType later does
        /// not refresh this string.
        /// </summary>
        public string MatchTypesString { get; set; }
        /// <summary>
        /// Holds names rather than enum values; the constructor converts them so they can be
        /// written out as text.
        /// </summary>
        public string[] RelaxedAttributes { get; set; }
        public FeatureMatchTypes FeatureMatchType { get; set; }

        /// <summary>
        /// Joins the names with commas and no spaces, so {"A","B"} gives A,B. A null or empty array
        /// gives an empty string.
        /// </summary>
        public string RelaxedAttributesString
        {
            get
            {
                string ret = "";

                if (RelaxedAttributes != null)
                {
                    for (int i = 0; i < RelaxedAttributes.Length; i++)
                    {
                        // The comma goes before every element except the first, so there is no
                        // trailing separator.
                        if (i > 0)
                        {
                            ret += ",";
                        }
                        ret += RelaxedAttributes[i];
                    }
                }

                return ret;
            }
        }

        /// <summary>
        /// Chains with null inputs and Unknown, so the candidate set and both tables are still
        /// created. XmlSerializer needs a public parameterless constructor.
        /// </summary>
        public ReferenceSourceQueryResult()
            : this(null, null, FeatureMatchTypes.Unknown)
        {
        }

        /// <summary>
        /// Copies the source name, method name and three addresses from the ParameterSet, keeps the
        /// command and the match type, and turns the relaxed attributes into names.
        /// </summary>
        public ReferenceSourceQueryResult(ParameterSet parameterSet, SqlCommand sqlCommand, FeatureMatchTypes matchType)
        {
            // With a null ParameterSet, the names and addresses stay null, which also skips the
            // relaxed-attribute copy below.
            if (parameterSet != null)
            {
                SourceName = parameterSet.SourceStr;
                MethodName = parameterSet.MethodStr;
                StreetAddress = parameterSet.StreetAddress;
                RelaxableStreetAddress = parameterSet.RelaxableStreetAddress;
                AttemptedStreetAddress = parameterSet.AttemptedStreetAddress;
            }

            SqlCommand = sqlCommand;
            FeatureMatchType = matchType;

            if (RelaxableStreetAddress != null)
            {
                if (RelaxableStreetAddress.RelaxedAttributes != null)
                {
                    // Each AddressComponents entry becomes its name through
                    // AddressComponentManager, keeping the order and count of the source list.
                    RelaxedAttributes = new string[RelaxableStreetAddress.RelaxedAttributes.Count];

                    for (int i = 0; i < RelaxableStreetAddress.RelaxedAttributes.Count; i++)
                    {
                        AddressComponents ac = RelaxableStreetAddress.RelaxedAttributes[i];

                        RelaxedAttributes[i] = AddressComponentManager.GetAddressComponentName(ac);
                    }
                }
            }


            MatchTypesString = FeatureMatcher.GetFeatureMatchTypeName(FeatureMatchType);

            // These three are always created, so later methods can read MatchedFeatures.Count and
            // the tables without null checks.
            MatchedFeatureCandidateSet = new MatchedFeatureCandidateSet();
            this.BlockSizesRawNamesHashTable = new Hashtable();
            this.BlockSizesCalculatedNamesHashTable = new Hashtable();
        }

        // Averages the block sizes of the matched streets per street name and zip
        public void CalculateAverageBlockSizes()
        {
            // Only Census and Nickle pass. Any other feature type throws with the type in the
            // message, even when there are no candidates.
            if (this.ReferenceFeatureType == ReferenceFeatureType.Census || this.ReferenceFeatureType == ReferenceFeatureType.Nickle)
            {
                // With no candidates, nothing is added and the calculated table keeps whatever it
                // already held.
                if (MatchedFeatureCandidateSet.MatchedFeatures.Count > 0)
                {
                    foreach (MatchedFeature matchedFeature in MatchedFeatureCandidateSet.MatchedFeatures)
                    {
                        // This is an exact type comparison: only features whose runtime type is
                        // NickleStreet itself are counted, not subclasses, and all other features
                        // are skipped.
                        if (matchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.GetType() == typeof(NickleStreet))
                        {
                            NickleStreet nickleStreet = (NickleStreet)matchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature;

                            // Get blockrange object
                            Common.GeographicFeatures.Streets.AddressRange blockrange = null;
                            // The block size comes from the first non-null range in this order:
                            // AddressRangeSuper, then AddressRangeHouseNumberRangeMajor, then
                            // AddressRangeMajor, which may itself be null.
                            if (nickleStreet.AddressRangeSuper != null)
                            {
                                blockrange = nickleStreet.AddressRangeSuper;
                            }
                            else if (nickleStreet.AddressRangeHouseNumberRangeMajor != null)
                            {
                                blockrange = nickleStreet.AddressRangeHouseNumberRangeMajor;
                            }
                            else
                            {
                                blockrange = nickleStreet.AddressRangeMajor;
                            }

                            if (blockrange != null)
                            {
                                // Ranges of size 1 or less are not recorded and take no part in
                                // any average.
                                if (blockrange.Size > 1)
                                {
                                    // Lowercasing lets names that differ only in case share one
                                    // entry, while the ZIP is used exactly as stored. A null
                                    // StreetName throws here, and a null ZIP makes the Hashtable
                                    // Contains and Add calls throw.
                                    string normalizedName = matchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.StreetName.ToLower();
                                    string zip = matchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.ZIP;

                                    int houseNumberRange = blockrange.Size;

                                    // track the block sizes for this street name
                                    if (BlockSizesRawNamesHashTable.Contains(normalizedName))
                                    {
                                        // For a street name already present, the size is appended
                                        // to that ZIP's list, or a new list is started for a ZIP
                                        // not yet seen under this name.
                                        Hashtable zipHashtable = (Hashtable)BlockSizesRawNamesHashTable[normalizedName];
                                        if (zipHashtable.Contains(zip))
                                        {
                                            List<int> houseNumberRanges = (List<int>)zipHashtable[zip];
                                            houseNumberRanges.Add(houseNumberRange);
                                        }
                                        else
                                        {
                                            List<int> houseNumberRanges = new List<int>();
                                            houseNumberRanges.Add(houseNumberRange);
                                            zipHashtable.Add(zip, houseNumberRanges);
                                        }
                                    }
                                    else
                                    {
                                        // if not, add the street name as a key, and a list of it's block sizes
                                        List<int> houseNumberRanges = new List<int>();
                                        houseNumberRanges.Add(houseNumberRange);
                                        Hashtable zipHashtable = new Hashtable();
                                        zipHashtable.Add(zip, houseNumberRanges);
                                        BlockSizesRawNamesHashTable.Add(normalizedName, zipHashtable);

                                    }
                                }
                            }
                        }
                    }

                    if (MatchedFeatureCandidateSet.MatchedFeatures.Count > 0)
                    {
                        // In the second pass, each street name gets a fresh inner table of ZIP
                        // averages. Call this method only once per instance: a second call re-adds
                        // names already in the calculated table, Hashtable.Add then throws an
                        // ArgumentException, and the raw lists would still hold the earlier sizes.
                        foreach (string street in BlockSizesRawNamesHashTable.Keys)
                        {
                            Hashtable blockSizesHashTable = new Hashtable();

                            Hashtable zipHashtable = (Hashtable)BlockSizesRawNamesHashTable[street];
                            foreach (string zip in zipHashtable.Keys)
                            {
                                List<int> houseNumberRanges = (List<int>)zipHashtable[zip];


                                // Every list has at least one entry, because lists are created
                                // only with a size in them, so the count is never zero. For
                                // example, sizes 100 and 200 for main st in one ZIP give (100 +
                                // 200) / 2 = 150.
                                double countDoubleValue = Convert.ToDouble(houseNumberRanges.Count);


                                double totalHouseNumberRangeSum = 0;
                                double total = 0;

                                foreach (int hnr in houseNumberRanges)
                                {
                                    totalHouseNumberRangeSum += hnr;
                                }

                                total = totalHouseNumberRangeSum / countDoubleValue;

                                blockSizesHashTable.Add(zip, total);

                            }

                            BlockSizesCalculatedNamesHashTable.Add(street, blockSizesHashTable);
                        }
                    }
                }
            }
            else
            {
                throw new Exception("Average block size is only applicable to Nickle and Dime reference feature types: " + this.ReferenceFeatureType);
            }
        }

        /// <summary>
        /// Looks up the averaged size for a street name and ZIP. The name is lowercased to match
        /// the stored keys, while the ZIP must match exactly. Returns 0 when the name or ZIP is
        /// absent, including before CalculateAverageBlockSizes has run. A null streetName throws
        /// NullReferenceException.
        /// </summary>
        public double GetAverageBlockSize(string streetName, string zip)
        {
            double ret = 0;

            streetName = streetName.ToLower();

            if (BlockSizesCalculatedNamesHashTable.Contains(streetName))
            {
                Hashtable zipHashtable = (Hashtable)BlockSizesCalculatedNamesHashTable[streetName];
                if (zipHashtable.Contains(zip))
                {
                    ret = (double)zipHashtable[zip];
                }
            }

            return ret;
        }

        /// <summary>
        /// Scores each candidate in place. MatchUnmatchScorer applies the weighting scheme and is
        /// handed a Levenshtein edit-distance scorer chosen for this ReferenceFeatureType. Both
        /// scorers get the same NumericStringManager, and the result object itself is passed to
        /// GetMatchScore.
        /// </summary>
        public void ScoreAllMatchedFeatures(ParameterSet parameterSet, AttributeWeightingScheme attributeWeightingScheme)
        {
            if (MatchedFeatureCandidateSet.MatchedFeatures.Count > 0)
            {
                MatchUnmatchScorer matchUnmatchScorer = new MatchUnmatchScorer(attributeWeightingScheme);
                matchUnmatchScorer.NumericStringManager = NumericStringManager;

                FeatureMatchScorerManager featureMatchScorerManager = new FeatureMatchScorerManager();

                // The scorer type, subtype and feature type together select which IMatchScorer the
                // manager returns.
                VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.Interfaces.IMatchScorer featureMatchScorer = featureMatchScorerManager.GetMatchScorer(FeatureMatchScorerType.EditDistance, FeatureMatchScorerSubType.LevenshteinEditDistance, this.ReferenceFeatureType);
                featureMatchScorer.NumericStringManager = NumericStringManager;

                int i = 0;
                foreach (MatchedFeature matchedFeature in MatchedFeatureCandidateSet.MatchedFeatures)
                {

                    // A failure on one candidate is recorded on that candidate and the loop moves
                    // on. Valid is set to true only for candidates whose scoring and match typing
                    // both finished.
                    try
                    {

                        matchedFeature.MatchScoreStartTimer = DateTime.Now;

                        // MatchScore is copied out of the score result so that the top-candidate
                        // methods can compare plain doubles.
                        matchedFeature.MatchScoreResult = matchUnmatchScorer.GetMatchScore(parameterSet, parameterSet.StreetAddress, matchedFeature.MatchedFeatureAddress, matchedFeature.MatchedReferenceFeature, this, featureMatchScorer);

                        matchedFeature.MatchScore = matchedFeature.MatchScoreResult.MatchScore;

                        matchedFeature.MatchScoreEndTimer = DateTime.Now;



                        // Match typing runs only after MatchScore has been stored on the feature,
                        // and it is timed separately from scoring.
                        matchedFeature.MatchTypeStartTimer = DateTime.Now;
                        matchedFeature.FeatureMatchTypes = FeatureMatchTypeManager.GetMatchType(matchedFeature, parameterSet.StreetAddress);
                        matchedFeature.MatchTypeEndTimer = DateTime.Now;

                        matchedFeature.Valid = true;
                    }
                    catch (Exception exc)
                    {
                        matchedFeature.Exception = exc;
                        matchedFeature.ExceptionOccurred = true;
                        matchedFeature.Error = exc.Message;
                    }
                    i++;
                }

            }
        }

        /// <summary>
        /// Start and End bracket the underlying query; Duration stays at its fallback until both
        /// have run.
        /// </summary>
        public void Start()
        {
            TimeStart = DateTime.Now;
        }

        public void End()
        {
            TimeEnd = DateTime.Now;
        }

        /// <summary>
        /// Also stores the row count that ToString prints.
        /// </summary>
        public void End(int recordCount)
        {
            TimeEnd = DateTime.Now;
            NumberOfResultRows = recordCount;
        }

        /// <summary>
        /// Returns the largest MatchScore, starting from 0, so an empty set or all scores at or
        /// below 0 give 0. Any exception is rethrown wrapped, with the method name added and the
        /// original kept as the inner exception.
        /// </summary>
        public double GetTopCandidateScore()
        {
            double ret = 0;

            try
            {
                if (MatchedFeatureCandidateSet.MatchedFeatures.Count > 0)
                {
                    foreach (MatchedFeature matchedFeature in MatchedFeatureCandidateSet.MatchedFeatures)
                    {
                        if (matchedFeature.MatchScore > ret)
                        {
                            ret = matchedFeature.MatchScore;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Exception in GetTopCandidateScore: " + exc.Message, exc);
            }

            return ret;
        }

        /// <summary>
        /// A tie means at least two top-scoring candidates with different addresses, as counted by
        /// NumberOfTopCandidates.
        /// </summary>
        public bool HasTopCandidateTie()
        {
            return (NumberOfTopCandidates() > 1);
        }

        /// <summary>
        /// Counts candidates holding the top score. The first one found is the reference, and each
        /// later tie whose MatchedFeatureAddress is not Equal to it adds one. For example, scores
        /// of 0.9 at X, 0.9 at X and 0.9 at Y give 2. Two later ties that share an address with
        /// each other but not with the first both count. Returns 0 when the top score is 0.
        /// </summary>
        public int NumberOfTopCandidates()
        {
            double topCandidateScore = GetTopCandidateScore();
            int ret = 0;

            MatchedFeature topCandidate = null;

            try
            {
                if (topCandidateScore > 0)
                {
                    if (MatchedFeatureCandidateSet.MatchedFeatures.Count > 0)
                    {
                        foreach (MatchedFeature mf in MatchedFeatureCandidateSet.MatchedFeatures)
                        {
                            // Exact double equality holds because the top score was read from one
                            // of these same stored values.
                            if (mf.MatchScore == topCandidateScore)
                            {
                                if (topCandidate == null)
                                {
                                    topCandidate = mf;
                                    ret = 1;
                                }
                                else
                                {
                                    if (!topCandidate.MatchedFeatureAddress.Equals(mf.MatchedFeatureAddress))
                                    {
                                        ret++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Exception in NumberOfTopCandidates: " + exc.Message, exc);
            }

            return ret;
        }

        /// <summary>
        /// Returns the first candidate, in set order, whose score equals the top score. When no
        /// score is above 0, it returns a new empty MatchedFeature rather than null, so a non-null
        /// result does not mean a match was found.
        /// </summary>
        public MatchedFeature GetTopCandidate()
        {
            MatchedFeature ret = new MatchedFeature();
            double topCandidateScore = GetTopCandidateScore();

            try
            {
                if (topCandidateScore > 0)
                {
                    if (MatchedFeatureCandidateSet.MatchedFeatures.Count > 0)
                    {
                        foreach (MatchedFeature mf in MatchedFeatureCandidateSet.MatchedFeatures)
                        {
                            if (mf.MatchScore == topCandidateScore)
                            {
                                ret = mf;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Exception in GetTopCandidate: " + exc.Message, exc);
            }

            return ret;
        }

        /// <summary>
        /// Returns the area of the top candidate's geometry, or 0 when any link from the candidate
        /// to its geometry is null. GetTopCandidate is called outside the try, so its own wrapped
        /// exception passes through unchanged.
        /// </summary>
        public double GetTopCandidateArea()
        {
            double ret = 0;

            MatchedFeature topCandidate = GetTopCandidate();

            try
            {
                if (topCandidate != null)
                {
                    if (topCandidate.MatchedReferenceFeature != null)
                    {
                        if (topCandidate.MatchedReferenceFeature.StreetAddressableGeographicFeature != null)
                        {
                            if (topCandidate.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry != null)
                            {
                                ret = topCandidate.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.Area;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Exception in TopCandidateArea: " + exc.Message, exc);
            }

            return ret;
        }

        /// <summary>
        /// Returns one tab-separated line: Attempted, Duration, NumberOfResultRows,
        /// RelaxedAttributesString, Sql, StreetAddress. Duration prints the 99-hour span when
        /// either mark is unset, and Sql is empty when no command is attached.
        /// </summary>
        public override string ToString()
        {
            string ret = "";

            ret += Attempted;
            ret += "\t";
            ret += Duration;
            ret += "\t";
            ret += NumberOfResultRows;
            ret += "\t";
            ret += RelaxedAttributesString;
            ret += "\t";
            ret += Sql;
            ret += "\t";
            ret += StreetAddress;

            return ret;
        }
    }
}
