/*
 * Reads and writes named settings in config.xml under the application base directory. Each setting
 * is a setting element with a name attribute and a value child under configuration. Each call
 * loads the file again, and setConfigInfo saves the whole document after one change, so nothing is
 * cached between calls. ProxySettingPassword is stored through AESClass.Encrypt_AES, marked with
 * isEncrypt, and read back through Decrypt_AES. ServerUrl rewrites the start of a URL from the
 * UpdateServerUrl setting, falling back to a Config subfolder for the file.
 */
using AESClass = Updater.Common.AESClass;
using System.Xml;

namespace DalvaTec.Util
{
    public class Config
    {
        public static string getConfigInfo(string settingname)
        {
            string strValue = "";
            string configFilePath = System.AppDomain.CurrentDomain.BaseDirectory + "config.xml";
            XmlDocument xmlDoc = new XmlDocument();
            // Load throws if config.xml is missing or not well-formed; it is not caught here.
            xmlDoc.Load(configFilePath);
            XmlNode secSettingsNode = xmlDoc.SelectSingleNode("configuration");
            foreach (XmlNode settingNode in secSettingsNode.SelectNodes("setting"))
            {
                // Names are compared case-insensitively and the first match wins; "" is returned
                // when no setting matches.
                string str = settingNode.Attributes["name"].InnerText.ToUpper();
                if (str.Equals(settingname.ToUpper()))
                {
                    if (settingname.ToUpper().Equals("ProxySettingPassword".ToUpper()))
                    {
                        // Only this setting's value is decrypted; every other value is returned as
                        // stored.
                        strValue = AESClass.Decrypt_AES(settingNode.SelectSingleNode("value").InnerText);
                        break;
                    }
                    else
                    {
                        strValue = settingNode.SelectSingleNode("value").InnerText;
                        break;
                    }
                }
            }
            return strValue;
        }

        public static void setConfigInfo(string settingname, string setvalue)
        {
            string configFilePath = System.AppDomain.CurrentDomain.BaseDirectory + "config.xml";

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(configFilePath);
            XmlNode secSettingsNode = xmlDoc.SelectSingleNode("configuration");
            // Here the XPath match on the name is exact and case-sensitive, unlike the lookup in
            // getConfigInfo. With no exact match, a new setting element is appended instead.
            if (secSettingsNode.SelectNodes("setting[@name='" + settingname + "']").Count > 0)
            {
                foreach (XmlNode settingNode in secSettingsNode.SelectNodes("setting[@name='" + settingname + "']"))
                {
                    string str = settingNode.Attributes["name"].InnerText.ToUpper();
                    if (str.Equals(settingname.ToUpper()))
                    {
                        if (settingname.ToUpper().Equals("ProxySettingPassword".ToUpper()))
                        {
                            // The stored text is the encrypted form, so getConfigInfo must decrypt
                            // it back.
                            settingNode.SelectSingleNode("value").InnerText = AESClass.Encrypt_AES(setvalue);
                            // isEncrypt is added only if it is absent and the encrypted text is
                            // not empty.
                            if (settingNode.Attributes["isEncrypt"] == null && !settingNode.SelectSingleNode("value").InnerText.Equals(""))
                            {
                                XmlAttribute attr = xmlDoc.CreateAttribute("isEncrypt");
                                attr.Value = "true";
                                settingNode.Attributes.Append(attr);
                            }
                            break;
                        }
                        else
                        {
                            settingNode.SelectSingleNode("value").InnerText = setvalue;
                            break;
                        }
                    }
                }
            }
            else
            {
                // A new entry has the same shape that getConfigInfo reads: a setting with a name
                // attribute and a value child.
                XmlElement node = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "setting", null);
                node.SetAttribute("name", settingname);
                XmlElement subNode = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "value", null);
                if (settingname.ToUpper().Equals("ProxySettingPassword".ToUpper()))
                {
                    subNode.InnerText = AESClass.Encrypt_AES(setvalue);
                    XmlAttribute attr = xmlDoc.CreateAttribute("isEncrypt");
                    attr.Value = "true";
                    node.Attributes.Append(attr);
                }
                else
                {
                    subNode.InnerText = setvalue;
                }
                node.AppendChild(subNode);
                secSettingsNode.AppendChild(node);
            }
            // Writes the whole document back to the same path.
            xmlDoc.Save(configFilePath);
        }

        /// <summary>
        /// The address with its scheme and host replaced by the UpdateServerUrl setting; unchanged when that is empty.
        /// Read from Config\config.xml while config.xml is not there yet.
        /// </summary>
        public static string ServerUrl(string url)
        {
            string dir = System.AppDomain.CurrentDomain.BaseDirectory;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(System.IO.File.Exists(dir + "config.xml") ? dir + "config.xml" : System.IO.Path.Combine(dir, "Config", "config.xml"));
            string server = xmlDoc.SelectSingleNode("configuration/setting[@name='UpdateServerUrl']/value")?.InnerText ?? "";
            return server == "" ? url : server.TrimEnd('/') + url.Substring(url.IndexOf('/', 8));
        }
    }
}
