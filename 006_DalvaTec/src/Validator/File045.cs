/*
 * Holds one form's XML document with its mapping metadata and prepares it for saving. Images
 * stored as base64 in m_Img are written to disk, and the document's references are rewritten to
 * the new relative paths. LoadXml is the shared reload step: it strips newlines, passes every node
 * to XMLUtil.RemoveAttribute with "orgName", and swaps ";" for "；" under
 * goodsandservicelist/items. Mapping data comes from the two-argument constructor or
 * SetMappingFileInfo, which both set m_IsGroup; SetAppPath or SetFilePath fills m_FileSrcPath per
 * TransType.
 */
using System;
using System.Xml;
using System.IO;

namespace DalvaTec.Validator
{
	public class File045 : IDisposable
	{
		/// <summary>
		/// Each LoadXml reparses this document, so node references taken earlier no longer belong
		/// to it.
		/// </summary>
		public XmlDocument m_Doc = new XmlDocument();
		public string m_FileSrcPath { get; set; }
		public string m_MappingPath { get; set; }
		public string m_TwName_long;
		public string m_TwName_short;
		public string m_AppCode;//國際分類/申請書代碼
		public string m_TagCode;//包含特徵註記的編號
		/// <summary>
		/// XML text of image elements, each with a fileName attribute and base64 content; null or
		/// empty means no images.
		/// </summary>
		public string m_Img;
		/// <summary>
		/// Only SetIsGroup sets this, and only to true, so an earlier true survives a later mapping
		/// change.
		/// </summary>
		public bool m_IsGroup;

		/// <summary>
		/// Both resolve XSD\045_&lt;rootName&gt;.xsd under the base directory, the Seq form adding
		/// "-seq", and throw FileNotFoundException instead of returning a missing path.
		/// </summary>
		public static string XsdFull(string rootName)
		{
			string xsdFilePath = AppDomain.CurrentDomain.BaseDirectory + @"\XSD\045_" + rootName + ".xsd";
			if (!File.Exists(xsdFilePath))
			{
				throw new FileNotFoundException("XSD檔案不存在", xsdFilePath);
			}
			return xsdFilePath;
		}

		public static string XsdSeqFull(string rootName)
		{
			string xsdFilePath = AppDomain.CurrentDomain.BaseDirectory + @"\XSD\045_" + rootName + "-seq.xsd";
			if (!File.Exists(xsdFilePath))
			{
				throw new FileNotFoundException("XSD檔案不存在", xsdFilePath);
			}
			return xsdFilePath;
		}

		public File045()
		{
		}

		public File045(string xml, string mapping)
		{
			m_Doc.LoadXml(xml);
			m_MappingPath = mapping;
			// The long name is the file name without folder and ".xml": ...\X申請書.xml gives X申請書
			// and short name X. This path loads xml without ProcessXml.
			m_TwName_long = mapping.Substring(mapping.LastIndexOf(@"\") + 1).Replace(".xml", "");
			m_TwName_short = m_TwName_long.Replace("申請書", "");
			m_TagCode = null;
			m_AppCode = null;
			SetIsGroup();
		}

		void IDisposable.Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only drops the document and image references.
		/// </summary>
		public virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_Doc != null)
				{
					m_Doc = null;
				}
				if (m_Img != null)
				{
					m_Img = null;
				}
			}
		}

		public void LoadXml(string xml)
		{
			m_Doc.LoadXml(ProcessXml(xml));
		}

		public void SetMappingFileInfo(XmlNode existsNode, bool isPatent)
		{
			// The node's inner text names the file under html2xml-mapping. The tag and code
			// attributes overwrite earlier values only when present, and code A9801 becomes B9801
			// when isPatent is false.
			m_MappingPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"html2xml-mapping\" + existsNode.InnerXml);
			m_TwName_long = existsNode.Attributes["name"].Value;
			m_TwName_short = m_TwName_long.Replace("申請書", "");
			if (existsNode.Attributes["tag"] != null)
			{
				m_TagCode = existsNode.Attributes["tag"].Value;
			}
			if (existsNode.Attributes["code"] != null)
			{
				m_AppCode = existsNode.Attributes["code"].Value;
			}
			if (m_AppCode != null && m_AppCode.Equals("A9801") && !isPatent)
			{
				m_AppCode = "B9801";
			}
			SetIsGroup();
		}

		private void SetIsGroup()
		{
			if (m_TwName_long.IndexOf("團體") >= 0)
			{
				m_IsGroup = true;
			}
			else if (m_TwName_long.IndexOf("證明標章") >= 0)
			{
				m_IsGroup = true;
			}
		}

		/// <summary>
		/// import and valid lowercase the item text and swap ".xml" for ".pdf" (Form.XML gives
		/// form.pdf). sent uses the uppercased code attribute plus ".pdf". Other types leave
		/// m_FileSrcPath unchanged.
		/// </summary>
		public void SetAppPath(TransType transType, string folderPath, XmlNode item)
		{
			//300-XML155的轉檔後XML檔原來是用item.InnerXml來決定檔名，需要改成用程式判斷出來的
			//              code來決定檔名。而從IMPORT/PDF出來時因為m_FileSrcPath就一定會對了，
			//              所以才會先寫成只針對sent的部分。
			if (transType == TransType.import || transType == TransType.valid)
			{
				m_FileSrcPath = Path.Combine(folderPath, item.InnerXml.ToLower().Replace(".xml", ".pdf"));
			}
			if (transType == TransType.sent)
			{
				m_FileSrcPath = Path.Combine(folderPath, item.Attributes["code"].Value.ToUpper() + ".pdf");
			}
		}

		public void SetFilePath(TransType transType, string folderPath, string fileName)
		{
			if (transType == TransType.import || transType == TransType.valid)
			{
				m_FileSrcPath = Path.Combine(folderPath, fileName);
			}
			if (transType == TransType.sent)
			{
				// Each "0\PDF" becomes "0", so X\10\PDF gives X\10 before subfolders are added.
				// m_AppCode must be set, and a code matching none of the four patterns keeps the
				// previous path.
				string s = folderPath.Replace(@"0\PDF", @"0");
				if (m_AppCode.StartsWith("A0101_"))
				{//個案說明書
					m_FileSrcPath = Path.Combine(s, @"PDF\" + m_AppCode + ".pdf");
				}
				if (m_AppCode.StartsWith("A0202_"))
				{//圖式說明書
					m_FileSrcPath = Path.Combine(s, @"PDF\" + m_AppCode + ".pdf");
				}
				//以下是商標用的，使用參數中的fileName而無視m_FileSrcPath
				if (m_AppCode.Equals("A9801"))
				{
					m_FileSrcPath = Path.Combine(s, @"XML\IMG-1\" + m_AppCode + @"\" + fileName);
				}
				if (m_AppCode.Equals("B9801"))
				{
					m_FileSrcPath = Path.Combine(s, @"XML\IMG-1\" + m_AppCode + @"\" + fileName);
				}
			}
		}

		public bool IsXmlAccordMapping()
		{
			XmlDocument xmapping = new XmlDocument();
			xmapping.Load(m_MappingPath);

			// The mapping file is read from disk on every call.
			if (xmapping.DocumentElement.Attributes["name"].InnerText.Equals(m_Doc.DocumentElement.LocalName))
			{
				xmapping = null;
				return true;
			}
			xmapping = null;
			return false;
		}

		private string ProcessXml(string xml)
		{
			XmlDocument newDoc = new XmlDocument();
			// Removing newlines joins lines with no space between them.
			newDoc.LoadXml(xml.Replace(Environment.NewLine, ""));
			Process(newDoc);
			NormalizeItemsSeparator(newDoc);
			return newDoc.OuterXml;
		}

		private void NormalizeItemsSeparator(XmlDocument doc)
		{
			// Only the first matching items element is normalised.
			XmlNode items = doc.SelectSingleNode("//goodsandservicelist/items");
			if (items != null)
			{
				// Replaces half-width semicolons with full-width ones in all text inside
				// items, attribute values included.
				foreach (XmlNode n in items.SelectNodes("descendant::text() | descendant::*/@*"))
				{
					n.Value = n.Value.Replace(";", "；");
				}
			}
		}

		/// <summary>
		/// Visits the root, then recursively every child, text nodes included.
		/// </summary>
		private void Process(XmlNode node)
		{
			DalvaTec.Service.XMLUtil.RemoveAttribute(node, "orgName");
			if (node.HasChildNodes)
			{
				Process(node, 0);
			}
		}

		private void Process(XmlNode node, int level)
		{
			DalvaTec.Service.XMLUtil.RemoveAttribute(node, "orgName");
			foreach (XmlNode child in node.ChildNodes)
			{
				Process(child, level + 1);
			}
		}

		/// <summary>
		/// Replace works on raw document text, so a name inside a longer name is rewritten too.
		/// CreateNew throws if the file exists, and the Draw folder must already exist.
		/// </summary>
		public void SaveSpecImages(string p_Prefix, string path0)
		{
			if (string.IsNullOrEmpty(m_Img))
			{
				return;
			}

			XmlDocument xd = new XmlDocument();
			xd.LoadXml(m_Img);
			foreach (XmlNode xn in xd.GetElementsByTagName("image"))
			{
				string imgName = xn.Attributes["fileName"].Value;
				string newFileName = "IMG-2/Draw/" + p_Prefix + imgName;
				LoadXml(m_Doc.OuterXml.Replace(imgName, newFileName));

				string fullPath = Path.Combine(path0, @"XML\IMG-2\Draw\" + p_Prefix + imgName);
				using (FileStream fs = new FileStream(fullPath, FileMode.CreateNew))
				{
					BinaryWriter w = new BinaryWriter(fs);
					w.Write(Convert.FromBase64String(xn.InnerText));
				}
			}
		}

		/// <summary>
		/// Numbers images from 1 in m_Img order: the second image x.jpg with prefix P becomes
		/// IMG-1/TradeMark2/Px.jpg in the document and XML\IMG-1\TradeMark2\Px.jpg on disk.
		/// </summary>
		public void SaveAppImages(string p_Prefix, string path0)
		{
			if (string.IsNullOrEmpty(m_Img))
			{
				return;
			}

			XmlDocument xd = new XmlDocument();
			xd.LoadXml(m_Img);
			int i = 0;
			foreach (XmlNode xn in xd.GetElementsByTagName("image"))
			{
				i++;
				string oldFileName = xn.Attributes["fileName"].Value;
				string newFileName = "IMG-1/TradeMark" + i + "/" + p_Prefix + oldFileName;
				LoadXml(m_Doc.OuterXml.Replace(oldFileName, newFileName));

				SaveAppImage(p_Prefix, path0, i, xn, oldFileName);
			}
		}

		/// <summary>
		/// node must be non-null because its base64 text is decoded; CreateNew throws on an
		/// existing file.
		/// </summary>
		private static void SaveAppImage(string p_Prefix, string path0, int i, XmlNode node, string oldFileName)
		{
			string path = Path.Combine(path0, @"XML\IMG-1\TradeMark" + i);
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
			string fullPath = Path.Combine(path0, @"XML\IMG-1\TradeMark" + i + @"\" + p_Prefix + oldFileName);
			using (FileStream fs = new FileStream(fullPath, FileMode.CreateNew))
			{
				BinaryWriter w = new BinaryWriter(fs);
				w.Write(Convert.FromBase64String(node.InnerText));
			}
		}

		/// <summary>
		/// Driven by the document's img elements instead. Each must match an m_Img image by name
		/// regardless of case, or SaveAppImage gets null. The single reload at the end passes the
		/// edits through ProcessXml.
		/// </summary>
		public void SaveAppImagesDup(string p_Prefix, string path0)
		{
			int i = 0;
			foreach (XmlNode xe in m_Doc.GetElementsByTagName("img"))
			{
				i++;
				string oldFileName = xe.Attributes["file"].Value;
				string newFileName = "IMG-1/TradeMark" + i + "/" + p_Prefix + oldFileName;
				xe.Attributes["file"].InnerXml = newFileName;

				SaveAppImage(p_Prefix, path0, i, GetImageNode(oldFileName), oldFileName);
			}
			LoadXml(m_Doc.OuterXml);
		}

		/// <summary>
		/// Returns the first case-insensitive name match from a fresh parse of m_Img, or null.
		/// </summary>
		private XmlNode GetImageNode(string fileName)
		{
			if (string.IsNullOrEmpty(m_Img))
			{
				return null;
			}

			XmlDocument xd = new XmlDocument();
			xd.LoadXml(m_Img);
			foreach (XmlNode xn in xd.GetElementsByTagName("image"))
			{
				if (xn.Attributes["fileName"].Value.ToLower().Equals(fileName.ToLower()))
				{
					XmlNode newNode = xn;
					return newNode;
				}
			}
			xd = null;
			return null;
		}

		/// <summary>
		/// Without a cl-sound-mark element nothing happens. Otherwise the document is reparsed
		/// without ProcessXml, and destPath is overwritten.
		/// </summary>
		public void SaveAppSound(string origPath, string destPath, string fileName)
		{
			if (m_Doc.SelectSingleNode("//cl-sound-mark") == null)
			{
				return;
			}

			m_Doc.SelectSingleNode("//cl-sound-mark").InnerXml = "IMG-1/SoundMark/" + fileName;
			m_Doc.LoadXml(m_Doc.OuterXml);

			File.Copy(origPath, destPath, true);
		}
	}
}
