namespace VALREREL.ZenneLor.Common.Core.Configurations.Interfaces
{
    /// <summary>
    /// A configuration that can be reset to its defaults.
    /// </summary>
    public interface IConfiguration
    {
        void SetToDefault();
    }
}
