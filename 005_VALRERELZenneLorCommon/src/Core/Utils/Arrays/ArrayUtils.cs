using System;

namespace VALREREL.ZenneLor.Common.Core.Utils.Arrays
{
    public class ArrayUtils
    {
        /// <summary>
        /// Returns a new array one longer, with the item last. A null array gives a one-item array.
        /// </summary>
        public static T[] Add<T>(T[] array, T item)
        {
            int length = array == null ? 0 : array.Length;
            T[] ret = new T[length + 1];

            if (array != null)
            {
                Array.Copy(array, ret, length);
            }

            ret[length] = item;
            return ret;
        }

        public static bool Contains(string[] array, string value, bool ignoreCase)
        {
            foreach (string item in array)
            {
                if (String.Compare(item, value, ignoreCase) == 0)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
