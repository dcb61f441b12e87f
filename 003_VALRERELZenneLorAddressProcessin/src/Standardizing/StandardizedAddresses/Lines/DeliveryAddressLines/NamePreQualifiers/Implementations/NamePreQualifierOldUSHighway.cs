/*
 * Defines the word tables for an old US highway name pre-qualifier as overrides of
 * AbstractNamePreQualifier. The canonical form is OLD US HIGHWAY, with OLD US as the two-token
 * official form and no one-token form. Variant spellings are grouped by token count, and each
 * getter returns a newly built array.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.AbstractClasses;

using VALREREL.ZenneLor.Common.Core.Databases;

using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;


using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Databases;
using VALREREL.ZenneLor.Common.Utils.Databases;

using VALREREL.ZenneLor.Common.Utils.Strings;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.Implementations
{
    public class NamePreQualifierOldUSHighway : AbstractNamePreQualifier
    {
        #region Properties

        public override bool CanBeStateSpecific
        {
            get
            {
                return false;
            }
        }

        public override string[] OfficialAbbrv
        {
            get 
            {
                return new string[] { "OLD", "US", "HIGHWAY" };
            }
        }

        public override string[] OfficialAbbrvSingle
        {
            get 
            {
                // Null, so a reader of the single official form must handle null.
                return null;
            }
        }


        public override string[] OfficialAbbrvDouble
        {
            get 
            {
                return new string[] { "OLD", "US" };
            }
        }

        public override string[] OfficialAbbrvTriple
        {
            get 
            {
                // Identical to OfficialAbbrv, because the canonical form is exactly three tokens.
                return new string[] { "OLD", "US", "HIGHWAY" };
            }
        }

        public override string[][] UniGrams
        {
            get
            {
                // Empty array rather than null: no fused single-token spelling is listed.
                return new string[][] {  };
            }
        }

        public override string[][] BiGrams
        {
            get
            {
                // The only two-token variant, and it matches OfficialAbbrvDouble exactly.
                return new string[][] { new string[] { "OLD", "US" } };
            }
        }

        public override string[][] TriGrams
        {
            get
            {
                // Three tokens arise either from splitting US into U S or UNITED STATES, or from
                // OLD US followed by HWY or HIGHWAY.
                return new string[][] { new string[] { "OLD", "U", "S" }, new string[] { "OLD", "UNITED" , "STATES"},
                new string[] { "OLD", "US" , "HWY"},new string[] { "OLD", "US" , "HIGHWAY"}                
            
                
                };
            }
        }

        public override string[][] QuadGrams
        {
            get
            {
                // Four tokens arise from a split US spelling followed by HWY or HIGHWAY, plus OLD
                // US with HIGHWAY split into HIGH WAY.
                return new string[][] { new string[] { "OLD", "U", "S", "HWY" }, new string[] { "OLD", "U" , "S","HIGHWAY" }
                    , new string[] { "OLD", "UNITED" , "STATES" , "HIGHWAY"},new string[] { "OLD", "UNITED" , "STATES" , "HWY"},
                     new string[] { "OLD", "US" , "HIGH" , "WAY"}
                
                
                };
            }
        }
        #endregion

        #region Constructors

        public NamePreQualifierOldUSHighway()
        {

        }

        /// <summary>
        /// Both arguments go to the base constructor unchanged; the parameterless constructor
        /// relies on the base class's parameterless constructor instead.
        /// </summary>
        public NamePreQualifierOldUSHighway(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {

        }


        #endregion




    }
}
