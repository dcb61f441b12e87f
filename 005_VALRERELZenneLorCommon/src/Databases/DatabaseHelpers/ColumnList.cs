using System;

namespace VALREREL.ZenneLor.Common.Databases.DatabaseHelpers
{
    public class ColumnList
    {
        public ColumnHelper[] m_columns;  //Array Containing the Columns of a Table

        public ColumnList()
        {
            m_columns = new ColumnHelper[0];
        }

        /// <summary>
        /// Each add copies the whole array, as DatabaseList.addDatabase does.
        /// </summary>
        public void addColumn(ColumnHelper c)
        {
            ColumnHelper[] newColumns = new ColumnHelper[m_columns.Length + 1];
            Array.Copy(m_columns, newColumns, m_columns.Length);
            newColumns[newColumns.Length - 1] = c;
            m_columns = newColumns;
        }
    }
}
