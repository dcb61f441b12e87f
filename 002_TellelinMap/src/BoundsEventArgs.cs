/*
 * Carries a bounds rectangle along with the map, centre and command builder held by the base event
 * arguments. The shorter constructor takes the centre from the bounds' own Center.
 */
using System.Text;

namespace Tellelin.Map
{
    public class BoundsEventArgs : CoordinatesEventArgs
    {
        public GoogleBounds Bounds
        {
            get
            {
                return gbBounds;
            }
        }

        private GoogleBounds gbBounds;

        public BoundsEventArgs(GoogleMap map, GoogleBounds bounds, GoogleLatLng center, StringBuilder mapCommand) : base(map, center, mapCommand)
        {
            gbBounds = bounds;
        }
        public BoundsEventArgs(GoogleMap map, GoogleBounds bounds, StringBuilder mapCommand) : this(map, bounds, bounds.Center, mapCommand)
        {
        }
    }
}
