/*
 * Reads and writes named settings in config.xml under the application's base directory, in the
 * same way as Common.Config. Reads ignore case and return the first match, or an empty string when
 * there is none. Writes update an exact-name match or append a new setting element. The
 * ProxySettingPassword value is decrypted on read and encrypted on write through Common.AESClass,
 * so both sides depend on that class's key and Base64 format.
 */
using System;
using System.Xml;

namespace Updater
{
    public class Config
    {
        public static string getConfigInfo(string settingname)
        {

            string rtn = "";
            // BaseDirectory normally ends with a separator, so this path holds a doubled
            // backslash, which Windows path handling accepts.
            string xmlpath = AppDomain.CurrentDomain.BaseDirectory + "\\config.xml";
            XmlDocument doc = new XmlDocument();

            doc.Load(xmlpath);
            XmlNode Node = doc.SelectSingleNode("configuration");
            // The loop stops at the first name match, so a later duplicate of the same name is
            // never read; no match leaves rtn empty.
            foreach (XmlNode node in Node.SelectNodes("setting"))
            {
                string settingN = node.Attributes["name"].InnerText.ToUpper();
                if (settingN.Equals(settingname.ToUpper()))
                {
                    if (settingname.ToUpper().Equals("ProxySettingPassword".ToUpper()))
                    {
                        rtn = Common.AESClass.Decrypt_AES(node.SelectSingleNode("value").InnerText);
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

        public static void setConfigInfo(string settingname, string setvalue)
        {
            string xmlpath = AppDomain.CurrentDomain.BaseDirectory + "\\config.xml";
            XmlDocument doc = new XmlDocument();

            doc.Load(xmlpath);
            XmlNode node = doc.SelectSingleNode("configuration");
            // The XPath match is exact-case; when it finds nothing, the else branch appends a new
            // setting, even if one exists under a name that differs only in case.
            if (node.SelectNodes("setting[@name='" + settingname + "']").Count > 0)
            {
                foreach (XmlNode xNode in node.SelectNodes("setting[@name='" + settingname + "']"))
                {
                    string settingN = xNode.Attributes["name"].InnerText.ToUpper();
                    if (settingN.Equals(settingname.ToUpper()))
                    {
                        if (settingname.ToUpper().Equals("ProxySettingPassword".ToUpper()))
                        {

                            xNode.SelectSingleNode("value").InnerText = Common.AESClass.Encrypt_AES(setvalue);
                            // Marks the setting with isEncrypt only when it lacks the attribute
                            // and the new ciphertext is non-empty; an empty password encrypts to
                            // an empty string.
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

                XmlElement subNode = (XmlElement)doc.CreateNode(XmlNodeType.Element, "setting", null);
                subNode.SetAttribute("name", settingname);
                XmlElement subValue = (XmlElement)doc.CreateNode(XmlNodeType.Element, "value", null);

                // A newly created password setting always gets isEncrypt, even when the value is
                // empty.
                if (settingname.ToUpper().Equals("ProxySettingPassword".ToUpper()))
                {
                    subValue.InnerText = Common.AESClass.Encrypt_AES(setvalue);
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


            // Saving overwrites config.xml with the whole document, including any appended
            // element.
            doc.Save(xmlpath);
        }
    }
}
