/*
 * Abstract base for map types that render themselves into client script. The ID is stored with
 * protected characters removed by MapUtils and is returned with them restored. Subclasses supply
 * Name, ClientSideID and RenderString, and IsCustomMapType tells built-in types from the rest by
 * their exact runtime type.
 */
using System;
using System.Web.UI;
using Tellelin.Map;
using Tellelin.Map.Accessories;

namespace Tellelin.Map.CustomMaps {
	[System.Serializable]
	public abstract class GoogleMapType {

		/// <summary>
		/// Starts empty, so an unset ID passes an empty string to
		/// MapUtils.ReturnProtectedCharacters.
		/// </summary>
		private string strID = string.Empty;

		protected GoogleMapType() {
		}

		#region "Properties"
		[PersistenceMode(PersistenceMode.Attribute)]
		public virtual string ID {
			get { return MapUtils.ReturnProtectedCharacters(strID); }
			set { strID = MapUtils.RemoveProtectedCharacters(value); }
		}

		[PersistenceMode(PersistenceMode.Attribute)]
		public abstract string Name {
			get;
			set;
		}
		#endregion
		#region "Methods"
		/// <summary>
		/// Only the eleven built-in types listed count as not custom; any other subclass, even one
		/// derived from them, returns true. A null argument throws.
		/// </summary>
		public static bool IsCustomMapType(GoogleMapType mapType) {
			Type mapTypeType = mapType.GetType();
			if (mapTypeType == typeof(GoogleNormalMap) ||
				mapTypeType == typeof(GoogleSatelliteMap) ||
				mapTypeType == typeof(GoogleHybridMap) ||
				mapTypeType == typeof(GoogleTerrainMap) ||
				mapTypeType == typeof(Google3DMap) ||
				mapTypeType == typeof(GoogleMarsElevationMap) ||
				mapTypeType == typeof(GoogleMarsInfraredMap) ||
				mapTypeType == typeof(GoogleMarsVisibleMap) ||
				mapTypeType == typeof(GoogleMoonElevationMap) ||
				mapTypeType == typeof(GoogleMoonVisibleMap) ||
				mapTypeType == typeof(GoogleSkyMap)) {
				return false;
			}
			return true;
		}
		#endregion

		public abstract string ClientSideID(GoogleMap Map);
		public abstract string RenderString(GoogleMap Map);

	}
}
