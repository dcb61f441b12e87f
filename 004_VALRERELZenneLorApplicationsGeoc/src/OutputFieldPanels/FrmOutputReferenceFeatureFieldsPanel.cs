using VALREREL.ZenneLor.Common.Databases.FieldMappings;
using VALREREL.ZenneLor.Common.Forms.OutputFieldPanels;

namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.OutputFieldPanels
{
    /// <summary>
    /// Dialog that maps the matched reference feature's output fields (OutputReferenceFeatureFields) to columns of the input table.
    /// </summary>
    public class FrmOutputReferenceFeatureFieldsPanel : AbstractOutputFieldsPanel
    {
        public FrmOutputReferenceFeatureFieldsPanel(OutputDatabaseFieldMappings outputFieldMappings, string prefix)
            : base(outputFieldMappings, prefix)
        {
        }
    }
}
