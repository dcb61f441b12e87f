/*
 * Maps GoogleMarkerOptions to and from the dictionary form that JavaScriptSerializer works with
 * once this converter is registered with it. Serialize always emits all eleven keys. Deserialize
 * sets only the properties whose keys are present, leaving the rest at the values a new
 * GoogleMarkerOptions has.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Collections;

namespace Tellelin.Map.Json.Converters
{
    public class GoogleMarkerOptionsConverter : JavaScriptConverter
    {
        public override object Deserialize(System.Collections.Generic.IDictionary<string, object> dictionary, Type type, System.Web.Script.Serialization.JavaScriptSerializer serializer)
        {
            GoogleMarkerOptions result = new GoogleMarkerOptions();
            // Convert.ToSingle accepts whatever numeric type the serializer produced. The direct
            // casts below need the boxed value to be exactly the target type and throw
            // InvalidCastException otherwise, for example a timeout given as 1.5.
            if (dictionary.ContainsKey("BounceGravity"))
                result.BounceGravity = Convert.ToSingle(dictionary["BounceGravity"]);
            // The key is BounceTimeout while the property is BounceTimeOut; Serialize uses the
            // same key, so both directions agree.
            if(dictionary.ContainsKey("BounceTimeout"))
                result.BounceTimeOut = (int)dictionary["BounceTimeout"];
            if (dictionary.ContainsKey("Bouncy"))
                result.Bouncy = (bool)dictionary["Bouncy"];
            if (dictionary.ContainsKey("Clickable"))
                result.Clickable = (bool)dictionary["Clickable"];
            if (dictionary.ContainsKey("Description"))
                result.Description = (string)dictionary["Description"];
            if (dictionary.ContainsKey("DragCrossMove"))
                result.DragCrossMove = (bool)dictionary["DragCrossMove"];
            if (dictionary.ContainsKey("Draggable"))
                result.Draggable = (bool)dictionary["Draggable"];
            // The nested icon dictionary is handed back to the serializer, which converts it to
            // GoogleIcon by whatever handling applies to that type.
            if (dictionary.ContainsKey("Icon"))
                result.Icon = serializer.ConvertToType<GoogleIcon>(dictionary["Icon"]);
            if (dictionary.ContainsKey("Name"))
                result.Name = (string)dictionary["Name"];
            if (dictionary.ContainsKey("Title"))
                result.Title = (string)dictionary["Title"];
            if (dictionary.ContainsKey("UpdateAfterDrag"))
                result.UpdateAfterDrag = (bool)dictionary["UpdateAfterDrag"];
            return result;
        }

        public override IDictionary<string, object> Serialize(object obj, System.Web.Script.Serialization.JavaScriptSerializer serializer)
        {
            GoogleMarkerOptions o = (GoogleMarkerOptions)obj;
            Dictionary<string, object> result = new Dictionary<string, object>();
            result.Add("BounceGravity", o.BounceGravity);
            result.Add("BounceTimeout", o.BounceTimeOut);
            result.Add("Bouncy", o.Bouncy);
            result.Add("Clickable", o.Clickable);
            result.Add("Description", o.Description);
            result.Add("DragCrossMove", o.DragCrossMove);
            result.Add("Draggable", o.Draggable);
            // Icon is added as the object itself and left for the serializer to convert.
            result.Add("Icon", o.Icon);
            result.Add("Name", o.Name);
            result.Add("Title", o.Title);
            result.Add("UpdateAfterDrag", o.UpdateAfterDrag);
            return result;
        }

        /// <summary>
        /// Shared by all instances; it tells the serializer that this converter handles
        /// GoogleMarkerOptions only.
        /// </summary>
        static Type[] types = new Type[] { typeof(GoogleMarkerOptions) };

        public override IEnumerable<Type> SupportedTypes
        {
            get { return types; }
        }
    }
}
