using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;

namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder
{
    /// <summary>
    /// The output window the geocoder panels write their geocodes to, one row a geocode. The
    /// panels show it again and again, so a user's close only hides it and sets IsHidden; the
    /// batch panel adds rows only while IsHidden is false.
    /// </summary>
    public class FrmGeocodeOutput : Form
    {
        public bool IsHidden { get; set; }
        public ListView ListViewGeocodes { get; set; }

        public FrmGeocodeOutput()
        {
            IsHidden = true;
            Text = "Geocode Output";
            ClientSize = new Size(900, 300);

            ListViewGeocodes = new ListView();
            ListViewGeocodes.View = View.Details;
            ListViewGeocodes.FullRowSelect = true;
            ListViewGeocodes.Dock = DockStyle.Fill;
            foreach (string column in new string[] { "RecordId", "Latitude", "Longitude", "MatchScore", "MatchType", "Quality", "FM_ResultType", "Source", "TimeTaken", "Error" })
            {
                ListViewGeocodes.Columns.Add(column, 85);
            }
            Controls.Add(ListViewGeocodes);

            FormClosing += FrmGeocodeOutput_FormClosing;
        }

        /// <summary>
        /// Adds one row for the geocode; a null geocode (no match) gives a row holding the result
        /// set's record id only.
        /// </summary>
        public void AddGeocode(Geocode geocode, GeocodeResultSet geocodeResultSet)
        {
            string recordId = geocodeResultSet != null ? geocodeResultSet.RecordId : null;
            ListViewItem item = new ListViewItem(recordId ?? "");
            if (geocode != null)
            {
                item.SubItems.Add(geocode.Latitude.ToString());
                item.SubItems.Add(geocode.Longitude.ToString());
                item.SubItems.Add(geocode.MatchScore.ToString());
                item.SubItems.Add(geocode.MatchType);
                item.SubItems.Add(geocode.Quality);
                item.SubItems.Add(geocode.FM_ResultType.ToString());
                item.SubItems.Add(geocode.SourceType);
                item.SubItems.Add(geocode.TimeTaken.TotalMilliseconds + " ms");
                item.SubItems.Add(geocode.ErrorMessage);
            }
            else
            {
                for (int i = 1; i < ListViewGeocodes.Columns.Count - 1; i++)
                {
                    item.SubItems.Add("");
                }
                item.SubItems.Add("No geocode");
            }
            ListViewGeocodes.Items.Add(item);
            item.EnsureVisible();
        }

        public void AddGeocodeList(List<Geocode> geocodes, GeocodeResultSet geocodeResultSet)
        {
            foreach (Geocode geocode in geocodes)
            {
                AddGeocode(geocode, geocodeResultSet);
            }
        }

        private void FrmGeocodeOutput_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                IsHidden = true;
                Hide();
            }
        }
    }
}
