/*
 * Hosts the SQL Server and Teradata server chooser panels as hidden child forms inside
 * databasePanel, all sharing one configuration object. BindToConfiguration fills the type combo
 * with the panels' MyName values. Choosing an item shows, docks and binds the hosted panel whose
 * MyName matches it, and hides the others.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Common.Utils.Files;
using VALREREL.ZenneLor.Common.Utils.Databases;

using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;
using VALREREL.ZenneLor.Common.Databases.Panels.Interfaces;
using VALREREL.ZenneLor.Common.Core.Configurations.ConfigurationPanels.Interfaces;

namespace VALREREL.ZenneLor.Common.Databases.Panels.ServerChoosers
{
    public partial class PanelServerChooserContainer : Form, IServerChooserContainerPanel
    {
        #region Properties

        public IServerChooserConfiguration ServerChooserConfiguration { get; set; }
        public TraceSource MyTraceSource{get;set;}
        public string MyName { get; set; }

        private bool _IsBinding = false;
        public bool IsBinding
        {
            get { return _IsBinding; }
            set { _IsBinding = value; }
        }

        /// <summary>
        /// Loops over every hosted control and keeps the last visible one, or returns null when
        /// none is visible. Each control is cast to IServerChooserPanel, so databasePanel must hold
        /// only such panels.
        /// </summary>
        public IServerChooserPanel SelectedServerPanel
        {
            get
            {
                IServerChooserPanel panel = null;

                foreach (IServerChooserPanel panelDatabaseChooser in databasePanel.Controls)
                {
                    if (((Form)panelDatabaseChooser).Visible)
                    {
                        panel = panelDatabaseChooser;
                    }
                }

                return panel;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Child panels are added hidden and stay hidden until a type is chosen. The local list
        /// only serves the loop that adds them.
        /// </summary>
        public PanelServerChooserContainer(IServerChooserConfiguration serverChooserConfiguration)            
        {
            InitializeComponent();

            this.TopMost = false;
            this.TopLevel = false;

            ServerChooserConfiguration = serverChooserConfiguration;

            PanelServerChooserSqlServer panelSqlServer = new PanelServerChooserSqlServer(ServerChooserConfiguration);
            PanelServerChooserTeradata panelTeradata = new PanelServerChooserTeradata(ServerChooserConfiguration);

            List<IServerChooserPanel> serverPanels = new List<IServerChooserPanel>(3);

            serverPanels.Add(panelSqlServer);
            serverPanels.Add(panelTeradata);

            foreach (IServerChooserPanel serverPanel in serverPanels)
            {
                ((Form)serverPanel).TopMost = false;
                ((Form)serverPanel).Visible = false;
                databasePanel.Controls.Add(((Form)serverPanel));
            }

            serverPanels.Clear();
        }

        #endregion

        #region Binding
        /// <summary>
        /// New panel instances are built here only to read their MyName values and are then
        /// dropped. Selection works only when these names equal those of the panels created in the
        /// constructor.
        /// </summary>
        public void BindToConfiguration()
        {
            try
            {

                this.IsBinding = true;
                cboDatabaseType.Items.Clear();

                List<IServerChooserPanel> serverPanels = new List<IServerChooserPanel>(3);

                serverPanels.Add(new PanelServerChooserSqlServer(ServerChooserConfiguration));
                serverPanels.Add(new PanelServerChooserTeradata(ServerChooserConfiguration));

                foreach (IServerChooserPanel panel in serverPanels)
                {
                    cboDatabaseType.Items.Add(panel.MyName);
                }

                serverPanels.Clear();

                IsBinding = false;

            }
            catch (Exception exc)
            {
                MessageBox.Show(this, "Error inPanelDatabaseChooserContainer.BindToConfiguration(): " + exc.Message, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        /// <summary>
        /// Compares each hosted panel's MyName with the selected item. The matching panel is
        /// refreshed, shown, docked to fill the area and bound to the configuration, and every
        /// other panel is hidden.
        /// </summary>
        private void cboDatabaseType_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (IServerChooserPanel panel in databasePanel.Controls)
            {
                if (panel.MyName == (string)cboDatabaseType.SelectedItem)
                {
                    ((Form)panel).Refresh();
                    ((Form)panel).Visible = true;
                    ((Form)panel).Dock = DockStyle.Fill;

                    panel.BindToConfiguration();
                }
                else
                {
                    ((Form)panel).Visible = false;
                }
            }
        }

    }
}
