/*
 * Describes one named, typed field parsed from text of the form name:type. It keeps both the raw
 * type text and the .NET type that DatabaseDataTypes maps it to.
 */
using System;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;

namespace VALREREL.ZenneLor.Common.Databases.SchemaMappings
{
    /// <summary>
    /// Inside this namespace the name Attribute refers to this class, not System.Attribute, even
    /// with using System in scope.
    /// </summary>
    public class Attribute
    {
        private string _Name;
        private Type _Type;
        private string _TypeString;

        public string TypeString
        {
            get { return _TypeString; }
            set { _TypeString = value; }
        }

        public Type Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public Attribute(string name, Type type, string typeString)
        {
            Name = name;
            Type = type;
            TypeString = typeString;
        }

        public static Attribute buildFromString(string s)
        {
            Attribute result = null;
            try
            {
                // Only the first two colon-separated parts are read, so "id:int:x" gives name id
                // and type text int. Any failure, including the missing-colon error thrown below
                // and a null s, is caught and rethrown wrapped, with the original as
                // InnerException.
                if (s.IndexOf(':') != -1)
                {
                    string[] pair = s.Split(':');
                    string name = pair[0];
                    string typeString = pair[1];

                    DatabaseSuperDataType type = DatabaseDataTypes.DatabaseSuperDataTypeFromString(typeString);
                    Type systemType = DatabaseDataTypes.DatabaseSuperDataTypeAsSystemType(type);

                    result = new Attribute(name, systemType, typeString);
                }
                else
                {
                    throw new Exception("Error creating attribute from string - type is missing: '" + s + "'");
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error creating attribute from string: '" + s + "'", e);
            }
            return result;
        }
    }
}
