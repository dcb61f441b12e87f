using System;
using System.Data;

namespace VALREREL.ZenneLor.Common.Core.Data.DataRows
{
	public class DataRowUtils
	{
		/// <summary>
		/// Returns null for a null row. DBNull and null values become empty strings through
		/// Convert.ToString.
		/// </summary>
		public static string[] AsStringArray(DataRow dataRow)
		{
			string[] stringArray = null;
			if(dataRow != null)
			{
				stringArray = new string[dataRow.ItemArray.Length];
				for(int i=0;i<dataRow.ItemArray.Length;i++)
				{
					stringArray[i]= Convert.ToString(dataRow.ItemArray[i]);
				}

			}

			return stringArray;
		}
	}
}
