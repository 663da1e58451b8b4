/*
 * Converts an HTML form into XML, validates it, and writes a PDF that carries the XML as metadata.
 * Main loads the mapping XML, builds the table of command keys, and then runs one conversion from
 * the arguments or loops over console commands. Main sets the static selType and htmlPath, which
 * RunHTML2XML reads. RunHTML2XML picks a mapping file by matching the bracketed title in the HTML
 * body, then runs pre-validation, conversion, image checks, post-processing and validation before
 * producing the PDF. Every result is printed as "status|+time|+message", with 0 for success and -1
 * for failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using DalvaTec.Validator;
using System.Xml;
using ConvertParser;
using HtmlAgilityPack;
using DalvaTec.Html2Pdf;
using DalvaTec.util;

namespace Html2PdfCMD
{
	class Program
	{
		/// <summary>
		/// Loaded once in Main and queried by every later lookup, so it must be loaded before
		/// RunHTML2XML, getSelectedGroupItem or getMappingFile run.
		/// </summary>
		private static XmlDocument mappingDoc = new XmlDocument();
		/// <summary>
		/// Maps each cmdkey to "formName-fileName"; when a key repeats, the first file node wins.
		/// </summary>
		private static Dictionary<string, string> fileTypes = new Dictionary<string, string>();
		private static string StartupPath = AppDomain.CurrentDomain.BaseDirectory;

		private static string htmlPath = string.Empty;
		private static string selType = string.Empty;
		private static bool isShow = false;

		/// <summary>
		/// Passed to both the parser constructor and HTML2XML; nothing here clears it, so it
		/// persists across conversions in the interactive loop.
		/// </summary>
		public static ArrayList Linkpdf = new ArrayList();

		[STAThread]
		static void Main(string[] args)
		{
			Console.Title = "歡迎使用Html2Pdf指令模式轉檔工具";
				// Not inside any try, so a missing or malformed mapping file ends the program with
				// an unhandled exception.
				mappingDoc.Load(StartupPath + "\\html2xml-mapping\\mapping.xml");

				XmlNodeList nodeList = mappingDoc.DocumentElement.SelectNodes("//form/file");
				foreach (XmlNode node in nodeList)
				{
					if (node.Attributes["cmdkey"] != null)
					{
						string sCmdKey = node.Attributes["cmdkey"].InnerText;
						// A form named A holding a file named B gives "A-B"; the parent form must
						// have a name attribute or this throws.
						string sName = node.ParentNode.Attributes["name"].InnerText + "-" + node.Attributes["name"].InnerText;
						if (!fileTypes.ContainsKey(sCmdKey))
						{
							fileTypes.Add(sCmdKey, sName);
						}
					}
				}
				// show=1 counts only as the third of exactly three arguments, compared
				// case-insensitively.
				if (args.Length == 3 && args[2].Equals("show=1", StringComparison.CurrentCultureIgnoreCase))
				{
					isShow = true;
				}

				// With two or more arguments the program never enters the loop: an unknown key or
				// missing file simply ends Main with no message.
				if (args.Length >= 2)
				{
					selType = args[0].ToUpper();
					htmlPath = args[1];
					if (fileTypes.ContainsKey(selType) && File.Exists(htmlPath))
					{
						RunHTML2XML();
						return;
					}
				}
				else
				{
					while (true)
					{
						Console.WriteLine("歡迎使用Html2Pdf指令模式轉檔工具");
						Console.WriteLine("指令格式:表單編號 HTML檔案路徑 [show=1]");
						Console.WriteLine("H:查詢表單編號表");
						Console.WriteLine("exit or 0:結束");
						// ReadLine returns null at end of input, which is treated as the exit
						// command.
						string cmd = Console.ReadLine() ?? "0";
						cmd = cmd.Trim();
						// Cleared each round so an unparsable command cannot reuse the previous
						// key or path.
						selType = htmlPath = string.Empty;

						// Quote-aware split: both quote characters toggle one shared flag, so
						// spaces inside quotes stay in the token. For input A01 "x y.htm" the
						// tokens are A01 and "x y.htm", and the quotes are trimmed later.
						if (cmd.IndexOf("\"") > -1 || cmd.IndexOf("'") > -1)
						{
							//跑的路徑含有空白
							bool inQuote = false;
							bool IsSpace = false;
							ArrayList parameters = new ArrayList();
							string tmpParameter = string.Empty;
							char[] strarry = cmd.ToCharArray();
							int j = 0;
							foreach (char c in strarry)	 //取條件
							{
								j++;
								if (c == '"' || c == '\'')
								{
									inQuote = !inQuote;
								}

								IsSpace = c == ' ';
								tmpParameter += c;

								// A token ends at an unquoted space or at the last character, so
								// the final token is kept even without a trailing space.
								if ((IsSpace && !inQuote) || (strarry.Length == j))
								{
									if (!tmpParameter.Equals(string.Empty))
									{
										parameters.Add(tmpParameter.Trim());
									}
									tmpParameter = string.Empty;
								}
							}//end foreach

							if (parameters.Count >= 2)
							{
								// When fewer than two tokens are parsed, selType and htmlPath stay empty.
								selType = parameters[0].ToString().ToUpper().Trim(new char[] { '"', '\'' });
								htmlPath = parameters[1].ToString().Trim(new char[] { '"', '\'' });
							}
						}
						else
						{

							// Without quotes, plain space splitting is enough; empty entries from
							// repeated spaces are dropped.
							string[] param = cmd.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
							if (param.Length >= 2)
							{
								selType = param[0].ToString().ToUpper().Trim(new char[] { '"', '\'' });
								htmlPath = param[1].ToString().Trim(new char[] { '"', '\'' });
							}
						}

						// Checked after parsing against the whole trimmed line; "exit" is
						// case-sensitive, while "H" is not.
						if (cmd.Equals("0") || cmd.Equals("exit"))
						{
							Console.WriteLine("0 ;bye bye....");
							return;
						}
						else if (cmd.Equals("H", StringComparison.CurrentCultureIgnoreCase))
						{
							foreach (string k in fileTypes.Keys)
							{
								Console.WriteLine(k + "：" + fileTypes[k]);
							}
						}
						else if (fileTypes.ContainsKey(selType) && File.Exists(htmlPath))
						{
							RunHTML2XML();
						}
						else
						{
							// Also reached when the key is unknown or the file does not exist.
							Console.WriteLine("您輸入的指令   " + cmd + "  無法辨識");
						}
					}
				}
		}//end Main

		private static void RunHTML2XML()
		{
			Console.WriteLine("表單編號：" + selType);
			Console.WriteLine("HTML檔案路徑：" + htmlPath);

			DateTime beginDate = DateTime.Now;
			Console.WriteLine(beginDate.ToString("yyyy/MM/dd hh:mm:ss") + "轉檔處理中.......");

			FileInfo FI = new FileInfo(htmlPath);

			try
			{
				string mappingFileName = "";

				//===取得要套用的 mapping檔名字
				try
				{
					// getMappingFile rethrows load and parse errors, including a body without both
					// title brackets, and every such error is reported here as a load failure.
					mappingFileName = getMappingFile(htmlPath);
				}
				catch (Exception)
				{
					Console.WriteLine("-1|+ " + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss") + "|+載入HTML檔案失敗，請確認[HTML檔案]選擇正確，且未被開啟編輯!!!");
					return;
				}
				// Empty means no file node for this key has a name that occurs in the HTML's
				// bracketed title.
				if (mappingFileName == string.Empty)
				{
					Console.WriteLine("-1|+" + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss") + "|+請確認您欲轉換的htm檔案中，第一行的名稱與您選的表單名稱相同!!!");
					return;
				}
				//===取完

				string mappingPath = StartupPath + "\\html2xml-mapping\\" + mappingFileName;
				// The group (parent form) name decides the checks: "專利說明書" skips PreValid, any
				// name containing "說明書" gets figure checks, and one containing "商標申請書" gets
				// trademark image checks.
				string selGroupItem = getSelectedGroupItem();

				if (File.Exists(mappingPath))
				{
					// Takes the first form/file whose text equals the mapping file name; if none
					// matches, curNode is null and the outer catch reports the failure.
					XmlNode curNode = mappingDoc.DocumentElement.SelectSingleNode("./form/file[text()='" + mappingFileName + "']");
					string curFormName = curNode.Attributes["name"].InnerText;
					ConvertHTML2PDF.FormCode = curNode.Attributes["code"].InnerText;
					ArrayList imagesXmlList = new ArrayList();
					Html2XmlParser html2Xml = new Html2XmlParser(mappingPath, htmlPath, Linkpdf);
					html2Xml.sFormName = curFormName;
					if (!selGroupItem.Equals("專利說明書"))
					{
						// Any returned message aborts the run; the messages are joined and
						// newlines are flattened to keep the output on one line.
						string[] preMsg = html2Xml.PreValid();
						if (preMsg.Length > 0)
						{
							string sPreMsg = "填寫錯誤項目!!!\n";
							foreach (string temp in preMsg)
							{
								sPreMsg += temp + "\n";
							}
							sPreMsg += "請移除或是修正!!!";
							Console.WriteLine("-1|+" + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss") + "|+" + sPreMsg.Replace("\n", " "));
							return;
						}
					}

					// ImagesXml is filled by HTML2XML, so it is read only after this call.
					string xml = html2Xml.HTML2XML(Linkpdf);
					imagesXmlList = html2Xml.ImagesXml;

					if (xml == string.Empty)
					{
						Console.WriteLine("-1|+" + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss") + "|+解析HTML文件失敗，請確認[HTML檔案]填寫正確!!!");
						return;
					}

					//是申請專利 232成文格式 檢查 圖式 

					//申請商標 232成文格式 檢查 照片
					if (selGroupItem.IndexOf("說明書") > -1)
					{
						// Each images fragment is checked in turn; the first failing one stops the
						// run after printing its own error line.
						for (int i = 0; i < imagesXmlList.Count; i++)
						{
							if (!ProSpecificationDrawings(xml, imagesXmlList[i].ToString()))
							{
								return;
							}
						}
					}
					if (selGroupItem.IndexOf("商標申請書") > -1)
					{
						for (int i = 0; i < imagesXmlList.Count; i++)
						{
							if (!ProTrademarkDrawings(xml, imagesXmlList[i].ToString()))
							{
								return;
							}
						}
					}

					// A non-empty string from PostProcess means failure.
					string PostProcessErrMessage = html2Xml.PostProcess(xml);
					if (PostProcessErrMessage != string.Empty)
					{
						Console.WriteLine("-1|+" + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss") + "|+" + PostProcessErrMessage);
						return;
					}

					// Validation runs on a copy with orgName and list-seq attributes removed and leaf text
					// trimmed. The unfiltered xml is still what goes into the PDF metadata.
					File045 validFile = new File045(filterSpecAttribute(xml), mappingPath);
					List<File045> validFiles = new List<File045>();
					validFiles.Add(validFile);


					//===驗證Xml
					ValidController validator = new ValidController(validFiles);
					validator.Valid();

					// The report is the validator's log followed by each collected message's text.
					string valResult = validator.m_LogIn.ToString();
					foreach (DalvaTec.Service.UserMessage msg in validator.MegCollect) valResult += msg.showMsgInBox();
					if (!validator.ValidResult)
					{
						Console.WriteLine("-1|+" + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss") + "|+驗證失敗!!! " + valResult.Replace("\n", " "));

						// The full report is written to errMessage.txt beside the executable,
						// replacing any earlier one, and opened with xdg-open when show=1.
						File.WriteAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errMessage.txt"), valResult);
						if (isShow)
						{
							System.Diagnostics.Process.Start("xdg-open", "\"" + System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errMessage.txt") + "\"");
						}
						return;
					}
					//===驗證Xml 結束


					//===產生pdf
					string pdfPath = htmlPath.Substring(0, htmlPath.ToLower().LastIndexOf(".htm")) + ".pdf";
					string xmlPath = htmlPath.Substring(0, htmlPath.ToLower().LastIndexOf(".htm")) + ".xml";
					Html2PdfParser html2Pdf = new Html2PdfParser(pdfPath, htmlPath, curFormName);
					// The PDF is created here, before addMateData attaches the metadata.
					html2Pdf.EvoHTML2PDF();

					// The version is added to the unfiltered xml, not the filtered copy that was
					// validated.
					string versionContent = Util_001.Get045Version("version");
					xml = Util_001.add045version(xml, versionContent);
					string editType = "";
					// Names containing 申請書, 說明書, 專簡 or 商簡 get "app"; a name containing 說明書 is
					// caught by this first test. Names that match neither branch leave editType
					// empty.
					if (curFormName.IndexOf("申請書") > -1 || curFormName.IndexOf("說明書") > -1 ||
							 curFormName.IndexOf("專簡") > -1 || curFormName.IndexOf("商簡") > -1)
					{
						editType = "app";
					}
					else if (curFormName.IndexOf("摘要") > -1 || curFormName.IndexOf("說明書") > -1 ||
						 curFormName.IndexOf("申請專利範圍") > -1 || curFormName.IndexOf("圖式") > -1)
					{
						editType = "spec";
					}
					xml = ConvertHTML2PDF.addEditType(xml, "03", editType);
					Dictionary<string, string> outputPDFMetaData = new Dictionary<string, string>();
					outputPDFMetaData.Add("XmlData", xml);

					// Concatenates every images fragment under one images root for the ImagesXml
					// metadata entry.
					string imagexml = "<images>";
					for (int i = 0; i < imagesXmlList.Count; i++)
					{
						imagexml += imagesXmlList[i].ToString();
					}
					imagexml += "</images>";
					outputPDFMetaData.Add("ImagesXml", imagexml);
					html2Pdf.addMateData(outputPDFMetaData);

					Console.WriteLine("0|+" + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss") + "|+轉檔成功!!!");
					if (isShow)
					{
						Process.Start("xdg-open", "\"" + xmlPath + "\"");
						Process.Start("xdg-open", "\"" + pdfPath + "\"");
					}

					//===產生pdf 結束

					if (xmlPath.Length > 0)
						File.Delete(xmlPath);
				}//end if file.exist
				else
				{
					Console.WriteLine("-1|+" + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss") + "|+所需定義檔不存在，請確認您的檔名是否正確!!!");
				}
				// The source HTML is deleted after success or a missing mapping file; the early
				// returns above leave it in place.
				if (htmlPath.Length > 0)
					File.Delete(htmlPath);
			}
			catch (Exception Ex)
			{
				// IOException shows only its message, while other errors add the stack trace;
				// newlines are flattened so the result stays one console line.
				if (Ex is IOException)
				{
					Console.WriteLine("-1|+" + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss") + "|+轉檔失敗!!! " + Ex.Message.Replace("\n", " "));
				}
				else
				{
					Console.WriteLine("-1|+" + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss") + "|+轉檔失敗!!! " + (Ex.Message + " 詳細訊息：" + Ex.StackTrace).Replace("\n", " "));
				}
			}
		} //end RunHTML2XML

		private static string getSelectedGroupItem()
		{
			// Returns the name of the form holding the first file with this cmdkey, or "" when
			// none exists.
			XmlNode selItemNode = mappingDoc.DocumentElement.SelectSingleNode("//file[@cmdkey='" + selType + "']");
			if (selItemNode == null) return "";
			return selItemNode.ParentNode.Attributes["name"].InnerText;
		}

		public static bool ProSpecificationDrawings(string xml, string imagesXml)
		{

			// Walks every figure/img in the converted XML, finds its image by file name in
			// imagesXml, decodes the Base64 content and checks it. Returns true without checking
			// when either input is empty.
			bool valid = true;

			if (string.IsNullOrEmpty(xml) || string.IsNullOrEmpty(imagesXml))
			{
				return valid;
			}

			StringBuilder sb = new StringBuilder();

			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			XmlElement root = doc.DocumentElement;

			XmlDocument imagesDoc = new XmlDocument();
			imagesDoc.LoadXml(imagesXml);
			XmlElement rootImages = imagesDoc.DocumentElement;

			string xpath = "//figure/img";
			XmlNodeList nodeList = root.SelectNodes(xpath);

			foreach (XmlNode node in nodeList)
			{
				// The figure's label starts the error text, so each failing line names the figure.
				string iStr = node.ParentNode.Attributes["figure-labels"].Value;
				string iFile = node.Attributes["file"].Value;
				string imagesXpath = "//image[@fileName='" + iFile + "']";
				var imagesNode = rootImages.SelectSingleNode(imagesXpath);

				if (imagesNode != null)
				{
					byte[] imageBytes = System.Convert.FromBase64String(imagesNode.InnerText);
					//wmf、emf、tif、GIF、png，需求單表示可以不用管
					if (!iFile.EndsWith(".wmz") && !iFile.EndsWith(".emz") && !iFile.EndsWith(".gif") && !iFile.EndsWith(".png"))
					{
						System.Drawing.Image checkImage = System.Drawing.Image.FromStream(new MemoryStream(imageBytes));
						// Both axes must reach 300 DPI; for example, 300x200 DPI fails.
						if (checkImage.HorizontalResolution < 300.0f || checkImage.VerticalResolution < 300.0f)
						{
							iStr += "<br/>[長寬未達300dpi] ";
							valid = false;
						}
						//檢查是否為: .jpg , .Tiff , wmf , emf
						Guid imgFormat = checkImage.RawFormat.Guid;
						string strFormat = imgFormat.ToString();
						// JPEG and TIFF both pass this test despite the message text.
						if (!strFormat.Equals(ImageFormat.Jpeg.Guid.ToString()))
						{
							if(!strFormat.Equals(ImageFormat.Tiff.Guid.ToString()))
							{
								iStr += "[非JPG格式]";
								valid = false;
							}
						}
						if (!valid)
						{
							sb.AppendLine(iStr);
						}
					}
				}
			}//end foreach

			// All failing figures are printed together in one -1 line, one per StringBuilder line.
			if (!valid)
			{
				//有錯用Console輸出
				Console.WriteLine("-1|+" + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss") + "|+" + sb.ToString());
			}
			return valid;
		}

		/// <summary>
		/// 檢查商標的
		/// </summary>
		/// <param name="xml"></param>
		/// <param name="imagesXml"></param>
		/// <returns></returns>
		public static bool ProTrademarkDrawings(string xml, string imagesXml)
		{
			// Checks every image in imagesXml; xml only gates the empty-input return. A 600x600
			// JPEG at 300 DPI passes, a 600x700 image fails the square rule, and a 450x450 one
			// fails the 500–800 pixel range.
			bool valid = true;

			if (string.IsNullOrEmpty(xml) || string.IsNullOrEmpty(imagesXml))
			{
				return valid;
			}

			StringBuilder sb = new StringBuilder();

			XmlDocument imagesDoc = new XmlDocument();
			imagesDoc.LoadXml(imagesXml);
			XmlElement rootImages = imagesDoc.DocumentElement;

			var imageFormat = ImageFormat.Jpeg;

			string imagesXpath = "//image";
			XmlNodeList imageNodes = imagesDoc.SelectNodes(imagesXpath);
			foreach (XmlNode imgNode in imageNodes)
			{
				string iFile = imgNode.Attributes["fileName"].Value;
				var imagesNode = imgNode;

				if (imagesNode != null)
				{
					byte[] imageBytes = System.Convert.FromBase64String(imagesNode.InnerText);
					System.Drawing.Image checkImage = System.Drawing.Image.FromStream(new MemoryStream(imageBytes));
					if (checkImage.HorizontalResolution < 300.0f || checkImage.VerticalResolution < 300.0f)
					{
						iFile += "[長寬未達300dpi] ";
						valid = false;
					}
					//檢查是否為: .jpg , .Tiff , wmf , emf
					//檢查檔案格式
					Guid imgFormat = checkImage.RawFormat.Guid;
					string strFormat = imgFormat.ToString();
					//檢查檔案類型
					if (!strFormat.Equals(ImageFormat.Jpeg.Guid.ToString()))
					{
						if (!strFormat.Equals(ImageFormat.Tiff.Guid.ToString()) )
						{
							iFile += "[非JPG格式]";
							valid = false;
						}
					}
					//檢查長寬
					if(checkImage.Width<500 || checkImage.Width>800 || checkImage.Height<500 || checkImage.Height > 800)
					{
						iFile += "[長寬必須為5公分~8公分] ";
						valid = false;
					}
					if(checkImage.Width!= checkImage.Height)
					{
						iFile += "[長寬必須正方形] ";
						valid = false;
					}
					if (!valid)
					{
						sb.AppendLine(iFile);
					}
				}
			}//end foreach

			if (!valid)
			{
				//有錯用Console輸出
				Console.WriteLine("-1|+" + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss") + "|+" + sb.ToString());
			}
			return valid;
		}

		/// <summary>
		/// 依htmlFile的名稱到mapping檔內抓取對應的mapping名稱
		/// </summary>
		/// <param name="htmlFile"></param>
		/// <returns></returns>
		private static string getMappingFile(string htmlFile)
		{
			// Takes the body text from the first 【 through the first 】, so "x【AB】y" gives "【AB】";
			// a missing bracket, or 】 before 【, makes Substring throw.
			char tmpType = '【';//全型及
			char tmpType1 = '】';
			string mapName;
			string typeName = selType;

			if ((File.Exists(htmlFile)))
			{
				HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
				try
				{
					htmlDoc.Load(htmlFile);
					string innerT = htmlDoc.DocumentNode.SelectSingleNode("//body").InnerText;
					string titleText = innerT.Substring(innerT.IndexOf(tmpType), innerT.IndexOf(tmpType1) - innerT.IndexOf(tmpType) + 1);
					XmlElement datarootPath = (XmlElement)mappingDoc.DocumentElement;
					XmlNodeList filetypeNodes = datarootPath.SelectNodes("//file[@cmdkey='" + typeName + "']");
					// The first file node for the selected key whose name attribute occurs inside
					// the title gives the mapping file name, taken from that node's text.
					foreach (XmlNode filetypeNode in filetypeNodes)
					{
						string sFileText = filetypeNode.Attributes.GetNamedItem("name").InnerText;
						if (titleText.IndexOf(sFileText) > -1)
						{
							mapName = filetypeNode.InnerText;
							return mapName;
						}
					}

				}
				catch (Exception)
				{
					throw;
				}
			}
			return "";
		}

		public static string filterSpecAttribute(string xml)
		{
			XmlDocument xdoc2 = new XmlDocument();
			// Newline sequences are removed before parsing, so line breaks are gone from the whole
			// document, not just from leaf text.
			xml = xml.Replace(Environment.NewLine, "");
			xdoc2.LoadXml(xml);
			// Each call walks the entire tree, so leaf text is trimmed once per attribute name.
			RemoveAttribute(xdoc2, "orgName");
			RemoveAttribute(xdoc2, "list-seq");
			return xdoc2.OuterXml;
		}

		public static void RemoveAttribute(XmlNode node, String attName)
		{
			XmlAttributeCollection attributeCollection = node.Attributes;
			if (attributeCollection != null)
			{
				attributeCollection.Remove(attributeCollection[attName]);
			}

			// Nodes without children, which are mostly text nodes, get their text trimmed; their
			// ParentNode is the element whose name the trim rules test.
			if (!node.HasChildNodes)
			{
				TrimStartEndSpace(node);
				TrimNewLine(node);
				TrimAnySpace(node);
			}
			foreach (XmlNode child in node.ChildNodes)
			{
				RemoveAttribute(child, attName);
			}
		}

		private static void TrimStartEndSpace(XmlNode node)
		{
			node.InnerText = node.InnerText.Trim();
		}

		private static void TrimNewLine(XmlNode node)
		{
			// Only text whose parent element is dreason, easily-obtained or recognize3 loses
			// newline sequences.
			if (node.ParentNode.LocalName == "dreason"
				   || node.ParentNode.LocalName == "easily-obtained"
				   || node.ParentNode.LocalName == "recognize3")
			{
				node.InnerText = node.InnerText.Replace(Environment.NewLine, "");
			}
		}

		private static void TrimAnySpace(XmlNode node)
		{

			// Removes both ASCII and full-width spaces from text under any element whose name ends
			// in "country".
			if (node.ParentNode.LocalName.EndsWith("country"))
			{
				node.InnerText = node.InnerText.Replace(" ", "").Replace("　", "");
			}
		}
	}
}
