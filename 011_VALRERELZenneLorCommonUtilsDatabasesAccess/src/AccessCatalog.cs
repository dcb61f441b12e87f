using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace VALREREL.ZenneLor.Common.Databases.Access
{
    /// <summary>
    /// Creates empty Access files through the ADOX catalog (Microsoft ADO Ext.), reached by COM
    /// late binding, so nothing here needs the ADOX interop assembly at build time.
    /// </summary>
    internal static class AccessCatalog
    {
        #region Constants

        public const string CatalogProgId = "ADOX.Catalog";

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates the empty database the Jet or ACE OLE DB connection string names at path, making
        /// its folder first. A database password in the connection string is set on the new file.
        /// Throws when ADOX is not registered or when the file already exists.
        /// </summary>
        public static void CreateDatabase(string path, string oleDbConnectionString)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new Exception("No Access database file is named: " + oleDbConnectionString);
            }
            if (File.Exists(path))
            {
                throw new Exception("The Access database already exists: " + path);
            }

            Type catalogType = GetCatalogType();

            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }

            object catalog = Activator.CreateInstance(catalogType);
            try
            {
                catalogType.InvokeMember("Create", BindingFlags.InvokeMethod, null, catalog, new object[] { oleDbConnectionString });

                // Create leaves an ADODB connection open on the new file, which locks it until
                // closed.
                object connection = catalogType.InvokeMember("ActiveConnection", BindingFlags.GetProperty, null, catalog, null);
                if (connection != null)
                {
                    try
                    {
                        connection.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, connection, null);
                    }
                    finally
                    {
                        Release(connection);
                    }
                }
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException ?? e;
                throw new Exception("ADOX could not create " + path + ": " + inner.Message, inner);
            }
            finally
            {
                Release(catalog);
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The COM class of ADOX.Catalog; a clear exception where it is not registered (on a
        /// machine without ADOX, and on every machine that is not Windows).
        /// </summary>
        private static Type GetCatalogType()
        {
            Type catalogType = null;
            try
            {
                catalogType = Type.GetTypeFromProgID(CatalogProgId, false);
            }
            catch (Exception)
            {
                // Runtimes without COM may throw here rather than return null.
                catalogType = null;
            }
            if (catalogType == null)
            {
                throw new Exception("Creating an Access database needs the COM class " + CatalogProgId + " (Microsoft ADO Ext. with the Jet or ACE OLE DB provider), which is not registered on this machine");
            }
            return catalogType;
        }

        private static void Release(object comObject)
        {
            if (comObject != null && Marshal.IsComObject(comObject))
            {
                Marshal.ReleaseComObject(comObject);
            }
        }

        #endregion
    }
}
