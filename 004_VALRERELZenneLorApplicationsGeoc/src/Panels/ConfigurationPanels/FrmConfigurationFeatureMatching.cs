/*
 * Shows the feature-matching settings of a geocoder configuration and keeps them in sync with it
 * through WinForms data binding. The constructor only stores the configuration. The form's Load
 * event calls BindToConfiguration, which binds each check box and text box two ways: to
 * FeatureMatchingConfiguration or to its AttributeWeightingScheme. Edits are written back as the
 * control changes, so the configuration object holds the current values without a separate save
 * step. The Defaults button refills the weight, block-distance and minimum-score boxes from static
 * defaults, and those values reach the configuration through the same bindings.
 */
using System;
using System.Windows.Forms;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers;
using FeatureMatchingConfigurations = VALREREL.ZenneLor.Geocoding.Core.Configurations.FeatureMatchingConfigurations;
namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.Panels.ConfigurationPanels
{
    public partial class FrmConfigurationFeatureMatching : Form
    {
        /// <summary>
        /// Read by BindToConfiguration when the form loads. The bindings keep the
        /// FeatureMatchingConfiguration and AttributeWeightingScheme objects found at that moment,
        /// so assigning new ones later does not rebind the controls.
        /// </summary>
        public GeocoderConfiguration GeocoderConfiguration { get; set; }
        public FrmConfigurationFeatureMatching(GeocoderConfiguration geocoderConfiguration)
        {
            // Binding is deferred to Load, so the configuration only needs to be complete by the
            // time the form is first shown. If it or its FeatureMatchingConfiguration is null
            // then, BindToConfiguration throws a NullReferenceException.
            GeocoderConfiguration = geocoderConfiguration;
            InitializeComponent();
        }

        /// <summary>
        /// Adds one binding per control, pairing the control's Checked or Text property with the
        /// configuration property of the given name. Each pair uses formatting and
        /// OnPropertyChanged, so a change in the control is pushed to the source as soon as the
        /// control property changes. A second call would add a second binding to the same control
        /// property, which WinForms rejects with an ArgumentException. For that reason it runs only
        /// from Load.
        /// </summary>
        public void BindToConfiguration()
        {
            // Once bound, the configuration's value replaces the Checked = true set in the
            // designer layout. Every check box on the form takes its starting state from the
            // configuration in this way.
            chkUseAttributeRelaxation.DataBindings.Add("Checked", GeocoderConfiguration.FeatureMatchingConfiguration, "ShouldUseAttributeRelaxation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            chkRelaxCity.DataBindings.Add("Checked", GeocoderConfiguration.FeatureMatchingConfiguration, "ShouldUseAttributeRelaxationCity", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            chkRelaxName.DataBindings.Add("Checked", GeocoderConfiguration.FeatureMatchingConfiguration, "ShouldUseAttributeRelaxationName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            // chkRelaxNumber and chkRelaxState are disabled in the layout. They still show the
            // bound value, but the user cannot change them.
            chkRelaxNumber.DataBindings.Add("Checked", GeocoderConfiguration.FeatureMatchingConfiguration, "ShouldUseAttributeRelaxationNumber", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            chkRelaxPostArticle.DataBindings.Add("Checked", GeocoderConfiguration.FeatureMatchingConfiguration, "ShouldUseAttributeRelaxationPostArticle", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            chkRelaxPostDirectional.DataBindings.Add("Checked", GeocoderConfiguration.FeatureMatchingConfiguration, "ShouldUseAttributeRelaxationPostDirectional", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            chkRelaxPostQualifier.DataBindings.Add("Checked", GeocoderConfiguration.FeatureMatchingConfiguration, "ShouldUseAttributeRelaxationPostQualifier", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            chkRelaxPreArticle.DataBindings.Add("Checked", GeocoderConfiguration.FeatureMatchingConfiguration, "ShouldUseAttributeRelaxationPreArticle", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            chkRelaxPreDirectional.DataBindings.Add("Checked", GeocoderConfiguration.FeatureMatchingConfiguration, "ShouldUseAttributeRelaxationPreDirectional", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            chkRelaxPreQualifier.DataBindings.Add("Checked", GeocoderConfiguration.FeatureMatchingConfiguration, "ShouldUseAttributeRelaxationPreQualifier", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            chkRelaxState.DataBindings.Add("Checked", GeocoderConfiguration.FeatureMatchingConfiguration, "ShouldUseAttributeRelaxationState", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            chkRelaxSuffix.DataBindings.Add("Checked", GeocoderConfiguration.FeatureMatchingConfiguration, "ShouldUseAttributeRelaxationSuffix", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            chkRelaxZip.DataBindings.Add("Checked", GeocoderConfiguration.FeatureMatchingConfiguration, "ShouldUseAttributeRelaxationZip", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);



            chkUseSoundex.DataBindings.Add("Checked", GeocoderConfiguration.FeatureMatchingConfiguration, "ShouldUseSoundex", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            chkSoundexCity.DataBindings.Add("Checked", GeocoderConfiguration.FeatureMatchingConfiguration, "ShouldUseSoundexCity", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            chkSoundexName.DataBindings.Add("Checked", GeocoderConfiguration.FeatureMatchingConfiguration, "ShouldUseSoundexName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            chkShouldAllowNearbyMatches.DataBindings.Add("Checked", GeocoderConfiguration.FeatureMatchingConfiguration, "ShouldAllowNearbyMatches", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            chkShouldUseStreetFullnameAlias.DataBindings.Add("Checked", GeocoderConfiguration.FeatureMatchingConfiguration, "ShouldUseStreetFullnameAlias", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);


            // The Text bindings convert between strings and the weighting scheme's property types
            // because formatting is enabled. Text that does not convert to the property's type is
            // not written to the scheme.
            txtWeightNumber.DataBindings.Add("Text", GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme, "WeightNumber", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            txtWeightNumberParity.DataBindings.Add("Text", GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme, "WeightNumberParity", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            // MaxBlocksAway is stored on the weighting scheme, next to the number and parity
            // weights shown in the same group box.
            txtMaxBlocksAway.DataBindings.Add("Text", GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme, "MaxBlocksAway", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);


            txtWeightCity.DataBindings.Add("Text", GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme, "WeightCity", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            txtWeightName.DataBindings.Add("Text", GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme, "WeightName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            txtWeightPostArticle.DataBindings.Add("Text", GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme, "WeightPostArticle", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            txtWeightPostDirectional.DataBindings.Add("Text", GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme, "WeightPostDirectional", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            txtWeightPostQualifier.DataBindings.Add("Text", GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme, "WeightPostQualifier", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            txtWeightPreArticle.DataBindings.Add("Text", GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme, "WeightPreArticle", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            txtWeightPreDirectional.DataBindings.Add("Text", GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme, "WeightPreDirectional", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            txtWeightPreType.DataBindings.Add("Text", GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme, "WeightPreType", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            txtWeightPreQualifier.DataBindings.Add("Text", GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme, "WeightPreQualifier", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            txtWeightSuffix.DataBindings.Add("Text", GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme, "WeightSuffix", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            txtWeightState.DataBindings.Add("Text", GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme, "WeightState", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            txtWeightZip.DataBindings.Add("Text", GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme, "WeightZip", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            // The minimum score is bound to FeatureMatchingConfiguration itself, not to its
            // weighting scheme.
            txtMinimumMatchScore.DataBindings.Add("Text", GeocoderConfiguration.FeatureMatchingConfiguration, "MinimumMatchScore", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

        }

        /// <summary>
        /// The designer's InitializeComponent subscribes this handler. Load occurs once, before the
        /// form is first shown, so the bindings are added a single time.
        /// </summary>
        private void FrmConfigurationFeatureMatching_Load(object sender, EventArgs e)
        {
            BindToConfiguration();
        }

        /// <summary>
        /// Only the text boxes are reset; every check box keeps its current state. Because the
        /// boxes are bound with OnPropertyChanged, each Text assignment below is parsed and pushed
        /// into the configuration. For example, a default WeightCity is written as its ToString()
        /// text and then converted back into the scheme's WeightCity.
        /// </summary>
        private void btnSetDefaults_Click(object sender, EventArgs e)
        {
            // Reached through the FeatureMatchingConfiguration type name, so this is a shared
            // default and not the scheme held by this form's configuration.
            AttributeWeightingScheme attributeWeightingScheme = FeatureMatchingConfigurations.FeatureMatchingConfiguration.DefaultAttributeWeightingScheme;

            txtWeightCity.Text = attributeWeightingScheme.WeightCity.ToString();
            txtWeightName.Text = attributeWeightingScheme.WeightName.ToString();
            txtWeightNumber.Text = attributeWeightingScheme.WeightNumber.ToString();
            txtWeightNumberParity.Text = attributeWeightingScheme.WeightNumberParity.ToString();

            txtWeightPostArticle.Text = attributeWeightingScheme.WeightPostArticle.ToString();
            txtWeightPostDirectional.Text = attributeWeightingScheme.WeightPostDirectional.ToString();
            txtWeightPostQualifier.Text = attributeWeightingScheme.WeightPostQualifier.ToString();

            txtWeightPreArticle.Text = attributeWeightingScheme.WeightPreArticle.ToString();
            txtWeightPreDirectional.Text = attributeWeightingScheme.WeightPreDirectional.ToString();
            txtWeightPreType.Text = attributeWeightingScheme.WeightPreType.ToString();
            txtWeightPreQualifier.Text = attributeWeightingScheme.WeightPreQualifier.ToString();
            txtWeightSuffix.Text = attributeWeightingScheme.WeightSuffix.ToString();
            txtWeightState.Text = attributeWeightingScheme.WeightState.ToString();
            txtWeightZip.Text = attributeWeightingScheme.WeightZip.ToString();
            // This default comes from DefaultMaxBlocksAway on the configuration type, not from the
            // default weighting scheme, even though the box is bound to the scheme's
            // MaxBlocksAway.
            txtMaxBlocksAway.Text = FeatureMatchingConfigurations.FeatureMatchingConfiguration.DefaultMaxBlocksAway.ToString();



            // Written last, into the box bound to FeatureMatchingConfiguration.MinimumMatchScore.
            txtMinimumMatchScore.Text = FeatureMatchingConfigurations.FeatureMatchingConfiguration.DefaultMinimumMatchScore.ToString();
        }
    }
}
