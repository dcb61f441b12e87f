/*
 * A mutable holder for one column's name, its provider-specific database type and its .NET type.
 * The properties are plain get/set with no validation.
 */
using System;


namespace VALREREL.ZenneLor.Common.Databases.DatabaseHelpers
{
    public class ColumnHelper
    {
        private Type _Type;
        private String _Name;
        /// <summary>
        /// Held as Object so that each provider can store its own kind of type marker. The
        /// two-argument constructor stores a string here.
        /// </summary>
        private Object _DbType;


        public Type Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        public String Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public Object DbType
        {
            get { return _DbType; }
            set { _DbType = value; }
        }


        public ColumnHelper()
        {
        }

        /// <summary>
        /// Leaves Type null; only the three-argument constructor sets it.
        /// </summary>
        public ColumnHelper(String name, String dbType)
        {
            Name = name;
            DbType = dbType;
        }

        public ColumnHelper(String name, Object dbType, Type type)
        {
            Name = name;
            DbType = dbType;
            Type = type;
        }

    }
}
