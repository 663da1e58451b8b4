/*
 * Starts the editor after several preparation steps. It creates a daily detailed log, stores the
 * program folder in the user-level Html2Pdf environment variable, encrypts a plain proxy password
 * in config.xml, and downloads config.xml and book.mdb when they are missing, falling back to
 * copies under Config. On an OS version of 6 or higher it replaces product.xml when the file is
 * missing or the server holds a newer version, then asks the update service whether a program
 * update exists. Most paths end in goToMainForm, but an accepted update may start the external
 * updater instead. Config\UpdateRecord.xml holds a FLOW code that ChangeUpdateStatus rewrites
 * before an update is launched or skipped.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using log4net;
using System.Windows.Forms;
using System.Data;
using DalvaTec;
using System.Xml;
using DalvaTec.util;
using DalvaTec.Util;
using AESClass = Updater.Common.AESClass;
using DalvaTec.Html2Pdf;
using DrawingsEditor;

namespace DrawingsEditor
{
    static class Program
    {

        static readonly ILog _logger = LogManager.GetLogger("AppLogger");

        /// <summary>
        /// Program folder shared by every helper. It is reset to BaseDirectory, which ends with a
        /// separator, so later code appends names such as "Config\\UpdateRecord.xml" directly.
        /// </summary>
        private static string html2Pdf = "";
        public static string _DetailedLogsPath = AppDomain.CurrentDomain.BaseDirectory + "\\DetailedLogs\\";
        /// <summary>
        /// The date stamp is taken once, when the class loads, so a session that runs past midnight
        /// keeps the file name of the day it started.
        /// </summary>
        public static string _DetailedLogsPathFile = AppDomain.CurrentDomain.BaseDirectory + "\\DetailedLogs\\DetailedLog_" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            //詳細log記錄
            if (!Directory.Exists(_DetailedLogsPath))
            {
                Directory.CreateDirectory(_DetailedLogsPath);
            }
            if (!File.Exists(_DetailedLogsPathFile))
            {
                // A header line is written only when the day's file does not exist yet, so a later
                // start on the same day leaves the file untouched.
                File.WriteAllText(_DetailedLogsPathFile, "【轉檔進度視窗-開始記錄】");
            }
            log4net.Config.XmlConfigurator.Configure();

            //2019-1031 修改合併環境變數
            html2Pdf = Environment.GetEnvironmentVariable("Html2Pdf", EnvironmentVariableTarget.User) ?? Environment.GetEnvironmentVariable("Html2Pdf");
            // The stored value is kept only when it equals BaseDirectory exactly. A missing, empty
            // or different value, for example one left by a copy installed elsewhere, is replaced
            // and saved to the user environment.
            if (string.IsNullOrEmpty(html2Pdf) || !AppDomain.CurrentDomain.BaseDirectory.Equals(html2Pdf))
            {
                html2Pdf = AppDomain.CurrentDomain.BaseDirectory;
                Environment.SetEnvironmentVariable("Html2Pdf", html2Pdf, EnvironmentVariableTarget.User);
            }
            
            /*2018/03/06 修正 config.xml代理伺服器與認證碼加密*/
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "config.xml"))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(AppDomain.CurrentDomain.BaseDirectory + "config.xml");
                XmlNode root = doc.SelectSingleNode("configuration");
                // The isEncrypt attribute marks a value that has already been converted, so the
                // password is encrypted only once. An empty value stays unmarked and is encrypted
                // once something is entered. The file is saved back whenever it exists.
                if (root.SelectNodes("setting[@name='ProxySettingPassword']").Count > 0)
                {
                    XmlNode settingPW = root.SelectSingleNode("setting[@name='ProxySettingPassword']");
                    if (settingPW.Attributes["isEncrypt"] == null)
                    {//加密
                        if (!settingPW.SelectSingleNode("value").InnerText.Equals(""))
                        {
                            settingPW.SelectSingleNode("value").InnerText = AESClass.Encrypt_AES(settingPW.SelectSingleNode("value").InnerText);
                            XmlAttribute newAtt = doc.CreateAttribute("isEncrypt");
                            newAtt.Value = "true";
                            settingPW.Attributes.Append(newAtt);
                        }
                    }
                }
                doc.Save(AppDomain.CurrentDomain.BaseDirectory + "config.xml");
            }
            //設定檔是否存在並取得
            CheckFileNotExistAndGetIt("config.xml");
            //產品檔是否存在並取得
            CheckFileNotExistAndGetIt("book.mdb");

            String sOSVer = Util_001.GetOSFriendlyName();
            // For example, "6.1" parses to 6.1 and continues to the update checks. "5.1" or an
            // empty string opens MainForm at once and returns, skipping the product and program
            // updates.
            if (String.IsNullOrEmpty(sOSVer) || float.Parse(sOSVer) < 6)
            {
                _logger.Info(String.Format("作業系統在Vista以下版本無法連線主機執行更新。OS版本={0}", sOSVer));
                MessageBox.Show("無法連線至045DMZ，無法取得現在時間，請稍後再試!!");

                //啟動軟體
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                goToMainForm();
                return;
            }
            else//OS的版本在Vista
            {
                // Enables TLS 1.0, 1.1 and 1.2 for the web requests that follow.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls |
                    System.Net.SecurityProtocolType.Tls11 |
                    System.Net.SecurityProtocolType.Tls12;

                try
                {
                    // A server time that formats as "00010101" (DateTime.MinValue) skips the
                    // version comparison below. A missing product.xml is still downloaded in that
                    // case.
                    DateTime dtmServer = Util_001.GetServerDateTime();
                    string sServerdate = dtmServer.ToString("yyyyMMdd");
                    bool need2DownloadProXML = false;
                    String sAction = "add";
                    _logger.Info(String.Format("更新product.xml --sServerdate={0}-- {1}", sServerdate, DateTime.Now.ToString()));
                    if (!File.Exists(Path.Combine(html2Pdf, "product.xml")))
                    {
                        need2DownloadProXML = true;
                        _logger.Info(String.Format("無product.xml，請更新 --sServerdate={0}-- {1}", sServerdate, DateTime.Now.ToString()));
                    }
                    else if (!sServerdate.Equals("00010101"))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.Load(Path.Combine(html2Pdf, "product.xml"));
                        XmlNodeList nodeList = doc.SelectNodes("//goods-book");
                        // The version is the version attribute of the first goods-book element,
                        // and both versions are compared as integers. For example, local 12 and
                        // server 13 sets sAction to update, while an equal or lower server version
                        // leaves the file alone.
                        String sLocalVer = nodeList[0].Attributes["version"].InnerText;
                        _logger.Info(String.Format("更新product.xml --sLocalVersion={0} {1}", sLocalVer, DateTime.Now.ToString()));

                        //抓server上的product.xml
                        XmlDocument docnew = new XmlDocument();
                        docnew.Load(Config.ServerUrl("https://downloads.example/module045/product.xml"));
                        XmlNodeList nodeListnew = docnew.SelectNodes("//goods-book");
                        String sServerVer = nodeListnew[0].Attributes["version"].InnerText;
                        if (Int32.Parse(sServerVer) > Int32.Parse(sLocalVer))
                        {
                            need2DownloadProXML = true;
                            sAction = "update";
                        }
                    }
                    if (need2DownloadProXML)
                    {
                        //不做判斷
                        DialogResult result = DialogResult.None;

                        // The download proceeds by default. The prompt below can cancel it only
                        // for an update, never for a missing file.
                        result = DialogResult.OK;
                        //顯示提示訊息
                        XmlDocument doc = new XmlDocument();
                        String sLocalVer = "";
                        if (File.Exists(Path.Combine(html2Pdf, "product.xml")))
                        {
                            doc.Load(Path.Combine(html2Pdf, "product.xml"));
                            XmlNodeList nodeList = doc.SelectNodes("//goods-book");
                            sLocalVer = nodeList[0].Attributes["version"].InnerText;
                        }

                        // A missing or empty updateProductSwitch setting counts as enabled. Any
                        // value other than "1" or empty skips the download altogether.
                        if (Config.getConfigInfo("updateProductSwitch") == "1" || Config.getConfigInfo("updateProductSwitch") == "")
                        {
                            if (sAction == "update")
                                result = MessageBox.Show("您目前商品服務名稱的版本為：" + sLocalVer + "，已有新版更新商品服務名稱，請更新!!", "商品服務名稱更新", MessageBoxButtons.OKCancel);

                            if (result == DialogResult.OK)
                            {
                                //抓最新的版本號碼
                                XmlDocument docnew = new XmlDocument();
                                // The server file is loaded again here because the missing-file
                                // path never loaded it during the comparison.
                                docnew.Load(Config.ServerUrl("https://downloads.example/module045/product.xml"));
                                XmlNodeList nodeListnew = docnew.SelectNodes("//goods-book");
                                String sServerVer = nodeListnew[0].Attributes["version"].InnerText;
                                _logger.Info(String.Format("更新product.xml --sServerVersion={0} ; 當前更新時間={1}", sServerVer, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));

                                if (File.Exists(Path.Combine(html2Pdf, "product.xml")))
                                {
                                    // 覆蓋前先產生舊檔備份
                                    File.Copy(Path.Combine(html2Pdf, "product.xml"), Path.Combine(html2Pdf, "product_old.xml"), true);
                                    // 刪除舊檔
                                    File.Delete(Path.Combine(html2Pdf, "product.xml"));
                                }
                                // Saves the parsed server document. If saving throws,
                                // product_old.xml stays in place as the backup and the catch below
                                // logs the error.
                                docnew.Save(Path.Combine(html2Pdf, "product.xml"));

                                //最後刪除備份舊檔
                                if (File.Exists(Path.Combine(html2Pdf, "product_old.xml")))
                                {
                                    File.Delete(Path.Combine(html2Pdf, "product_old.xml"));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure anywhere in the product check is only logged, and startup goes on
                    // to UpdateProgram.
                    _logger.Error("無法更新product.xml " + ex.StackTrace);
                }
            }
            UpdateProgram();
        }

        private static void UpdateProgram()
        {

            try
            {
                //取LocalXML
                String UPDATE_BY = "UpdateByAuto";
                // The local version XML supplies both VERSION_NO and the request sent to the
                // server. The server replies with XML that carries an MSG element.
                String localXML = UpdateCheck.getLocalXml(UPDATE_BY);

                XmlDocument xdocLocal = new XmlDocument();
                xdocLocal.LoadXml(localXML);
                string VERSION = xdocLocal.SelectSingleNode("//VERSION_NO").InnerText;

                string newXML = Util_001.CheckVersionUpdate(localXML);

                String serverXML = UpdateCheck.getServerXml(UPDATE_BY, newXML, VERSION);

                XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(serverXML);
                string message = xdoc.SelectSingleNode("//MSG").InnerText;

                // An MSG of "OK" records FLOW 70 and opens the editor. Any other value shows
                // UpdateForm with the full server reply.
                if (message != "OK")
                {
                    //此處不再判斷更新
                    UpdateForm updateForm = new UpdateForm(serverXML);
                    DialogResult dr = updateForm.ShowDialog();

                    //解開檔到目錄中
                    if (dr == DialogResult.OK)
                    {
                        // If a process named Html2PdfUpdaterCheck is already running, the editor
                        // opens and no new update starts.
                        System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName("Html2PdfUpdaterCheck");
                        if (processes.Length > 0)
                        {
                            goToMainForm();
                        }
                        else
                        {
                            //Exe更新前的更新狀態
                            ChangeUpdateStatus("00", true);

                            XmlDocument xdoc3 = new XmlDocument();
                            xdoc3.LoadXml(serverXML);
                            //copy to temp
                            ExeUpdate(serverXML, html2Pdf);
                        }
                    }
                    else
                    {
                        //Exe不更新前的更新狀態
                        ChangeUpdateStatus("00", true);

                        //啟動軟體
                        goToMainForm();
                    }
                }
                else
                {
                    ChangeUpdateStatus("70", false);

                    //啟動軟體
                    goToMainForm();
                }
            }
            catch (Exception ex)
            {
                // Any failure here, such as unparsable XML or a missing VERSION_NO or MSG node, is
                // logged, and the editor still opens.
                _logger.Error(ex.Message);
                _logger.Error(ex.StackTrace);
                //啟動軟體
                goToMainForm();
            }
        }

        private static void goToMainForm()
        {
            // Application.Run blocks until MainForm closes, so callers continue only after the
            // editor exits.
            Application.Run(new DrawingsEditor.MainForm());
        }

        /// <summary>
        /// Replaces UpdateRecord.xml with a single FLOW value and an exec entry. With NeedUpdate
        /// false, an existing file always gets FLOW 70, whatever Status says. When the file is
        /// missing, Status is written regardless of NeedUpdate.
        /// </summary>
        private static void ChangeUpdateStatus(string Status, bool NeedUpdate)
        {
            if (File.Exists(html2Pdf + "Config\\UpdateRecord.xml"))
            {

                // 讀取 XML 檔資料
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(html2Pdf + "Config\\UpdateRecord.xml");

                // FLOW must parse as an integer, and "00" parses to 0.
                int nowStatus = int.Parse(xmlDoc.SelectSingleNode("//FLOW").InnerText);

                if (NeedUpdate)
                {
                    // For example, a FLOW of 20 or 70 is overwritten with Status, while 0, 30, 45
                    // or 60 are kept and the method returns without writing.
                    if ((nowStatus < 30 || nowStatus > 60) && nowStatus != 0)  //不是30-60，也不是00
                    {
                        string Content = "<UPDATE><FLOW>" + Status + "</FLOW><exec>DrawingsEditor.exe</exec></UPDATE>";
                        System.IO.File.WriteAllText(html2Pdf + "Config\\UpdateRecord.xml", Content);
                        return;
                    }
                }
                else
                {
                    string Content = "<UPDATE><FLOW>70</FLOW><exec>DrawingsEditor.exe</exec></UPDATE>";
                    System.IO.File.WriteAllText(html2Pdf + "Config\\UpdateRecord.xml", Content);
                    return;
                }

            }
            else
            {
                //Config沒有檔案
                string Content = "<UPDATE><FLOW>" + Status + "</FLOW><exec>DrawingsEditor.exe</exec></UPDATE>";
                System.IO.File.WriteAllText(html2Pdf + "Config\\UpdateRecord.xml", Content);
            }

        }
        /// <summary>
        /// Handles only three names, mapping each to a server URL, a local target and, for
        /// config.xml and book.mdb, a fallback source under Config. A target that exists is never
        /// replaced. Returns true when the target exists or the download finished. Returns false
        /// for an unknown name or a failed download, even when the fallback copy then succeeded.
        /// </summary>
        public static bool CheckFileNotExistAndGetIt(String sType)
        {
            bool bStatus = false;
            string sFileName = sType;
            String sLocalMainSrcFile = "";
            string sLocalMainFile = "";

            try
            {
                // 2019-1031 修正html2Pdf環境變數有問題，在此再次檢查
                // 2020-02-06 修正html2Pdf環境變數有問題，內容為要轉的位置
                if (string.IsNullOrEmpty(html2Pdf) || !AppDomain.CurrentDomain.BaseDirectory.Equals(html2Pdf))
                {
                    html2Pdf = AppDomain.CurrentDomain.BaseDirectory;
                    Environment.SetEnvironmentVariable("Html2Pdf", html2Pdf, EnvironmentVariableTarget.User);
                }
                
                string sServerMainFileURL = "";

                if (sType.Equals("product.xml"))
                {
                    sServerMainFileURL = "https://downloads.example/module040/product.xml";
                    sLocalMainFile = Path.Combine(html2Pdf, sFileName);
                }
                else if (sType.Equals("config.xml"))
                {
                    sServerMainFileURL = "https://downloads.example/module045/HTML2PDF/config.xml";
                    sLocalMainSrcFile = Path.Combine(Path.Combine(html2Pdf, "Config"), sFileName);
                    sLocalMainFile = Path.Combine(html2Pdf, sFileName);
                }
                else if (sType.Equals("book.mdb"))
                {
                    sServerMainFileURL = "https://downloads.example/module045/HTML2PDF/Book.mdb";
                    sLocalMainSrcFile = Path.Combine(Path.Combine(html2Pdf, "Config"), sFileName);
                    // book.mdb belongs under DB rather than beside the executable, while its
                    // fallback copy comes from Config.
                    sLocalMainFile = Path.Combine(Path.Combine(html2Pdf, "DB"), sFileName);
                }
                else
                {
                    return false;
                }

                if (!File.Exists(sLocalMainFile)) //不存在
                {
                    // The download writes straight to the target. Path.Combine returns
                    // sLocalMainFile unchanged because that path is already rooted.
                    _logger.Info(String.Format("無{0}，請更新", sType));

                    //load config
                    new System.Net.WebClient().DownloadFile(Config.ServerUrl(sServerMainFileURL), Path.Combine(html2Pdf, sLocalMainFile));
                }

                bStatus = true;
            }
            catch (Exception ex)
            {
                _logger.Error("無法更新檔案-- " + sFileName + "--" + ex.StackTrace);
                // 更新失敗，檔案是否存在由預設檔案更新
                if (!sLocalMainSrcFile.Equals(""))
                {
                    // The fallback runs only when a Config source is defined, so a failed
                    // product.xml download leaves no file behind.
                    CopyFileFromLocal(sLocalMainSrcFile, sLocalMainFile, sFileName);
                }
            }
            return bStatus;
        }

        /// <summary>
        /// Copies over the target when srcFilePath exists. It returns false and logs when the
        /// source is absent or the copy throws.
        /// </summary>
        public static bool CopyFileFromLocal(String srcFilePath, String distFilePath, String sFileName)
        {
            bool bStatus = false;
            try
            {
                if (File.Exists(srcFilePath))
                {
                    File.Copy(srcFilePath, distFilePath, true);
                    _logger.Info(String.Format("更新{0}檔案成功 從{1} 到 {2}。", sFileName, srcFilePath, distFilePath));
                    bStatus = true;
                }
                else
                {
                    _logger.Info(String.Format("更新{0}檔案失敗 找不到{1}檔案", sFileName, srcFilePath));
                }
            }
            catch (Exception ex)
            {
                _logger.Error(String.Format("更新{0}檔案 從{1} 到 {2}。ERRMSG={3}", sFileName, srcFilePath, distFilePath, ex.StackTrace));
            }
            return bStatus;
        }

        /// <summary>
        /// Prepares and starts the external updater. It adds the running editor's path to the
        /// server reply, copies the update material into the temp Html2Pdf folder, writes the reply
        /// there as Html2Pdf-update-items.xml, and starts Html2PdfUpdater.exe from that folder. The
        /// html2Pdf parameter hides the static field of the same name.
        /// </summary>
        public static void ExeUpdate(string UpdateXml, string html2Pdf)
        {
            UpdateCheck.UpdateStatus("10");

            string temp = System.IO.Path.GetTempPath() + @"\Html2Pdf";
            Process[] Tproc;

            Tproc = Process.GetProcessesByName("DrawingsEditor");

            // The path comes from the first process named DrawingsEditor.
            String StartProPath = Tproc[0].MainModule.FileName;
            // For example, "<UPDATE>…</UPDATE>" becomes "<UPDATE>…<exec>path</exec></UPDATE>", so
            // the written items file names the running executable.
            UpdateXml = UpdateXml.Replace("</UPDATE>", "<exec>" + StartProPath + "</exec></UPDATE>");
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(UpdateXml);
            //將相關資料複製至temp
            UpdateFolder.CopyToTemp(UpdateXml);

            //啟動update exe
            System.Diagnostics.ProcessStartInfo StartInfo = new System.Diagnostics.ProcessStartInfo();
            try
            {
                System.IO.File.WriteAllText(temp + @"\Html2Pdf-update-items.xml", UpdateXml);

                // URL nodes in the reply decide the path. With URLs, the updater starts and
                // MainForm is not opened here; without them, the queued flow below runs.
                if (doc.SelectNodes("//URL").Count > 0)
                {
                    StartInfo = new System.Diagnostics.ProcessStartInfo(Path.Combine(temp, "Html2PdfUpdater.exe"));
                    System.Diagnostics.Process proc = System.Diagnostics.Process.Start(StartInfo);
                }
                else
                {
                    DialogResult result = MessageBox.Show("目前等待更新人數過多，是否確認於背景等待下載更新檔?", "Html2Pdf更新作業", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        // The status and the background check are set up only when the user agrees
                        // and QUEUE_NO is non-empty. MainForm opens in every case on this branch.
                        string QueueNo = doc.SelectSingleNode("//QUEUE_NO").InnerText;
                        if (QueueNo != "")
                        {
                            //Html2Pdf
                            Helpform.UpdateStatus("10");
                            UpdateFolder.CreateRoCheck();
                        }
                    }
                    //啟動軟體
                    goToMainForm();
                }

            }
            catch (Exception ex)
            {
                _logger.Error(ex.StackTrace);


            }
            finally
            {
                //執行垃圾收集
                GC.Collect();
                GC.WaitForPendingFinalizers();
                // The second collection reclaims objects whose finalizers ran during the first
                // wait.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

    }
}
