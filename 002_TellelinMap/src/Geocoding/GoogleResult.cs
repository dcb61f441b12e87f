/*
 * Holds the outcome of a geocoding or directions request: a status, the found locations, optional
 * directions and the request type. Each constructor records the request type first, then fills the
 * rest from explicit values, an error message, or the XML nodes of a response.
 */
using System.Collections.Generic;
using System.Xml;
using System;
using Tellelin.Map.Accessories;

namespace Tellelin.Map.Geocoding
{
	[Serializable()]
	public class GoogleResult
	{
		GeocodeStatus staStatus;

		readonly List<Location> lstLoc=new List<Location>();
        RequestType reqType;
		GoogleDirections gdDirections;
        internal GoogleResult(RequestType request)
        {
            reqType = request;
        }
		internal GoogleResult(IEnumerable<Location> Locations, GeocodeStatus Status, RequestType request):this(request)
		{
			// Copies the sequence into a new list, so later changes to the caller's collection do
			// not reach this result.
			lstLoc=new List<Location>(Locations);
			staStatus=Status;
		}
        internal GoogleResult(IEnumerable<Location> Locations, GoogleDirections Directions, GeocodeStatus Status, RequestType Request)
            : this(Locations, Status, Request)
        {
            gdDirections = Directions;
        }
		internal GoogleResult(string Error, GeocodeStatus Status, RequestType request) : this(request)
		{
			// An error is carried as a single Location built from the message, alongside the given
			// status.
			Location l = new Location(Error);
			lstLoc.Add(l);
			staStatus=Status;
		}
        internal GoogleResult(XmlNodeList Nodes, RequestType request)
            : this(request)
        {
            // Placemark nodes become locations and a Status node sets the status from its code
            // child; other node names are ignored, and the status keeps its default if no Status
            // node appears.
            foreach (XmlNode node in Nodes)
            {
                try
                {
                    if (node.Name == "Placemark")
                    {
                        lstLoc.Add(new Location(node));
                    }
                    else if (node.Name == "Status")
                    {
                        staStatus = (GeocodeStatus)int.Parse(MapUtils.GetNode(node.ChildNodes, "code").InnerText);
                    }
                }
                catch (Exception ex)
                {
                    // A node that fails to parse adds a Location holding the exception message
                    // instead of aborting, so errors show up among the locations.
                    lstLoc.Add(new Location(ex.Message));
                }
            }
        }
		public GeocodeStatus Status
		{
			get { return this.staStatus;}
		}
		public List<Location> Locations
		{
			get { return this.lstLoc;}
		}
        public GoogleDirections Directions
        {
            get { return gdDirections; }
        }
        public RequestType Request
        {
            get { return this.reqType; }
        }
	}
}
