/*
 * Stages the updater in an Html2Pdf folder under the user temp path. CopyToTemp writes the update
 * XML there and copies the updater, the main executable, their configs and libraries from the
 * install folder, overwriting older copies. CreateRoCheck copies the background check program into
 * the same folder and starts it hidden unless a process with that name is already running. Both
 * end by calling Util_001.GC_Collection.
 */
using System;
using System.Diagnostics;
using System.IO;
using log4net;

namespace DalvaTec.util
{
    public static class UpdateFolder
    {
        /// <summary>
        /// Path.GetTempPath ends with a separator, so this is an Html2Pdf folder directly under the
        /// temp directory; the paths built from it add their own backslash.
        /// </summary>
        private static string tempPath = Path.GetTempPath() + @"Html2Pdf";
        private static readonly ILog _logger = LogManager.GetLogger("AppLogger");
        /// <summary>
        /// Source paths are built by plain concatenation, so this value must end with a directory
        /// separator.
        /// </summary>
        private static string html2Pdf = Environment.GetEnvironmentVariable("Html2Pdf", EnvironmentVariableTarget.User) ?? Environment.GetEnvironmentVariable("Html2Pdf");

        /// <summary>
        /// 將更新檔及Update.exe，Html2Pdf.exe複製過去temp後關閉自己。
        /// </summary>
        /// <param name="Update_Xml"></param>
        public static void CopyToTemp(string Update_Xml)
        {
            // The folder is created only here, and CreateRoCheck copies into it without creating
            // it, so this method must run first.
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }

            // 更新檔寫入temp
            File.WriteAllText(tempPath + @"\Html2Pdf-update-items.xml", Update_Xml);

            //使用copy的方式，避免Html2Pdf.EXE因為虛擬化，不存在
            File.Copy(html2Pdf + "ICSharpCode.SharpZipLib.dll", tempPath + @"\ICSharpCode.SharpZipLib.dll", true);
            File.Copy(html2Pdf + "Html2PdfUpdater.exe", tempPath + @"\Html2PdfUpdater.exe", true);
            File.Copy(html2Pdf + "Html2PdfUpdater.exe.config", tempPath + @"\Html2PdfUpdater.exe.config", true);
            File.Copy(html2Pdf + "Html2Pdf.exe", tempPath + @"\Html2Pdf.exe", true);
            File.Copy(html2Pdf + "Html2Pdf.exe.config", tempPath + @"\Html2Pdf.exe.config", true);
            File.Copy(html2Pdf + "log4net.dll", tempPath + @"\log4net.dll", true);
            File.Copy(html2Pdf + "config.xml", tempPath + @"\config.xml", true);

            _logger.Info($@"[更新FLOW]複製更新程式至Temp。");

            // 釋放 UpdateCheck.exe 的檔案
            Util_001.GC_Collection();
        }

        /// <summary>
        /// 啟動背景輪巡程式，與045DMZ確認是否可以更新。
        /// </summary>
        public static void CreateRoCheck()
        {
            Process[] ProcessRun = Process.GetProcessesByName("Html2PdfUpdaterCheck");
            _logger.Info($@"[更新FLOW]啟動背景輪巡程式，與045DMZ確認是否可以更新。");

            // Only one instance is started: if any process with this name is running, nothing is
            // copied or launched, so its executable is not overwritten while in use.
            if (ProcessRun.Length == 0)
            {
                File.Copy(html2Pdf + @"Html2PdfUpdaterCheck.exe", tempPath + @"\Html2PdfUpdaterCheck.exe", true);
                File.Copy(html2Pdf + @"Html2PdfUpdaterCheck.exe.config", tempPath + @"\Html2PdfUpdaterCheck.exe.config", true);
                // Disposing the Process object only releases its handle; the started program keeps
                // running in a hidden window.
                using (Process extprocess = new Process())
                {
                    ProcessStartInfo start = new ProcessStartInfo
                    {
                        FileName = Path.Combine(tempPath, "Html2PdfUpdaterCheck.exe"),
                        CreateNoWindow = true,
                        UseShellExecute = true,
                        WindowStyle = ProcessWindowStyle.Hidden
                    };
                    extprocess.StartInfo = start;
                    extprocess.Start();
                }
            }

            // 釋放 UpdateCheck.exe 的檔案
            Util_001.GC_Collection();
        }
    }
}
