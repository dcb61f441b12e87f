namespace Tellelin.Map
{
    using System;

    [Serializable]
    public class GoogleLog
    {
        public static string Write(string Input)
        {
            return string.Format("GLog.write('{0}'); ", Input.Replace("'", "\\'"));
        }

        public static string WriteURL(string URL)
        {
            return string.Format("GLog.writeUrl('{0}'); ", URL);
        }

        public static string WriteURL(Uri URL)
        {
            return string.Format("GLog.writeUrl('{0}'); ", URL.AbsoluteUri);
        }

        public static string WriteHTML(string HTML)
        {
            return string.Format("GLog.writeHtml('{0}'); ", HTML.Replace("'", "\\'"));
        }
    }
}
