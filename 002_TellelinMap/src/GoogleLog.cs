/*
 * Builds GLog script statements as strings. Each argument is JavaScript-encoded, placed inside a
 * single-quoted literal and followed by "; ".
 */
namespace Tellelin.Map
{
    using System;
    using System.Web;

    [Serializable]
    public class GoogleLog
    {
        public static string Write(string Input)
        {
            return string.Format("GLog.write('{0}'); ", HttpUtility.JavaScriptStringEncode(Input));
        }

        public static string WriteURL(string URL)
        {
            return string.Format("GLog.writeUrl('{0}'); ", HttpUtility.JavaScriptStringEncode(URL));
        }

        public static string WriteURL(Uri URL)
        {
            // Uses the absolute form of the address; a relative Uri has no AbsoluteUri and throws.
            return string.Format("GLog.writeUrl('{0}'); ", HttpUtility.JavaScriptStringEncode(URL.AbsoluteUri));
        }

        public static string WriteHTML(string HTML)
        {
            return string.Format("GLog.writeHtml('{0}'); ", HttpUtility.JavaScriptStringEncode(HTML));
        }
    }
}
