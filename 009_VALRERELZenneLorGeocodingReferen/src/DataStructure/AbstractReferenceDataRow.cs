/*
 * Base class for one row of geocoding reference data. It turns a source record and a field mapping
 * into a standardized street address, and turns the row back into SQL text for creating tables and
 * inserting rows. A subclass's Populate calls BasicPopulate, which keeps the raw values as
 * strings, sends each single-column field through the virtual One2OneMatch (with reflection as the
 * fallback) and then standardizes the address. GetAsInsertQuery writes four things: the shape
 * parameter or LocalID, the subclass's GetAsCSV values, and the kept raw values as ORG_ columns,
 * which GetCreateTableQuery also declares. Table names come from the configuration: either one
 * table, or one table per entry of StateUtils.STATE_SYNS.
 */
using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using System.Reflection;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.Directionals;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PrimaryStreetAddresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardization.Implementations;
using VALREREL.ZenneLor.Common.Databases;
using Microsoft.SqlServer.Types;
using System.Data;
using System.Data.SqlClient;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Utils.Numbers;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Interfaces;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure
{
    public abstract class AbstractReferenceDataRow
    {
        public SqlGeography Shape { get; set; }
        /// <summary>
        /// Every source value of the last record as a string, at the same index as its field in
        /// mapping.FieldList, and null where the record held null. The insert queries read it by
        /// that index, so it needs at least as many entries as the mapping has fields.
        /// </summary>
        public string[] OriginalData;

        public abstract IStreetAddressBase Address { get; set; }
        /// <summary>
        /// The source UID from the field at mapping.UIDFieldIndex, or whatever a subclass puts
        /// there instead. With AlternativeStructure the insert writes it unquoted as the first
        /// value, so it must then be a plain SQL literal such as an integer.
        /// </summary>
        protected string LocalID;

        /// <summary>
        /// Column names in the same order as the values GetAsCSV returns. GetCreateTableQuery
        /// declares them, and both row types here return them from GetColumnNamesAsCSV.
        /// </summary>
        public abstract List<string> StandardColumnNames { get; }
        /// <summary>
        /// SQL template in which #NAME# marks the table name; GetCreateViewQuery fills it in once
        /// per table.
        /// </summary>
        public abstract string AllTableQuery { get; }        

        public abstract string[] GetAsCSV(); 
        public abstract string[] GetColumnNamesAsCSV(); 
        public abstract void Populate(object[] records, ReferenceDataMappingTable mapping, object[] OtherParams);
        public abstract SqlCommand GetSelectCommand(ReferenceDataConfiguration MyConf, VALREREL.ZenneLor.Common.Addresses.StreetAddress streetAddress);
        public abstract void GetFeaturesFromRawDataRow(IStreetAddressableGeographicFeature Street, DataRow dr);

        public AbstractReferenceDataRow()
        {
            Shape = null;
            LocalID = null;
            OriginalData = null;
        }

        /// <summary>
        /// Maps onto the row's own Address. Subclasses override this overload to take their own
        /// columns and pass the rest down here.
        /// </summary>
        protected virtual void One2OneMatch(string fieldColumn, Object obj)
        {
            One2OneMatch(fieldColumn, Address, obj);
        }
        /// <summary>
        /// Sets one address property from a mapped column name. State, both directionals and Suffix
        /// become their official abbreviations, and the column Suite fills SuiteType. The other
        /// listed names copy obj.ToString() as is, and any unlisted name goes to reflection. obj
        /// must not be null; BasicPopulate drops null and DBNull before calling.
        /// </summary>
        protected virtual void One2OneMatch(string fieldColumn, IStreetAddressBase address, Object obj)
        {
            
            switch (fieldColumn)
            {
                case "Country":
                    address.Country = obj.ToString();
                    break;
                case "County":
                    address.County = obj.ToString();
                    break;
                case "CountySubregion":
                    address.CountySubregion = obj.ToString();
                    break;
                case "MinorCivilDivision":
                    address.MinorCivilDivision = obj.ToString();
                    break;
                case "State":
                    
                    address.State = StateUtils.getStateOfficialAbbreviation(obj.ToString());
                    break;
                case "PostDirectional":

                    address.PostDirectional = DirectionalUtils.getDirectionalOfficialAbbreviation(obj.ToString());
                    break;
                case "PreDirectional":

                    address.PreDirectional = DirectionalUtils.getDirectionalOfficialAbbreviation(obj.ToString());
                    break;
                case "PostArticle":
                    address.PostArticle = obj.ToString();
                    break;
                case "PreArticle":
                    address.PreArticle = obj.ToString();
                    break;
                case "PostQualifier":
                    address.PostQualifier = obj.ToString();
                    break;
                case "PreQualifier":
                    address.PreQualifier = obj.ToString();
                    break;
                case "PreType":
                    address.PreType = obj.ToString();
                    break;
                case "Suite":
                    address.SuiteType = obj.ToString();
                    break;
                case "SuiteNumber":
                    address.SuiteNumber = obj.ToString();
                    break;
                case "Suffix":

                    address.Suffix = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(obj.ToString());
                    break;
                case "ZIPPlus1":
                    address.ZIPPlus1 = obj.ToString();
                    break;
                case "ZIPPlus2":
                    address.ZIPPlus2 = obj.ToString();
                    break;
                case "ZIPPlus3":
                    address.ZIPPlus3 = obj.ToString();
                    break;
                case "ZIPPlus4":
                    address.ZIPPlus4 = obj.ToString();
                    break;
                case "ZIPPlus5":
                    address.ZIPPlus5 = obj.ToString();
                    break;
                default:
                    ReflectiveOne2OneMatch(fieldColumn, address, obj);
                    break;
            }
        }

        protected void ReflectiveOne2OneMatch(string fieldColumn, object obj)
        {
            ReflectiveOne2OneMatch(fieldColumn, Address, obj);
        }

        /// <summary>
        /// Fallback for names that One2OneMatch does not list. It looks up a public property with
        /// exactly that name on the address's runtime type and sets it to obj.ToString(), so the
        /// property must accept a string. A name with no matching property, such as a misspelled
        /// column, throws NotSupportedException and stops the populate.
        /// </summary>
        protected void ReflectiveOne2OneMatch(string fieldColumn, IStreetAddressBase address, Object obj)
        {
            
            Type type = address.GetType();
            PropertyInfo pi = type.GetProperty(fieldColumn);
            if (pi != null)
            {
                pi.SetValue(address, obj.ToString(), null);
            }
            else
            {
                throw new NotSupportedException("The mapped column '" + fieldColumn + "' is not supported");
            }
        }

        /// <summary>
        /// Doubles each ] so the name stays inside one bracketed identifier: a]b becomes a]]b. A
        /// null name is returned as null.
        /// </summary>
        private static string EscapeIdentifier(string name)
        {
            return name == null ? name : name.Replace("]", "]]");
        }

        public virtual string GetAsInsertQueryOld(string tabelName, int FileID, bool AlternativeStructure)
        {
            string retVal = "INSERT INTO [" + EscapeIdentifier(tabelName) + "] VALUES (";
            if (AlternativeStructure)
            {
                retVal += LocalID;
            }
            else
            {
                retVal += "@shape";
            }
            string[] csv = GetAsCSV();
            
            foreach (string field in csv)
            {
                if (field != null)
                {
                    retVal += ", '" + field.Replace("'","''") + "'";
                }
                else
                {
                    retVal += ", ''";
                }
            }

            foreach (string field in OriginalData)
            {
                if (field != null)
                {
                    retVal += ", '" + field.Replace("'", "''") + "'";
                }
                else
                {
                    retVal += ", ''";
                }

            }

            retVal += ");";

            // When a file ID is given and the row has a LocalID, a second statement returns the
            // new identity together with both. For example, LocalID 17 and FileID 3 give Select
            // SCOPE_IDENTITY() as ID,'17' as Local_ID, 3 as [File_ID];.
            if (FileID > -1 && !string.IsNullOrEmpty(LocalID))
            {
                retVal += Environment.NewLine + "Select SCOPE_IDENTITY() as ID," + "'" + LocalID.Replace("'", "''") + "'" + " as Local_ID, " + FileID + " as [File_ID];";
            }

            return retVal;
        }

        public virtual string GetAsInsertQuery(string tabelName, int FileID, bool AlternativeStructure, ReferenceDataConfiguration input)
        {
            ReferenceDataMappingTable mapping = null;
            // OriginalData is read by the field positions of whichever mapping this picks.
            if (AlternativeStructure)
            {
                mapping = input.AlternativeMapping;
            }
            else
            {
                mapping = input.Mapping;
            }

            string cols = "";
            
            cols += "(";
            cols += "[shape] ";

            string[] standardColomnNames = GetColumnNamesAsCSV();
            for (int i = 0; i < standardColomnNames.Length; i++)
            {
                string field = standardColomnNames[i];
                if (field != null)
                {
                    cols += ", [" + EscapeIdentifier(field) + "]";
                    }
                else
                {
                    cols += " ''";
                }
            }

            string vals = "";

            if (mapping != null)
            {
                // Only the first mapped column of a field counts, because the inner loop breaks on
                // its first pass. A geometry name drops the field; any other name writes it. A
                // field with no mapped columns is always kept.
                for (int i = 0; i < mapping.FieldList.Count; i++)
                {
                    string field = OriginalData[i];
                    ReferenceDataMappingRow row = mapping.FieldList[i];
                    if (row.MappedColumns.Count > 0)
                    {
                        foreach (string mappedField in row.MappedColumns)
                        {
                            if (string.Compare(mappedField, "SqlGeography", true) == 0)
                            {
                                break;
                            }
                            if (string.Compare(mappedField, "SqlGeometry", true) == 0)
                            {
                                break;
                            }
                            if (string.Compare(mappedField, "GeometryWKT", true) == 0)
                            {
                                break;
                            }
                            cols += ", [ORG_" + EscapeIdentifier(row.Shapefield.Name) + "] ";
                            if (field != null)
                            {
                                // Values over 500 characters are cut to their first 450, so a
                                // 600-character value is stored as 450 characters. A value of
                                // exactly 500 is kept whole, which fits the nvarchar(500) ORG_
                                // columns.
                                if (field.Length > 500)
                                {
                                    vals += ", '" + field.Substring(0, 450).Replace("'", "''") + "'";
                                }
                                else
                                {
                                    vals += ", '" + field.Replace("'", "''") + "'";
                                }
                            }
                            else
                            {
                                vals += ", ''";
                            }
                            break;

                        }
                    }
                    else
                    {
                        cols += ", [ORG_" + EscapeIdentifier(row.Shapefield.Name) + "] ";
                        if (field != null)
                        {
                            if (field.Length > 500)
                            {
                                vals += ", '" + field.Substring(0, 450).Replace("'", "''") + "'";
                            }
                            else
                            {
                                vals += ", '" + field.Replace("'", "''") + "'";
                            }
                        }
                        else
                        {
                            vals += ", ''";
                        }

                    }
                }
            }

            cols += " ) ";

            string insertVals = " VALUES (";
             
            // In the alternative structure the [shape] column receives LocalID, which
            // GetCreateTableQuery declares as int there.
            if (AlternativeStructure)
            {
                insertVals += LocalID;
            }
            else
            {
                insertVals += "@shape";
            }

            string[] csv = GetAsCSV();

            foreach (string field in csv)
            {
                if (field != null)
                {
                    insertVals += ", '" + field.Replace("'", "''") + "'";
                }
                else
                {
                    insertVals += ", ''";
                }
            }

            // Source values come after the standard values, just as the ORG_ names were appended
            // after the standard names in the column list.
            insertVals += vals;
            insertVals += ");";

            string retVal = "INSERT INTO [" + EscapeIdentifier(tabelName) + "] " + cols + insertVals;

            // The same follow-up identity statement as in GetAsInsertQueryOld.
            if (FileID > -1 && !string.IsNullOrEmpty(LocalID))
            {
                retVal += Environment.NewLine + "Select SCOPE_IDENTITY() as ID," + "'" + LocalID.Replace("'", "''") + "'" + " as Local_ID, " + FileID + " as [File_ID];";
            }

            return retVal;
        }        

        /// <summary>
        /// Fills the row from one record in this order: shape, OriginalData, single-column fields,
        /// LocalID, defaults, then standardization. records needs at least mapping.FieldList.Count
        /// entries, since record i is read for mapping field i. Fields mapped to several columns
        /// are left to the caller.
        /// </summary>
        protected void BasicPopulate(SqlGeography shape, object[] records, ReferenceDataMappingTable mapping)
        {
            Shape = shape;
            int index = 0;

            OriginalData = new string[records.Length];
            for (index = 0; index < OriginalData.Length; index++)
            {
                // A null record is kept as a null entry, as the mapping loop below also skips nulls.
                OriginalData[index] = records[index] == null ? null : records[index].ToString();
            }

            // Geometry columns and null or DBNull values are skipped, so those properties keep
            // whatever the address already held.
            for (index = 0; index < mapping.FieldList.Count; index++)
            {
                if (mapping.FieldList[index].MappedColumns.Count == 1)
                {
                    string field = mapping.FieldList[index].MappedColumns[0];
                    if (string.Compare(field, "SqlGeography", true) == 0)
                    {
                        continue;
                    }
                    if (string.Compare(field, "SqlGeometry", true) == 0)
                    {
                        continue;
                    }
                    if (string.Compare(field, "GeometryWKT", true) == 0)
                    {
                        continue;
                    }
                    if (records[index] == null)
                    {
                        continue;
                    }
                    if (records[index] is DBNull)
                    {
                        continue;
                    }
                    One2OneMatch(field, records[index]);
                }                
            }


            // A UIDFieldIndex of -1 leaves LocalID as it was.
            if (mapping.UIDFieldIndex > -1)
            {
                LocalID = OriginalData[mapping.UIDFieldIndex];
            }

            if (string.IsNullOrEmpty(Address.Country))
            {
                Address.Country = "USA";
            }

            // Runs before standardization, so the standardizer sees the converted street name.
            if (Address.NameIsNumberWords)
            {
                Address.StreetName = NumberUtils.WordsToNumericAbbreviation(Address.StreetName);
            }

            // Only addresses not yet in the forDatabase format are standardized. The cast needs
            // Address to be a StreetAddress, and the result goes back through the subclass's
            // Address setter.
            if (Address.AddressFormatType != AddressFormatType.forDatabase)
            {
                IAddressStandardizer addressStandardizer = AddressStandardizerFactory.GetAddressStandardizer(AddressFormatType.forDatabase);
                Address = addressStandardizer.StandardizeStreetAddress((VALREREL.ZenneLor.Common.Addresses.StreetAddress) Address);
            }
        }

        /// <summary>
        /// The row type whose columns the alternative-name tables take; main row types name
        /// theirs.
        /// </summary>
        protected virtual AbstractReferenceDataRow AlternativeRow
        {
            get { return this; }
        }

        /// <summary>
        /// One CREATE TABLE statement for each main table (alt false) or alternative-name table
        /// (alt true) that does not exist yet, named as GetCreateViewQuery names them (plus "_Alt").
        /// Columns: the identity [UID]; [shape], the geography, or in an alternative table the UID
        /// of its main row; the standard columns in insert order; one ORG_ column for each source
        /// field the insert keeps.
        /// </summary>
        public string[] GetCreateTableQuery(ReferenceDataConfiguration input, bool alt)
        {
            ReferenceDataMappingTable mapping = alt ? input.AlternativeMapping : input.Mapping;
            // In an alternative table [shape] is an int that holds the LocalID the insert writes
            // there, not a geography.
            string columns = "[UID] int IDENTITY(1,1) PRIMARY KEY, [shape] " + (alt ? "int" : "geography");
            // Geometry names are skipped because they get no text column.
            foreach (string name in (alt ? AlternativeRow : this).StandardColumnNames)
            {
                if (!IsGeometryColumn(name))
                {
                    columns += ", [" + EscapeIdentifier(name) + "] nvarchar(255)";
                }
            }
            if (mapping != null)
            {
                foreach (ReferenceDataMappingRow row in mapping.FieldList)
                {
                    // The same rule as GetAsInsertQuery: only the first mapped column decides.
                    if (row.MappedColumns.Count == 0 || !IsGeometryColumn(row.MappedColumns[0]))
                    {
                        columns += ", [ORG_" + EscapeIdentifier(row.Shapefield.Name) + "] nvarchar(500)";
                    }
                }
            }

            // Passing #NAME# as the template makes the result the bare table names. For a single
            // table with base name Streets this gives Streets, or Streets_Alt for alt.
            string[] tableNames = GetCreateViewQuery(input, "#NAME#");
            for (int i = 0; i < tableNames.Length; i++)
            {
                string table = tableNames[i] + (alt ? "_Alt" : "");
                // The name is bracket-escaped, then quote-escaped for the N'' literal. A table is
                // created only when OBJECT_ID finds no user table ('U') of that name, so running
                // the statements again leaves existing tables alone.
                tableNames[i] = "IF OBJECT_ID(N'[" + EscapeIdentifier(table).Replace("'", "''") + "]', N'U') IS NULL"
                    + " CREATE TABLE [" + EscapeIdentifier(table) + "] (" + columns + ");";
            }
            return tableNames;
        }

        private static bool IsGeometryColumn(string name)
        {
            // Case-insensitive, so geometrywkt also counts.
            return string.Compare(name, "SqlGeography", true) == 0 || string.Compare(name, "SqlGeometry", true) == 0 || string.Compare(name, "GeometryWKT", true) == 0;
        }

        public string[] GetCreateViewQuery(ReferenceDataConfiguration input)
        {
            // Fills the subclass's AllTableQuery in once for each table.
            return GetCreateViewQuery(input, AllTableQuery);
        }

        /// <summary>
        /// The template once for each table, #NAME# replaced by the table name.
        /// </summary>
        private string[] GetCreateViewQuery(ReferenceDataConfiguration input, string template)
        {
            string[] retVals = null;

            string[] tablenames = null;

            // SingleTable gives one name. Any other mode gives one name per entry of
            // StateUtils.STATE_SYNS: base name, underscore, then the entry's Key. For example,
            // base Streets and key K give Streets_K.
            if (input.TableMultiplicityMode == TableMultiplicityModes.SingleTable)
            {
               tablenames = new string[] { input.TableBaseName  };
            }
            else 
            {
                List<VALREREL.ZenneLor.Common.Synonyms.SynonymSet> syns = StateUtils.STATE_SYNS;
                tablenames = new string[syns.Count];
                 for (int i = 0; i < syns.Count; i++)
                 {
                    tablenames[i] = input.TableBaseName + "_" + syns[i].Key;
                 }
            }

            retVals = new string[tablenames.Length];

            for (int i = 0; i < tablenames.Length; i++)
            {
                retVals[i] = template.Replace("#NAME#", tablenames[i]);                
            }

            return retVals;
        }

    }
}
