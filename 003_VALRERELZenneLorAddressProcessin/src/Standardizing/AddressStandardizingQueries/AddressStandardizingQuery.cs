/*
 * Wraps one street-address string as the input to address standardizing, and lets callers copy it
 * through ICloneable or through a typed Clone.
 */
using System;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.AddressStandardizingQueries
{
    public class AddressStandardizingQuery : ICloneable
    {
        string _StreetAddress;
        
        public string StreetAddress
        {
            get {return _StreetAddress;}
            set {_StreetAddress = value;}
        }

        public AddressStandardizingQuery(string streetAddress)
        {
            StreetAddress = streetAddress;
        }
   
        #region Clone

        /// <summary>
        /// Forwards to the virtual typed Clone, so an override in a subclass also serves callers
        /// that hold only an ICloneable.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.Clone();
        }

        public virtual AddressStandardizingQuery Clone()
        {
            return (AddressStandardizingQuery)this.MemberwiseClone();
        }
        #endregion Clone
    }


}
