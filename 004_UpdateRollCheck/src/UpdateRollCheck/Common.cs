/*
 * Fetches a file's hash string from a server and computes a local SHA-256 hex hash, plus AES
 * helpers for strings. GetServerFileHashCode sends the file's relative path to a download endpoint
 * through MyWebClient, which reads its proxy settings from config.xml through
 * Config.getConfigInfo. GetClientFileHashCode hashes the local file. Both methods log and return
 * an empty string on any failure, so an empty result means no hash was obtained. AESClass turns
 * strings into Base64 ciphertext and back with a fixed key.
 */
using log4net;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using UpdateRollCheck;
using static UpdateRollCheck.Common;

namespace UpdateRollCheck
{
    public class Common
    {
        private static readonly ILog _logger = LogManager.GetLogger("AppLogger");

        /// <summary>
        /// 取得server HashCode
        /// </summary>
        /// <param name="sURI">檔案路徑與檔名</param>
        /// <returns></returns>
        public static string GetServerFileHashCode(string sURI)
        {
            var sHashCode = "";

            try
            {
                using (MyWebClient client = new MyWebClient())
                {
                    // The fixed download prefix is removed and the rest URL-encoded, e.g. prefix +
                    // "a/b c.dll" becomes "a%2fb+c.dll"; a null sURI throws here and is caught
                    // below.
                    var sPathName = System.Web.HttpUtility.UrlEncode(sURI.ToString().Replace("https://downloads.portal.example/", ""));
                    // The endpoint URL goes through ServerUrl before use; the encoded path is its
                    // only variable part.
                    string url = DalvaTec.Util.Config.ServerUrl(string.Format("https://downloads.portal.example/S040/Download045File?func=checkOne&path={0}", sPathName));
                    sHashCode = client.DownloadString(url);
                    // A reply containing "ERROR" anywhere counts as failure and is turned into an
                    // empty string.
                    if (sHashCode.IndexOf("ERROR") >= 0)
                    {
                        _logger.Error("無法取得server的HashCode!" + sHashCode);
                        sHashCode = "";
                    }
                }

            }
            catch (Exception ex)
            {
                // Only the stack trace is logged; sHashCode stays empty when DownloadString itself
                // threw.
                _logger.Error("無法取得server的HashCode!" + ex.StackTrace);
            }

            return sHashCode;
        }

        /// <summary>
        /// 取得client HashCode
        /// </summary>
        /// <param name="sPath">路徑</param>
        /// <returns></returns>
        public static string GetClientFileHashCode(string sPath)
        {
            var sHashCode = "";
            try
            {
                System.Security.Cryptography.SHA256 hashMethod = System.Security.Cryptography.SHA256.Create();
                // FileMode.Open throws if the file is missing; this constructor also asks for
                // read-write access, so a read-only or locked file fails too and yields "".
                FileStream oFile = new FileStream(sPath, System.IO.FileMode.Open);
                oFile.Position = 0;
                byte[] hashcode = hashMethod.ComputeHash(oFile);
                StringBuilder stringbuilder = new StringBuilder();
                // Each byte becomes two lowercase hex digits (0x0A gives "0a"), so the 32-byte
                // SHA-256 digest gives a 64-character string.
                for (int i = 0; i < hashcode.Length; i++)
                {
                    stringbuilder.Append(hashcode[i].ToString("x2"));
                }
                sHashCode = stringbuilder.ToString();

                oFile.Close();
            }
            catch (Exception ex)
            {
                _logger.Error("無法取得client的HashCode!" + ex.StackTrace);
            }
            return sHashCode;
        }

        #region 自定義WebClient
        /// <summary>
        /// WebClient that applies a request timeout and, when enabled in config.xml, a proxy with
        /// credentials.
        /// </summary>
        public class MyWebClient : WebClient
        {
            /// <summary>
            /// In milliseconds (20000 is 20 seconds); it is read on every request, so changing it
            /// affects all later requests of all instances.
            /// </summary>
            public static int TIMEOUT = 20000;

            public MyWebClient()
            {
                // Sets the process-wide protocol to TLS 1.2 on each construction.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                // Each of these calls reloads config.xml; a missing setting comes back as "".
                var proxySetting = Config.getConfigInfo("ProxySetting");
                var proxyID = Config.getConfigInfo("ProxySettingID");
                var proxyPwd = Config.getConfigInfo("ProxySettingPassword");
                var proxyDomain = Config.getConfigInfo("ProxySettingDomain");
                var proxyURLPort = "http://" + Config.getConfigInfo("ProxySettingAddresses") + ":" + Config.getConfigInfo("ProxySettingPort");
                // The proxy is used only when ProxySetting is exactly "1".
                if (proxySetting.Equals("1"))
                {
                    // The true argument makes local addresses bypass the proxy.
                    this.Proxy = new System.Net.WebProxy(new Uri(proxyURLPort), true);

                    // An empty domain selects the two-argument credential; otherwise the domain is
                    // included.
                    if(proxyDomain.Equals(""))
                    {
                        this.Credentials = new System.Net.NetworkCredential(proxyID, proxyPwd);
                        this.Proxy.Credentials = new System.Net.NetworkCredential(proxyID, proxyPwd);
                    } else
                    {
                        this.Credentials = new System.Net.NetworkCredential(proxyID, proxyPwd, proxyDomain);
                        this.Proxy.Credentials = new System.Net.NetworkCredential(proxyID, proxyPwd, proxyDomain);
                    }
                }
            }

            /// <summary>
            /// Applies TIMEOUT to every request the client creates, including the DownloadString
            /// call above.
            /// </summary>
            protected override WebRequest GetWebRequest(Uri uri)
            {
                WebRequest w = base.GetWebRequest(uri);
                w.Timeout = TIMEOUT;
                return w;
            }
        }
        #endregion

        /// <summary>
        /// The key's UTF-8 byte length must be 16, 24 or 32, or setting Key throws.
        /// </summary>
        public static class AESClass
        {
            private static readonly string strAesKey = "PLACEHOLDER_AES_KEY_24CH";

            /// <summary>
            /// AES加密
            /// </summary>
            /// <param name="str"></param>
            /// <returns></returns>
            public static string Encrypt_AES(string str)
            {
                // Null or empty input gives "" instead of ciphertext, and Decrypt_AES maps "" back
                // to "".
                if (string.IsNullOrEmpty(str))
                {
                    return "";
                }

                byte[] key = System.Text.Encoding.UTF8.GetBytes(strAesKey);
                byte[] toEncryptArray = System.Text.Encoding.UTF8.GetBytes(str);
                System.Security.Cryptography.RijndaelManaged rDel = new System.Security.Cryptography.RijndaelManaged();
                rDel.Key = key;
                // ECB uses no IV, so the key alone decrypts; mode and padding must match
                // Decrypt_AES.
                rDel.Mode = System.Security.Cryptography.CipherMode.ECB;
                rDel.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
                System.Security.Cryptography.ICryptoTransform cTransform = rDel.CreateEncryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                return Convert.ToBase64String(resultArray, 0, resultArray.Length);
            }

            /// <summary>
            /// AES解密
            /// </summary>
            /// <param name="str"></param>
            /// <returns></returns>
            public static string Decrypt_AES(string str)
            {
                if (string.IsNullOrEmpty(str))
                {
                    return "";
                }

                byte[] key = System.Text.Encoding.UTF8.GetBytes(strAesKey);
                // Invalid Base64 or ciphertext from another key throws, and nothing here catches
                // it, so callers see the exception.
                byte[] toEncryptArray = Convert.FromBase64String(str);
                System.Security.Cryptography.RijndaelManaged rDel = new System.Security.Cryptography.RijndaelManaged();
                rDel.Key = key;
                rDel.Mode = System.Security.Cryptography.CipherMode.ECB;
                rDel.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
                System.Security.Cryptography.ICryptoTransform cTransform = rDel.CreateDecryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                return System.Text.Encoding.UTF8.GetString(resultArray);
            }
        }
    }
}
