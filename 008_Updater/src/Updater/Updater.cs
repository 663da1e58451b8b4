/*
 * A BackgroundWorker wired up in the designer drives the update. The Load handler starts it, and
 * DoWork does all the file work off the UI thread. DoWork sends a percentage and a message through
 * ReportProgress to the ProgressChanged handler, which updates the bar and label.
 * RunWorkerCompleted then either shows the error or starts the program again, and closes the form
 * in both cases. DoWork sets status 20 on entry, 70 on success and 00 on any exception.
 */
using log4net;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using Updater.util;

namespace Updater
{
    /// <summary>
    /// 套用更新：讀 %TEMP%\Html2Pdf\Html2Pdf-update-items.xml，下載各URL(雜湊值比對)、備份將被覆蓋的檔案、
    /// 解壓至安裝資料夾，記錄FLOW(70完成)，再啟動exec或Html2Pdf.exe。
    /// </summary>
    public partial class Updater : Form
    {
        private static readonly ILog _logger = LogManager.GetLogger("AppLogger");
        private string tempPath = Path.GetTempPath() + @"Html2Pdf";
        /// <summary>
        /// Read from the user's environment first, then from the process's; every install, backup
        /// and zip path below is built on this folder.
        /// </summary>
        private string html2Pdf = Environment.GetEnvironmentVariable("Html2Pdf", EnvironmentVariableTarget.User) ?? Environment.GetEnvironmentVariable("Html2Pdf");
        /// <summary>
        /// Stays empty when the items file has no exec element, which makes the restart fall back
        /// to Html2Pdf.exe.
        /// </summary>
        private string exec = ""; //執行檔

        public Updater()
        {
            InitializeComponent();
        }

        private void Updater_Load(object sender, EventArgs e)
        {
            backgroundWorker1.RunWorkerAsync();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(tempPath + @"\Html2Pdf-update-items.xml");
                // QUEUE_NO and FLOW_TYPE must exist: a missing one throws here, and the update
                // fails with status 00.
                string QUEUE_NO = doc.SelectSingleNode("//QUEUE_NO").InnerText;
                string UpdateWay = doc.SelectSingleNode("//FLOW_TYPE").InnerText;
                if (doc.SelectNodes("//exec").Count > 0)
                {
                    exec = doc.SelectSingleNode("//exec").InnerText;
                }
                XmlNodeList urls = doc.SelectNodes("//URL");
                // With no OLD_VERSION_NO element, the backups go straight into the Backup folder.
                string backupPath = Path.Combine(html2Pdf, "Backup", doc.SelectSingleNode("//OLD_VERSION_NO")?.InnerText ?? "");

                DownloadFiles.UpdateStatus("20");
                DownloadFiles.logUploadVersion(1, QUEUE_NO, UpdateWay);
                int step = 0;
                foreach (XmlNode node in urls)
                {
                    // This is plain concatenation, so html2Pdf must end in a separator;
                    // C:\Html2Pdf\ gives C:\Html2Pdf\UpdateZip\a.zip.
                    string zipPath = html2Pdf + @"UpdateZip\" + Path.GetFileName(node.InnerText);
                    // Each URL makes two reports, which split the range 0-100. With two URLs,
                    // steps 0 to 3 give 0, 25, 50 and 75, and the final report gives 100. With no
                    // URLs the loop body never runs, so the division is never reached.
                    backgroundWorker1.ReportProgress(step++ * 100 / (urls.Count * 2), "下載更新檔：" + Path.GetFileName(zipPath));
                    DownloadFiles.DownLoadUpdateFile(node.InnerText, zipPath, UpdateWay, QUEUE_NO);

                    backgroundWorker1.ReportProgress(step++ * 100 / (urls.Count * 2), "備份及更新檔案：" + Path.GetFileName(zipPath));
                    // Every existing file the zip will overwrite is copied to the backup folder
                    // first, keeping the entry's sub-folders. New files have nothing to back up.
                    using (ZipFile zip = new ZipFile(zipPath))
                    {
                        foreach (ZipEntry entry in zip)
                        {
                            string target = Path.Combine(html2Pdf, entry.Name);
                            if (entry.IsFile && File.Exists(target))
                            {
                                string backup = Path.Combine(backupPath, entry.Name);
                                Directory.CreateDirectory(Path.GetDirectoryName(backup));
                                File.Copy(target, backup, true);
                            }
                        }
                    }
                    _logger.Info("[更新FLOW]_備份至 " + backupPath + "，解壓縮 " + zipPath);
                    new FastZip().ExtractZip(zipPath, html2Pdf, null);
                }

                DownloadFiles.logUploadVersion(2, QUEUE_NO, UpdateWay);
                DownloadFiles.UpdateStatus("70");
                backgroundWorker1.ReportProgress(100, "更新完成");
            }
            catch (Exception ex)
            {
                DownloadFiles.UpdateStatus("00");
                _logger.Error(string.Format("[更新FLOW]_更新失敗。{0}{1}", ex.Message, ex.StackTrace));
                // Rethrowing puts the failure in e.Error, so RunWorkerCompleted shows it and skips
                // the restart.
                throw;
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar1.Value = e.ProgressPercentage;
            lb_Msg.Text = e.UserState.ToString();
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Html2Pdf更新作業");
            }
            else
            {
                // 重新啟動工具
                Process.Start(new ProcessStartInfo(Path.Combine(html2Pdf, exec == "" ? "Html2Pdf.exe" : exec)) { WorkingDirectory = html2Pdf });
            }
            // This is reached on success and on failure, so the form never stays open after the
            // worker ends.
            Close();
        }
    }
}
