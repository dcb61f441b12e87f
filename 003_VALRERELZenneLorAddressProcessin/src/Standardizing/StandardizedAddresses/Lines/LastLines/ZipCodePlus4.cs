/*
 * Pairs a ZIP code with an optional Plus4 part and formats the two as one hyphenated string.
 */
namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines
{
    public class ZipCodePlus4
    {
        #region Properties
        private ZipCode _ZIPCode;
        public ZipCode ZIPCode
        {
            get { return _ZIPCode; }
            set { _ZIPCode = value; }
        }
        private Plus4 _Plus4;
        public Plus4 Plus4
        {
            get { return _Plus4; }
            set { _Plus4 = value; }
        }
        /// <summary>
        /// Returns null when no ZIPCode is set, even if Plus4 is. Otherwise it returns the ZIP
        /// value, with "-" and the Plus4 value appended when Plus4 exists, so "12345" and "6789"
        /// give "12345-6789".
        /// </summary>
        public string ZipCodePlus4String
        {
            get
            {
                string ret = null;
                if (ZIPCode != null)
                {
                    ret = ZIPCode.Value;
                    if (Plus4 != null)
                    {
                        ret += "-";
                        ret += Plus4.Value;
                    }
                }
                return ret;
            }
        }
        #endregion

    }
}
