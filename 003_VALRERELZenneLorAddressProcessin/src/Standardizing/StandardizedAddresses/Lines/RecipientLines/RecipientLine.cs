namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.RecipientLines
{
    /// <summary>
    /// The recipient line: the person or firm the mail is for.
    /// </summary>
    public class RecipientLine
    {
        #region Properties

        private Recipient _Recipient;
        public Recipient Recipient
        {
            get { return _Recipient; }
            set { _Recipient = value; }
        }

        #endregion

        /// <summary>
        /// Leaves Recipient null for callers that assign it later.
        /// </summary>
        public RecipientLine()
        {
        }

        public RecipientLine(string completeRecipientLine)
        {
            Recipient = new Recipient(completeRecipientLine);
        }
    }
}
