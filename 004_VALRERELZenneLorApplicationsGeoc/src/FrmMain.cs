using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder
{
    /// <summary>
    /// The main window: one tab a panel, a status strip whose bar and label the panels write to,
    /// and the TraceSource the panels log to.
    /// </summary>
    public class FrmMain : Form
    {
        public TraceSource TraceSource { get; set; }
        public ToolStripProgressBar ToolStripProgressBar { get; set; }
        public ToolStripStatusLabel ToolStripStatusLabel { get; set; }
        public TabControl TabControl { get; set; }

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
    }
}
