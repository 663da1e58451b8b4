/*
 * Echoes a message to the console and appends it, time-prefixed, to <yyyyMMdd>.log in the working
 * directory; the date is fixed at first use.
 */
using System;
using System.IO;
using System.Text;

namespace DalvaTec.Util
{
	/// <summary>
	/// Log 的摘要描述。
	/// </summary>
	public class Log
	{
		static string logpath=System.IO.Directory.GetCurrentDirectory()+@"\"+System.DateTime.Now.ToString("yyyyMMdd")+".log";

		public static void WriteLog(string msg)
		{
			System.Console.WriteLine(msg);
			File.AppendAllText(logpath,System.DateTime.Now.ToLongTimeString()+":"+msg+Environment.NewLine,Encoding.Default);
		}
	}
}
