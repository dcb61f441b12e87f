/*
 * Fills the ZIP fields of a StreetAddress from a raw input string. Parse acts only when the target
 * is a StreetAddress and leaves any other IStreetAddressBase untouched. ParseStreetAddressType
 * does the work: it keeps five characters as the ZIP, pads short input with leading zeros, and
 * sorts any trailing digits into one ZIPPlus field by their count. The knownInformation and
 * options arguments are accepted but not read here.
 */
using System;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.Implementations.v2_95
{

    public class AddressParser_ZIP : AbstractAddressParser_v2_95
    {
        #region constructors

        public AddressParser_ZIP()
            : base()
        {

        }
        #endregion


        public override void Parse(IStreetAddressBase add, string inputString, IStreetAddressBase knownInformation, object[] options)
        {
            if (add is StreetAddress)
            {
                ParseStreetAddressType((StreetAddress)add, inputString, knownInformation, options);
            }
        }

        public void ParseStreetAddressType(StreetAddress add, string inputString, IStreetAddressBase knownInformation, object[] options)
        {
            try
            {
                // Null or empty input leaves every ZIP field as it was. Whitespace-only input
                // passes this check, trims to empty, and is then padded to "00000".
                if (!String.IsNullOrEmpty(inputString))
                {
                    inputString = inputString.Trim();

                    // Exactly five characters are stored as they are, with no check that they are
                    // digits.
                    if (inputString.Length == 5)
                    {
                        add.ZIP = inputString.Trim();
                    }
                    else if (inputString.Length < 5)
                    {
                        string zip = inputString.Trim();
                        // Left-pads with zeros one at a time, so "501" becomes "00501".
                        while (zip.Length < 5)
                        {
                            zip = "0" + zip;
                        }
                        add.ZIP = zip;
                    }
                    else
                    {
                        // Longer input keeps its first five characters whatever they are, so
                        // "12345-6789" gives ZIP "12345".
                        add.ZIP = inputString.Substring(0, 5);

                        // the rest could be anything, look for numbers
                        string plusN = "";
                        string remainder = inputString.Substring(5, inputString.Length - 5);
                        if (remainder.Length > 0)
                        {
                            // Collects every digit in the remainder and drops everything else, so
                            // "-6789" and "-67 89" both yield "6789".
                            for (int j = 0; j < remainder.Length; j++)
                            {
                                if (Char.IsDigit(remainder[j]))
                                {
                                    plusN += remainder[j];
                                }
                            }

                            if (plusN.Length > 0)
                            {
                                // The digit count chooses the field. Two, three or four digits set
                                // ZIPPlus2, ZIPPlus3 or ZIPPlus4, five or more go whole into
                                // ZIPPlus5, and a single digit sets none.
                                if (plusN.Length == 2)
                                {
                                    add.ZIPPlus2 = plusN;
                                }
                                else if (plusN.Length == 3)
                                {
                                    add.ZIPPlus3 = plusN;
                                }
                                else if (plusN.Length == 4)
                                {
                                    add.ZIPPlus4 = plusN;
                                }
                                else if (plusN.Length >= 5)
                                {
                                    add.ZIPPlus5 = plusN;
                                }

                            }

                        }
                    }


                }
            }
            catch (Exception e)
            {
                // Any failure is rethrown with its message prefixed, and the original exception is
                // kept as the inner exception.
                throw new Exception("Exception in ParseZip: " + e.Message, e);
            }
        }

    }
}
