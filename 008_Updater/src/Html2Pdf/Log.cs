/*
 * Writes each message to the console and appends it, prefixed with the time of day, to a dated log
 * file in the current directory.
 */
using System;
using System.IO;
using System.Text;

namespace Html2Pdf
{
    public class Log
    {
        /// <summary>
        /// The path and its date are fixed once, when the class first initializes, so a process
        /// running past midnight keeps writing to the earlier day's file.
        /// </summary>
        static string logpath = Directory.GetCurrentDirectory() + "\\" + DateTime.Now.ToString("yyyyMMdd")+".log";

        public static void WriteLog(String msg)
        {
            Console.WriteLine(msg);
            File.AppendAllText(logpath, DateTime.Now.ToLongTimeString() + ":"+msg + Environment.NewLine, Encoding.Default);
        }
    }
}
