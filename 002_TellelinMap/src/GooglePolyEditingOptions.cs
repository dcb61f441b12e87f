using System;
using System.Collections.Generic;
using System.Web.UI;

namespace Tellelin.Map
{
    /// <summary>
    /// Options for editing a polyline or polygon on the client, rendered as a script object
    /// literal.
    /// </summary>
    [Serializable]
    public class GooglePolyEditingOptions
    {
        private int intMaxVertices;
        private bool boolFromStart;

        public GooglePolyEditingOptions()
        {
        }

        /// <summary>
        /// The most vertices the user may give the line; 0 sets no limit.
        /// </summary>
        [PersistenceMode(PersistenceMode.Attribute)]
        public int MaxVertices
        {
            get { return intMaxVertices; }
            set { intMaxVertices = value; }
        }

        /// <summary>
        /// Whether new vertices are added at the line's start rather than its end.
        /// </summary>
        [PersistenceMode(PersistenceMode.Attribute)]
        public bool FromStart
        {
            get { return boolFromStart; }
            set { boolFromStart = value; }
        }

        public override string ToString()
        {
            List<string> opts = new List<string>();
            if (intMaxVertices > 0)
                opts.Add("maxVertices: " + intMaxVertices.ToString());
            if (boolFromStart)
                opts.Add("fromStart: true");
            return "{" + string.Join(", ", opts.ToArray()) + "}";
        }
    }
}
