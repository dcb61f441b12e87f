using System.Xml.Serialization;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.SecondaryStreetAddresses
{
    public class SecondaryAddressUnit
    {

        /// <summary>
        /// Both parts stay null after the parameterless constructor until they are assigned.
        /// </summary>
        SecondaryAddressUnitDesignator _SecondaryAddressUnitDesignator = null;
        public SecondaryAddressUnitDesignator SecondaryAddressUnitDesignator
        {
            get { return _SecondaryAddressUnitDesignator; }
            set { _SecondaryAddressUnitDesignator = value; }
        }

        SecondaryAddressUnitNumber _SecondaryAddressUnitNumber = null;
        public SecondaryAddressUnitNumber SecondaryAddressUnitNumber
        {
            get { return _SecondaryAddressUnitNumber; }
            set { _SecondaryAddressUnitNumber = value; }
        }

        public SecondaryAddressUnit()
        {
        }

        /// <summary>
        /// The designator is picked out of the whole line; the number is the rest of a "#12" word
        /// or the word after the designator in the line's secondary part, and null when there is
        /// no designator or no word after it.
        /// </summary>
        public SecondaryAddressUnit(string completeAddressLine)
        {
            SecondaryAddressUnitDesignator = SecondaryAddressUnitDesignatorUtils.createSecondaryAddressUnitDesignator(completeAddressLine);
            string[] parts = SecondaryAddressUnitDesignatorUtils.splitPrimaryAndSecondayAddress(completeAddressLine);
            string[] unitWords = parts[parts.Length - 1].Split(' ');
            string number = null;
            if (SecondaryAddressUnitDesignator != null)
            {
                number = unitWords[0].Length > 1 && unitWords[0].StartsWith("#") ? unitWords[0].Substring(1) : (unitWords.Length > 1 ? unitWords[1] : null);
            }
            SecondaryAddressUnitNumber = new SecondaryAddressUnitNumber(number);
        }

        /// <summary>
        /// Either argument may be null; they are stored as given.
        /// </summary>
        public SecondaryAddressUnit(SecondaryAddressUnitDesignator secondaryAddressUnitDesignator, SecondaryAddressUnitNumber secondaryAddressUnitNumber)
        {
            SecondaryAddressUnitDesignator = secondaryAddressUnitDesignator;
            SecondaryAddressUnitNumber = secondaryAddressUnitNumber;
        }


    }


}
