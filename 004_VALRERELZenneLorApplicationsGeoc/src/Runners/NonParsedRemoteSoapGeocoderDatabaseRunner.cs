/*
 * Sends batch database records to a remote SOAP geocoding service as separate street address parts
 * and turns the service's flat result rows into Geocode objects. ProcessRecord reads the matching,
 * census, source and credential settings from BatchDatabaseOptions and makes one synchronous call
 * per record. It passes the returned result set to ConvertToGeocodeList, then stamps each Geocode
 * with the input address, record id, runner name and locally measured time before adding it to a
 * GeocodeResultSet. The conversion methods copy feature, matched and parsed address parts, census
 * codes, match quality and timing field by field, and rebuild the reference feature geometry from
 * GML text. A failed record either aborts the run or is counted and traced, depending on
 * AbortOnError.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;
using System.ComponentModel;
using Microsoft.SqlServer.Types;
using SQLSpatialTools;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Census.OutputData.CensusRecords;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.Common.Geographics.Units.Linears;
using VALREREL.ZenneLor.Common.Geometries;
using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Common.Geographics.Units;
using VALREREL.ZenneLor.Common.Utils.Numbers;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Core.WebServices.ResultCodes;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.Runners.Databases;
using VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.VALRERELWebGISWebServices;
using CensusOutputRecord = VALREREL.ZenneLor.Common.Census.OutputData.CensusRecords.CensusOutputRecord;

namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.Runners
{
    /// <summary>
    /// Runner that sends each record to the remote service with its address already split into
    /// parts. Every constructor hands its arguments to the matching NonParsedGeocoderDatabaseRunner
    /// constructor and then sets IsParsed to false, so that value holds after construction
    /// whichever overload is used.
    /// </summary>
    public class NonParsedRemoteSoapGeocoderDatabaseRunner : NonParsedGeocoderDatabaseRunner
    {
        /// <summary>
        /// Passes nothing to the base. IsParsed is assigned after base() returns, so it replaces
        /// any value the base constructor may have set.
        /// </summary>
        public NonParsedRemoteSoapGeocoderDatabaseRunner()
            : base()
        {
            IsParsed = false;
        }

        /// <summary>
        /// Takes the provider type, database type and connection string of the web status store and
        /// forwards all three unchanged, in the same order, to the base constructor.
        /// </summary>
        public NonParsedRemoteSoapGeocoderDatabaseRunner
            (
                Common.Core.Databases.DataProviderType webStatusDataProviderStatus,
                DatabaseType webStatusDatabaseType,
                string webStatusConnectionString
            )
            : base(webStatusDataProviderStatus, webStatusDatabaseType, webStatusConnectionString)
        {
            IsParsed = false;
        }

        /// <summary>
        /// Forwards only a TraceSource. ProcessRecord later writes error events to TraceSource when
        /// it is non-null and AbortOnError is off.
        /// </summary>
        public NonParsedRemoteSoapGeocoderDatabaseRunner
            (
                TraceSource traceSource
            )
            : base(traceSource)
        {
            IsParsed = false;
        }
        /// <summary>
        /// Forwards only a BackgroundWorker to the base constructor, then sets IsParsed to false
        /// like the other overloads.
        /// </summary>
        public NonParsedRemoteSoapGeocoderDatabaseRunner
          (
              BackgroundWorker backgroundWorker
          )
            : base(backgroundWorker)
        {
            IsParsed = false;
        }

        /// <summary>
        /// Combines the worker overload and the trace source overload, passing both straight
        /// through to the base.
        /// </summary>
        public NonParsedRemoteSoapGeocoderDatabaseRunner
         (
             BackgroundWorker backgroundWorker,
             TraceSource traceSource
         )
            : base(backgroundWorker, traceSource)
        {
            IsParsed = false;
        }

        /// <summary>
        /// Takes the most arguments of the six constructors: worker, trace source and the three web
        /// status database settings, all passed to the base in the order received.
        /// </summary>
        public NonParsedRemoteSoapGeocoderDatabaseRunner
          (
              BackgroundWorker backgroundWorker,
              TraceSource traceSource,
              Common.Core.Databases.DataProviderType webStatusDataProviderStatus,
                DatabaseType webStatusDatabaseType,
                string webStatusConnectionString
          )
            : base(backgroundWorker, traceSource, webStatusDataProviderStatus, webStatusDatabaseType, webStatusConnectionString)
        {
            IsParsed = false;
        }

        /// <summary>
        /// Geocodes one record and returns a GeocodeResultSet typed as object. The record must be a
        /// StreetAddress; a wrong type throws InvalidCastException inside the try and is handled
        /// like any other record error. When an error is handled without aborting, the method still
        /// returns the result set, holding whatever geocodes were added before the failure,
        /// possibly none.
        /// </summary>
        public override object ProcessRecord(object recordId, object record)
        {
            // Declared before the try so the method can return it after the catch handlers. When
            // the service returns no rows, RecordId and GeocoderName stay unset, because they are
            // only assigned inside the loop further down.
            GeocodeResultSet grs = new GeocodeResultSet();

            // Text form of the start time, used only by the error trace event in the catch block;
            // the pattern gives month/day/year with a 24-hour clock.
            string startTimestamp = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss");
            // Start time for the per-geocode elapsed times computed in the loop. It is taken
            // before the SOAP call, so those times include the network round trip and the result
            // conversion.
            DateTime startDateTime = DateTime.Now;

            try
            {
                StreetAddress inputAddress = (StreetAddress)record;
                // BatchDatabaseOptions is cast to BaseOptions to reach GeocoderConfiguration. The
                // AbortOnError check in the catch block reads the same object through its declared
                // type.
                BaseOptions options = (BaseOptions)BatchDatabaseOptions;


                // A new SOAP proxy is created for every record. Its Url is then replaced by the
                // configured ApiSoapUrl, so the request goes to the configured server instead of
                // the proxy's default address.
                GeocoderService_V04_01 wsg = new GeocoderService_V04_01();

                wsg.Url = options.GeocoderConfiguration.ServerConfiguration.ApiSoapUrl;

                // Matching switches are copied from FeatureMatchingConfiguration. The relaxable
                // and soundex attribute lists are sent as comma-separated text produced by the two
                // GetXAsCSV helpers, not as collections.
                bool shouldUseAttributeRelaxation = options.GeocoderConfiguration.FeatureMatchingConfiguration.ShouldUseAttributeRelaxation;
                bool shouldUseSubstringMatching = options.GeocoderConfiguration.FeatureMatchingConfiguration.ShouldUseSubstringMatching;
                bool shouldUseSoundex = options.GeocoderConfiguration.FeatureMatchingConfiguration.ShouldUseSoundex;
                string relaxableAttributes = options.GeocoderConfiguration.FeatureMatchingConfiguration.GetRelaxedAttributesAsCSV();
                string soundexAttributes = options.GeocoderConfiguration.FeatureMatchingConfiguration.GetSoundexAttributesAsCSV();

                // This flag comes from OutputHierarchyConfiguration; the other matching flags
                // above come from FeatureMatchingConfiguration.
                bool shouldUseUncertaintyMethodSingleFeatureArea = options.GeocoderConfiguration.OutputHierarchyConfiguration.ShouldUseUncertaintyMethodSingleFeatureArea;

                // Reference sources are sent in the short string form produced by
                // GetReferenceSourcesShortString.
                string sources = options.GeocoderConfiguration.ReferenceDatasetConfiguration.GetReferenceSourcesShortString();

                // The API key is sent as a plain argument with every request, not through a
                // header.
                string apikey = options.GeocoderConfiguration.ServerConfiguration.ApiKey;

                // The configured version is only sent to the service. Each returned Geocode is
                // built with the Version the service reports back in its result row, not with this
                // value.
                double version = options.GeocoderConfiguration.Version;

                // The census year and the ShouldOutputReferenceFeatureGeometry setting are sent as
                // request arguments. Census output itself is switched on or off by
                // ShouldOutputCensusFields, passed in the call below.
                Common.Census.CensusYear censusYear = options.GeocoderConfiguration.CensusConfiguration.CensusYearConfiguration.CensusYear;
                bool IncludeSpatialReferenceData = options.ShouldOutputReferenceFeatureGeometry;

                // ZIP and ZIP+4 are joined with a hyphen into one argument. ZIP 12345 with
                // ZIPPlus4 6789 gives 12345-6789. A null or empty ZIPPlus4 sends the ZIP alone,
                // which may itself be null or empty.
                string fullZip = "";
                if (String.IsNullOrEmpty(inputAddress.ZIPPlus4))
                {
                    fullZip = inputAddress.ZIP;
                }
                else
                {
                    fullZip = inputAddress.ZIP + "-" + inputAddress.ZIPPlus4;
                }

                // Synchronous SOAP call that carries each address part as its own argument,
                // followed by the matching, source, credential and output settings. The argument
                // order must match the proxy signature exactly. Many neighbouring parameters are
                // strings, so a swapped pair would still compile but send address parts into the
                // wrong fields.
                WebServiceGeocodeQueryResultSet wsgrs = wsg.GeocodeAddressParsedAdvanced
                   (
                       inputAddress.Number
                       , inputAddress.NumberFractional
                       , inputAddress.PreDirectional
                       , inputAddress.PreQualifier
                       , inputAddress.PreType
                       , inputAddress.PreArticle

                       , inputAddress.StreetName
                       , inputAddress.Suffix
                       , inputAddress.PostArticle
                       , inputAddress.PostQualifier
                       , inputAddress.PostDirectional

                       , inputAddress.SuiteType
                       , inputAddress.SuiteNumber
                       , inputAddress.City
                       , inputAddress.State
                       , fullZip

                       , shouldUseAttributeRelaxation
                       , shouldUseSubstringMatching
                       , shouldUseSoundex
                       , shouldUseUncertaintyMethodSingleFeatureArea
                       , relaxableAttributes

                       , soundexAttributes
                       , sources
                       , apikey
                       , version
                       , options.ShouldOutputCensusFields

                       , censusYear
                       , IncludeSpatialReferenceData
                        , options.GeocoderConfiguration.ServerConfiguration.ShouldNotStoreTransactionDetails

                    );

                // Each row of the service result becomes one Geocode. An empty result leaves the
                // loop below with nothing to do, so the returned set holds no geocodes.
                List<Geocode> geocodeList = ConvertToGeocodeList(wsgrs);

                foreach (Geocode geocode in geocodeList)
                {
                    // The conversion only sees the service output, so the input address, record id
                    // and runner name are stamped on here. recordId.ToString() throws on a null
                    // id, and that error is handled by the general catch.
                    geocode.InputAddress = inputAddress;
                    geocode.RecordId = recordId.ToString();
                    geocode.GeocoderName = RunnerName;





                    // The same values are written on every pass. As a result they are only set
                    // when at least one geocode exists.
                    grs.RecordId = recordId.ToString();
                    grs.GeocoderName = RunnerName;

                    // Each geocode's TimeTaken is measured from the shared start time and replaces
                    // the server-reported seconds that ConvertToGeocodeList stored; TotalTimeTaken
                    // keeps the server figure. Because the start is shared, later geocodes show
                    // larger times, and the set's TimeTaken is their sum. Elapsed values of 2.0 s
                    // and 2.1 s give a set total of 4.1 s.
                    DateTime endDateTime = DateTime.Now;
                    geocode.TimeTaken = endDateTime - startDateTime;
                    grs.AddGeocode(geocode);
                    grs.TimeTaken = grs.TimeTaken.Add(geocode.TimeTaken);
                    // Overwritten on every pass, so the set ends up with the TransactionId of the
                    // last geocode in the list.
                    grs.TransactionId = geocode.TransactionId;
                }

            }
            catch (ThreadAbortException e)
            {
                // Thread aborts are caught ahead of the general handler so they are rethrown.
                // Otherwise they would be counted in ErrorCount and traced as a record failure.
                throw e;
            }
            catch (Exception exc)
            {
                // With AbortOnError set, the failure is rethrown wrapped in a new Exception whose
                // message names the record id and whose InnerException is the original, so it
                // leaves this method instead of being counted. Otherwise the record is skipped.
                if (BatchDatabaseOptions.AbortOnError)
                {
                    throw new Exception("Error occured processing record: " + recordId + " : " + exc.Message, exc);
                }
                else
                {
                    // ErrorCount counts skipped records. The failure is traced only when a
                    // TraceSource was supplied; with none, the count is its only record.
                    ErrorCount++;
                    string message = "Error occured processing data record: " + exc.Message;
                    if (TraceSource != null)
                    {
                        TraceEventCache teCache = new TraceEventCache();
                        // The event carries Error level, the RUNNERS_GEOCODER_CLASSIFY_EXCEPTION
                        // id, the message, the caught exception and the start timestamp captured
                        // before the service call.
                        TraceEvent te = new TraceEvent(TraceEventType.Error, (int)FailureMessageIDs.RUNNERS_GEOCODER_CLASSIFY_EXCEPTION, message, exc, startTimestamp, teCache);
                        TraceSource.TraceEvent(te);
                    }
                }
            }

            // Reached both on success and after a skipped error. In the second case the set may be
            // empty or hold only the geocodes added before the failure.
            return grs;
        }

        /// <summary>
        /// Maps one result row of the SOAP proxy type into a Geocode. Unlike ConvertToGeocodeList,
        /// it takes census codes from the row's own flat Census* fields instead of a CensusRecords
        /// list. F-prefixed fields fill MatchedFeatureAddress, M-prefixed fields fill
        /// MatchedAddress and P-prefixed fields fill ParsedAddress. Only GML parsing failures are
        /// caught here; anything else, such as a non-numeric TimeTaken, goes to the caller.
        /// </summary>
        public static Geocode ConvertToGeocode(WebServiceGeocodeQueryResult webServiceGeocodeResult)
        {
            // The Geocode is built with the version the service reports for this row.
            Geocode geocode = new Geocode(webServiceGeocodeResult.Version);
            // A new NickleReferenceFeature holding a NickleStreet is attached first. The area,
            // unit, SRID and geometry assignments further down all write through
            // MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry, so this object
            // must be in place before them.
            geocode.MatchedFeature.MatchedReferenceFeature = new NickleReferenceFeature { StreetAddressableGeographicFeature = new NickleStreet() };
            // Census codes are copied one for one from the row's flat fields; no CensusRecords
            // list is built in this overload.
            geocode.CensusTract = webServiceGeocodeResult.CensusTract;
            geocode.CensusBlockGroup = webServiceGeocodeResult.CensusBlockGroup;
            geocode.CensusBlock = webServiceGeocodeResult.CensusBlock;
            geocode.CensusMcdFips = webServiceGeocodeResult.CensusMcdFips;
            geocode.CensusCbsaFips = webServiceGeocodeResult.CensusCbsaFips;
            geocode.CensusCbsaMicro = webServiceGeocodeResult.CensusCbsaMicro;
            geocode.CensusMetDivFips = webServiceGeocodeResult.CensusMetDivFips;
            geocode.CensusMsaFips = webServiceGeocodeResult.CensusMsaFips;
            geocode.CensusPlaceFips = webServiceGeocodeResult.CensusPlaceFips;
            geocode.CensusCountyFips = webServiceGeocodeResult.CensusCountyFips;
            geocode.CensusStateFips = webServiceGeocodeResult.CensusStateFips;
            geocode.CensusYear = webServiceGeocodeResult.CensusYear;
            // Tract certainty code, name and type are copied as three separate values, and nothing
            // here checks that they agree.
            geocode.NAACCRCensusTractCertaintyCode = webServiceGeocodeResult.NAACCRCensusTractCertaintyCode;
            geocode.NAACCRCensusTractCertaintyName = webServiceGeocodeResult.NAACCRCensusTractCertaintyName;
            geocode.NAACCRCensusTractCertaintyType = webServiceGeocodeResult.NAACCRCensusTractCertaintyType;
            // A new StreetAddress is filled from the F-prefixed fields. FName goes to StreetName
            // and FCountySubRegion to CountySubregion; the other names line up directly.
            geocode.MatchedFeatureAddress = new StreetAddress();
            geocode.MatchedFeatureAddress.Number = webServiceGeocodeResult.FNumber;
            geocode.MatchedFeatureAddress.NumberFractional = webServiceGeocodeResult.FNumberFractional;
            geocode.MatchedFeatureAddress.PreDirectional = webServiceGeocodeResult.FPreDirectional;
            geocode.MatchedFeatureAddress.PreQualifier = webServiceGeocodeResult.FPreQualifier;
            geocode.MatchedFeatureAddress.PreType = webServiceGeocodeResult.FPreType;
            geocode.MatchedFeatureAddress.PreArticle = webServiceGeocodeResult.FPreArticle;
            geocode.MatchedFeatureAddress.StreetName = webServiceGeocodeResult.FName;
            geocode.MatchedFeatureAddress.PostArticle = webServiceGeocodeResult.FPostArticle;
            geocode.MatchedFeatureAddress.PostQualifier = webServiceGeocodeResult.FPostQualifier;
            geocode.MatchedFeatureAddress.PostDirectional = webServiceGeocodeResult.FPostDirectional;
            geocode.MatchedFeatureAddress.Suffix = webServiceGeocodeResult.FSuffix;
            geocode.MatchedFeatureAddress.SuiteType = webServiceGeocodeResult.FSuiteType;
            geocode.MatchedFeatureAddress.SuiteNumber = webServiceGeocodeResult.FSuiteNumber;
            geocode.MatchedFeatureAddress.City = webServiceGeocodeResult.FCity;
            geocode.MatchedFeatureAddress.ConsolidatedCity = webServiceGeocodeResult.FConsolidatedCity;
            geocode.MatchedFeatureAddress.MinorCivilDivision = webServiceGeocodeResult.FMinorCivilDivision;
            geocode.MatchedFeatureAddress.CountySubregion = webServiceGeocodeResult.FCountySubRegion;
            geocode.MatchedFeatureAddress.County = webServiceGeocodeResult.FCounty;
            geocode.MatchedFeatureAddress.State = webServiceGeocodeResult.FState;
            geocode.MatchedFeatureAddress.PostOfficeBoxType = webServiceGeocodeResult.FPostOfficeBoxType;
            geocode.MatchedFeatureAddress.PostOfficeBoxNumber = webServiceGeocodeResult.FPostOfficeBoxNumber;
            geocode.MatchedFeatureAddress.ZIP = webServiceGeocodeResult.FZip;
            // All five ZIP extension fields are copied one for one, ZipPlus1 through ZipPlus5.
            geocode.MatchedFeatureAddress.ZIPPlus1 = webServiceGeocodeResult.FZipPlus1;
            geocode.MatchedFeatureAddress.ZIPPlus2 = webServiceGeocodeResult.FZipPlus2;
            geocode.MatchedFeatureAddress.ZIPPlus3 = webServiceGeocodeResult.FZipPlus3;
            geocode.MatchedFeatureAddress.ZIPPlus4 = webServiceGeocodeResult.FZipPlus4;
            geocode.MatchedFeatureAddress.ZIPPlus5 = webServiceGeocodeResult.FZipPlus5;
            // Primary and secondary id field names and values are copied as two name/value pairs
            // onto MatchedFeature itself, not onto the reference feature.
            geocode.MatchedFeature.PrimaryIdField = webServiceGeocodeResult.FPrimaryIdField;
            geocode.MatchedFeature.PrimaryIdValue = webServiceGeocodeResult.FPrimaryIdValue;
            geocode.MatchedFeature.SecondaryIdField = webServiceGeocodeResult.FSecondaryIdField;
            geocode.MatchedFeature.SecondaryIdValue = webServiceGeocodeResult.FSecondaryIdValue;
            // FSource becomes SourceType and FVintage becomes SourceVintage.
            geocode.SourceType = webServiceGeocodeResult.FSource;
            geocode.SourceVintage = webServiceGeocodeResult.FVintage;
            // FArea arrives as text. Empty or null text leaves Area and ErrorBounds at whatever
            // the new objects hold.
            if (!string.IsNullOrEmpty(webServiceGeocodeResult.FArea))
            {
                // Area takes the converted value whenever FArea is non-empty. For example, text
                // 250 gives Area 250.0.
                geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.Area = Convert.ToDouble(webServiceGeocodeResult.FArea);
                // ErrorBounds gets the same number only when StringUtils.IsDouble also accepts the
                // text. Area, however, is assigned by the line above without that check.
                if (StringUtils.IsDouble(webServiceGeocodeResult.FArea))
                {
                    geocode.GeocodedError.ErrorBounds = Convert.ToDouble(webServiceGeocodeResult.FArea);
                }
            }
            // The area type text is resolved through UnitManager. Only a linear unit sets
            // AreaUnits and ErrorBoundsUnit, so other unit types leave both unchanged.
            if (!string.IsNullOrEmpty(webServiceGeocodeResult.FAreaType))
            {
                Unit areaTypeUnit = UnitManager.FromString(webServiceGeocodeResult.FAreaType);
                if (areaTypeUnit.UnitType == UnitTypes.LINEAR)
                {
                    // The same linear unit type is given to the geometry's AreaUnits and to the
                    // geocode's error bounds unit, keeping the two in step with Area and
                    // ErrorBounds above.
                    geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.AreaUnits = ((LinearUnit)areaTypeUnit).LinearUnitTypes;
                    geocode.GeocodedError.ErrorBoundsUnit = ((LinearUnit)areaTypeUnit).LinearUnitTypes;
                }
            }
            // Only a positive SRID replaces the geometry's SRID. Zero or a negative value keeps
            // whatever the new geometry already had. This must run before the GML parse below,
            // which reads SRID.
            if (webServiceGeocodeResult.FGeometrySRID > 0)
            {
                geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SRID = webServiceGeocodeResult.FGeometrySRID;
            }

            // The reference feature geometry comes back as GML text and is only parsed when
            // present.
            if (!string.IsNullOrEmpty(webServiceGeocodeResult.FGeometry))
            {
                try
                {
                    // The text passes through StringReader, XmlReader and SqlXml, because
                    // SqlGeometry.GeomFromGml takes SqlXml plus the SRID set just above.
                    StringReader sReader = new StringReader(webServiceGeocodeResult.FGeometry);
                    XmlReader xReader = XmlReader.Create(sReader);
                    SqlXml sXml = new SqlXml(xReader);
                    geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SqlGeometry = SqlGeometry.GeomFromGml(sXml, geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SRID);

                    // A geography is derived only from a parsed geometry that is neither a null
                    // reference nor SQL NULL. SQLSpatialTools builds a valid geography from it.
                    if (geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SqlGeometry != null && !geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SqlGeometry.IsNull)
                    {
                        geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SqlGeography = SQLSpatialTools.SQLSpatialToolsFunctions.MakeValidGeographyFromGeometry(geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SqlGeometry);
                    }
                }
                catch (Exception geomExc)
                {
                    // Parse or conversion failures are kept as text in Geometry.Error instead of
                    // failing the record. If GeomFromGml threw, SqlGeometry is left unassigned. If
                    // only the geography step threw, SqlGeometry is set and SqlGeography is not.
                    geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.Error = geomExc.Message;
                }
            }

            // ********************************************************************
            // matched address, for equity
            // ********************************************************************
            geocode.MatchedAddress = new RelaxableStreetAddress();

            // M-prefixed fields fill a RelaxableStreetAddress, with the same part-by-part layout
            // as the feature address above. MName maps to StreetName and MCountySubRegion to
            // CountySubregion.
            geocode.MatchedAddress.Number = webServiceGeocodeResult.MNumber;
            geocode.MatchedAddress.NumberFractional = webServiceGeocodeResult.MNumberFractional;
            geocode.MatchedAddress.PreDirectional = webServiceGeocodeResult.MPreDirectional;
            geocode.MatchedAddress.PreQualifier = webServiceGeocodeResult.MPreQualifier;
            geocode.MatchedAddress.PreType = webServiceGeocodeResult.MPreType;
            geocode.MatchedAddress.PreArticle = webServiceGeocodeResult.MPreArticle;
            geocode.MatchedAddress.StreetName = webServiceGeocodeResult.MName;
            geocode.MatchedAddress.PostArticle = webServiceGeocodeResult.MPostArticle;
            geocode.MatchedAddress.PostQualifier = webServiceGeocodeResult.MPostQualifier;
            geocode.MatchedAddress.PostDirectional = webServiceGeocodeResult.MPostDirectional;
            geocode.MatchedAddress.Suffix = webServiceGeocodeResult.MSuffix;
            geocode.MatchedAddress.SuiteType = webServiceGeocodeResult.MSuiteType;
            geocode.MatchedAddress.SuiteNumber = webServiceGeocodeResult.MSuiteNumber;
            geocode.MatchedAddress.City = webServiceGeocodeResult.MCity;
            geocode.MatchedAddress.ConsolidatedCity = webServiceGeocodeResult.MConsolidatedCity;
            geocode.MatchedAddress.MinorCivilDivision = webServiceGeocodeResult.MMinorCivilDivision;
            geocode.MatchedAddress.CountySubregion = webServiceGeocodeResult.MCountySubRegion;
            geocode.MatchedAddress.County = webServiceGeocodeResult.MCounty;
            geocode.MatchedAddress.State = webServiceGeocodeResult.MState;
            geocode.MatchedAddress.PostOfficeBoxType = webServiceGeocodeResult.MPostOfficeBoxType;
            geocode.MatchedAddress.PostOfficeBoxNumber = webServiceGeocodeResult.MPostOfficeBoxNumber;
            geocode.MatchedAddress.ZIP = webServiceGeocodeResult.MZip;
            geocode.MatchedAddress.ZIPPlus1 = webServiceGeocodeResult.MZipPlus1;
            geocode.MatchedAddress.ZIPPlus2 = webServiceGeocodeResult.MZipPlus2;
            geocode.MatchedAddress.ZIPPlus3 = webServiceGeocodeResult.MZipPlus3;
            geocode.MatchedAddress.ZIPPlus4 = webServiceGeocodeResult.MZipPlus4;
            geocode.MatchedAddress.ZIPPlus5 = webServiceGeocodeResult.MZipPlus5;

            // ********************************************************************
            // parsed address
            // ********************************************************************
            geocode.ParsedAddress = new StreetAddress();
            // P-prefixed fields fill ParsedAddress as a plain StreetAddress, with the same name
            // pairings as the other two address blocks.
            geocode.ParsedAddress.Number = webServiceGeocodeResult.PNumber;
            geocode.ParsedAddress.NumberFractional = webServiceGeocodeResult.PNumberFractional;
            geocode.ParsedAddress.PreDirectional = webServiceGeocodeResult.PPreDirectional;
            geocode.ParsedAddress.PreQualifier = webServiceGeocodeResult.PPreQualifier;
            geocode.ParsedAddress.PreType = webServiceGeocodeResult.PPreType;
            geocode.ParsedAddress.PreArticle = webServiceGeocodeResult.PPreArticle;
            geocode.ParsedAddress.StreetName = webServiceGeocodeResult.PName;
            geocode.ParsedAddress.PostArticle = webServiceGeocodeResult.PPostArticle;
            geocode.ParsedAddress.PostQualifier = webServiceGeocodeResult.PPostQualifier;
            geocode.ParsedAddress.PostDirectional = webServiceGeocodeResult.PPostDirectional;
            geocode.ParsedAddress.Suffix = webServiceGeocodeResult.PSuffix;
            geocode.ParsedAddress.SuiteType = webServiceGeocodeResult.PSuiteType;
            geocode.ParsedAddress.SuiteNumber = webServiceGeocodeResult.PSuiteNumber;
            geocode.ParsedAddress.City = webServiceGeocodeResult.PCity;
            geocode.ParsedAddress.ConsolidatedCity = webServiceGeocodeResult.PConsolidatedCity;
            geocode.ParsedAddress.MinorCivilDivision = webServiceGeocodeResult.PMinorCivilDivision;
            geocode.ParsedAddress.CountySubregion = webServiceGeocodeResult.PCountySubRegion;
            geocode.ParsedAddress.County = webServiceGeocodeResult.PCounty;
            geocode.ParsedAddress.State = webServiceGeocodeResult.PState;
            geocode.ParsedAddress.PostOfficeBoxType = webServiceGeocodeResult.PPostOfficeBoxType;
            geocode.ParsedAddress.PostOfficeBoxNumber = webServiceGeocodeResult.PPostOfficeBoxNumber;
            geocode.ParsedAddress.ZIP = webServiceGeocodeResult.PZip;
            geocode.ParsedAddress.ZIPPlus1 = webServiceGeocodeResult.PZipPlus1;
            geocode.ParsedAddress.ZIPPlus2 = webServiceGeocodeResult.PZipPlus2;
            geocode.ParsedAddress.ZIPPlus3 = webServiceGeocodeResult.PZipPlus3;
            geocode.ParsedAddress.ZIPPlus4 = webServiceGeocodeResult.PZipPlus4;
            geocode.ParsedAddress.ZIPPlus5 = webServiceGeocodeResult.PZipPlus5;


            // ********************************************************************
            // message
            // ********************************************************************
            geocode.ErrorMessage = webServiceGeocodeResult.ErrorMessage;

            // ExceptionOccurred is only ever set to true here, never reset to false. A row with an
            // empty message leaves the flag at its constructed value.
            if (!String.IsNullOrEmpty(webServiceGeocodeResult.ErrorMessage))
            {
                geocode.ExceptionOccurred = true;
            }

            // The result count arrives as text. It is converted only when non-empty and accepted
            // by NumberUtils.isNumber, so text 3 gives FM_ResultCount 3. Otherwise FM_ResultCount
            // keeps its constructed value.
            if (!String.IsNullOrEmpty(webServiceGeocodeResult.FeatureMatchingResultCount))
            {
                if (NumberUtils.isNumber(webServiceGeocodeResult.FeatureMatchingResultCount))
                {
                    geocode.FM_ResultCount = Convert.ToInt32(webServiceGeocodeResult.FeatureMatchingResultCount);
                }
            }

            // Feature matching geography and result types are copied as delivered, with no checks.
            geocode.FM_GeographyType = webServiceGeocodeResult.FeatureMatchingGeographyType;
            geocode.FM_ResultType = webServiceGeocodeResult.FeatureMatchingResultType;

            // Interpolation type and subtype are copied straight across.
            geocode.InterpolationSubType = webServiceGeocodeResult.InterpolationSubType;
            geocode.InterpolationType = webServiceGeocodeResult.InterpolationType;

            // TieHandlingStrategyType becomes FM_TieStrategy. The general notes and the
            // tie-breaking notes go to separate fields.
            geocode.FM_TieStrategy = webServiceGeocodeResult.TieHandlingStrategyType;
            geocode.FM_Notes = webServiceGeocodeResult.FeatureMatchingResultTypeNotes;
            geocode.FM_TieNotes = webServiceGeocodeResult.FeatureMatchingResultTypeTieBreakingNotes;
            geocode.MatchScore = webServiceGeocodeResult.MatchScore;
            // Match type and matched location type are passed to setter methods on Geocode instead
            // of being assigned directly.
            geocode.SetMatchType(webServiceGeocodeResult.MatchType);
            geocode.SetMatchedLocationType(webServiceGeocodeResult.MatchedLocationType);

            // Geocode quality type and the three NAACCR coordinate quality values are copied
            // unchanged.
            geocode.GeocodeQualityType = webServiceGeocodeResult.GeocodeQualityType;

            geocode.NAACCRGISCoordinateQualityCode = webServiceGeocodeResult.NAACCRGISCoordinateQualityCode;
            geocode.NAACCRGISCoordinateQualityName = webServiceGeocodeResult.NAACCRGISCoordinateQualityName;
            geocode.NAACCRGISCoordinateQualityType = webServiceGeocodeResult.NAACCRGISCoordinateQualityType;



            // Region size and its units are copied as a pair.
            geocode.RegionSize = webServiceGeocodeResult.RegionSize;
            geocode.RegionSizeUnits = webServiceGeocodeResult.RegionSizeUnits;

            // The status code must be set before the check below, which reads the QueryStatusCodes
            // property.
            geocode.SetQueryStatusCode(webServiceGeocodeResult.QueryStatusCodeValue);


            // Valid is only set to true, for a MATCH status. Any other status leaves Valid at its
            // constructed value.
            if (geocode.QueryStatusCodes == QueryStatusCodes.MATCH)
            {
                geocode.Valid = true;
            }

            // The service's TransactionId is kept on the Geocode. ProcessRecord later copies it to
            // the result set.
            geocode.TransactionId = webServiceGeocodeResult.TransactionId;

            // Point takes longitude first and latitude second, the x/y order.
            geocode.Geometry = new Point(webServiceGeocodeResult.Longitude, webServiceGeocodeResult.Latitude);
            // TimeTaken is a seconds value in text form; 0.25 gives a TimeSpan of 250 ms. Both
            // TotalTimeTaken and TimeTaken get it. ProcessRecord later overwrites TimeTaken with
            // its own measurement.
            double secs = Convert.ToDouble(webServiceGeocodeResult.TimeTaken);
            geocode.TotalTimeTaken = TimeSpan.FromSeconds(secs);
            geocode.TimeTaken = TimeSpan.FromSeconds(secs);

            return geocode;
        }

        /// <summary>
        /// Converts the service result set into a list in the order the service returned the rows.
        /// An empty WebServiceGeocodeQueryResults gives an empty list. The row mapping matches
        /// ConvertToGeocode, except census codes, which come from the CensusRecords list.
        /// </summary>
        public static List<Geocode> ConvertToGeocodeList(WebServiceGeocodeQueryResultSet webServiceGeocodeResultSet)
        {
            List<Geocode> geocodeList = new List<Geocode>();

            foreach (WebServiceGeocodeQueryResult webServiceGeocodeResult in webServiceGeocodeResultSet.WebServiceGeocodeQueryResults)
            {
                Geocode geocode = new Geocode(webServiceGeocodeResult.Version);
                // As in ConvertToGeocode, the reference feature has to exist before the geometry
                // assignments further down write through it.
                geocode.MatchedFeature.MatchedReferenceFeature = new NickleReferenceFeature { StreetAddressableGeographicFeature = new NickleStreet() };
                // CensusYear and tract certainty come from the row. The flat census codes are set
                // only inside the CensusRecords loop.
                geocode.CensusYear = webServiceGeocodeResult.CensusYear;
                geocode.NAACCRCensusTractCertaintyCode = webServiceGeocodeResult.NAACCRCensusTractCertaintyCode;
                geocode.NAACCRCensusTractCertaintyName = webServiceGeocodeResult.NAACCRCensusTractCertaintyName;
                geocode.NAACCRCensusTractCertaintyType = webServiceGeocodeResult.NAACCRCensusTractCertaintyType;

                // Without CensusRecords, CensusRecords and the flat census code fields on the
                // Geocode keep their constructed values.
                if (webServiceGeocodeResult.CensusRecords != null)
                {
                    // A new list replaces any CensusRecords the Geocode was constructed with.
                    geocode.CensusRecords = new List<CensusOutputRecord>();
                    foreach (VALRERELWebGISWebServices.CensusOutputRecord webServiceCensusOutputRecord in webServiceGeocodeResult.CensusRecords)
                    {
                        CensusOutputRecord censusOutputRecord = new CensusOutputRecord();

                        // The flat census fields are overwritten on each pass, so with several
                        // records they end up holding the last record's codes. With two records
                        // for different tracts, CensusTract keeps the second one's tract.
                        geocode.CensusBlock = webServiceCensusOutputRecord.CensusBlock;
                        geocode.CensusBlockGroup = webServiceCensusOutputRecord.CensusBlockGroup;
                        geocode.CensusTract = webServiceCensusOutputRecord.CensusTract;
                        geocode.CensusCbsaFips = webServiceCensusOutputRecord.CensusCbsaFips;
                        geocode.CensusCbsaMicro = webServiceCensusOutputRecord.CensusCbsaMicro;
                        geocode.CensusMcdFips = webServiceCensusOutputRecord.CensusMcdFips;
                        geocode.CensusMetDivFips = webServiceCensusOutputRecord.CensusMetDivFips;
                        geocode.CensusMsaFips = webServiceCensusOutputRecord.CensusMsaFips;
                        geocode.CensusPlaceFips = webServiceCensusOutputRecord.CensusPlaceFips;
                        geocode.CensusCountyFips = webServiceCensusOutputRecord.CensusCountyFips;
                        geocode.CensusStateFips = webServiceCensusOutputRecord.CensusStateFips;

                        // Each record is also copied in full, including its own CensusYear, into a
                        // separate CensusOutputRecord. That keeps every returned census record
                        // even though the flat fields keep only the last.
                        censusOutputRecord.CensusYear = webServiceCensusOutputRecord.CensusYear;
                        censusOutputRecord.CensusBlock = webServiceCensusOutputRecord.CensusBlock;
                        censusOutputRecord.CensusBlockGroup = webServiceCensusOutputRecord.CensusBlockGroup;
                        censusOutputRecord.CensusTract = webServiceCensusOutputRecord.CensusTract;
                        censusOutputRecord.CensusCbsaFips = webServiceCensusOutputRecord.CensusCbsaFips;
                        censusOutputRecord.CensusCbsaMicro = webServiceCensusOutputRecord.CensusCbsaMicro;
                        censusOutputRecord.CensusMcdFips = webServiceCensusOutputRecord.CensusMcdFips;
                        censusOutputRecord.CensusMetDivFips = webServiceCensusOutputRecord.CensusMetDivFips;
                        censusOutputRecord.CensusMsaFips = webServiceCensusOutputRecord.CensusMsaFips;
                        censusOutputRecord.CensusPlaceFips = webServiceCensusOutputRecord.CensusPlaceFips;
                        censusOutputRecord.CensusCountyFips = webServiceCensusOutputRecord.CensusCountyFips;
                        censusOutputRecord.CensusStateFips = webServiceCensusOutputRecord.CensusStateFips;

                        // Records are added in service order, one CensusOutputRecord per returned
                        // census record.
                        geocode.CensusRecords.Add(censusOutputRecord);
                    }
                };

                // The feature address block uses the same F-field mapping as ConvertToGeocode.
                geocode.MatchedFeatureAddress = new StreetAddress();
                geocode.MatchedFeatureAddress.Number = webServiceGeocodeResult.FNumber;
                geocode.MatchedFeatureAddress.NumberFractional = webServiceGeocodeResult.FNumberFractional;
                geocode.MatchedFeatureAddress.PreDirectional = webServiceGeocodeResult.FPreDirectional;
                geocode.MatchedFeatureAddress.PreQualifier = webServiceGeocodeResult.FPreQualifier;
                geocode.MatchedFeatureAddress.PreType = webServiceGeocodeResult.FPreType;
                geocode.MatchedFeatureAddress.PreArticle = webServiceGeocodeResult.FPreArticle;
                geocode.MatchedFeatureAddress.StreetName = webServiceGeocodeResult.FName;
                geocode.MatchedFeatureAddress.PostArticle = webServiceGeocodeResult.FPostArticle;
                geocode.MatchedFeatureAddress.PostQualifier = webServiceGeocodeResult.FPostQualifier;
                geocode.MatchedFeatureAddress.PostDirectional = webServiceGeocodeResult.FPostDirectional;
                geocode.MatchedFeatureAddress.Suffix = webServiceGeocodeResult.FSuffix;
                geocode.MatchedFeatureAddress.SuiteType = webServiceGeocodeResult.FSuiteType;
                geocode.MatchedFeatureAddress.SuiteNumber = webServiceGeocodeResult.FSuiteNumber;
                geocode.MatchedFeatureAddress.City = webServiceGeocodeResult.FCity;
                geocode.MatchedFeatureAddress.ConsolidatedCity = webServiceGeocodeResult.FConsolidatedCity;
                geocode.MatchedFeatureAddress.MinorCivilDivision = webServiceGeocodeResult.FMinorCivilDivision;
                geocode.MatchedFeatureAddress.CountySubregion = webServiceGeocodeResult.FCountySubRegion;
                geocode.MatchedFeatureAddress.County = webServiceGeocodeResult.FCounty;
                geocode.MatchedFeatureAddress.State = webServiceGeocodeResult.FState;
                geocode.MatchedFeatureAddress.PostOfficeBoxType = webServiceGeocodeResult.FPostOfficeBoxType;
                geocode.MatchedFeatureAddress.PostOfficeBoxNumber = webServiceGeocodeResult.FPostOfficeBoxNumber;
                geocode.MatchedFeatureAddress.ZIP = webServiceGeocodeResult.FZip;
                geocode.MatchedFeatureAddress.ZIPPlus1 = webServiceGeocodeResult.FZipPlus1;
                geocode.MatchedFeatureAddress.ZIPPlus2 = webServiceGeocodeResult.FZipPlus2;
                geocode.MatchedFeatureAddress.ZIPPlus3 = webServiceGeocodeResult.FZipPlus3;
                geocode.MatchedFeatureAddress.ZIPPlus4 = webServiceGeocodeResult.FZipPlus4;
                geocode.MatchedFeatureAddress.ZIPPlus5 = webServiceGeocodeResult.FZipPlus5;
                // The id name/value pairs go onto MatchedFeature, not onto the reference feature
                // created above.
                geocode.MatchedFeature.PrimaryIdField = webServiceGeocodeResult.FPrimaryIdField;
                geocode.MatchedFeature.PrimaryIdValue = webServiceGeocodeResult.FPrimaryIdValue;
                geocode.MatchedFeature.SecondaryIdField = webServiceGeocodeResult.FSecondaryIdField;
                geocode.MatchedFeature.SecondaryIdValue = webServiceGeocodeResult.FSecondaryIdValue;
                geocode.SourceType = webServiceGeocodeResult.FSource;
                geocode.SourceVintage = webServiceGeocodeResult.FVintage;
                // Area is converted whenever FArea has text, while ErrorBounds also requires
                // StringUtils.IsDouble to accept it, the same rule as in ConvertToGeocode.
                if (!string.IsNullOrEmpty(webServiceGeocodeResult.FArea))
                {
                    geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.Area = Convert.ToDouble(webServiceGeocodeResult.FArea);
                    if (StringUtils.IsDouble(webServiceGeocodeResult.FArea))
                    {
                        geocode.GeocodedError.ErrorBounds = Convert.ToDouble(webServiceGeocodeResult.FArea);
                    }
                }
                if (!string.IsNullOrEmpty(webServiceGeocodeResult.FAreaType))
                {
                    // Only a linear unit updates AreaUnits and ErrorBoundsUnit; other unit types
                    // leave both alone.
                    Unit areaTypeUnit = UnitManager.FromString(webServiceGeocodeResult.FAreaType);
                    if (areaTypeUnit.UnitType == UnitTypes.LINEAR)
                    {
                        geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.AreaUnits = ((LinearUnit)areaTypeUnit).LinearUnitTypes;
                        geocode.GeocodedError.ErrorBoundsUnit = ((LinearUnit)areaTypeUnit).LinearUnitTypes;
                    }
                }
                // SRID is updated only for positive values and must be set before the GML parse,
                // which passes it to GeomFromGml.
                if (webServiceGeocodeResult.FGeometrySRID > 0)
                {
                    geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SRID = webServiceGeocodeResult.FGeometrySRID;
                }

                // Geometry text is parsed here as in ConvertToGeocode, except the SqlXml is
                // created inline instead of in a local variable.
                if (!string.IsNullOrEmpty(webServiceGeocodeResult.FGeometry))
                {
                    try
                    {
                        StringReader sReader = new StringReader(webServiceGeocodeResult.FGeometry);
                        XmlReader xReader = XmlReader.Create(sReader);
                        geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SqlGeometry = SqlGeometry.GeomFromGml(new SqlXml(xReader), geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SRID);

                        // A geography is produced only from a geometry that is neither a null
                        // reference nor SQL NULL.
                        if (geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SqlGeometry != null && !geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SqlGeometry.IsNull)
                        {
                            geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SqlGeography = SQLSpatialTools.SQLSpatialToolsFunctions.MakeValidGeographyFromGeometry(geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SqlGeometry);
                        }
                    }
                    catch (Exception geomExc)
                    {
                        // A GML failure is stored in Geometry.Error, so one bad geometry does not
                        // stop the remaining rows from converting.
                        geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.Error = geomExc.Message;
                    }
                }

                // ********************************************************************
                // matched address, for equity
                // ********************************************************************
                geocode.MatchedAddress = new RelaxableStreetAddress();

                // Matched address parts come from the M-prefixed fields into a
                // RelaxableStreetAddress.
                geocode.MatchedAddress.Number = webServiceGeocodeResult.MNumber;
                geocode.MatchedAddress.NumberFractional = webServiceGeocodeResult.MNumberFractional;
                geocode.MatchedAddress.PreDirectional = webServiceGeocodeResult.MPreDirectional;
                geocode.MatchedAddress.PreQualifier = webServiceGeocodeResult.MPreQualifier;
                geocode.MatchedAddress.PreType = webServiceGeocodeResult.MPreType;
                geocode.MatchedAddress.PreArticle = webServiceGeocodeResult.MPreArticle;
                geocode.MatchedAddress.StreetName = webServiceGeocodeResult.MName;
                geocode.MatchedAddress.PostArticle = webServiceGeocodeResult.MPostArticle;
                geocode.MatchedAddress.PostQualifier = webServiceGeocodeResult.MPostQualifier;
                geocode.MatchedAddress.PostDirectional = webServiceGeocodeResult.MPostDirectional;
                geocode.MatchedAddress.Suffix = webServiceGeocodeResult.MSuffix;
                geocode.MatchedAddress.SuiteType = webServiceGeocodeResult.MSuiteType;
                geocode.MatchedAddress.SuiteNumber = webServiceGeocodeResult.MSuiteNumber;
                geocode.MatchedAddress.City = webServiceGeocodeResult.MCity;
                geocode.MatchedAddress.ConsolidatedCity = webServiceGeocodeResult.MConsolidatedCity;
                geocode.MatchedAddress.MinorCivilDivision = webServiceGeocodeResult.MMinorCivilDivision;
                geocode.MatchedAddress.CountySubregion = webServiceGeocodeResult.MCountySubRegion;
                geocode.MatchedAddress.County = webServiceGeocodeResult.MCounty;
                geocode.MatchedAddress.State = webServiceGeocodeResult.MState;
                geocode.MatchedAddress.PostOfficeBoxType = webServiceGeocodeResult.MPostOfficeBoxType;
                geocode.MatchedAddress.PostOfficeBoxNumber = webServiceGeocodeResult.MPostOfficeBoxNumber;
                geocode.MatchedAddress.ZIP = webServiceGeocodeResult.MZip;
                geocode.MatchedAddress.ZIPPlus1 = webServiceGeocodeResult.MZipPlus1;
                geocode.MatchedAddress.ZIPPlus2 = webServiceGeocodeResult.MZipPlus2;
                geocode.MatchedAddress.ZIPPlus3 = webServiceGeocodeResult.MZipPlus3;
                geocode.MatchedAddress.ZIPPlus4 = webServiceGeocodeResult.MZipPlus4;
                geocode.MatchedAddress.ZIPPlus5 = webServiceGeocodeResult.MZipPlus5;

                // ********************************************************************
                // parsed address
                // ********************************************************************
                geocode.ParsedAddress = new StreetAddress();
                // Parsed address parts come from the P-prefixed fields.
                geocode.ParsedAddress.Number = webServiceGeocodeResult.PNumber;
                geocode.ParsedAddress.NumberFractional = webServiceGeocodeResult.PNumberFractional;
                geocode.ParsedAddress.PreDirectional = webServiceGeocodeResult.PPreDirectional;
                geocode.ParsedAddress.PreQualifier = webServiceGeocodeResult.PPreQualifier;
                geocode.ParsedAddress.PreType = webServiceGeocodeResult.PPreType;
                geocode.ParsedAddress.PreArticle = webServiceGeocodeResult.PPreArticle;
                geocode.ParsedAddress.StreetName = webServiceGeocodeResult.PName;
                geocode.ParsedAddress.PostArticle = webServiceGeocodeResult.PPostArticle;
                geocode.ParsedAddress.PostQualifier = webServiceGeocodeResult.PPostQualifier;
                geocode.ParsedAddress.PostDirectional = webServiceGeocodeResult.PPostDirectional;
                geocode.ParsedAddress.Suffix = webServiceGeocodeResult.PSuffix;
                geocode.ParsedAddress.SuiteType = webServiceGeocodeResult.PSuiteType;
                geocode.ParsedAddress.SuiteNumber = webServiceGeocodeResult.PSuiteNumber;
                geocode.ParsedAddress.City = webServiceGeocodeResult.PCity;
                geocode.ParsedAddress.ConsolidatedCity = webServiceGeocodeResult.PConsolidatedCity;
                geocode.ParsedAddress.MinorCivilDivision = webServiceGeocodeResult.PMinorCivilDivision;
                geocode.ParsedAddress.CountySubregion = webServiceGeocodeResult.PCountySubRegion;
                geocode.ParsedAddress.County = webServiceGeocodeResult.PCounty;
                geocode.ParsedAddress.State = webServiceGeocodeResult.PState;
                geocode.ParsedAddress.PostOfficeBoxType = webServiceGeocodeResult.PPostOfficeBoxType;
                geocode.ParsedAddress.PostOfficeBoxNumber = webServiceGeocodeResult.PPostOfficeBoxNumber;
                geocode.ParsedAddress.ZIP = webServiceGeocodeResult.PZip;
                geocode.ParsedAddress.ZIPPlus1 = webServiceGeocodeResult.PZipPlus1;
                geocode.ParsedAddress.ZIPPlus2 = webServiceGeocodeResult.PZipPlus2;
                geocode.ParsedAddress.ZIPPlus3 = webServiceGeocodeResult.PZipPlus3;
                geocode.ParsedAddress.ZIPPlus4 = webServiceGeocodeResult.PZipPlus4;
                geocode.ParsedAddress.ZIPPlus5 = webServiceGeocodeResult.PZipPlus5;


                // ********************************************************************
                // message
                // ********************************************************************
                geocode.ErrorMessage = webServiceGeocodeResult.ErrorMessage;

                // A non-empty service message marks this Geocode with ExceptionOccurred. An empty
                // one leaves the flag as constructed.
                if (!String.IsNullOrEmpty(webServiceGeocodeResult.ErrorMessage))
                {
                    geocode.ExceptionOccurred = true;
                }

                // The result count text is parsed only when non-empty and numeric according to
                // NumberUtils.isNumber; otherwise FM_ResultCount stays at its constructed value.
                if (!String.IsNullOrEmpty(webServiceGeocodeResult.FeatureMatchingResultCount))
                {
                    if (NumberUtils.isNumber(webServiceGeocodeResult.FeatureMatchingResultCount))
                    {
                        geocode.FM_ResultCount = Convert.ToInt32(webServiceGeocodeResult.FeatureMatchingResultCount);
                    }
                }

                geocode.FM_GeographyType = webServiceGeocodeResult.FeatureMatchingGeographyType;
                geocode.FM_ResultType = webServiceGeocodeResult.FeatureMatchingResultType;

                geocode.InterpolationSubType = webServiceGeocodeResult.InterpolationSubType;
                geocode.InterpolationType = webServiceGeocodeResult.InterpolationType;

                geocode.FM_TieStrategy = webServiceGeocodeResult.TieHandlingStrategyType;
                geocode.FM_Notes = webServiceGeocodeResult.FeatureMatchingResultTypeNotes;
                geocode.FM_TieNotes = webServiceGeocodeResult.FeatureMatchingResultTypeTieBreakingNotes;
                geocode.MatchScore = webServiceGeocodeResult.MatchScore;
                // Match and location types go through Geocode setter methods, as in
                // ConvertToGeocode.
                geocode.SetMatchType(webServiceGeocodeResult.MatchType);
                geocode.SetMatchedLocationType(webServiceGeocodeResult.MatchedLocationType);

                geocode.GeocodeQualityType = webServiceGeocodeResult.GeocodeQualityType;

                geocode.NAACCRGISCoordinateQualityCode = webServiceGeocodeResult.NAACCRGISCoordinateQualityCode;
                geocode.NAACCRGISCoordinateQualityName = webServiceGeocodeResult.NAACCRGISCoordinateQualityName;
                geocode.NAACCRGISCoordinateQualityType = webServiceGeocodeResult.NAACCRGISCoordinateQualityType;



                geocode.RegionSize = webServiceGeocodeResult.RegionSize;
                geocode.RegionSizeUnits = webServiceGeocodeResult.RegionSizeUnits;

                // Status is set first because the MATCH test below reads it back through
                // QueryStatusCodes.
                geocode.SetQueryStatusCode(webServiceGeocodeResult.QueryStatusCodeValue);


                // Only a MATCH status sets Valid to true. Other statuses leave it at its
                // constructed value.
                if (geocode.QueryStatusCodes == QueryStatusCodes.MATCH)
                {
                    geocode.Valid = true;
                }

                geocode.TransactionId = webServiceGeocodeResult.TransactionId;

                // Longitude is the x coordinate and latitude the y coordinate of the Point.
                geocode.Geometry = new Point(webServiceGeocodeResult.Longitude, webServiceGeocodeResult.Latitude);

                // The server's seconds text becomes both TotalTimeTaken and TimeTaken.
                // ProcessRecord later replaces TimeTaken on each geocode in this list.
                double secs = Convert.ToDouble(webServiceGeocodeResult.TimeTaken);
                geocode.TotalTimeTaken = TimeSpan.FromSeconds(secs);
                geocode.TimeTaken = TimeSpan.FromSeconds(secs);
                // The geocode is added only after every field is set, so an exception part way
                // through a row stops the whole conversion and returns no list.
                geocodeList.Add(geocode);
            }

            return geocodeList;
        }

        /// <summary>
        /// Same mapping as the first ConvertToGeocode, but for the WebServiceGeocodeQueryResult
        /// type from Geocoding.Core.OutputData.WebServices instead of the SOAP proxy type. The
        /// compiler picks the overload by the argument's static type. As in the first overload,
        /// census codes come from flat fields, not from a CensusRecords list.
        /// </summary>
        public static Geocode ConvertToGeocode(VALREREL.ZenneLor.Geocoding.Core.OutputData.WebServices.WebServiceGeocodeQueryResult webServiceGeocodeResult)
        {
            Geocode geocode = new Geocode(webServiceGeocodeResult.Version);
            // The reference feature with its street must be attached before the geometry paths
            // below are written.
            geocode.MatchedFeature.MatchedReferenceFeature = new NickleReferenceFeature { StreetAddressableGeographicFeature = new NickleStreet() };
            // Census codes come from the flat fields of this result type, in the same order as the
            // proxy overload.
            geocode.CensusTract = webServiceGeocodeResult.CensusTract;
            geocode.CensusBlockGroup = webServiceGeocodeResult.CensusBlockGroup;
            geocode.CensusBlock = webServiceGeocodeResult.CensusBlock;
            geocode.CensusMcdFips = webServiceGeocodeResult.CensusMcdFips;
            geocode.CensusCbsaFips = webServiceGeocodeResult.CensusCbsaFips;
            geocode.CensusCbsaMicro = webServiceGeocodeResult.CensusCbsaMicro;
            geocode.CensusMetDivFips = webServiceGeocodeResult.CensusMetDivFips;
            geocode.CensusMsaFips = webServiceGeocodeResult.CensusMsaFips;
            geocode.CensusPlaceFips = webServiceGeocodeResult.CensusPlaceFips;
            geocode.CensusCountyFips = webServiceGeocodeResult.CensusCountyFips;
            geocode.CensusStateFips = webServiceGeocodeResult.CensusStateFips;
            geocode.NAACCRCensusTractCertaintyCode = webServiceGeocodeResult.NAACCRCensusTractCertaintyCode;
            geocode.NAACCRCensusTractCertaintyName = webServiceGeocodeResult.NAACCRCensusTractCertaintyName;
            geocode.NAACCRCensusTractCertaintyType = webServiceGeocodeResult.NAACCRCensusTractCertaintyType;
            // The F-prefixed fields fill MatchedFeatureAddress exactly as in the proxy overload.
            geocode.MatchedFeatureAddress = new StreetAddress();
            geocode.MatchedFeatureAddress.Number = webServiceGeocodeResult.FNumber;
            geocode.MatchedFeatureAddress.NumberFractional = webServiceGeocodeResult.FNumberFractional;
            geocode.MatchedFeatureAddress.PreDirectional = webServiceGeocodeResult.FPreDirectional;
            geocode.MatchedFeatureAddress.PreQualifier = webServiceGeocodeResult.FPreQualifier;
            geocode.MatchedFeatureAddress.PreType = webServiceGeocodeResult.FPreType;
            geocode.MatchedFeatureAddress.PreArticle = webServiceGeocodeResult.FPreArticle;
            geocode.MatchedFeatureAddress.StreetName = webServiceGeocodeResult.FName;
            geocode.MatchedFeatureAddress.PostArticle = webServiceGeocodeResult.FPostArticle;
            geocode.MatchedFeatureAddress.PostQualifier = webServiceGeocodeResult.FPostQualifier;
            geocode.MatchedFeatureAddress.PostDirectional = webServiceGeocodeResult.FPostDirectional;
            geocode.MatchedFeatureAddress.Suffix = webServiceGeocodeResult.FSuffix;
            geocode.MatchedFeatureAddress.SuiteType = webServiceGeocodeResult.FSuiteType;
            geocode.MatchedFeatureAddress.SuiteNumber = webServiceGeocodeResult.FSuiteNumber;
            geocode.MatchedFeatureAddress.City = webServiceGeocodeResult.FCity;
            geocode.MatchedFeatureAddress.ConsolidatedCity = webServiceGeocodeResult.FConsolidatedCity;
            geocode.MatchedFeatureAddress.MinorCivilDivision = webServiceGeocodeResult.FMinorCivilDivision;
            geocode.MatchedFeatureAddress.CountySubregion = webServiceGeocodeResult.FCountySubRegion;
            geocode.MatchedFeatureAddress.County = webServiceGeocodeResult.FCounty;
            geocode.MatchedFeatureAddress.State = webServiceGeocodeResult.FState;
            geocode.MatchedFeatureAddress.PostOfficeBoxType = webServiceGeocodeResult.FPostOfficeBoxType;
            geocode.MatchedFeatureAddress.PostOfficeBoxNumber = webServiceGeocodeResult.FPostOfficeBoxNumber;
            geocode.MatchedFeatureAddress.ZIP = webServiceGeocodeResult.FZip;
            geocode.MatchedFeatureAddress.ZIPPlus1 = webServiceGeocodeResult.FZipPlus1;
            geocode.MatchedFeatureAddress.ZIPPlus2 = webServiceGeocodeResult.FZipPlus2;
            geocode.MatchedFeatureAddress.ZIPPlus3 = webServiceGeocodeResult.FZipPlus3;
            geocode.MatchedFeatureAddress.ZIPPlus4 = webServiceGeocodeResult.FZipPlus4;
            geocode.MatchedFeatureAddress.ZIPPlus5 = webServiceGeocodeResult.FZipPlus5;
            geocode.MatchedFeature.PrimaryIdField = webServiceGeocodeResult.FPrimaryIdField;
            geocode.MatchedFeature.PrimaryIdValue = webServiceGeocodeResult.FPrimaryIdValue;
            geocode.MatchedFeature.SecondaryIdField = webServiceGeocodeResult.FSecondaryIdField;
            geocode.MatchedFeature.SecondaryIdValue = webServiceGeocodeResult.FSecondaryIdValue;
            geocode.SourceType = webServiceGeocodeResult.FSource;
            geocode.SourceVintage = webServiceGeocodeResult.FVintage;
            // Area is converted whenever text is present. ErrorBounds is set only after
            // StringUtils.IsDouble accepts the same text.
            if (!string.IsNullOrEmpty(webServiceGeocodeResult.FArea))
            {
                geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.Area = Convert.ToDouble(webServiceGeocodeResult.FArea);
                if (StringUtils.IsDouble(webServiceGeocodeResult.FArea))
                {
                    geocode.GeocodedError.ErrorBounds = Convert.ToDouble(webServiceGeocodeResult.FArea);
                }
            }
            if (!string.IsNullOrEmpty(webServiceGeocodeResult.FAreaType))
            {
                // The area type is honoured only when UnitManager resolves it to a linear unit,
                // which then becomes both AreaUnits and ErrorBoundsUnit.
                Unit areaTypeUnit = UnitManager.FromString(webServiceGeocodeResult.FAreaType);
                if (areaTypeUnit.UnitType == UnitTypes.LINEAR)
                {
                    geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.AreaUnits = ((LinearUnit)areaTypeUnit).LinearUnitTypes;
                    geocode.GeocodedError.ErrorBoundsUnit = ((LinearUnit)areaTypeUnit).LinearUnitTypes;
                }
            }
            // Only a positive SRID is applied. Keeping this ahead of the GML parse matters,
            // because the parse uses the stored SRID.
            if (webServiceGeocodeResult.FGeometrySRID > 0)
            {
                geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SRID = webServiceGeocodeResult.FGeometrySRID;
            }

            if (!string.IsNullOrEmpty(webServiceGeocodeResult.FGeometry))
            {
                try
                {
                    // GML text is read through StringReader, XmlReader and SqlXml into
                    // SqlGeometry.GeomFromGml with the stored SRID.
                    StringReader sReader = new StringReader(webServiceGeocodeResult.FGeometry);
                    XmlReader xReader = XmlReader.Create(sReader);
                    SqlXml sXml = new SqlXml(xReader);
                    geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SqlGeometry = SqlGeometry.GeomFromGml(sXml, geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SRID);

                    // Geography conversion is skipped when the parsed geometry is a null reference
                    // or SQL NULL.
                    if (geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SqlGeometry != null && !geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SqlGeometry.IsNull)
                    {
                        geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SqlGeography = SQLSpatialTools.SQLSpatialToolsFunctions.MakeValidGeographyFromGeometry(geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SqlGeometry);
                    }
                }
                catch (Exception geomExc)
                {
                    // A parse or conversion failure is kept as the message in Geometry.Error, and
                    // the rest of the mapping continues.
                    geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.Error = geomExc.Message;
                }
            }

            // ********************************************************************
            // matched address, for equity
            // ********************************************************************
            geocode.MatchedAddress = new RelaxableStreetAddress();

            // Matched address parts are copied from the M-prefixed fields into a
            // RelaxableStreetAddress.
            geocode.MatchedAddress.Number = webServiceGeocodeResult.MNumber;
            geocode.MatchedAddress.NumberFractional = webServiceGeocodeResult.MNumberFractional;
            geocode.MatchedAddress.PreDirectional = webServiceGeocodeResult.MPreDirectional;
            geocode.MatchedAddress.PreQualifier = webServiceGeocodeResult.MPreQualifier;
            geocode.MatchedAddress.PreType = webServiceGeocodeResult.MPreType;
            geocode.MatchedAddress.PreArticle = webServiceGeocodeResult.MPreArticle;
            geocode.MatchedAddress.StreetName = webServiceGeocodeResult.MName;
            geocode.MatchedAddress.PostArticle = webServiceGeocodeResult.MPostArticle;
            geocode.MatchedAddress.PostQualifier = webServiceGeocodeResult.MPostQualifier;
            geocode.MatchedAddress.PostDirectional = webServiceGeocodeResult.MPostDirectional;
            geocode.MatchedAddress.Suffix = webServiceGeocodeResult.MSuffix;
            geocode.MatchedAddress.SuiteType = webServiceGeocodeResult.MSuiteType;
            geocode.MatchedAddress.SuiteNumber = webServiceGeocodeResult.MSuiteNumber;
            geocode.MatchedAddress.City = webServiceGeocodeResult.MCity;
            geocode.MatchedAddress.ConsolidatedCity = webServiceGeocodeResult.MConsolidatedCity;
            geocode.MatchedAddress.MinorCivilDivision = webServiceGeocodeResult.MMinorCivilDivision;
            geocode.MatchedAddress.CountySubregion = webServiceGeocodeResult.MCountySubRegion;
            geocode.MatchedAddress.County = webServiceGeocodeResult.MCounty;
            geocode.MatchedAddress.State = webServiceGeocodeResult.MState;
            geocode.MatchedAddress.PostOfficeBoxType = webServiceGeocodeResult.MPostOfficeBoxType;
            geocode.MatchedAddress.PostOfficeBoxNumber = webServiceGeocodeResult.MPostOfficeBoxNumber;
            geocode.MatchedAddress.ZIP = webServiceGeocodeResult.MZip;
            geocode.MatchedAddress.ZIPPlus1 = webServiceGeocodeResult.MZipPlus1;
            geocode.MatchedAddress.ZIPPlus2 = webServiceGeocodeResult.MZipPlus2;
            geocode.MatchedAddress.ZIPPlus3 = webServiceGeocodeResult.MZipPlus3;
            geocode.MatchedAddress.ZIPPlus4 = webServiceGeocodeResult.MZipPlus4;
            geocode.MatchedAddress.ZIPPlus5 = webServiceGeocodeResult.MZipPlus5;

            // ********************************************************************
            // parsed address
            // ********************************************************************
            geocode.ParsedAddress = new StreetAddress();
            // Parsed address parts are copied from the P-prefixed fields into a plain
            // StreetAddress.
            geocode.ParsedAddress.Number = webServiceGeocodeResult.PNumber;
            geocode.ParsedAddress.NumberFractional = webServiceGeocodeResult.PNumberFractional;
            geocode.ParsedAddress.PreDirectional = webServiceGeocodeResult.PPreDirectional;
            geocode.ParsedAddress.PreQualifier = webServiceGeocodeResult.PPreQualifier;
            geocode.ParsedAddress.PreType = webServiceGeocodeResult.PPreType;
            geocode.ParsedAddress.PreArticle = webServiceGeocodeResult.PPreArticle;
            geocode.ParsedAddress.StreetName = webServiceGeocodeResult.PName;
            geocode.ParsedAddress.PostArticle = webServiceGeocodeResult.PPostArticle;
            geocode.ParsedAddress.PostQualifier = webServiceGeocodeResult.PPostQualifier;
            geocode.ParsedAddress.PostDirectional = webServiceGeocodeResult.PPostDirectional;
            geocode.ParsedAddress.Suffix = webServiceGeocodeResult.PSuffix;
            geocode.ParsedAddress.SuiteType = webServiceGeocodeResult.PSuiteType;
            geocode.ParsedAddress.SuiteNumber = webServiceGeocodeResult.PSuiteNumber;
            geocode.ParsedAddress.City = webServiceGeocodeResult.PCity;
            geocode.ParsedAddress.ConsolidatedCity = webServiceGeocodeResult.PConsolidatedCity;
            geocode.ParsedAddress.MinorCivilDivision = webServiceGeocodeResult.PMinorCivilDivision;
            geocode.ParsedAddress.CountySubregion = webServiceGeocodeResult.PCountySubRegion;
            geocode.ParsedAddress.County = webServiceGeocodeResult.PCounty;
            geocode.ParsedAddress.State = webServiceGeocodeResult.PState;
            geocode.ParsedAddress.PostOfficeBoxType = webServiceGeocodeResult.PPostOfficeBoxType;
            geocode.ParsedAddress.PostOfficeBoxNumber = webServiceGeocodeResult.PPostOfficeBoxNumber;
            geocode.ParsedAddress.ZIP = webServiceGeocodeResult.PZip;
            geocode.ParsedAddress.ZIPPlus1 = webServiceGeocodeResult.PZipPlus1;
            geocode.ParsedAddress.ZIPPlus2 = webServiceGeocodeResult.PZipPlus2;
            geocode.ParsedAddress.ZIPPlus3 = webServiceGeocodeResult.PZipPlus3;
            geocode.ParsedAddress.ZIPPlus4 = webServiceGeocodeResult.PZipPlus4;
            geocode.ParsedAddress.ZIPPlus5 = webServiceGeocodeResult.PZipPlus5;

            // ********************************************************************
            // message
            // ********************************************************************
            geocode.ErrorMessage = webServiceGeocodeResult.ErrorMessage;

            // ExceptionOccurred is raised only for a non-empty message and is never lowered here.
            if (!String.IsNullOrEmpty(webServiceGeocodeResult.ErrorMessage))
            {
                geocode.ExceptionOccurred = true;
            }

            // The count is converted only when the text is non-empty and NumberUtils.isNumber
            // accepts it, so text 2 becomes 2.
            if (!String.IsNullOrEmpty(webServiceGeocodeResult.FeatureMatchingResultCount))
            {
                if (NumberUtils.isNumber(webServiceGeocodeResult.FeatureMatchingResultCount))
                {
                    geocode.FM_ResultCount = Convert.ToInt32(webServiceGeocodeResult.FeatureMatchingResultCount);
                }
            }

            geocode.FM_GeographyType = webServiceGeocodeResult.FeatureMatchingGeographyType;
            geocode.FM_ResultType = webServiceGeocodeResult.FeatureMatchingResultType;

            geocode.InterpolationSubType = webServiceGeocodeResult.InterpolationSubType;
            geocode.InterpolationType = webServiceGeocodeResult.InterpolationType;

            geocode.FM_TieStrategy = webServiceGeocodeResult.TieHandlingStrategyType;
            geocode.FM_Notes = webServiceGeocodeResult.FeatureMatchingResultTypeNotes;
            geocode.FM_TieNotes = webServiceGeocodeResult.FeatureMatchingResultTypeTieBreakingNotes;
            geocode.MatchScore = webServiceGeocodeResult.MatchScore;
            // Match type and matched location type go through Geocode setter methods instead of
            // direct assignment.
            geocode.SetMatchType(webServiceGeocodeResult.MatchType);
            geocode.SetMatchedLocationType(webServiceGeocodeResult.MatchedLocationType);

            geocode.GeocodeQualityType = webServiceGeocodeResult.GeocodeQualityType;

            geocode.NAACCRGISCoordinateQualityCode = webServiceGeocodeResult.NAACCRGISCoordinateQualityCode;
            geocode.NAACCRGISCoordinateQualityName = webServiceGeocodeResult.NAACCRGISCoordinateQualityName;
            geocode.NAACCRGISCoordinateQualityType = webServiceGeocodeResult.NAACCRGISCoordinateQualityType;



            geocode.RegionSize = webServiceGeocodeResult.RegionSize;
            geocode.RegionSizeUnits = webServiceGeocodeResult.RegionSizeUnits;

            // The status code is stored before the MATCH test that reads it back.
            geocode.SetQueryStatusCode(webServiceGeocodeResult.QueryStatusCodeValue);


            // Valid becomes true only for MATCH; every other status leaves it as constructed.
            if (geocode.QueryStatusCodes == QueryStatusCodes.MATCH)
            {
                geocode.Valid = true;
            }

            geocode.TransactionId = webServiceGeocodeResult.TransactionId;

            // Point takes longitude first and latitude second.
            geocode.Geometry = new Point(webServiceGeocodeResult.Longitude, webServiceGeocodeResult.Latitude);
            // The server's TimeTaken text is read as seconds, so 1.5 becomes a TimeSpan of 1.5 s,
            // stored in both TotalTimeTaken and TimeTaken.
            double secs = Convert.ToDouble(webServiceGeocodeResult.TimeTaken);
            geocode.TotalTimeTaken = TimeSpan.FromSeconds(secs);
            geocode.TimeTaken = TimeSpan.FromSeconds(secs);

            return geocode;
        }
    }
}
