using System.IO;

namespace VALREREL.ZenneLor.Common.Utils.Files
{
    /// <summary>
    /// Thin helpers over System.IO for file paths and text files.
    /// </summary>
    public class FileUtils
    {
        public static bool FileExists(string filePath)
        {
            return File.Exists(filePath);
        }

        /// <summary>
        /// Creates an empty text file, or empties an existing one.
        /// </summary>
        public static void CreateTextFile(string filePath)
        {
            using (StreamWriter writer = File.CreateText(filePath))
            {
            }
        }

        /// <summary>
        /// Appends the text as it is (no newline is added); the file is created when missing.
        /// </summary>
        public static void AppendText(string filePath, string text)
        {
            File.AppendAllText(filePath, text);
        }

        public static void DeleteFile(string filePath)
        {
            File.Delete(filePath);
        }

        /// <summary>
        /// The directory part of the path, without a trailing separator.
        /// </summary>
        public static string GetDirectoryPath(string filePath)
        {
            return Path.GetDirectoryName(filePath);
        }

        /// <summary>
        /// The file name with its extension, e.g. "roads.mdb".
        /// </summary>
        public static string GetFileName(string filePath)
        {
            return Path.GetFileName(filePath);
        }

        public static string GetFileNameWithoutExtension(string filePath)
        {
            return Path.GetFileNameWithoutExtension(filePath);
        }

        /// <summary>
        /// The extension without its dot, e.g. "mdb", as DatabaseExtensions names them; empty when
        /// the path has none.
        /// </summary>
        public static string GetExtension(string filePath)
        {
            return Path.GetExtension(filePath).TrimStart('.');
        }
    }
}
