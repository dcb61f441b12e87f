using VALREREL.ZenneLor.Common.Synonyms;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreQualifiers.Implementations
{
    /// <summary>
    /// Maps "BUSINESS" and "BUS" to the abbreviation "BUS".
    /// </summary>
    public class PreQualifierBusiness: MultiTokenMatchedComponent
    {
        /// <summary>
        /// Unlike the other components, this constructor does not chain to the two-argument one, so
        /// no names or n-grams are set.
        /// </summary>
        public PreQualifierBusiness()
        {

        }

        // CAUTION: DO NOT PUT STATE SPECIFIC IN THIS CONSTRUCTOR
        // this signals that we don't want to use state specifica
        // as the constructor is called elsewhere
        // as a default.
        public PreQualifierBusiness(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            

            this.CanBeStateSpecific = false;
            this.Name = "BUSINESS";
            this.OfficialFullName = "BUSINESS";

           
            this.OfficialAbbrv =new string[]{"BUS"};
            this.OfficialAbbrvSingle = OfficialAbbrv;
            this.OfficialAbbreviation = OfficialAbbrvSingle[0];

            this.UniGrams = new System.Collections.Generic.List<string[]> { new string[] { "BUSINESS" }, new string[] { "BUS" } };
            // Must come after UniGrams is set, since it works from that list.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);

          
        }

       

       
    }
}
