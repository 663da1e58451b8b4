/*
 * For every figure element, copies the orgName attribute value into a new figure-labels attribute,
 * then stores the serialized document back in Xml. A figure without orgName makes the attribute
 * indexer return null and throw.
 */
using System;
using System.Xml;

namespace DalvaTec.XmlProcess
{
    public class DrawingsXmlProcess : IXmlProcess
    {
        #region IXmlProcess 成員

        public string Xml { get; set; }

        #endregion

        public DrawingsXmlProcess()
        { }

        public DrawingsXmlProcess(string _xml)
        {
            this.Xml = _xml;
        }
        public void Process()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(this.Xml);
            XmlElement root = doc.DocumentElement;

            XmlNodeList nodeList = root.SelectNodes("//figure");

            XmlNode att;
            foreach (XmlNode node in nodeList)
            {
                //增加一个保存图名的属性，供给其他处理器使用
                att = doc.CreateNode(XmlNodeType.Attribute, "figure-labels", "");
                att.Value = node.Attributes["orgName"].InnerText;
                // SetNamedItem replaces any existing figure-labels attribute instead of adding a
                // second one.
                node.Attributes.SetNamedItem(att);
            }
            Xml = doc.OuterXml;
        }
    }
}
