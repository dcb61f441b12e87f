/*
 * Holds a schema string of the form "input^output", parsed into input and output attribute lists,
 * and builds things from it. The static buildFromString must run first (or both lists must be
 * set), because most members dereference InputAttributes and OutputAttributes without null checks,
 * and the named lookups throw on unknown names. From the lists it checks column-name uniqueness
 * across both sides, produces SQL text for selecting, grouping, counting, updating and resetting
 * rows in a table, and builds SqlCommands whose parameters fill the @-placeholders in that text.
 * Helpers render DataTable rows as XML, page a DataTable, and render the schema back to text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;

using System.Web.UI.WebControls;

using VALREREL.ZenneLor.Common.Databases.SchemaMappings;
using VALREREL.ZenneLor.Common.Databases.SqlServer;
using VALREREL.ZenneLor.Common.Databases.DataTables;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Utils.Databases;

namespace VALREREL.ZenneLor.Common.Databases.SchemaMappings
{
    /// <summary>
    /// A parsed input/output schema; input attribute sets describe columns to read, output
    /// attribute sets describe columns that updates and resets write.
    /// </summary>
    public class DefinedSchema
    {
        #region Properties
        /// <summary>
        /// The raw string passed to buildFromString, kept as given.
        /// </summary>
        public string SchemaString
        {
            get;
            set;
        }
        /// <summary>
        /// Set to true by buildFromString only after parsing succeeds; it is never set to false
        /// here.
        /// </summary>
        public bool Valid
        {
            get;
            set;
        }
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// Null when the input side of the string is empty; buildFromString rejects that case.
        /// </summary>
        public AttributeList InputAttributes
        {
            get;
            set;
        }
        /// <summary>
        /// Null when the output side is empty, which only buildFromString(s, true) allows.
        /// </summary>
        public AttributeList OutputAttributes
        {
            get;
            set;
        }
        #endregion

        public DefinedSchema()
            : base()
        {
        }

        #region Attribute Methods
        /// <summary>
        /// Looks an attribute set up by name and throws instead of returning null, so the query
        /// builders fail fast on unknown names. InputAttributes must be non-null.
        /// </summary>
        public AttributeSet InputAttribute(string name)
        {
            AttributeSet attributeSet = null;
            attributeSet = InputAttributes.GetByName(name);

            if (attributeSet == null)
            {
                throw new Exception("Attribute is null: " + name);
            }

            return attributeSet;
        }
        public AttributeSet OutputAttribute(string name)
        {
            AttributeSet attributeSet = null;
            attributeSet = OutputAttributes.GetByName(name);

            if (attributeSet == null)
            {
                throw new Exception("Attribute is null: " + name);
            }

            return attributeSet;
        }

        /// <summary>
        /// Non-throwing counterpart of InputAttribute; a null list gives false.
        /// </summary>
        public bool HasInputAttribute(string name)
        {
            return HasAttribute(name, 0);
        }
        public bool HasOutputAttribute(string name)
        {
            return HasAttribute(name, 1);
        }

        /// <summary>
        /// Direction 0 means input; any other value, not just 1, selects the output list.
        /// </summary>
        public bool HasAttribute(string name, int direction)
        {
            bool hasAttribute = false;
            AttributeList attributes = null;
            if (direction == 0)
            {
                attributes = InputAttributes;
            }
            else
            {
                attributes = OutputAttributes;
            }

            if (attributes != null && attributes.GetByName(name)!=null)
            {
                hasAttribute = true;
            }

            return hasAttribute;
        }
        #endregion

        #region DefinedSchema Methods
        public static DefinedSchema buildFromString(string s)
        {
            return buildFromString(s, false);
        }
        /// <summary>
        /// Parses "in^out", e.g. "a^b" splits into input text "a" and output text "b", each parsed
        /// by AttributeList.buildFromString. All rejections are rethrown wrapped, so messages read
        /// "Error building schema from string: buildFromString error: ...".
        /// </summary>
        public static DefinedSchema buildFromString(string s, bool allowEmptyOutput)
        {
            DefinedSchema definedSchema = null;
            try
            {
                if (s == null)
                {
                    throw new Exception("buildFromString error: Schema string is null");
                }
                // The bare separator means both sides are empty and is rejected before any object
                // is built.
                if (s.Equals("^"))
                {
                    throw new Exception("buildFromString error: Schema string is \"^\" - both input and output are empty");

                }

                if (!s.Equals("^"))
                {
                    definedSchema = new DefinedSchema();
                    definedSchema.SchemaString = s;


                    // An empty input side is never allowed, whatever allowEmptyOutput says.
                    if (s.StartsWith("^"))
                    {
                        throw new Exception("buildFromString error: Schema string starts with \"^\" - input schema is empty");
                    }


                    // With allowEmptyOutput, "a^" splits into ["a", ""] and OutputAttributes stays
                    // null.
                    if (s.EndsWith("^") && !allowEmptyOutput)
                    {
                        throw new Exception("buildFromString error: Schema string end with \"^\" - output schema is empty");
                    }


                    // A string with no '^' gives a single element, so reading index 1 below throws
                    // and is rethrown wrapped. With more than one '^', as in "a^b^c", only the
                    // first two parts are used.
                    string[] schemaEntities = s.Split(new char[] { '^' });
                    if (schemaEntities[0].Length > 0)
                    {
                        definedSchema.InputAttributes = AttributeList.buildFromString(schemaEntities[0]);
                    }

                    if (schemaEntities[1].Length > 0)
                    {
                        definedSchema.OutputAttributes = AttributeList.buildFromString(schemaEntities[1]);
                    }

                }


                // Reached only when nothing above threw.
                definedSchema.Valid = true;
            }
            catch (Exception e)
            {
                throw new Exception("Error building schema from string: " + e.Message, e);
            }

            return definedSchema;
        }
        /// <summary>
        /// One list of names covers both sides, so a name that appears in an input set and again in
        /// an output set also counts as a duplicate. Comparison is string equality, so "Name" and
        /// "name" are distinct.
        /// </summary>
        public bool HasUniqueColumns()
        {
            bool isValid = true;
            // The search stops at the first repeat; use GetDuplicateColumns to list them all.
            ArrayList uniqueList = new ArrayList();

            if (InputAttributes != null && InputAttributes.AttributeSets.Count > 0)
            {
                for (int i = 0; i < InputAttributes.AttributeSets.Count; i++)
                {
                    AttributeSet attrSet = (AttributeSet)InputAttributes.AttributeSets[i];

                    if (attrSet != null)
                    {
                        for (int j = 0; j < attrSet.Attributes.Count; j++)
                        {
                            Attribute attr = (Attribute)attrSet.Attributes[j];
                            string colName = attr.Name;
                            // Null or empty attribute names are ignored, so they can repeat
                            // freely.
                            if (!string.IsNullOrEmpty(colName))
                            {
                                if (uniqueList.Contains(colName))
                                {
                                    isValid = false;
                                    break;
                                }
                                else
                                {
                                    uniqueList.Add(colName);
                                }
                            }
                        }
                        if (!isValid)
                        {
                            break;
                        }
                    }
                }
            }
            // The output side is scanned only if the input side had no repeat.
            if (isValid && OutputAttributes != null && OutputAttributes.AttributeSets.Count > 0)
            {
                for (int i = 0; i < OutputAttributes.AttributeSets.Count; i++)
                {
                    AttributeSet attrSet = (AttributeSet)OutputAttributes.AttributeSets[i];

                    if (attrSet != null)
                    {
                        for (int j = 0; j < attrSet.Attributes.Count; j++)
                        {
                            Attribute attr = (Attribute)attrSet.Attributes[j];
                            string colName = attr.Name;
                            if (!string.IsNullOrEmpty(colName))
                            {
                                if (!string.IsNullOrEmpty(colName))
                                {
                                    if (uniqueList.Contains(colName))
                                    {
                                        isValid = false;
                                        break;
                                    }
                                    else
                                    {
                                        uniqueList.Add(colName);
                                    }
                                }
                            }
                        }
                    }
                    if (!isValid)
                    {
                        break;
                    }
                }
            }
            return isValid;
        }
        public string GetDuplicateColumns()
        {
            return GetDuplicateColumns(null);
        }
        /// <summary>
        /// Unlike HasUniqueColumns this scans everything and reports each repeated occurrence as
        /// "setName: column". For example, input sets A={x,y} and B={x} with output set C={y} give
        /// "Input duplicates: B: x", then the separator, then "Output duplicates: C: y". It returns
        /// "" when there are no repeats.
        /// </summary>
        public string GetDuplicateColumns(string seperator)
        {
            string duplicatesString = "";
            string inputDuplicatesString = "";
            string outputDuplicatesString = "";

            ArrayList uniqueList = new ArrayList();

            if (InputAttributes != null && InputAttributes.AttributeSets.Count > 0)
            {
                for (int i = 0; i < InputAttributes.AttributeSets.Count; i++)
                {
                    AttributeSet attrSet = (AttributeSet)InputAttributes.AttributeSets[i];

                    for (int j = 0; j < attrSet.Attributes.Count; j++)
                    {
                        Attribute attr = (Attribute)attrSet.Attributes[j];
                        string colName = attr.Name;
                        if (!string.IsNullOrEmpty(colName))
                        {
                            // The first occurrence is kept in the list; only later occurrences are
                            // reported, under the set where they reappear.
                            if (uniqueList.Contains(colName))
                            {
                                if (!string.IsNullOrEmpty(inputDuplicatesString))
                                {
                                    inputDuplicatesString += ", ";
                                }
                                string attrSetName = attrSet.Name;
                                inputDuplicatesString += attrSetName + ": " + colName;

                            }
                            else
                            {
                                uniqueList.Add(colName);
                            }
                        }
                    }

                }
            }
            // The list still holds every input name, so an output name that matches an input name
            // is reported as an output duplicate.
            if (OutputAttributes != null && OutputAttributes.AttributeSets.Count > 0)
            {
                for (int i = 0; i < OutputAttributes.AttributeSets.Count; i++)
                {
                    AttributeSet attrSet = (AttributeSet)OutputAttributes.AttributeSets[i];

                    for (int j = 0; j < attrSet.Attributes.Count; j++)
                    {
                        Attribute attr = (Attribute)attrSet.Attributes[j];
                        string colName = attr.Name;
                        if (!string.IsNullOrEmpty(colName))
                        {
                            if (uniqueList.Contains(colName))
                            {
                                if (!string.IsNullOrEmpty(outputDuplicatesString))
                                {
                                    outputDuplicatesString += ", ";
                                }
                                string attrSetName = attrSet.Name;
                                outputDuplicatesString += attrSetName + ": " + colName;
                            }
                            else
                            {
                                uniqueList.Add(colName);
                            }
                        }
                    }

                }
            }
            if (!string.IsNullOrEmpty(inputDuplicatesString))
            {
                duplicatesString += "Input duplicates: " + inputDuplicatesString;
            }

            // The separator goes between the two parts only when both are present; a null
            // separator joins them directly.
            if (!string.IsNullOrEmpty(outputDuplicatesString))
            {
                if (!string.IsNullOrEmpty(duplicatesString) && !string.IsNullOrEmpty(seperator))
                {
                    duplicatesString += seperator;
                }

                duplicatesString += "Output duplicates: " + outputDuplicatesString;

            }



            return duplicatesString;
        }

        /// <summary>
        /// Wraps every row in &lt;Record&gt; and each value in an element named after its column;
        /// an empty table gives "&lt;Records&gt;&lt;/Records&gt;".
        /// </summary>
        public string GetRecordsAsXML(DataTable dataTable)
        {
            string xml = "";

            xml += "<Records>";
            foreach (DataRow dataRow in dataTable.Rows)
            {
                xml += "<Record>";

                foreach (DataColumn dataColumn in dataTable.Columns)
                {
                    xml += "<" + dataColumn.ColumnName + ">";
                    // The value is appended as its string form, so DBNull becomes an empty
                    // element.
                    xml += dataRow[dataColumn.ColumnName];
                    xml += "</" + dataColumn.ColumnName + ">";
                }

                xml += "</Record>";

            }
            xml += "</Records>";

            return xml;
        }

        /// <summary>
        /// Renders only the first row; an empty table gives "".
        /// </summary>
        public string GetRecordAsXML(DataTable dataTable)
        {

            string xml = "";

            if (dataTable.Rows.Count > 0)
            {
                xml = GetRecordAsXML(dataTable.Rows[0]);

            }

            return xml;
        }

        public string GetRecordAsXML(DataRow dataRow)
        {

            string xml = "";
            xml += "<Record>";

            foreach (DataColumn dataColumn in dataRow.Table.Columns)
            {
                xml += "<" + dataColumn.ColumnName + ">";
                xml += dataRow[dataColumn.ColumnName];
                xml += "</" + dataColumn.ColumnName + ">";
            }

            xml += "</Record>";


            return xml;
        }
        #endregion

        #region Query Constuctors

        /// <summary>
        /// Counts groups, not rows: the inner query yields one row per distinct combination of
        /// group fields and the outer COUNT(*) counts those rows. With table "T", group fields
        /// ["a","b"] and no filter, the text is " SELECT  COUNT(*)  FROM  (  SELECT  COUNT(*) AS
        /// GroupCount  FROM [T] GROUP BY [T].a, [T].b ) AS GroupedRecords ".
        /// </summary>
        public string GetCountGroupedRecordsClause(string tableName, List<string> groupFields, bool nonProcessedOnly, string updateField)
        {
            string sql = "";

            sql += " SELECT ";
            sql += " COUNT(*) ";
            sql += " FROM ";
            sql += " ( ";
            sql += " SELECT ";
            sql += " COUNT(*) AS GroupCount ";
            sql += " FROM [" + tableName + "]";

            // This WHERE is appended before GROUP BY so it filters rows ahead of grouping.
            if (nonProcessedOnly)
            {
                sql += " WHERE ";
                sql += "[" + tableName + "].";
                // updateField must name an output attribute set, since OutputAttribute throws
                // otherwise; the text from getValues becomes the filtered column.
                sql += OutputAttribute(updateField).getValues();
                sql += " != 1";
            }

            sql += " GROUP BY ";

            // Group field names are appended after "[table]." exactly as given, without brackets.
            for (int i = 0; i < groupFields.Count; i++)
            {
                string groupField = groupFields[i];
                if (i > 0)
                {
                    sql += ", ";
                }
                sql += "[" + tableName + "].";
                sql += groupField;
            }

            sql += " ) AS GroupedRecords ";

            return sql;
        }

        #region Select...GroupedRecords...
        /// <summary>
        /// Select and group fields are inserted as given, after "[table]."; only the sort key goes
        /// through the schema, and it must name an input attribute set.
        /// </summary>
        public string GetSelectGroupedRecordsClause(string tableName, List<string> selectFields, List<string> groupFields, string sortKey, SortDirection sortDirection)
        {
            string sql = "";

            sql += " SELECT ";
            for (int i = 0; i < selectFields.Count; i++)
            {
                string groupField = selectFields[i];
                if (i > 0)
                {
                    sql += ", ";
                }
                sql += "[" + tableName + "].";
                sql += groupField;
            }

            sql += " FROM [" + tableName + "]";


            sql += " GROUP BY ";

            for (int i = 0; i < groupFields.Count; i++)
            {
                string groupField = groupFields[i];
                if (i > 0)
                {
                    sql += ", ";
                }
                sql += "[" + tableName + "].";
                sql += groupField;
            }


            // With no sort key, no ORDER BY is added and sortDirection is ignored.
            if (!string.IsNullOrEmpty(sortKey))
            {
                sql += " ORDER BY ";
                sql += "[" + tableName + "].";
                sql += InputAttribute(sortKey).getValues();
                sql += " " + DatabaseUtils.GetSortDirectionString(sortDirection);
            }


            return sql;
        }
        #endregion

        #region Select...AllRecords...
        /// <summary>
        /// Adds optional ordering to GetSelectBaseClause. The ORDER BY prefix uses tableName as
        /// received, while the base clause uses the DatabaseUtils.AsDbString form.
        /// </summary>
        public string GetSelectAllRecordsClause(string tableName, string sortKey, SortDirection sortDirection)
        {
            string sql = "";

            sql += GetSelectBaseClause(tableName);

            if (!string.IsNullOrEmpty(sortKey))
            {
                sql += " ORDER BY ";
                sql += "[" + tableName + "].";
                sql += InputAttribute(sortKey).getValues();
                sql += " " + DatabaseUtils.GetSortDirectionString(sortDirection);
            }


            return sql;
        }
        #endregion

        /// <summary>
        /// Lists every input set's clause, then every output set's, each as "[table]." plus the
        /// text from getClause; both lists must be non-null.
        /// </summary>
        public string GetSelectBaseClause(string tableName)
        {
            string sql = "";

            // The converted name is used for every table reference in this clause.
            tableName = DatabaseUtils.AsDbString(tableName);

            sql += " SELECT ";
            for (int i = 0; i < InputAttributes.AttributeSets.Count; i++)
            {
                if (i > 0)
                {
                    sql += ", ";
                }
                
                AttributeSet inputAS = (AttributeSet)InputAttributes.AttributeSets[i];
                sql += "[" + tableName + "].";
                sql += InputAttribute(inputAS.Name).getClause();
            }

            // Each output clause is preceded by ", " regardless of position, which relies on at
            // least one input set being written first.
            for (int i = 0; i < OutputAttributes.AttributeSets.Count; i++)
            {
                sql += ", ";

                AttributeSet outputAS = (AttributeSet)OutputAttributes.AttributeSets[i];
                sql += "[" + tableName + "].";
                sql += OutputAttribute(outputAS.Name).getClause();
            }

            sql += " FROM [" + tableName + "]";


            return sql;
        }

        public string GetUpdateClause(string tableName, string filterKey, string filterValue)
        {
            string sql = "";

            tableName = DatabaseUtils.AsDbString(tableName);

            sql += " UPDATE ";
            sql += " [" + tableName + "]";
            sql += " SET ";

            for (int i = 0; i < OutputAttributes.AttributeSets.Count; i++)
            {
                if (i > 0)
                {
                    sql += ", ";
                }

                AttributeSet outputAS = (AttributeSet)OutputAttributes.AttributeSets[i];
                // The column name and the placeholder name come from the same attribute set, so
                // they always match each other.
                sql += OutputAttribute(outputAS.Name).Name + "=@" + OutputAttribute(outputAS.Name).Name;
            }

            // The WHERE placeholder is added only when both filter strings are non-empty;
            // GetUpdateSqlCommand tests the same condition, so the same pair must reach both
            // methods.
            if (!string.IsNullOrEmpty(filterKey) && !string.IsNullOrEmpty(filterValue))
            {
                string idAttributeClause = InputAttribute(filterKey).getValues("' '", false, tableName);

                sql += " WHERE ";
                sql += idAttributeClause;
                sql += "=@filterKey";
            }

            return sql;
        }

        /// <summary>
        /// Binds one parameter per column of recordDataTable, taking values from its single row,
        /// plus an optional filterKey parameter.
        /// </summary>
        public SqlCommand GetUpdateSqlCommand(string sql, DataTable recordDataTable, string filterKey, string filterValue)
        {
            SqlCommand sqlCommand = new SqlCommand(sql);

            // With zero rows or more than one row no parameters are added at all, including the
            // filter parameter.
            if (recordDataTable != null && recordDataTable.Rows.Count == 1)
            {
                foreach (DataColumn dataColumn in recordDataTable.Columns)
                {
                    DataRow dataRow = recordDataTable.Rows[0];
                    object dataItem = dataRow[dataColumn.ColumnName];
                    DataTableTypeConverter dataTableTypeConverter = new DataTableTypeConverter();
                    SqlServerTypeConverter sqlServerTypeConverter = new SqlServerTypeConverter();
                    // Maps the column's .NET type to a database-neutral type and then to a
                    // SqlDbType, so the parameter type follows the DataTable column type and not
                    // the target column.
                    DatabaseSuperDataType databaseSuperDataType = dataTableTypeConverter.ToSuperType(dataColumn.DataType);
                    SqlDbType sqlDbType = (SqlDbType)sqlServerTypeConverter.FromDatabaseSuperDataType(databaseSuperDataType);
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter(dataColumn.ColumnName, sqlDbType, dataItem));
                }

                // Mirrors the condition in GetUpdateClause so @filterKey gets a value exactly when
                // the clause contains it.
                if (!string.IsNullOrEmpty(filterKey) && !string.IsNullOrEmpty(filterValue))
                {
                    sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("filterKey", SqlDbType.VarChar, filterValue));
                }
            }

            return sqlCommand;
        }


        /// <summary>
        /// Sets every output column to NULL, limited by the optional filter in the same way as
        /// GetUpdateClause.
        /// </summary>
        public string GetResetRecordsClause(string tableName, string filterKey, string filterValue)
        {
            string sql = "";

            // This lookup throws when the schema has no input attribute set named "id", so a reset
            // needs one.
            string idAttributeClause = InputAttribute("id").getValues();

            tableName = DatabaseUtils.AsDbString(tableName);

            sql += " UPDATE ";
            sql += " [" + tableName + "]";
            sql += " SET ";

            for (int i = 0; i < OutputAttributes.AttributeSets.Count; i++)
            {
                if (i > 0)
                {
                    sql += ", ";
                }

                AttributeSet outputAS = (AttributeSet)OutputAttributes.AttributeSets[i];
                // Only output columns are cleared; input columns keep their values.
                sql += OutputAttribute(outputAS.Name).Name + "=NULL";
            }

            if (!string.IsNullOrEmpty(filterKey) && !string.IsNullOrEmpty(filterValue))
            {
                string idAttributeLocalClause = InputAttribute(filterKey).getValues("' '", false, tableName);

                sql += " WHERE ";
                sql += idAttributeLocalClause;
                sql += "=@filterKey";
            }

            return sql;
        }

        /// <summary>
        /// The only parameter is the filter value, matching the single placeholder
        /// GetResetRecordsClause can produce.
        /// </summary>
        public SqlCommand GetResetRecordsSqlCommand(string sql, string filterKey, string filterValue)
        {
            SqlCommand sqlCommand = new SqlCommand(sql);

            if (!string.IsNullOrEmpty(filterKey) && !string.IsNullOrEmpty(filterValue))
            {
                sqlCommand.Parameters.Add(SqlParameterUtils.BuildSqlParameter("filterKey", SqlDbType.VarChar, filterValue));
            }

            return sqlCommand;
        }
        #endregion

        #region Dataset and DataTable methods
        /// <summary>
        /// Copies one zero-based page of rows: pageSize 10 and pageNumber 2 keep rows 20 to 29. A
        /// pageSize of 0 or less keeps every row.
        /// </summary>
        public DataTable GetFilteredDataTable(DataTable dataTable, int pageSize, int pageNumber)
        {
            DataTable filteredDataTable = new DataTable();
            int i = 0;
            try
            {
                for (i = 0; i < dataTable.Rows.Count; i++)
                {
                    DataRow dataRow = dataTable.Rows[i];

                    // Columns are created from the first row's table, so an empty input gives a
                    // table with no columns. They are created by name only and so take the
                    // DataColumn default type, string.
                    if (i == 0)
                    {
                        foreach (DataColumn dataColumn in dataRow.Table.Columns)
                        {
                            DataColumn filteredDataTableColumn = new DataColumn(dataColumn.ColumnName);
                            filteredDataTable.Columns.Add(filteredDataTableColumn);
                        }
                    }

                    bool add = false;
                    if (pageSize > 0)
                    {
                        // A page past the end keeps no rows but still has the columns.
                        if (i >= (pageSize * pageNumber) && i < (pageSize * pageNumber) + pageSize)
                        {
                            add = true;
                        }
                    }
                    else
                    {
                        add = true;
                    }

                    if (add)
                    {
                        DataRow filteredDataRow = filteredDataTable.NewRow();
                        foreach (DataColumn dataColumn in dataRow.Table.Columns)
                        {
                            filteredDataRow[dataColumn.ColumnName] = dataRow[dataColumn.ColumnName];
                        }

                        filteredDataTable.Rows.Add(filteredDataRow);
                    }
                }
            }
            catch (Exception e)
            {
                // The index shows how far the copy got before the failure.
                throw new Exception("Error in GetFilteredDataTable: " + e.Message + " : i=" + i, e);
            }


            return filteredDataTable;
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Renders as "set=col1,col2 | set2=col3 ^ outSet=col4", skipping empty attribute names; a
        /// missing side leaves only its part of the " ^ " separator.
        /// </summary>
        public override string ToString()
        {
            string s = "";
            if (InputAttributes != null && InputAttributes.AttributeSets.Count > 0)
            {
                for (int i = 0; i < InputAttributes.AttributeSets.Count; i++)
                {
                    if (i > 0)
                    {
                        s += " | ";
                    }
                    AttributeSet attrSet = (AttributeSet)InputAttributes.AttributeSets[i];
                    s += attrSet.Name + "=";


                    for (int j = 0; j < attrSet.Attributes.Count; j++)
                    {
                        Attribute attr = (Attribute)attrSet.Attributes[j];
                        string colName = attr.Name;
                        if (!string.IsNullOrEmpty(colName))
                        {
                            if (j > 0)
                            {
                                s += ",";
                            }
                            s += colName;
                        }
                    }

                }
            }
            // The separator is written even when either side is null or empty.
            s += " ^ ";
            if (OutputAttributes != null && OutputAttributes.AttributeSets.Count > 0)
            {
                for (int i = 0; i < OutputAttributes.AttributeSets.Count; i++)
                {
                    if (i > 0)
                    {
                        s += " | ";
                    }
                    AttributeSet attrSet = (AttributeSet)OutputAttributes.AttributeSets[i];
                    s += attrSet.Name + "=";

                    for (int j = 0; j < attrSet.Attributes.Count; j++)
                    {
                        Attribute attr = (Attribute)attrSet.Attributes[j];
                        string colName = attr.Name;
                        if (!string.IsNullOrEmpty(colName))
                        {
                            if (j > 0)
                            {
                                s += ",";
                            }
                            s += colName;
                        }
                    }

                }
            }


            return s;
        }

        #endregion


    }
}
