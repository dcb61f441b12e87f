/*
 * Declares a utility class whose constructor and static main method both have empty bodies.
 */
namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.SecondaryStreetAddresses
{
    public class SecondaryAddressUnitUtils
    {
        public SecondaryAddressUnitUtils()
	    {

	    }
        
        public static void main(string[] args)
        {
        }
    }
}
