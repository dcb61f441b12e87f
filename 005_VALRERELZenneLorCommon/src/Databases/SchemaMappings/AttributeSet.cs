using System;
using System.Collections;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;

namespace VALREREL.ZenneLor.Common.Databases.SchemaMappings
{
    /// <summary>
    /// A named group of Attribute entries that is rendered as one SQL expression joining the listed
    /// columns, for example "[a] + ' ' + [b] AS name".
    /// </summary>
    public class AttributeSet
    {
        /// <summary>
        /// Any string attribute makes the whole set string, since the joined expression becomes
        /// text. Otherwise the last attribute's type wins, and an empty set gives string.
        /// </summary>
        public Type Type
        {
            get
            {
                Type type = typeof(string);

                if (Attributes.Count > 0)
                {
                    for (int i = 0; i < Attributes.Count; i++)
                    {
                        Attribute attr = (Attribute)Attributes[i];
                        if (attr.Type == typeof(string))
                        {
                            type = typeof(string);
                            break;
                        }
                        else
                        {
                            type = attr.Type;
                        }
                    }
                }

                return type;
            }
        }

        public string Name { get; set; }
        public ArrayList Attributes { get; set; }

        public string getClause()
        {
            // The default separator is a quoted SQL literal holding one space, so it is pasted as
            // is between the column terms.
            return getClause("' '");
        }

        public string getClause(string seperator)
        {
            return getClause(seperator, false, null);
        }

        public string getClause(string seperator, bool includeAttributeNameInValue, string tableName)
        {
            return getClause(seperator, includeAttributeNameInValue, tableName, false);

        }

        /// <summary>
        /// The alias is appended without brackets, so Name must already be a valid SQL identifier.
        /// </summary>
        public string getClause(string seperator, bool includeAttributeNameInValue,  string tableName, bool convertToString)
        {
            string s = "";

            s += getValues(seperator, includeAttributeNameInValue, tableName, convertToString);

            s += " ";
            s += "AS";
            s += " ";
            s += Name;

            return s;
        }


        public string getValues()
        {
            return getValues("' '");
        }

        public string getValues(string seperator)
        {
            return getValues(seperator, false, null);
        }

        public string getValues(string seperator, bool includeAttributeNameInValue, string tableName)
        {
            return getValues(seperator,  includeAttributeNameInValue,  tableName, false);
        }

        /// <summary>
        /// The separator and tableName are put into the SQL text unescaped. With no attributes the
        /// result is an empty string.
        /// </summary>
        public string getValues(string seperator, bool includeAttributeNameInValue,  string tableName, bool convertToString)
        {
            
            string s = "";

            for (int i = 0; i < Attributes.Count; i++)
            {
                if (i != 0)
                {
                    s += " + " + seperator + " + ";
                }

                if (includeAttributeNameInValue)
                {
                    // The label literal is built without escaping, so an attribute name containing
                    // a quote breaks the generated SQL.
                    s = s + " '" + ((Attribute)Attributes[i]).Name + ": ' + ";
                }

                // IIf, IsNull and CStr are Access/Jet SQL functions, so this option only produces
                // valid SQL for that dialect. Null values become a single space.
                if (convertToString)
                {

                    s += "IIf(IsNull(";
                    // The null test always prefixes "[tableName]." even when tableName is null,
                    // which gives "[]." in that case, and it uses the column name without
                    // brackets.
                    s= s+"[" + tableName + "].";
                    s += ((Attribute)Attributes[i]).Name;
                    s += "), ";
                    s += " ' ',  ";
                    s += "CStr(";
                }

                if (tableName != null)
                {
                    s = s + "[" + tableName + "].";
                }

                s= s+ "[" + ((Attribute)Attributes[i]).Name + "]";

                if (convertToString)
                {
                    s += ")"; // close cstr()
                    s += ")"; // close IIF()
                }

               
            }

           

            return s;
        }

        public AttributeSet(string name)
        {
            Name = name;
            Attributes = new ArrayList();
        }

        /// <summary>
        /// Parses "name=attr1,attr2". Returns null for null or empty input, or when there is not
        /// exactly one '='. Attributes whose parse gives null are skipped.
        /// </summary>
        public static AttributeSet buildFromString(string s)
        {
            AttributeSet attributeSet = null;

            try
            {
                if(s != null && s != "")
                {
                    string[] ss = s.Split(new char[] { '=' });

                    if(ss != null && ss.Length == 2)
                    {
                        attributeSet = new AttributeSet(ss[0]);

                        string[] ss2 = ss[1].Split(new char[] { ',' });
                        if (ss2 != null)
                        {
                            for (int i = 0; i < ss2.Length; i++)
                            {
                                Attribute attribute = Attribute.buildFromString(ss2[i]);
                                if (attribute != null)
                                {
                                    attributeSet.Attributes.Add(attribute);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Wraps any failure, including one raised inside Attribute.buildFromString, with
                // the source string for context.
                throw new Exception("Error building attribute set from string: '" + s + "'", exc);
            }

            return attributeSet;
        }

    }
}
