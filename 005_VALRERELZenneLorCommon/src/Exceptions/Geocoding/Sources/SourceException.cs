using System;

namespace VALREREL.ZenneLor.Common.Exceptions.Geocoding.Sources
{
    /// <summary>
    /// A reference source failed to run its query.
    /// </summary>
    [Serializable]
    public class SourceException : Exception
    {
        public SourceException(string message)
            : base(message)
        {
        }
    }
}
