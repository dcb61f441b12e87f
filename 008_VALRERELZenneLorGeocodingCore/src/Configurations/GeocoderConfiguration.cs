using System;
using System.IO;
using System.Xml.Serialization;
using VALREREL.ZenneLor.AddressProcessing.Core.Configurations.OptimizationConfigurations;
using VALREREL.ZenneLor.AddressProcessing.Core.Configurations.ServerConfigurations;
using VALREREL.ZenneLor.Common.Utils.Files;
using VALREREL.ZenneLor.Geocoding.Core.Configurations.CensusConfigurations;
using VALREREL.ZenneLor.Geocoding.Core.Configurations.ExternalGeocoderConfigurations;
using VALREREL.ZenneLor.Geocoding.Core.Configurations.FeatureMatchingConfigurations;
using VALREREL.ZenneLor.Geocoding.Core.Configurations.OutputHierarchyConfigurations;
using VALREREL.ZenneLor.Geocoding.Core.Configurations.ReferenceDatasets;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders.Bing;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders.Google;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders.Mapquest;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders.Yahoo;
using VALREREL.ZenneLor.Geocoding.Core.Geocoders;

namespace VALREREL.ZenneLor.Geocoding.Core.Configurations
{
    /// <summary>
    /// The settings a geocode runs with: the version of its rules, feature matching, the reference
    /// sources and the server that holds them, census lookups, batch optimizations, the output
    /// hierarchy, and whether an outside geocoding service is used instead of the local engine.
    /// Saved to and loaded from XML; the census point intersector is not saved.
    /// </summary>
    [Serializable]
    public class GeocoderConfiguration
    {
        public const double DefaultVersion = 3.01;

        public double Version { get; set; }
        public FeatureMatchingConfiguration FeatureMatchingConfiguration { get; set; }
        public ReferenceDatasetConfiguration ReferenceDatasetConfiguration { get; set; }
        public ServerConfiguration ServerConfiguration { get; set; }
        public CensusConfiguration CensusConfiguration { get; set; }
        public OptimizationConfiguration OptimizationConfiguration { get; set; }
        public OutputHierarchyConfiguration OutputHierarchyConfiguration { get; set; }

        public bool ShouldUseExternalGeocoder { get; set; }
        public ExternalGeocoderType ExternalGeocoderType { get; set; }
        public ExternalGeocoderConfiguration ExternalGeocoderConfiguration { get; set; }

        /// <summary>
        /// Sub-configurations are created up front so that SetDefaults and the deserializer have
        /// objects to fill; elements missing from an XML file keep these values.
        /// </summary>
        public GeocoderConfiguration()
        {
            FeatureMatchingConfiguration = new FeatureMatchingConfiguration();
            ReferenceDatasetConfiguration = new ReferenceDatasetConfiguration();
            ServerConfiguration = new ServerConfiguration();
            CensusConfiguration = new CensusConfiguration();
            OptimizationConfiguration = new OptimizationConfiguration();
            OutputHierarchyConfiguration = new OutputHierarchyConfiguration();
            ExternalGeocoderConfiguration = new ExternalGeocoderConfiguration();
        }

        /// <summary>
        /// The default version and every sub-configuration's defaults; the local engine, not an
        /// outside service. The server configuration's defaults point at the remote service.
        /// </summary>
        public void SetDefaults()
        {
            Version = DefaultVersion;
            FeatureMatchingConfiguration.SetDefaults();
            ReferenceDatasetConfiguration.SetDefaults();
            ServerConfiguration.SetDefaults();
            CensusConfiguration.SetDefaults();
            OptimizationConfiguration.SetDefaults();
            OutputHierarchyConfiguration.SetDefaults();
            ExternalGeocoderConfiguration.SetDefaults();
            ShouldUseExternalGeocoder = false;
            ExternalGeocoderType = ExternalGeocoderType.None;
        }

        /// <summary>
        /// The geocoder this configuration describes: with ShouldUseExternalGeocoder the client of
        /// the chosen outside service (at the address and with the key of
        /// ExternalGeocoderConfiguration), otherwise the local engine over the configured
        /// reference sources.
        /// </summary>
        public IGeocoder BuildGeocoder()
        {
            if (ShouldUseExternalGeocoder && ExternalGeocoderType != ExternalGeocoderType.None)
            {
                switch (ExternalGeocoderType)
                {
                    case ExternalGeocoderType.Google:
                        return new ExternalGoogleGeocoder(this);
                    case ExternalGeocoderType.GoogleSearchApi:
                        return new ExternalGoogleSearchApiGeocoder(this);
                    case ExternalGeocoderType.Yahoo:
                        return new ExternalYahooGeocoder(this);
                    case ExternalGeocoderType.YahooApi:
                        return new ExternalYahooSearchApiGeocoder(this);
                    case ExternalGeocoderType.Bing:
                        return new ExternalBingGeocoder(this);
                    case ExternalGeocoderType.MapquestApi:
                        return new ExternalMapquestSearchApiGeocoder(this);
                    default:
                        throw new NotSupportedException("Unexpected or unimplemented ExternalGeocoderType: " + ExternalGeocoderType);
                }
            }
            return new LocalGeocoder(this);
        }

        /// <summary>
        /// A missing file or malformed XML either gives a defaulted configuration or is rethrown
        /// wrapped.
        /// </summary>
        public static GeocoderConfiguration LoadFromFile(string configFilePath, bool loadDefaultOnError)
        {
            GeocoderConfiguration ret = null;
            try
            {
                using (FileStream fs = new FileStream(configFilePath, FileMode.Open, FileAccess.Read))
                {
                    ret = (GeocoderConfiguration)new XmlSerializer(typeof(GeocoderConfiguration)).Deserialize(fs);
                }
            }
            catch (Exception e)
            {
                if (!loadDefaultOnError)
                {
                    throw new Exception("GeocoderConfiguration: An error occured during reading/loading the xml configuration file.", e);
                }
                ret = new GeocoderConfiguration();
                ret.SetDefaults();
            }
            return ret;
        }

        public void SaveToFile(string configFilePath)
        {
            try
            {
                if (FileUtils.FileExists(configFilePath))
                {
                    File.SetAttributes(configFilePath, FileAttributes.Normal);
                }
                using (StreamWriter writer = new StreamWriter(configFilePath))
                {
                    new XmlSerializer(typeof(GeocoderConfiguration)).Serialize(writer, this);
                }
            }
            catch (Exception e)
            {
                throw new Exception("GeocoderConfiguration: An error occured during saving the xml configuration file.", e);
            }
        }
    }
}
