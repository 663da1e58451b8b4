/*
 * Compares a downloaded file against the server's SHA-256 hash, encrypts the stored proxy
 * password, and reads or writes config.xml. MyWebClient reads its proxy settings through
 * Config.getConfigInfo each time it is constructed. getConfigInfo decrypts the
 * ProxySettingPassword value with AESClass, so that value is stored as Base64 ciphertext, which
 * setConfigInfo produces with the same key. GetServerFileHashCode fetches the expected hash
 * through a MyWebClient, and GetClientFileHashCode computes the local one; both log and return an
 * empty string when they fail.
 */
using log4net;
using System;
using System.Text;
using System.Xml;
using System.IO;
using System.Security.Cryptography;
using System.Net;
using System.Web;

namespace Updater
{
    public class Common
    {
        /// <summary>
        /// Shared logger named AppLogger; both hash methods log their failures here instead of
        /// throwing.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger("AppLogger");

        /// <summary>
        /// Returns the hash text the server reports for the file at sURI, or an empty string when
        /// the request throws or the reply contains ERROR anywhere.
        /// </summary>
        public static string GetServerFileHashCode(string sURI)
        {
            string serverHashCode = "";
            try
            {
                using (MyWebClient client = new MyWebClient())
                {

                    string path = HttpUtility.UrlEncode(sURI.ToString().Replace("https://portal.example/", ""));

                    // The reply body is taken as the hash itself, so for
                    // DownloadFiles.checkHashCode's exact Equals to succeed it must be the same
                    // lowercase hex text that GetClientFileHashCode builds.
                    serverHashCode = client.DownloadString(DalvaTec.Util.Config.ServerUrl(string.Format("https://portal.example/S040/Download045File?func=checkOne&path={0}", path)));
                    if (serverHashCode.IndexOf("ERROR") >= 0)
                    {
                        _logger.Error("無法取得server的HashCode!" + serverHashCode);
                        serverHashCode = "";
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("無法取得server的HashCode!" + ex.StackTrace);
            }
            return serverHashCode;
        }

        /// <summary>
        /// Hashes the file at sPath with SHA-256 and returns 64 lowercase hex characters; a missing
        /// or unreadable file is logged and yields an empty string.
        /// </summary>
        public static string GetClientFileHashCode(string sPath)
        {
            string hashResult = "";
            try
            {
                SHA256 sha256 = SHA256.Create();
                // FileShare.ReadWrite lets the file be opened even while another handle still has
                // it open for writing.
                FileStream checkFileStream = new FileStream(sPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                checkFileStream.Position = 0;

                byte[] hashBytes = sha256.ComputeHash(checkFileStream);
                StringBuilder sbHashValue = new StringBuilder();
                for (int i = 0; i < hashBytes.Length; i++)
                {
                    // x2 writes each byte as two lowercase hex digits, e.g. 0x0A becomes 0a, so
                    // the 32-byte digest always gives 64 characters.
                    sbHashValue.Append(hashBytes[i].ToString("x2"));
                }
                hashResult = sbHashValue.ToString();


                checkFileStream.Close();
            }
            catch (Exception ex)
            {
                _logger.Error("無法取得client的HashCode!" + ex.StackTrace);
            }

            return hashResult;


        }

        //AES加解密
        public static class AESClass
        {
            /// <summary>
            /// The key is used as its UTF-8 bytes, so its byte length must be 16, 24 or 32, or the
            /// Key assignment throws.
            /// </summary>
            static string strAesKey = "AES_KEY_PLACEHOLDER_0024";

            //加密
            public static string Encrypt_AES(string str)
            {
                // Null or empty input returns an empty string without encrypting, so an empty
                // password is stored as an empty value.
                if (string.IsNullOrEmpty(str)) return "";
                Byte[] bKey = Encoding.UTF8.GetBytes(strAesKey);
                //填式UTF-8字符編碼至Byte[]   
                Byte[] bText = Encoding.UTF8.GetBytes(str);
                //實例化RijndaelManager 類   
                RijndaelManaged Aes = new RijndaelManaged();
                Aes.Key = bKey;
                // Encrypt_AES and Decrypt_AES must use the same key, mode and padding; ECB takes
                // no IV, so none is stored with the ciphertext.
                Aes.Mode = CipherMode.ECB;
                //使用PKCS7補碼模式   
                Aes.Padding = PaddingMode.PKCS7;
                //實例化加密轉換器   
                ICryptoTransform cTransform = Aes.CreateEncryptor();
                //加密   
                Byte[] bEncrypt = cTransform.TransformFinalBlock(bText, 0, bText.Length);

                // The ciphertext is stored as Base64 text, which is the form Decrypt_AES expects
                // as input.
                return Convert.ToBase64String(bEncrypt, 0, bEncrypt.Length);
            }

            //解密
            public static string Decrypt_AES(string str)
            {
                // Empty input returns empty, matching Encrypt_AES; text that isn't valid Base64,
                // or wasn't made with this key, throws, and nothing here catches it.
                if (string.IsNullOrEmpty(str)) return "";
                Byte[] bKey = Encoding.UTF8.GetBytes(strAesKey);

                //s為要解密的Byte[]   
                Byte[] bText = Convert.FromBase64String(str);
                RijndaelManaged Aes = new RijndaelManaged();
                Aes.Key = bKey;
                Aes.Mode = CipherMode.ECB;
                Aes.Padding = PaddingMode.PKCS7;
                //實例化解密轉換器   
                ICryptoTransform cTransform = Aes.CreateDecryptor();
                //解密   
                Byte[] bResult = cTransform.TransformFinalBlock(bText, 0, bText.Length);

                // The plaintext bytes are read back as UTF-8, the encoding Encrypt_AES used.
                return Encoding.UTF8.GetString(bResult);
            }

        }

        //Proxy webclient
        public class MyWebClient : WebClient
        {


            /// <summary>
            /// Each construction loads config.xml once for each setting it reads, so a missing or
            /// malformed config.xml throws from this constructor.
            /// </summary>
            public MyWebClient()
            {

                // Sets the process-wide protocol to TLS 1.2 only, which affects every later
                // connection in the process, not just this client.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                // A value of 1 turns the proxy on; any other value, including the empty string
                // returned for an absent setting, leaves Proxy untouched.
                string settingProxyS = Common.Config.getConfigInfo("ProxySetting");

                string settingProxyID = Common.Config.getConfigInfo("ProxySettingID");
                string settingProxyPassword = Common.Config.getConfigInfo("ProxySettingPassword");
                string settingProxyDomain = Common.Config.getConfigInfo("ProxySettingDomain");
                string settingProxyHost = "http://" + Common.Config.getConfigInfo("ProxySettingAddresses") + ":" +
                    Common.Config.getConfigInfo("ProxySettingPort");
                
                if (settingProxyS.Equals("1"))
                {
                    // The true argument makes local addresses bypass the proxy.
                    this.Proxy = new System.Net.WebProxy(new Uri(settingProxyHost), true);
                    // An empty domain setting gives user-and-password credentials; otherwise the
                    // domain is included too. The same credentials go to both the client and the
                    // proxy.
                    if (settingProxyDomain.Equals(""))
                    {
                        this.Credentials = new NetworkCredential(settingProxyID, settingProxyPassword);
                        this.Proxy.Credentials = new NetworkCredential(settingProxyID, settingProxyPassword);
                    }
                    else
                    {
                        this.Credentials = new NetworkCredential(settingProxyID, settingProxyPassword, settingProxyDomain);
                        this.Proxy.Credentials = new NetworkCredential(settingProxyID, settingProxyPassword, settingProxyDomain);
                    }


                }

            }

            /// <summary>
            /// Timeout in milliseconds (20 seconds); because it is static, every MyWebClient shares
            /// it, and GetWebRequest applies it to each request it creates.
            /// </summary>
            public static int TIMEOUT = 20000;

            // Override the GetWebRequest method
            protected override WebRequest GetWebRequest(Uri uri)
            {
                // Call the base method 
                WebRequest webRequest = base.GetWebRequest(uri);

                // Set the timeout value
                webRequest.Timeout = TIMEOUT;
                return webRequest;
            }


        }

        //取得或設定config檔的資訊
        public class Config
        {
            /// <summary>
            /// Returns the value of the first setting element whose name attribute matches
            /// settingname ignoring case, or an empty string when none matches;
            /// ProxySettingPassword is decrypted before it is returned.
            /// </summary>
            public static string getConfigInfo(string settingname)
            {

                string rtn = "";
                // config.xml is loaded fresh from the application's base directory on every call,
                // so the next read sees changes saved by setConfigInfo.
                string xmlpath = AppDomain.CurrentDomain.BaseDirectory + "config.xml";
                XmlDocument doc = new XmlDocument();

                doc.Load(xmlpath);
                XmlNode Node = doc.SelectSingleNode("configuration");
                foreach (XmlNode node in Node.SelectNodes("setting"))
                {
                    // A setting element without a name attribute throws a NullReferenceException
                    // here, as does a file without a configuration root.
                    string settingN = node.Attributes["name"].InnerText.ToUpper();
                    if (settingN.Equals(settingname.ToUpper()))
                    {
                        if (settingname.ToUpper().Equals("ProxySettingPassword".ToUpper()))
                        {
                            rtn = AESClass.Decrypt_AES(node.SelectSingleNode("value").InnerText);
                            break;
                        }
                        else
                        {
                            rtn = node.SelectSingleNode("value").InnerText;
                            break;
                        }

                    }
                }
                return rtn;

            }

            /// <summary>
            /// Updates the value of an existing setting or appends a new setting element, then
            /// saves config.xml; ProxySettingPassword is encrypted with AESClass before it is
            /// written.
            /// </summary>
            public static void setConfigInfo(string settingname, string setvalue)
            {
                string xmlpath = AppDomain.CurrentDomain.BaseDirectory + "config.xml";
                XmlDocument doc = new XmlDocument();

                doc.Load(xmlpath);
                XmlNode node = doc.SelectSingleNode("configuration");
                // The XPath match compares the name exactly, case included, while getConfigInfo
                // ignores case; a name that differs only in case therefore falls to the else
                // branch and appends a new element.
                if (node.SelectNodes("setting[@name='" + settingname + "']").Count > 0)
                {
                    foreach (XmlNode xNode in node.SelectNodes("setting[@name='" + settingname + "']"))
                    {
                        string settingN = xNode.Attributes["name"].InnerText.ToUpper();
                        if (settingN.Equals(settingname.ToUpper()))
                        {
                            if (settingname.ToUpper().Equals("ProxySettingPassword".ToUpper()))
                            {

                                xNode.SelectSingleNode("value").InnerText = AESClass.Encrypt_AES(setvalue);
                                // isEncrypt is added only when the setting lacks it and the new
                                // ciphertext is non-empty; an empty password encrypts to an empty
                                // string and gets no marker.
                                if (xNode.Attributes["isEncrypt"] == null && !xNode.SelectSingleNode("value").InnerText.Equals(""))
                                {
                                    XmlAttribute Encrypt = doc.CreateAttribute("isEncrypt");
                                    Encrypt.Value = "true";
                                    xNode.Attributes.Append(Encrypt);
                                }
                                break;
                            }
                            else
                            {
                                xNode.SelectSingleNode("value").InnerText = setvalue;
                                break;
                            }
                        }

                    }
                }
                else
                {

                    // A new setting gets a name attribute and one value child; for the password,
                    // isEncrypt is set even when the value is empty.
                    XmlElement subNode = (XmlElement)doc.CreateNode(XmlNodeType.Element, "setting", null);
                    subNode.SetAttribute("name", settingname);
                    XmlElement subValue = (XmlElement)doc.CreateNode(XmlNodeType.Element, "value", null);

                    if (settingname.ToUpper().Equals("ProxySettingPassword".ToUpper()))
                    {
                        subValue.InnerText = AESClass.Encrypt_AES(setvalue);
                        XmlAttribute Encrypt = doc.CreateAttribute("isEncrypt");
                        Encrypt.Value = "true";
                        subNode.Attributes.Append(Encrypt);
                    }
                    else
                    {
                        subValue.InnerText = setvalue;
                    }
                    subNode.AppendChild(subValue);
                    node.AppendChild(subNode);
                }


                // Saving rewrites the whole file from the in-memory document.
                doc.Save(xmlpath);
            }

        }

    }
}
