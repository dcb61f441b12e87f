/*
 * Geocodes one address typed into the street, city, state, zip and other boxes of a borderless
 * Windows Forms panel. Each geocode button normalizes the boxes into a StreetAddress, sets the
 * external-geocoder fields on the shared GeocoderConfiguration and hands the address to
 * backgroundWorker1. DoWork runs the query through a locally built geocoder, a SOAP web-service
 * client or the HTTP client, depending on ServerConfiguration, and reports the result set.
 * ProgressChanged shows that set in FrmGeocodeOutput and moves the progress bar, and
 * RunWorkerCompleted shows any exception result and enables the main Geocode button again. The
 * host must set GeocoderConfiguration, FrmGeocodeOutput and ToolStripProgressBar before the form
 * loads or a result arrives, while TraceSource may stay null. Defining TRACE keeps the
 * TraceSource.TraceEvent calls, which are conditional on that symbol, in the build.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Factories;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers;
using VALREREL.ZenneLor.AddressProcessing.Core.AddressNormalization.Implementations;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;
using VALREREL.ZenneLor.Common.Databases.Runners.Options;
using VALREREL.ZenneLor.Geocoding.Core.Clients;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Geocoding.Core;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries;
using System.Web.Services.Protocols;

using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options;
using VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.Runners;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.MatchableAddressComponents;
using VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.VALRERELWebGISWebServices;

namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.Panels.GeocoderPanels
{
    /// <summary>
    /// Its size, fixed client area of 301 by 335 and lack of a border are all set in
    /// InitializeComponent.
    /// </summary>
    public class FrmGeocodeSingleNonParsedPanel : Form
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Main Geocode button. Every click handler clears its Enabled flag, and only
        /// RunWorkerCompleted, ShowClickError or the missing-API-key branch set it again.
        /// </summary>
        private System.Windows.Forms.Button btnGeocodeOneNonParsed;
        private System.Windows.Forms.TextBox txtZip;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtState;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtCity;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtStreetAddress;
        private System.Windows.Forms.Label label14;
        /// <summary>
        /// Runs one geocode off the UI thread. The StreetAddress goes in as the argument, and the
        /// outcome comes back through ReportProgress and e.Result.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Button btnGoogleGeocode;
        private System.Windows.Forms.Button btnYahooGeocoder;
        private System.Windows.Forms.Button btnBingGeocode;
        private System.Windows.Forms.Button btnYahooSearchApiGeocoder;
        private System.Windows.Forms.TextBox txtOther;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnMapquestSearchApiGeocoder;

        /// <summary>
        /// Optional, because every use checks it for null first.
        /// </summary>
        public TraceSource TraceSource { get; set; }

        /// <summary>
        /// Receives the percentage the worker reports. ProgressChanged writes to it without a null
        /// check, so it must be assigned before a geocode finishes.
        /// </summary>
        public ToolStripProgressBar ToolStripProgressBar { get; set; }

        public ToolStripStatusLabel ToolStripStatusLabel { get; set; }

        /// <summary>
        /// Window that receives the geocodes. ProgressChanged shows it, with this form as owner,
        /// whenever results arrive while it is hidden.
        /// </summary>
        public FrmGeocodeOutput FrmGeocodeOutput { get; set; }

        /// <summary>
        /// Shared configuration read by Load, the click handlers and the worker. The click handlers
        /// write its external-geocoder fields, and DoWork passes this same object into the query
        /// options and uses it to build the geocoder, so the button pressed last decides those
        /// fields for the run.
        /// </summary>
        public GeocoderConfiguration GeocoderConfiguration { get; set; }

        public FrmGeocodeSingleNonParsedPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Geocodes with the internal geocoder. It clears the external-geocoder settings,
        /// normalizes the boxes, refuses to run when a remote server has no API key, and otherwise
        /// starts the worker.
        /// </summary>
        private void btnGeocodeOneNonParsed_Click(object sender, EventArgs e)
        {
            try
            {
                btnGeocodeOneNonParsed.Enabled = false;

                // These are cleared because a click on one of the external buttons leaves them set
                // on the shared configuration.
                GeocoderConfiguration.ShouldUseExternalGeocoder = false;
                GeocoderConfiguration.ExternalGeocoderType = ExternalGeocoderType.None;

                StreetAddress sa = null;

                // At or above the component-parser version, each address part gets its own
                // normalizer writing into one StreetAddress. Below it, all four boxes are parsed
                // in a single call.
                if (GeocoderConfiguration.Version >= TokenBasedAddressParserManager.ComponentParsersVersion)
                {
                    // The street line and sub-building are both read from the street box, so a
                    // unit typed there lands in the same StreetAddress.
                    AddressComponents ac = AddressComponents.StreetLine | AddressComponents.SubBuilding;
                    
                    AddressNormalizer an = new AddressNormalizer(AddressParserType.Hybrid, ac, GeocoderConfiguration.Version, AddressFormatType.NoCommas);

                    AddressComponents acCity = AddressComponents.PostCity;
                    AddressNormalizer anCity = new AddressNormalizer(AddressParserType.Hybrid, acCity, GeocoderConfiguration.Version, AddressFormatType.NoCommas);

                    AddressComponents acState = AddressComponents.State;
                    AddressNormalizer anState = new AddressNormalizer(AddressParserType.Hybrid, acState, GeocoderConfiguration.Version, AddressFormatType.NoCommas);

                    AddressComponents acZip = AddressComponents.Zip;
                    AddressNormalizer anZip = new AddressNormalizer(AddressParserType.Hybrid, acZip, GeocoderConfiguration.Version, AddressFormatType.NoCommas);

                    // Stays empty unless the state box holds a recognized state. It is passed to
                    // the street-line normalizer as an extra argument, and only this handler
                    // passes it.
                    string stateString = "";
                    // getStateFromstringOrNull is called only after isState accepts the text,
                    // which is why its result is dereferenced without a check.
                    if (StateUtils.isState(txtState.Text))
                    {
                        stateString = StateUtils.getStateFromstringOrNull(txtState.Text).OfficialAbbreviation;
                    }

                    // Creates the StreetAddress that the city, state and zip normalizers below
                    // fill in, so this call must come first.
                    sa = an.Normalize(txtStreetAddress.Text, new string[] { stateString });

                    // Each call adds its component to the same sa, reading from its own text box.
                    anCity.Normalize(sa, txtCity.Text, null);
                    anState.Normalize(sa, txtState.Text, null);
                    anZip.Normalize(sa, txtZip.Text, null);

                    // An empty Other box leaves OtherInformation as the normalizer set it.
                    if (!string.IsNullOrEmpty(txtOther.Text))
                    {
                        sa.OtherInformation = txtOther.Text;
                    }
                }
                else
                {
                    // On this older path txtOther is not read, so OtherInformation is not set from
                    // the form.
                    AddressNormalizer an = new AddressNormalizer(AddressParserType.Hybrid, GeocoderConfiguration.Version, AddressFormatType.NoCommas);
                    sa = an.NormalizeStreetAddress(txtStreetAddress.Text, txtCity.Text, txtState.Text, txtZip.Text);
                }

                // A remote server without an API key stops here. The handler traces and shows the
                // error and enables the button again without starting the worker.
                if (GeocoderConfiguration.ServerConfiguration.ShouldUseRemoteServer && string.IsNullOrEmpty(GeocoderConfiguration.ServerConfiguration.ApiKey))
                {
                    string msg = "API Key is Missing";

                    if (TraceSource != null)
                    {
                        TraceSource.TraceEvent(TraceEventType.Error, 0, msg);
                    }

                    MessageBox.Show(this, msg, "Remote Geocoding Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    btnGeocodeOneNonParsed.Enabled = true;
                }
                else
                {
                    // The worker gets sa as e.Argument, and the button stays disabled until
                    // RunWorkerCompleted runs.
                    backgroundWorker1.RunWorkerAsync(sa);
                }
                    
            }
            catch (Exception ex)
            {
                // Any exception from normalizing or from starting the worker ends up here,
                // including the one RunWorkerAsync throws while the worker is still busy.
                ShowClickError("btnGeocodeOneNonParsed_Click", ex);
            }
        }

        /// <summary>
        /// Uses the same normalization as the main button, except that no state abbreviation goes
        /// to the street-line normalizer. It then selects the external geocoder type this button
        /// names and starts the worker.
        /// </summary>
        private void btnGoogleGeocode_Click(object sender, EventArgs e)
        {
            btnGeocodeOneNonParsed.Enabled = false;

            try
            {
                StreetAddress sa = null;

                if (GeocoderConfiguration.Version >= TokenBasedAddressParserManager.ComponentParsersVersion)
                {
                    AddressComponents ac = AddressComponents.StreetLine | AddressComponents.SubBuilding;

                    AddressNormalizer an = new AddressNormalizer(AddressParserType.Hybrid, ac, GeocoderConfiguration.Version, AddressFormatType.NoCommas);

                    AddressComponents acCity = AddressComponents.PostCity;
                    AddressNormalizer anCity = new AddressNormalizer(AddressParserType.Hybrid, acCity, GeocoderConfiguration.Version, AddressFormatType.NoCommas);

                    AddressComponents acState = AddressComponents.State;
                    AddressNormalizer anState = new AddressNormalizer(AddressParserType.Hybrid, acState, GeocoderConfiguration.Version, AddressFormatType.NoCommas);

                    AddressComponents acZip = AddressComponents.Zip;
                    AddressNormalizer anZip = new AddressNormalizer(AddressParserType.Hybrid, acZip, GeocoderConfiguration.Version, AddressFormatType.NoCommas);


                    sa = an.Normalize(txtStreetAddress.Text);

                    anCity.Normalize(sa, txtCity.Text, null);
                    anState.Normalize(sa, txtState.Text, null);
                    anZip.Normalize(sa, txtZip.Text, null);

                    if (!string.IsNullOrEmpty(txtOther.Text))
                    {
                        sa.OtherInformation = txtOther.Text;
                    }
                }
                else
                {
                    AddressNormalizer an = new AddressNormalizer(AddressParserType.Hybrid, GeocoderConfiguration.Version, AddressFormatType.NoCommas);
                    sa = an.NormalizeStreetAddress(txtStreetAddress.Text, txtCity.Text, txtState.Text, txtZip.Text);
                }

                // Set only after normalization succeeds, so a normalization error leaves the
                // earlier external-geocoder settings in place.
                GeocoderConfiguration.ShouldUseExternalGeocoder = true;
                GeocoderConfiguration.ExternalGeocoderType = ExternalGeocoderType.Google;

                backgroundWorker1.RunWorkerAsync(sa);

            }
            catch (Exception ex)
            {
                ShowClickError("btnGoogleGeocode_Click", ex);
            }
        }

        /// <summary>
        /// Same steps as the other external buttons, differing only in the ExternalGeocoderType
        /// written before the worker starts.
        /// </summary>
        private void btnYahooGeocoder_Click(object sender, EventArgs e)
        {
            btnGeocodeOneNonParsed.Enabled = false;
            try
            {
            StreetAddress sa = null;

            if (GeocoderConfiguration.Version >= TokenBasedAddressParserManager.ComponentParsersVersion)
            {
                AddressComponents ac = AddressComponents.StreetLine | AddressComponents.SubBuilding;

                AddressNormalizer an = new AddressNormalizer(AddressParserType.Hybrid, ac, GeocoderConfiguration.Version, AddressFormatType.NoCommas);

                AddressComponents acCity = AddressComponents.PostCity;
                AddressNormalizer anCity = new AddressNormalizer(AddressParserType.Hybrid, acCity, GeocoderConfiguration.Version, AddressFormatType.NoCommas);

                AddressComponents acState = AddressComponents.State;
                AddressNormalizer anState = new AddressNormalizer(AddressParserType.Hybrid, acState, GeocoderConfiguration.Version, AddressFormatType.NoCommas);

                AddressComponents acZip = AddressComponents.Zip;
                AddressNormalizer anZip = new AddressNormalizer(AddressParserType.Hybrid, acZip, GeocoderConfiguration.Version, AddressFormatType.NoCommas);


                sa = an.Normalize(txtStreetAddress.Text);

                anCity.Normalize(sa, txtCity.Text, null);
                anState.Normalize(sa, txtState.Text, null);
                anZip.Normalize(sa, txtZip.Text, null);

                if (!string.IsNullOrEmpty(txtOther.Text))
                {
                    sa.OtherInformation = txtOther.Text;
                }
            }
            else
            {
                AddressNormalizer an = new AddressNormalizer(AddressParserType.Hybrid, GeocoderConfiguration.Version, AddressFormatType.NoCommas);
                sa = an.NormalizeStreetAddress(txtStreetAddress.Text, txtCity.Text, txtState.Text, txtZip.Text);
            }

            GeocoderConfiguration.ShouldUseExternalGeocoder = true;
            GeocoderConfiguration.ExternalGeocoderType = ExternalGeocoderType.Yahoo;

            backgroundWorker1.RunWorkerAsync(sa);
            }
            catch (Exception ex)
            {
                ShowClickError("btnYahooGeocoder_Click", ex);
            }

        }
        

        /// <summary>
        /// Same steps as the other external buttons, writing the YahooApi geocoder type.
        /// </summary>
        private void btnYahooSearchApiGeocoder_Click(object sender, EventArgs e)
        {
            btnGeocodeOneNonParsed.Enabled = false;
            try
            {

            StreetAddress sa = null;

            if (GeocoderConfiguration.Version >= TokenBasedAddressParserManager.ComponentParsersVersion)
            {
                AddressComponents ac = AddressComponents.StreetLine | AddressComponents.SubBuilding;

                AddressNormalizer an = new AddressNormalizer(AddressParserType.Hybrid, ac, GeocoderConfiguration.Version, AddressFormatType.NoCommas);

                AddressComponents acCity = AddressComponents.PostCity;
                AddressNormalizer anCity = new AddressNormalizer(AddressParserType.Hybrid, acCity, GeocoderConfiguration.Version, AddressFormatType.NoCommas);

                AddressComponents acState = AddressComponents.State;
                AddressNormalizer anState = new AddressNormalizer(AddressParserType.Hybrid, acState, GeocoderConfiguration.Version, AddressFormatType.NoCommas);

                AddressComponents acZip = AddressComponents.Zip;
                AddressNormalizer anZip = new AddressNormalizer(AddressParserType.Hybrid, acZip, GeocoderConfiguration.Version, AddressFormatType.NoCommas);


                sa = an.Normalize(txtStreetAddress.Text);

                anCity.Normalize(sa, txtCity.Text, null);
                anState.Normalize(sa, txtState.Text, null);
                anZip.Normalize(sa, txtZip.Text, null);

                if (!string.IsNullOrEmpty(txtOther.Text))
                {
                    sa.OtherInformation = txtOther.Text;
                }
            }
            else
            {
                AddressNormalizer an = new AddressNormalizer(AddressParserType.Hybrid, GeocoderConfiguration.Version, AddressFormatType.NoCommas);
                sa = an.NormalizeStreetAddress(txtStreetAddress.Text, txtCity.Text, txtState.Text, txtZip.Text);
            }

            GeocoderConfiguration.ShouldUseExternalGeocoder = true;
            GeocoderConfiguration.ExternalGeocoderType = ExternalGeocoderType.YahooApi;

            backgroundWorker1.RunWorkerAsync(sa);
            }
            catch (Exception ex)
            {
                ShowClickError("btnYahooSearchApiGeocoder_Click", ex);
            }
        }

        /// <summary>
        /// Same steps as the other external buttons, writing the Bing geocoder type.
        /// </summary>
        private void btnBingGeocode_Click(object sender, EventArgs e)
        {
            btnGeocodeOneNonParsed.Enabled = false;
            try
            {

            StreetAddress sa = null;

            if (GeocoderConfiguration.Version >= TokenBasedAddressParserManager.ComponentParsersVersion)
            {
                AddressComponents ac = AddressComponents.StreetLine | AddressComponents.SubBuilding;

                AddressNormalizer an = new AddressNormalizer(AddressParserType.Hybrid, ac, GeocoderConfiguration.Version, AddressFormatType.NoCommas);

                AddressComponents acCity = AddressComponents.PostCity;
                AddressNormalizer anCity = new AddressNormalizer(AddressParserType.Hybrid, acCity, GeocoderConfiguration.Version, AddressFormatType.NoCommas);

                AddressComponents acState = AddressComponents.State;
                AddressNormalizer anState = new AddressNormalizer(AddressParserType.Hybrid, acState, GeocoderConfiguration.Version, AddressFormatType.NoCommas);

                AddressComponents acZip = AddressComponents.Zip;
                AddressNormalizer anZip = new AddressNormalizer(AddressParserType.Hybrid, acZip, GeocoderConfiguration.Version, AddressFormatType.NoCommas);


                sa = an.Normalize(txtStreetAddress.Text);

                anCity.Normalize(sa, txtCity.Text, null);
                anState.Normalize(sa, txtState.Text, null);
                anZip.Normalize(sa, txtZip.Text, null);

                if (!string.IsNullOrEmpty(txtOther.Text))
                {
                    sa.OtherInformation = txtOther.Text;
                }
            }
            else
            {
                AddressNormalizer an = new AddressNormalizer(AddressParserType.Hybrid, GeocoderConfiguration.Version, AddressFormatType.NoCommas);
                sa = an.NormalizeStreetAddress(txtStreetAddress.Text, txtCity.Text, txtState.Text, txtZip.Text);
            }

            GeocoderConfiguration.ShouldUseExternalGeocoder = true;
            GeocoderConfiguration.ExternalGeocoderType = ExternalGeocoderType.Bing;

            backgroundWorker1.RunWorkerAsync(sa);
            }
            catch (Exception ex)
            {
                ShowClickError("btnBingGeocode_Click", ex);
            }
        }

        /// <summary>
        /// Same steps as the other external buttons, writing the MapquestApi geocoder type.
        /// </summary>
        private void btnMapquestSearchApiGeocoder_Click(object sender, EventArgs e)
        {
            btnGeocodeOneNonParsed.Enabled = false;
            try
            {
            StreetAddress sa = null;

            if (GeocoderConfiguration.Version >= TokenBasedAddressParserManager.ComponentParsersVersion)
            {
                AddressComponents ac = AddressComponents.StreetLine | AddressComponents.SubBuilding;

                AddressNormalizer an = new AddressNormalizer(AddressParserType.Hybrid, ac, GeocoderConfiguration.Version, AddressFormatType.NoCommas);

                AddressComponents acCity = AddressComponents.PostCity;
                AddressNormalizer anCity = new AddressNormalizer(AddressParserType.Hybrid, acCity, GeocoderConfiguration.Version, AddressFormatType.NoCommas);

                AddressComponents acState = AddressComponents.State;
                AddressNormalizer anState = new AddressNormalizer(AddressParserType.Hybrid, acState, GeocoderConfiguration.Version, AddressFormatType.NoCommas);

                AddressComponents acZip = AddressComponents.Zip;
                AddressNormalizer anZip = new AddressNormalizer(AddressParserType.Hybrid, acZip, GeocoderConfiguration.Version, AddressFormatType.NoCommas);


                sa = an.Normalize(txtStreetAddress.Text);

                anCity.Normalize(sa, txtCity.Text, null);
                anState.Normalize(sa, txtState.Text, null);
                anZip.Normalize(sa, txtZip.Text, null);

                if (!string.IsNullOrEmpty(txtOther.Text))
                {
                    sa.OtherInformation = txtOther.Text;
                }
            }
            else
            {
                AddressNormalizer an = new AddressNormalizer(AddressParserType.Hybrid, GeocoderConfiguration.Version, AddressFormatType.NoCommas);
                sa = an.NormalizeStreetAddress(txtStreetAddress.Text, txtCity.Text, txtState.Text, txtZip.Text);
            }

            GeocoderConfiguration.ShouldUseExternalGeocoder = true;
            GeocoderConfiguration.ExternalGeocoderType = ExternalGeocoderType.MapquestApi;

            backgroundWorker1.RunWorkerAsync(sa);
            }
            catch (Exception ex)
            {
                ShowClickError("btnMapquestSearchApiGeocoder_Click", ex);
            }
        }

        /// <summary>
        /// Traces and shows an exception of a geocode button's click. The worker was not started,
        /// so nothing else will re-enable the button.
        /// </summary>
        private void ShowClickError(string handlerName, Exception ex)
        {
            // The message and stack trace are joined into one string, which is used for both the
            // trace entry and the dialog.
            string msg = "An exception occurred during " + handlerName + ": " + ex.Message + " " + ex.StackTrace;

            if (TraceSource != null)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, msg);
            }

            MessageBox.Show(this, msg, "Geocoding Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            btnGeocodeOneNonParsed.Enabled = true;
        }

        /// <summary>
        /// Runs on a thread-pool thread. On success the GeocodeResultSet is both reported with
        /// percentage 100 and stored in e.Result. On failure the caught exception takes its place
        /// in both.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // Casts the argument given to RunWorkerAsync. Any other argument type throws and
                // takes the catch path.
                StreetAddress streetAddress = (StreetAddress)e.Argument;

                if (TraceSource != null)
                {
                    TraceSource.TraceEvent(TraceEventType.Start, (int)ProcessEvents.Completing, " {0} - Geocode request started ", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"));
                }

                // The options request census fields and reference feature geometry in the output,
                // and copy the version and the transaction-detail flag from the configuration.
                BaseOptions options = new BaseOptions();
                options.GeocoderConfiguration = GeocoderConfiguration;
                options.ShouldOutputCensusFields = true;
                options.ShouldOutputReferenceFeatureGeometry = true;
                options.ShouldNotStoreTransactionDetails = GeocoderConfiguration.ServerConfiguration.ShouldNotStoreTransactionDetails;
                options.Version = GeocoderConfiguration.Version;
                GeocodeResultSet geocodeResultSet = null;

                // There are three routes. A geocoder is built from the configuration when no
                // remote server is used. The SOAP client is used when the remote server is set for
                // it. The HTTP client is used otherwise.
                if (!GeocoderConfiguration.ServerConfiguration.ShouldUseRemoteServer)
                {
                    IGeocoder geocoder = GeocoderConfiguration.BuildGeocoder();
                    GeocodingQuery geocodingQuery = new GeocodingQuery(streetAddress, options);
                    geocodeResultSet = geocoder.Geocode(geocodingQuery);
                }
                else
                {
                    if (GeocoderConfiguration.ServerConfiguration.ShouldUseSoapClient)
                    {
                        WebServiceGeocodeQueryResultSet webServiceResultSet = null;

                        // A new client is created for each request, and its endpoint is taken from
                        // the configuration.
                        GeocoderService_V04_01 webServiceClient = new GeocoderService_V04_01();

                        webServiceClient.Url = GeocoderConfiguration.ServerConfiguration.ApiSoapUrl;

                        string zip = "";

                        // Sends the ZIP alone when there is no plus-four part, and otherwise joins
                        // the two with a hyphen, so 99999 and 1234 give 99999-1234.
                        if (string.IsNullOrEmpty(streetAddress.ZIPPlus4))
                        {
                            zip = streetAddress.ZIP;
                        }
                        else
                        {
                            zip = streetAddress.ZIP + "-" + streetAddress.ZIPPlus4;
                        }

                        // The reference sources are sent as one string built by the dataset
                        // configuration.
                        string referenceSources = GeocoderConfiguration.ReferenceDatasetConfiguration.GetReferenceSourcesString();

                        // Sends the parsed components one by one, then the matching flags, the
                        // relaxed and soundex attribute lists, the sources, API key, version,
                        // census year, geometry flag and transaction-detail flag. The order must
                        // match the web service method's parameters.
                        webServiceResultSet = webServiceClient.GeocodeAddressParsedAdvanced(
                            streetAddress.Number, streetAddress.NumberFractional,
                            streetAddress.PreDirectional,
                            streetAddress.PreQualifier,
                            streetAddress.PreType,
                            streetAddress.PreArticle,
                            streetAddress.StreetName,
                            streetAddress.Suffix,
                            streetAddress.PostArticle,
                            streetAddress.PostQualifier,
                            streetAddress.PostDirectional,
                            streetAddress.SuiteType,
                            streetAddress.SuiteNumber,
                            streetAddress.City,
                            streetAddress.State,
                            zip,
                            GeocoderConfiguration.FeatureMatchingConfiguration.ShouldUseAttributeRelaxation,
                            GeocoderConfiguration.FeatureMatchingConfiguration.ShouldUseSubstringMatching,
                            GeocoderConfiguration.FeatureMatchingConfiguration.ShouldUseSoundex,
                            GeocoderConfiguration.OutputHierarchyConfiguration.ShouldUseUncertaintyMethodSingleFeatureArea,

                            GeocoderConfiguration.FeatureMatchingConfiguration.GetRelaxedAttributesAsCSV(),
                            GeocoderConfiguration.FeatureMatchingConfiguration.GetSoundexAttributesAsCSV(),
                            referenceSources,
                            GeocoderConfiguration.ServerConfiguration.ApiKey,
                            GeocoderConfiguration.Version,
                            true,
                            GeocoderConfiguration.CensusConfiguration.CensusYearConfiguration.CensusYear,
                            options.ShouldOutputReferenceFeatureGeometry,
                            GeocoderConfiguration.ServerConfiguration.ShouldNotStoreTransactionDetails
                            );

                        // The web-service result is converted into Geocode objects and rewrapped,
                        // so every route ends with a GeocodeResultSet.
                        List<Geocode> geocodes = NonParsedRemoteSoapGeocoderDatabaseRunner.ConvertToGeocodeList(webServiceResultSet);

                        geocodeResultSet = new GeocodeResultSet();

                        foreach (Geocode geocode in geocodes)
                        {
                            geocodeResultSet.AddGeocode(geocode);

                            // The set's TimeTaken is the sum over its geocodes, so two geocodes
                            // taking 2 and 3 give 5.
                            geocodeResultSet.TimeTaken = geocodeResultSet.TimeTaken + geocode.TimeTaken;
                        }
                    }
                    else
                    {
                        GeocodingQuery geocodingQuery = new GeocodingQuery(streetAddress, options);
                        geocodeResultSet = HttpGeocodeClient.Geocode(geocodingQuery);
                    }
                }

                // ProgressChanged does the display, and the same object also becomes e.Result for
                // RunWorkerCompleted.
                backgroundWorker1.ReportProgress(100, geocodeResultSet);

                e.Result = geocodeResultSet;
            }
            catch (Exception ex)
            {
                // The exception is traced, reported as progress and returned as the result instead
                // of being rethrown, so RunWorkerCompleted finds it in e.Result rather than in
                // e.Error.
                string msg = "An exception occurred during geocoding: " + ex.Message + " " + ex.StackTrace;

                if (TraceSource != null)
                {
                    TraceSource.TraceEvent(TraceEventType.Error, 0, msg);
                }

                backgroundWorker1.ReportProgress(100, ex);

                e.Result = ex;

            }
        }

        /// <summary>
        /// Runs on the thread that called RunWorkerAsync, which here is the UI thread because a
        /// click handler starts the worker. That lets it touch the output form and the progress
        /// bar.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.UserState != null)
                {
                    // The list handed to the output form holds one best match for a
                    // GeocodeResultSet, or every converted geocode for a web-service result set.
                    List<Geocode> geocodes = new List<Geocode>();
                    GeocodeResultSet geocodeResultSet = null;

                    // Only these two result types are displayed. Any other state, including an
                    // exception passed from DoWork, is logged as unexpected and the bar is left as
                    // it is; a null state is skipped.
                    if ((e.UserState.GetType() == typeof(GeocodeResultSet)) || (e.UserState.GetType() == typeof(WebServiceGeocodeQueryResultSet)))
                    {
                        if (e.UserState.GetType() == typeof(GeocodeResultSet))
                        {
                            geocodeResultSet = (GeocodeResultSet)e.UserState;

                            if (TraceSource != null)
                            {
                                TraceSource.TraceEvent(TraceEventType.Information, (int)ProcessEvents.Completing, geocodeResultSet.ToString());
                                TraceSource.TraceEvent(TraceEventType.Information, (int)ProcessEvents.Completing, geocodeResultSet.ToString(true));
                            }

                            // Only the best match under the current configuration goes in the
                            // list, though the whole set is passed along too.
                            Geocode geocode = geocodeResultSet.GetBestMatch(this.GeocoderConfiguration);

                            geocodes.Add(geocode);

                        }
                        else if (e.UserState.GetType() == typeof(WebServiceGeocodeQueryResultSet))
                        {
                            WebServiceGeocodeQueryResultSet wsResultSet = (WebServiceGeocodeQueryResultSet)e.UserState;

                            geocodes = NonParsedRemoteSoapGeocoderDatabaseRunner.ConvertToGeocodeList(wsResultSet);
                            
                            geocodeResultSet = new GeocodeResultSet();
                            foreach (Geocode geocode in geocodes)
                            {
                                geocodeResultSet.AddGeocode(geocode);

                                geocodeResultSet.TimeTaken = geocodeResultSet.TimeTaken + geocode.TimeTaken;
                            }

                        }

                        if (!FrmGeocodeOutput.Visible)
                        {
                            FrmGeocodeOutput.Show(this);
                        }

                        // The output form receives both the list to display and the full result
                        // set.
                        FrmGeocodeOutput.AddGeocodeList(geocodes, geocodeResultSet);
                    }
                    else
                    {
                        throw new Exception("Unexpected web service response object: " + e.UserState.GetType());
                    }
                }

                // Runs for every report, including one with a null state. It is skipped when an
                // unexpected state throws above, so the bar keeps its old value.
                ToolStripProgressBar.Value = e.ProgressPercentage;

            }
            catch (Exception ex)
            {

                // Display failures are only traced and never shown to the user. Because they are
                // caught here, RunWorkerCompleted still runs and enables the button again.
                string msg = "An exception occurred reporting the progress: " + ex.Message + " " + ex.StackTrace;

                if (TraceSource != null)
                {
                    TraceSource.TraceEvent(TraceEventType.Error, 0, msg);
                }
            }
        }
        /// <summary>
        /// Runs after DoWork returns. A cancelled run or a null result shows nothing, and the main
        /// button is enabled again in every case.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if ((e != null) && (!e.Cancelled) && (e.Result != null))
            {
                // A bool result only writes the stop trace entry.
                if (e.Result.GetType() == typeof(bool))
                {
                    if (TraceSource != null)
                    {
                        TraceSource.TraceEvent(TraceEventType.Stop, (int)ProcessEvents.Completing, " {0} - Geocode request completed ", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"));
                    }
                }
                else if (e.Result.GetType() == typeof(Exception))
                {
                    // The exact Exception type is shown with its message and stack trace.
                    Exception ex = (Exception)e.Result;

                    string msg = "An exception occurred running geocode process: " + ex.Message + " " + ex.StackTrace;

                    if (TraceSource != null)
                    {
                        TraceSource.TraceEvent(TraceEventType.Error, 0, msg);
                    }
                    MessageBox.Show(this, msg, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (e.Result is Exception)
                {
                    // Any subclass of Exception is shown through ToString, which already holds the
                    // type, message and stack trace.
                    string msg = "An exception occurred running geocode process: " + e.Result.ToString();

                    if (TraceSource != null)
                    {
                        TraceSource.TraceEvent(TraceEventType.Error, 0, msg);
                    }
                    MessageBox.Show(this, msg, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }

            // Enabled again whatever the outcome. After a worker run, this is the only place that
            // happens.
            btnGeocodeOneNonParsed.Enabled = true;
        }

        /// <summary>
        /// The external geocoder buttons are removed from the form, not just hidden, when a remote
        /// server is used or when any of the local server user name, password or path is empty. So
        /// they appear only for a local server with all three set.
        /// </summary>
        private void FrmGeocodeSingleNonParsedPanel_Load(object sender, EventArgs e)
        {
            if (GeocoderConfiguration.ServerConfiguration.ShouldUseRemoteServer)
            {
                this.Controls.Remove(btnBingGeocode);
                this.Controls.Remove(btnYahooGeocoder);
                this.Controls.Remove(btnGoogleGeocode);
                this.Controls.Remove(btnYahooSearchApiGeocoder);
                this.Controls.Remove(btnMapquestSearchApiGeocoder);
            }
            else
            {
                if ((string.IsNullOrEmpty(GeocoderConfiguration.ServerConfiguration.LocalServerUserName)) || (string.IsNullOrEmpty(GeocoderConfiguration.ServerConfiguration.LocalServerPassword)) || (string.IsNullOrEmpty(GeocoderConfiguration.ServerConfiguration.LocalServerPath)))
                {
                    this.Controls.Remove(btnBingGeocode);
                    this.Controls.Remove(btnYahooGeocoder);
                    this.Controls.Remove(btnGoogleGeocode);
                    this.Controls.Remove(btnYahooSearchApiGeocoder);
                    this.Controls.Remove(btnMapquestSearchApiGeocoder);

                }
            }

        }

        /// <summary>
        /// Disposes the designer components first, then lets the base class dispose the form and
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, fills the boxes with sample input, stacks the buttons below them
        /// and wires the click, load and worker events. WorkerReportsProgress must stay true,
        /// because DoWork calls ReportProgress, which throws otherwise.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnGeocodeOneNonParsed = new System.Windows.Forms.Button();
            this.txtZip = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtState = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtCity = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtStreetAddress = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.btnGoogleGeocode = new System.Windows.Forms.Button();
            this.btnYahooGeocoder = new System.Windows.Forms.Button();
            this.btnBingGeocode = new System.Windows.Forms.Button();
            this.btnYahooSearchApiGeocoder = new System.Windows.Forms.Button();
            this.txtOther = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnMapquestSearchApiGeocoder = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnGeocodeOneNonParsed
            // 
            this.btnGeocodeOneNonParsed.Location = new System.Drawing.Point(94, 152);
            this.btnGeocodeOneNonParsed.Name = "btnGeocodeOneNonParsed";
            this.btnGeocodeOneNonParsed.Size = new System.Drawing.Size(82, 22);
            this.btnGeocodeOneNonParsed.TabIndex = 25;
            this.btnGeocodeOneNonParsed.Text = "Geocode";
            this.btnGeocodeOneNonParsed.UseVisualStyleBackColor = true;
            this.btnGeocodeOneNonParsed.Click += new System.EventHandler(this.btnGeocodeOneNonParsed_Click);
            // 
            // txtZip
            // 
            this.txtZip.Location = new System.Drawing.Point(94, 84);
            this.txtZip.Name = "txtZip";
            this.txtZip.Size = new System.Drawing.Size(178, 20);
            this.txtZip.TabIndex = 24;
            this.txtZip.Text = "99999";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(64, 87);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(22, 13);
            this.label18.TabIndex = 23;
            this.label18.Text = "Zip";
            // 
            // txtState
            // 
            this.txtState.Location = new System.Drawing.Point(94, 58);
            this.txtState.Name = "txtState";
            this.txtState.Size = new System.Drawing.Size(178, 20);
            this.txtState.TabIndex = 22;
            this.txtState.Text = "ak";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(56, 61);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(32, 13);
            this.label17.TabIndex = 21;
            this.label17.Text = "State";
            // 
            // txtCity
            // 
            this.txtCity.Location = new System.Drawing.Point(94, 32);
            this.txtCity.Name = "txtCity";
            this.txtCity.Size = new System.Drawing.Size(178, 20);
            this.txtCity.TabIndex = 20;
            this.txtCity.Text = "anytown";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(64, 35);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(24, 13);
            this.label15.TabIndex = 19;
            this.label15.Text = "City";
            // 
            // txtStreetAddress
            // 
            this.txtStreetAddress.Location = new System.Drawing.Point(94, 6);
            this.txtStreetAddress.Name = "txtStreetAddress";
            this.txtStreetAddress.Size = new System.Drawing.Size(178, 20);
            this.txtStreetAddress.TabIndex = 18;
            this.txtStreetAddress.Text = "100 main st";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(12, 9);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(76, 13);
            this.label14.TabIndex = 17;
            this.label14.Text = "Street Address";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            // 
            // btnGoogleGeocode
            // 
            this.btnGoogleGeocode.Location = new System.Drawing.Point(94, 180);
            this.btnGoogleGeocode.Name = "btnGoogleGeocode";
            this.btnGoogleGeocode.Size = new System.Drawing.Size(100, 22);
            this.btnGoogleGeocode.TabIndex = 26;
            this.btnGoogleGeocode.Text = "Google Geocode";
            this.btnGoogleGeocode.UseVisualStyleBackColor = true;
            this.btnGoogleGeocode.Click += new System.EventHandler(this.btnGoogleGeocode_Click);
            // 
            // btnYahooGeocoder
            // 
            this.btnYahooGeocoder.Location = new System.Drawing.Point(94, 208);
            this.btnYahooGeocoder.Name = "btnYahooGeocoder";
            this.btnYahooGeocoder.Size = new System.Drawing.Size(100, 22);
            this.btnYahooGeocoder.TabIndex = 27;
            this.btnYahooGeocoder.Text = "Yahoo Geocode";
            this.btnYahooGeocoder.UseVisualStyleBackColor = true;
            this.btnYahooGeocoder.Click += new System.EventHandler(this.btnYahooGeocoder_Click);
            // 
            // btnBingGeocode
            // 
            this.btnBingGeocode.Location = new System.Drawing.Point(94, 263);
            this.btnBingGeocode.Name = "btnBingGeocode";
            this.btnBingGeocode.Size = new System.Drawing.Size(100, 22);
            this.btnBingGeocode.TabIndex = 28;
            this.btnBingGeocode.Text = "Bing Geocode";
            this.btnBingGeocode.UseVisualStyleBackColor = true;
            this.btnBingGeocode.Click += new System.EventHandler(this.btnBingGeocode_Click);
            // 
            // btnYahooSearchApiGeocoder
            // 
            this.btnYahooSearchApiGeocoder.Location = new System.Drawing.Point(94, 235);
            this.btnYahooSearchApiGeocoder.Name = "btnYahooSearchApiGeocoder";
            this.btnYahooSearchApiGeocoder.Size = new System.Drawing.Size(100, 22);
            this.btnYahooSearchApiGeocoder.TabIndex = 29;
            this.btnYahooSearchApiGeocoder.Text = "Yahoo Search API";
            this.btnYahooSearchApiGeocoder.UseVisualStyleBackColor = true;
            this.btnYahooSearchApiGeocoder.Click += new System.EventHandler(this.btnYahooSearchApiGeocoder_Click);
            // 
            // txtOther
            // 
            this.txtOther.Location = new System.Drawing.Point(94, 110);
            this.txtOther.Name = "txtOther";
            this.txtOther.Size = new System.Drawing.Size(178, 20);
            this.txtOther.TabIndex = 31;
            this.txtOther.Text = "Example Business";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(50, 113);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 13);
            this.label1.TabIndex = 30;
            this.label1.Text = "Other";
            // 
            // btnMapquestSearchApiGeocoder
            // 
            this.btnMapquestSearchApiGeocoder.Location = new System.Drawing.Point(94, 291);
            this.btnMapquestSearchApiGeocoder.Name = "btnMapquestSearchApiGeocoder";
            this.btnMapquestSearchApiGeocoder.Size = new System.Drawing.Size(100, 22);
            this.btnMapquestSearchApiGeocoder.TabIndex = 32;
            this.btnMapquestSearchApiGeocoder.Text = "Mapquest Search API";
            this.btnMapquestSearchApiGeocoder.UseVisualStyleBackColor = true;
            this.btnMapquestSearchApiGeocoder.Click += new System.EventHandler(this.btnMapquestSearchApiGeocoder_Click);
            // 
            // FrmGeocodeSingleNonParsedPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(301, 335);
            this.Controls.Add(this.btnMapquestSearchApiGeocoder);
            this.Controls.Add(this.txtOther);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnYahooSearchApiGeocoder);
            this.Controls.Add(this.btnBingGeocode);
            this.Controls.Add(this.btnYahooGeocoder);
            this.Controls.Add(this.btnGoogleGeocode);
            this.Controls.Add(this.btnGeocodeOneNonParsed);
            this.Controls.Add(this.txtZip);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.txtState);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.txtCity);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.txtStreetAddress);
            this.Controls.Add(this.label14);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmGeocodeSingleNonParsedPanel";
            this.Load += new System.EventHandler(this.FrmGeocodeSingleNonParsedPanel_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
