/*
 * Defines the AVENUE pre-type for token matching, with AVE as its official abbreviation and only
 * single-token synonyms. The parameterless constructor chains to (false, null), and
 * CanBeStateSpecific is false whatever the arguments.
 */
using VALREREL.ZenneLor.Common.Synonyms;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    public class PreTypeAvenue : MultiTokenMatchedComponent
    {

        // CAUTION: DO NOT PUT STATE SPECIFIC IN THIS CONSTRUCTOR
        // this signals that we don't want to use state specifica
        // as the constructor is called elsewhere
        // as a default.
        public PreTypeAvenue()
            :this(false, null)
        {
        }


        public PreTypeAvenue(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            

            this.CanBeStateSpecific = false;
            this.Name = "AVENUE";
            this.OfficialFullName = "AVENUE";

            
            this.OfficialAbbrv = new string[]{"AVE"};
            this.OfficialAbbrvSingle = OfficialAbbrv;
            this.OfficialAbbreviation = OfficialAbbrvSingle[0];

            // AVEUNE, AVENIDA and AVENID are listed alongside the usual spellings, and each must
            // appear as one input token. SetNGrams runs after all of them are set.
            this.UniGrams = new System.Collections.Generic.List<string[]> { new string[] { "AV" }, new string[] { "AVE" }, new string[] { "AVENUE" }, new string[] { "AVEUNE" }, new string[] { "AVENIDA" }, new string[] { "AVENID" } };
            SetNGrams(shouldoStateSpecific, stateAbbreviation);

            
        }

        
    }
}
