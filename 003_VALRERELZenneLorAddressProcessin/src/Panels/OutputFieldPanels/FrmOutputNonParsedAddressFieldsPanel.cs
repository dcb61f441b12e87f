using VALREREL.ZenneLor.Common.Databases.FieldMappings;
using VALREREL.ZenneLor.Common.Forms.OutputFieldPanels;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Panels.OutputFieldPanels
{
    /// <summary>
    /// Dialog that maps the non-parsed address output fields (OutputNonParsedAddressFields: address, city, state, zip) to columns of the input table.
    /// </summary>
    public class FrmOutputNonParsedAddressFieldsPanel : AbstractOutputFieldsPanel
    {
        public FrmOutputNonParsedAddressFieldsPanel(OutputDatabaseFieldMappings outputFieldMappings, string prefix)
            : base(outputFieldMappings, prefix)
        {
        }
    }
}
