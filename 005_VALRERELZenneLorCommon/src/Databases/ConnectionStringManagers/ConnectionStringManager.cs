/*
 * Holds the parts of a database connection (database type, location, default database,
 * credentials, extra parameters and a path to provider DLLs) and passes them to
 * ConnectionStringManagerFactory to build the connection string for a chosen data provider. As
 * IXmlSerializable it writes DefaultDatabase, Password, UserName, Location and DatabaseType as
 * elements in that fixed order. ReadXml expects the same order, and the password is encrypted on
 * write and decrypted on read with the instance's Key and IV. Parameters and PathToDatabaseDLLs
 * are not written to XML, so they are not restored by ReadXml.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlClient;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Security.Encryption;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;

namespace VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers
{
	public sealed class ConnectionStringManager : IConnectionStringManager, IXmlSerializable
    {
		public string DefaultDatabase
		{
			get;
			set;
		}
	
		public string[] Parameters
		{
			get;
			set;
		}
		
		public string Password
		{
			get;
			set;
		}
		
		public string UserName
		{
			get;
			set;
		}
		
		public string Location
		{
			get;
			set;
		}
		
		public DatabaseType DatabaseType { get;set;}
		public string PathToDatabaseDLLs { get; set; }
		//members, methods for encrypting connection string

		private byte[] IV = new byte[16];
		/// <summary>
		/// The same Key and IV are used by both encrypt and decrypt, so a written password reads
		/// back as the original only when both sides hold the same values.
		/// </summary>
		private byte[] Key = new byte[32];



		#region Constructors
		public ConnectionStringManager()
		{

		}

		public ConnectionStringManager(DatabaseType databaseType)
		{
			this.DatabaseType = databaseType;
		}

		/// <summary>
		/// This overload leaves PathToDatabaseDLLs null.
		/// </summary>
		public ConnectionStringManager( DatabaseType databaseType, string location, string defaultDatabase, string userName, string password, string[] parameters)
		{
			this.DatabaseType = databaseType;
			this.Location = location;
			this.DefaultDatabase = defaultDatabase;
			this.UserName = userName;
			this.Password = password;
			this.Parameters = parameters;;
		}


		/// <summary>
		/// Chains to the full constructor with no extra parameters.
		/// </summary>
		public ConnectionStringManager(string pathToDatabaseDLLs, DatabaseType databaseType, string location, string defaultDatabase, string userName, string password)
			: this(pathToDatabaseDLLs, databaseType, location, defaultDatabase, userName, password, null)
		{
		}

		public ConnectionStringManager(string pathToDatabaseDLLs, DatabaseType databaseType, string location, string defaultDatabase, string userName, string password, string[] parameters)
		{
			this.DatabaseType = databaseType;
			this.Location = location;
			this.DefaultDatabase = defaultDatabase;
			this.UserName = userName;
			this.Password = password;
			this.Parameters = parameters;
			this.PathToDatabaseDLLs = pathToDatabaseDLLs;
		}
		#endregion

		#region Exposed Methods
		public string GetConnectionString(DataProviderType dataProviderType)
		{
			// The connection string is built fresh from the current property values on each call,
			// so later property changes are picked up.
			return ConnectionStringManagerFactory.GetConnectionString(PathToDatabaseDLLs, DatabaseType, Location, DefaultDatabase, UserName, Password, Parameters, dataProviderType);
		}

        /// <summary>
        /// Keeps only the value side of each key=value piece, in order: "Server=a;Database=b" gives
        /// ["a", "b"]. A piece without exactly one '=', such as "Pwd=x=y" or the empty piece after
        /// a trailing ';', is dropped. Null or empty input gives an empty list.
        /// </summary>
        public static List<string> GetConnectionStringPieces(string connectionString)
        {
            List<string> ret = new List<string>();
            if (!string.IsNullOrEmpty(connectionString))
            {
                string[] pieces = connectionString.Split(';');


                if (pieces != null)
                {
                    foreach (string s in pieces)
                    {
                        string[] piece = s.Split('=');

                        if (piece != null)
                        {
							if (piece.Length == 2)
							{
								ret.Add(piece[1]);
							}
						}
                    }
                }
            }

            return ret;
        }
		#endregion

		#region implemented methods

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			// The reader starts on the wrapping element; ReadStartElement steps inside it, and the
			// final ReadEndElement consumes the wrapper's end tag.
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				reader.ReadStartElement();
				// An empty element such as <DefaultDatabase/> is consumed by ReadStartElement and
				// gives an empty value.
				bool isNull = reader.IsEmptyElement;
				if (!isNull)
				{
					if (reader.Name == "DefaultDatabase")
					{
						DefaultDatabase = reader.ReadString();
					}
					reader.ReadEndElement();
				}
				else
				{
					reader.ReadStartElement();

					DefaultDatabase = string.Empty;
				}

				isNull = reader.IsEmptyElement;
				if (!isNull)
				{
					// When the current element has another name, Password is set empty and the
					// reader does not move, so the same element is tested by the next block.
					if (reader.Name == "Password")
					{
						// If the text cannot be decrypted, for example because it is not Base64,
						// decrypt returns the text as read.
						Password = decrypt(reader.ReadString());
						reader.ReadEndElement();
					}
					else
					{
						Password = string.Empty;
					}
				}
				else
				{
					reader.ReadStartElement();
					Password = string.Empty;
				}


				isNull = reader.IsEmptyElement;
				if (!isNull)
				{
					if (reader.Name == "UserName")
					{
						UserName = reader.ReadString();
						reader.ReadEndElement();
					}
					else
					{
						UserName = string.Empty;
					}
				}
				else
				{
					reader.ReadStartElement();
					UserName = string.Empty;
				}


				isNull = reader.IsEmptyElement;
				if (!isNull)
				{
					if (reader.Name == "Location")
					{
						Location = reader.ReadString();
						reader.ReadEndElement();
					}
					else
					{
						Location = string.Empty;
					}
				}
				else
				{
					reader.ReadStartElement();
					Location = string.Empty;
				}

				isNull = reader.IsEmptyElement;
				if (!isNull)
				{
					if (reader.Name == "DatabaseType")
					{
						// Enum.Parse takes its enum type from the current property value and needs
						// the member name that WriteXml wrote with ToString, for example
						// "SqlServer".
						DatabaseType = (DatabaseType)Enum.Parse(this.DatabaseType.GetType(), reader.ReadString());
						reader.ReadEndElement();
					}
					else
					{
						// A missing or differently named element gives DatabaseType.Unknown.
						DatabaseType = DatabaseType.Unknown;
					}
				}
				else
				{
					reader.ReadStartElement();

					DatabaseType = DatabaseType.Unknown;
				}
			}
			reader.ReadEndElement();
		}

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteElementString("DefaultDatabase", DefaultDatabase);
			// The password is written through encrypt, so the XML holds its Base64 form.
			writer.WriteElementString("Password", encrypt(Password));
			writer.WriteElementString("UserName", UserName);
			writer.WriteElementString("Location", Location);
			writer.WriteElementString("DatabaseType", (DatabaseType).ToString());
		}
		#endregion

		#region implemented helper
		private string encrypt(string pass)
		{
			string encPass = pass;
			try
			{
				Encryptor encr = new Encryptor(EncryptionAlgorithm.Rijndael);
				encPass = encr.EncryptStringToBase64(pass, Key, IV);
			}
			catch (Exception)
			{


			}

			return encPass;
		}


		/// <summary>
		/// Reverses encrypt with the same algorithm, Key and IV. If decryption throws, the
		/// exception is dropped and the input string is returned unchanged.
		/// </summary>
		private string decrypt(string pass)
		{
			string decPass = pass;
			try
			{
				Decryptor decr = new Decryptor(EncryptionAlgorithm.Rijndael);
				decPass = decr.DecryptBase64ToString(pass, Key, IV);
			}
			catch (Exception)
			{


			}

			return decPass;
		}

		#endregion


	}
}
