/*
 * Loads directionals, street suffixes and secondary unit designators from a SQL Server database
 * and looks tokens up among them. loadMatchableAddressComponent builds one collection per type.
 * For each primary name it creates a component, reads that name's official abbreviations, and
 * gathers the common names linked to each abbreviation as synonyms; for secondary units it also
 * reads a requires-number flag. Each collection is appended to a shared list, which getMatch and
 * hasMatch then scan. The load must run before any lookup, since a new manager starts with an
 * empty list.
 */
using System;
using System.Collections;
using System.Data.SqlClient;

using VALREREL.ZenneLor.Common.Databases.SqlServer;

using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.Directionals;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PrimaryStreetAddresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.SecondaryStreetAddresses;
using System.Collections.Generic;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.MatchableAddressComponents
{
	public class MatchableAddressComponentManager
	{

		/// <summary>
		/// Passed to loadMatchableAddressComponent, which picks a table family by exact string
		/// equality with these values.
		/// </summary>
		public static string TYPE_DIRECTIONAL = "DIRECTIONAL";
		public static string TYPE_STREET_SUFFIX = "STREET_SUFFIX";
		public static string TYPE_SECONDARY_ADDRESS_UNIT = "SECONDARY_ADDRESS_UNIT";

		private ArrayList _MatchableAddressComponentCollectionList;
		public ArrayList MatchableAddressComponentCollectionList
		{
			get { return _MatchableAddressComponentCollectionList; }
			set { _MatchableAddressComponentCollectionList = value; }
		}

		/// <summary>
		/// Connection name handed to SqlServerUtils.GetConnection; set it before loading to read
		/// from a different source.
		/// </summary>
		public string dsnName = "addressValidation";


		public MatchableAddressComponentManager()
		{
			MatchableAddressComponentCollectionList = new ArrayList();
		}

		/// <summary>
		/// Loads the three types in this order, which is also the order getMatch scans them;
		/// calling it twice appends a second set of collections.
		/// </summary>
		public void loadMatchableAddressComponentList()
		{
			loadMatchableAddressComponent(TYPE_DIRECTIONAL);
			loadMatchableAddressComponent(TYPE_STREET_SUFFIX);
			loadMatchableAddressComponent(TYPE_SECONDARY_ADDRESS_UNIT);
		}

		public void loadMatchableAddressComponent(string type)
		{
			string component_table_and_view_base = null;
			bool is_dir = false;
			bool is_ss = false;
			bool is_sau = false;

			// A null type throws NullReferenceException here. An unrecognised type leaves the base
			// null, and concatenating null yields the suffix alone, so every table and view name
			// below starts with an underscore, such as _primary_names.
			if (type.Equals(TYPE_DIRECTIONAL))
			{
				component_table_and_view_base = "street_directionals";
				is_dir = true;
			}
			if (type.Equals(TYPE_STREET_SUFFIX))
			{
				component_table_and_view_base = "street_suffixes";
				is_ss = true;
			}
			if (type.Equals(TYPE_SECONDARY_ADDRESS_UNIT))
			{
				component_table_and_view_base = "secondary_unit_suffixes";
				is_sau = true;
			}

			// Names are derived by suffix; for directionals, for example, the primary names come
			// from street_directionals_primary_names.
			String primary_name_table = component_table_and_view_base + "_primary_names";
			String common_name_table = component_table_and_view_base + "_common_names";
			String official_abbreviation_table = component_table_and_view_base + "_official_abbreviations";
			string primary_names_official_abbreviations_pair_view = component_table_and_view_base + "_primary_names_official_abbreviations";
			string common_names_official_abbreviations_pair_view = component_table_and_view_base + "_common_names_official_abbreviations";
			string requires_number_official_abbreviations_pair_view = component_table_and_view_base + "_requires_number_official_abbreviations";

			SqlConnection sqlConnection = null;
			SqlCommand sqlCommand_primary_name = null;
			SqlCommand sqlCommand_official_abbreviation = null;
			SqlCommand sqlCommand_common_name = null;
			SqlCommand sqlCommand_requires_number = null;
			SqlDataReader reader_primary_name = null;
			SqlDataReader reader_official_abbreviation = null;
			SqlDataReader reader_common_name = null;
			SqlDataReader reader_requires_number = null;

			try
			{
				MatchableAddressComponentCollection aMatchableAddressComponentCollection = new MatchableAddressComponentCollection();
				// Added to the list before any query runs, so a failed load still leaves an empty
				// or partly filled collection in place.
				_MatchableAddressComponentCollectionList.Add(aMatchableAddressComponentCollection);

				sqlConnection = SqlServerUtils.GetConnection(dsnName);

				sqlConnection.Open();

				string querystring_primary_name = "SELECT id, primary_name FROM " + primary_name_table;

				sqlCommand_primary_name = new SqlCommand(querystring_primary_name, sqlConnection);

				reader_primary_name = sqlCommand_primary_name.ExecuteReader();

				if (reader_primary_name != null)
				{
					while (reader_primary_name.Read())
					{
						int primary_name_id = Convert.ToInt32(reader_primary_name[0]);
						string primary_name = reader_primary_name[1].ToString();
						MatchableAddressComponent matchableAddressComponent = null;
						if(is_dir == true)
						{
							matchableAddressComponent = new Directional();
						}
						if (is_ss == true)
						{
							matchableAddressComponent = new StreetSuffix();
						}
						if (is_sau == true)
						{
							matchableAddressComponent = new SecondaryAddressUnitDesignator();
						}
						// The component is added before its fields are set; the collection holds
						// the same object, so the later assignments appear in it.
						aMatchableAddressComponentCollection.addMatchableAddressComponent(matchableAddressComponent);

						matchableAddressComponent.PrimaryName = primary_name;

						string querystring_official_abbreviation = "SELECT " + official_abbreviation_table + ".id, " + official_abbreviation_table + ".official_abbreviation FROM " + official_abbreviation_table + 
                                                                        ", " + primary_names_official_abbreviations_pair_view +
						                                                " WHERE " + official_abbreviation_table + ".ID=" + primary_names_official_abbreviations_pair_view + ".official_abbreviation_id AND " + primary_names_official_abbreviations_pair_view + ".primary_name_id=" + primary_name_id;

                        sqlCommand_official_abbreviation = new SqlCommand(querystring_official_abbreviation, sqlConnection);

                        // All queries share one connection, and the primary-name reader stays open
                        // while these inner commands run, which SqlClient permits only when
                        // multiple active result sets are enabled on the connection.
                        reader_official_abbreviation = sqlCommand_official_abbreviation.ExecuteReader();

                        if (reader_official_abbreviation != null)
                        {
                            while (reader_official_abbreviation.Read())
                            {
                                int official_abbreviation_id = Convert.ToInt32(reader_official_abbreviation[0]);
                                string official_abbreviation = reader_official_abbreviation[1].ToString();
                                // Overwritten on each row, so when a primary name links to several
                                // abbreviations, the last row read is kept while the synonyms
                                // below accumulate for all of them.
                                matchableAddressComponent.OfficialAbbreviation  = official_abbreviation;

								// Selects the common names joined through the pair view to this
								// abbreviation id; the ids are integers read from the database and
								// concatenated into the SQL text.
								string querystring_common_name = "SELECT common_name FROM " + common_name_table +
												                        ", " + common_names_official_abbreviations_pair_view +
																" WHERE " + common_name_table + ".ID=" + common_names_official_abbreviations_pair_view + ".common_name_id AND " + common_names_official_abbreviations_pair_view + ".official_abbreviation_id=" + official_abbreviation_id;
								sqlCommand_common_name = new SqlCommand(querystring_common_name, sqlConnection);

					            reader_common_name = sqlCommand_common_name.ExecuteReader();

								if (reader_common_name != null)
					            {
									while (reader_common_name.Read())
									{
										string synonym = reader_common_name[0].ToString();
										matchableAddressComponent.addSynonym(synonym);
									}
								}

								// Only secondary unit designators read a requires-number flag;
								// when there are several rows, the last one read wins.
								if (is_sau == true)
								{
									string querystring_requires_number = "SELECT requires_number FROM " + requires_number_official_abbreviations_pair_view +
																	" WHERE " + requires_number_official_abbreviations_pair_view + ".official_abbreviation_id=" + official_abbreviation_id;
									sqlCommand_requires_number = new SqlCommand(querystring_requires_number, sqlConnection);

									reader_requires_number = sqlCommand_requires_number.ExecuteReader();

									if (reader_requires_number != null)
									{
										while (reader_requires_number.Read())
										{
											// Convert.ToBoolean on a string accepts only True or
											// False, ignoring case; any other text throws
											// FormatException, which the SqlException handler does
											// not catch.
											bool requires_number = Convert.ToBoolean(reader_requires_number[0].ToString());
											((SecondaryAddressUnitDesignator)matchableAddressComponent).NumberIsRequired = requires_number;
										}
									}
								}
							}
                        }
					}
				}

			}
			catch (SqlException e)
			{
				// Only SqlException is handled: the readers and connection are closed, the error
				// is written to the console and the method returns normally; other exceptions
				// propagate after the finally block.
				if (reader_common_name != null && !reader_common_name.IsClosed)
				{
					reader_common_name.Close();
				}
				if (reader_requires_number != null && !reader_requires_number.IsClosed)
				{
					reader_requires_number.Close();
				}
				if (reader_official_abbreviation != null && !reader_official_abbreviation.IsClosed)
				{
					reader_official_abbreviation.Close();
				}
				if (reader_primary_name != null && !reader_primary_name.IsClosed)
				{
					reader_primary_name.Close();
				}
				if (sqlConnection != null && sqlConnection.State != System.Data.ConnectionState.Closed)
				{
					sqlConnection.Close();
				}
				System.Console.WriteLine("SQLException: " + e.Message);
				System.Console.WriteLine("SQLState: " + e.State);
				System.Console.WriteLine("VendorError: " + e.ErrorCode);
			}
			finally
			{
				// Also runs after the catch block; the IsClosed and State checks make a second
				// close a no-op.
				if (reader_common_name != null && !reader_common_name.IsClosed)
				{
					reader_common_name.Close();
				}
				if (reader_requires_number != null && !reader_requires_number.IsClosed)
				{
					reader_requires_number.Close();
				}
				if (reader_official_abbreviation != null && !reader_official_abbreviation.IsClosed)
				{
					reader_official_abbreviation.Close();
				}
				if (reader_primary_name != null && !reader_primary_name.IsClosed)
				{
					reader_primary_name.Close();
				}
				if (sqlConnection != null && sqlConnection.State != System.Data.ConnectionState.Closed)
				{
					sqlConnection.Close();
				}
			}

		}

		/// <summary>
		/// Returns the live list rather than a copy, so changes made through it affect later
		/// lookups.
		/// </summary>
		public ArrayList getMatchableAddressComponentCollectionList()
		{
			return _MatchableAddressComponentCollectionList;
		}

		public bool hasMatch(string value)
		{
			return (getMatch(value) != null);
		}
		public MatchableAddressComponent getMatch(string value)
		{
			// Stays null when nothing matches, including when nothing has been loaded.
			MatchableAddressComponent ret = null;

			IEnumerator enumerateMatchableAddressComponentCollection = this.getMatchableAddressComponentCollectionList().GetEnumerator();
			while (enumerateMatchableAddressComponentCollection.MoveNext())
			{
				MatchableAddressComponentCollection aMatchableAddressComponentCollection = (MatchableAddressComponentCollection)enumerateMatchableAddressComponentCollection.Current;

				IEnumerator enumerateMatchableAddressComponent = aMatchableAddressComponentCollection.ComponentList.GetEnumerator();
				while (enumerateMatchableAddressComponent.MoveNext())
				{
					MatchableAddressComponent matchableAddressComponent = (MatchableAddressComponent)enumerateMatchableAddressComponent.Current;

					// There is no break, so every component is tested and the last match wins; a
					// token matching both a directional and a street suffix returns the street
					// suffix, which is loaded later.
					if (matchableAddressComponent.HasMatch(value))
					{
						ret = matchableAddressComponent;
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Lower-case main is not a C# entry point, so this runs only when called; it loads
		/// everything from the database and prints the match for each word of a sample line.
		/// </summary>
		public static void main(string[] args)
		{
			MatchableAddressComponentManager m = new MatchableAddressComponentManager();
			m.loadMatchableAddressComponentList();

			string testString = "EAST STREET STE";

			foreach (string token in testString.Split(' '))
			{
				MatchableAddressComponent matchableAddressComponent = m.getMatch(token);

				if (matchableAddressComponent != null)
				{
					Console.WriteLine(token + " - " + matchableAddressComponent.ToString());
				}
				else
				{
					Console.WriteLine(token + " - No Match");
				}
			}
		}
	}
}
