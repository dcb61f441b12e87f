using VALREREL.ZenneLor.Common.Databases.TypeConverters;

namespace VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions
{
    /// <summary>
    /// One column of a TableDefinition: its name, database-neutral type and constraints.
    /// </summary>
    public class TableColumn
    {
        public string Name { get; set; }
        public DatabaseSuperDataType DatabaseSuperDataType { get; set; }
        public object DefaultValue { get; set; }
        public bool AllowDBNull { get; set; }
        public int MaxLength { get; set; }
        public bool IsPrimaryKey { get; set; }

        public TableColumn()
        {
            AllowDBNull = true;
            MaxLength = -1;
        }

        public TableColumn(string name, DatabaseSuperDataType databaseSuperDataType)
            : this(name, databaseSuperDataType, null, true, -1)
        {
        }

        public TableColumn(string name, DatabaseSuperDataType databaseSuperDataType, object defaultValue, bool allowDBNull, int maxLength)
        {
            Name = name;
            DatabaseSuperDataType = databaseSuperDataType;
            DefaultValue = defaultValue;
            AllowDBNull = allowDBNull;
            MaxLength = maxLength;
        }
    }
}
