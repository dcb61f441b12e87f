using System;

namespace VALREREL.ZenneLor.Common.Utils.Types
{
    public class TypeUtils
    {
        /// <summary>
        /// Resolves a type name, case-insensitively; a bare name such as "Int32" is also looked up
        /// in System. Returns null when nothing matches.
        /// </summary>
        public static Type FromName(string name)
        {
            Type ret = Type.GetType(name, false, true);

            if (ret == null && name.IndexOf('.') < 0)
            {
                ret = Type.GetType("System." + name, false, true);
            }

            return ret;
        }
    }
}
