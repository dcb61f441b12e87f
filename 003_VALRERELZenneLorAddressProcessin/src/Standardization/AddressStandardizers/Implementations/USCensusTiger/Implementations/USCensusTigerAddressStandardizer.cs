using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardization.AddressStandardizers.Implementations.USCensusTiger.Implementations
{
    /// <summary>
    /// Writes an address the way US Census TIGER/Line names a street: pre-type, pre-qualifier and
    /// suffix qualifier keep fields of their own (TIGER's PRETYPABRV, PREQUALABR, SUFQUALABR),
    /// while articles, which TIGER has no field for, become part of the name: "CAMINO" + "DE LOS"
    /// + "ROBLES" gives PreType "CAMINO" and StreetName "DE LOS ROBLES".
    /// </summary>
    public class USCensusTigerAddressStandardizer : AbstractAddressStandardizer
    {
        public USCensusTigerAddressStandardizer()
        {
            this.AddressFormatType = AddressFormatType.USCensusTiger;
        }

        /// <summary>
        /// Changes the given object directly.
        /// </summary>
        public override void StandardizeStreetAddress(IStreetAddressBase output)
        {
            output.AddressFormatType = base.AddressFormatType;

            string s = output.StreetName;

            if (!string.IsNullOrEmpty(output.PreArticle))
            {
                s = Join(output.PreArticle, s);
                output.PreArticle = "";
            }

            if (!string.IsNullOrEmpty(output.PostArticle))
            {
                s = Join(s, output.PostArticle);
                output.PostArticle = "";
            }

            output.StreetName = s;
        }

        /// <summary>
        /// The two parts with one blank between them, or the one that is not empty.
        /// </summary>
        private static string Join(string first, string second)
        {
            if (string.IsNullOrEmpty(first))
            {
                return second;
            }
            if (string.IsNullOrEmpty(second))
            {
                return first;
            }
            return first + " " + second;
        }
    }
}
