using System;
using System.Web.UI;

namespace Tellelin.Map
{
    /// <summary>
    /// A tab of an info window: a label and its HTML content, rendered as the body of a
    /// client-side GInfoWindowTab constructor.
    /// </summary>
    [Serializable]
    public class GoogleInfoWindowTab
    {
        private string strLabel;
        private string strContent;

        public GoogleInfoWindowTab()
        {
        }

        public GoogleInfoWindowTab(string Label, string Content)
        {
            this.Label = Label;
            this.Content = Content;
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public string Label
        {
            get { return strLabel; }
            set { strLabel = value; }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public string Content
        {
            get { return strContent; }
            set { strContent = value; }
        }

        /// <summary>
        /// Quotes are escaped, as both texts go into single-quoted script strings.
        /// </summary>
        public override string ToString()
        {
            return string.Format("GInfoWindowTab('{0}', '{1}')", Escape(strLabel), Escape(strContent));
        }

        private static string Escape(string s)
        {
            return (s ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "").Replace("\n", " ");
        }

        /// <summary>
        /// Gives the client-side expression that makes the tab.
        /// </summary>
        public static string StringConverter(GoogleInfoWindowTab Tab)
        {
            return "new " + Tab.ToString();
        }
    }
}
