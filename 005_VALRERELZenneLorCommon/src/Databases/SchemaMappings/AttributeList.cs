/*
 * Parses a '|'-separated string into AttributeSet objects, each built by
 * AttributeSet.buildFromString, and finds a set by name.
 */
using System;
using System.Collections;

namespace VALREREL.ZenneLor.Common.Databases.SchemaMappings
{
    public class AttributeList 
    {
        /// <summary>
        /// Untyped list: GetByName casts every entry to AttributeSet, so adding any other type
        /// makes lookups throw InvalidCastException.
        /// </summary>
        public ArrayList AttributeSets { get; set; }

        public AttributeList()
        {
            AttributeSets = new ArrayList();
        }

        /// <summary>
        /// The loop does not stop at a match, so with sets named "A" and "a" the later one is
        /// returned. Null entries and unnamed sets are skipped, and a null result means no match.
        /// </summary>
        public AttributeSet GetByName(string s)
        {
            AttributeSet retval = null;
            if (AttributeSets != null)
            {
                for (int i = 0; i < AttributeSets.Count; i++)
                {
                    AttributeSet a = (AttributeSet)AttributeSets[i];
                    if (a != null)
                    {
                        if (!string.IsNullOrEmpty(a.Name))
                        {
                            if (string.Compare(a.Name, s, true) == 0)
                            {
                                retval = a;
                            }
                        }
                    }
                }
            }
            return retval;
        }

        public static AttributeList buildFromString(string s)
        {
            AttributeList retval = null;
            try
            {
                // buildin attribute list
                retval = new AttributeList();
                string fromAttributeList = s;
                // "a||b" splits into three pieces, including an empty middle one, and each piece
                // becomes its own set; a null s fails here and is wrapped below.
                foreach (string databaseAttributeSetString in fromAttributeList.Split('|'))
                {
                    AttributeSet databaseAttributeSet = AttributeSet.buildFromString(databaseAttributeSetString);
                    retval.AttributeSets.Add(databaseAttributeSet);
                }

            }
            catch (Exception e)
            {
                string msg = "Error building attribute list from string: '" + s + "'";
                throw new Exception(msg,e);
            }
            return retval;

        }

    }
}
