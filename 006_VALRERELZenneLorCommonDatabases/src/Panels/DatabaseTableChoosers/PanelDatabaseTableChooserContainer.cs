/*
 * Hosts one table-chooser panel per supported database and shows only the one picked in the type
 * combo. The constructor builds the Access, SQL Server and Teradata panels, hooks their
 * TableSelected events to OnTableSelected and adds them hidden to databasePanel.
 * BindToConfiguration fills the type combo with the panels' names; choosing a name shows the
 * matching panel, hides the rest and binds the shown one. All panels share one configuration
 * object, so whichever is shown writes into it.
 */
using System;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;
using VALREREL.ZenneLor.Common.Databases.Panels.Interfaces;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;

namespace VALREREL.ZenneLor.Common.Databases.Panels.DatabaseTableChoosers
{
    /// <summary>
    /// Parameterless, so listeners learn only that a choice was made and read the details from the
    /// configuration.
    /// </summary>
    public delegate void TableSelectedHandler();
    public partial class PanelDatabaseTableChooserContainer : Form, IDatabaseTableChooserContainerPanel
    {
        public event TableSelectedHandler TableSelected;

        public IDatabaseTableChooserConfiguration DatabaseTypeChooserConfiguration { get; set; }
        public TraceSource MyTraceSource { get; set; }
        public string MyName { get; set; }

        private bool _IsBinding = false;
        /// <summary>
        /// True only while BindToConfiguration rebuilds the type list.
        /// </summary>
        public bool IsBinding
        {
            get { return _IsBinding; }
            set { _IsBinding = value; }
        }
        /// <summary>
        /// Returns the last visible panel in databasePanel, or null when none is shown; the
        /// type-combo handler keeps at most one visible.
        /// </summary>
        public IDatabaseTableChooserPanel SelectedDatabasePanel
        {
            get
            {
                IDatabaseTableChooserPanel ret = null;

                foreach (IDatabaseTableChooserPanel panel in databasePanel.Controls)
                {
                    if (((Form)panel).Visible)
                        ret = panel;
                }

                return ret;
            }
        }


        public PanelDatabaseTableChooserContainer(IDatabaseTableChooserConfiguration databaseTypeChooserConfiguration)
        {
            InitializeComponent();
            this.TopMost = false;
            this.TopLevel = false;
            this.DatabaseTypeChooserConfiguration = databaseTypeChooserConfiguration;
            // The same configuration instance goes to all three panels, so switching type edits
            // one shared object.
            PanelDatabaseTableChooserAccessDatabase panelAccessDatabaseSimple = new PanelDatabaseTableChooserAccessDatabase(this.DatabaseTypeChooserConfiguration);
            PanelDatabaseTableChooserSqlServer panelSQLServerSimple = new PanelDatabaseTableChooserSqlServer(this.DatabaseTypeChooserConfiguration);
            PanelDatabaseTableChooserTeradata panelTeradata = new PanelDatabaseTableChooserTeradata(this.DatabaseTypeChooserConfiguration);

            panelAccessDatabaseSimple.TableSelected += new TableSelectedHandler(this.OnTableSelected);
            panelSQLServerSimple.TableSelected += new TableSelectedHandler(this.OnTableSelected);
            panelTeradata.TableSelected += new TableSelectedHandler(this.OnTableSelected);

            List<IDatabaseTableChooserPanel> allDatabasePanels = new List<IDatabaseTableChooserPanel>(3);
            allDatabasePanels.Add(panelAccessDatabaseSimple);
            allDatabasePanels.Add(panelSQLServerSimple);
            allDatabasePanels.Add(panelTeradata);
            
            // Forms can join a control collection only because their constructors set TopLevel to
            // false; each starts hidden until picked.
            foreach (IDatabaseTableChooserPanel panel in allDatabasePanels)
            {
                ((Form)panel).TopMost = false;
                ((Form)panel).Visible = false;
                this.databasePanel.Controls.Add((Form)panel);
            }
            
            allDatabasePanels.Clear();
             
        }

        /// <summary>
        /// Names are read from newly built panels that are then discarded; the hosted panels in
        /// databasePanel are matched later by these same names.
        /// </summary>
        public void BindToConfiguration()
        {
            this.IsBinding = true;

            this.cboDatabaseType.Items.Clear();

            List<IDatabaseTableChooserPanel> allDatabasePanels = new List<IDatabaseTableChooserPanel>(3);
            allDatabasePanels.Add(new PanelDatabaseTableChooserAccessDatabase(this.DatabaseTypeChooserConfiguration));
            allDatabasePanels.Add(new PanelDatabaseTableChooserSqlServer(this.DatabaseTypeChooserConfiguration));
            allDatabasePanels.Add(new PanelDatabaseTableChooserTeradata(this.DatabaseTypeChooserConfiguration));

            foreach (IDatabaseTableChooserPanel panel in allDatabasePanels)
            {
                this.cboDatabaseType.Items.Add(panel.MyName);
            }

            allDatabasePanels.Clear(); 

            this.IsBinding = false;
        }

        /// <summary>
        /// Relays a hosted panel's TableSelected to this container's subscribers.
        /// </summary>
        public void OnTableSelected()
        {
            if (this.TableSelected != null)
            {
                this.TableSelected();
            }
        }

        #region EventHandlers

        /// <summary>
        /// Matches the chosen name against each hosted panel's MyName; the match is shown, docked
        /// to fill and bound, and every other panel is hidden. Showing the Access panel also binds
        /// it through its VisibleChanged handler.
        /// </summary>
        private void cboDatabaseType_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (IDatabaseTableChooserPanel panel in databasePanel.Controls)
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

        #endregion

    }
}
