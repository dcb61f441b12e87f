using VALREREL.ZenneLor.Common.Databases.FieldMappings;
using VALREREL.ZenneLor.Common.Forms.OutputFieldPanels;

namespace VALREREL.ZenneLor.Common.Census.Panels.OutputFieldPanels
{
    /// <summary>
    /// Dialog that maps the census output fields (OutputCensusFields) to columns of the input table.
    /// </summary>
    public class FrmOutputCensusFieldsPanel : AbstractOutputFieldsPanel
    {
        public FrmOutputCensusFieldsPanel(OutputDatabaseFieldMappings outputFieldMappings, string prefix)
            : base(outputFieldMappings, prefix)
        {
        }
    }
}
