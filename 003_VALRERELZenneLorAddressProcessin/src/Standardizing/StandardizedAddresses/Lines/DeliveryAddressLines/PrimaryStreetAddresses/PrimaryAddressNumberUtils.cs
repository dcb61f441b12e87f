using System;
using System.Windows;
using System.Data.SqlTypes;


namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PrimaryStreetAddresses
{
    public class PrimaryAddressNumberUtils
    {
        /// <summary>
        /// Collects the first run of tokens that are numbers, fractions or dashed numbers, stopping
        /// at the next non-empty token that is none of these, joined by single spaces in their
        /// original order. "57 1/43 Sample Terrace #3" gives "57
        /// 1/43" when both tokens pass the NumberUtils checks. Returns null when no token
        /// qualifies; a null input throws on Split.
        /// </summary>
        public static string getPrimaryAddressNumberFromCompleteStreetAddress(string completeStreetAddress)
        {
            string primaryAddressNumberString = null;

            // Splitting on a single space means doubled spaces produce empty tokens, which are
            // tested like any other.
            string[] tokens = completeStreetAddress.Split(' ');            

            for (int i = 0; i < tokens.Length; i++)
            {
                if (VALREREL.ZenneLor.Common.Utils.Numbers.NumberUtils.isNumber(tokens[i]) ||
                    VALREREL.ZenneLor.Common.Utils.Numbers.NumberUtils.isFraction(tokens[i]) ||
                    VALREREL.ZenneLor.Common.Utils.Numbers.NumberUtils.isDashedNumber(tokens[i])) 
                {
                    // The first match starts the result so it carries no leading space.
                    if (primaryAddressNumberString == null)
                    {
                        primaryAddressNumberString = tokens[i];
                    }
                    else
                    {
                        primaryAddressNumberString = primaryAddressNumberString + " " + tokens[i];
                    }                    
                }
                else if (primaryAddressNumberString != null && tokens[i].Length > 0)
                {
                    break;
                }
            }

            return primaryAddressNumberString;
        }

        /// <summary>
        /// Console check that prints the result for sample lines with decimal, dashed, fraction and
        /// backslash forms.
        /// </summary>
        public static void main(string[] args)
        {
            string test = null;
            string answer = null;

            test = "57 Sample Terrace #3";
            answer = getPrimaryAddressNumberFromCompleteStreetAddress(test);
            System.Console.WriteLine(answer);

            test = "57.4 Sample Terrace #3";
            answer = getPrimaryAddressNumberFromCompleteStreetAddress(test);
            System.Console.WriteLine(answer);

            test = "57.4-022 Sample Terrace #3";
            answer = getPrimaryAddressNumberFromCompleteStreetAddress(test);
            System.Console.WriteLine(answer);

            test = "57 1/43 Sample Terrace #3";
            answer = getPrimaryAddressNumberFromCompleteStreetAddress(test);
            System.Console.WriteLine(answer);

            test = "57 1\\438 Sample Terrace #3";
            answer = getPrimaryAddressNumberFromCompleteStreetAddress(test);
            System.Console.WriteLine(answer);
       }
    }
}
