/*
 * Runs a hidden form that polls for Html2Pdf updates, downloads them and hands off to the updater,
 * recording progress as a FLOW code in Config\UpdateRecord.xml. The codes are 10 on each poll, 20
 * at download start, 30 once a file arrives, 40 once its hash matches, and 00 on error. The
 * background worker reads the saved items file and the client version, may resume an earlier
 * download, builds the first request into UpdateXml and hooks timer1. Each tick either sends
 * UpdateXml to the server and rebuilds it from the reply, or, once it holds URLs, downloads and
 * hash-checks every file with up to three retries. A verified download leads to a Yes/No prompt,
 * and every path through it exits the process.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.Windows.Forms;
using DalvaTec.util;

namespace UpdateRollCheck
{
    public partial class UpdateRollCheck : System.Windows.Forms.Form
    {
        private static readonly ILog _logger = LogManager.GetLogger("AppLogger");
        /// <summary>
        /// Read only in backgroundWorker1_ProgressChanged to clamp the bar. It is never assigned,
        /// so it stays 0 and the clamp applies only to values above 100.
        /// </summary>
        private int stepNum;
        /// <summary>
        /// Request kinds for logUploadVersion: 1 sends func=updateStart and 2 sends
        /// func=updateFinish. Any other value is logged and no request is made.
        /// </summary>
        private static int Type_Log_Start = 1;
        private static int Type_Log_Finish = 2;
        /// <summary>
        /// Wraps download failures. RollCheckUpdate inspects only the Message, so the hash-mismatch
        /// text thrown by reTryDownload must keep its wording to get its dedicated dialog.
        /// </summary>
        public class MyException : Exception
        {
            public MyException(string message) : base(message) { }
        }
        /// <summary>
        /// Temp folder holding Html2Pdf-update-items.xml and Html2PdfUpdater.exe. GetTempPath ends
        /// with a separator, so this is a subfolder named Html2Pdf.
        /// </summary>
        private string tempPath = "";
        /// <summary>
        /// Tool folder, taken from the user-scope Html2Pdf environment variable first and the
        /// process environment second. Most paths below are built by plain concatenation, as in
        /// html2Pdf + "Config\UpdateRecord.xml", so the value must end with a separator.
        /// </summary>
        private string html2Pdf = "";
        /// <summary>
        /// Request/reply state shared by DoWork, every timer tick, getServerXml, DownLoadUpdateFile
        /// and CopyUpdateItemToBK. Once it contains a non-empty URL element, the next tick
        /// downloads instead of polling.
        /// </summary>
        private string UpdateXml = "";
        /// <summary>
        /// FLOW_TYPE from the saved items file. Exactly "UpdateByAuto" allows resuming through
        /// statusIs30 and is reported as byhand=FALSE; any other value is reported as byhand=TRUE.
        /// </summary>
        private string UpdateWay = "";
        /// <summary>
        /// Text of the first exec element in the saved items file. CopyUpdateItemToBK writes it
        /// back into the items files it saves.
        /// </summary>
        private string exec = ""; //執行檔
        /// <summary>
        /// Client version of the ALL update item in clientupdate.xml. It stays empty when no such
        /// item exists.
        /// </summary>
        private string OLD_VERSION = "";
        /// <summary>
        /// Counts poll ticks for the console trace in RollCheckUpdate.
        /// </summary>
        int i = 1;
        /// <summary>
        /// Sets both folders before starting the worker, because DoWork reads them; all further
        /// setup happens in DoWork. Any exception here closes the form.
        /// </summary>
        public UpdateRollCheck()
        {
            InitializeComponent();
            
            try
            {
                //暫存檔下載路徑
                tempPath = System.IO.Path.GetTempPath() + @"Html2Pdf";

                // 工具路徑
                html2Pdf = Environment.GetEnvironmentVariable("Html2Pdf", EnvironmentVariableTarget.User) ?? Environment.GetEnvironmentVariable("Html2Pdf");

                this.backgroundWorker1.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Close();
            }
        }

        /// <summary>
        /// btn_UpdateStop is created with Visible = false. When clicked, it requests worker
        /// cancellation, then disposes the form together with its components container, which owns
        /// timer1.
        /// </summary>
        private void btn_UpdateStop_Click(object sender, EventArgs e)
        {
            backgroundWorker1.CancelAsync();
            Dispose();
        }
        
        /// <summary>
        /// Runs on the worker thread. It reads the saved FLOW code and the items file, may resume a
        /// previous download, derives OLD_VERSION, builds the first request and attaches
        /// RollCheckUpdate to timer1. Any exception resets FLOW to 00, shows a message and exits
        /// the process.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                //<UPDATE>< FLOW >00</FLOW ></UPDATE >
                string Status = getUpdateStatus();
                
                // 取得下載檔中之動作(up_record內為 exe檔存在)
                XmlDocument doc_tempPath = new System.Xml.XmlDocument();
                // The items file must already exist in tempPath, or Load throws into the catch.
                doc_tempPath.Load( tempPath + @"\Html2Pdf-update-items.xml" );
                // QUEUE_NO and FLOW_TYPE are required: SelectSingleNode returns null for a missing
                // node, and InnerText then throws.
                string QUEUE_NO = doc_tempPath.SelectSingleNode("//QUEUE_NO").InnerText;
                UpdateWay = doc_tempPath.SelectSingleNode("//FLOW_TYPE").InnerText;
                // 取得還要啟動的程式
                if (doc_tempPath.SelectNodes("//exec").Count > 0)
                {
                    exec = doc_tempPath.SelectSingleNode("//exec").InnerText;
                }

                //檢查已下載狀態且為自動侯查
                if ((Status == "30") && (UpdateWay== "UpdateByAuto"))
                {
                    _logger.Info("[更新FLOW]_檢查發現先前更新狀態為已下載(30)，開始執行背景hashcode比對。");
                    // FLOW 30 means files arrived but were not yet confirmed with 40. statusIs30
                    // re-checks the files still in UpdateZip; if they all match it calls
                    // FinishDownload, which exits, and otherwise setup continues to a fresh poll.
                    statusIs30(doc_tempPath);
                }

                //A.取得Client 目前 介面
                List<string> ListURL = new List<string>();
                XmlDocument UpdateDoc = new XmlDocument();
                UpdateDoc.Load(System.IO.Path.Combine(html2Pdf, "clientupdate.xml"));
                // Among the nodes returned by Util_001.getEachTypeLastestVersion, the last whose
                // update-type upper-cases to ALL supplies OLD_VERSION.
                List<XmlNode> nodes = Util_001.getEachTypeLastestVersion(UpdateDoc.SelectNodes("//update-item"));
                string UpdateType;
                foreach (XmlNode node in nodes)
                {
                    UpdateType = node.SelectSingleNode("update-type").InnerText.ToUpper();
                    if (UpdateType == "ALL")
                    {
                        OLD_VERSION = node.SelectSingleNode("version-num").InnerText;
                    }
                }
                // With an empty URL list and no message this builds a poll request. An empty
                // QUEUE_NO gives VERSION_NO, APP_NAME, UPDATE_TYPE, FLOW_TYPE and QUEUE_NO; a
                // non-empty one also adds OLD_VERSION_NO (empty here) and MSG.
                UpdateXml = getUpdateXml(OLD_VERSION, ListURL, "", UpdateWay, QUEUE_NO, "");

                _logger.Info("[更新FLOW]_開始執行背景檢查作業....");
                // The handler is attached only after UpdateXml is set. The designer gives timer1 a
                // 30000 ms interval, so the first poll comes about 30 seconds later.
                this.timer1.Tick += new System.EventHandler(this.RollCheckUpdate);
                this.timer1.Enabled = true;
            }
            catch (System.Exception ex)
            {
                // Resets FLOW to 00 so that a later run does not try to resume.
                UpdateStatus("00");
                _logger.Error(string.Format("[更新FLOW]_輪巡機制發生錯誤：［{0}］{1}",ex.Message, ex.StackTrace));
                MessageBox.Show("背景處理更新檔下載過程發生錯誤。", "Html2Pdf更新作業");
                backgroundWorker1.CancelAsync();
                // Environment.Exit ends the whole process at once, including the hidden form's
                // message loop.
                Environment.Exit(0);

            }
        }

        /// <summary>
        /// Clamps the reported percentage to the bar's range. With stepNum 0, a value of 120
        /// becomes 100 because 100 - 0 &lt; 120. UserState must be non-null for the label text.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            int myValue = e.ProgressPercentage;

            if (100 - stepNum < myValue)
            {
                myValue = 100;
            }
            progressBar1.Value = myValue;
            lb_Msg.Text = e.UserState.ToString();
            this.lb_Msg.Refresh();
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
        }
        /// <summary>
        /// Re-verifies files from an earlier run. For each URL element in the items file, the name
        /// after the last '/' is looked up in html2Pdf + "UpdateZip\", so "a/b/pkg.zip" checks
        /// UpdateZip\pkg.zip. Missing files are skipped and the first mismatch stops the loop, so
        /// FinishDownload runs only when at least one file exists and every checked one matches.
        /// </summary>
        private void statusIs30(XmlDocument UpdateDoc)
        {
            bool blchkHashcode = false;
            List<string> ListURL = new List<string>();
            XmlNodeList nodes = UpdateDoc.SelectNodes("//URL");
            foreach (XmlNode node in nodes)
            {

                string sURI = node.InnerText;
                string ss = sURI;
                string[] info = ss.Split('/');
                int i = info.Length;
                string filename = info[i - 1].ToString();
                string localPath = html2Pdf + @"UpdateZip\" + filename;
                if (File.Exists(localPath))
                {
                    blchkHashcode = checkHashCode(sURI, localPath);
                    if (!blchkHashcode) break;
                }
            }

            if (blchkHashcode) {
                _logger.Info("[更新FLOW]_確認hashcode比對相符，詢問使用者是否準備進行檔案覆蓋作業。");
                FinishDownload();
            }
            else
            {
                _logger.Info("[更新FLOW]_hashcode比對不相符，進入排隊等待更新下載作業。");
            }
        }

        /// <summary>
        /// Overwrites Config\UpdateRecord.xml with a single FLOW element; for example "40" gives
        /// &lt;UPDATE&gt;&lt;FLOW&gt;40&lt;/FLOW&gt;&lt;/UPDATE&gt;. The Config folder must already
        /// exist, or WriteAllText throws.
        /// </summary>
        private void UpdateStatus(string Status)
        {
            string doc = "<UPDATE>" + "<FLOW>" + Status + "</FLOW>" + "</UPDATE>";
            File.WriteAllText(html2Pdf + @"Config\UpdateRecord.xml", doc);
            _logger.Info(string.Format("[更新FLOW]_更新狀態紀錄UpdateStatus=「{0}」", Status));
        }


        /// <summary>
        /// Returns "00" when the record file is missing or has no FLOW element; otherwise it
        /// returns the first FLOW text, such as "30" after a download whose hash has not yet been
        /// confirmed.
        /// </summary>
        private string getUpdateStatus()
        {
            string UpdateStatus = "00";
            XmlDocument doc = new XmlDocument();
            if (System.IO.File.Exists(html2Pdf + @"Config\UpdateRecord.xml"))
            {
                doc.Load(html2Pdf + @"Config\UpdateRecord.xml");
                if(doc.SelectNodes("//FLOW").Count>0)
                    UpdateStatus = doc.SelectSingleNode("//FLOW").InnerText;
            }
            return UpdateStatus;
        }

        /// <summary>
        /// Timer callback. It writes FLOW 10 on every tick, then branches on UpdateXml: with a
        /// non-empty URL it stops the timer and downloads, and otherwise it polls the server and
        /// rebuilds UpdateXml for the next tick. Any exception resets FLOW to 00, deletes UpdateZip
        /// with its contents, shows one of two messages and exits.
        /// </summary>
        private void RollCheckUpdate(object sender, EventArgs e)
        {
            //更新FLOW
            UpdateStatus("10");

            XmlDocument doc = new XmlDocument();
            // An empty UpdateXml leaves doc with no nodes, so the URL test fails and the poll
            // branch runs.
            if (UpdateXml != "")
            {
                doc.LoadXml(UpdateXml);
            }
            try
            {
                if (doc.SelectNodes("//URL").Count > 0 && doc.SelectSingleNode("//URL").InnerText != "")
                {
                    // The timer is stopped first so that no new tick re-enters this handler while
                    // the download and the FinishDownload dialog are pending.
                    timer1.Enabled = false;
                    // GetAwaiter().GetResult() blocks until DownLoadUpdateFile ends and rethrows
                    // its MyException unwrapped. The catch below therefore sees the original
                    // message rather than an AggregateException.
                    System.Threading.Tasks.Task.Run(DownLoadUpdateFile).GetAwaiter().GetResult();
                    
                    //下載完成，準備進行複製檔案
                    string Status = getUpdateStatus();
                    // DownLoadUpdateFile writes 40 after each file's hash matches, so 40 here
                    // means the last file was verified.
                    if (Status == "40")
                    {
                        FinishDownload();
                    }
                    else
                    {
                        _logger.Error(string.Format("[更新FLOW]_多次下載更新檔案或是驗證hashcode發生錯誤，結束輪巡機制。"));
                        backgroundWorker1.CancelAsync();
                        Environment.Exit(0);
                    }

                }
                else
                {
                    _logger.Info(string.Format("[更新FLOW]_組成詢問的更新Xml資訊=「{0}」", UpdateXml));
                    // The reply must contain VERSION_NO, MSG and QUEUE_NO elements. If one is
                    // missing, getServerXml throws and the catch ends the program.
                    string ret = Util_001.CheckVersionUpdate(UpdateXml);
                    getServerXml(ret);

                    _logger.Info(string.Format("[更新FLOW]_取得Server回傳的更新Xml資訊=「{0}」", ret));

                    Console.WriteLine(string.Format("({0})=======測試計時器======={1}", i, UpdateXml));
                    i++;
                }
            }
            catch (Exception ex)
            {
                // Removing the partial UpdateZip folder together with FLOW 00 keeps a later run
                // from resuming with these files.
                UpdateStatus("00");
                if (Directory.Exists(html2Pdf + @"UpdateZip\")) System.IO.Directory.Delete(html2Pdf + @"UpdateZip\", true);
                _logger.Error(string.Format("[更新FLOW]_背景輪巡機制更新失敗。{0}{1}", ex.Message, ex.StackTrace));
                // This text matches the MyException raised by reTryDownload after three failed
                // attempts. All other failures get the generic advice about the network and
                // running conversions.
                if (ex.Message.IndexOf("雜湊值比對錯誤") > -1)
                {
                    MessageBox.Show(ex.Message, "Html2Pdf更新作業");
                }
                else
                {
                    MessageBox.Show("更新失敗可能原因為：\n1.請確認網路環境正常，再重新點選雙箭頭更新\n2.如有正在執行中的轉檔流程，請務必等候全部流程結束後再執行更新作業。", "Html2Pdf更新作業");
                }
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Turns the server reply into the next UpdateXml. If any non-empty URL exists, the request
        /// carries the reply's VERSION_NO with OLD_VERSION as OLD_VERSION_NO, so the next tick
        /// downloads. Otherwise the client's OLD_VERSION is resent with the reply's MSG and
        /// QUEUE_NO, and polling continues. A MSG of exactly "OK" reduces the request to
        /// VERSION_NO, MSG and FLOW_TYPE, with no URLs.
        /// </summary>
        private void getServerXml(string serverXml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(serverXml);
            List<string> Url = new List<string>();
            if (doc.SelectNodes("//URL").Count > 0)
            {
                string sURI;
                foreach (XmlNode node in doc.SelectNodes("//URL"))
                {
                    sURI = node.InnerText;
                    if (sURI != "")
                    {
                        Url.Add(sURI);
                    }
                }
            }
            string Version = doc.SelectSingleNode("//VERSION_NO").InnerText;
            string Msg = doc.SelectSingleNode("//MSG").InnerText;
            string QueueNo = doc.SelectSingleNode("//QUEUE_NO").InnerText;
            if (Url.Count > 0)
                UpdateXml = getUpdateXml(Version, Url, Msg, UpdateWay, QueueNo, OLD_VERSION);
            else
                UpdateXml = getUpdateXml(OLD_VERSION, Url, Msg, UpdateWay, QueueNo, "");

        }

        /// <summary>
        /// Asks whether to apply the download now, and both answers end the process. Yes runs
        /// KillProcess on every running process and starts Html2PdfUpdater.exe from tempPath. No
        /// copies the temp items file into UpdateZip and leaves FLOW as last written.
        /// </summary>
        private void FinishDownload()
        {
            DialogResult msgBoxResult = MessageBox.Show("已將更新檔下載完成，是否馬上進行更新?\n如點選「是」會關閉目前正在執行中的轉檔工具。\n請先確認轉檔工具沒有正在進行轉檔作業。", "Html2Pdf更新作業", MessageBoxButtons.YesNo);
            if (msgBoxResult == DialogResult.Yes)
            {
                Process[] allProc = Process.GetProcesses();
                foreach (Process p1 in allProc)
                {
                    KillProcess(p1);
                }

                ProcessStartInfo StartInfo = new ProcessStartInfo();
                StartInfo = new ProcessStartInfo(Path.Combine(tempPath, "Html2PdfUpdater.exe"));

                Process.Start(StartInfo);
                backgroundWorker1.CancelAsync();
                Environment.Exit(0);
            }
            else
            {
                XmlDocument execUpdate = new XmlDocument();
                execUpdate.Load(tempPath + @"\Html2Pdf-update-items.xml");
                string execstr = execUpdate.InnerXml;
                File.WriteAllText(html2Pdf + @"UpdateZip\Html2Pdf-update-items.xml", execstr);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Saves UpdateXml to both tempPath and UpdateZip. When exec is set, it is first inserted
        /// into UpdateXml itself, turning "...&lt;/UPDATE&gt;" into
        /// "...&lt;exec&gt;x.exe&lt;/exec&gt;&lt;/UPDATE&gt;" for exec "x.exe". The saved copy is
        /// the items file that DoWork, statusIs30, KillProcess and FinishDownload load later.
        /// </summary>
        private void CopyUpdateItemToBK()
        {
            // 放入執行檔
            if (exec != "")
            {
                UpdateXml = UpdateXml.Replace("</UPDATE>", "<exec>" + exec + "</exec></UPDATE>");
            }
            File.WriteAllText(tempPath + @"\Html2Pdf-update-items.xml", UpdateXml);
            File.WriteAllText(html2Pdf + @"UpdateZip\Html2Pdf-update-items.xml", UpdateXml);
        }

        /// <summary>
        /// Downloads each URL in UpdateXml into html2Pdf + "UpdateZip", creating the folder when
        /// needed. FLOW moves to 20 at start, to 30 after each file arrives and to 40 after its
        /// hash matches, and a mismatch hands the file to reTryDownload. Start and finish are
        /// reported to the server with the QUEUE_NO. Any exception is rethrown as MyException
        /// carrying only the message.
        /// </summary>
        private void DownLoadUpdateFile()
        {
            //更新FLOW
            UpdateStatus("20");

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(UpdateXml);

            int myCnt = doc.SelectNodes("//URL").Count;
            // Request XML that contains URLs always carries QUEUE_NO, because getUpdateXml adds it
            // in that shape.
            string QUEUE_NO = doc.SelectSingleNode("//QUEUE_NO").InnerText;
            string Path = html2Pdf + @"UpdateZip";
            if (!Directory.Exists(Path))
            {
                Directory.CreateDirectory(Path);
            }

            try
            {
                if (myCnt > 0)
                {
                    XmlNodeList nodes = doc.SelectNodes("//URL");
                    logUploadVersion(Type_Log_Start, QUEUE_NO);
                    foreach (XmlNode node in nodes)
                    {

                        string sURI = node.InnerText;
                        Uri FileUri = new Uri(sURI);
                        string ss = sURI;
                        string[] info = ss.Split('/');
                        int i = info.Length;
                        // The file name is the last '/'-separated segment, so "a/b/pkg.zip" is
                        // saved as UpdateZip\pkg.zip.
                        string filename = info[i - 1].ToString();
                        string clientFilePath = Path + "\\" + filename;
                        _logger.Warn("[更新FLOW]_下載 uri:" + sURI + ",  to Path:" + Path + ",  更新模組.....[開始]");
                        #region 下載模組

                        // Download file using MyWebClient

                        using (Common.MyWebClient webClient = new Common.MyWebClient())
                        {
                            // "ALL" is passed as the async user-state token. The loop below waits
                            // until IsBusy turns false, so the file is complete before hashing
                            // starts.
                            webClient.DownloadFileAsync(FileUri, clientFilePath, "ALL");

                            do
                            {

                            } while (webClient.IsBusy);
                            // 30 marks a file that has arrived but is not yet verified. For an
                            // UpdateByAuto run, the next DoWork re-checks it through statusIs30.
                            UpdateStatus("30");
                            bool blchkHashcode = checkHashCode(FileUri.ToString(), clientFilePath);

                            if (!blchkHashcode)
                            {
                                _logger.Warn("[更新FLOW]_首次下載，雜湊值比對錯誤。");
                                _logger.Info("==========啟動ReDownload更新檔機制==========");
                                // reTryDownload either records 40 and returns, or throws, so the
                                // loop moves to the next URL only after a verified file.
                                reTryDownload(webClient, blchkHashcode, FileUri, clientFilePath, sURI, QUEUE_NO);
                            }
                            else
                            {
                                _logger.Warn("[更新FLOW]_下載 uri:" + sURI + ",  to Path:" + clientFilePath + ",  更新模組.....[結束]");

                                CopyUpdateItemToBK();

                                //下載結束，次序加一
                                UpdateStatus("40");
                            }
                        }
                        #endregion


                    }
                    // Reached only when every file was verified, because a failed retry throws
                    // past this line.
                    logUploadVersion(Type_Log_Finish, QUEUE_NO);
                }
            }
            catch (Exception ex)
            {
                throw new MyException(ex.Message);
            }
        }

        /// <summary>
        /// Makes up to three more download-and-hash attempts (i = 1, 2, 3) into the same path, and
        /// overwrites the passed flag. On success it saves the items files, writes FLOW 40 and
        /// breaks with i at most 3. An exception inside an attempt is logged and counts as a failed
        /// attempt.
        /// </summary>
        private void reTryDownload(Common.MyWebClient webClient, bool blchkHashcode, Uri uri, string FileFullPath, string Url, string Queue_No)
        {
            int i = 1;
            while (i < 4)
            {
                try
                {
                    webClient.DownloadFileAsync(uri, FileFullPath, "ALL");

                    do
                    {

                    } while (webClient.IsBusy);

                    blchkHashcode = checkHashCode(uri.ToString(), FileFullPath);
                    if (blchkHashcode)
                    {
                        _logger.Warn("[更新FLOW]_下載 uri:" + Url + ",  to Path:" + FileFullPath + ",  更新模組.....[結束]");
                        
                        CopyUpdateItemToBK();
                        UpdateStatus("40");
                        break;
                    }
                    else
                    {
                        _logger.Error(string.Format("[更新FLOW]_第{0}次====>雜湊值比對錯誤，本次更新失敗!", i));


                    }
                }
                catch (Exception ex)
                {
                    //http://stackoverflow.com/questions/16493632/file-is-being-used-by-another-process-error-while-downloading-on-wcf-4-0/16844496#16844496
                    //http://stackoverflow.com/questions/6317073/how-to-close-the-file-after-downloading-with-webclient-downloadfile-in-c
                    System.GC.Collect();
                    // Together with Collect, this runs pending finalizers so that objects left
                    // over from the failed attempt can release the target file before the next
                    // try.
                    System.GC.WaitForPendingFinalizers();
                    _logger.Info("===[更新FLOW]_錯誤訊息:" + ex.ToString() + "。「第" + i + "次retry 」===");
                }
                i++;
            }
            // True only after all three attempts failed: i ends at 4, whereas a success breaks
            // with i at most 3.
            if (i > 3)
            {
                _logger.Error("[更新FLOW]_雜湊值比對錯誤，本次更新失敗!");
                throw new MyException("雜湊值比對錯誤，本次更新失敗!");
            }
        }

        /// <summary>
        /// Returns true only when the hash string from Common.GetServerFileHashCode for the URI
        /// equals the local file's hash from Common.GetClientFileHashCode. The comparison is
        /// ordinal and case-sensitive, and an exception from either call counts as a mismatch.
        /// </summary>
        private bool checkHashCode(string sURI, string sPath)
        {
            bool blchkHashcode = true;
            try
            {
                string serverHashCode = Common.GetServerFileHashCode(sURI);
                string clientHashCode = Common.GetClientFileHashCode(sPath);
                _logger.Info(string.Format("雜湊值比對 serverHashCode={0},clientHashCode={1}", serverHashCode, clientHashCode));

                if (!clientHashCode.Equals(serverHashCode))
                {
                    _logger.Warn(string.Format("雜湊值比對錯誤，本次更新失敗!uri={0},filePath={1}", sURI, sPath));
                    _logger.Warn(string.Format("serverHashCode={0},clientHashCode={1}", serverHashCode, clientHashCode));
                    blchkHashcode = false;
                }
            }
            catch (Exception ex)
            {

                _logger.Error(string.Format("雜湊值比對錯誤!uri={0},filePath={1}", sURI, sPath));
                _logger.Error(string.Format("雜湊值比對錯誤!ex={0}", ex.StackTrace));
                blchkHashcode = false;
            }
            return blchkHashcode;
        }

        #region "記錄版次相關"

        /// <summary>
        /// Reports download start (type 1) or finish (type 2) as a GET query; the result affects
        /// only the log. For example, an automatic run with queue "Q7" and type 1 sends
        /// url?func=updateStart&amp;appname=HTML2PDF&amp;byhand=FALSE&amp;identifyId=Q7.
        /// </summary>
        private void logUploadVersion(int type, string identifyId)
        {
            String url = DalvaTec.Util.Config.ServerUrl("https://updates.example/S045/UpdateVersionLogServlet");
            String requestUrl = "";
            String logInfo = "";
            String byHand = "";
            string appname = "HTML2PDF";

            _logger.Info("版本下載紀錄");
            // 自動或手動
            if (UpdateWay != "UpdateByAuto")
            {
                byHand = "TRUE";
            }
            else
            {
                byHand = "FALSE";
            }
            if (type == Type_Log_Start)
            {
                requestUrl = string.Format("{0}?func=updateStart&appname={1}&byhand={2}&identifyId={3}", url, appname, byHand, identifyId);
                logInfo = "準備版本下載";
            }
            else if (type == Type_Log_Finish)
            {
                requestUrl = string.Format("{0}?func=updateFinish&appname={1}&byhand={2}&identifyId={3}", url, appname, byHand, identifyId);
                logInfo = "完成版本下載";
            }
            else
            {
                _logger.Warn("執行作業指定錯誤，未執行版本下載紀錄! 指定的作業類別為 = " + type);
                return;
            }
            String retVal = callServlet(requestUrl);


            if (retVal.Equals("success"))
            {
                _logger.Info(string.Format("紀錄{0}成功! 識別碼:{1}, 回傳值: {2}", logInfo, identifyId, retVal));
            }
            else
            {
                _logger.Warn(string.Format("紀錄{0}失敗! 識別碼:{1}, 回傳值: {2}", logInfo, identifyId, retVal));
            }
        }

        /// <summary>
        /// Returns the response body, or "" when the request throws. logUploadVersion then treats
        /// "" as a non-"success" reply.
        /// </summary>
        private String callServlet(String url)
        {
            string strContent = "";
            using (WebClient client = new WebClient())
            {

                try
                {
                    strContent = client.DownloadString(url);
                }
                catch (Exception ex)
                {
                    _logger.Error("無法連線至Servlet " + ex.StackTrace);
                }

            }

            return strContent;
        }

        /// <summary>
        /// Decides for one process whether to end it. Listed tool names end only when their main
        /// window title matches through TitleName; a name containing Html2Pdf ends unless it also
        /// contains Html2PdfUpdaterCheck; WINWORD ends only when the temp items file has an exec
        /// element. Errors are logged so FinishDownload's loop goes on to the next process.
        /// </summary>
        private void KillProcess(Process p1)
        {
            //列出所有正在執行中的processName
            //http://stackoverflow.com/questions/9402820/close-all-running-programs-in-c-sharp
            //http://stackoverflow.com/questions/4704063/c-sharp-information-on-all-running-processes
            try
            {
                XmlDocument doc_tempPath = new System.Xml.XmlDocument();
                doc_tempPath.Load(tempPath + @"\Html2Pdf-update-items.xml");

                string ProcessName = p1.ProcessName;
                switch (ProcessName)
                {
                    case "GoodsList":
                        TitleName(p1, "指定使用商品╱服務類別及名稱");
                        break;
                    case "Marks":
                        TitleName(p1, "Marks");
                        break;
                    case "MSWord2Pdf":
                        TitleName(p1, "歡迎使用MSWord2Pdf指令模式轉檔工具");
                        break;
                    case "DrawingsEditor":
                        TitleName(p1, "專利圖式製作小工具");
                        break;
                    case "SYVEBEX PDF轉JPG小工具":
                        TitleName(p1, "PDF 轉 JPG 工具");
                        break;
                    case "Syvebex.DrawingHelper":
                        TitleName(p1, "專利商標圖檔小幫手");
                        break;
                    case "Book":
                        TitleName(p1, "通訊錄");
                        break;
                    case "CheckList":
                        TitleName(p1, "附送書件");
                        break;
                    case "TrueTypeCheck":
                        TitleName(p1, "自造字檢核小工具");
                        break;
                }
                if (p1.ProcessName.IndexOf("Html2Pdf") > -1)
                {
                    if (p1.ProcessName.IndexOf("Html2PdfUpdaterCheck") < 0)
                    {
                        _logger.Info("關閉工具名稱：" + p1.ProcessName);
                        Console.WriteLine("關閉工具名稱：" + p1.ProcessName);
                        // WaitForExit(1000) gives the process up to one second to exit by itself
                        // before Kill.
                        p1.WaitForExit(1000);
                        p1.Kill();
                        p1.CloseMainWindow();
                        
                    }
                }
                if (p1.ProcessName.IndexOf("WINWORD") > -1)
                {
                    if (doc_tempPath.SelectNodes("//exec").Count > 0)
                    {
                        _logger.Info("關閉工具名稱：" + p1.ProcessName);
                        Console.WriteLine("關閉工具名稱：" + p1.ProcessName);
                        p1.WaitForExit(1000);
                        p1.Kill();
                        p1.CloseMainWindow();
                        
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format("[更新FLOW]_關閉[{0}]出現錯誤。ERROR：{1}", p1.Id, ex.Message));
                
            }
        }

        /// <summary>
        /// Ends the process only when its MainWindowTitle equals Title exactly. A tool with the
        /// same process name but a different window title keeps running.
        /// </summary>
        private void TitleName(Process p1, string Title)
        {
            if (p1.MainWindowTitle.Equals(Title))
            {
                _logger.Info("關閉工具名稱：" + p1.ProcessName);
                Console.WriteLine("關閉工具名稱：" + p1.ProcessName);
                p1.WaitForExit(1000);
                p1.Kill();
                p1.CloseMainWindow();
            }
        }

        /// <summary>
        /// Builds the UPDATE XML in one of four shapes. MSG exactly "OK" gives VERSION_NO, MSG and
        /// FLOW_TYPE. No queue number and no URLs gives the first poll: VERSION_NO, APP_NAME,
        /// UPDATE_TYPE, FLOW_TYPE and QUEUE_NO. URLs give the download request: VERSION_NO,
        /// OLD_VERSION_NO, each URL, MSG, QUEUE_NO and FLOW_TYPE. A queue number without URLs
        /// repeats the poll and adds OLD_VERSION_NO and MSG. Count is read before any null test, so
        /// upDateUrl must not be null.
        /// </summary>
        public static string getUpdateXml(string Version, List<string> upDateUrl, string upDateMsg, string upDateWay, string upDateNo, string OLD_VERSION)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode updroot = doc.CreateElement("UPDATE");

            //製作回復訊息
            if (upDateMsg != "" && upDateMsg == "OK")
            {
                XmlNode versionNoXmlNode = doc.CreateElement("VERSION_NO");//Created an element node.
                // Values are assigned through InnerXml and parsed as markup, so text containing &
                // or < must already be escaped.
                versionNoXmlNode.InnerXml = Version;
                updroot.AppendChild(versionNoXmlNode);
                XmlNode MsgNoXmlNode = doc.CreateElement("MSG");//Created an element node.
                MsgNoXmlNode.InnerXml = upDateMsg;
                updroot.AppendChild(MsgNoXmlNode);
                XmlNode flowNoXmlNode = doc.CreateElement("FLOW_TYPE");//Created an element node.
                flowNoXmlNode.InnerXml = upDateWay;
                updroot.AppendChild(flowNoXmlNode);

            }
            else if (upDateNo == "" && upDateUrl.Count == 0)
            {
                XmlNode versionNoXmlNode = doc.CreateElement("VERSION_NO");//Created an element node.
                versionNoXmlNode.InnerXml = Version;
                updroot.AppendChild(versionNoXmlNode);
                XmlNode appNameXmlNode = doc.CreateElement("APP_NAME");//Created an element node.
                appNameXmlNode.InnerXml = "Html2Pdf";
                updroot.AppendChild(appNameXmlNode);
                XmlNode updTypeXmlNode = doc.CreateElement("UPDATE_TYPE");//Created an element node.
                updTypeXmlNode.InnerXml = "ALL";
                updroot.AppendChild(updTypeXmlNode);
                XmlNode flowNoXmlNode = doc.CreateElement("FLOW_TYPE");//Created an element node.
                flowNoXmlNode.InnerXml = upDateWay;
                updroot.AppendChild(flowNoXmlNode);
                XmlNode QueueNoXmlNode = doc.CreateElement("QUEUE_NO");//Created an element node.
                QueueNoXmlNode.InnerXml = upDateNo;
                updroot.AppendChild(QueueNoXmlNode);

            }
            else
            {
                if (upDateUrl != null && upDateUrl.Count > 0)
                {
                    XmlNode versionNoXmlNode = doc.CreateElement("VERSION_NO");//Created an element node.
                    versionNoXmlNode.InnerXml = Version;
                    updroot.AppendChild(versionNoXmlNode);

                    XmlNode oldVersionNoXmlNode = doc.CreateElement("OLD_VERSION_NO");//Created an element node.
                    oldVersionNoXmlNode.InnerXml = OLD_VERSION;
                    updroot.AppendChild(oldVersionNoXmlNode);

                    // URL elements follow list order, so ["a/p1.zip","a/p2.zip"] gives two URL
                    // elements that DownLoadUpdateFile fetches in that order.
                    foreach (string u in upDateUrl)
                    {
                        XmlNode updurlXmlNode = doc.CreateElement("URL");//Created an element node.
                        updurlXmlNode.InnerXml = u;
                        updroot.AppendChild(updurlXmlNode);
                    }

                    XmlNode MsgNoXmlNode = doc.CreateElement("MSG");//Created an element node.
                    MsgNoXmlNode.InnerXml = upDateMsg;
                    updroot.AppendChild(MsgNoXmlNode);

                    XmlNode QueueNoXmlNode = doc.CreateElement("QUEUE_NO");//Created an element node.
                    QueueNoXmlNode.InnerXml = upDateNo;
                    updroot.AppendChild(QueueNoXmlNode);

                    XmlNode flowNoXmlNode = doc.CreateElement("FLOW_TYPE");//Created an element node.
                    flowNoXmlNode.InnerXml = upDateWay;
                    updroot.AppendChild(flowNoXmlNode);
                }
                else if (upDateNo != "")
                {
                    XmlNode versionNoXmlNode = doc.CreateElement("VERSION_NO");//Created an element node.
                    versionNoXmlNode.InnerXml = Version;
                    updroot.AppendChild(versionNoXmlNode);

                    XmlNode oldVersionNoXmlNode = doc.CreateElement("OLD_VERSION_NO");//Created an element node.
                    oldVersionNoXmlNode.InnerXml = OLD_VERSION;
                    updroot.AppendChild(oldVersionNoXmlNode);
                    XmlNode appNameXmlNode = doc.CreateElement("APP_NAME");//Created an element node.
                    appNameXmlNode.InnerXml = "Html2Pdf";
                    updroot.AppendChild(appNameXmlNode);
                    XmlNode updTypeXmlNode = doc.CreateElement("UPDATE_TYPE");//Created an element node.
                    updTypeXmlNode.InnerXml = "ALL";
                    updroot.AppendChild(updTypeXmlNode);
                    XmlNode MsgNoXmlNode = doc.CreateElement("MSG");//Created an element node.
                    MsgNoXmlNode.InnerXml = upDateMsg;
                    updroot.AppendChild(MsgNoXmlNode);
                    XmlNode QueueNoXmlNode = doc.CreateElement("QUEUE_NO");//Created an element node.
                    QueueNoXmlNode.InnerXml = upDateNo;
                    updroot.AppendChild(QueueNoXmlNode);
                    XmlNode flowNoXmlNode = doc.CreateElement("FLOW_TYPE");//Created an element node.
                    flowNoXmlNode.InnerXml = upDateWay;
                    updroot.AppendChild(flowNoXmlNode);
                }
            }

            return updroot.OuterXml.ToString();
        }

        /// <summary>
        /// Sizes use integer KB: 2048 of 10240 bytes at 20% reads "2/10KB" and "20%". UserState
        /// must be non-null.
        /// </summary>
        private void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            string sMsg = e.UserState.ToString();
            sMsg = sMsg + "模組已下載" + (e.BytesReceived / 1024).ToString() + "/" + (e.TotalBytesToReceive / 1024).ToString() + "KB，已完成" + e.ProgressPercentage + "%";

            _logger.Info(sMsg);


        }

        /// <summary>
        /// Only logs a failed download and does not rethrow. UserState must be non-null for the
        /// message.
        /// </summary>
        private void webClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                _logger.Error("[" + e.Error.Message + "]" + e.Error.InnerException + " ===========>> " + e.UserState.ToString() + "模組下載發生錯誤執行終止。");
                _logger.Error(e.Error.StackTrace);
            }
        }
        #endregion
    }
}
