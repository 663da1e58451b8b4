/*
 * Startup sequence for the Windows Forms HTML-to-PDF tool. It creates the day's detailed-log file,
 * points the per-user Html2Pdf variable at the running directory, encrypts a plain proxy password
 * in config.xml, and makes sure config.xml and book.mdb exist. It then replaces product.xml when
 * it is missing or the server copy has a higher goods-book version. Finally UpdateProgram asks the
 * update service about a program update, and goToMainForm runs the message loop with the form
 * chosen by StartMode. After Main's check, the static html2Pdf always equals the base directory
 * and is the root for the later file operations.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using DalvaTec.Util;
using AESClass = Updater.Common.AESClass;
using System.Diagnostics;
using System.Windows.Forms.VisualStyles;
using DalvaTec.util;
using System.Xml;
using log4net;
using log4net.Appender;
using System.Runtime.CompilerServices;
using System.Net;

namespace DalvaTec.Html2Pdf
{
	/// <summary>
	/// HTML轉PDF
	/// </summary>
	internal static class Program
	{
        private static readonly ILog _logger = LogManager.GetLogger("AppLogger");
        static string html2Pdf = "";
        /// <summary>
        /// Both paths are computed once, at type initialisation; the file name embeds the start
        /// date as yyyyMMdd.
        /// </summary>
        public static string _DetailedLogsPath = AppDomain.CurrentDomain.BaseDirectory + @"\DetailedLogs" + @"\";
        public static string _DetailedLogsPathFile = AppDomain.CurrentDomain.BaseDirectory + @"\DetailedLogs" + @"\DetailedLog_" + DateTime.Now.ToString("yyyyMMdd") + ".txt";

        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
		static void Main()
		{
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (!Directory.Exists(_DetailedLogsPath))
            {
                Directory.CreateDirectory(_DetailedLogsPath);
            }
            if (!File.Exists(_DetailedLogsPathFile))
            {
                // Only a new day's file is seeded with this header line; an existing file is left
                // as is.
                File.WriteAllText(_DetailedLogsPathFile, "【轉檔進度視窗-開始記錄】");
            }

            // With no arguments, log4net reads its settings from the application configuration
            // file.
            log4net.Config.XmlConfigurator.Configure();

            /*要先取得Html2Pdf=的值放進去，DLL在100號和9開機啟動時會判斷Html2Pdf=有沒有值來決定viewer.html的路徑*/
            html2Pdf = Environment.GetEnvironmentVariable("Html2Pdf", EnvironmentVariableTarget.User) ?? Environment.GetEnvironmentVariable("Html2Pdf");
            // The User-scope value wins over the process value. Any mismatch with the running
            // directory rewrites the User variable. Later concatenations such as html2Pdf +
            // @"Config\..." depend on html2Pdf ending in a separator, which BaseDirectory
            // supplies.
            if (string.IsNullOrEmpty(html2Pdf) || !AppDomain.CurrentDomain.BaseDirectory.Equals(html2Pdf))//userenv寫入BatchInstall.bat手動寫入安裝路徑，沒有改寫入exe用系統自動寫入
            {
                html2Pdf = AppDomain.CurrentDomain.BaseDirectory;
                Environment.SetEnvironmentVariable("Html2Pdf", html2Pdf, EnvironmentVariableTarget.User);
            }

            // Encrypts the ProxySettingPassword value in place the first time it is seen. The
            // added isEncrypt attribute makes later runs skip it, and an empty value stays plain.
            // The file is saved even when nothing changed.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "config.xml"))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(AppDomain.CurrentDomain.BaseDirectory + "config.xml");
                XmlNode configuration = doc.SelectSingleNode("configuration");
                if (configuration.SelectNodes("setting[@name" + "='" + "ProxySettingPassword" + "'" + "]").Count > 0)
                {
                    XmlNode ProxySettingPassword = configuration.SelectSingleNode("setting[@name" + "='" + "ProxySettingPassword" + "'" + "]");
                    if (ProxySettingPassword.Attributes["isEncrypt"] == null && !ProxySettingPassword.SelectSingleNode("value").InnerText.Equals(""))
                    {
                        ProxySettingPassword.SelectSingleNode("value").InnerText = AESClass.Encrypt_AES(ProxySettingPassword.SelectSingleNode("value").InnerText);
                        XmlAttribute attr = doc.CreateAttribute("isEncrypt");
                        attr.Value = "true";
                        ProxySettingPassword.Attributes.Append(attr);
                    }
                }
                doc.Save(AppDomain.CurrentDomain.BaseDirectory + "config.xml");
            }

            // Both calls catch their own exceptions and return false, so a failed download does
            // not stop startup.
            CheckFileNotExistAndGetIt("config.xml");
            CheckFileNotExistAndGetIt("book.mdb");

            /*檢查更新product.xml*/
            string osFriendlyName = Util_001.GetOSFriendlyName();
            // An OS value below 6, or an empty one, skips the network steps and opens the main
            // form directly, so UpdateProgram never runs.
            if (string.IsNullOrEmpty(osFriendlyName) || float.Parse(osFriendlyName) < 6)
            {
                _logger.Info(String.Format("作業系統在Vista以下版本無法連線主機執行更新。OS版本={0}", osFriendlyName));
                MessageBox.Show("無法連線至045DMZ，無法取得現在時間，請稍後再試!!");
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                goToMainForm();
                return;
            }

            // Enables TLS 1.0 to 1.2 for the server product.xml loads below.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                                                   | SecurityProtocolType.Tls11
                                                   | SecurityProtocolType.Tls12;

            // Any failure in the product.xml check or replacement is logged and swallowed, so
            // UpdateProgram still runs.
            try
            {
                DateTime serverDateTime = DalvaTec.util.Util_001.GetServerDateTime();
                string sServerdate = serverDateTime.ToString("yyyyMMdd");
                // addOrUpdateFlag stays "add" for a missing file and becomes "update" only when
                // the server version is higher; only "update" triggers the confirmation prompt.
                bool isUpdateProductFlag = false;
                string addOrUpdateFlag = "add";
                

                _logger.Info(String.Format("更新product.xml --sServerdate={0}-- {1}", sServerdate, DateTime.Now.ToString()));
                if (!File.Exists(Path.Combine(html2Pdf, "product.xml")))
                {
                    isUpdateProductFlag = true;
                    _logger.Info(String.Format("無product.xml，請更新 --sServerdate={0}-- {1}", sServerdate, DateTime.Now.ToString()));
                }
                else
                {
                    // A server date that formats as 00010101 (DateTime.MinValue) skips the
                    // comparison, leaving an existing product.xml untouched.
                    if (!sServerdate.Equals("00010101"))
                    {
                        /*1.讀取本地版號*/
                        XmlDocument docLocal = new XmlDocument();
                        docLocal.Load(Path.Combine(html2Pdf, "product.xml"));
                        XmlNodeList listLocal = docLocal.SelectNodes("//goods-book");
                        string sLocalVersion = listLocal[0].Attributes["version"].InnerText;
                        _logger.Info(String.Format("更新product.xml --sLocalVersion={0} {1}", sLocalVersion, DateTime.Now.ToString()));

                        /*2.讀取線上的版號*/
                        XmlDocument docServer = new XmlDocument();
                        docServer.Load(Config.ServerUrl("https://downloads.example/downloads/module045/product.xml"));
                        XmlNodeList listServer = docServer.SelectNodes("//goods-book");
                        string sServerVersion = listServer[0].Attributes["version"].InnerText;

                        /*3.比對並進行更新*/
                        if (int.Parse(sServerVersion) > int.Parse(sLocalVersion))
                        {
                            isUpdateProductFlag = true;
                            addOrUpdateFlag = "update";
                        }
                    }
                }

                if (isUpdateProductFlag)
                {
                    //更新
                    DialogResult result = DialogResult.None;
                    // result starts as OK so a missing file is fetched without asking; only the
                    // update case replaces it with the user's choice.
                    result = DialogResult.OK;

                    XmlDocument LocalDocForShow = new XmlDocument();
                    // For a missing file LocalDocForShow stays empty, the node list is empty, [0]
                    // yields null and ?. gives null, so the version text exists only in the update
                    // case.
                    if (addOrUpdateFlag == "update") LocalDocForShow.Load(Path.Combine(html2Pdf, "product.xml"));
                    XmlNodeList listLocalForShow = LocalDocForShow.SelectNodes("//goods-book");
                    string sLocalVersionForShow = listLocalForShow[0]?.Attributes["version"].InnerText;

                    // An updateProductSwitch of "1" or empty allows the fetch; any other value
                    // skips it, even when product.xml is missing.
                    if (DalvaTec.Util.Config.getConfigInfo("updateProductSwitch") == "1" || DalvaTec.Util.Config.getConfigInfo("updateProductSwitch") == "")
                    {
                        if (addOrUpdateFlag == "update")
                        {
                            result = MessageBox.Show("您目前商品服務名稱的版本為：" + sLocalVersionForShow + "，已有新版更新商品服務名稱，請更新!!", "商品服務名稱更新", MessageBoxButtons.OKCancel);
                        }

                        if (result == DialogResult.OK)
                        {
                            // The server document is loaded again because the missing-file path
                            // never loaded it during the comparison.
                            XmlDocument docServer = new XmlDocument();
                            docServer.Load(Config.ServerUrl("https://downloads.example/downloads/module045/product.xml"));
                            XmlNodeList listServer = docServer.SelectNodes("//goods-book");
                            string sServerVersion = listServer[0].Attributes["version"].InnerText;
                            
                            _logger.Info(String.Format("更新product.xml --sServerVersion={0} ; 當前更新時間={1}", sServerVersion,DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                            if (File.Exists(Path.Combine(html2Pdf, "product.xml")))
                            {
                                // The old file is kept as product_old.xml until the new one is
                                // saved, then deleted. If Save throws, the catch logs it and
                                // product_old.xml remains as the only local copy.
                                File.Copy(Path.Combine(html2Pdf, "product.xml"), Path.Combine(html2Pdf, "product_old.xml"), true);
                                File.Delete(Path.Combine(html2Pdf, "product.xml"));
                            }

                            docServer.Save(Path.Combine(html2Pdf, "product.xml"));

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
                _logger.Error("無法更新product.xml " + ex.StackTrace);
            }

            UpdateProgram();
			
		}

        /// <summary>
        /// Queries the update service for the UpdateByAuto unit, sending VERSION_NO from the local
        /// XML and the flag from CheckVersionUpdate. A server MSG of "OK" records status 70 and
        /// opens the main form. Any other MSG shows UpdateForm; declining records 00 and opens the
        /// main form. Exceptions, including a missing VERSION_NO or MSG node, are logged and still
        /// lead to the main form.
        /// </summary>
        private static void UpdateProgram()
        {
            try
            {
                string sUpdateUnitNbr = "UpdateByAuto";
                string sLocalXml = UpdateCheck.getLocalXml(sUpdateUnitNbr);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(sLocalXml);
                string sVersionNo = doc.SelectSingleNode("//VERSION_NO").InnerText;
                string sVersionFlag = Util_001.CheckVersionUpdate(sLocalXml);
                string sServerXml = UpdateCheck.getServerXml(sUpdateUnitNbr, sVersionFlag, sVersionNo);

                XmlDocument doc1 = new XmlDocument();
                doc1.LoadXml(sServerXml);
                string sServerMsg = doc1.SelectSingleNode("//MSG").InnerText;
                if (sServerMsg != "OK")
                {
                    UpdateForm UpdateFormFrom = new UpdateForm(sServerXml);
                    DialogResult theDialog = UpdateFormFrom.ShowDialog();

                    //引導使用者操作，1.yes:更新 2.no:不更新
                    if (theDialog == DialogResult.OK)
                    {
                        //需先判斷Html2PdfUpdaterCheck有沒在執行，如果有表示可能有問題，不讓程式再更新一次，不然每次開啟皆會進來這邊
                        Process[] pname = Process.GetProcessesByName("Html2PdfUpdaterCheck");
                        // A running Html2PdfUpdaterCheck process means no status is written and
                        // the main form opens at once.
                        if (pname.Length > 0)
                        {
                            goToMainForm();
                        }
                        else
                        {
                            //isNeedToUpdate== true write xml status
                            ChangeUpdateStatus("00", true);

                            XmlDocument docForSTDanalysis = new XmlDocument();
                            docForSTDanalysis.LoadXml(sServerXml);
                            // When the reply lists URL nodes, no form starts and Main returns
                            // after status 00 is recorded.
                            if (docForSTDanalysis.SelectNodes("//URL").Count <= 0) goToMainForm();
                        }

                    }
                    else
                    {
                        //isNeedToUpdate== false write xml status
                        ChangeUpdateStatus("00", true);
                        goToMainForm();
                    }

                }
                else
                {
                    //write xml status 
                    ChangeUpdateStatus("70", false);
                    goToMainForm();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex.Message);
                _logger.Error(ex.StackTrace);
                goToMainForm();
            }
        }

        /// <summary>
        /// Overwrites Config\UpdateRecord.xml with a single FLOW value. With no file, Status is
        /// written as given. With NeedUpdate false the value is always 70, whatever Status holds.
        /// With NeedUpdate true it rewrites only when the current FLOW is nonzero and outside
        /// 30–60: a current 70 becomes 00, while 40 or 0 stays. A FLOW that is not an integer makes
        /// int.Parse throw to the caller.
        /// </summary>
        private static void ChangeUpdateStatus(string Status, bool NeedUpdate)
        {
            if (File.Exists(html2Pdf + @"Config\UpdateRecord.xml"))
            {
                XmlDocument docUpdate = new XmlDocument();
                docUpdate.Load(html2Pdf + @"Config\UpdateRecord.xml");

                int iNowStatus = int.Parse(docUpdate.SelectSingleNode("//FLOW").InnerText);
                if (NeedUpdate)
                {
                    //1. 如果狀態是30~60(下載中)有可能之前更新中斷，先不改回00讓Top程式直接處理更新部分
                    //2. 如果xml讀到沒狀態(是不是下載中的情況)例外狀況直接改狀態(防呆)
                    if ((iNowStatus < 30 || iNowStatus > 60) && iNowStatus != 0)
                    {
                        string xml = "<UPDATE><FLOW>" + Status + "</FLOW></UPDATE>";
                        File.WriteAllText(html2Pdf + @"Config\UpdateRecord.xml", xml);
                    }
                }
                else
                {
                    string xml = "<UPDATE><FLOW>70</FLOW></UPDATE>";
                    File.WriteAllText(html2Pdf + @"Config\UpdateRecord.xml", xml);
                }
            }
            else
            {
                string xml = "<UPDATE><FLOW>" + Status + "</FLOW></UPDATE>";
                File.WriteAllText(html2Pdf + @"Config\UpdateRecord.xml", xml);
            }
        }

        /// <summary>
        /// Application.Run blocks until the form closes. An empty StartMode is saved as "0" and
        /// opens MainForm, "1" opens MainForm2(false), and any other value starts no form.
        /// </summary>
        private static void goToMainForm()
        {
            string sStartMode = Config.getConfigInfo("StartMode");
            if (sStartMode == "")
            {
                Config.setConfigInfo("StartMode", "0");
                Application.Run(new MainForm());
            }
            else if (sStartMode == "0")
            {
                Application.Run(new MainForm());
            }
            else if (sStartMode == "1")
            {
                Application.Run(new MainForm2(false));
            }
        }

        /// <summary>
        /// 檢查檔案是否存在，如果不存在則去下載
        /// </summary>
        public static bool CheckFileNotExistAndGetIt(string sType)
        {
            // result becomes true once the file exists or downloads; an unknown type or any
            // exception leaves it false.
            bool result = false;
            string sFileName = sType;
            string sPathFromLocal = "";
            string sPath = "";
            try
            {
                //要先取得Html2Pdf=的值放進去，DLL在100號和9開機啟動時會判斷Html2Pdf=有沒有值來決定viewer.html的路徑
                if (string.IsNullOrEmpty(html2Pdf) || !AppDomain.CurrentDomain.BaseDirectory.Equals(html2Pdf))//userenv寫入BatchInstall.bat手動寫入安裝路徑，沒有改寫入exe用系統自動寫入
                {
                    html2Pdf = AppDomain.CurrentDomain.BaseDirectory;
                    Environment.SetEnvironmentVariable("Html2Pdf", html2Pdf, EnvironmentVariableTarget.User);
                }

                string sUrl = "";
                // Matching is case-sensitive. config.xml targets the base folder and book.mdb the
                // DB subfolder, and both have a fallback copy under Config; product.xml has no
                // fallback.
                if (sType.Equals("product.xml"))
                {
                    sUrl = @"https://downloads.example/downloads/module040/product.xml";

                    sPath = Path.Combine(html2Pdf, sFileName);

                }
                else if (sType.Equals("config.xml"))
                {
                    sUrl = @"https://downloads.example/downloads/module045/HTML2PDF/config.xml";

                    sPathFromLocal = Path.Combine(Path.Combine(html2Pdf, "Config"), sFileName);
                    sPath = Path.Combine(html2Pdf, sFileName);

                }
                else if (sType.Equals("book.mdb"))
                {
                    sUrl = @"https://downloads.example/downloads/module045/HTML2PDF/Book.mdb";

                    sPathFromLocal = Path.Combine(Path.Combine(html2Pdf, "Config"), sFileName);
                    sPath = Path.Combine(Path.Combine(html2Pdf, "DB"), sFileName);
                }
                else
                {
                    return false;
                }

                if (!File.Exists(sPath))
                {
                    _logger.Info(String.Format("無{0}，請更新", sType));

                    // sPath is already absolute, so Path.Combine returns it unchanged; the URL
                    // passes through Config.ServerUrl first.
                    new WebClient().DownloadFile(Config.ServerUrl(sUrl), Path.Combine(html2Pdf, sPath));
                }

                result = true;
            }
            catch (Exception ex)
            {
                // Only types with a Config fallback copy it over the target; result stays false
                // even when that copy succeeds.
                _logger.Error("無法更新檔案-- " + sFileName + "--" + ex.StackTrace);

                /*如果無path from local代表是不會來自local的檔案，無法進行以下動作*/
                if (!sPathFromLocal.Equals(""))
                {
                    /*如果從下載檔案時有exception，從自己local端copy來強制重新生成(當判斷檔案存在,copy行為並不會進行)*/
                    CopyFileFromLocal(sPathFromLocal, sPath, sFileName);

                }
            }

            return result;
        }

        /// <summary>
        /// 複製檔案
        /// </summary>
        public static bool CopyFileFromLocal(string srcFilePath, string distFilePath, string sFileName)
        {
            // True only when the source exists and File.Copy succeeds; an existing destination is
            // overwritten, and failures are logged, never thrown.
            bool result = false;
            //srcFilePath要copy的來源檔路徑
            //distFilePath copy後要置放的路徑
            /*如果初始目的檔案不存在就會copy強制生成*/

            try
            {
                if (File.Exists(srcFilePath))
                {
                    File.Copy(srcFilePath, distFilePath, true);
                    _logger.Info(String.Format("更新{0}檔案成功 從{1} 到 {2}。", sFileName, srcFilePath, distFilePath));

                    result = true;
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

            return result;
        }
    }
}
