/*
 * Puts a street address into the USPS style used here: pre-qualifier, pre-type, pre-article,
 * post-article and post-qualifier are folded into StreetName in that order, joined by single
 * spaces, and then emptied. The address is also tagged with the USPS format type set in the
 * constructor. One overload does this on a clone and returns it, leaving its argument alone; the
 * other rewrites the given object in place. Both hold their own copy of the same steps, so any
 * rule change must be made in both.
 */
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardization.Implementations.USPSPublication28
{
    public class USPSPublication28AddressStandardizer : AbstractAddressStandardizer
    {        
        public USPSPublication28AddressStandardizer()
        {
            this.AddressFormatType = AddressFormatType.USPS;
        }

        /// <summary>
        /// Overrides the base clone-then-delegate version with its own copy of the steps; only the
        /// clone is tagged and rewritten.
        /// </summary>
        public override StreetAddress StandardizeStreetAddress(StreetAddress streetAddress)
        {

            StreetAddress ret = streetAddress.Clone();

            ret.AddressFormatType = base.AddressFormatType;

            // USPS doesn't want the prequalifier
            string s = "";


            // Example: PreQualifier OLD, PreType AVE, StreetName MAIN and PostQualifier EXT give
            // StreetName "OLD AVE MAIN EXT", with those four parts set to empty; a null or empty
            // part adds neither text nor a space.
            if (!string.IsNullOrEmpty(ret.PreQualifier))
            {
                s += streetAddress.PreQualifier;
                ret.PreQualifier = "";
            }

            if (!string.IsNullOrEmpty(ret.PreType))
            {
                if (!string.IsNullOrEmpty(s))
                {
                    s += " ";
                }
                s += ret.PreType;
                ret.PreType = "";
            }

            if (!string.IsNullOrEmpty(ret.PreArticle))
            {
                if (!string.IsNullOrEmpty(s))
                {
                    s += " ";
                }
                s += ret.PreArticle;
                ret.PreArticle = "";
            }

            // The separator is added only when something precedes the street name, so an address
            // with no prefixes keeps its name without a leading space.
            if (!string.IsNullOrEmpty(s))
            {
                s += " ";
            }
            // A null StreetName concatenates as nothing.
            s += ret.StreetName;

            if (!string.IsNullOrEmpty(ret.PostArticle))
            {
                if (!string.IsNullOrEmpty(s))
                {
                    s += " ";
                }
                s += ret.PostArticle;
                ret.PostArticle = "";
            }

            if (!string.IsNullOrEmpty(ret.PostQualifier))
            {
                if (!string.IsNullOrEmpty(s))
                {
                    s += " ";
                }
                s += ret.PostQualifier;
                ret.PostQualifier = "";

            }


            ret.StreetName = s;

         
            return ret;

        }


        /// <summary>
        /// Mutates the caller's object. The prefix and suffix fields are emptied once their text is
        /// in StreetName, so a second run leaves the address as it was.
        /// </summary>
        public override void StandardizeStreetAddress(IStreetAddressBase output)
        {
            output.AddressFormatType = base.AddressFormatType;

            // USPS doesn't want the prequalifier
            string s = "";


            if (!string.IsNullOrEmpty(output.PreQualifier))
            {
                s += output.PreQualifier;
                output.PreQualifier = "";
            }

            if (!string.IsNullOrEmpty(output.PreType))
            {
                if (!string.IsNullOrEmpty(s))
                {
                    s += " ";
                }
                s += output.PreType;
                output.PreType = "";
            }

            if (!string.IsNullOrEmpty(output.PreArticle))
            {
                if (!string.IsNullOrEmpty(s))
                {
                    s += " ";
                }
                s += output.PreArticle;
                output.PreArticle = "";
            }

            if (!string.IsNullOrEmpty(s))
            {
                s += " ";
            }
            s += output.StreetName;

            if (!string.IsNullOrEmpty(output.PostArticle))
            {
                if (!string.IsNullOrEmpty(s))
                {
                    s += " ";
                }
                s += output.PostArticle;
                output.PostArticle = "";
            }

            if (!string.IsNullOrEmpty(output.PostQualifier))
            {
                if (!string.IsNullOrEmpty(s))
                {
                    s += " ";
                }
                s += output.PostQualifier;
                output.PostQualifier = "";

            }


            output.StreetName = s;

        }

        
    }
}
