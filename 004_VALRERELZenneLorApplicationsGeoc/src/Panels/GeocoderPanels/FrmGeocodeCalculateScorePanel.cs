/*
 * Scores one typed address against one hand-entered street segment and shows the total score, each
 * component's penalty and the largest penalty each component can take. The Calculate click
 * normalizes the input address and builds the segment on the UI thread, then passes both to the
 * background worker as a two-element object array. DoWork rebuilds the segment as a street
 * address, wraps the segment in a matched feature and runs a Levenshtein edit-distance scorer
 * built from the configured attribute weighting scheme. RunWorkerCompleted reads the result and
 * fills the penalty boxes. Defining TRACE keeps the TraceSource.TraceEvent calls, which are
 * conditional on that symbol, in the build.
 */
#define TRACE

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using VALREREL.ZenneLor.AddressProcessing.Core.AddressNormalization.Implementations;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Geocoders.FeatureMatching;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.Implementations.EditDistanceScorers.LevenshteinEditDistanceScorers;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.MatchScoreResults;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;

namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.Panels.GeocoderPanels
{
    public partial class FrmGeocodeCalculateScorePanel : Form
    {
        /// <summary>
        /// Optional; every trace call checks it for null first, so the panel runs without logging
        /// when it is unset.
        /// </summary>
        public TraceSource TraceSource { get; set; }
        public ToolStripProgressBar ToolStripProgressBar { get; set; }
        public ToolStripStatusLabel ToolStripStatusLabel { get; set; }
        /// <summary>
        /// Must be set before the first calculation, because both the worker and the completion
        /// handler read the weighting scheme through it without a null check.
        /// </summary>
        public GeocoderConfiguration GeocoderConfiguration { get; set; }

        public FrmGeocodeCalculateScorePanel()
        {
            InitializeComponent();
        }

        private void btnGeocodeOneParsed_Click(object sender, EventArgs e)
        {
            try
            {
                // Normalizing runs here on the UI thread, so a parse failure is caught by this
                // handler and shown in a message box, and the worker is never started.
                StreetAddress inputAddress = new AddressNormalizer().NormalizeStreetAddress(txtInputAddress.Text, txtInputCity.Text, txtInputState.Text, txtInputZip.Text);

                NickleStreet segment = new NickleStreet();
                // Only the From and To boxes are combined into an address range; every other
                // segment field is copied exactly as typed.
                segment.AddressRangeMajor = new AddressRange(textSegmentFrom.Text, textSegmentTo.Text);
                segment.City = textSegmentCity.Text;
                segment.StreetName = textSegmentName.Text;
                segment.PostDirectional = textSegmentPost.Text;
                segment.PreDirectional = textSegmentPre.Text;
                segment.Suffix = textSegmentSuffix.Text;
                segment.State = textSegmentState.Text;
                segment.ZIP = textSegmentZip.Text;

                // DoWork casts the elements by position, so the order must stay address at index 0
                // and segment at index 1.
                object[] args = new object[2];
                args[0] = inputAddress;
                args[1] = segment;
                // RunWorkerAsync throws if the worker is still busy with an earlier click; that
                // exception lands in the catch below and is shown to the user.
                backgroundWorker1.RunWorkerAsync(args);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Exception occurred: " + ex.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                object[] args = (object[])e.Argument;
                StreetAddress inputAddress = (StreetAddress)args[0];
                NickleStreet segment = (NickleStreet)args[1];

                // The segment's name parts are placed into a street address with an empty string
                // in the first position, so the scorer can compare them component by component
                // with the input address.
                StreetAddress segmentAddress = new StreetAddress("", segment.PreDirectional, segment.StreetName, segment.Suffix, segment.PostDirectional, segment.City, segment.State, segment.ZIP);

                MatchedFeature matchedFeature = new MatchedFeature();
                matchedFeature.MatchedReferenceFeature = new NickleReferenceFeature();
                // The reference feature is marked with AddressComponents.All and carries the
                // segment itself; the scorer receives it alongside the two addresses.
                matchedFeature.MatchedReferenceFeature.AddressComponent = AddressComponents.All;
                matchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature = segment;

                // A new scorer is built on each run from the current weighting scheme, so changes
                // to the configuration apply on the next click.
                LevenshteinEditDistanceNickleScorer scorer = new LevenshteinEditDistanceNickleScorer(GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme);
                // The parameter set and query result are fresh, empty instances; no context from a
                // real geocoding query is supplied.
                MatchScoreResult matchScoreResult = scorer.GetMatchScore(new ParameterSet(), inputAddress, segmentAddress, matchedFeature.MatchedReferenceFeature, new ReferenceSourceQueryResult());

                // This hands the score to RunWorkerCompleted; if the catch below runs instead,
                // Result stays null and the completion handler then reports that the result is
                // null.
                e.Result = matchScoreResult;

                if (TraceSource != null)
                {
                    TraceSource.TraceEvent(TraceEventType.Information, 1, " {0} - Geocode request started ", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"));
                }
            }
            catch (Exception ex)
            {
                // The stack trace goes only into the trace log; the message box shows just the
                // exception message.
                string message = "An exception occurred: " + ex.Message + " " + ex.StackTrace;
                if (TraceSource != null)
                {
                    TraceSource.TraceEvent(TraceEventType.Error, 0, message);
                }
                MessageBox.Show(this, "Exception occurred: " + ex.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // A null argument or a null result both fall through to the exception below, so
                // the same catch both logs and reports them.
                if (e != null && e.Result != null)
                {
                    MatchScoreResult matchScoreResult = (MatchScoreResult)e.Result;
                    txtScore.Text = matchScoreResult.MatchScore.ToString();

                    // A result with no penalty entries is treated as an error rather than leaving
                    // the penalty boxes showing values from an earlier run.
                    if (matchScoreResult.MatchScorePenaltyResults.Count > 0)
                    {
                        txtPenaltyCity.Text = matchScoreResult.GetMatchScorePenaltyResult(AddressComponents.City).PenaltyValue.ToString();
                        txtPenaltyName.Text = matchScoreResult.GetMatchScorePenaltyResult(AddressComponents.StreetName).PenaltyValue.ToString();
                        txtPenaltyPost.Text = matchScoreResult.GetMatchScorePenaltyResult(AddressComponents.PostDirectional).PenaltyValue.ToString();
                        txtPenaltyPre.Text = matchScoreResult.GetMatchScorePenaltyResult(AddressComponents.PreDirectional).PenaltyValue.ToString();
                        txtPenaltyState.Text = matchScoreResult.GetMatchScorePenaltyResult(AddressComponents.State).PenaltyValue.ToString();
                        txtPenaltySuffix.Text = matchScoreResult.GetMatchScorePenaltyResult(AddressComponents.Suffix).PenaltyValue.ToString();
                        txtPenaltyZip.Text = matchScoreResult.GetMatchScorePenaltyResult(AddressComponents.Zip).PenaltyValue.ToString();

                        // The cast exposes the parity and range parts of the number penalty; if
                        // the scorer returned a plain penalty result here, the cast throws
                        // InvalidCastException and the catch reports it.
                        MatchScoreNumberPenaltyResult numberPenaltyResult = (MatchScoreNumberPenaltyResult)matchScoreResult.GetMatchScorePenaltyResult(AddressComponents.Number);
                        txtPenaltyNumber.Text = numberPenaltyResult.PenaltyValue.ToString();
                        txtPenaltyNumberParity.Text = numberPenaltyResult.PenaltyParityValue.ToString();
                        txtPenaltyNumberRange.Text = numberPenaltyResult.PenaltyRangeValue.ToString();

                        // Weights are proportions, so multiplying by 100 shows them as
                        // percentages; for example, 0.15 becomes 15. The City and Name maxima add
                        // the soundex weights, which the scorer adds to those two penalties.
                        txtPenaltyCityMax.Text = ((GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme.ProportionalWeightCity + GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme.ProportionalWeightSoundexCity) * 100.0).ToString();
                        txtPenaltyNameMax.Text = ((GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme.ProportionalWeightName + GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme.ProportionalWeightSoundexName) * 100.0).ToString();
                        txtPenaltyPostMax.Text = (GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme.ProportionalWeightPostDirectional * 100.0).ToString();
                        txtPenaltyPreMax.Text = (GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme.ProportionalWeightPreDirectional * 100.0).ToString();
                        txtPenaltyStateMax.Text = (GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme.ProportionalWeightState * 100.0).ToString();
                        txtPenaltySuffixMax.Text = (GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme.ProportionalWeightSuffix * 100.0).ToString();
                        txtPenaltyZipMax.Text = (GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme.ProportionalWeightZip * 100.0).ToString();
                        // The Number maximum is the sum of the Number and NumberParity weights,
                        // while the Parity and Range rows below each show one weight alone; for
                        // example, weights of 0.25 and 0.125 give 37.5, 12.5 and 25, so Number
                        // equals Parity plus Range.
                        txtPenaltyNumberMax.Text = ((GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme.ProportionalWeightNumber + GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme.ProportionalWeightNumberParity) * 100.0).ToString();
                        txtPenaltyNumberParityMax.Text = (GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme.ProportionalWeightNumberParity * 100.0).ToString();
                        txtPenaltyNumberRangeMax.Text = (GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme.ProportionalWeightNumber * 100.0).ToString();
                    }
                    else
                    {
                        // Thrown inside the try, so it reaches the same catch as any other failure
                        // and is logged and shown.
                        throw new Exception("MatchScoreResult has no results");
                    }
                }
                else
                {
                    throw new Exception("MatchScoreResult is null");
                }
            }
            catch (Exception ex)
            {
                // As in DoWork, the full text with its stack trace is traced, while the user sees
                // only the message.
                string message = "An exception occurred: " + ex.Message + " " + ex.StackTrace;
                if (TraceSource != null)
                {
                    TraceSource.TraceEvent(TraceEventType.Error, 0, message);
                }
                MessageBox.Show(this, "Exception occurred: " + ex.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
