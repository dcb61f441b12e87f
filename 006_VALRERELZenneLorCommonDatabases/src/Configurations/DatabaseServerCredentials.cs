/*
 * Holds connection details for one database server and keeps its password only as Base64 text of
 * TripleDES ciphertext. The key bytes and IV sit on the instance and are marked XmlIgnore, so
 * XmlSerializer does not write them; the same pair must be set again before a stored password can
 * be read. SetRememberedPassword or SetEncryptedPassword fills EncryptedPassword,
 * GetDecryptedPassword reverses it, and GetConnectionString hands the decrypted password, with the
 * server fields, to a connection string manager picked by DatabaseType.
 */
namespace VALREREL.ZenneLor.Common.Databases.Configurations
{
    #region

    using System;
    using System.Text;

    using VALREREL.ZenneLor.Common.Core.Databases;
    using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
    using VALREREL.ZenneLor.Common.Utils.Databases;

    using Encryptor = VALREREL.ZenneLor.Common.Security.Encryption.Encryptor;
    using Decryptor = VALREREL.ZenneLor.Common.Security.Encryption.Decryptor;
    using VALREREL.ZenneLor.Common.Security.Encryption;
    using System.Xml.Serialization;
    using System.Security.Cryptography;

    #endregion

    [Serializable()]
    public class DatabaseServerCredentials
    {
        string _DatabasePassword = null;
        #region Properties

        public DataProviderType DataProviderType { get; set; }        
        public DatabaseType DatabaseType { get; set; }

        

        public string DatabaseTypeString { get; set; }
        public string DatabaseFilePath { get; set; }
        public string DatabaseName { get; set; }
        public string DatabaseServer { get; set; }
        public string DatabaseUserName { get; set; }
        public bool RememberPassword { get; set; }
        /// <summary>
        /// Base64 of bytes encrypted under EncryptionBytes and EncryptionIV; both are needed to
        /// read it back.
        /// </summary>
        public string EncryptedPassword { get; set; }

        public string DatabasePassword
        {
            get { return _DatabasePassword; }
        }
        /// <summary>
        /// Left out of XML output, so a deserialized instance has no key or IV until a caller
        /// supplies them.
        /// </summary>
        [XmlIgnore]
        public string EncryptionKey { get; set; }
        [XmlIgnore]
        public byte[] EncryptionBytes { get; set; }
        [XmlIgnore]
        public byte[] EncryptionIV { get; set; }
        #endregion

        public DatabaseServerCredentials()
        {

        }

        /// <summary>
        /// The key is the 16-byte MD5 hash of the passphrase's ASCII bytes. The IV comes from a new
        /// TripleDES provider, so it is random: two instances built from the same passphrase cannot
        /// read each other's ciphertext unless the IV is copied.
        /// </summary>
        public DatabaseServerCredentials(string encryptionPassword)
        {
            this.EncryptionKey = encryptionPassword;
            MD5CryptoServiceProvider md5csp = new MD5CryptoServiceProvider();
            this.EncryptionBytes = md5csp.ComputeHash(System.Text.ASCIIEncoding.ASCII.GetBytes(this.EncryptionKey));
            TripleDES des3 = new TripleDESCryptoServiceProvider();
            this.EncryptionIV = des3.IV;
        }

        /// <summary>
        /// Takes key bytes and IV from the caller, such as the values kept from an earlier
        /// instance.
        /// </summary>
        public DatabaseServerCredentials(string encryptionKey, byte[] encryptionBytes, byte[] encryptionIV)
        {
            this.EncryptionBytes = encryptionBytes;
            this.EncryptionIV = encryptionIV;
        }

    

        public string GetDecryptedPassword()
        {
            // Returns an empty string, not null, when nothing is stored.
            string dec = "";
            if (!string.IsNullOrEmpty(EncryptedPassword))
            {
                Decryptor decryptor = new Decryptor(EncryptionAlgorithm.TripleDes);
                // Throws FormatException if the stored text is not valid Base64.
                byte[] bytes = Convert.FromBase64String(EncryptedPassword);
                dec = decryptor.DecryptToString(bytes, this.EncryptionBytes, this.EncryptionIV);
            }
            return dec;
        }

        public void SetEncryptedPassword(string password)
        {
            // A null or empty password leaves any earlier EncryptedPassword unchanged.
            if (!string.IsNullOrEmpty(password))
            {
                Encryptor encryptor = new Encryptor((EncryptionAlgorithm.TripleDes));
                byte[] bytes = encryptor.EncryptString(password, this.EncryptionBytes, this.EncryptionIV);
                EncryptedPassword = Convert.ToBase64String(bytes);

            }
        }

        /// <summary>
        /// Stores the password encrypted where it is to be remembered, and no password where it
        /// is not. RememberPassword also decides whether a chooser fills it back in later.
        /// </summary>
        public void SetRememberedPassword(string password, bool shouldStorePassword)
        {
            if (shouldStorePassword)
            {
                SetEncryptedPassword(password);
            }
            else
            {
                EncryptedPassword = null;
            }
            RememberPassword = shouldStorePassword;
        }

        
        public string GetConnectionString()
        {
            // The password is decrypted on every call, so the key and IV must already match the
            // stored ciphertext.
            IConnectionStringManager csm = ConnectionStringManagerFactory.GetConnectionStringManager(DatabaseType, DatabaseServer, DatabaseName, DatabaseUserName, GetDecryptedPassword(), null);

            return csm.GetConnectionString(DataProviderType);
        }
    }
}
