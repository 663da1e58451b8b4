/*
 * Reads and writes named settings in config.xml in the application's base directory, a
 * configuration root holding setting elements with a name attribute and a value child. Every call
 * loads the whole file afresh, and setConfigInfo saves it right away, so nothing is cached between
 * calls. The ProxySettingPassword entry is stored encrypted: setConfigInfo encrypts it through
 * Encrypt_AES and getConfigInfo decrypts it through Decrypt_AES.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace UpdateRollCheck
{
    public class Config
    {
        /// <summary>
        /// 取得Config資訊
        /// </summary>
        /// <param name="settingname">名稱</param>
        public static string getConfigInfo(string settingname)
        {
            string retSettingData = "";
            string xmlFileName = AppDomain.CurrentDomain.BaseDirectory + @"\config.xml";
            XmlDocument document = new XmlDocument();
            // A missing or malformed file makes Load throw; it is not caught here.
            document.Load(xmlFileName);
            XmlNode node = document.SelectSingleNode("configuration");
            // Names match case-insensitively, e.g. "proxysetting" finds name="ProxySetting"; the
            // first match wins, and no match returns "".
            foreach (XmlNode settingNode in node.SelectNodes("setting"))
            {
                // A setting element without a name attribute throws here.
                string settingNodeAttributeValue= settingNode.Attributes["name"].InnerText.ToUpper();

                if (settingNodeAttributeValue.Equals(settingname.ToUpper()))
                {
                    // The password is decrypted whether or not the entry carries isEncrypt.
                    if(settingname.ToUpper().Equals("ProxySettingPassword".ToUpper()))
                    {
                        retSettingData = Updater.Common.AESClass.Decrypt_AES(settingNode.SelectSingleNode("value").InnerText);
                    } else
                    {
                        retSettingData = settingNode.SelectSingleNode("value").InnerText;
                    }
                 
                    break;
                }
            }

            return retSettingData;
        }

        /// <summary>
        /// 寫入config資訊
        /// </summary>
        /// <param name="settingname">名稱</param>
        public static void setConfigInfo(string settingname, string setvalue)
        {
            string xmlFileName = AppDomain.CurrentDomain.BaseDirectory + @"\config.xml";
            XmlDocument document = new XmlDocument();
            document.Load(xmlFileName);
            XmlNode node = document.SelectSingleNode("configuration");

            // This XPath compares names case-sensitively, so a name differing only in case finds
            // nothing and a new entry is appended.
            if (node.SelectNodes("setting[@name='" + settingname + "']").Count > 0)
            {
                // Only the first matching entry is updated because of the break below.
                foreach (XmlNode settingNode in node.SelectNodes("setting[@name='" + settingname + "']"))
                {
                    string settingNodeAttributeValue = settingNode.Attributes["name"].InnerText.ToUpper();

                    if (settingNodeAttributeValue.Equals(settingname.ToUpper()))
                    {
                        if (settingname.ToUpper().Equals("ProxySettingPassword".ToUpper()))
                        {
                            settingNode.SelectSingleNode("value").InnerText = Updater.Common.AESClass.Encrypt_AES(setvalue);
                            // Encrypt_AES returns "" for empty input, so clearing the password
                            // adds no isEncrypt attribute.
                            if (settingNode.Attributes["isEncrypt"] == null && !settingNode.SelectSingleNode("value").InnerText.Equals(""))
                            {
                                XmlAttribute attr2 = document.CreateAttribute("isEncrypt");
                                attr2.Value = "true";
                                settingNode.Attributes.Append(attr2);
                            }
                        }
                        else
                        {
                            settingNode.SelectSingleNode("value").InnerText = setvalue;
                        }
                        break;
                    }
                }
            } else
            {
                // New entries go at the end of configuration; a new password entry gets isEncrypt
                // even when its value is empty.
                var newElem1 = (XmlElement)document.CreateNode(XmlNodeType.Element,"setting",null);
                newElem1.SetAttribute("name", settingname);
                var newElem2 = (XmlElement)document.CreateNode(XmlNodeType.Element, "value", null);
                if (settingname.ToUpper().Equals("ProxySettingPassword".ToUpper()))
                {
                    newElem2.InnerText = Updater.Common.AESClass.Encrypt_AES(setvalue);
                    XmlAttribute attr2 = document.CreateAttribute("isEncrypt");
                    attr2.Value = "true";
                    newElem1.Attributes.Append(attr2);
                }
                else
                {
                    newElem2.InnerText = setvalue; 
                }
                newElem1.AppendChild(newElem2);
                node.AppendChild(newElem1);
            }

            // Saving rewrites the whole file with the change.
            document.Save(xmlFileName);
        }
    }
}
