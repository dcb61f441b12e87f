/*
 * Hosts one chooser panel per supported database type inside databasePanel and lets a combo box
 * pick which one is shown. The constructor creates and binds the hosted panels.
 * BindToConfiguration fills the combo with the panels' names and binds its text to the shared
 * configuration's DatabaseTypeString. A selection change shows the panel whose MyName equals the
 * chosen item, hides the rest and rebinds the shown one, and SelectedDatabasePanel reports it. All
 * panels share the one configuration object passed to the constructor.
 */
using System;
using System.Windows.Forms;


using System.Xml.Serialization;
using System.Collections.Generic;
using System.Diagnostics;


using VALREREL.ZenneLor.Common.Databases.Panels.Interfaces;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Configurations.ConfigurationPanels.Interfaces;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;

namespace VALREREL.ZenneLor.Common.Databases.Panels.DatabaseTableFieldChoosers
{
    public partial class PanelDatabaseTableFieldChooserContainer : Form, IDatabaseTableFieldChooserContainerPanel
    {
        /// <summary>
        /// Set by BindToConfiguration while it rebuilds the combo, so selection changes raised
        /// during that time do not reset the configuration.
        /// </summary>
        private bool _IsBinding;

        public IDatabaseTableFieldChooserConfiguration DatabaseChooserConfiguration { get; set; }
        public TraceSource MyTraceSource { get; set; }
        public string MyName { get; set; }
         public bool IsBinding
        {
            get { return _IsBinding; }
            set { _IsBinding = value; }
        }

        public IDatabaseTableFieldChooserPanel SelectedDatabasePanel
        {
            get
            {
                IDatabaseTableFieldChooserPanel retDatabasePanel = null;
                // Every control in databasePanel is cast to the panel interface, so only chooser
                // panels may be added there. If several are visible the last one wins, and null is
                // returned before any type is selected.
                foreach (IDatabaseTableFieldChooserPanel panel in databasePanel.Controls)
                {
                    if (((Form)panel).Visible)
                    {
                        retDatabasePanel = panel;
                    }
                }
                return retDatabasePanel;
            }
        }


        public PanelDatabaseTableFieldChooserContainer(IDatabaseTableFieldChooserConfiguration databaseChooserConfiguration)
        {
            InitializeComponent();
            this.TopMost = false;
            // A form that is not top-level can be placed inside another control as a child.
            this.TopLevel = false;

            this.DatabaseChooserConfiguration = databaseChooserConfiguration;


            List<IDatabaseTableFieldChooserPanel> databasePanels = new List<IDatabaseTableFieldChooserPanel>(3);
            databasePanels.Add(new PanelDatabaseTableFieldChooserAccessDatabase(DatabaseChooserConfiguration));
            databasePanels.Add(new PanelDatabaseTableFieldChooserMySqlServer(DatabaseChooserConfiguration));
            databasePanels.Add(new PanelDatabaseFieldTableChooserSqlServer(DatabaseChooserConfiguration));
            databasePanels.Add(new PanelDatabaseFieldTableChooserTeradata(DatabaseChooserConfiguration));
            
            foreach (IDatabaseTableFieldChooserPanel panel in databasePanels)
            {
                ((Form)panel).TopMost = false;
                ((Form)panel).Visible = false;
                this.databasePanel.Controls.Add((Form)panel);
                // Each hidden panel binds to the shared configuration now, and again whenever it
                // is selected.
                panel.BindToConfiguration();
            }
            databasePanels.Clear();
        }

        public void BindToConfiguration()
        {
            IsBinding = true;

            cboDatabaseType.Items.Clear();
            // These new instances serve only to supply their MyName values as combo items; the
            // hosted panels stay the ones made by the constructor.
            List<IDatabaseTableFieldChooserPanel> databasePanels = new List<IDatabaseTableFieldChooserPanel>(3);
            databasePanels.Add(new PanelDatabaseTableFieldChooserAccessDatabase(DatabaseChooserConfiguration));
            databasePanels.Add(new PanelDatabaseTableFieldChooserMySqlServer(DatabaseChooserConfiguration));
            databasePanels.Add(new PanelDatabaseFieldTableChooserSqlServer(DatabaseChooserConfiguration));
            databasePanels.Add(new PanelDatabaseFieldTableChooserTeradata(DatabaseChooserConfiguration));
            
            foreach (IDatabaseTableFieldChooserPanel panel in databasePanels)
            {
                this.cboDatabaseType.Items.Add(panel.MyName);
            }
            // Two-way binding: the combo text is written back to DatabaseTypeString as soon as it
            // changes.
            this.cboDatabaseType.DataBindings.Add("Text", DatabaseChooserConfiguration, "DatabaseTypeString", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            databasePanels.Clear();
            IsBinding = false;
        }

        private void cboDatabaseType_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (!IsBinding)
            {
                // A user's change of type resets the configuration before the new panel binds, so
                // that panel shows defaults rather than the previous type's values.
                DatabaseChooserConfiguration.SetToDefault();
            }


            foreach (IDatabaseTableFieldChooserPanel panel in databasePanel.Controls)
            {
                // Panels are matched by name. With no selected item nothing matches, and every
                // panel is hidden.
                if (panel.MyName == (String)this.cboDatabaseType.SelectedItem)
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
