using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;

namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.Interfaces
{
    /// <summary>
    /// A source that answers exact matches only.
    /// </summary>
    public interface IExactMatcher
    {
        ReferenceSourceQuery[] BuildExactQueries(ParameterSet parameterSet);
    }
}
