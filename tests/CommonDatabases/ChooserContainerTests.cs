using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VALREREL.ZenneLor.Common.Core.Configurations.ConfigurationPanels.Interfaces;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;
using VALREREL.ZenneLor.Common.Databases.Panels.DatabaseChoosers;
using VALREREL.ZenneLor.Common.Databases.Panels.DatabaseTableChoosers;
using VALREREL.ZenneLor.Common.Databases.Panels.DatabaseTableFieldChoosers;
using VALREREL.ZenneLor.Common.Databases.Panels.ServerChoosers;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Utils.Databases.TeraData;
using Xunit;

namespace VALREREL.ZenneLor.Tests.CommonDatabases
{
    public class ChooserContainerTests
    {
        private static T Defaults<T>(T configuration) where T : IServerChooserConfiguration
        {
            configuration.SetToDefault();
            return configuration;
        }

        private static T Field<T>(Form container, string name)
        {
            return (T)container.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(container);
        }

        /// <summary>
        /// Shows the container in a window of its own and binds it; returns the window.
        /// </summary>
        private static Form Host(Form container)
        {
            Form host = new Form();
            host.Controls.Add(container);
            host.Show();
            container.Show();
            ((IConfigurationPanel)container).BindToConfiguration();
            return host;
        }

        /// <summary>
        /// Binds the container, then picks each database type in its list and returns, per pick,
        /// the names of the hosted panels left visible.
        /// </summary>
        private static string[][] SwitchThroughTypes(Form container, out string[] types)
        {
            Form host = new Form();
            host.Controls.Add(container);
            host.Show();
            container.Show();
            ((IConfigurationPanel)container).BindToConfiguration();

            ComboBox combo = Field<ComboBox>(container, "cboDatabaseType");
            Panel panels = Field<Panel>(container, "databasePanel");
            types = combo.Items.Cast<string>().ToArray();
            string[][] visible = new string[types.Length][];
            for (int i = 0; i < types.Length; i++)
            {
                combo.SelectedIndex = i;
                visible[i] = panels.Controls.Cast<Control>().Where(c => c.Visible).Select(c => ((IConfigurationPanel)c).MyName).ToArray();
            }
            host.Close();
            return visible;
        }

        /// <summary>
        /// Runs the action, closing each message box it shows; returns their texts (Mono keeps a
        /// box's text in its msgbox_text field).
        /// </summary>
        public static List<string> MessagesShownBy(Action action)
        {
            List<string> messages = new List<string>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return messages;
        }

        /// <summary>
        /// As a user logs in on a chooser container: the type picked, server, user and password
        /// typed, "Remember password" checked, and the database list opened where there is one.
        /// Returns the messages shown.
        /// </summary>
        public static List<string> LogIn(Control container, string type, bool rememberPassword = true)
        {
            return MessagesShownBy(() =>
            {
                ((ComboBox)container.Controls.Find("cboDatabaseType", true)[0]).SelectedItem = type;
                Control panel = container.Controls.Find("databasePanel", true)[0].Controls.Cast<Control>().Single(c => c.Visible);
                panel.Controls.Find("cboServer", true)[0].Text = "localhost";
                panel.Controls.Find("cboUserName", true)[0].Text = "sa";
                panel.Controls.Find("txtPassword", true)[0].Text = "secret";
                ((CheckBox)panel.Controls.Find("chkRememberPassword", true)[0]).Checked = rememberPassword;
                foreach (Control databases in panel.Controls.Find("cboDatabases", true))
                {
                    typeof(ComboBox).GetMethod("OnDropDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(databases, new object[] { EventArgs.Empty });
                }
            });
        }

        [Fact]
        public void EachContainerShowsOnlyThePanelOfTheChosenType()
        {
            string[] types;

            string[][] visible = SwitchThroughTypes(new PanelServerChooserContainer(Defaults(new ServerChooserConfiguration())), out types);
            Assert.Equal(new[] { "SqlServer", "Teradata" }, types);
            Assert.Equal(new[] { new[] { "SqlServer" }, new[] { "Teradata" } }, visible);

            visible = SwitchThroughTypes(new PanelDatabaseChooserContainer(Defaults(new DatabaseTableChooserConfiguration())), out types);
            Assert.Equal(types.Select(t => new[] { t }).ToArray(), visible);
            Assert.Contains("Access", types);

            visible = SwitchThroughTypes(new PanelDatabaseTableChooserContainer(Defaults(new DatabaseTableChooserConfiguration())), out types);
            Assert.Equal(types.Select(t => new[] { t }).ToArray(), visible);

            visible = SwitchThroughTypes(new PanelDatabaseTableFieldChooserContainer(Defaults(new DatabaseTableFieldChooserConfiguration())), out types);
            Assert.Equal(new[] { "Access", "MySql", "SqlServer", "Teradata" }, types);
            Assert.Equal(types.Select(t => new[] { t }).ToArray(), visible);
        }

        /// <summary>
        /// The example runs here, its SqlServer and Teradata server and database panels logged in
        /// to a server that is not there: each stores the password and tries the server.
        /// </summary>
        [Fact]
        public void TheChooserExampleLogsInOnItsSqlServerAndTeradataPanels()
        {
            DirectoryInfo tests = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            string example = Path.Combine(tests.Parent.Parent.Parent.Parent.FullName, "examples", "ChooserPanels", "bin", tests.Parent.Name, tests.Name, "ChooserPanels.exe");
            List<string> messages = new List<string>();
            Timer start = new Timer { Interval = 100 };
            start.Tick += (sender, e) =>
            {
                start.Stop();
                List<Form> windows = Application.OpenForms.Cast<Form>().Where(w => w.Text.EndsWith(" chooser")).ToList();
                foreach (Form window in windows.Where(w => w.Text != "Field chooser"))
                {
                    messages.AddRange(LogIn(window, "SqlServer"));
                    messages.AddRange(LogIn(window, "Teradata"));
                }
                windows.ForEach(w => w.Close());
            };
            start.Start();
            Assembly.LoadFrom(example).EntryPoint.Invoke(null, null);

            Assert.Contains("Login failed", messages);
            Assert.DoesNotContain(messages, m => m.StartsWith("Error occurred"));
        }

        /// <summary>
        /// A login with "Remember password" checked keeps the password in the saved file; the same
        /// login with the box unchecked takes it out again.
        /// </summary>
        [Theory]
        [InlineData("Database", "Teradata")]
        [InlineData("Database", "SqlServer")]
        [InlineData("Table", "Teradata")]
        [InlineData("Server", "Teradata")]
        [InlineData("Table", "SqlServer")]
        [InlineData("Server", "SqlServer")]
        public void AnUncheckedRememberPasswordLeavesNoPasswordInTheFile(string chooser, string type)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            ServerChooserConfiguration configuration = Defaults(chooser == "Server" ? new ServerChooserConfiguration() : new DatabaseTableChooserConfiguration());
            configuration.EncryptionKey = "a key";
            configuration.EncryptionIV = new byte[8];
            configuration.ConfigurationFileName = path;
            Form container = chooser == "Server" ? new PanelServerChooserContainer(configuration)
                : chooser == "Database" ? (Form)new PanelDatabaseChooserContainer((IDatabaseChooserConfiguration)configuration)
                : new PanelDatabaseTableChooserContainer((IDatabaseTableChooserConfiguration)configuration);
            Form host = Host(container);

            LogIn(container, type);
            string remembered = File.ReadAllText(path);
            LogIn(container, type, false);
            string forgotten = File.ReadAllText(path);
            host.Close();
            File.Delete(path);

            Assert.Contains("<EncryptedPassword>", remembered);
            Assert.DoesNotContain("<EncryptedPassword>", forgotten);
        }

        /// <summary>
        /// The Access panel shown and hidden again, as another type is picked, leaves the chosen
        /// file in the configuration and shows it when Access is picked again.
        /// </summary>
        [Theory]
        [InlineData("Table")]
        [InlineData("Database")]
        public void TheAccessPanelKeepsItsFileWhenAnotherTypeIsPicked(string chooser)
        {
            string path = Path.Combine(Path.GetTempPath(), "addresses.mdb");
            DatabaseTableChooserConfiguration configuration = Defaults(new DatabaseTableChooserConfiguration());
            configuration.DatabaseFilePath = path;
            Form container = chooser == "Database" ? (Form)new PanelDatabaseChooserContainer(configuration) : new PanelDatabaseTableChooserContainer(configuration);
            Form host = Host(container);
            ComboBox types = Field<ComboBox>(container, "cboDatabaseType");

            MessagesShownBy(() =>
            {
                types.SelectedItem = "Access";
                types.SelectedItem = "SqlServer";
            });
            string kept = configuration.DatabaseFilePath;
            MessagesShownBy(() => types.SelectedItem = "Access");
            string shown = container.Controls.Find("txtDatabase", true)[0].Text;
            host.Close();

            Assert.Equal(path, kept);
            Assert.Equal(path, shown);
        }

        [Fact]
        public void TeradataTableChooserListsOnlyOwnedDatabasesWhenItsBoxIsChecked()
        {
            List<string> queries = new List<string>();
            IDbConnection open = new Fake<IDbConnection>((name, args) => name == "get_State" ? (object)ConnectionState.Open : null).Instance;
            TeradataSchemaManager schemaManager = new TeradataSchemaManager("Data Source=tdsrv;");
            schemaManager.QueryManager = new Fake<IQueryManager>((name, args) =>
            {
                if (name == "ExecuteDataTable")
                {
                    queries.Add((string)args[1]);
                    DataTable table = new DataTable();
                    table.Columns.Add("name");
                    return table;
                }
                return name == "get_Connection" ? open : null;
            }).Instance;
            PanelDatabaseTableChooserTeradata panel = new PanelDatabaseTableChooserTeradata(Defaults(new DatabaseTableChooserConfiguration()));
            panel.SchemaManager = schemaManager;
            CheckBox ownDatabases = (CheckBox)panel.Controls.Find("chkOwnDB", true)[0];

            ownDatabases.Checked = true;
            panel.GetDatabases();
            ownDatabases.Checked = false;
            panel.GetDatabases();

            Assert.Contains("WHERE d.OwnerName = USER", queries[0]);
            Assert.DoesNotContain("OwnerName", queries[1]);
        }

        /// <summary>
        /// A login check that throws, here for want of the plug-in folder, fails on each server,
        /// database and table chooser panel.
        /// </summary>
        [Fact]
        public void ALoginCheckThatThrowsFails()
        {
            DatabaseTableChooserConfiguration configuration = Defaults(new DatabaseTableChooserConfiguration());
            configuration.PathToDatabaseDLLs = "";
            configuration.DatabaseServer = "localhost";
            configuration.DatabaseName = "geo";
            configuration.DatabaseUserName = "sa";
            configuration.DatabasePassword = "secret";
            PanelDatabaseTableChooserTeradata teradataTables = new PanelDatabaseTableChooserTeradata(configuration);
            teradataTables.ConnectionIsDirty = true;
            List<bool> passed = new List<bool>();

            MessagesShownBy(() =>
            {
                configuration.DatabaseType = DatabaseType.SqlServer;
                passed.Add(new PanelServerChooserSqlServer(configuration).CheckConnection(false));
                passed.Add(new PanelDatabaseChooserSqlServer(configuration).CheckConnection(false));
                passed.Add(new PanelDatabaseTableChooserSqlServer(configuration).CheckConnection(false));
                configuration.DatabaseType = DatabaseType.Teradata;
                passed.Add(new PanelServerChooserTeradata(configuration).CheckConnection(false));
                passed.Add(new PanelDatabaseChooserTeradata(configuration).CheckConnection(false));
                passed.Add(teradataTables.CheckConnection(false));
            });

            Assert.Equal(new bool[6], passed);
        }
    }
}
