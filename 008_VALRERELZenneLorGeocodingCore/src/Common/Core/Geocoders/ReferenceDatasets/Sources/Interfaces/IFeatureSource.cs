namespace VALREREL.ZenneLor.Common.Core.Geocoders.ReferenceDatasets.Sources.Interfaces
{
    /// <summary>
    /// A reference source, as statistics and interpolation methods know it.
    /// </summary>
    public interface IFeatureSource
    {
        string Name { get; set; }
    }
}
