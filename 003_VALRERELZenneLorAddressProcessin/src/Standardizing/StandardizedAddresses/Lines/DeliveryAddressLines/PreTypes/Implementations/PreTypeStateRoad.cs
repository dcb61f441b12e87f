/*
 * Defines the STATE ROAD pre-type for token matching, with SR as its official abbreviation and
 * STATE ROAD as its two-token form. Its unigrams are SR, STRD and STR plus the first value of each
 * synonym set in StateUtils.STATE_SYNS. Its bigrams pair ST or STATE with RD or ROAD. The
 * parameterless constructor builds the variant with (false, null).
 */
using System.Collections;
using System.Collections.Generic;


using VALREREL.ZenneLor.Common.Synonyms;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.MatchableAddressComponents;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    public class PreTypeStateRoad : MultiTokenMatchedComponent
    {
        public PreTypeStateRoad()
            :this(false, null)
        {

        }

        // CAUTION: DO NOT PUT STATE SPECIFIC IN THIS CONSTRUCTOR
        // this signals that we don't want to use state specifica
        // as the constructor is called elsewhere
        // as a default.

        public PreTypeStateRoad(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            

            // Unlike the other components in this document, this one is marked as able to be state
            // specific.
            this.CanBeStateSpecific = true;
            this.Name = "STATE ROAD";
            this.OfficialFullName = "STATE ROAD";

           
            this.OfficialAbbrv = new string[]{"SR"};
            this.OfficialAbbrvSingle = OfficialAbbrv;
            this.OfficialAbbreviation = OfficialAbbrvSingle[0];
            this.OfficialAbbrvDouble = new string[] { "STATE", "ROAD" };


            this.UniGrams = new System.Collections.Generic.List<string[]> { new string[] { "SR" },
                                                                            new string[] { "STRD" },
                                                                            new string[] { "STR" } 
            };

            // Adds one unigram per synonym set, in STATE_SYNS enumeration order, using only the
            // set's first value. An element that is not a SynonymSet makes the cast throw
            // InvalidCastException, and a set with no values throws ArgumentOutOfRangeException at
            // values[0].
            IEnumerator synSetEnumerator = StateUtils.STATE_SYNS.GetEnumerator();
            while (synSetEnumerator.MoveNext())
            {
                SynonymSet synSet = (VALREREL.ZenneLor.Common.Synonyms.SynonymSet)synSetEnumerator.Current;
                List<string> values = synSet.SynonymValues;
                string value = values[0];
                UniGrams.Add(new string[] { value });
            }

            this.BiGrams = new System.Collections.Generic.List<string[]> { new string[] { "ST", "RD" }, 
                new string[] { "ST", "ROAD" }, 
                new string[] { "STATE", "ROAD" },
                new string[] { "STATE", "RD" } 
            };

           

            
            // This is an empty list rather than null, and no three-token forms are defined.
            this.TriGrams = new System.Collections.Generic.List<string[]>();

          
           

            // Called last, after every name and gram list above is set.
            this.SetNGrams(shouldoStateSpecific, stateAbbreviation);

            
        }

        
    }
}
