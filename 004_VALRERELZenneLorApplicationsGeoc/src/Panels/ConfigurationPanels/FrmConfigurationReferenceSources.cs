/*
 * Shows a borderless form of checkboxes and radio buttons that pick which reference datasets the
 * geocoder may use, tied to the ReferenceDatasetConfiguration of the GeocoderConfiguration passed
 * to the constructor. The Load event calls BindToConfiguration, which adds one two-way data
 * binding per control, so each tick is written to the configuration as soon as it changes. The
 * radio pair switches between all sources and a hand-picked list, and its handler rewrites most
 * checkboxes at once. A separate checkbox unlocks a folder picker whose chosen path reaches the
 * configuration through its text box binding.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;

namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.Panels.ConfigurationPanels
{
    public partial class FrmConfigurationReferenceSources : Form
    {
        /// <summary>
        /// Holds the configuration the controls bind to; it must be non-null by the time Load runs,
        /// or the first binding throws and the error is shown in a message box instead.
        /// </summary>
        public GeocoderConfiguration GeocoderConfiguration { get; set; }

        public FrmConfigurationReferenceSources(GeocoderConfiguration geocoderConfiguration)
        {
            // Only stores the configuration; no binding happens here, so the property can still be
            // replaced before the form is shown.
            GeocoderConfiguration = geocoderConfiguration;
            InitializeComponent();
        }

        /// <summary>
        /// Binds each control's Checked or Text property by name to a property of
        /// ReferenceDatasetConfiguration, using OnPropertyChanged so the source is updated on every
        /// change rather than on validation. A property name that does not exist, or a second call
        /// that binds the same control property again, makes DataBindings.Add throw; the catch
        /// shows the message, and every binding after the failing one is skipped.
        /// </summary>
        public void BindToConfiguration(){
            try
            {
                

                rdoReferenceSourcesAll.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseAllReferenceSources", true, DataSourceUpdateMode.OnPropertyChanged);

                chkRefernceCensus2000Counties.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseCensus2000Counties", true, DataSourceUpdateMode.OnPropertyChanged);

                chkRefernceCensus2000SubRegions.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseCensus2000CountySubRegions", true, DataSourceUpdateMode.OnPropertyChanged);

                chkRefernceCensus2000MinorCivilDivisions.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseCensus2000MinorCivilDivisions", true, DataSourceUpdateMode.OnPropertyChanged);

                chkRefernceCensus2000Places.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseCensus2000Places", true, DataSourceUpdateMode.OnPropertyChanged);

                chkRefernceCensus2000ZCTAs.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseCensus2000ZCTAs", true, DataSourceUpdateMode.OnPropertyChanged);

                chkRefernceCensus2005TigerLines.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseCensus2005TigerLines", true, DataSourceUpdateMode.OnPropertyChanged);

                chkRefernceCensus2008ConsolidatedCities.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseCensus2010ConsolidatedCities", true, DataSourceUpdateMode.OnPropertyChanged);

                chkRefernceCensus2008Counties.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseCensus2010Counties", true, DataSourceUpdateMode.OnPropertyChanged);

                chkRefernceCensus2008SubRegions.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseCensus2010CountySubRegions", true, DataSourceUpdateMode.OnPropertyChanged);

                chkRefernceCensus2008Places.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseCensus2010Places", true, DataSourceUpdateMode.OnPropertyChanged);

                chkRefernceCensus2008States.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseCensus2010States", true, DataSourceUpdateMode.OnPropertyChanged);

                chkRefernceCensus2008TigerLines.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseCensus2008TigerLines", true, DataSourceUpdateMode.OnPropertyChanged);

                chkRefernceCensus2010TigerLines.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseCensus2010TigerLines", true, DataSourceUpdateMode.OnPropertyChanged);

                chkRefernceCensus2008ZCTA.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseCensus2010ZCTAs", true, DataSourceUpdateMode.OnPropertyChanged);

                chkRefernceESRIStreetMapsNorthAmerica.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseESRIStreetMapsNorthAmerica", true, DataSourceUpdateMode.OnPropertyChanged);

                chkRefernceLocalParcelCentroids.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseLocalParcelCentroids", true, DataSourceUpdateMode.OnPropertyChanged);

                chkRefernceBoundarySolutionsParcelCentroids.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseBoundarySolutionsParcelGeometries", true, DataSourceUpdateMode.OnPropertyChanged);

                chkRefernceNavteq2008.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseNavteq2008", true, DataSourceUpdateMode.OnPropertyChanged);
                
                chkRefernceNavteq2012.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseNavteq2012", true, DataSourceUpdateMode.OnPropertyChanged);

                chkRefernceLocalParcelGeometries.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseLocalParcelGeometries", true, DataSourceUpdateMode.OnPropertyChanged);

                chkRefernceUSPSTigerZipPlus4.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseUSPSTigerZipPlus4", true, DataSourceUpdateMode.OnPropertyChanged);

                txtDynamicRefrencesFolder.DataBindings.Add("Text", GeocoderConfiguration.ReferenceDatasetConfiguration, "DynamicReferencesFolder", true, DataSourceUpdateMode.OnPropertyChanged);

                chkDynamicReference.DataBindings.Add("Checked", GeocoderConfiguration.ReferenceDatasetConfiguration, "ShouldUseDynamicReferences", true, DataSourceUpdateMode.OnPropertyChanged);

                // Runs after the bindings exist, so clearing this disabled box also writes false
                // to ShouldUseCensus2005TigerLines through its binding.
                chkRefernceCensus2005TigerLines.Checked = false;

            }
            catch (Exception e)
            {
                MessageBox.Show(this, "Exception occurred: " + e.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Binding waits for Load rather than the constructor, so both the controls and the
        /// configuration are in place by then.
        /// </summary>
        private void FrmConfigurationReferenceSources_Load(object sender, EventArgs e)
        {
            BindToConfiguration();
        }

        /// <summary>
        /// Fires on both changes of the radio pair. Picking "Use all available" unchecks the list
        /// button, so the flag becomes true and every listed box is ticked. Picking "Only use the
        /// following" sets the flag to false and clears them all, so the user starts from nothing.
        /// Each assignment also passes through that box's binding to the configuration. The boxes
        /// disabled in the designer (2005 Tiger/Lines, ESRI street maps, local parcel geometries)
        /// and the dynamic reference box are not touched.
        /// </summary>
        private void rdoReferenceSourcesList_CheckedChanged(object sender, EventArgs e)
        {
            // Sets the flag directly, in addition to the binding on rdoReferenceSourcesAll.
            GeocoderConfiguration.ReferenceDatasetConfiguration.ShouldUseAllReferenceSources = !rdoReferenceSourcesList.Checked;
            chkRefernceCensus2000Counties.Checked = !rdoReferenceSourcesList.Checked;
            chkRefernceCensus2000MinorCivilDivisions.Checked = !rdoReferenceSourcesList.Checked;
            chkRefernceCensus2000Places.Checked = !rdoReferenceSourcesList.Checked;
            chkRefernceCensus2000SubRegions.Checked = !rdoReferenceSourcesList.Checked;
            chkRefernceCensus2000ZCTAs.Checked = !rdoReferenceSourcesList.Checked;
            chkRefernceCensus2008ConsolidatedCities.Checked = !rdoReferenceSourcesList.Checked;
            chkRefernceCensus2008Counties.Checked = !rdoReferenceSourcesList.Checked;
            chkRefernceCensus2008Places.Checked = !rdoReferenceSourcesList.Checked;
            chkRefernceCensus2008States.Checked = !rdoReferenceSourcesList.Checked;
            chkRefernceCensus2008SubRegions.Checked = !rdoReferenceSourcesList.Checked;
            chkRefernceCensus2008TigerLines.Checked = !rdoReferenceSourcesList.Checked;
            chkRefernceCensus2010TigerLines.Checked = !rdoReferenceSourcesList.Checked;
            chkRefernceCensus2008ZCTA.Checked = !rdoReferenceSourcesList.Checked;
            chkRefernceLocalParcelCentroids.Checked = !rdoReferenceSourcesList.Checked;
            chkRefernceBoundarySolutionsParcelCentroids.Checked = !rdoReferenceSourcesList.Checked;
            chkRefernceNavteq2008.Checked = !rdoReferenceSourcesList.Checked;
            chkRefernceNavteq2012.Checked = !rdoReferenceSourcesList.Checked;
            chkRefernceUSPSTigerZipPlus4.Checked = !rdoReferenceSourcesList.Checked;

        }

        /// <summary>
        /// Only an OK result copies the path; setting Text goes through the binding to
        /// DynamicReferencesFolder, so Cancel leaves the configured folder as it was.
        /// </summary>
        private void btnDynamicRefFolder_Click(object sender, EventArgs e)
        {
            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                txtDynamicRefrencesFolder.Text = folderBrowser.SelectedPath;
            }
        }

        /// <summary>
        /// Keeps the folder text box editable and the browse button enabled only while dynamic
        /// references are on; both start locked in the designer.
        /// </summary>
        private void chkDynamicReference_CheckedChanged(object sender, EventArgs e)
        {
            txtDynamicRefrencesFolder.ReadOnly = !chkDynamicReference.Checked;
            btnDynamicRefFolder.Enabled = chkDynamicReference.Checked;
        }

        private void chkRefernceESRIStreetMapsNorthAmerica_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void chkRefernceNavteq2008_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void chkRefernceNavteq2012_CheckedChanged(object sender, EventArgs e)
        {

        }
    }
}
