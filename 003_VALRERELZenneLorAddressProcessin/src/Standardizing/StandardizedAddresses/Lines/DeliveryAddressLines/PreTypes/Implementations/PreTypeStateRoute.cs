/*
 * Describes the street pre-type "STATE ROUTE" as a multi-token component that may be state
 * specific. It sets "RT" as the official abbreviation and "STATE ROUTE" as the two-token form. It
 * then fills one- and two-token spelling lists and calls SetNGrams last; no three- or four-token
 * lists are assigned here.
 */
namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

    public class PreTypeStateRoute : MultiTokenMatchedComponent
    {
        public PreTypeStateRoute()
            : this(false, null)
        {
        }

        public PreTypeStateRoute(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = true;
            Name = "STATE ROUTE";
            OfficialFullName = "STATE ROUTE";

            OfficialAbbrv = new string[] { "RT" };
            // Both properties refer to the same array instance, so OfficialAbbreviation resolves
            // to "RT".
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];
            OfficialAbbrvDouble = new string[] { "STATE", "ROUTE" };

            UniGrams = new System.Collections.Generic.List<string[]>();
            UniGrams.Add(new string[] { "RT" });
            UniGrams.Add(new string[] { "RTE" });
            UniGrams.Add(new string[] { "ROUTE" });
            UniGrams.Add(new string[] { "SRTE" });

            BiGrams = new System.Collections.Generic.List<string[]>();
            // "ST" appears only paired with a route word here, so "ST RTE" matches as a two-token
            // form.
            BiGrams.Add(new string[] { "ST", "RT" });
            BiGrams.Add(new string[] { "ST", "RTE" });
            BiGrams.Add(new string[] { "ST", "ROUTE" });
            BiGrams.Add(new string[] { "STATE", "RT" });
            BiGrams.Add(new string[] { "STATE", "RTE" });
            BiGrams.Add(new string[] { "STATE", "ROUTE" });

            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
