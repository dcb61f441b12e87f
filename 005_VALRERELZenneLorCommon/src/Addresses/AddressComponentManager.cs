namespace VALREREL.ZenneLor.Common.Addresses
{
    /// <summary>
    /// Names of address components for logs and output.
    /// </summary>
    public class AddressComponentManager
    {
        /// <summary>
        /// The component's name as the enum prints it, e.g. "PreDirectional".
        /// </summary>
        public static string GetAddressComponentName(AddressComponents addressComponent)
        {
            return addressComponent.ToString();
        }
    }
}
