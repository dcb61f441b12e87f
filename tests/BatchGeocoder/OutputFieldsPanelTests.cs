using System;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using VALREREL.ZenneLor.Common.Census.Metadata.OutputFields;
using VALREREL.ZenneLor.Common.Census.Panels.OutputFieldPanels;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Databases.FieldMappings;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using Xunit;

namespace VALREREL.ZenneLor.Tests.BatchGeocoder
{
    /// <summary>
    /// An output field panel over a table of the MariaDB that .ci/mariadb-start runs on 127.0.0.1:33061.
    /// </summary>
    public class OutputFieldsPanelTests
    {
        private static string ConnectionString(string database)
        {
            return ConnectionStringManagerFactory.GetConnectionString(AppDomain.CurrentDomain.BaseDirectory, DatabaseType.MySql, "127.0.0.1:33061", database, "zenne", "zenne", null, DataProviderType.MySql);
        }

        private static void Execute(string sql)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString(null)))
            {
                connection.Open();
                new MySqlCommand(sql, connection).ExecuteNonQuery();
            }
        }

        [Fact]
        public void GenerateAddsTheGroupsColumnsToTheTableAndMapsEachFieldToItsColumn()
        {
            string database = "zl_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Execute("CREATE DATABASE `" + database + "`");
            try
            {
                Execute("CREATE TABLE `" + database + "`.addresses (id INT PRIMARY KEY, street VARCHAR(80))");
                SchemaManager schemaManager = new SchemaManager(DataProviderType.MySql, DatabaseType.MySql, ConnectionString(database));
                OutputDatabaseFieldMappings mappings = new OutputDatabaseFieldMappings(OutputCensusFields.GetOutputFields());

                using (FrmOutputCensusFieldsPanel panel = new FrmOutputCensusFieldsPanel(mappings, "C_"))
                {
                    panel.SchemaManager = schemaManager;
                    panel.TableName = "addresses";
                    panel.FormName = "Census Values";
                    panel.Show();
                    Application.DoEvents();
                    Assert.Equal("Census Values Output Fields", panel.Text);
                    Assert.Equal(new[] { "id", "street" }, ((ComboBox)panel.Controls.Find("cboTract", true).Single()).Items.Cast<string>());

                    ((Button)panel.Controls.Find("btnGenerate", true).Single()).PerformClick();

                    Assert.Equal(2 + mappings.FieldMappings.Count, schemaManager.GetColumnNames("addresses").Length);
                    Assert.Equal("C_Tract", mappings.GetFieldMapping("Tract").Value);
                    Assert.Equal("C_StateFips", mappings.GetFieldMapping("StateFips").Value);

                    panel.Close();
                    Assert.False(panel.Visible);
                    Assert.False(panel.IsDisposed);
                }
            }
            finally
            {
                Execute("DROP DATABASE `" + database + "`");
            }
        }
    }
}
