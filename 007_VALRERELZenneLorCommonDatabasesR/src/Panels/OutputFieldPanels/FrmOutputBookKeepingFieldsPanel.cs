using VALREREL.ZenneLor.Common.Databases.FieldMappings;
using VALREREL.ZenneLor.Common.Forms.OutputFieldPanels;

namespace VALREREL.ZenneLor.Common.Databases.Runners.Panels.OutputFieldPanels
{
    /// <summary>
    /// Dialog that maps the book-keeping output fields (OutputBookKeepingFields: time taken, processed, source, version, transaction id, error) to columns of the input table.
    /// </summary>
    public class FrmOutputBookKeepingFieldsPanel : AbstractOutputFieldsPanel
    {
        public FrmOutputBookKeepingFieldsPanel(OutputDatabaseFieldMappings outputFieldMappings, string prefix)
            : base(outputFieldMappings, prefix)
        {
        }
    }
}
