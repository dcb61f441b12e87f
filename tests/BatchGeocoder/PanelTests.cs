using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder;
using VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.Panels.ConfigurationPanels;
using VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.Panels.GeocoderPanels;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;
using VALREREL.ZenneLor.Tests.CommonDatabases;
using Xunit;

namespace VALREREL.ZenneLor.Tests.BatchGeocoder
{
    /// <summary>
    /// The panels as the program hosts them: in the main window's tabs, over one configuration.
    /// </summary>
    public class PanelTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// A panel loads (and binds to the configuration) when its tab is first shown.
        /// </summary>
        private static void ShowEveryTab(FrmMain main)
        {
            foreach (TabPage tabPage in main.TabControl.TabPages)
            {
                main.TabControl.SelectedTab = tabPage;
                Application.DoEvents();
                Assert.True(tabPage.Controls[0].Visible);
            }
        }

        private static T Panel<T>(FrmMain main) where T : Form
        {
            return main.TabControl.TabPages.Cast<TabPage>().Select(t => t.Controls[0]).OfType<T>().Single();
        }

        private static GeocoderConfiguration Defaults()
        {
            GeocoderConfiguration geocoderConfiguration = new GeocoderConfiguration();
            geocoderConfiguration.SetDefaults();
            return geocoderConfiguration;
        }

        [Fact]
        public void EveryPanelOpensOnItsTabOverTheSharedConfiguration()
        {
            GeocoderConfiguration geocoderConfiguration = Defaults();
            using (FrmMain main = new FrmMain(geocoderConfiguration, null))
            {
                main.Show();
                ShowEveryTab(main);

                Assert.Equal(new[] { "Single Address", "Batch", "Calculate Score", "Feature Matching", "Reference Sources" }, main.TabControl.TabPages.Cast<TabPage>().Select(t => t.Text));
                Assert.Same(geocoderConfiguration, Panel<FrmGeocodeSingleNonParsedPanel>(main).GeocoderConfiguration);
                Assert.Same(main.FrmGeocodeOutput, Panel<FrmGeocodeSingleNonParsedPanel>(main).FrmGeocodeOutput);
                Assert.Same(geocoderConfiguration, Panel<FrmGeocodeBatchNonParsedPanel>(main).GeocoderConfiguration);
                Assert.Same(main.FrmGeocodeOutput, Panel<FrmGeocodeBatchNonParsedPanel>(main).FrmGeocodeOutput);
                Assert.Same(geocoderConfiguration, Panel<FrmGeocodeCalculateScorePanel>(main).GeocoderConfiguration);
                Assert.Same(geocoderConfiguration, Panel<FrmConfigurationFeatureMatching>(main).GeocoderConfiguration);
                Assert.Same(geocoderConfiguration, Panel<FrmConfigurationReferenceSources>(main).GeocoderConfiguration);
                main.Close();
            }
        }

        [Fact]
        public void CalculateScoreGivesTheScoreAndPenaltiesOfAnAddressAgainstASegment()
        {
            GeocoderConfiguration geocoderConfiguration = Defaults();
            using (FrmMain main = new FrmMain(geocoderConfiguration, null))
            {
                main.Show();
                Form panel = Panel<FrmGeocodeCalculateScorePanel>(main);
                main.TabControl.SelectedTab = (TabPage)panel.Parent;
                Application.DoEvents();
                Find<TextBox>(panel, "txtInputAddress").Text = "123 MAIN ST";
                Find<TextBox>(panel, "txtInputCity").Text = "LOS ANGELES";
                Find<TextBox>(panel, "txtInputState").Text = "CA";
                Find<TextBox>(panel, "txtInputZip").Text = "90089";
                Find<TextBox>(panel, "textSegmentFrom").Text = "101";
                Find<TextBox>(panel, "textSegmentTo").Text = "199";
                Find<TextBox>(panel, "textSegmentName").Text = "MAIN";
                Find<TextBox>(panel, "textSegmentSuffix").Text = "AVE";
                Find<TextBox>(panel, "textSegmentCity").Text = "LOS ANGELES";
                Find<TextBox>(panel, "textSegmentState").Text = "CA";
                Find<TextBox>(panel, "textSegmentZip").Text = "90089";

                Find<Button>(panel, "btnGeocodeOneParsed").PerformClick();
                TextBox txtScore = Find<TextBox>(panel, "txtScore");
                Pump(() => txtScore.Text != "");

                // "ST" against "AVE" takes the whole suffix weight; everything else matches.
                double suffixWeight = geocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme.ProportionalWeightSuffix * 100.0;
                Assert.Equal(100.0 - suffixWeight, double.Parse(txtScore.Text), 6);
                Assert.Equal(suffixWeight, double.Parse(Find<TextBox>(panel, "txtPenaltySuffix").Text), 6);
                Assert.Equal(suffixWeight.ToString(), Find<TextBox>(panel, "txtPenaltySuffixMax").Text);
                Assert.Equal("0", Find<TextBox>(panel, "txtPenaltyName").Text);
                Assert.Equal("0", Find<TextBox>(panel, "txtPenaltyNumberRange").Text);

                // Another name and city: their penalties, soundex weights included, stay within
                // their maxima.
                Find<TextBox>(panel, "textSegmentName").Text = "BROADWAY";
                Find<TextBox>(panel, "textSegmentCity").Text = "PASADENA";
                Find<Button>(panel, "btnGeocodeOneParsed").PerformClick();
                TextBox txtPenaltyName = Find<TextBox>(panel, "txtPenaltyName");
                Pump(() => txtPenaltyName.Text != "0");
                Assert.InRange(double.Parse(txtPenaltyName.Text), 0.1, double.Parse(Find<TextBox>(panel, "txtPenaltyNameMax").Text));
                Assert.InRange(double.Parse(Find<TextBox>(panel, "txtPenaltyCity").Text), 0.1, double.Parse(Find<TextBox>(panel, "txtPenaltyCityMax").Text));
                main.Close();
            }
        }

        [Fact]
        public void TheBatchInputChooserSavesTheTypedCredentialsBesideTheProgram()
        {
            using (FrmMain main = new FrmMain(Defaults(), null))
            {
                main.Show();
                FrmGeocodeBatchNonParsedPanel panel = Panel<FrmGeocodeBatchNonParsedPanel>(main);
                main.TabControl.SelectedTab = (TabPage)panel.Parent;
                Application.DoEvents();

                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DatabaseInputConfiguration.xml");
                File.Delete(path);

                Assert.Empty(ChooserContainerTests.LogIn(panel, "Teradata"));
                Assert.Contains("localhost", File.ReadAllText(path));
                main.Close();
            }
        }

        [Fact]
        public void TheBatchGeocoderTypeListNamesEachServiceOnce()
        {
            GeocoderConfiguration geocoderConfiguration = Defaults();
            geocoderConfiguration.ServerConfiguration.ShouldUseRemoteServer = false;
            geocoderConfiguration.ServerConfiguration.LocalServerPath = "localhost";
            geocoderConfiguration.ServerConfiguration.LocalServerUserName = "sa";
            geocoderConfiguration.ServerConfiguration.LocalServerPassword = "secret";
            using (FrmMain main = new FrmMain(geocoderConfiguration, null))
            {
                main.Show();
                ShowEveryTab(main);
                ComboBox types = Find<ComboBox>(Panel<FrmGeocodeBatchNonParsedPanel>(main), "cboGeocoderType");
                List<string> names = types.Items.Cast<object>().Select(types.GetItemText).ToList();

                Assert.Equal(names.Distinct(), names);
                main.Close();
            }
        }

        [Fact]
        public void TheConfigurationFileIsWrittenWithDefaultsAndKeepsWhatThePanelsEdit()
        {
            string path = Path.Combine(Path.GetTempPath(), "zl_" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                GeocoderConfiguration geocoderConfiguration = Program.LoadConfiguration(path);
                Assert.True(File.Exists(path));
                Assert.Equal(GeocoderConfiguration.DefaultVersion, geocoderConfiguration.Version);
                Assert.True(geocoderConfiguration.ReferenceDatasetConfiguration.ShouldUseNavteq2012);

                using (FrmMain main = new FrmMain(geocoderConfiguration, path))
                {
                    main.Show();
                    ShowEveryTab(main);
                    Form matching = Panel<FrmConfigurationFeatureMatching>(main);
                    Form sources = Panel<FrmConfigurationReferenceSources>(main);
                    Find<TextBox>(matching, "txtMinimumMatchScore").Text = "73";
                    Find<TextBox>(matching, "txtWeightCity").Text = "33";
                    Find<CheckBox>(sources, "chkRefernceNavteq2012").Checked = false;
                    main.Close();
                }

                GeocoderConfiguration loaded = Program.LoadConfiguration(path);
                Assert.Equal(73, loaded.FeatureMatchingConfiguration.MinimumMatchScore);
                Assert.Equal(33, loaded.FeatureMatchingConfiguration.AttributeWeightingScheme.WeightCity);
                Assert.False(loaded.ReferenceDatasetConfiguration.ShouldUseNavteq2012);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TheOutputWindowListsItsGeocodesAndHidesWhenClosed()
        {
            using (FrmGeocodeOutput output = new FrmGeocodeOutput())
            {
                Assert.True(output.IsHidden);
                Geocode geocode = new Geocode(GeocoderConfiguration.DefaultVersion);
                geocode.MatchScore = 97.5;
                geocode.SourceType = "TIGER 2010";
                GeocodeResultSet geocodeResultSet = new GeocodeResultSet { RecordId = "7" };

                output.IsHidden = false;
                output.Show();
                output.AddGeocodeList(new List<Geocode> { geocode, null }, geocodeResultSet);

                Assert.Equal(2, output.ListViewGeocodes.Items.Count);
                ListViewItem row = output.ListViewGeocodes.Items[0];
                Assert.Equal("7", row.Text);
                Assert.Equal("97.5", row.SubItems[3].Text);
                Assert.Equal("TIGER 2010", row.SubItems[7].Text);
                Assert.Equal("No geocode", output.ListViewGeocodes.Items[1].SubItems[9].Text);

                output.Close();
                Assert.True(output.IsHidden);
                Assert.False(output.Visible);
                Assert.False(output.IsDisposed);
            }
        }
    }
}
