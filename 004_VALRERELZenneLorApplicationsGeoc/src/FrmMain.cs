using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.Panels.ConfigurationPanels;
using VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.Panels.GeocoderPanels;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;

namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder
{
    /// <summary>
    /// The main window: one tab a panel, a status strip whose bar and label the panels write to,
    /// and the TraceSource the panels log to. Given a configuration, it hosts every panel, all
    /// sharing that one GeocoderConfiguration and one output window, and saves the configuration
    /// to its file when the window closes.
    /// </summary>
    public class FrmMain : Form
    {
        public TraceSource TraceSource { get; set; }
        public ToolStripProgressBar ToolStripProgressBar { get; set; }
        public ToolStripStatusLabel ToolStripStatusLabel { get; set; }
        public TabControl TabControl { get; set; }
        public GeocoderConfiguration GeocoderConfiguration { get; set; }
        public string ConfigurationFilePath { get; set; }
        public FrmGeocodeOutput FrmGeocodeOutput { get; set; }

        public FrmMain()
        {
            Text = "Batch Geocoder";
            ClientSize = new Size(900, 700);

            TraceSource = new TraceSource("BatchGeocoder", SourceLevels.All);
            TraceSource.Listeners.Add(new ConsoleTraceListener());

            ToolStripProgressBar = new ToolStripProgressBar();
            ToolStripStatusLabel = new ToolStripStatusLabel();
            StatusStrip statusStrip = new StatusStrip();
            statusStrip.Items.Add(ToolStripProgressBar);
            statusStrip.Items.Add(ToolStripStatusLabel);

            TabControl = new TabControl();
            TabControl.Dock = DockStyle.Fill;

            Controls.Add(TabControl);
            Controls.Add(statusStrip);
        }

        public FrmMain(GeocoderConfiguration geocoderConfiguration, string configurationFilePath)
            : this()
        {
            GeocoderConfiguration = geocoderConfiguration;
            ConfigurationFilePath = configurationFilePath;
            FrmGeocodeOutput = new FrmGeocodeOutput();

            FrmGeocodeSingleNonParsedPanel singlePanel = new FrmGeocodeSingleNonParsedPanel();
            singlePanel.GeocoderConfiguration = GeocoderConfiguration;
            singlePanel.FrmGeocodeOutput = FrmGeocodeOutput;
            singlePanel.TraceSource = TraceSource;
            singlePanel.ToolStripProgressBar = ToolStripProgressBar;
            singlePanel.ToolStripStatusLabel = ToolStripStatusLabel;
            AddPanel("Single Address", singlePanel);

            // The input table's chooser finds the database plug-ins, and keeps the credentials typed
            // into it, beside the program.
            DatabaseTableChooserConfiguration databaseInputConfiguration = new DatabaseTableChooserConfiguration();
            databaseInputConfiguration.SetToDefault();
            databaseInputConfiguration.PathToDatabaseDLLs = AppDomain.CurrentDomain.BaseDirectory;
            databaseInputConfiguration.ConfigurationFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DatabaseInputConfiguration.xml");
            FrmGeocodeBatchNonParsedPanel batchPanel = new FrmGeocodeBatchNonParsedPanel(databaseInputConfiguration);
            batchPanel.GeocoderConfiguration = GeocoderConfiguration;
            batchPanel.FrmGeocodeOutput = FrmGeocodeOutput;
            batchPanel.TraceSource = TraceSource;
            batchPanel.ToolStripProgressBar = ToolStripProgressBar;
            batchPanel.ToolStripStatusLabel = ToolStripStatusLabel;
            AddPanel("Batch", batchPanel);

            FrmGeocodeCalculateScorePanel calculateScorePanel = new FrmGeocodeCalculateScorePanel();
            calculateScorePanel.GeocoderConfiguration = GeocoderConfiguration;
            calculateScorePanel.TraceSource = TraceSource;
            calculateScorePanel.ToolStripProgressBar = ToolStripProgressBar;
            calculateScorePanel.ToolStripStatusLabel = ToolStripStatusLabel;
            AddPanel("Calculate Score", calculateScorePanel);

            AddPanel("Feature Matching", new FrmConfigurationFeatureMatching(GeocoderConfiguration));
            AddPanel("Reference Sources", new FrmConfigurationReferenceSources(GeocoderConfiguration));

            FormClosed += FrmMain_FormClosed;
        }

        /// <summary>
        /// Hosts a panel form in a tab of its own. TopLevel must be cleared before the form is added
        /// to the tab's controls.
        /// </summary>
        public void AddPanel(string title, Form panel)
        {
            TabPage tabPage = new TabPage(title);
            panel.TopLevel = false;
            panel.FormBorderStyle = FormBorderStyle.None;
            panel.Dock = DockStyle.Fill;
            tabPage.Controls.Add(panel);
            TabControl.TabPages.Add(tabPage);
            panel.Show();
        }

        private void FrmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (ConfigurationFilePath != null)
            {
                GeocoderConfiguration.SaveToFile(ConfigurationFilePath);
            }
        }
    }
}
