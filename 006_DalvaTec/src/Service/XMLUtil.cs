/*
 * Static helpers over System.Xml. They read option values, flatten node text into "; "-separated
 * strings, strip an attribute from a whole subtree while tidying leaf text, and flatten CR LF in
 * text. They also merge one document's top-level children into another, run an XSLT with four XML
 * strings as parameters and write the result to a file, and append attributes or child elements.
 * RemoveAttribute drives the three private Trim helpers for each leaf it visits. Apart from the
 * XSLT output file, nothing is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace DalvaTec.Service
{
	public class XMLUtil
	{
        /// <summary>
        /// The XPath is evaluated twice, once to test and once to read; defaultValue is returned
        /// only when nothing matches.
        /// </summary>
        public static string GetOptionValue(XmlNode doc, string aPath, string defaultValue)
        {
            if (doc.SelectSingleNode(aPath) != null)
                return doc.SelectSingleNode(aPath).InnerText;

            return defaultValue;
        }

		/// <summary>
		/// A null list gives "".
		/// </summary>
		public static string StringFromNodeList(XmlNodeList nodes)
		{
            if (nodes == null) return "";
			string str = "";
            foreach (XmlNode node in nodes)
            {
                // Commas are removed from each node's text, and every piece ends with "; ". For
                // nodes "a,b" and "c" this builds "ab; c; " and then yields "ab; c".
                str = str + node.InnerText.Replace(",", "") + "; ";
            }
			// TrimEnd removes every trailing space and then every trailing ';', so semicolons at
			// the end of the last node's own text are removed too.
			if (str.EndsWith("; "))
			{
                str = str.TrimEnd(' ');
                str = str.TrimEnd(';');
			}
			return str;
		}

		public static string StringFromTags(XmlDocument doc, string[] tags)
		{
			List<XmlNodeList> list = new List<XmlNodeList>();

			foreach (string tag in tags)
			{
				// One list per tag, kept in the order of the tags array.
				list.Add(doc.GetElementsByTagName(tag));
			}

			string str = "";
			foreach (XmlNodeList xl in list)
			{
				// A tag with no elements contributes an empty piece but still adds its "; "
				// separator.
				str = str + StringFromNodeList(xl) + "; ";
			}

            if (str.EndsWith("; "))
            {
                str = str.TrimEnd(' ');
                str = str.TrimEnd(';');
            }
            // Removes the separator left by an empty first tag: tags [a, b] with only b = "x"
            // build "; x; ", which trims to "; x" and then to "x".
            if (str.StartsWith("; "))
            {
                str = str.TrimStart(';');
                str = str.TrimStart(' ');
            }

            return str;
		}

        /// <summary>Recursive method to remove the attributes from one node
        /// and all its children
        /// </summary>
        /// <param name="node"></param>
        /// <param name="attName"></param>
        public static void RemoveAttribute(XmlNode node, string attName)
        {
            // The named attribute is removed at each node; text and other nodes without an
            // attribute collection are skipped.
            XmlAttributeCollection atts = node.Attributes;
            if (atts != null)
            {
                XmlAttribute att = atts[attName];
                atts.Remove(atts[attName]);
            }

            // Only leaves (text nodes and childless elements) are tidied. They are trimmed first,
            // then have newlines removed under specific parents, then have all spaces removed
            // under *country parents.
            if (!node.HasChildNodes)
            {
                TrimStartEndSpace(node);
                TrimNewLine(node);
                TrimAnySpace(node);
            }
            // Recurses depth-first through the full subtree; the edits to leaf text do not change
            // the parent's child list being enumerated.
            foreach (XmlNode curNode in node.ChildNodes)
            {
                RemoveAttribute(curNode, attName);
            }
        }

        public static string ReplaceNewLine(string appXml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(appXml);

            // The literal contains real CR LF characters, and contains(text(), …) tests only the
            // first text child of each element.
            XmlNodeList nodeList = doc.DocumentElement.SelectNodes("//*[contains(text(),'\r\n')]");

            foreach (XmlNode node in nodeList)
            {
                // Setting InnerText replaces all children of the matched element with one text
                // node, so any nested markup in it is flattened.
                node.InnerText = node.InnerText.Replace(Environment.NewLine, " ");
            }
            return doc.OuterXml;
        }

        public static string MergeXml(string appXml, string contactXml)
        {
            XmlDocument XmlDoc1 = new XmlDocument();
            XmlDoc1.LoadXml(appXml);
            XmlDocument XmlDoc2 = new XmlDocument();
            XmlDoc2.LoadXml(contactXml);
            XmlNode importNode;

            foreach (XmlNode node in XmlDoc2.DocumentElement.ChildNodes)
            {
                // ImportNode makes a deep copy owned by the first document, which AppendChild
                // needs; the second document is left unchanged.
                importNode = XmlDoc1.ImportNode(node, true);//将节点添加到另一文档中    
                XmlDoc1.DocumentElement.AppendChild(importNode);//在根结点下添加一个子节点，即另一文档的根结点及所有后代结点     
            }
            var res = XmlDoc1.OuterXml;
            XmlDoc1 = null;
            XmlDoc2 = null;
            return res;
        }

        /// <summary>
        /// 轉換後方法
        /// </summary>
        /// <param name="xslFullName">轉換文字檔的詳細路徑</param>
        /// <param name="destXMLPath">輸出檔的詳路路徑</param>
        /// <returns></returns>
        public static string TransformWithParams(string xslFullName, string root, string destXMLPath, string p1, string p2, string p3, string p4)
        {
            XslCompiledTransform xslt = new XslCompiledTransform();

            XsltSettings xsltSet = new XsltSettings();
            // Script blocks in the stylesheet are allowed, and the null resolver passed to Load is
            // what the stylesheet gets for resolving external resources.
            xsltSet.EnableScript = true;
            xslt.Load(xslFullName, xsltSet, null);
            xsltSet = null;
            // p1 is both the source document for the transform and the pXml1 parameter.
            XPathDocument doc = new XPathDocument(StreamFromString.generate(p1));
            // 建立參數
            XsltArgumentList xsltPrams = new XsltArgumentList();
            xsltPrams.AddParam("pXml1", "", new XPathDocument(StreamFromString.generate(p1)));
            xsltPrams.AddParam("pXml2", "", new XPathDocument(StreamFromString.generate(p2)));
            xsltPrams.AddParam("pXml3", "", new XPathDocument(StreamFromString.generate(p3)));
            xsltPrams.AddParam("pXml4", "", new XPathDocument(StreamFromString.generate(p4)));
            xsltPrams.AddParam("pRoot", "", root);

            // The writer uses the stylesheet's own output settings and creates or overwrites
            // destXMLPath; the using block closes the file before the path is returned.
            XmlWriterSettings xmlWriterSettings = xslt.OutputSettings;
            using (XmlWriter xmlWriter = XmlWriter.Create(destXMLPath, xmlWriterSettings))
            {
                xslt.Transform(doc, xsltPrams, xmlWriter);
            }
            doc = null;
            xslt = null;
            return destXMLPath;
        }

		private static void TrimStartEndSpace(XmlNode node)
		{
			node.InnerText = node.InnerText.Trim();
		}

		private static void TrimNewLine(XmlNode node)
		{
			// Called with a leaf from RemoveAttribute, so the test is on the enclosing element's
			// local name.
			if (node.ParentNode.LocalName == "dreason"
				|| node.ParentNode.LocalName == "easily-obtained"
                || node.ParentNode.LocalName == "recognize3")
			{
				node.InnerText = node.InnerText.Replace(Environment.NewLine, "");
			}
		}

		private static void TrimAnySpace(XmlNode node)
		{
			// Matches any parent whose local name ends with "country"; plain spaces, full-width
			// spaces and newlines are all removed.
			if (node.ParentNode.LocalName.EndsWith("country"))
			{
				node.InnerText = node.InnerText.Replace(" ", "").Replace("　", "").Replace(Environment.NewLine,"");
			}
		}
        /// <summary>
        /// String form of the same cleanup: removes full-width spaces, ASCII spaces and
        /// Environment.NewLine sequences.
        /// </summary>
        public static string TrimAnySpace(string pram)
        {
            return pram.Replace("　", "").Replace(" ", "").Replace(Environment.NewLine, "");
        }
        /// <summary>
        /// 取得XML指定節點的屬性值
        /// </summary>
        /// <param name="xmlFilePath">XML檔絕對路徑</param>
        /// <param name="xPath">XML標籤的xPath</param>
        /// <param name="target">屬性名稱</param>
        /// <returns>xml屬性的值</returns>
        public static string SelectSingleAttribute(string xmlFilePath, string xPath, string target)
        {
            XmlDocument xDoc = new XmlDocument();
            try
            {
                xDoc.Load(xmlFilePath);
                XmlNode xNode = xDoc.SelectSingleNode(xPath);
                // "" when the XPath finds nothing. If the node lacks the attribute, the indexer
                // gives null and reading Value throws, and the catch rethrows that exception
                // unchanged.
                return (xNode == null) ? "" : xNode.Attributes[target].Value;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void xmlAttribute(ref XmlDocument doc, XmlNode obj, String path, String val)
        {
            // The attribute is created by doc and appended to obj, so obj must belong to that same
            // document.
            XmlAttribute attr = doc.CreateAttribute(path);
            attr.Value = val;
            obj.Attributes.Append(attr);
        }

        public static void xmlAttributes(ref XmlDocument doc, XmlNodeList obj, String path, String val, int i)
        {
            XmlAttribute attr = doc.CreateAttribute(path);
            attr.Value = val;
            // Same as xmlAttribute but targets obj[i]; i must be a valid index into the list.
            obj[i].Attributes.Append(attr);
        }

        /// <summary>
        /// 新增一個單獨的XML節點(標準inncerText區)
        /// </summary>
        /// <param name="doc">正在辨識的XML的Document</param>
        /// <param name="obj">目標節點</param>
        /// <param name="name">新節點name</param>
        /// <param name="val">目標節點值</param>
        /// <returns></returns>
        public static XmlNode AddElement(XmlDocument doc, XmlNode obj, String name, String val)
        {
            // An empty val leaves the new element without a text child. The appended node is
            // returned so callers can add children to it.
            XmlElement node = doc.CreateElement(name);
            if (val.Length > 0)
            {
                node.InnerText = val;
            }

            return obj.AppendChild(node);

        }
        public static void tagVal(ref XmlDocument doc, XmlNode obj, String path, String val)
        {
            // Same as AddElement except that nothing is returned.
            XmlNode node = doc.CreateElement(path);
            if (val.Length > 0)
            {
                node.InnerText = val;
            }

            obj.AppendChild(node);

        }

        public static void tagVals(ref XmlDocument doc, XmlNodeList obj, String path, String val, int i)
        {
            // Appends the new element under obj[i]; i must be a valid index.
            XmlNode node = doc.CreateElement(path);
            if (val.Length > 0)
            {
                node.InnerText = val;
            }

            obj[i].AppendChild(node);

        }

    }
}
