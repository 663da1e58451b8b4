/*
 * Builds the small UPDATE XML strings that drive the client update flow and records that flow's
 * progress. getLocalXml reads the local version from clientupdate.xml, and getServerXml reads a
 * server reply. Both feed getUpdateXml, which picks the elements to write from the message, the
 * queue number and the URL list. UpdateStatus and getUpdateStatus write and read a single FLOW
 * value in Config\UpdateRecord.xml under the folder named by the Html2Pdf environment variable.
 * State_User is a plain holder of target, color and message strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using log4net;

namespace DalvaTec.util
{
    public class State_User
    {
        public string m_target;
        public string m_color;
        public string m_message;

        /// <summary>
        /// Server 的設定訊息
        /// </summary>
        /// <param name="target"></param>
        /// <param name="message"></param>
        public State_User(string target, string message)
        {
            // The color field stays null with this constructor.
            this.m_target = target;
            this.m_message = message;
        }

        /// <summary>
        /// Html2Pdf 訊息顯示帶色彩。
        /// </summary>
        /// <param name="target"></param>
        /// <param name="color"></param>
        /// <param name="message"></param>
        public State_User(string target, string color, string message)
        {
            this.m_target = target;
            this.m_color = color;
            this.m_message = message;
        }
    }

    public static class UpdateCheck
    {
        /// <summary>
        /// The user-level variable takes precedence over the process-level one. This value is used
        /// both with Path.Combine and by plain concatenation, and the concatenated paths only land
        /// inside the folder if the value ends with a directory separator.
        /// </summary>
        private static string html2Pdf = Environment.GetEnvironmentVariable("Html2Pdf", EnvironmentVariableTarget.User) ?? Environment.GetEnvironmentVariable("Html2Pdf");
        private static readonly ILog _logger = LogManager.GetLogger("AppLogger");
        /// <summary>
        /// 前端取自己的update xml來填寫
        /// </summary>
        /// <returns></returns>
        public static string getLocalXml(string UpdateWay)
        {
            // No URLs, message or queue number are passed, so getUpdateXml takes its layout for an
            // empty queue number and URL list: VERSION_NO, APP_NAME, UPDATE_TYPE, FLOW_TYPE and an
            // empty QUEUE_NO.
            string result = "";
            string version = "";
            List<string> url = new List<string>();
            XmlDocument doc = new XmlDocument();           
            doc.Load(Path.Combine(html2Pdf, "clientupdate.xml"));
            var eachLastestList = Util_001.getEachTypeLastestVersion(doc.SelectNodes("//update-item"));
            // If several of the latest items have type ALL, compared case-insensitively through
            // ToUpper, the last one wins; with none, version stays empty.
            foreach (XmlNode eachUpdateItem in eachLastestList)
            {
                string update_type = eachUpdateItem.SelectSingleNode("update-type").InnerText.ToUpper();

                if (update_type == "ALL")
                {
                    version = eachUpdateItem.SelectSingleNode("version-num").InnerText;
                }
            }           
            result = getUpdateXml(version, url, "", UpdateWay, "", "");
            _logger.Info($@"[更新FLOW]建立Local版本資訊檔：{result}");
            return result;
        }
       
        /// <summary>
        /// 後端取Server
        /// </summary>
        /// <param name="UpdateWay"></param>
        /// <param name="serverXml"></param>
        /// <returns></returns>
        public static string getServerXml(string UpdateWay, string serverXml, string old_version)
        {
            // The reply must contain VERSION_NO and MSG elements, or SelectSingleNode returns null
            // and reading InnerText throws; URL and QUEUE_NO are optional.
            string result = "";
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(serverXml);
            List<string> url = new List<string>();
            //更新機台
            if (doc.SelectNodes("//URL").Count > 0)
            {
                foreach (XmlNode eachURLItems in doc.SelectNodes("//URL"))
                {
                    string URL = eachURLItems.InnerText;
                    // Empty URL elements are dropped, so they cannot make the URL list non-empty.
                    if (URL != "")
                    {
                        url.Add(URL);
                    }
                }
            }
            string version = doc.SelectSingleNode("//VERSION_NO").InnerText;
            string update_msg = doc.SelectSingleNode("//MSG").InnerText;
            //排隊更新Number
            string queue_no = "";
            if (doc.SelectNodes("//QUEUE_NO").Count > 0)
            {
                queue_no = doc.SelectSingleNode("//QUEUE_NO").InnerText;
            }
            result = getUpdateXml(version, url, update_msg, UpdateWay, queue_no, old_version);
            _logger.Info($@"[更新FLOW]建立Server回傳更新資訊檔：{result}");
            return result;
        }

        /// <summary>
        /// 回傳 更新xml
        /// </summary>
        /// <param name="Version"> 版本號 </param>
        /// <param name="upDateUrl"> 下載網址 </param>
        /// <param name="upDateMsg"></param>
        /// <param name="upDateWay">檢查時為 Check，後續為 Update</param>
        /// <param name="upDateNo"></param>
        /// <returns></returns>
        public static string getUpdateXml(string Version, List<string> upDateUrl, string upDateMsg, string upDateWay, string upDateNo, string old_version)
        {
            // Picks one of four layouts in order. MSG "OK" writes only version, message and flow.
            // Otherwise an empty queue number with no URLs writes the fixed APP_NAME Html2Pdf and
            // UPDATE_TYPE ALL. Otherwise a non-empty URL list writes one URL element per entry.
            // Otherwise a queue number writes UPDATE_TYPE ALL without URLs. E.g. msg "WAIT", no
            // URLs and queue "3" take the last layout, while queue "3" with URLs takes the URL
            // layout.
            XmlDocument xDoc = new XmlDocument();
            XmlNode root = xDoc.CreateElement("UPDATE");

            //已是最新版本
            if (upDateMsg != "" && upDateMsg == "OK")
            {
                XmlNode version_node = xDoc.CreateElement("VERSION_NO");
                // InnerXml parses its value as markup, while the URL entries below use InnerText,
                // which escapes characters such as '&'.
                version_node.InnerXml = Version;
                root.AppendChild(version_node);

                XmlNode msg_node = xDoc.CreateElement("MSG");
                msg_node.InnerXml = upDateMsg;
                root.AppendChild(msg_node);

                XmlNode flow_node = xDoc.CreateElement("FLOW_TYPE");
                flow_node.InnerXml = upDateWay;
                root.AppendChild(flow_node);
            }
            //失敗情況
            else if (upDateNo == "" && upDateUrl.Count == 0)
            {
                XmlNode version_node = xDoc.CreateElement("VERSION_NO");
                version_node.InnerXml = Version;
                root.AppendChild(version_node);

                XmlNode name_node = xDoc.CreateElement("APP_NAME");
                name_node.InnerXml = "Html2Pdf";
                root.AppendChild(name_node);

                XmlNode type_node = xDoc.CreateElement("UPDATE_TYPE");
                type_node.InnerXml = "ALL";
                root.AppendChild(type_node);

                XmlNode flow_node = xDoc.CreateElement("FLOW_TYPE");
                flow_node.InnerXml = upDateWay;
                root.AppendChild(flow_node);

                XmlNode queue_node = xDoc.CreateElement("QUEUE_NO");
                queue_node.InnerXml = upDateNo;
                root.AppendChild(queue_node);
            }
            else
            {
                // 檢查和後續更新
                // 顯示檔案下載網址，會有多個，所以 XmlNode 不放 UrlList
                if (upDateUrl != null && upDateUrl.Count > 0)
                {
                    XmlNode version_node = xDoc.CreateElement("VERSION_NO");
                    version_node.InnerXml = Version;
                    root.AppendChild(version_node);

                    XmlNode oldVersion_node = xDoc.CreateElement("OLD_VERSION_NO");
                    oldVersion_node.InnerXml = old_version;
                    root.AppendChild(oldVersion_node);

                    foreach(string url_str in upDateUrl)
                    {
                        XmlNode url_node = xDoc.CreateElement("URL");
                        url_node.InnerText = url_str;
                        root.AppendChild(url_node);
                    }

                    
                    XmlNode msg_node = xDoc.CreateElement("MSG");
                    msg_node.InnerXml = upDateMsg;
                    root.AppendChild(msg_node);

                    XmlNode queue_node = xDoc.CreateElement("QUEUE_NO");
                    queue_node.InnerXml = upDateNo;
                    root.AppendChild(queue_node);

                    XmlNode flow_node = xDoc.CreateElement("FLOW_TYPE");
                    flow_node.InnerXml = upDateWay;
                    root.AppendChild(flow_node);
                }
                else if (upDateNo != "")
                {
                    XmlNode version_node = xDoc.CreateElement("VERSION_NO");
                    version_node.InnerXml = Version;
                    root.AppendChild(version_node);

                    XmlNode oldVersion_node = xDoc.CreateElement("OLD_VERSION_NO");
                    oldVersion_node.InnerXml = old_version;
                    root.AppendChild(oldVersion_node);

                    XmlNode type_node = xDoc.CreateElement("UPDATE_TYPE");
                    type_node.InnerXml = "ALL";
                    root.AppendChild(type_node);

                    XmlNode msg_node = xDoc.CreateElement("MSG");
                    msg_node.InnerXml = upDateMsg;
                    root.AppendChild(msg_node);

                    XmlNode queue_node = xDoc.CreateElement("QUEUE_NO");
                    queue_node.InnerXml = upDateNo;
                    root.AppendChild(queue_node);

                    XmlNode flow_node = xDoc.CreateElement("FLOW_TYPE");
                    flow_node.InnerXml = upDateWay;
                    root.AppendChild(flow_node);
                }
            }
            // Only the root element's markup is returned, with no XML declaration.
            return root.OuterXml.ToString();
        }

        /// <summary>
        /// 更新UpdateRecord.xml中的更新狀態。
        /// </summary>
        /// <param name="Status"></param>
        public static void UpdateStatus(string Status)
        {
            // Overwrites the whole file with a single FLOW value; Status is inserted as raw
            // markup, so it must not contain characters such as '<' or '&'.
            string xml = "<UPDATE><FLOW>" + Status + "</FLOW></UPDATE>";
            File.WriteAllText(html2Pdf + @"Config\UpdateRecord.xml", xml);
        }

        /// <summary>
        /// 回傳是否更新過，00表示未更新過，啟動後背景更新到UpdateRecord.xml中。
        /// </summary>
        /// <returns></returns>
        public static string getUpdateStatus()
        {
            // Returns "00" when the file is missing or has no FLOW element, otherwise the text of
            // the first FLOW element.
            string IsUpdate = "00";
            XmlDocument doc = new XmlDocument();

            if (File.Exists(html2Pdf + @"Config\UpdateRecord.xml"))
            {
                doc.Load(html2Pdf + @"Config\UpdateRecord.xml");

                if (doc.SelectNodes("//FLOW").Count > 0)
                {
                    IsUpdate = doc.SelectSingleNode("//FLOW").InnerText;
                }
            }
            return IsUpdate;
        }
    }
}
