using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VALREREL.ZenneLor.AddressProcessing.Core.Metadata.OutputFields;
using VALREREL.ZenneLor.AddressProcessing.Core.Panels.OutputFieldPanels;
using VALREREL.ZenneLor.Common.Databases.FieldMappings;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using Xunit;

namespace VALREREL.ZenneLor.Tests.AddressProcessing
{
    public class OutputFieldTests
    {
        [Fact]
        public void OutputFieldListsNameTheirColumns()
        {
            List<DatabaseFieldMapping> nonParsed = OutputNonParsedAddressFields.GetOutputFields("I_");
            Assert.Equal(new[] { "I_Address", "I_City", "I_State", "I_Zip" }, nonParsed.Select(f => f.Name));
            Assert.All(nonParsed, f => Assert.Equal(DatabaseSuperDataType.String, f.Type));

            List<DatabaseFieldMapping> parsed = OutputAddressFields.GetOutputFields();
            Assert.Equal(27, parsed.Count);
            Assert.Contains(parsed, f => f.Name == "PostOfficeBoxNumber");
        }

        [Fact]
        public void PanelOpensWithTheMappingBoundToTheTablesColumns()
        {
            OutputDatabaseFieldMappings mappings = new OutputDatabaseFieldMappings(OutputAddressFields.GetOutputFields());
            FrmOutputAddressFieldsPanel panel = new FrmOutputAddressFieldsPanel(mappings, "P_");
            panel.TableName = "addresses";
            panel.SchemaManager = new Fake<ISchemaManager>((member, args) => member == "GetColumnNames" ? new[] { "id", "P_Number", "P_Name", "P_City" } : null).Instance;

            panel.Show();
            Application.DoEvents();

            ComboBox number = (ComboBox)typeof(FrmOutputAddressFieldsPanel).GetField("cboNumber", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel);
            CheckBox include = (CheckBox)typeof(FrmOutputAddressFieldsPanel).GetField("chkInclude", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel);
            Assert.True(panel.IsDataBound);
            Assert.Equal(4, number.Items.Count);
            Assert.Equal("P_Number", mappings.GetFieldMapping("Number").Value);
            Assert.Equal("P_City", mappings.GetFieldMapping("City").Value);
            include.Checked = false;
            Assert.False(mappings.Enabled);
            panel.Dispose();
        }
    }
}
