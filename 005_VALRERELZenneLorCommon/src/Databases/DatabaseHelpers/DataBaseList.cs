using System;

namespace VALREREL.ZenneLor.Common.Databases.DatabaseHelpers
{
    public class DatabaseList
    {

        public DatabaseHelper[] m_databases;  //Array Containing DataBases the User can Choose From

        public DatabaseList()
        {

            //Initializes DataBase Array
            m_databases = new DatabaseHelper[0];
        }

        /// <summary>
        /// Each add copies the whole array, so adding n databases costs O(n²) copies. A null d is
        /// stored as given.
        /// </summary>
        public void addDatabase(DatabaseHelper d)
        {

            //Creates a New Array of size 1 greater
            //then the Original Array
            DatabaseHelper[] newDB = new DatabaseHelper[m_databases.Length + 1];

            //Adds all the Previous Databases to the array.
            for (int i = 0; i < m_databases.Length; i++)
                newDB[i] = m_databases[i];

            //Adds a new Database to newDB.
            newDB[newDB.Length - 1] = d;

            //Sets the master list equal to the new database list
            m_databases = newDB;
        }
    }
}
