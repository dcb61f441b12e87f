/*
 * Supplies fixed word tables for a county-highway name pre-qualifier, overriding
 * AbstractNamePreQualifier. The canonical form is the two words COUNTY HIGHWAY, and spelling
 * variants are grouped by token count from one to four. Every getter builds a new array on each
 * call, so a caller that changes a returned array does not affect later reads.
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
    public class NamePreQualifierCountyHighway : AbstractNamePreQualifier
    {
        #region Properties

        /// <summary>
        /// Always false for this qualifier, whatever arguments were given to the two-argument
        /// constructor.
        /// </summary>
        public override bool CanBeStateSpecific
        {
            get 
            {             
                return false;
            }
        }

        /// <summary>
        /// Null rather than empty, because there is no one-word official form, so a reader must
        /// check for null before indexing.
        /// </summary>
        public override string[] OfficialAbbrvSingle
        {
            get 
            {
                return null;
            }
        }


        public override string[] OfficialAbbrvDouble
        {
            get
            {

                // Same two words as OfficialAbbrv, because the canonical form is itself two tokens
                // long; the triple slot is null.
                return new string[] { "COUNTY", "HIGHWAY" };
            }
        }

        public override string[] OfficialAbbrv
        {
            get 
            {
                return new string[] { "COUNTY", "HIGHWAY" };
            }
        }

        public override string[]  OfficialAbbrvTriple
        {
            get 
            {
                return null;
            }
        }

        public override string[][] UniGrams
        {
            get
            {
                // Each inner array is one variant whose length matches its group; here every
                // variant is a single fused token such as CNTYHWY.
                return new string[][] { new string[] { "CHWY" }, new string[] { "CNHWY" }, new string[] { "CNTHWY" }, new string[] { "CNTYHWY" } };
            }
        }

        public override string[][] BiGrams
        {
            get
            {
                // Pairs a county spelling with HWY or HIGHWAY; the final entry is identical to the
                // canonical form.
                return new string[][] { new string[] { "C", "HWY" },  new string[] { "CO", "HWY" } , new string[] { "CNT", "HWY" } , new string[] { "CNTY", "HWY" } , new string[] { "COUNTY", "HWY" }
                    ,new string[] { "CO", "HIGHWAY" },  new string[] { "CNT", "HIGHWAY" } , new string[] { "CNTY", "HIGHWAY" } , new string[] { "COUNTY", "HIGHWAY" }
                };
            }
        }

        public override string[][] TriGrams
        {
            get
            {
                // HIGHWAY split into HIGH and WAY after each of the five county spellings gives
                // five three-token variants.
                return new string[][] { new string[] { "C", "HIGH", "WAY" },  new string[] { "CO", "HIGH", "WAY" } , new string[] { "CNT", "HIGH", "WAY" }  , new string[] { "CNTY", "HIGH", "WAY" } , new string[] { "COUNTY", "HIGH", "WAY" }  };
            }
        }

        public override string[][] QuadGrams
        {
            get
            {
                // Empty array, not null, unlike the unused official slots: no four-token spelling
                // is listed.
                return new string[][] { };
            }
        }
        #endregion

        #region Constructors

        public NamePreQualifierCountyHighway()
        {

        }

        /// <summary>
        /// Hands both arguments to the base constructor unchanged; the parameterless constructor
        /// relies on the base class's parameterless constructor instead.
        /// </summary>
        public NamePreQualifierCountyHighway(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
           
        }

        #endregion


    }
}
