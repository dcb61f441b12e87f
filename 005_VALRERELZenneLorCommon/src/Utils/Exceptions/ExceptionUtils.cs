using System;
using VALREREL.ZenneLor.Common.Utils.Files;
using VALREREL.ZenneLor.Common.Utils.Strings;

namespace VALREREL.ZenneLor.Common.Utils.Exceptions
{
    /// <summary>
    /// Turns exceptions into one-line log text.
    /// </summary>
    public class ExceptionUtils
    {
        /// <summary>
        /// Builds a single log message of the form: message, base exception message if any, then
        /// "Stack: " with file:line entries separated by commas.
        /// </summary>
        public static string PrepareErrorMessage(Exception ex)
        {
            string[] words = null;
            string[] stk;
            if (ex.StackTrace != null)
            {
                stk = ex.StackTrace.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                stk = new string[0];
            }
            string msg = ex.Message;
            for (int i = 0; i < stk.Length; i++)
            {
                try
                {
                    // Frames without a "file:line" part, such as those lacking symbols, make the
                    // indexing throw and are blanked in the catch.
                    words = stk[i].Split(new string[] { ") in " }, 2, StringSplitOptions.RemoveEmptyEntries);
                    words = words[1].Split(new string[] { ":line " }, 2, StringSplitOptions.RemoveEmptyEntries);
                    stk[i] = FileUtils.GetFileName(words[0]) + ":" + words[1];
                }
                catch
                {
                    stk[i] = string.Empty;
                }
            }
            if (ex.InnerException != null)
            {
                msg += Environment.NewLine + "Base: " + ex.GetBaseException().Message;
            }
            msg += Environment.NewLine + "Stack: ";
            for (int i = 0; i < stk.Length; i++)
            {
                if (!StringUtils.IsEmpty(stk[i]))
                {
                    msg += stk[i] + ", ";
                }
            }
            if (msg.EndsWith(", "))
            {
                msg = msg.Substring(0, (msg.Length - 2));
            }
            // When no frame survived, the empty "Stack: " suffix is removed.
            if (msg.EndsWith(Environment.NewLine + "Stack: "))
            {
                msg = msg.Substring(0, msg.Length - (Environment.NewLine + "Stack: ").Length);
            }
            return msg;
        }
    }
}
