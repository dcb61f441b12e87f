/*
 * Base class for reference sources that answer only exact matches: relaxation, fuzzy and soundex
 * matching are switched off, and caching is allowed. GetFeaturesWithScoring checks the caller's
 * address and converts a copy of it to the subclass's AddressFormatType. It then asks the subclass
 * for its exact queries, runs them through the base GetFeatures and gathers the outcome into one
 * result set. Failures come back as error fields on that set rather than as thrown exceptions.
 */
using System;

using VALREREL.ZenneLor.AddressProcessing.Core.Standardization.AddressStandardConverters;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.ReferenceSources;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;

namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.Implementations
{
    public abstract class AbstractExactFeatureSource : Common.Core.Geocoders.ReferenceDatasets.Sources.AbstractClasses.AbstractFeatureSource, Interfaces.IExactMatcher
    {

        #region Abstract methods

        /// <summary>
        /// Receives the clone whose StreetAddress has already been converted, so subclasses can
        /// bind its parts directly as query parameters.
        /// </summary>
        public abstract ReferenceSourceQuery[] BuildExactQueries(ParameterSet parameterSet);

        public override bool IsRelaxable
        {
            get { return false; }
        }

        public override bool IsFuzzyable
        {
            get { return false; }
        }

        public override bool IsCacheable
        {
            get { return true; }
        }

        public override bool IsSoundexable
        {
            get { return false; }
        }
        #endregion
        #region Constructors
        public AbstractExactFeatureSource(DataProviderType providerType,
                               DatabaseType databaseType,
                               string connectionString)
            : base(providerType, databaseType, connectionString)
        {
        }
        #endregion

        #region IFeatureMatcher implementation
        public override ReferenceSourceQueryResultSet GetFeaturesWithScoring(ParameterSet parameterSet)
        {
            ReferenceSourceQueryResultSet ret = new ReferenceSourceQueryResultSet();

            // Validation runs on the caller's unconverted address with throwing turned off, so a
            // failed check only sets ErrorMessage and no query is built or run.
            if (!ValidateParameters(parameterSet.StreetAddress, false))
            {
                ret.ErrorMessage = "user input faled validation for querying source " + Name + ":  user input: '" + parameterSet.StreetAddress + "'";
            }
            else
            {
                try
                {
                    // Only the clone gets the converted address; the caller's ParameterSet keeps
                    // its original StreetAddress reference.
                    ParameterSet clone = parameterSet.Clone();
                    clone.StreetAddress = AddressStandardConverter.Convert(parameterSet.StreetAddress, AddressFormatType);

                    ReferenceSourceQuery[] queries = BuildExactQueries(clone);
                    ReferenceSourceQueryResultSet rssqr = GetFeatures(clone, queries);

                    // Results are copied only from a run without an exception; otherwise the inner
                    // message, exception and flag are passed through and the result list stays
                    // empty.
                    if (!rssqr.ExceptionOccurred)
                    {
                        ret.ReferenceSourceQueryResults.AddRange(rssqr.ReferenceSourceQueryResults);
                    }
                    else
                    {
                        ret.ErrorMessage = rssqr.ErrorMessage;
                        ret.Exception = rssqr.Exception;
                        ret.ExceptionOccurred = true;
                    }


                }
                catch (Exception e)
                {
                    // Catches anything thrown by the address conversion, the subclass query
                    // builder or GetFeatures, and reports it with the source Name.
                    string message = "Error Querying Source: " + Name + ": " + e.Message;
                    ret.ErrorMessage = message;
                    ret.Exception = e;
                    ret.ExceptionOccurred = true;
                }
            }
            return ret;
        }
        #endregion
    }
}
