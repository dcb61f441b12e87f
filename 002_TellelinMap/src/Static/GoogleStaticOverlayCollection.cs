namespace Tellelin.Map.Static
{
	#region using

	using System;
	using System.Xml.Serialization;
	using System.Xml.Schema;
	using System.Collections.Generic;
	using System.Drawing.Design;
	using System.Collections.ObjectModel;
	using System.Resources;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;

	using Tellelin.Map;
	using Tellelin.Map.Accessories;
	using Tellelin.Map.Json;
	using Tellelin.Map.Json.Converters;
	using System.Web.UI.Design;

	#endregion

	/// <summary>
	/// Specialized Collection for GoogleStaticOverlays
	/// </summary>
	[Serializable()]
	[PersistChildren(false)]
	[ParseChildren(typeof(GoogleStaticOverlay))]
	public class GoogleStaticOverlayCollection : Collection<GoogleStaticOverlay>
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public GoogleStaticOverlayCollection()
		{
		}

		/// <summary>
		/// Constructor which initializes the collection with the specified sequence
		/// </summary>
		/// <param name="overlays">Sequence of overlays to initialize collection with</param>
		public GoogleStaticOverlayCollection(IEnumerable<GoogleStaticOverlay> overlays)
		{
			// AddRange skips the duplicate check that Add performs.
			AddRange(overlays);
		}

		/// <summary>
		/// Constructor which initializes the collection from an existing one
		/// </summary>
		/// <param name="Overlays">Sequence of overlays to initialize collection with</param>
		public GoogleStaticOverlayCollection(GoogleOverlayCollection Overlays)
		{
			// GoogleOverlayCollection is assigned to List<GoogleOverlay> here.
			List<GoogleOverlay> list = Overlays;
			List<GoogleStaticOverlay> newlist = list.ConvertAll<GoogleStaticOverlay>(delegate(GoogleOverlay ov)
			{
				// Markers and polylines use their explicit casts, and polygons go through the
				// polyline cast. Any other overlay maps to null.
				if (ov is GoogleMarker)
					return (GoogleStaticMarker)((GoogleMarker)ov);
				else if (ov is GooglePolygon || ov is GooglePolyline)
					return (GoogleStaticPolyline)((GooglePolyline)ov);
				else
					return null;
			});
			// Nulls are dropped, so unsupported overlay types vanish silently instead of failing.
			newlist.RemoveAll(delegate(GoogleStaticOverlay ov)
			{
				return ov == null;
			});
			AddRange(newlist);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Access the items in the list by index
		/// </summary>
		/// <param name="Index"></param>
		/// <returns></returns>
		public new GoogleStaticOverlay this[int Index]
		{
			get
			{
				// Only the upper bound is checked here. A negative index is left to Items to
				// reject.
				if (Index > Items.Count - 1)
					throw new ArgumentOutOfRangeException("Index", "Index outside the range of the collection");

				return Items[Index];
			}

			set
			{
				if (Index > Items.Count - 1)
					throw new ArgumentOutOfRangeException("Index", "Index outside the range of the collection");

				Items[Index] = value;
			}
		}

		#endregion

		#region methods

		/// <summary>
		/// Adds an overlay to the collection
		/// </summary>
		/// <param name="Overlay"></param>
		public new void Add(GoogleStaticOverlay Overlay)
		{
			// A duplicate is judged by the overlay's Equals. A match throws instead of being
			// ignored.
			if (Exists(Overlay))
				throw new ArgumentException("Collection cannot contain two overlays with the same ID.", "Overlay");

			Items.Add(Overlay);
		}

		/// <summary>
		/// Adds a range of overlays do the collection
		/// </summary>
		/// <param name="Overlays"></param>
		public void AddRange(IEnumerable<GoogleStaticOverlay> Overlays)
		{
			// Items are added without calling Exists, so duplicates can enter through this path.
			foreach (GoogleStaticOverlay ov in Overlays)
				Items.Add(ov);
		}

		/// <summary>
		/// Checks if the overlay already exists in the collection
		/// </summary>
		/// <param name="Overlay"></param>
		/// <returns></returns>
		public bool Exists(GoogleStaticOverlay Overlay)
		{
			foreach (GoogleStaticOverlay ov in Items)
			{
				if (ov.Equals(Overlay))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Finds the specified overlay in the collection
		/// </summary>
		/// <param name="Match"></param>
		/// <returns></returns>
		public GoogleStaticOverlay Find(Predicate<GoogleStaticOverlay> Match)
		{
			foreach (GoogleStaticOverlay ov in Items)
			{
				if (Match(ov))
					return ov;
			}
			return null;
		}

		/// <summary>
		/// Finds all matching overlays in the collection
		/// </summary>
		/// <param name="Match"></param>
		/// <returns></returns>
		public List<GoogleStaticOverlay> FindAll(Predicate<GoogleStaticOverlay> Match)
		{
			List<GoogleStaticOverlay> results = new List<GoogleStaticOverlay>();
			foreach (GoogleStaticOverlay ov in Items)
			{
				if (Match(ov))
					results.Add(ov);
			}

			return results;
		}

        /// <summary>
        /// Finds all overlays of the specied type in the collection
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public List<T> FindAllByType<T>() where T : GoogleStaticOverlay
        {
            List<T> results = new List<T>();
            foreach (GoogleStaticOverlay ov in Items)
            {
                if (ov is T)
                    results.Add((T)ov);
            }
            return results;
        }

		/// <summary>
		/// Converts each element to another type
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="converter"></param>
		/// <returns></returns>
		public List<T> ConvertAll<T>(Converter<GoogleStaticOverlay, T> converter)
		{
			List<T> results = new List<T>();
			foreach (GoogleStaticOverlay ov in Items)
				results.Add(converter(ov));

			return results;
		}

		/// <summary>
		/// Runs the specified anonymous method for each object in the collection
		/// </summary>
		/// <param name="action"></param>
		public void ForEach(Action<GoogleStaticOverlay> action)
		{
			foreach (GoogleStaticOverlay ov in Items)
			{
				action(ov);
			}
		}

		/// <summary>
		/// Removes elements in the collection
		/// </summary>
		/// <param name="Match"></param>
		public new void Remove(Predicate<GoogleStaticOverlay> Match)
		{
			// Matches are collected first because removing entries while enumerating Items would
			// break the enumeration.
			List<GoogleStaticOverlay> items = FindAll(Match);
			foreach (GoogleStaticOverlay ov in items)
				base.Remove(ov);

			items = null;
		}

		/// <summary>
		/// Gets the Uri string of the overlays
		/// </summary>
		/// <returns></returns>
		internal string RenderString()
		{
			// Markers are joined with "|". Each polyline is then appended as "&path=...". For
			// example, markers A and B with line L give "A|B&path=L", and this whole string fills
			// the markers parameter of the URL.
			List<GoogleStaticMarker> markers = FindAllByType<GoogleStaticMarker>();
			List<GoogleStaticPolyline> polylines = FindAllByType<GoogleStaticPolyline>();

			List<string> list = new List<string>();
			markers.ForEach(delegate(GoogleStaticMarker marker)
			{
				list.Add(marker.RenderString());
			});
			string str = String.Join("|", list.ToArray());

			list.Clear();
			polylines.ForEach(delegate(GoogleStaticPolyline line)
			{
				list.Add("&path=" + line.RenderString());
			});
			str += String.Join("", list.ToArray());

			return str;
		}

		#endregion
	}
}
