using System.Configuration;

namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.Properties
{
    /// <summary>
    /// The program's settings: the geocoder web service address the proxy starts with (callers
    /// then set the proxy's Url from the configuration's ServerConfiguration.ApiSoapUrl). The
    /// program's .config file may override it.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        [DefaultSettingValue("http://127.0.0.1:8121/GeocoderService_V04_01.asmx")]
        public string VALREREL_ZenneLor_Applications_Geocoding_BatchGeocoder_VALRERELWebGISWebServices_GeocoderService
        {
            get { return (string)this["VALREREL_ZenneLor_Applications_Geocoding_BatchGeocoder_VALRERELWebGISWebServices_GeocoderService"]; }
        }
    }
}
