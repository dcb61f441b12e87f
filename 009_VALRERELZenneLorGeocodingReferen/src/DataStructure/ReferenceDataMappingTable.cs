/*
 * Holds the mapping from a source table's columns, kept in schema order, to a reference type's
 * standard column names, and checks that mapping before use. AddRange adds one empty row per
 * schema column. CleanupAndValidate then strips blank names in place and rejects the mapping as a
 * whole. Populate reads records[i] against FieldList[i], so the row order must stay the schema
 * order.
 */
using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure
{
    public class ReferenceDataMappingTable
    {
        public List<string> StandardColumnNames;
        public List<ReferenceDataMappingRow> FieldList;
        public int UIDFieldIndex;
             
        public ReferenceDataMappingTable() : this(new List<string>())
        {
            
        }

        public ReferenceDataMappingTable(List<string> standardColumnNames)
        {
            StandardColumnNames = standardColumnNames;
            FieldList = new List<ReferenceDataMappingRow>();
            // -1 marks that no unique-id field has been chosen.
            UIDFieldIndex = -1;
        }

        /// <summary>
        /// Appends rows in the order given and does not clear existing rows, so calling it twice
        /// doubles the list.
        /// </summary>
        public void AddRange(TableColumn[] schema)
        {
            foreach (TableColumn t in schema)
            {
                FieldList.Add(new ReferenceDataMappingRow(t));
            }
        }

        /// <summary>
        /// Removes empty mapping foelds, and returns error message in case of validation error
        /// </summary>
        /// <returns>Error message</returns>
        internal string CleanupAndValidate()
        {
            string ret = null;

            List<string> lst = null;

            // Gathers every non-blank mapped name across all rows, so the later checks see the
            // whole table at once.
            List<string> normalized = new List<string>(); 

            try
            {
                //removes emty mapping items
                foreach (ReferenceDataMappingRow row in FieldList)
                {
                    lst = row.MappedColumns;
                    // Each row's list is rebuilt without null or empty entries, so the cleanup
                    // persists even when validation later fails.
                    row.MappedColumns = new List<string>();
                    foreach (string s in lst)
                    {
                        if (!string.IsNullOrEmpty(s))
                        {
                            row.MappedColumns.Add(s);
                            normalized.Add(s);
                        }                        
                    }
                }

                //checks if the mapping table is empty
                if (normalized.Count == 0)
                {
                    throw new Exception("The mapping table is empty.");
                }

                //checks if there are diferent columns 
                bool dirty = false;
                // The match is the default ordinal one, so "zip" is rejected where "ZIP" is the
                // standard name.
                normalized.ForEach((string s) =>
                {
                    dirty = dirty || !StandardColumnNames.Contains(s);
                });
                if (dirty)
                {
                    throw new Exception("The mapping table contains invalid column name.");
                }

                // checks for duplicates
                int indexI = 0, indexJ = 0;
                dirty = false;
                // Compares each pair once; after a match the inner break leaves indexJ on the
                // second occurrence. For example, ["City","ZIP","City"] stops at indexI 0 and
                // indexJ 2, and the message names City.
                for (indexI = 0; indexI < normalized.Count && !dirty; indexI++)
                {
                    for (indexJ = indexI + 1; indexJ < normalized.Count; indexJ++)
                    {
                        if (normalized[indexI] == normalized[indexJ])
                        {
                            dirty = true;
                            break;
                        }
                    }
                }
                if (dirty)
                {
                    throw new Exception("The mapping table contains duplicate mapped column name (" + normalized[indexJ] + ").");
                }
            }
            catch (Exception e)
            {
                // Every failure comes back as its message text, and null means the mapping passed.
                ret = e.Message;
            }

            return ret;
        }
    }

}
