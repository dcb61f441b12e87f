/*
 * Hosts several database-chooser forms as embedded child panels, shows only the one whose name
 * matches the type picked in a combo box, and relays each child's DatabaseSelected event to this
 * container's own subscribers. The constructor creates one Access, one SQL Server and one Teradata
 * panel, hides them and adds them to databasePanel. BindToConfiguration later fills the combo with
 * the names of those three panel types. Selecting a name shows and binds the matching child and
 * hides the rest, so BindToConfiguration must run before the user can switch panels.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;
using VALREREL.ZenneLor.Common.Databases.Panels.Interfaces;

namespace VALREREL.ZenneLor.Common.Databases.Panels.DatabaseChoosers
{
    public partial class PanelDatabaseChooserContainer : Form, IDatabaseChooserContainerPanel
    {
        /// <summary>
        /// Backing delegate for DatabaseSelected; it stays null until the first handler is added.
        /// </summary>
        private DatabaseSelectedHandler databaseSelectedHandler;
        private bool _IsBinding = false;

        public event DatabaseSelectedHandler DatabaseSelected
        {
            add
            {
                // The add accessor swaps in the combined delegate with CompareExchange and retries
                // if another thread changed the field between the read and the swap, so concurrent
                // subscriptions are not lost without taking a lock.
                DatabaseSelectedHandler handler = databaseSelectedHandler;
                DatabaseSelectedHandler currentHandler;
                do
                {
                    currentHandler = handler;
                    DatabaseSelectedHandler newHandler = (DatabaseSelectedHandler)System.Delegate.Combine(currentHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange<DatabaseSelectedHandler>(ref databaseSelectedHandler, newHandler, currentHandler);
                } while (handler != currentHandler);
            }
            remove
            {
                // The same retry loop as add, using Delegate.Remove; removing a handler that was
                // never added leaves the field unchanged.
                DatabaseSelectedHandler handler = databaseSelectedHandler;
                DatabaseSelectedHandler currentHandler;
                do
                {
                    currentHandler = handler;
                    DatabaseSelectedHandler newHandler = (DatabaseSelectedHandler)System.Delegate.Remove(currentHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange<DatabaseSelectedHandler>(ref databaseSelectedHandler, newHandler, currentHandler);
                } while (handler != currentHandler);
            }
        }

        #region Properties

        public IDatabaseChooserConfiguration DatabaseChooserConfiguration
        {
            get;
            set;
        }

        public TraceSource MyTraceSource
        {
            get;
            set;
        }

        public string MyName
        {
            get;
            set;
        }

        public bool IsBinding
        {
            get
            {
                return _IsBinding;
            }
            set
            {
                _IsBinding = value;
            }
        }

        /// <summary>
        /// Returns the visible child among databasePanel's controls, or null when none is visible,
        /// for example before any type has been chosen. If several were visible, the last one in
        /// control order would win.
        /// </summary>
        public IDatabaseChooserPanel SelectedDatabasePanel
        {
            get
            {
                IDatabaseChooserPanel ret = null;
                foreach (IDatabaseChooserPanel panel in databasePanel.Controls)
                {
                    if (((Form)panel).Visible)
                    {
                        ret = panel;
                    }
                }

                return ret;
            }
        }

        #endregion

        /// <summary>
        /// Each child is a Form turned into an embeddable panel, and every child's DatabaseSelected
        /// is routed to OnDatabaseSelected so container subscribers hear it whichever child raised
        /// it.
        /// </summary>
        public PanelDatabaseChooserContainer(IDatabaseChooserConfiguration databaseChooserConfiguration)
        {
            InitializeComponent();

            this.TopMost = false;
            // A Form must have TopLevel set to false before it can be added as a child control,
            // which this container does with itself and each child.
            this.TopLevel = false;

            this.DatabaseChooserConfiguration = databaseChooserConfiguration;

            PanelDatabaseChooserAccess panelDatabaseChooserAccess = new PanelDatabaseChooserAccess(DatabaseChooserConfiguration);
            PanelDatabaseChooserSqlServer panelDatabaseChooserSqlServer = new PanelDatabaseChooserSqlServer(DatabaseChooserConfiguration);
            PanelDatabaseChooserTeradata panelDatabaseChooserTeradata = new PanelDatabaseChooserTeradata(DatabaseChooserConfiguration);

            panelDatabaseChooserAccess.DatabaseSelected += new DatabaseSelectedHandler(OnDatabaseSelected);
            panelDatabaseChooserSqlServer.DatabaseSelected += new DatabaseSelectedHandler(OnDatabaseSelected);
            panelDatabaseChooserTeradata.DatabaseSelected += new DatabaseSelectedHandler(OnDatabaseSelected);

            List<IDatabaseChooserPanel> panels = new List<IDatabaseChooserPanel>(3);

            panels.Add(panelDatabaseChooserAccess);
            panels.Add(panelDatabaseChooserSqlServer);
            panels.Add(panelDatabaseChooserTeradata);

            foreach (IDatabaseChooserPanel panel in panels)
            {
                ((Form)panel).TopMost = false;
                ((Form)panel).Visible = false;
                // Children start hidden; cboDatabaseType_SelectedIndexChanged later decides which
                // one is shown.
                databasePanel.Controls.Add((Form)panel);
            }
            panels.Clear();

        }

        public void BindToConfiguration()
        {
            try
            {
                // The combo is filled from fresh panel instances that are read only for MyName and
                // then dropped, so its entries carry the same names as the children added in the
                // constructor.
                IsBinding = true;
                cboDatabaseType.Items.Clear();

                List<IDatabaseChooserPanel> panels = new List<IDatabaseChooserPanel>(3);

                panels.Add(new PanelDatabaseChooserAccess(DatabaseChooserConfiguration));
                panels.Add(new PanelDatabaseChooserSqlServer(DatabaseChooserConfiguration));
                panels.Add(new PanelDatabaseChooserTeradata(DatabaseChooserConfiguration));

                foreach (IDatabaseChooserPanel panel in panels)
                {
                    cboDatabaseType.Items.Add(panel.MyName);
                }
                panels.Clear();
                IsBinding = false;
            }
            catch (Exception e)
            {
                // Any failure while filling the list is shown to the user instead of being
                // rethrown; IsBinding then stays true because the reset happens inside the try.
                MessageBox.Show(this, "Error inPanelDatabaseChooserContainer.BindToConfiguration(): " + e.Message, "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Forwards a child's selection to this container's subscribers; it does nothing when none
        /// are attached.
        /// </summary>
        public void OnDatabaseSelected()
        {
            if (databaseSelectedHandler != null)
            {
                databaseSelectedHandler();
            }
        }

        private void cboDatabaseType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A child is matched by comparing its MyName with the selected combo text, so showing
            // any panel depends on those strings being equal. The match is docked to fill the area
            // and bound to the configuration; every other child is hidden.
            foreach (IDatabaseChooserPanel panel in databasePanel.Controls)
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
