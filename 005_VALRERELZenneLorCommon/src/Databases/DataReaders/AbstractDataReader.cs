/*
 * Gives an IDataReader over file-based data. A subclass supplies row movement through NextFeature
 * and column metadata through GetSchemaTable, and keeps the current row in CurrentRow. Read and
 * NextResult both advance through NextFeature, and every typed getter converts the matching
 * CurrentRow entry. Names, types and ordinals come from the rows of SchemaTable, one row per
 * column. Close, also reached through Dispose, releases the inner reader and connection and
 * deletes any temporary DBF file.
 */
using System;
using System.Data;
using System.IO;
using VALREREL.ZenneLor.Common.Core.Databases;


namespace VALREREL.ZenneLor.Common.Databases.DataReaders
{
    public abstract class AbstractDataReader : IDataReader
    {
        public IDataReader FileDataReader { get; set; }
        public IDbConnection FileDataConnection { get; set; }
        public string FileName { get; set; }
        public string TempDbfFile { get; set; }
        public DataTable SchemaTable { get; set; }
        public virtual object[] CurrentRow { get; set; }
        public bool IsClosed { get; set; }
        public int CurrentRecordIndex { get; set; }
        public int TotalRecordCount { get; set; }
        public int NotifyAfter { get; set; }
        public bool ShouldAbortOnError { get; set; }

        public AbstractDataReader()
        {
            FileDataReader = null;
        }
        public AbstractDataReader(string fileName)
        {
            FileName = fileName;
            FileDataReader = null;
        }

        /// <summary>
        /// Each resource is released only if present; File.Exists returns false for a null path, so
        /// with no TempDbfFile nothing is deleted.
        /// </summary>
        public virtual void Close()
        {
            if (FileDataReader != null)
            {
                FileDataReader.Close();
            }
            if (FileDataConnection != null)
            {
                if (FileDataConnection.State != ConnectionState.Closed)
                {
                    FileDataConnection.Close();
                }
            }
            if (File.Exists(TempDbfFile))
            {
                if (File.Exists(TempDbfFile))
                {
                    File.Delete(TempDbfFile);
                }
            }
            IsClosed = true;
        }


        #region IDataReader Members

        public abstract bool NextFeature();

        /// <summary>
        /// Depth and RecordsAffected are fixed at 0.
        /// </summary>
        public int Depth
        {
            get { return 0; }
        }

        /// <summary>
        /// NextResult moves to the next row, not to another result set, since it calls the same
        /// NextFeature as Read.
        /// </summary>
        public bool NextResult()
        {
            return NextFeature();
        }

        public bool Read()
        {
            return NextFeature();
        }

        public int RecordsAffected
        {
            get { return 0; }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Close();
        }

        #endregion

        #region IDataRecord Members

        /// <summary>
        /// GetSchemaTable is called only for its side effect: the property is read right after, so
        /// an override must assign SchemaTable, not just return a table.
        /// </summary>
        public int FieldCount
        {
            get 
            {
                int fieldCount = 0;
                if (SchemaTable == null)
                {
                    GetSchemaTable();
                }
                fieldCount = SchemaTable.Rows.Count;
                return fieldCount;
            }
        }

        public bool GetBoolean(int i)
        {
            return Convert.ToBoolean(CurrentRow[i]);
        }

        public byte GetByte(int i)
        {
            return Convert.ToByte(CurrentRow[i]);
        }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            throw new NotSupportedException();
        }

        public char GetChar(int i)
        {
            return Convert.ToChar(CurrentRow[i]);
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            throw new NotSupportedException();
        }

        public IDataReader GetData(int i)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// GetDataTypeName, GetFieldType and GetName read SchemaTable without loading it, so
        /// FieldCount, GetOrdinal or GetSchemaTable must have filled it first.
        /// </summary>
        public string GetDataTypeName(int i)
        {
            return SchemaTable.Rows[i]["DataType"].ToString();
        }

        public DateTime GetDateTime(int i)
        {
            return Convert.ToDateTime(CurrentRow[i]);
        }

        public Decimal GetDecimal(int i)
        {
            return Convert.ToDecimal(CurrentRow[i]);
        }

        public double GetDouble(int i)
        {
            return Convert.ToDouble(CurrentRow[i]);
        }

        public Type GetFieldType(int i)
        {
            return (System.Type)this.SchemaTable.Rows[i]["DataType"];
        }

        /// <summary>
        /// GetFloat and GetGuid parse the value's string form; float.Parse uses the current
        /// culture, so "1,5" and "1.5" read differently depending on locale.
        /// </summary>
        public float GetFloat(int i)
        {
            return float.Parse(GetString(i));
        }

        public Guid GetGuid(int i)
        {
            return new Guid(GetString(i));

        }

        public Int16 GetInt16(int i)
        {
            return Convert.ToInt16(CurrentRow[i]);
        }

        public Int32 GetInt32(int i)
        {
            return Convert.ToInt32(CurrentRow[i]);
        }

        public Int64 GetInt64(int i)
        {
            return Convert.ToInt64(CurrentRow[i]);
        }

        public string GetName(int i)
        {
            return SchemaTable.Rows[i]["ColumnName"].ToString();
        }

        /// <summary>
        /// Case-insensitive search that returns the first matching ordinal, or -1 when no column
        /// has that name.
        /// </summary>
        public int GetOrdinal(string name)
        {
            int retVal = -1;
            if (SchemaTable == null)
            {
                GetSchemaTable();
            }
            for (int i = 0; i < SchemaTable.Rows.Count; i++)
            {
                string columnName = SchemaTable.Rows[i]["columnName"].ToString();
                if(string.Compare(columnName,name,true)==0)
                {
                    retVal = i;
                    break;
                }
            }
            return retVal;
        }

        public abstract DataTable GetSchemaTable();
   

        public string GetString(int i)
        {
            return Convert.ToString(CurrentRow[i]);

        }

        public object GetValue(int i)
        {
            return CurrentRow[i];
        }

        /// <summary>
        /// Copies as many values as both arrays hold and returns that count: with a five-slot array
        /// and a three-value row, three are copied and slots 3 and 4 are left as they were.
        /// </summary>
        public int GetValues(object[] values)
        {
            int valuesCount=0;
            for (int i = 0; i < values.Length; i++)
            {
                if (i < CurrentRow.Length)
                {
                    values[i] = CurrentRow[i];
                    valuesCount++;
                }
            }
            return valuesCount;
        }

        /// <summary>
        /// Both DBNull.Value and a plain null count as null.
        /// </summary>
        public bool IsDBNull(int i)
        {
            return CurrentRow[i] == System.DBNull.Value || CurrentRow[i]==null;
        }

        /// <summary>
        /// An unknown name gives ordinal -1, and indexing CurrentRow with -1 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public object this[string name]
        {
            get { return GetValue(GetOrdinal(name)); }
        }

        public object this[int i]
        {
            get { return GetValue(i); }
        }

        #endregion
    }
}
