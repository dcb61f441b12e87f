/*
 * Splits a street address into its parts: on commas if any are present, otherwise by a recognized
 * secondary unit designator, and otherwise it returns the whole address as the only element.
 */
using System;
using System.Xml.Serialization;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.SecondaryStreetAddresses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines
{
    public class DeliveryAddressLineUtils
    {

        public static string[] splitPrimaryAndSecondayAddress(string streetAddress)
        {
            string[] splitAddress = null;

            // Commas take priority, so the designator check is skipped whenever a comma appears; a
            // null address throws here.
            if (streetAddress.IndexOf(",") != -1)
            {
                Console.WriteLine("---------------------------FOUUUUNNNNNND A COMMMMMMMA----------------------------");

                splitAddress = streetAddress.Split(',');

                // trim both values
                for (int i = 0; i < splitAddress.Length; i++)
                {
                    // Each comma part is trimmed, so "12 Main St, Apt 4" gives {"12 Main St", "Apt
                    // 4"}; extra commas give extra parts, which may be empty.
                    splitAddress[i] = splitAddress[i].Trim();
                }
            }
            else if (SecondaryAddressUnitDesignatorUtils.containsSecondaryAddressUnitDesignator(streetAddress))
            {
                splitAddress = SecondaryAddressUnitDesignatorUtils.splitPrimaryAndSecondayAddress(streetAddress);
            }
            else
            {
                splitAddress = new string[1];
                splitAddress[0] = streetAddress;
            }
            return splitAddress;
        }

        public DeliveryAddressLineUtils()
        {
        }
        
        public static void main(string[]args) {
        }
    }
}
