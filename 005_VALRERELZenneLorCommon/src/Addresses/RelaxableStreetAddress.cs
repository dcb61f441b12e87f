using System;
using System.Collections.Generic;

namespace VALREREL.ZenneLor.Common.Addresses
{
    /// <summary>
    /// A street address that a match was made with, together with the parts that were relaxed
    /// (left out of the match) to find it, and the name, phone and id of the matched record.
    /// </summary>
    [Serializable]
    public class RelaxableStreetAddress : StreetAddress
    {
        #region Properties

        /// <summary>
        /// The parts left out of the match, in the order they were relaxed; empty when none was.
        /// </summary>
        public List<AddressComponents> RelaxedAttributes { get; set; }

        public string Name { get; set; }
        public string Phone { get; set; }
        public string Id { get; set; }

        #endregion

        #region Constructors

        public RelaxableStreetAddress()
        {
            RelaxedAttributes = new List<AddressComponents>();
        }

        /// <summary>
        /// A relaxable copy of streetAddress with nothing relaxed yet; null gives null.
        /// </summary>
        public static RelaxableStreetAddress FromStreetAddress(StreetAddress streetAddress)
        {
            RelaxableStreetAddress ret = null;
            if (streetAddress != null)
            {
                ret = new RelaxableStreetAddress();
                ret.CopyFrom(streetAddress);
            }
            return ret;
        }

        #endregion

        #region Copying

        /// <summary>
        /// A full copy; the list of relaxed parts is a list of its own.
        /// </summary>
        public override StreetAddress Clone()
        {
            RelaxableStreetAddress ret = (RelaxableStreetAddress)base.Clone();
            if (RelaxedAttributes != null)
            {
                ret.RelaxedAttributes = new List<AddressComponents>(RelaxedAttributes);
            }
            return ret;
        }

        #endregion
    }
}
