/*
 * Holds the settings for one address-parsing run (address format, parser type and version, the
 * parenthetical-text flag, parsing modes) together with a two-column DataTable that lists address
 * parts and whether each is selected. The constructor leaves that table with no columns or rows,
 * and SetDefaults replaces it with a full table of selected parts. GetAddressComponents then folds
 * the selected rows into one AddressComponents flags value. The static helpers build the default
 * table and turn either a table or a list of names into flags, so callers can use them without an
 * instance.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Factories;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.AddressStandardizingQueries.Options;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Utils.Databases;

#endregion

namespace VALREREL.ZenneLor.AddressProcessing.Core.Configurations.AddressParserConfigurations
{


    [Serializable]
    public class AddressParserConfiguration
    {

        public AddressParserType AddressParserType
        {
            get;
            set;
        }

        public AddressFormatType AddressFormatType
        {
            get;
            set;
        }

        /// <summary>
        /// SetDefaults fills this from the LatestVersion of the manager that
        /// AddressParserManagerFactory returns for AddressParserType.
        /// </summary>
        public double AddressParserVersion
        {
            get;
            set;
        }


        public bool ShouldIgnoreParantheticalText
        {
            get;
            set;
        }


        public ParsingModes ParsingModes { get; set; }


        /// <summary>
        /// Each row pairs a "name" holding an AddressComponents member name with a "value" holding
        /// true, false or nothing; GetAddressComponents counts only the rows marked true.
        /// </summary>
        public DataTable AddressComponentsDataTable { get; set; }

        /// <summary>
        /// A new instance has a named table with no columns and no rows, so GetAddressComponents
        /// returns NotSet until SetDefaults runs or the caller fills the table.
        /// </summary>
        public AddressParserConfiguration()
        {
            AddressComponentsDataTable = new DataTable();
            AddressComponentsDataTable.TableName = "AddressComponentsDataTable";
        }


        /// <summary>
        /// Overwrites every setting with the defaults, including any table the caller had filled:
        /// USA format, token-based parsing, address mode and all parts selected.
        /// </summary>
        public void SetDefaults()
        {
            AddressFormatType = AddressFormatType.USA;
            AddressParserType = AddressParserType.TokenBased;
            // AddressParserType is assigned on the line above because the version lookup is keyed
            // on it; moving this line up would fetch the version for whatever type was set before.
            AddressParserVersion = AddressParserManagerFactory.GetAddressParserManager(AddressParserType).LatestVersion;
            ShouldIgnoreParantheticalText = false;
            ParsingModes = ParsingModes.Address;

            AddressComponentsDataTable = BuildDefaultAddressComponetsDataTable();
        }


        /// <summary>
        /// Shorthand for the table with every part selected.
        /// </summary>
        public static DataTable BuildDefaultAddressComponetsDataTable()
        {
            return BuildDefaultAddressComponetsDataTable(true);
           
        }


        /// <summary>
        /// Builds a fresh 18-row table, one row per address part in a fixed order. Neither column
        /// is given a type, so both default to string: the enum is stored as its name and true as
        /// text, which GetAddressComponentsFromDataTable parses back. With allSelected false, each
        /// "value" is left as DBNull, which that method reads as not selected.
        /// </summary>
        public static DataTable BuildDefaultAddressComponetsDataTable(bool allSelected)
        {
           
            DataTable dataTable = new DataTable();
            dataTable.TableName = "AddressComponentsDataTable";

            DataColumn dataColumn = new DataColumn("name");
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn("value");
            dataTable.Columns.Add(dataColumn);

            DataRow dataRow = dataTable.NewRow();
            dataRow["name"] = AddressComponents.Number;
            if (allSelected)
            {
                dataRow["value"] = true;
            }
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow["name"] = AddressComponents.PreDirectional;
            if (allSelected)
            {
                dataRow["value"] = true;
            }
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow["name"] = AddressComponents.StreetName;
            if (allSelected)
            {
                dataRow["value"] = true;
            }
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow["name"] = AddressComponents.Suffix;
            if (allSelected)
            {
                dataRow["value"] = true;
            }
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow["name"] = AddressComponents.PreQualifier;
            if (allSelected)
            {
                dataRow["value"] = true;
            }
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow["name"] = AddressComponents.PostQualifier;
            if (allSelected)
            {
                dataRow["value"] = true;
            }
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow["name"] = AddressComponents.PostDirectional;
            if (allSelected)
            {
                dataRow["value"] = true;
            }
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow["name"] = AddressComponents.SuiteType;
            if (allSelected)
            {
                dataRow["value"] = true;
            }
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow["name"] = AddressComponents.SuiteNumber;
            if (allSelected)
            {
                dataRow["value"] = true;
            }
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow["name"] = AddressComponents.City;
            if (allSelected)
            {
                dataRow["value"] = true;
            }
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow["name"] = AddressComponents.State;
            if (allSelected)
            {
                dataRow["value"] = true;
            }
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow["name"] = AddressComponents.ZIP;
            if (allSelected)
            {
                dataRow["value"] = true;
            }
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow["name"] = AddressComponents.ZIPPlus2;
            if (allSelected)
            {
                dataRow["value"] = true;
            }
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow["name"] = AddressComponents.ZIPPlus3;
            if (allSelected)
            {
                dataRow["value"] = true;
            }
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow["name"] = AddressComponents.ZIPPlus4;
            if (allSelected)
            {
                dataRow["value"] = true;
            }
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow["name"] = AddressComponents.ZIPPlus5;
            if (allSelected)
            {
                dataRow["value"] = true;
            }
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow["name"] = AddressComponents.Other;
            if (allSelected)
            {
                dataRow["value"] = true;
            }
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow["name"] = AddressComponents.PreType;
            if (allSelected)
            {
                dataRow["value"] = true;
            }
            dataTable.Rows.Add(dataRow);


            return dataTable;
        }


        /// <summary>
        /// ORs the named parts into one flags value. Null or empty input gives NotSet. Names are
        /// matched without regard to case ("ZipPlus2" is ZIPPlus2); names that are not enum members
        /// raise an exception naming the bad entry.
        /// </summary>
        public static AddressComponents BuildAddressComponentsFromStringList(List<string> strings)
        {
            AddressComponents addressComponents = AddressComponents.NotSet;
            if (strings != null)
            {
                foreach (string s in strings)
                {
                    AddressComponents t = AddressComponents.NotSet;
                    try
                    {
                        // The five spatial and coordinate names are compared case-insensitively
                        // and skipped without error; they leave t as NotSet and so add nothing to
                        // the result.
                        if ((String.Compare(s, "SqlGeography", true) != 0) && (String.Compare(s, "SqlGeometry", true) != 0) && (String.Compare(s, "Latitude", true) != 0) && (String.Compare(s, "Longitude", true) != 0) && (String.Compare(s, "GeometryWKT", true) != 0))
                        {
                            // Enum.Parse also accepts a numeric string or a comma-separated list
                            // of names, so one entry such as "City, State" adds both flags.
                            t = (AddressComponents)System.Enum.Parse(typeof(AddressComponents), s, true);
                        }

                    }
                    catch (Exception e)
                    {
                        // Any parse failure, including a null or empty entry, is replaced by this
                        // message, and the original exception is not kept.
                        throw new Exception("Unsupported addresscomponent: " + s);
                    }

                    if (t != AddressComponents.NotSet)
                    {
                        // The first part found replaces NotSet instead of being ORed into it, so
                        // NotSet's own bits never mix into the result; later parts are ORed in.
                        // Example: ["number", "Latitude", "zip"] gives Number | ZIP.
                        if (addressComponents == AddressComponents.NotSet)
                        {
                            addressComponents = t;
                        }
                        else
                        {
                            addressComponents |= t;
                        }
                    }
                }
            }
            return addressComponents;
        }


        public AddressComponents GetAddressComponents()
        {
            return GetAddressComponentsFromDataTable(AddressComponentsDataTable);
        }


        /// <summary>
        /// Combines only the rows whose "value" is true (an unset value counts as false). Every
        /// "name" must parse as an AddressComponents member.
        /// </summary>
        public static AddressComponents GetAddressComponentsFromDataTable(DataTable dataTable)
        {
            AddressComponents addressComponents = AddressComponents.NotSet;
            string name;
            bool value;
            AddressComponents t;

            foreach (DataRow dataRow in dataTable.Rows)
            {
                // A DBNull name converts to an empty string, which Enum.Parse rejects.
                name = Convert.ToString(dataRow["name"]);
                // The DBNull test comes first because Convert.ToBoolean would throw on DBNull.
                // Stored text must read "True" or "False" in any letter case, and any other text
                // throws FormatException.
                value = !(dataRow["value"] is DBNull) && Convert.ToBoolean(dataRow["value"]);

                // Unlike the string-list builder, this parse is case-sensitive and runs for every
                // row, so an unknown name throws even when its value is false. Example: rows
                // Number=True, City=DBNull, ZIP=False give Number alone.
                t = (AddressComponents)System.Enum.Parse(typeof(AddressComponents), name);

                if (value)
                {
                    if (addressComponents == AddressComponents.NotSet)
                    {
                        addressComponents = t;
                    }
                    else
                    {
                        addressComponents |= t;
                    }
                }

            }
            return addressComponents;

        }

    }
}
