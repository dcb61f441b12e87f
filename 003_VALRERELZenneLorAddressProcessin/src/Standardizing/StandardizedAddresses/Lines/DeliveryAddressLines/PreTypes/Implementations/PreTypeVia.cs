using VALREREL.ZenneLor.Common.Synonyms;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    /// <summary>
    /// One synonym only; "VIA" keeps the same form when standardized.
    /// </summary>
    public class PreTypeVia : MultiTokenMatchedComponent
    {
        public PreTypeVia()
            :this(false, null)
        {

        }

        // CAUTION: DO NOT PUT STATE SPECIFIC IN THIS CONSTRUCTOR
        // this signals that we don't want to use state specifica
        // as the constructor is called elsewhere
        // as a default.

        public PreTypeVia(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
           

            this.CanBeStateSpecific = false;
            this.Name = "VIA";
            this.OfficialFullName = "VIA";

          
            this.OfficialAbbrv = new string[]{"VIA"};
            this.OfficialAbbrvSingle = OfficialAbbrv;
            this.OfficialAbbreviation = OfficialAbbrvSingle[0];

            this.UniGrams = new System.Collections.Generic.List<string[]> { new string[] { "VIA" } };
            // Must come after UniGrams is set, since it works from that list.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);

           
        }

        
    }
}
