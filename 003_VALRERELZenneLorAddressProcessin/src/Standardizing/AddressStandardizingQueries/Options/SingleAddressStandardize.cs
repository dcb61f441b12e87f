/*
 * Carries the options for standardizing one address: parser type, parser version and parsing mode,
 * the output format and components, the address text given either with CityState or with
 * CityStateZip, and an API key and service URL. It is a plain property bag with no defaults or
 * checks of its own.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Factories;
using VALREREL.ZenneLor.Common.Addresses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.AddressStandardizingQueries.Options
{
    public class SingleAddressStandardize
    {
        public AddressFormatType AddressFormatType { get; set; }

        public AddressParserType AddressParserType { get; set; }

        public double AddressParserVersion { get; set; }

        public bool ShouldIgnoreParantheticalText { get; set; }

        public ParsingModes ParsingMode { get; set; }

        public AddressComponents AddressComponents { get; set; }

        public string Address { get; set; }

        public string CityState { get; set; }

        public string CityStateZip { get; set; }

        public string APIKey { get; set; }

        public string WebServiceURL { get; set; }
    }
}
