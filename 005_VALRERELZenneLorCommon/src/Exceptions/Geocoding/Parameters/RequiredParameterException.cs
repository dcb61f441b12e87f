using System;

namespace VALREREL.ZenneLor.Common.Exceptions.Geocoding.Parameters
{
    /// <summary>
    /// An address lacks a part that a reference source needs to query.
    /// </summary>
    [Serializable]
    public class RequiredParameterException : Exception
    {
        public RequiredParameterException(string message)
            : base(message)
        {
        }
    }
}
