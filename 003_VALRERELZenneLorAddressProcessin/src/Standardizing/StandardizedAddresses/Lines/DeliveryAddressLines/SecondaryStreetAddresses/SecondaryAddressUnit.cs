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
        /// The whole line goes to both parsers, each of which picks out its own part; the
        /// designator is set before the number.
        /// </summary>
        public SecondaryAddressUnit(string completeAddressLine)
        {
            SecondaryAddressUnitDesignator = SecondaryAddressUnitDesignatorUtils.createSecondaryAddressUnitDesignator(completeAddressLine);
            SecondaryAddressUnitNumber = new SecondaryAddressUnitNumber(completeAddressLine);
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
