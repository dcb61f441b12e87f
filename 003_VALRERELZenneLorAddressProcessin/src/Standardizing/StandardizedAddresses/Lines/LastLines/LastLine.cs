/*
 * Holds the city, state and ZIP+4 parts of an address's last line as three separate settable
 * references. The constructor assigns none of them, so each stays null until set, and nothing
 * checks that the three agree with one another.
 */
namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines
{
    /// <summary>
    /// Summary description for LastLine.
    /// </summary>
    public class LastLine
    {
        #region Properties

        public City City
        {
            get { return _City; }
            set { _City = value; }
        }
        private City _City;

        public State State
        {
            get { return _State; }
            set { _State = value; }
        }
        private State _State;

        public ZipCodePlus4 ZIPCodePlus4
        {
            get { return _ZIPCodePlus4; }
            set { _ZIPCodePlus4 = value; }
        }
        private ZipCodePlus4 _ZIPCodePlus4;

        #endregion

        #region Public Methods

        public LastLine()
        {
        }
        #endregion
    }
}
