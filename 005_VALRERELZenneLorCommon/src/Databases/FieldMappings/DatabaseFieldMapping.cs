/*
 * Describes one database column for a field mapping: its name, a DatabaseSuperDataType, an
 * optional default value, a maximum length and a precision. Each shorter constructor chains to the
 * five-argument one, passing null for an omitted default and 0 for an omitted length or precision.
 */
using System;
using VALREREL.ZenneLor.Common.FieldMappings;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;



namespace VALREREL.ZenneLor.Common.Databases.FieldMappings
{
	[Serializable()]
	public class DatabaseFieldMapping : FieldMapping
	{
		public DatabaseSuperDataType Type { get; set; }

		public DatabaseFieldMapping(string name, DatabaseSuperDataType type, string defaultValue)
			: this(name, type, defaultValue, 0, 0)
		{

		}

		public DatabaseFieldMapping(string name, DatabaseSuperDataType type)
			: this(name, type, null, 0, 0)
		{

		}
		public DatabaseFieldMapping(string name, DatabaseSuperDataType type, int maxLength)
			: this(name, type, null, maxLength, 0)
		{

		}
		public DatabaseFieldMapping(string name, DatabaseSuperDataType type, int maxLength, int precision)
			: this(name, type, null, maxLength, precision)
		{

		}
		/// <summary>
		/// Name, DefaultValue, MaxLength and Precision are not declared in this class, so they come
		/// from FieldMapping.
		/// </summary>
		public DatabaseFieldMapping(string name, DatabaseSuperDataType type, string defaultValue, int maxLength, int precision)
		{
			Name = name;
			Type = type;
			DefaultValue = defaultValue;
			MaxLength = maxLength;
			Precision = precision;
		}
	}
}
