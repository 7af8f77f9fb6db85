/*
 * Appends entries to a daily log file. The file name is fixed when the object is built, as the
 * given base name plus a dash, the date as yyyyMMdd, and .Dat.
 */
using System;
using System.IO;


namespace BriviTia
{
    public class ProcessOutWardTransaction
    {
        public string LOGFILENAME = "";

        public ProcessOutWardTransaction(string LogFileName)
        {
            LOGFILENAME = LogFileName + "-" + DateTime.Now.ToString("yyyyMMdd") + ".Dat";
        }

        /// <summary>
        /// The dashed separator line is written bare. Every other entry gets a timestamp line on a
        /// 12-hour clock first and a blank line after it. Any write failure is ignored.
        /// </summary>
        public void WriteLog(string path, string content)
        {
            try
            {
                if (content == "----------------------------------------------------------------------------------------------------------")
                {
                    System.IO.File.AppendAllText(path, content + "\r\n");
                }
                else
                {
                    System.IO.File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:ffffff tt") + "\r\n" + content + "\r\n\r\n");
                }
            }
            catch (Exception) { }
        }
    }
}
