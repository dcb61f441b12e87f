namespace VALREREL.ZenneLor.Common.Core.Configurations.ConfigurationPanels.Interfaces
{
    /// <summary>
    /// A panel that edits a configuration: its name as a container lists it, and the binding of
    /// its controls to the configuration.
    /// </summary>
    public interface IConfigurationPanel
    {
        string MyName { get; }
        void BindToConfiguration();
    }
}
