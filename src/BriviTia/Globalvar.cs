/*
 * Holds two static strings, a transaction-posting ID and a log file path, shared by all code in
 * the process and starting empty rather than null.
 */
namespace BriviTia
{
    public class Globalvar
    {
        public static string Para_TransPostId = "";
        public static string Para_LogFilePath = "";

        /// <summary>
        /// The property and the public field read and write the same storage.
        /// </summary>
        public static string TransPostId
        {
            get { return Para_TransPostId; }
            set { Para_TransPostId = value; }
        }
        public static string LogFilePath
        {
            get { return Para_LogFilePath; }
            set { Para_LogFilePath = value; }
        }
    }
}
