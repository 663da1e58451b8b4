/*
 * Splits the text of selected description elements into numbered <p> paragraphs at each 【dddd】
 * marker. Process parses Xml and hands it to parseDescParagraph. That method reads the element
 * names listed for the root's name in html2xml-mapping/desciption-paragraph-item.xml and rebuilds
 * each matching element as a series of <p> elements. A "general" attribute numbers these
 * paragraphs 0001, 0002 and so on across all the elements. The resulting root XML replaces Xml.
 */
using System;
using System.Xml;

using System.Text.RegularExpressions;

namespace DalvaTec.XmlProcess
{
    public class DesciptionProcess : IXmlProcess
    {
        #region IXmlProcess 成員

        private string xml;
        public string Xml
        {
            get { return xml; }
            set { xml = value; }
        }
        #endregion

        public DesciptionProcess(string xml)
        {
            this.Xml = xml;
        }
        public void Process()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(this.xml);
            XmlNode root = doc.DocumentElement;

            // Returns the root's OuterXml, so any XML declaration is not carried into the new Xml.
            this.Xml = parseDescParagraph(doc, root);
        }
        private string parseDescParagraph(XmlDocument doc, XmlNode docroot)
        {
            try
            {
                XmlDocument itemdoc = new XmlDocument();

                itemdoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\html2xml-mapping\\desciption-paragraph-item.xml");
                XmlElement itemroot = itemdoc.DocumentElement;
                // The mapping is keyed by the root's own name, e.g. root
                // <design-specification-description> selects items with
                // form-name="design-specification-description".
                XmlNodeList nodeList = itemroot.SelectNodes("//items[@form-name='" + docroot.Name + "']/item");
                int count = 1;
                foreach (XmlNode node in nodeList)
                {
                    string nodename = node.InnerText;

                    // Searches the whole document and takes only the first element with that name.
                    XmlNode subnode = docroot.SelectSingleNode("//" + nodename);
                    if (subnode != null)
                    {
                        // InnerText flattens child markup to plain text, and clearing it removes
                        // every existing child before the paragraphs are appended.
                        string content = subnode.InnerText;
                        subnode.InnerText = "";
                        // Each four-digit marker becomes the same placeholder so Split can cut at
                        // any number. "intro【0001】A【0002】B" gives "intro", "A" and "B"; text
                        // before the first marker becomes a paragraph too, and empty pieces are
                        // dropped.
                        MatchCollection c = Regex.Matches(content, @"【\d{4}】", RegexOptions.IgnoreCase);
                        foreach (Match m in c)
                        {
                            string s = m.Value;
                            content = content.Replace(s, "【@@@@】");
                        }
                        string[] contents = content.Split(new string[] { "【@@@@】" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string c2 in contents)
                        {
                            XmlElement p = doc.CreateElement("p");
                            // count is not reset per element, so numbering continues across every
                            // mapped element.
                            p.SetAttribute("general", count.ToString("0000"));
                            p.InnerText = c2;
                            // A piece equal to one of these exact strings gets no <p> and does not
                            // advance count.
                            if (c2.Equals("</b>\r\n\r\n")
                               || c2.Equals("</b>\r\r")
                               || c2.Equals("</b><span lang=\"EN-US\"><o:p></o:p></span>\r\n\r\n")
                               || c2.Equals("<span lang=\"EN-US\"><span style='mso-spacerun:yes'>\u00A0 </span><o:p></o:p></span>\r\n\r\n")
                               )
                            {
                            }
                            else
                            {
                                string content2 = p.InnerText;
                                //對p content標簽內的內容，進行移除 空格
                                p.InnerText = paraTrimStartEnd(content2);
                                count++;
                                subnode.AppendChild(p);
                            }

                        }

                    }
                }
            }
            catch (Exception) { }


            // Exceptions are swallowed, so a missing mapping file or bad XPath returns the root
            // with whatever changes were made so far.
            return docroot.OuterXml;
        }

        /// <summary>
        /// Trims whitespace and strips leading, then trailing, "&lt;br/&gt;" or "&lt;br /&gt;"
        /// repeatedly. "  &lt;br/&gt; text &lt;br /&gt; " becomes "text". The loop bound is re-read
        /// as the string shrinks, which caps the passes.
        /// </summary>
        private string paraTrimStartEnd(string paragraph)
        {
            string tempStr = paragraph;
            for (int i = 0; i < tempStr.Length; i++)
            {
                tempStr = tempStr.Trim();
                if (tempStr.IndexOf("<br/>") == 0)
                {
                    tempStr = tempStr.Substring(5, tempStr.Length - 5);
                }
                else if (tempStr.IndexOf("<br />") == 0)
                {
                    tempStr = tempStr.Substring(6, tempStr.Length - 6);
                }
                else break;
            }
            for (int i = 0; i < tempStr.Length; i++)
            {
                tempStr = tempStr.Trim();
                if (tempStr.LastIndexOf("<br/>") > -1 || tempStr.LastIndexOf("<br />") > -1)
                {
                    // Strips only when the last break tag sits at the very end; a break tag in the
                    // middle ends the loop.
                    if (tempStr.LastIndexOf("<br/>") == tempStr.Length - 5)
                    {
                        tempStr = tempStr.Substring(0, tempStr.Length - 5);
                    }
                    else if (tempStr.LastIndexOf("<br />") == tempStr.Length - 6)
                    {
                        tempStr = tempStr.Substring(0, tempStr.Length - 6);
                    }
                    else
                        break;
                }
                else
                    break;
            }
            paragraph = tempStr;
            return paragraph;
        }



    }
}
