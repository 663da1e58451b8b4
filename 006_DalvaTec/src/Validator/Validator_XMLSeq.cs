/*
 * Checks a form document against the element and choice rules of the XSD that File045.XsdSeqFull
 * returns for the root element's local name. ValidOccurs walks the schema tree recursively,
 * building an XPath for each element and testing minOccurs and maxOccurs under every matching
 * parent in the document. ValidChoice then counts how many alternatives of each xs:choice are
 * present. Violations are sent through validErrorCollect as ER10030140 messages with texts
 * translated via the mapping path, and fields holding 後補 or NA are exempt. Started and ended
 * events bracket the run, and an exception while loading or walking is also reported as ER10030140
 * with the exception text.
 */
using System;
using System.Xml;
using DalvaTec.Service;

namespace DalvaTec.Validator
{
    public class Validator_XMLSeq
    {
        #region 壽EventHandler﹚
        public event ValidStartedEventHandler validStarted;
        public event ValidEndedEventHandler validEnded;
        public event ValidErrorCollect validErrorCollect;
        #endregion
        /// <summary>
        /// Copied from the File045 at construction; m_Doc is the document being checked.
        /// </summary>
        private XmlDocument m_Doc;
        private File045 m_File;
        private string m_MappingPath;

        #region .ctor
        public Validator_XMLSeq(File045 p045)
        {
            m_File = p045;
            m_Doc = p045.m_Doc;
            m_MappingPath = p045.m_MappingPath;
        }
        #endregion

        #region Valid()
        /// <summary>
        /// The ended event is raised after the catch as well, so listeners get an end notice even
        /// when loading or walking failed.
        /// </summary>
        public void Valid()
        {
            if (validStarted != null)
                validStarted(this, new Args_ValidEvent(m_File.m_TwName_short + "表單結構驗證開始："));
            try
            {
                XmlDocument xsdDoc = new XmlDocument();
                xsdDoc.Load(File045.XsdSeqFull(m_Doc.DocumentElement.LocalName));
                XmlNamespaceManager nsManager = new XmlNamespaceManager(xsdDoc.NameTable);
                nsManager.AddNamespace("xs", "http://www.w3.org/2001/XMLSchema");
                // Only the first top-level xs:element is used as the root of the walk, starting
                // from path "/".
                XmlNode eleNode = xsdDoc.SelectSingleNode("/xs:schema/xs:element", nsManager);

                ValidOccurs(eleNode,"/");
                ValidChoice(xsdDoc);

                nsManager = null;
                xsdDoc = null;
            }
            catch (Exception ex)
            {
                validErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030140", ex.Message));
            }
            if (validEnded != null)
                validEnded(this, new Args_ValidEvent(m_File.m_TwName_short + "表單結構驗證"));     
        }

        /// <summary>
        /// For each choice, reads its min and max (each 1 when absent) and checks every document
        /// node found at the choice's ancestor path separately.
        /// </summary>
        private void ValidChoice(XmlDocument xsdDoc)
        {
            XmlNodeList choicesXsd = GetRuleChoices(xsdDoc);
            foreach (XmlNode choice in choicesXsd)
            {
                int min = ChoiceMinOccurs(choice);
                int max = ChoiceMaxOccurs(choice);
                XmlNodeList parentDocNodes = GetDocParentNodes(choice);
                foreach (XmlNode parentDocNode in parentDocNodes)
                {
                    CheckMustChoice(parentDocNode, choice.ChildNodes, min, max);
                }
            }
        }

        /// <summary>
        /// Joins the name attributes of the choice's children with single spaces, e.g. "a b c", for
        /// use in the message text.
        /// </summary>
        private string GetElementNameSP(System.Xml.XmlNode choice)
        {
            string s = "";
            foreach (XmlNode n in choice.ChildNodes)
            {
                s += " " + n.Attributes["name"].Value;
            }
            return s.Trim();
        }

        /// <summary>
        /// Counts how many of the choice's alternatives appear under parentDocNode. A count outside
        /// min..max is reported unless a present alternative's text contains 後補 or NA. When min
        /// equals max the message asks for exactly that many, otherwise for a range. For example,
        /// with min=max=1 and two alternatives filled, the count is 2, which is greater than 1, so
        /// an error is raised.
        /// </summary>
        private void CheckMustChoice(XmlNode parentDocNode, XmlNodeList xmlNodeList, int min, int max)
        {
            int iCount = 0;
            string eleCon = string.Empty;
            bool blCheck = true;
            string strMessage = "";

            foreach (XmlNode elementNode in xmlNodeList)
            {
                if (parentDocNode.SelectNodes(elementNode.Attributes["name"].Value).Count > 0)
                {
                    iCount++;
                    // Only the first occurrence of each alternative has its text inspected for 後補
                    // or NA.
                    eleCon = parentDocNode.SelectSingleNode(elementNode.Attributes["name"].Value).InnerText;
                    if (eleCon.IndexOf("後補", 0) != -1 || eleCon.IndexOf("NA", 0) != -1)
                        blCheck = false;
                }
            }

            if (iCount < min || iCount > max)
            {
                if (blCheck)
                {
                    if (min == max)
                    {
                        strMessage = Translator.Translate(parentDocNode.LocalName + " 的 " + GetElementNameSP(xmlNodeList[0].ParentNode), m_MappingPath) + "應擇" + NumberFormatter.Format("Ln", min) + "填寫。";
                        validErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030140", strMessage));
                    }
                    else
                    {
                        strMessage = Translator.Translate(parentDocNode.LocalName+" 的 "+GetElementNameSP(xmlNodeList[0].ParentNode), m_MappingPath) + "應選擇" + NumberFormatter.Format("Ln", min) + "至" + NumberFormatter.Format("Ln", max) + "項填寫。";
                        validErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030140", strMessage));
                    }
                }
            }
        }
        
        private XmlNodeList GetDocParentNodes(XmlNode choice)
        {
            return m_Doc.SelectNodes(GetChoiceParentPath(choice));
        }

        /// <summary>
        /// Walks up from the choice and prepends the name of each xs:element ancestor; other schema
        /// nodes add nothing. The result is a path such as /root/parent.
        /// </summary>
        private string GetChoiceParentPath(XmlNode choice)
        {
            string path = "";

            for (XmlNode now = choice.ParentNode; now.ParentNode != null; now = now.ParentNode)
            {
                if (now.LocalName.Equals("element"))
                    path = "/" + now.Attributes["name"].Value + path;
            }
            return path;
        }

        /// <summary>
        /// A missing minOccurs means 1, which is the XSD default.
        /// </summary>
        private int ChoiceMinOccurs(XmlNode choice)
        {
            if (choice.Attributes["minOccurs"] != null)
                return Convert.ToInt32(choice.Attributes["minOccurs"].Value);
            else
                return 1;
        }

        private int ChoiceMaxOccurs(XmlNode choice)
        {
            if (choice.Attributes["maxOccurs"] != null)
                return ConvertMaxOccurs(choice.Attributes["maxOccurs"].Value);
            else
                return 1;
        }
        /// <summary>
        /// Returns every xs:choice in the schema, nested ones included.
        /// </summary>
        private XmlNodeList GetRuleChoices(XmlDocument xsdDoc)
        {
            XmlNamespaceManager nsManager = new XmlNamespaceManager(xsdDoc.NameTable);
            nsManager.AddNamespace("xs", "http://www.w3.org/2001/XMLSchema");

            return xsdDoc.SelectNodes("//xs:choice", nsManager);

        }
        #endregion

        #region ValidOccurs(...)
        /// <summary>
        /// Recurses through every schema node but checks only xs:element nodes. The path grows only
        /// at elements, so complexType and sequence levels are transparent. parentNodes are the
        /// document nodes at the path before this element's name is added. Elements directly inside
        /// a choice get min 0, because ValidChoice counts them as a group.
        /// </summary>
        private void ValidOccurs(XmlNode elementNode,string htmlPath)
        {
            string path = htmlPath;
            if (elementNode.LocalName.Equals("element"))
            {
                XmlNodeList parentNodes = m_Doc.SelectNodes(path);
                path = path + "/" + elementNode.Attributes["name"].Value;
                int min = 1;
                int max = 1;
                string tmpvalue = string.Empty;
                string strMessage = "";

                if (elementNode.Attributes["minOccurs"] != null)
                    min = Convert.ToInt32(elementNode.Attributes["minOccurs"].Value);
                if (elementNode.ParentNode.LocalName.Equals("choice"))
                    min = 0;
                if (elementNode.Attributes["maxOccurs"] != null)
                    max = ConvertMaxOccurs(elementNode.Attributes["maxOccurs"].Value);

                if (!CheckMin(parentNodes, elementNode.Attributes["name"].Value, min))
                {
                    // Searches the serialized document text for the path string. Only when that
                    // text occurs is the node selected and exempted if it holds 後補 or NA;
                    // otherwise the error is reported directly.
                    if (m_Doc.InnerXml.IndexOf(path, 0) > -1)
                    {
                        if (m_Doc.SelectSingleNode(path).InnerText.IndexOf("後補", 0) < 0 &&
                            m_Doc.SelectSingleNode(path).InnerText.IndexOf("NA", 0) < 0)
                        {
                            strMessage = Translator.Translate(path, m_MappingPath) + "為必填項目。";
                            validErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030140", strMessage));
                        }
                    }
                    else
                    {
                        strMessage = Translator.Translate(path, m_MappingPath) + "為必填項目。";
                        validErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030140", strMessage));
                    }
                }
                // An exception in the max check, such as nothing being selected at path, is
                // written to the console, and the walk goes on.
                try
                {
                    if (!CheckMax(parentNodes, elementNode.Attributes["name"].Value, max))
                    {
                        // Takes the text of the first node at path in the whole document to decide
                        // the 後補/NA exemption.
                        tmpvalue = m_Doc.SelectSingleNode(path).InnerText;
                        if (tmpvalue.IndexOf("後補", 0) < 0 && tmpvalue.IndexOf("NA", 0) < 0)
                        {
                            strMessage = Translator.Translate(path, m_MappingPath) + "最多只能有" + max + "個項目。";
                            validErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030140", strMessage));
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);

                }
            }
            foreach (XmlNode nxtNode in elementNode.ChildNodes)
            {
                ValidOccurs(nxtNode,path);
            }
        }
        /// <summary>
        /// Returns false at the first parent with fewer than min matches. An empty parent list
        /// returns true, so children of absent parents are not reported.
        /// </summary>
        private bool CheckMin(XmlNodeList parentNodes, string pPath, int min)
        {
            foreach (XmlNode node in parentNodes)
            {
                if (node.SelectNodes(pPath).Count < min)
                {
                    return false;
                }
            }
            return true;
        }

        private bool CheckMax(XmlNodeList parentNodes, string pPath, int max)
        {
            foreach (XmlNode node in parentNodes)
            {
                if (node.SelectNodes(pPath).Count > max)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// "unbounded" (case-insensitive) maps to 9999 so any realistic count passes; other values
        /// must parse as integers or Convert throws.
        /// </summary>
        private int ConvertMaxOccurs(string p)
        {
            if (p.ToLower().Equals("unbounded"))
                return 9999;
            else
                return Convert.ToInt32(p);
        }
        #endregion
    }
}
