/*
 * A MatchableAddressComponent carrying a directional's primary name and official abbreviation. The
 * one-argument constructor uses the name as its own abbreviation, and the parameterless one leaves
 * both for the caller to set.
 */
using VALREREL.ZenneLor.Common.TemplateObjects.SingleValueObjects;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.MatchableAddressComponents;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.Directionals
{
    public class Directional : MatchableAddressComponent
    {

        public Directional()
        {

        }

        public Directional(string primaryName)
        {

            this.PrimaryName = primaryName;
            this.OfficialAbbreviation = primaryName;

        }

        public Directional(string primaryName, string officialAbbreviation)
        {

            this.PrimaryName = primaryName;
            this.OfficialAbbreviation = officialAbbreviation;
        }
    }
}
