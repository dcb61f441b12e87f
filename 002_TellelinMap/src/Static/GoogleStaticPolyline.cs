namespace Tellelin.Map.Static
{
	#region using

	using System;
	using System.Xml;
	using System.Xml.Serialization;
	using System.Xml.Schema;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Resources;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using Tellelin.Map;
	using Tellelin.Map.Accessories;
	using Tellelin.Map.Json;
	using Tellelin.Map.Json.Converters;

	#endregion

	/// <summary>
	/// Represents an the Google Polyline Overlay
	/// </summary>
	[Serializable()]
	[PersistChildren(false)]
	[ParseChildren(true)]
	public class GoogleStaticPolyline : GoogleStaticOverlay
	{
		/// <summary>
		/// The defaults are a 2-pixel, fully opaque blue line.
		/// </summary>
		private int intWidth = 2;
		private Color colColor = Color.Blue;
		private List<GoogleLatLng> lstPoints = new List<GoogleLatLng>();

		/// <summary>
		/// Gets and sets the Width of the line in pixels
		/// </summary>
		[PersistenceMode(PersistenceMode.Attribute)]
		public int Width
		{
			get
			{
				return intWidth;
			}
			set
			{
				// Widths below 1 become 1. There is no upper bound.
				if (value < 1)
					value = 1;

				intWidth = value;
			}
		}

		/// <summary>
		/// Gets and sets the color of the Polyline
		/// </summary>
		[PersistenceMode(PersistenceMode.Attribute)]
		public Color LineColor
		{
			get
			{
				return colColor;
			}
			set
			{
				// Only the RGB part of the value is used and the current alpha is kept, so Opacity
				// survives a color change.
				colColor = Color.FromArgb(colColor.A, value);
			}
		}

		/// <summary>
		/// Gets and sets the points of the polyline
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public List<GoogleLatLng> Points
		{
			get
			{
				return lstPoints;
			}
			set
			{
				lstPoints = value;
			}
		}

		/// <summary>
		/// Gets and sets the opacity of the line color
		/// </summary>
		[PersistenceMode(PersistenceMode.Attribute)]
		public float Opacity
		{
			get
			{
				// Alpha runs from 0 to 255, which maps to 0.0 to 1.0. For example, 128 gives about
				// 0.502.
				return colColor.A / 255f;
			}
			set
			{
				if (value < 0.0)
					value = 0;

				if (value > 1)
					value = 1;

				// Opacity is clamped to 0 to 1, then truncated to a byte, keeping the RGB part:
				// 0.5 gives alpha 127.
				colColor = Color.FromArgb((byte)(value * 255), colColor);
			}
		}

		/// <summary>
		/// Gets the part of the polyline between the specified points
		/// </summary>
		/// <param name="startPoint"></param>
		/// <param name="endPoint"></param>
		/// <returns></returns>
		public GoogleStaticPolyline GetSegment(GoogleLatLng startPoint, GoogleLatLng endPoint)
		{
			GoogleStaticPolyline line = new GoogleStaticPolyline();
			line.colColor = colColor;
			line.Opacity = Opacity;
			line.intWidth = intWidth;

			// The first occurrence of each endpoint is used. The segment includes both ends:
			// points [a, b, c, d] from b to c give [b, c]. If the end comes before the start, the
			// count is clamped to 0 and the segment is empty.
			int indexStart = this.Points.IndexOf(this.Points.Find(delegate(GoogleLatLng ll)
			{
				return ll.Equals(startPoint);
			}));
			int indexEnd = this.Points.IndexOf(this.Points.Find(delegate(GoogleLatLng ll)
			{
				return ll.Equals(endPoint);
			}));
			// If either endpoint is missing, the result is an empty line that still carries this
			// line's style.
			if (indexStart > -1 && indexEnd > -1)
				line.Points = this.Points.GetRange(indexStart, Math.Max(0, indexEnd - indexStart + 1));
			else
				line.Points = new List<GoogleLatLng>();

			return line;
		}

		public override string RenderString()
		{
			// A line without points renders nothing.
			if (lstPoints.Count == 0)
				return String.Empty;

			List<string> points = lstPoints.ConvertAll<string>(delegate(GoogleLatLng point)
			{
				return point.ToString("C");
			});
			string coords = String.Join("|", points.ToArray());

			// The output is the color with alpha, then the weight, then the points in "C" format
			// joined by "|".
			return String.Format("rgba:{0},weight:{1}|{2}", MapUtils.ColorToHex(colColor, true), intWidth, coords);
		}

		#region Serialization

		public override void ReadXml(XmlReader reader)
		{
			while (!reader.EOF)
			{
				// Only direct children of the polyline element are read. The reader must start on
				// that element.
				if (reader.IsStartElement() && reader.Depth == 1)
				{
					switch (reader.Name)
					{
						case "ID":
							ID = reader.ReadElementContentAsString();
							break;
						case "Width":
							intWidth = reader.ReadElementContentAsInt();
							break;
						case "Color":
							// Color is stored as a ToArgb integer, so alpha and RGB round-trip
							// together.
							colColor = Color.FromArgb(reader.ReadElementContentAsInt());
							break;
						case "Points":
							XmlReader pointReader = reader.ReadSubtree();
							while (!pointReader.EOF)
							{
								if (pointReader.IsStartElement() && pointReader.Depth == 1)
								{
									if (!String.IsNullOrEmpty(pointReader["Type"]))
									{
										Type type = Type.GetType(pointReader["Type"]);
										// Points are appended to the existing list, not replacing
										// it. A point without a usable GoogleLatLng Type is
										// skipped.
										if (type != null && typeof(GoogleLatLng).IsAssignableFrom(type))
											lstPoints.Add((GoogleLatLng)new XmlSerializer(type).Deserialize(pointReader.ReadSubtree()));
										else
											pointReader.Read();
									}
									else
										pointReader.Read();
								}
								else
									pointReader.Read();
							}
							break;
						default:
							reader.Read();
							break;
					}
				}
				else
					reader.Read();
			}

			reader.Close();
			return;
		}

		public override void WriteXml(XmlWriter writer)
		{
			// The Type attribute carries the assembly-qualified name so readers can look up the
			// concrete type.
			writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);

			writer.WriteElementString("ID", ID);
			writer.WriteStartElement("Color");
			writer.WriteValue(colColor.ToArgb());
			writer.WriteEndElement();

			writer.WriteStartElement("Width");
			writer.WriteValue(intWidth);
			writer.WriteEndElement();

			// The Points element is omitted when there are no points. Reading then leaves the list
			// as it was.
			if (lstPoints.Count > 0)
			{
				writer.WriteStartElement("Points");
				foreach (GoogleLatLng ll in lstPoints)
				{
					new XmlSerializer(typeof(GoogleLatLng)).Serialize(writer, ll);
				}
				writer.WriteEndElement();
			}
		}

		#endregion

		#region Casting

		/// <summary>
		/// Explicit cast operator from GooglePolyline to GoogleStaticPolyline
		/// </summary>
		/// <param name="Line"></param>
		/// <returns></returns>
		public static explicit operator GoogleStaticPolyline(GooglePolyline Line)
		{
			GoogleStaticPolyline gsp = new GoogleStaticPolyline();
			gsp.ID = Line.ID;
			// Color and opacity are applied separately. Each setter keeps the other's part, so
			// their order does not matter.
			gsp.LineColor = Line.Color;
			gsp.Opacity = (float)Line.Opacity;
			gsp.Points = Line.Points;
			// The Width setter raises values below 1 to 1.
			gsp.Width = Line.Width;

			return gsp;
		}

		#endregion
	}
}
