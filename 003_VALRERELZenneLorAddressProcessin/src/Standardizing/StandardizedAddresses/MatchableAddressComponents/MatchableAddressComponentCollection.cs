/*
 * Keeps an ArrayList of MatchableAddressComponent objects under a string type label and finds
 * which one matches a value. hasMatch is just a null check on GetMatch, so both scan the whole
 * list.
 */
namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.MatchableAddressComponents
{
    using System.Collections;

    public class MatchableAddressComponentCollection
    {
        private string _Type;
        private ArrayList _ComponentList;

        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public ArrayList ComponentList
        {
            // The setter accepts any ArrayList, including null or one holding other types, which
            // GetMatch would then fail on.
            get { return _ComponentList; }
            set { _ComponentList = value; }
        }

        public MatchableAddressComponentCollection()
        {
            ComponentList = new ArrayList();
        }

        public void addMatchableAddressComponent(MatchableAddressComponent matchableAddressComponent)
        {
            _ComponentList.Add(matchableAddressComponent);
        }

        public bool hasMatch(string value)
        {
            return GetMatch(value) != null;
        }

        /// <summary>
        /// Every element is checked and a later match replaces an earlier one, so if entries A and
        /// B both match "ST", B is returned; an empty list returns null.
        /// </summary>
        public MatchableAddressComponent GetMatch(string value)
        {
            MatchableAddressComponent retValue = null;

            IEnumerator enumerator = ComponentList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                // An element of any other type makes this cast throw InvalidCastException.
                MatchableAddressComponent matchableAddressComponent = (MatchableAddressComponent)enumerator.Current;

                if (matchableAddressComponent.HasMatch(value))
                {
                    retValue = matchableAddressComponent;
                }
            }

            return retValue;
        }
    }
}
