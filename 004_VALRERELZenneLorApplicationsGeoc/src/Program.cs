using System;
using System.IO;
using System.Windows.Forms;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;

namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder
{
    /// <summary>
    /// The start of the desktop batch geocoder. Its GeocoderConfiguration is kept in an XML file
    /// beside the program; the defaults are written there when the file is absent.
    /// </summary>
    public static class Program
    {
        public const string ConfigurationFileName = "GeocoderConfiguration.xml";

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string configurationFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationFileName);
            Application.Run(new FrmMain(LoadConfiguration(configurationFilePath), configurationFilePath));
        }

        /// <summary>
        /// The configuration in the file; when there is no file, the defaults, written to it. A
        /// file that cannot be read is an error, so that it is not overwritten with the defaults.
        /// </summary>
        public static GeocoderConfiguration LoadConfiguration(string configurationFilePath)
        {
            if (!File.Exists(configurationFilePath))
            {
                GeocoderConfiguration geocoderConfiguration = new GeocoderConfiguration();
                geocoderConfiguration.SetDefaults();
                geocoderConfiguration.SaveToFile(configurationFilePath);
            }
            return GeocoderConfiguration.LoadFromFile(configurationFilePath, false);
        }
    }
}
