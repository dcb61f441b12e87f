namespace VALREREL.ZenneLor.Common.Core.Utils.Booleans
{
    public class BooleanUtils
    {
        /// <summary>
        /// True for a bool, or for text that reads "true" or "false" in any case.
        /// </summary>
        public static bool IsBoolean(object value)
        {
            if (value is bool)
            {
                return true;
            }

            bool result;
            string text = value as string;
            return text != null && bool.TryParse(text, out result);
        }
    }
}
