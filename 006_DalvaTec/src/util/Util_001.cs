/*
 * Helper routines for a desktop client that fetch server time, version data, news and file hashes
 * over HTTP or through a ClientUpdateService proxy. They also read and compare version numbers
 * kept in local product.xml and clientupdate.xml, hash local files with SHA-256, and describe the
 * OS and the installed Word. Service calls share one pattern: proxy settings are read from Config
 * on every call and applied only when ProxySetting equals "1", and replies arrive as Base64 that
 * is decoded as UTF-8. Version lookup runs from GetClientUpdateXMLVersion_byType through
 * getEachTypeLastestVersion, which keeps the highest entry per update type by asking
 * CompareUpdate. Most methods catch every exception, log it, and return an empty string or a
 * default value instead of throwing.
 */
using log4net;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Management;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using DalvaTec.Service;
using DalvaTec.UpdateService;
using DalvaTec.Util;

namespace DalvaTec.util
{
    public class Util_001
    {
        /// <summary>
        /// Single shared logger used by every method here, including the nested web client.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger("AppLogger");

        /// <summary>
        /// WebClient whose constructor applies the configured proxy and credentials and whose
        /// requests all get the TIMEOUT below; GetServerDateTime and GetServerFileHashCode download
        /// through it.
        /// </summary>
        public class MyWebClient : WebClient
        {
            /// <summary>
            /// Public, static and writable, so changing it affects every MyWebClient request
            /// created afterwards in the process; WebRequest.Timeout reads it as milliseconds.
            /// </summary>
            public static int TIMEOUT = 20000;
            public MyWebClient()
            {
                string sProxyMode = Config.getConfigInfo("ProxySetting");
                string sProxyUser = Config.getConfigInfo("ProxySettingID");
                string sProxyPasswd = Config.getConfigInfo("ProxySettingPassword");
                string sDomain = Config.getConfigInfo("ProxySettingDomain");
                string sProxyScreen = "http://" + Config.getConfigInfo("ProxySettingAddresses") + ":" + Config.getConfigInfo("ProxySettingPort");
                // Any mode other than "1" leaves the WebClient's default proxy in place and sets
                // no credentials.
                if (sProxyMode.Equals("1"))
                {
                    // The second argument makes requests to local addresses bypass the proxy.
                    this.Proxy = new WebProxy(new Uri(sProxyScreen), true);
                    // An empty domain selects the two-part credential, otherwise a
                    // domain-qualified one; the same credential goes to both the client and the
                    // proxy, so either side can challenge for it.
                    if (sDomain.Equals(""))
                    {
                        this.Credentials = new NetworkCredential(sProxyUser, sProxyPasswd);
                        this.Proxy.Credentials = new NetworkCredential(sProxyUser, sProxyPasswd);
                    }
                    else
                    {
                        this.Credentials = new NetworkCredential(sProxyUser, sProxyPasswd, sDomain);
                        this.Proxy.Credentials = new NetworkCredential(sProxyUser, sProxyPasswd, sDomain);
                    }
                }
            }

            /// <summary>
            /// Every request the client builds passes through here, so DownloadString calls inherit
            /// the timeout without further setup.
            /// </summary>
            protected override WebRequest GetWebRequest(Uri uri)
            {
                WebRequest w = base.GetWebRequest(uri);
                w.Timeout = TIMEOUT;
                _logger.Info(String.Format("設定Timeout時間為{0}毫秒：{1}", TIMEOUT, DateTime.Now.ToString()));
                return w;

            }
        }

        /// <summary>
        /// 取得網路時區
        /// </summary>
        /// <returns></returns>
        public static System.DateTime GetServerDateTime()
        {
            // Starts as default(DateTime) and is returned unchanged when the download or the parse
            // fails, so callers can detect failure by comparing against default(DateTime).
            System.DateTime sTime = new DateTime();
            sTime = default(System.DateTime);
            try
            {
                // Sets TLS 1.2 on ServicePointManager process-wide, so later connections from
                // anywhere in the program are affected too.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                string dd = string.Empty;
                _logger.Warn(string.Format("開始連線(HTML2PDF)：{0}", DateTime.Now.ToString()));
                using (MyWebClient wc = new MyWebClient())
                {
                    dd = wc.DownloadString(Config.ServerUrl("https://service.example/S045/S045UtilServert"));
                    string[] searchStr = { "<ServerTimetamp>", "</ServerTimetamp>" };
                    // Splitting on both tags yields the text before, between and after them; for
                    // "a<ServerTimetamp>V</ServerTimetamp>b" the parts are "a", "V", "b" and
                    // items[1] is "V".
                    string[] items = dd.Split(searchStr, System.StringSplitOptions.RemoveEmptyEntries);
                    System.IFormatProvider format = new System.Globalization.CultureInfo("zh-TW", true);
                    // The value must be exactly the 14-digit yyyyMMddHHmmss form; any other shape
                    // throws and lands in the catch below.
                    sTime = System.DateTime.ParseExact((items[1]).ToString(), "yyyyMMddHHmmss", format);


                }
            }
            catch (Exception ex)
            {
                // A modal MessageBox blocks the calling thread until the user dismisses it, then
                // the failure is logged and the default time is returned.
                MessageBox.Show("無法連線至045DMZ，無法取得現在時間，請稍後再試!");
                _logger.Error("無法連線至045DMZ，無法取得現在時間，請稍後再試!" + ex.StackTrace);
            }
            return sTime;
        }

        /// <summary>
        /// 目前localPdf xml 版號
        /// </summary>
        /// <returns></returns>
        public static String GetLocalProductXMLVersion()
        {
            String version = "";
            try
            {
                // The user-scope variable is checked first, with the process-scope value as a
                // fallback.
                string LocalHtml2Pdf = System.Environment.GetEnvironmentVariable("Html2Pdf", EnvironmentVariableTarget.User) ?? System.Environment.GetEnvironmentVariable("Html2Pdf");
                // When unset or different from the base directory, the variable is overwritten and
                // persisted at user scope, so product.xml is in effect always read from the
                // application's base directory.
                if (String.IsNullOrEmpty(LocalHtml2Pdf) || !System.AppDomain.CurrentDomain.BaseDirectory.Equals(LocalHtml2Pdf))
                {
                    LocalHtml2Pdf = System.AppDomain.CurrentDomain.BaseDirectory;
                    System.Environment.SetEnvironmentVariable("Html2Pdf", LocalHtml2Pdf, EnvironmentVariableTarget.User);
                }
                // A missing file is logged at info level and the method returns an empty string.
                if (!File.Exists(Path.Combine(LocalHtml2Pdf, "product.xml")))
                {
                    _logger.Info(string.Format("GetLocalProductXMLVersion 失敗 : local product.xml 不存在"));
                }
                else
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(Path.Combine(LocalHtml2Pdf, "product.xml"));
                    // Takes the version attribute of the first goods-book element anywhere in the
                    // file; if there is none, the exception is caught and the result stays empty.
                    XmlNodeList nodes = doc.SelectNodes("//goods-book");
                    version = nodes[0].Attributes["version"].InnerText;
                }
            }
            catch (Exception ex1)
            {
                _logger.Error("GetLocalProductXMLVersion 失敗 :" + ex1.StackTrace);
            }
            return version;
        }


        public static String GetClientUpdateXMLVersion_byType(String sType, String sUpdateType, String sTagName)
        {
            // sType "S" fetches the update XML from the service; any other value reads
            // clientupdate.xml from the base directory. The newest item whose update-type matches
            // sUpdateType ignoring case is then chosen, and the text of its child named by
            // sTagName is returned, or an empty string when nothing matches or anything fails.
            String version = "";
            try
            {
                XmlDocument doc = new XmlDocument();
                if (sType.Equals("S"))
                {
                    // Service failures are caught here and leave doc without content, so the
                    // lookup below finds nothing and the result stays empty either way.
                    try
                    {
                        string rs = "";
                        string sProxyMode = Config.getConfigInfo("ProxySetting");
                        string proxyServer = Config.getConfigInfo("ProxySettingAddresses");
                        string proxyPort = Config.getConfigInfo("ProxySettingPort");
                        string sProxyUser = Config.getConfigInfo("ProxySettingID");
                        string sProxyPasswd = Config.getConfigInfo("ProxySettingPassword");
                        string sProxyScreen = "http://" + proxyServer + ":" + proxyPort;
                        using (ClientUpdateService updateversion = new ClientUpdateService())
                        {
                            updateversion.Timeout = 3000;//設定網路連線Timer
                            _logger.Warn("ProxyMode：" + sProxyMode);
                            _logger.Warn("ProxyAddresses：" + proxyServer);
                            _logger.Warn("ProxyID：" + sProxyUser);
                            // The password itself is never logged: a non-empty one appears only as
                            // "******".
                            _logger.Warn("ProxyPassword：" + (String.IsNullOrEmpty(sProxyPasswd) ? "" : "******"));

                            if (sProxyMode.Equals("1"))
                            {
                                updateversion.Proxy = new WebProxy(new Uri(sProxyScreen), true);
                                // Unlike MyWebClient, this path never applies the
                                // ProxySettingDomain value.
                                updateversion.Credentials = new NetworkCredential(sProxyUser, sProxyPasswd);
                                updateversion.Proxy.Credentials = new NetworkCredential(sProxyUser, sProxyPasswd);

                            }

                            rs = updateversion.queryUpdateXMLHtml2Pdf().@return;
                            // An empty reply only skips the success log; decoding continues, and
                            // LoadXml on the empty text throws into the catch below.
                            if (!rs.Equals(""))
                            {
                                _logger.Warn("=========連結更新伺服器成功=========");
                            }
                            // The service returns the XML as Base64 of UTF-8 bytes.
                            rs = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(rs));
                            doc.LoadXml(rs);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex.Message);
                        _logger.Error("=========連結更新伺服器失敗=========");
                        _logger.Error(ex.StackTrace);
                    }
                }
                else {
                    string LocalHtml2Pdf = System.AppDomain.CurrentDomain.BaseDirectory;
                    // Persists the base directory as the Html2Pdf user variable, matching what
                    // GetLocalProductXMLVersion does.
                    System.Environment.SetEnvironmentVariable("Html2Pdf", LocalHtml2Pdf, EnvironmentVariableTarget.User);
                    doc.Load(Path.Combine(LocalHtml2Pdf, "clientupdate.xml"));
                }

                // Duplicates are first reduced to one node per update type, so a type listed
                // several times resolves to its highest version-num before matching.
                List<XmlNode> nodes = getEachTypeLastestVersion(doc.SelectNodes("//update-item"));
                foreach (XmlNode node in nodes)
                {
                    string sType_update = node.SelectSingleNode("update-type").InnerText;
                    if (sUpdateType.ToUpper().Equals(sType_update.ToUpper()))
                    {
                        // The tag name is lowercased, so a caller passing "Version-Num" reads the
                        // version-num element; element names in the XML must therefore be
                        // lowercase.
                        version = node.SelectSingleNode(sTagName.ToLower()).InnerText;
                        break;
                    }
                }
            }
            catch (Exception ex1)
            {
                _logger.Error("GetClientUpdateXMLVersion_byType 失敗 :" + ex1.StackTrace);
            }
            return version;
        }

        /// <summary>
        /// 依照update稱進行最新版號排序
        /// 新增時，為依照排序先後，需將新增node加在後面
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static List<XmlNode> getEachTypeLastestVersion(XmlNodeList list)
        {
            // Returns one node per update type, sorted by type name rather than by document order;
            // on any failure the list comes back empty.
            List<XmlNode> outList = new List<XmlNode>();
            try
            {
                // Keys are uppercased update-type text. The first node of a type is stored, and a
                // later one replaces it only when CompareUpdate reports it newer, so equal
                // versions keep the earlier node. With A 1.2, a 1.10, A 1.9 the key "A" ends at
                // 1.10.
                Hashtable map = new Hashtable();
                foreach (XmlNode node in list)
                {
                    // An item without an update-type child throws NullReferenceException; since
                    // outList is filled only after this loop, the method then returns an empty
                    // list.
                    string sUpdateType = node.SelectSingleNode("update-type").InnerText.ToUpper();
                    if (!map.ContainsKey(sUpdateType))
                    {
                        map.Add(sUpdateType, node);
                    }
                    else
                    {
                        XmlNode localNode = ((XmlNode)map[sUpdateType]);
                        if (CompareUpdate(localNode, node))
                        {
                            map[sUpdateType] = node;
                        }
                    }
                }
                // ArrayList.Sort uses the default comparer on the uppercased type names.
                ArrayList keys = new ArrayList(map.Keys);
                keys.Sort();
                foreach (String key in keys)
                {
                    outList.Add((XmlNode)map[key]);
                }

            }
            catch (Exception ex1)
            {
                _logger.Error(string.Format("========={0}失敗=========", "getEachTypeLastestVersion"));
                _logger.Error(ex1.StackTrace);
            }

            return outList;

        }


        /// <summary>
        /// **最新xml裡存放號碼為主
        /// </summary>
        /// <param name="localNode"></param>
        /// <param name="serverNode"></param>
        /// <returns></returns>
        public static bool CompareUpdate(XmlNode localNode, XmlNode serverNode)
        {
            // Returns true only when both nodes share an update-type, ignoring case, and
            // serverNode's version-num is numerically higher than localNode's.
            bool bCompareFlag = false;
            if (!serverNode.SelectSingleNode("update-type").InnerText.ToUpper().Equals(localNode.SelectSingleNode("update-type").InnerText.ToUpper()))
            {
                return bCompareFlag;
            }
            if (localNode != null && serverNode != null)
            {
                #region XML比對
                string sLocalVersion = localNode.SelectSingleNode("version-num").InnerText.Trim();
                string sServerVersion = serverNode.SelectSingleNode("version-num").InnerText.Trim();
                // Identical trimmed strings are not newer, so this returns false early.
                if (sLocalVersion.Equals(sServerVersion))
                {
                    return bCompareFlag;
                }
                try
                {
                    string[] sLocalVersions = sLocalVersion.Split('.');
                    string[] sServerVersions = sServerVersion.Split('.');
                    // The loop runs to the longer component count, and a component missing on one
                    // side counts as 0.
                    int sIndex = (sLocalVersions.Length < sServerVersions.Length) ? sServerVersions.Length : sLocalVersions.Length;
                    for (int i = 0; i < sIndex; i++)
                    {
                        // version_client holds serverNode's component and version_server holds
                        // localNode's, despite the names.
                        int version_client;
                        if (sServerVersions.Length > i)
                        {
                            // TryParse sets 0 for a component that is not a number, so "2b"
                            // compares as 0.
                            int.TryParse(sServerVersions[i], out version_client);
                        }
                        else
                        {
                            version_client = 0;
                        }
                        int version_server;
                        if (sLocalVersions.Length > i)
                        {
                            int.TryParse(sLocalVersions[i], out version_server);
                        }
                        else
                        {
                            version_server = 0;
                        }
                        // The first differing component decides. Local "1.2" against server
                        // "1.10": component 0 is equal, then 10 > 2 gives true.
                        if (version_client > version_server)
                        {
                            bCompareFlag = true;
                            return bCompareFlag;
                        }
                        else if (version_client < version_server)
                        {
                            bCompareFlag = false;
                            return bCompareFlag;
                        }
                    }
                }
                catch (Exception)
                {
                    bCompareFlag = String.Compare(sServerVersion, sLocalVersion) > 0;
                }
                #endregion
            }
            // Reached when every component is numerically equal, as with "1.0" against "1" or "01"
            // against "1", giving false.
            return bCompareFlag;
        }

        /// <summary>
        /// 版號檢查
        /// </summary>
        /// <returns></returns>
        public static String CheckVersionUpdate(String execType)
        {
            // Sends execType to queryVersionHandler and returns the decoded reply; on any failure
            // the input value comes back unchanged.
            List<XmlNode> nodes = new List<XmlNode>();
            try
            {
                string localExcelUpdate = System.Environment.GetEnvironmentVariable("Html2Pdf", EnvironmentVariableTarget.User) ?? System.Environment.GetEnvironmentVariable("Html2Pdf");
                string rs = "";
                string sProxyMode = Config.getConfigInfo("ProxySetting");
                string proxyServer = Config.getConfigInfo("ProxySettingAddresses");
                string proxyPort = Config.getConfigInfo("ProxySettingPort");
                string sProxyUser = Config.getConfigInfo("ProxySettingID");
                string sProxyPasswd = Config.getConfigInfo("ProxySettingPassword");
                string sProxyScreen = "http://" + proxyServer + ":" + proxyPort;
                using (ClientUpdateService updateversion = new ClientUpdateService())
                {
                    updateversion.Timeout = 3000;
                    //設定網路連線Timer
                    _logger.Warn("ProxyMode：" + sProxyMode);
                    _logger.Warn("ProxyAddresses：" + proxyServer);
                    _logger.Warn("ProxyID：" + sProxyUser);
                    _logger.Warn("ProxyPassword：" + (String.IsNullOrEmpty(sProxyPasswd) ? "" : "******"));
                    if (sProxyMode.Equals("1"))
                    {
                        updateversion.Proxy = new WebProxy(new Uri(sProxyScreen), true);
                        updateversion.Credentials = new NetworkCredential(sProxyUser, sProxyPasswd);
                        updateversion.Proxy.Credentials = new NetworkCredential(sProxyUser, sProxyPasswd);
                    }

                    rs = updateversion.queryVersionHandler(execType);
                    if (!rs.Equals(""))
                    {
                        _logger.Warn("=========連結更新伺服器成功=========");
                    }
                    rs = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(rs));
                    // Only a successful decode replaces execType, so it becomes the return value.
                    execType = rs;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex.Message);
                _logger.Error("=========連結更新伺服器失敗=========");
                _logger.Error(ex.StackTrace);
            }
            return execType;
        }

        public static void GC_Collection()
        {
            // Two collect-and-wait passes: objects whose finalizers ran in the first wait become
            // collectable in the second, which lets COM wrappers released by finalizers go too.
            // GetEnvironmentInfo calls this after Word automation.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }


        /// <summary>
        /// 取得045新聞公告xml
        /// </summary>
        /// <returns></returns>
        public static String Get045News()
        {
            // Returns the decoded news text from queryCheck045NewsList, or an empty string when
            // the call or the decode fails.
            string rs = "";
            try
            {
                string sProxyMode = Config.getConfigInfo("ProxySetting");
                string proxyServer = Config.getConfigInfo("ProxySettingAddresses");
                string proxyPort = Config.getConfigInfo("ProxySettingPort");
                string sProxyUser = Config.getConfigInfo("ProxySettingID");
                string sProxyPasswd = Config.getConfigInfo("ProxySettingPassword");
                string sProxyScreen = "http://" + proxyServer + ":" + proxyPort;
                using (ClientUpdateService updateversion = new ClientUpdateService())
                {
                    updateversion.Timeout = 3000;
                    //設定網路連線Timer
                    _logger.Warn("ProxyMode：" + sProxyMode);
                    _logger.Warn("ProxyAddresses：" + proxyServer);
                    _logger.Warn("ProxyID：" + sProxyUser);
                    _logger.Warn("ProxyPassword：" + (String.IsNullOrEmpty(sProxyPasswd) ? "" : "******"));
                    if (sProxyMode.Equals("1"))
                    {
                        updateversion.Proxy = new WebProxy(new Uri(sProxyScreen), true);
                        updateversion.Credentials = new NetworkCredential(sProxyUser, sProxyPasswd);
                        updateversion.Proxy.Credentials = new NetworkCredential(sProxyUser, sProxyPasswd);
                    }

                    rs = updateversion.queryCheck045NewsList().@return;
                    if (!rs.Equals(""))
                    {
                        _logger.Warn("=========連結更新伺服器成功=========");
                    }
                    rs = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(rs));
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex.Message);
                _logger.Error("=========連結更新伺服器失敗=========");
                _logger.Error(ex.StackTrace);
                // Cleared so that text assigned before a failed step, such as Base64 that could
                // not be decoded, is never returned.
                rs = "";
            }
            if (String.IsNullOrEmpty(rs))
            {
                return rs;
            }
            return rs;
        }


        /// <summary>
        /// 取得server檔案的hashcode
        /// </summary>
        /// <param name="sURI"></param>
        /// <returns></returns>
        public static String GetServerFileHashCode(String sURI)
        {
            // Returns the server's reply for one file, or an empty string on error or exception.
            string rs = "";
            try
            {
                using (var webClient = new MyWebClient())
                {
                    // The service's base prefix is stripped from sURI and the rest is URL-encoded
                    // into the path parameter, so "dir/a.txt" after the prefix is sent as
                    // "dir%2fa.txt".
                    string postData = HttpUtility.UrlEncode(sURI.ToString().Replace("https://service.example/", ""));
                    
                    rs = webClient.DownloadString(Config.ServerUrl(string.Format("https://service.example/S040/Download045File?func=checkOne&path={0}", postData)));
                    // Any reply that contains "ERROR" anywhere is treated as a failure and
                    // cleared, so callers see an empty string for both server errors and
                    // exceptions.
                    if (rs.IndexOf("ERROR") >= 0)
                    {
                        _logger.Error("無法取得server的HashCode!" + rs);
                        rs = "";
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("無法取得server的HashCode!" + ex.StackTrace);
            }
            return rs;
        }

        /// <summary>
        /// 取得clint檔案的hashcode
        /// </summary>
        /// <param name="sPath"></param>
        /// <returns></returns>
        public static String GetClientFileHashCode(String sPath)
        {
            // Returns the SHA-256 of the file as 64 lowercase hex characters, two per byte through
            // "x2" for 32 bytes, or an empty string if the file cannot be read.
            string rs = "";
            try
            {
                SHA256 sha = SHA256.Create();
                // FileShare.ReadWrite lets a file that another process holds open for writing
                // still be opened and hashed.
                FileStream fs = new FileStream(sPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                fs.Position = 0;
                byte[] resultHashByte = sha.ComputeHash(fs);
                StringBuilder stringBuilder = new StringBuilder();
                for (int i = 0; i < resultHashByte.Length; i++)
                {
                    stringBuilder.Append(resultHashByte[i].ToString("x2"));
                }
                rs = stringBuilder.ToString();
                fs.Close();
            }
            catch (Exception ex)
            {
                _logger.Error("無法取得client的HashCode!" + ex.StackTrace);
            }
            return rs;
        }
        public static string GetEnvironmentInfo()
        {
            // Builds "OS-{version}-{bits}@@Word-{version}-{bits}@@", for example
            // "OS-11.0-64@@Word-X-32@@". If Word cannot be started, the outer catch returns only
            // the OS part.
            string sEnvironment = string.Empty;
            try
            {
                Microsoft.Office.Interop.Word.Application oWord = new Microsoft.Office.Interop.Word.Application();
                try
                {
                    string sBits = "32";
                    // Holds the processor address width as text, or empty on WMI failure; every
                    // value except "64" reports the OS as 32-bit.
                    string bIs32Bits = Distinguish64or32System();
                    if (bIs32Bits == "64")
                    {
                        sBits = "64";
                    }
                    sEnvironment = String.Format("OS-{0}-{1}@@", GetOSFriendlyName(), sBits);
                    oWord.Visible = false;
                    // Word's bitness is inferred from its install path: a path under "Program
                    // Files (x86)" means 32, anything else 64.
                    if (oWord.Path.IndexOf("Program Files (x86)") > -1)
                    {
                        sBits = "32";
                    }
                    else
                    {
                        sBits = "64";
                    }
                    // A 32-bit OS always forces Word to 32; an empty width leaves the path-based
                    // guess in place.
                    if (bIs32Bits == "32")
                    {
                        sBits = "32";
                    }
                    sEnvironment += string.Format("Word-{0}-{1}@@", oWord.Version, sBits);
                }
                catch (Exception ex)
                {
                    _logger.Error(String.Format("error-{0}", ex.StackTrace));
                }
                finally
                {
                    Object oMissing = System.Reflection.Missing.Value;
                    Object saveOption = WdSaveOptions.wdDoNotSaveChanges;
                    // Quits without saving inside finally, so the Word instance closes even when
                    // detection fails, and the COM reference is then released and the GC run to
                    // free its wrapper.
                    oWord.Quit(ref saveOption, ref oMissing, ref oMissing);
                    if (oWord != null)
                    {
                        System.Runtime.InteropServices.Marshal.FinalReleaseComObject(oWord);
                        oWord = null;
                    }
                    GC_Collection();
                }
            }
            catch (Exception ex)
            {
                // Reached mainly when Word cannot be created; the OS part is rebuilt here so the
                // caller still gets it.
                string sBits = "32";
                string bIs32Bits = Distinguish64or32System();
                if (bIs32Bits == "64")
                {
                    sBits = "64";
                }
                sEnvironment = String.Format("OS-{0}-{1}@@", GetOSFriendlyName(), sBits);
                _logger.Error(String.Format("error-{0}", ex.StackTrace));
            }
            finally
            {
                Object oMissing = System.Reflection.Missing.Value;
                GC_Collection();
            }
            return sEnvironment;
        }
        public static string GetOSFriendlyName()
        {
            // Stays "0.0" when the WMI query returns no rows.
            string result = "0.0";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Version FROM Win32_OperatingSystem");
            foreach (ManagementObject os in searcher.Get())
            {
                result = os["Version"].ToString();
                break;
            }
            // Version could look like 10.0.16299 for multiple of Windows 10 versions @ 1709
            // Extract the major and minor version by splitting on '.'
            string[] version = result.Split('.');
            if (version.Length >= 2)
            {
                result = version[0] + "." + version[1];
            }
            // For windows 11 return windows version as "11.0"
            if (result.Equals("10.0") && version.Length >= 3 && int.Parse(version[2]) >= 22000) result = "11.0";
            return result;
        }
        public static string Distinguish64or32System()
        {
            try
            {
                // Every processor row is read and the last one wins; an empty string comes back
                // when there are none or on error, which is written to the console rather than the
                // log.
                string address = string.Empty;
                ConnectionOptions connection = new ConnectionOptions();
                ManagementScope scope = new ManagementScope(@"\\localhost", connection);
                ObjectQuery query = new ObjectQuery("select AddressWidth from Win32_Processor");
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
                ManagementObjectCollection queryCollection = searcher.Get();
                foreach (ManagementObject oReturn in queryCollection)
                {
                    address = oReturn["AddressWidth"].ToString();
                }
                return address;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                return string.Empty;
            }
        }

        /// <summary>
        /// 取得045版號
        /// </summary>
        /// <param name="VersionType">"version"或者"lastupdate"</param>
        /// <returns></returns>
        public static String Get045Version(String VersionType)
        {
            // Loading is not caught, so a missing or malformed clientupdate.xml throws to the
            // caller.
            String result = String.Empty;
            XmlDocument updateServerXml = new XmlDocument();
            updateServerXml.Load(AppDomain.CurrentDomain.BaseDirectory + "clientupdate.xml");
            // The XPath matches update-type text exactly "ALL", case-sensitive; no match or any
            // other VersionType yields an empty string.
            XmlNode nodeVersion = updateServerXml.SelectSingleNode(@"//update-item/update-type[text()='ALL']");
            if (nodeVersion != null)
            {
                switch (VersionType)
                {
                    case "version":
                        result = nodeVersion.ParentNode.SelectSingleNode("version-num").InnerText;
                        break;
                    case "lastupdate":
                        result = nodeVersion.ParentNode.SelectSingleNode("lastupdate").InnerText;
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// 版號插入失敗檔名
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="sendType"></param>
        /// <returns></returns>
        public static string add045version(String xml, String sendType)
        {
            // Appends a version element holding sendType to the first child node and returns the
            // document element's markup, so any XML declaration is dropped.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlNodeList nodes = doc.ChildNodes;
            if (nodes.Count != 0)
            {
                foreach (XmlNode root in nodes)
                {
                    XmlNode element = doc.CreateElement("version");
                    // InnerXml parses sendType as markup: "1.2" gives <version>1.2</version>,
                    // while a stray "<" or "&" throws.
                    element.InnerXml = sendType;
                    root.AppendChild(element);

                    // Merges adjacent text nodes before serializing.
                    doc.DocumentElement.Normalize();
                    xml = doc.DocumentElement.OuterXml;
                    return xml;
                }
            }
            return xml;
        }


    }
}
