/*
 * Converts an HTML form saved from Word into XML shaped by a template XML document. The
 * constructor loads the template and flattens it into reservedWords, the 【label】 markers it
 * accepts. getHtmlAllText then cleans the HTML, checks its formatting, tables and images, copies
 * each image into a folder beside the HTML, and leaves plain text in the static htmltext.
 * nextToken scans that text for markers that match reserved words, and produceLexicalList pairs
 * each marker with the text that follows it. HTML2XML walks that list against the template through
 * produceXML, adds case codes, reorders with SortXML and returns the XML string; PreValid and
 * PostProcess report numbering and layout problems from the same list. Many checks end the
 * conversion by throwing after they write a marked-up copy of the HTML and open it for the user.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Xml;
using HtmlAgilityPack;
using DalvaTec.Properties;
using DalvaTec.VerifyTool;
using DalvaTec.util;
using System.Drawing;
using System.Drawing.Imaging;

namespace DalvaTec.Html2Pdf
{
    public class Html2XmlParser_Big : IDisposable
    {
        #region 成員變數宣告區

        /// <summary>
        /// Shared logger. Every stage writes its elapsed seconds and its errors here.
        /// </summary>
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger("AppLogger");
        /// <summary>
        /// Final XML, parsed at the end of HTML2XML once sorting and validation have passed; the
        /// table span cleanup reads from it.
        /// </summary>
        private XmlDocument genXml;
        /// <summary>
        /// Progress log under the application folder, named with the date of construction. Each
        /// File.WriteAllText call replaces the whole file, so it holds only the latest progress
        /// message.
        /// </summary>
        private string DetailedLogFile = AppDomain.CurrentDomain.BaseDirectory + "\\DetailedLogs\\DetailedLog_" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
        private readonly ImageCheck imageCheck = new ImageCheck();

        /// <summary>
        /// Index of the next lexical entry that produceXML would have placed. PostProcess compares
        /// it with lexicalList.Count to find the first entry the template walk could not place.
        /// </summary>
        private int travelCount = 0;
        /// <summary>
        /// Becomes true once produceXML has fixed a case code, either from a case-code field or
        /// from a field rule. HTML2XML keeps caseCode unchanged while this is true.
        /// </summary>
        public bool CaseifCode = false;
        /// <summary>
        /// Case code chosen while the XML is built. produceXML and HTML2XML both write it, and the
        /// conversion-form branch of HTML2XML empties it after use.
        /// </summary>
        public string caseCode = string.Empty;
        /// <summary>
        /// Children of the generated check-list element, captured once by RegenXML. SortXML numbers
        /// the sorted check-list items in this order.
        /// </summary>
        public XmlNodeList checkNodeList;
        /// <summary>
        /// Template document loaded by the constructor. produceXML, SortXML and HTML2XML all read
        /// its structure and its name attributes.
        /// </summary>
        private XmlDocument xml;
        /// <summary>
        /// Template path. PostProcess takes the file name after the last backslash from it.
        /// </summary>
        private string xmlpath;
        /// <summary>
        /// Source HTML path. Images and error pages are located relative to it.
        /// </summary>
        private string htmlpath;
        /// <summary>
        /// Name of the HTML file with its extension; p_checkFileName validates it for every image.
        /// </summary>
        private string fileName;
        private string filePath;
        /// <summary>
        /// Folder beside the HTML, named after the file without its extension. Image files are
        /// copied here.
        /// </summary>
        public string zipPath;

        /// <summary>
        /// 來源檔名
        /// </summary>
        public string sFormName;
        /// <summary>
        /// 正式表單的檔名，ex: T010
        /// </summary>
        private string formName;
        /// <summary>
        /// Full-width brackets that delimit every field label, such as 【0001】. The scanner, the
        /// validators and the tag building all rely on these two characters.
        /// </summary>
        private char lchar = '【';
        private char rchar = '】';
        /// <summary>
        /// Read position of nextToken in htmltext. Each call advances it past the marker it
        /// returns.
        /// </summary>
        private int currentIndex;
        /// <summary>
        /// First token, read by init; produceLexicalList starts its loop from it.
        /// </summary>
        private Token currentToken;
        /// <summary>
        /// One Hashtable per template element in document order, with the keys value, tag, name,
        /// sequence and content.
        /// </summary>
        private ArrayList reservedWords = new ArrayList();
        /// <summary>
        /// Ordered Hashtables with the keys key, orgValue and value, one for each accepted marker
        /// found in the text. The short forms get an extra 案由 entry after their marker.
        /// </summary>
        private ArrayList lexicalList = new ArrayList();
        //大檔案新增 START
        private ListWithDuplicates imgTable;
        /// <summary>
        /// Static, so every instance of this class shares it. getHtmlAllText fills it and nextToken
        /// scans it.
        /// </summary>
        private static string htmltext;
        /// <summary>
        /// File names of images newly copied into zipPath. Each one becomes one image element in
        /// imagesXml.
        /// </summary>
        private Dictionary<string, string> imagesDictionary = new Dictionary<string, string>();
        /// <summary>
        /// OuterXml strings of the image elements. getHtmlAllText appends to it and never clears
        /// it.
        /// </summary>
        private ArrayList imagesXml = new ArrayList();
        /// <summary>
        /// Path of the last image that failed a check. It is handed to the add-in validation
        /// window.
        /// </summary>
        private string PicFileName = "";
        /// <summary>
        /// Makes RegenXML capture checkNodeList only on its first chance. Nothing resets it, so
        /// later sorts on the same instance keep the first list.
        /// </summary>
        private bool once = false;
        //大檔案新增 END
        #endregion 成員變數宣告區 

        #region 公開成員變數宣告區
        /// <summary>
        /// 包含從圖相檔JPG、TIFF和WMZ轉換為JPG相對路徑、圖檔名稱的XML，以及將WMZ轉換為JPG快取檔路徑的XML。
        /// </summary>
        public ArrayList Linkpdf = new ArrayList();

        /// <summary>
        /// 產出的圖檔XML
        /// </summary>
        public ArrayList ImagesXml
        {
            // Returns the live list itself, so callers see entries that are added later.
            get
            {
                return imagesXml;
            }
        }
        #endregion 公開成員變數宣告區

        #region 建構函式區 

        /// <summary>
        /// Only releases references and empties collections. After this, members that use the lists
        /// or documents meet nulls.
        /// </summary>
        public void Dispose()
        {
            if (this.imagesXml != null)
                imagesXml = null;
            if (this.imgTable != null)
            {
                imgTable.Clear();
                imgTable = null;
            }

            if (this.genXml != null)
                genXml = null;

            if (this.xml != null)
                xml = null;
            if (this.reservedWords != null)
            {
                reservedWords.Clear();
                reservedWords = null;
            }

            if (this.imagesDictionary != null)
            {
                imagesDictionary.Clear();
                imagesDictionary = null;
            }

            if (this.lexicalList != null)
            {
                lexicalList.Clear();
                lexicalList = null;
            }
        }

        /// <summary>
        /// Leaves the template and the paths unset. Members that read them need the five-argument
        /// constructor.
        /// </summary>
        public Html2XmlParser_Big()
        {

        }

        /// <summary>
        /// 建構函數
        /// </summary>
        /// <param name="_xmlpath">xmlpath:xml格式檔案資訊，與html的格式對應範本檔案路經(beta版表單)。</param>
        /// <param name="htmlpath">htmlpath:原表單之Html文件路徑與文件名(beta版表單)。</param>
        /// <param name="Linkpdf">儲存圖檔資訊xml，是一個ArrayList，內含兩個String</param>
        /// <param name="sFormName">來源檔名，在detect_form會存成session["formName"]</param>
        /// <param name="formName">正式表單的檔名，ex: T010</param>
        public Html2XmlParser_Big(string _xmlpath, string htmlpath, ArrayList Linkpdf, string sFormName, string formName)
        {
            // The template is read as UTF-8 and parsed at once, so a malformed template throws
            // before any HTML is touched.
            xml = new XmlDocument();
            xml.LoadXml(File.ReadAllText(_xmlpath, System.Text.Encoding.UTF8));
            this.htmlpath = htmlpath;
            this.xmlpath = _xmlpath;
            fileName = Path.GetFileName(htmlpath);
            filePath = Path.GetDirectoryName(htmlpath);
            // Example: for C:\f\A.htm this gives the folder C:\f\A.
            zipPath = Path.Combine(filePath, fileName.Replace(Path.GetExtension(htmlpath), ""));

            //儲存來源檔名
            this.sFormName = sFormName;
            //儲存正式表單的檔名，ex: T030
            this.formName = formName;

            // Created up front because getHtmlAllText copies images into it during init.
            if (!Directory.Exists(zipPath))
            {
                Directory.CreateDirectory(zipPath);
            }

            // Runs the whole HTML stage and fills lexicalList, so a constructed parser is ready
            // for PreValid and HTML2XML.
            init(Linkpdf);
        }

        #endregion 建構函式區

        #region 方法區
        /// <summary>
        /// 初始化
        /// </summary>
        private void init(ArrayList Linkpdf)
        {
            // Order matters: reservedWords must exist before nextToken can match markers, and
            // htmltext must be filled before the first token is read. produceLexicalList then
            // reads every remaining marker.
            XmlNode formtag = xml.DocumentElement;

            produceReservedWords(formtag);
            htmltext = getHtmlAllText(htmlpath);
            // htmltext was replaced just above, so scanning restarts at its first character.
            currentIndex = 0;
            currentToken = nextToken();
            produceLexicalList(Linkpdf);
        }

        /// <summary>
        /// Pre-order walk of the template, so every parent appears in reservedWords before its
        /// children, in document order. Comments are skipped.
        /// </summary>
        private void produceReservedWords(XmlNode node)
        {
            if (node.NodeType == XmlNodeType.Comment) return;

            Hashtable ht = new Hashtable();
            ht["value"] = node.Name;
            // Example: a template element named 摘要 gives the tag 【摘要】, which nextToken compares
            // with the markers in the text.
            ht["tag"] = lchar + node.Name + rchar;
            // Missing attributes default to an empty string, so later lookups on name, sequence
            // and content always find a string.
            ht["name"] = (node.Attributes["name"] == null ? "" : node.Attributes["name"].Value);
            ht["sequence"] = (node.Attributes["sequence"] == null ? "" : node.Attributes["sequence"].Value);
            ht["content"] = (node.Attributes["content"] == null ? "" : node.Attributes["content"].Value);
            reservedWords.Add(ht);
            XmlNodeList children = node.ChildNodes;
            foreach (XmlNode n in children)
            {
                produceReservedWords(n);
            }
        }
        /// <summary>
        /// 遞迴清除節點屬性，並將不認識的標籤改名以便後續移除
        /// </summary>
        /// <param name="inHtmlNode">起始節點</param>
        /// <param name="removeTag">"Y" 時將不認識的標籤改名</param>
        public static void p_RemoveHTMLChildNode(HtmlNode inHtmlNode, string removeTag)
        {
            //清空屬性

            if (inHtmlNode.HasAttributes)
            {
                // An img keeps src, width, height and v:shapes, which p_ProcessEachImage reads
                // later; only class and style are removed. Every other element loses all of its
                // attributes.
                if (inHtmlNode.Name.Equals("img"))
                {
                    if (inHtmlNode.Attributes["class"] != null)
                        inHtmlNode.Attributes["class"].Remove();
                    if (inHtmlNode.Attributes["style"] != null)
                        inHtmlNode.Attributes["style"].Remove();
                }
                else
                {
                    inHtmlNode.Attributes.RemoveAll();

                }
            }

            // The count is read once. Renaming does not change the number of children, so index i
            // stays valid during the loop.
            int icount = inHtmlNode.ChildNodes.Count;
            HtmlNode tempNode;
            //遞迴往下走訪清除
            for (int i = 0; i < icount; i++)
            {
                // The start node is stripped above; each child is stripped here and again when the
                // recursion treats it as the start node.
                tempNode = inHtmlNode.ChildNodes[i];

                if (tempNode.HasAttributes)
                {
                    if (tempNode.Name.Equals("img"))
                    {
                        if (tempNode.Attributes["class"] != null)
                            tempNode.Attributes["class"].Remove();
                        if (tempNode.Attributes["style"] != null)
                            tempNode.Attributes["style"].Remove();

                    }
                    else
                    {
                        tempNode.Attributes.RemoveAll();
                    }

                }


                #region V1.4.6_需求單#29911_排除特殊標籤的關鍵字
                // With "Y", every element outside the kept set is renamed to the marker name so
                // its tags can later be cut as plain text. Kept names: p, br, u, i, b, s, sup,
                // sub, table, tr, td, img, body, text nodes and nodes already renamed.
                if (removeTag.Equals("Y"))
                {
                    string TagName = tempNode.Name;

                    if (!TagName.Equals("p") && !TagName.Equals("br") && !TagName.Equals("u") &&
                        !TagName.Equals("i") && !TagName.Equals("b") && !TagName.Equals("s") &&
                        !TagName.Equals("sup") && !TagName.Equals("sub") && !TagName.Equals("table") &&
                        !TagName.Equals("tr") && !TagName.Equals("td") && !TagName.Equals("img") &&
                        !TagName.Equals("body") && !TagName.Equals("#text")
                        && !TagName.Equals("##syvebex##"))
                    {
                        // Attributes were removed above, so the renamed opening tag is printed
                        // exactly as "<##syvebex##>", which the caller's string replacement relies
                        // on.
                        tempNode.Name = "##syvebex##";
                    }
                }
                #endregion V1.4.6_需求單#29911_排除特殊標籤的關鍵字


                // Depth-first, so renaming reaches every level below the body.
                if (tempNode.HasChildNodes)
                    p_RemoveHTMLChildNode(tempNode, removeTag);
            }

        }
        /// <summary>
        /// 去除html中的註解與不認識的標籤，回傳body內容
        /// </summary>
        /// <param name="path">html檔案路徑</param>
        private string RemoveComment_byHtmlAgilityPack(string path)
        {

            // Read with the system default encoding, the same as getImageData_byHtmlAgilityPack,
            // so both methods see the same characters.
            string html = File.ReadAllText(path, System.Text.Encoding.Default);

            Stopwatch sw = new Stopwatch();
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();

            doc.LoadHtml(html);
            if (doc == null)
                throw new Exception("html檔案錯誤，請確認檔案格式是否正確!!");


            // The formatting check runs on the raw HTML before anything is removed. If bold,
            // italic or similar tags wrap a 【】 label or an image, CheckFont throws through
            // CreatHtm and no cleanup follows.
            CheckFont(html, path);

            #region 將註解去掉
            sw.Reset();
            sw.Start();
            // Removing comments also drops Word's VML shape markup. That is why
            // getImageData_byHtmlAgilityPack reads those comments from the file before this method
            // runs.
            if (doc.DocumentNode.SelectNodes("//comment()") != null)
            {
                foreach (HtmlNode node in doc.DocumentNode.SelectNodes("//comment()"))
                {
                    node.ParentNode.RemoveChild(node);
                }
            }


            sw.Stop();
            _logger.Info(String.Format("----------------- {0} ------> 所花時間 : {1} 秒", "去除註解", sw.Elapsed.TotalSeconds.ToString()));
            #endregion

            #region 替換文字
            sw.Reset();
            sw.Start();

            // Word's conditional markers are still present as text after the comments are gone, so
            // they are cut here by exact string.
            html = doc.DocumentNode.InnerHtml;
            html = html.Replace("<![if !supportLists]>", "").Replace("<![if !msEquation]>", "");
            html = html.Replace("<![if !vml]>", "").Replace("<![endif]>", "");
            // Angle brackets the user typed become full-width, so later decoding of &lt; and &gt;
            // cannot turn them into markup.
            html = html.Replace("&lt;", "＜").Replace("&gt;", "＞");

            sw.Stop();
            _logger.Info(String.Format("----------------- {0} ------> 所花時間 : {1} 秒", "替換文字", sw.Elapsed.TotalSeconds.ToString()));
            #endregion


            #region 過濾掉word的<del>

            // The <del> spans are cut from the text before the reparse below, so deleted text
            // never reaches the body.
            html = Filter_MsoDel(html);

            #endregion

            #region 過濾不認識之tag
            sw.Reset();
            sw.Start();
            // The document is reparsed so that p_RemoveHTMLChildNode works on the cleaned text.
            doc.LoadHtml(html);
            HtmlNode tempBodyNode = doc.DocumentNode.SelectSingleNode("//body");
            // Unknown tags are renamed here and their tag text is cut below, which keeps the
            // content. Attributes were removed first, so the opening tag is exactly
            // "<##syvebex##>".
            p_RemoveHTMLChildNode(tempBodyNode, "Y");
            html = tempBodyNode.InnerHtml;
            // Only the marker tags go. Any text and elements nested inside the renamed elements
            // remain in place.
            html = html.Replace("<##syvebex##>", "").Replace("</##syvebex##>", "");
            #endregion

            #region 刪除連續換行
            // Only doubled CRLF pairs are removed. A single CRLF remains, and filterString later
            // turns it into a space.
            html = html.Replace("\r\n\r\n", "");
            #endregion

            #region 英文名稱有Tag時，Tag要先過濾後再放回 對應需求單#43528

            // Only the first English title label found among the three is handled. The span runs
            // from the label to the next 【, format tags are stripped from it, and every equal span
            // in the text is replaced. Example: "【英文發明名稱】<b>Pump</b>【" keeps "【英文發明名稱】Pump【".
            if (html.IndexOf("【英文發明名稱】") > -1)
            {
                int strNexIndex = html.IndexOf("【", html.IndexOf("【英文發明名稱】") + 1);
                string strOrg = html.Substring(html.IndexOf("【英文發明名稱】"), strNexIndex - html.IndexOf("【英文發明名稱】"));
                html = html.Replace(strOrg, TrimFontSytle(html.Substring(html.IndexOf("【英文發明名稱】"), strNexIndex - html.IndexOf("【英文發明名稱】"))));
            }
            else if (html.IndexOf("【英文新型名稱】") > -1)
            {
                int strNexIndex = html.IndexOf("【", html.IndexOf("【英文新型名稱】") + 1);
                string strOrg = html.Substring(html.IndexOf("【英文新型名稱】"), strNexIndex - html.IndexOf("【英文新型名稱】"));
                html = html.Replace(strOrg, TrimFontSytle(html.Substring(html.IndexOf("【英文新型名稱】"), strNexIndex - html.IndexOf("【英文新型名稱】"))));
            }
            else if (html.IndexOf("【英文設計名稱】") > -1)
            {
                int strNexIndex = html.IndexOf("【", html.IndexOf("【英文設計名稱】") + 1);
                string strOrg = html.Substring(html.IndexOf("【英文設計名稱】"), strNexIndex - html.IndexOf("【英文設計名稱】"));
                html = html.Replace(strOrg, TrimFontSytle(html.Substring(html.IndexOf("【英文設計名稱】"), strNexIndex - html.IndexOf("【英文設計名稱】"))));
            }

            #endregion

            // The result is wrapped in body again so that callers can select //body after parsing
            // it.
            html = string.Format("<body>{0}</body>", html);

            sw.Stop();
            _logger.Info(String.Format("----------------- {0} ------> 所花時間 : {1} 秒", "過濾不認識之html標籤", sw.Elapsed.TotalSeconds.ToString()));
            return html;
        }
        
        #region 過濾掉word的<del>
        /// <summary>
        /// 移除<del>...</del>區段
        /// </summary>
        /// <param name="htmltxt"></param>
        /// <returns></returns>
        private string Filter_MsoDel(string htmltxt)
        {
            // Each pass removes everything from the first "<del" through the first "</del>" and
            // its 6 characters. Example: "a<del>x</del>b" becomes "ab". Nested spans are cut as
            // one span from the first opening to the first closing tag.
            while (htmltxt.IndexOf("<del") > -1 && htmltxt.IndexOf("</del>") > -1)
            {
                htmltxt = htmltxt.Remove(htmltxt.IndexOf("<del"), (htmltxt.IndexOf("</del>") - htmltxt.IndexOf("<del") + 6));
            }
            return htmltxt;
        }

        #endregion
        /// <summary>
        /// 去掉中文、英文名稱之Tag
        /// </summary>
        private string TrimFontSytle(string ReplaceStr)
        {
            // Only bare tags are matched. Attributes were removed earlier, so "<b>" is the whole
            // opening tag.
            ReplaceStr = ReplaceStr.Replace("<u>", "").Replace("</u>", "");
            ReplaceStr = ReplaceStr.Replace("<i>", "").Replace("</i>", "");
            ReplaceStr = ReplaceStr.Replace("<b>", "").Replace("</b>", "");
            ReplaceStr = ReplaceStr.Replace("<s>", "").Replace("</s>", "");
            ReplaceStr = ReplaceStr.Replace("<sup>", "").Replace("</sup>", "");
            ReplaceStr = ReplaceStr.Replace("<sub>", "").Replace("</sub>", "");
            return ReplaceStr;
        }
        #region 段落的換行
        /// <summary>
        /// Called only for abstract, description, claims and sequence-list templates. The markers
        /// stay escaped, so they remain text when the HTML is parsed again and InnerText is taken;
        /// filterString later decodes them to "&lt;br/&gt;".
        /// </summary>
        public string ChangeParagraph(string htmltxt)
        {
            if (htmltxt.IndexOf("</p>") > -1)
            {
                // Paragraph ends and <br> become the escaped marker so they survive InnerText. A
                // marker right before a 【 label or &nbsp;, or right after "】&nbsp;&nbsp;", is
                // dropped. "abc</p>【0002】" becomes "abc【0002】".
                htmltxt = htmltxt.Replace("</p>", "&lt;br/&gt;");
            }
            // Only the exact form "<br>" is matched, which is what attribute stripping leaves
            // behind.
            if (htmltxt.IndexOf("<br>") > -1)
            {
                htmltxt = htmltxt.Replace("<br>", "&lt;br/&gt;");
            }
            // Breaks in front of a label are dropped so that a field value does not start with a
            // break.
            if (htmltxt.IndexOf("&lt;br/&gt;【") > -1)
            {
                htmltxt = htmltxt.Replace("&lt;br/&gt;【", "【");
            }
            if (htmltxt.IndexOf("&lt;br/&gt;&nbsp;") > -1)
            {
                htmltxt = htmltxt.Replace("&lt;br/&gt;&nbsp;", "&nbsp;");
            }
            // A label followed by two spaces and a break keeps only the label; the spaces go too.
            if (htmltxt.IndexOf("】&nbsp;&nbsp;&lt;br/&gt;") > -1)
            {
                htmltxt = htmltxt.Replace("】&nbsp;&nbsp;&lt;br/&gt;", "】");
            }

            return htmltxt;
        }
        #endregion
        //2018-02-04需求單26214
        //大檔案新增 START 
        private void getImageData_byHtmlAgilityPack(string path)
        {
            // Reads the raw file and collects, from each HTML comment that holds a VML shape, the
            // shape id and the src of its v:imagedata. p_ProcessEachImage later uses these pairs
            // to replace an img's file name with the file name behind the shape.
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            // A new list on each call, so pairs from an earlier file do not carry over.
            imgTable = new ListWithDuplicates();

            string sStart = "<v:shape", sEnd = "</v:shape>", strhtml;
            int istart = 0, iend = 0;

            // Read from disk again because RemoveComment_byHtmlAgilityPack, which drops these
            // comments, works on its own parsed copy.
            string html = File.ReadAllText(path, System.Text.Encoding.Default);

            #region 取得v:shape圖片，與img的關係
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(html);
            if (doc.DocumentNode.SelectNodes("//comment()") != null)
            {
                string img_id;
                foreach (HtmlNode commentNode in doc.DocumentNode.SelectNodes("//comment()"))
                {
                    if (commentNode.InnerHtml.IndexOf(sStart) > -1)
                    {
                        // Newlines are removed, and v:shapetype is renamed so that the searches
                        // for "<v:shape" and "</v:shape>" cannot stop on the shapetype element.
                        strhtml = commentNode.InnerHtml.Replace("\r\n", "").Replace("v:shapetype", "v:SyvebexType");
                        istart = strhtml.IndexOf(sStart);
                        // A shape whose comment contains an img before the comment ends is
                        // skipped, as p_CheckIMGTagPosition returns false for it.
                        bool check_Start=p_CheckIMGTagPosition(strhtml,istart);
                        if (check_Start && strhtml.IndexOf(sEnd) >= 0)
                        {
                            // Cuts from "<v:shape" through the first "</v:shape>" with its length
                            // added. Example: shape at 10 and end tag at 90 give Substring(10, 90
                            // + 10 - 10).
                            iend = strhtml.IndexOf(sEnd) + sEnd.Length;
                            strhtml = strhtml.Substring(istart, iend - istart);
                            // Runs once per shape against the same parsed document, so rotation
                            // notices can build up in it.
                            CheckPIC(strhtml, doc, path);
                            // The id ties the shape to the img whose v:shapes attribute holds the
                            // same value.
                            HtmlNode shapeNode = HtmlNode.CreateNode(strhtml);
                            img_id = "";
                            if (shapeNode.Attributes["id"].Value != null)
                            {
                                img_id = shapeNode.Attributes["id"].Value;
                            }
                            foreach (HtmlNode node in shapeNode.ChildNodes)
                            {

                                if (node.Name.Equals("v:imagedata"))
                                {
                                    string img_src = "";
                                    #region 取得src
                                    if (node.Attributes["src"].Value != null)
                                    {
                                        img_src = node.Attributes["src"].Value;

                                    }

                                    if (img_src != "")
                                    {
                                        // Empty sources are not stored, so a shape without an
                                        // image file leaves no pair.
                                        imgTable.Add(img_id, img_src);
                                    }
                                    #endregion

                                    // This write replaces the whole log file, so only the running
                                    // count remains.
                                    File.WriteAllText(DetailedLogFile, string.Format("--【3.1.1】已取得{0}個圖檔資料", imgTable.Count.ToString()));
                                }
                            }

                            //v2.4.11 記憶體暫存區管理
                            Util_001.GC_Collection();
                        }

                    }

                }
            }
            #endregion

            sw.Stop();
            _logger.Info(String.Format("----------------- {0} ------> 圖檔數量 : {1} 個", "取得圖檔資料", imgTable.Count));
            _logger.Info(String.Format("----------------- {0} ------> 所花時間 : {1} 秒", "取得圖檔資料", sw.Elapsed.TotalSeconds.ToString()));
        }
        
        private void CheckStyle_wrap_IMG(string htmltxt, string path)
        {

        }
        /// <summary>
        /// 圖片使用word的「旋轉」或「翻轉」格式時，產生標示錯誤的網頁供使用者檢視
        /// </summary>
        private void CheckPIC(string key, HtmlAgilityPack.HtmlDocument htmlDoc, string path)
        {
            // Becomes true once any paragraph gets a notice; only then is the marked copy written
            // and opened.
            bool findpicStyle = false;
            string showtxt = "圖片含有word的「旋轉」格式，請移除「旋轉圖片」後再轉檔!!";
            string str_PIC = "<font style='font-family:\"新細明體\",serif'  color=\"Red\"  size=\"10\">" + showtxt + "</font>";

            HtmlNode body = htmlDoc.DocumentNode.SelectSingleNode("//body");

            // "//p" searches from the document root, not only inside the body.
            bool isimgPStyle = body.SelectNodes("//p").Count > 0 ? true : false;
            if (isimgPStyle)
            {
                foreach (HtmlNode node in body.SelectNodes("//p"))
                {
                    //圖式內容中有image存在
                    if (node.InnerHtml.IndexOf("<v:shape") > -1)
                    {
                        //word使用【圖片格式】，【旋轉】，【垂直翻轉】，【水平翻轉】，轉出來的html會有flip和rotation，有含有的圖檔都補上紅色
                        if (node.InnerHtml.IndexOf("flip") > -1 || node.InnerHtml.IndexOf("rotation") > -1)
                        {
                            // Both the paragraph and this shape's markup must mention flip or
                            // rotation. Each matching paragraph gets the red notice inserted right
                            // after it.
                            if (key.IndexOf("flip") > -1 || key.IndexOf("rotation") > -1)
                            {
                                HtmlNode nwNode = HtmlNode.CreateNode(str_PIC);
                                node.ParentNode.InsertAfter(nwNode, node);

                                findpicStyle = true;
                            }
                        }
                    }
                }
            }//end of 檢查含有<p>的圖檔

            if (findpicStyle)
            {
                System.Text.Encoding encode = DalvaTec.Util.CharacterUtil.GetEncodeType(path);
                // Example: "form.htm" becomes "formTTC.htm". The copy is then overwritten with the
                // marked-up document in the source file's detected encoding.
                string newpath = path.Substring(0, path.ToLower().LastIndexOf(".htm")) + "TTC.htm";
                File.Copy(path, newpath, true);


                File.WriteAllText(newpath, htmlDoc.DocumentNode.InnerHtml, encode);

                _logger.Info("檔案有部分圖片使用「圖片格式」>>「旋轉」或是「垂直翻轉」、「水平翻轉」，為避免取圖圖片與PDF畫面比對不相同。");

                // Only opens the page for the user. No exception is thrown here, so the conversion
                // goes on.
                Process.Start("xdg-open", "\"" + newpath + "\"");
            }

            //v2.4.11 記憶體暫存區管理
            Util_001.GC_Collection();

        }

        /// <summary>
        /// Returns false when, from the shape's start, "&lt;img" comes before the next "--&gt;",
        /// and true in every other case, including when either one is missing. Example: img at 20
        /// and comment end at 30 give false.
        /// </summary>
        private bool p_CheckIMGTagPosition(string html, int StartTag)
        {
            bool check_Start = false;
            string strTemp = html.Substring(StartTag);
            int EndTagpos = strTemp.IndexOf("-->");
            int ImgTagpos = strTemp.IndexOf("<img");

            if (EndTagpos > ImgTagpos && EndTagpos != -1 && ImgTagpos != -1)
            {
                check_Start = false;
            }
            else
            {
                check_Start = true;
            }
            return check_Start;
        }
        #region v1.5_需求單31645
        /// <summary>
        /// Draws the source onto a white-cleared bitmap of the same size and saves it as a JPEG
        /// marked 300 by 300 DPI.
        /// </summary>
        private void p_modifyImage(string editType, string srcImgFile, string detsImgFile)
        {

            Image src = Image.FromFile(srcImgFile, true);
            Bitmap Temp = new Bitmap(src);
            Graphics oGrap = Graphics.FromImage(Temp);
            oGrap.Clear(Color.White);
            oGrap.DrawImage(src, 0, 0, src.Width, src.Height);

            // Sets only the resolution stored in the file; the pixel count stays the same.
            Temp.SetResolution(300, 300);
            Temp.Save(detsImgFile, System.Drawing.Imaging.ImageFormat.Jpeg);
            src.Dispose();
            Temp.Dispose();
            oGrap.Dispose();
        }

        #endregion

        //驗證中文字元是否為BIG5
        private bool checkBig5Range(char[] str)
        {

            char[] charAry = str;
            // Encodes to Big5 and decodes back. A character Big5 cannot hold comes back as a
            // substitute, so the first position that differs is reported. It returns true or
            // throws, never false.
            string big5ChrStr = Encoding.GetEncoding("BIG5").GetString(
                   Encoding.Convert(Encoding.UTF8, Encoding.GetEncoding("BIG5"), Encoding.UTF8.GetBytes(str)));
            char[] big5ChrAry = big5ChrStr.ToCharArray();
            for (int i = 0; i < charAry.Length; i++)
            {
                if (charAry[i] != big5ChrAry[i])
                {
                    throw new Exception(string.Format("轉擋路徑或檔案名稱不允許BIG5字元集範圍之外({0})!!", charAry[i]));
                }
            }
            return true;
        }

        /// <summary>
        /// 檢查檔名與圖檔路徑是否含有不合法字元。
        /// </summary>
        /// <param name="imagedatasrc">使用者上傳的圖檔路徑與檔案名稱。</param>

        private void p_checkFileName(string imagedatasrc)
        {
            // The forbidden characters depend on the two flags. In the end, MS Word mode forbids
            // none and every other mode forbids # and &.
            string strWord = "";
            string strPath = "";
            char[] imagedatasrcAry = imagedatasrc.ToCharArray();
            char[] fileNameAry = fileName.ToCharArray();

            if (Global.isWordAddIn)
            {
                strWord = "&";
                strPath = "&";
            }
            if (Global.isMsWord)
            {
                strWord = "";
                strPath = "";
            }
            else
            {
                strWord = "#&";
                strPath = "#&";
            }

            char[] charPath = strPath.ToCharArray();
            char[] charWord = strWord.ToCharArray();

            //檢查檔名並顯示出錯字元
            if (checkBig5Range(fileNameAry))
            {
                // The HTML file name, not the image, is scanned here; the first forbidden
                // character found throws with the whole name in the message.
                foreach (char a in charWord)
                {
                    foreach (char atext in fileNameAry)
                    {
                        if (atext.Equals(a))
                        {
                            if (atext.Equals("}") || atext.Equals("{"))
                            {
                                throw new Exception(string.Format("檔案名稱不可含有特殊符號或是空白字元。"));
                            }
                            else
                            {
                                throw new Exception(string.Format("檔案名稱：({0})不可含有特殊符號 {1} 或是空白字元", fileName, atext));
                            }
                        }
                    }
                }
            }

            //檢查圖檔路徑
            if (checkBig5Range(imagedatasrcAry))
            {
                // The image path is checked the same way, and the first match throws.
                foreach (char b in charPath)
                {
                    foreach (char btext in imagedatasrcAry)
                    {
                        if (btext.Equals(b))
                        {
                            if (btext.Equals("}") || btext.Equals("{"))
                            {
                                throw new Exception(string.Format("檔案路徑不可含有特殊符號或是空白字元。"));
                            }
                            else
                            {
                                throw new Exception(string.Format("檔案路徑：({0})不可含有特殊符號 {1} 或是空白字元。", imagedatasrc, btext));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Quality follows the GDI+ scale of 0 to 100. The image is marked 300 DPI before saving;
        /// if no JPEG encoder is installed, nothing is written.
        /// </summary>
        private void saveJpeg(string path, Bitmap img, long quality)
        {
            // 设置压缩质量参数  
            EncoderParameter qualityParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
            ImageCodecInfo jpegCodec = getEncoderInfo("image/jpeg");
            // No exception on a missing encoder; the method simply returns.
            if (jpegCodec == null) return;

            EncoderParameters encoderParams = new EncoderParameters(1);
            encoderParams.Param[0] = qualityParam;
            img.SetResolution(300, 300);
            img.Save(path, jpegCodec, encoderParams);
        }

        /// <summary>
        /// Returns one HTML table row for the last check that failed on a drawing image, or an
        /// empty string when the file is missing, is wmz, emz, gif or png, or passes. PicNumber
        /// arrives zero-based and is shown one-based.
        /// </summary>
        private string p_checkImage300DPI(string src, int PicNumber)
        {
            string MsgTxt = "";
            string strError = "";
            StringBuilder Msgsb;

            // A missing file is not reported here; the caller's later File.Exists check leaves the
            // img with an empty file key.
            if (!File.Exists(src))
                return MsgTxt;

            string fileName = Path.GetFileName(src);
            PicNumber++;

            // The bytes are read first so that the image is decoded from memory.
            byte[] fileByte = File.ReadAllBytes(src);

            //只針對圖式部分檢查JPG長寬格式
            if (!fileName.EndsWith(".wmz") && !fileName.EndsWith(".emz") &&
                !fileName.EndsWith(".gif") && !fileName.EndsWith(".png"))
            {

                // The extension test is case-sensitive, so ".PNG" files are still checked.
                using (MemoryStream stream = new MemoryStream(fileByte))
                {
                    Image image;
                    try
                    {
                        image = Image.FromStream(stream);

                        Bitmap x = new Bitmap(src);
                        // If the image carries property 34675 and its bytes, read as
                        // default-encoding text, contain "CMYK", the image is flagged.
                        if (Array.IndexOf(x.PropertyIdList, 34675) > -1)
                        {
                            string strEncode = Encoding.Default.GetString(x.GetPropertyItem(34675).Value);
                            if (strEncode.IndexOf("CMYK") > -1)
                            {
                                strError = string.Format("圖{0}<br/>[非RGB格式]", PicNumber);
                            }
                        }


                        // Checks run in order and each failure overwrites strError, so only the
                        // last one is reported. Example: a 72 DPI file with PNG content but a .jpg
                        // name reports the format error, not the DPI error.
                        if (image.HorizontalResolution < 300 || image.VerticalResolution < 300)
                        {
                            strError = string.Format("圖{0}<br/>[長寬未達300dpi]", PicNumber);
                        }

                        Guid rawformat = image.RawFormat.Guid;
                        string imagetype = rawformat.ToString();

                        // Accepts JPEG or TIFF content by its decoded format, whatever the
                        // extension says.
                        if (!imagetype.Equals(ImageFormat.Jpeg.Guid.ToString()))
                        {
                            //二進位TIF
                            if (!imagetype.Equals(ImageFormat.Tiff.Guid.ToString()))
                            {
                                strError = string.Format("圖{0}<br/>[非JPG格式]", PicNumber);
                            }
                        }
                    }
                    catch
                    {
                        // Any failure to decode, including an unreadable file, is reported as a
                        // format error.
                        strError = string.Format("圖{0}<br/>[圖片格式錯誤]", PicNumber);
                    }

                    // A row is built only for a failure. The caller treats any non-empty result as
                    // fatal.
                    if (!strError.Equals(""))
                    {
                        Msgsb = new StringBuilder();
                        Msgsb.AppendLine(string.Format("<tr><td>{0} &nbsp;</td>", strError));
                        Msgsb.AppendLine(string.Format("<td><img src=\"{0}\" alt=\"{1}\" width=\"200px\" height=\"200px\" />&nbsp;</td></tr>", src, src));

                        MsgTxt = Msgsb.ToString();

                        //增加addIn圖檔網頁顯示
                        sbFor407_Text.AppendLine(strError + "\n");
                        // The add-in window shows this file; with several failures only the last
                        // path remains.
                        PicFileName = src;
                    }
                    stream.Close();
                }
            }

            return MsgTxt;
        }
        #region v2.12.3_商標圖檔驗證準則修訂
        /// <summary>
        /// Runs the same checks as p_checkImage300DPI on every file type and adds size rules. The
        /// row names the file instead of a picture number.
        /// </summary>
        private string p_ProTrademarkDrawings(string src)
        {
            string MsgTxt = "";
            string strError = "";


            // A missing file gives an empty result, which the caller treats as passing.
            if (!File.Exists(src))
                return MsgTxt;

            string fileName = Path.GetFileName(src);

            byte[] fileByte = File.ReadAllBytes(src);

            using (MemoryStream stream = new MemoryStream(fileByte))
            {
                Image image;
                try
                {
                    image = Image.FromStream(stream);

                    // Same colour-space property test as the drawing check.
                    Bitmap x = new Bitmap(src);
                    if (Array.IndexOf(x.PropertyIdList, 34675) > -1)
                    {
                        string strEncode = Encoding.Default.GetString(x.GetPropertyItem(34675).Value);
                        if (strEncode.IndexOf("CMYK") > -1)
                        {
                            strError = string.Format("{0}<br/>[非RGB格式]", fileName);
                        }
                    }


                    // Each later failure below replaces this message.
                    if (image.HorizontalResolution < 300 || image.VerticalResolution < 300)
                    {
                        strError = string.Format("{0}<br/>[長寬未達300dpi]", fileName);
                    }

                    Guid rawformat = image.RawFormat.Guid;
                    string imagetype = rawformat.ToString();

                    // JPEG or TIFF content passes this test; any other format is reported.
                    if (!imagetype.Equals(ImageFormat.Jpeg.Guid.ToString()))
                    {
                        //二進位TIF
                        if (!imagetype.Equals(ImageFormat.Tiff.Guid.ToString()))
                        {
                            strError = string.Format("{0}<br/>[非JPG格式]", fileName);
                        }
                    }
                    //【需求單#2556-商標圖檔驗證準則修訂】
                    if (image.Width < 591 || image.Width > 947 || image.Height < 591 || image.Height > 947)
                    {
                        strError = string.Format("{0}<br/>[長寬必須為5公分~8公分]", fileName);
                    }

                    // Runs after the size test, so a non-square image reports this message even
                    // when its size is out of range.
                    if (image.Width != image.Height)
                    {
                        strError = string.Format("{0}<br/>[圖片必須正方形]", fileName);
                    }

                }
                catch
                {
                    // Any decode failure is reported as a format error.
                    strError = string.Format("{0}<br/>[圖片格式錯誤]", fileName);
                }
                if (!strError.Equals(""))
                {
                    StringBuilder Msgsb = new StringBuilder();
                    Msgsb.AppendLine(string.Format("<tr><td>{0} &nbsp;</td>", strError));
                    Msgsb.AppendLine(string.Format("<td><img src=\"{0}\" alt=\"{1}\" width=\"200px\" height=\"200px\" />&nbsp;</td></tr>", src, src));

                    MsgTxt = Msgsb.ToString();

                    //增加addIn圖檔網頁顯示
                    sbFor407_Text.AppendLine(strError + "\n");
                    PicFileName = src;
                }
                stream.Close();
            }

            return MsgTxt;
        }

        #endregion
        /// <summary>
        /// Plain error lines for the add-in window. They build up for the life of the instance and
        /// are never cleared.
        /// </summary>
        private System.Text.StringBuilder sbFor407_Text = new System.Text.StringBuilder();
        /// <summary>
        /// HTML table text for the validation form. ShowFmDrawingsValid empties it after the form
        /// closes.
        /// </summary>
        private string htmlValidTxt="";

        /// <summary>
        /// 顯示圖檔驗證畫面
        /// </summary>
        public void ShowFmDrawingsValid()
        {
            // Called on a separate STA thread by getHtmlAllText; ShowDialog blocks only that
            // thread.
            if (Global.isWordAddIn)
            {
                // The add-in window gets the last failing image path and the accumulated error
                // lines.
                WinDrawingsValid407.WinDrawingsValid407 winDrawingsValid407 = new WinDrawingsValid407.WinDrawingsValid407();
                winDrawingsValid407.file = PicFileName;
                winDrawingsValid407.html = sbFor407_Text;
                winDrawingsValid407.ShowDialog();

            }
            else
            {
                // Outside the add-in, the form receives the HTML built from the resource template
                // and the error rows.
                FmDrawingsValid f = new FmDrawingsValid(htmlValidTxt);
                f.ShowDialog();
            }
            // Cleared after the dialog closes, so the next failure starts with fresh text.
            htmlValidTxt = "";


        }
        /// <summary>
        /// Scales by the smaller of the two ratios so the result fits inside size and keeps its
        /// aspect. Example: 400×200 into 100×100 gives ratios 0.25 and 0.5, so the result is
        /// 100×50.
        /// </summary>
        private static Image resizeImage(Image imgToResize, Size size)
        {
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;

            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;

            nPercentW = ((float)size.Width / (float)sourceWidth);
            nPercentH = ((float)size.Height / (float)sourceHeight);

            if (nPercentH < nPercentW)
                nPercent = nPercentH;
            else
                nPercent = nPercentW;

            // The cast truncates, so fractional pixels are dropped.
            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            Bitmap b = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage((Image)b);
            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            g.Dispose();

            return b;
        }
        /// <summary>
        /// 逐一處理在 HtmlAgilityPack 裡的【Node】(入口為img節點)，傳出的dictionary名稱/路徑，供填充至XML內。
        /// </summary>
        /// <param name="inhtmlNode"></param>
        /// <param name="s300DPI"></param>
        /// <param name="imagedatasrcDir"></param>
        private void p_ProcessEachImage(HtmlNode inhtmlNode, ref string s300DPI, ref Dictionary<string, string> imagedatasrcDir, int PicNumber)
        {
            try
            {
                // Reads the img attributes left after stripping, settles the real file path,
                // validates the image, copies it into zipPath, and replaces the img's content with
                // an encoded img tag that carries only size and file name.
                HtmlNode node = inhtmlNode;
                FileInfo af = new FileInfo(htmlpath);
                // Size attributes become ready-made text. Example: width 300 gives ' wi="300" '; a
                // missing or empty attribute gives nothing.
                string wi = node.Attributes["width"] == null || node.Attributes["width"].Value == "" ? "" : " wi=\"" + node.Attributes["width"].Value + "\" ";
                string he = node.Attributes["height"] == null || node.Attributes["height"].Value == "" ? "" : " he=\"" + node.Attributes["height"].Value + "\" ";
                // Every img must have src; a missing one throws and the error is logged and
                // rethrown below.
                string src = node.Attributes["src"].Value;
                // Entity-escaped ampersands in the path are turned back into "&" before any file
                // lookup.
                src = src.Replace("&amp;", "&");
                //判斷副檔名之前對字串解碼，目前能解%20
                if (src.IndexOf("%") > -1)
                {
                    src = HttpUtility.UrlDecode(src);
                }
                src = src.Replace("\\", "/");
                // v:shapes names the VML shape that holds the file actually used for this img.
                string vshape = node.Attributes.Contains("v:shapes") ? node.Attributes["v:shapes"].Value : "";
                string imagedataSrc = "";
                #region 取得圖片路徑src
                if (!String.IsNullOrEmpty(vshape))
                {
                    #region 將取得的ID來查詢取得實際的路徑
                    // Linear search. The first pair with this shape id wins and is removed, so a
                    // repeated id maps to its next pair on the next img.
                    for (int i = 0; i < imgTable.Count; i++)
                    {
                        if (imgTable[i].Key.ToString().Equals(vshape))
                        {
                            imagedataSrc = Path.GetFileName(imgTable[i].Value.ToString());
                            KeyValuePair<string, string> sss = new KeyValuePair<string, string>(imgTable[i].Key.ToString(), imgTable[i].Value.ToString());
                            imgTable.Remove(sss);
                            Util_001.GC_Collection();
                            break;
                        }
                    }
                    // Keeps only the file name from the shape's source, whichever slash style it
                    // used.
                    if (imagedataSrc != null)
                    {
                        imagedataSrc = imagedataSrc.Replace("\\", "/");
                        if (imagedataSrc.IndexOf("/") > -1)
                            imagedataSrc = imagedataSrc.Substring(imagedataSrc.LastIndexOf("/") + 1);

                    }
                    #endregion

                }
                // Keeps the img's folder and swaps in the shape's file name. Example: src
                // "A.files/image002.jpg" and shape file "image001.png" give
                // "A.files/image001.png".
                if (!String.IsNullOrEmpty(imagedataSrc))
                {
                    if (src.IndexOf("/") > -1)
                    {
                        src = src.Substring(0, src.LastIndexOf("/") + 1) + imagedataSrc;
                    }
                    else
                        src = imagedataSrc;
                }
                // A path not found as given is rebuilt from the HTML's folder by appending each
                // segment that exists there. Segments that do not exist are skipped, so a missing
                // file leaves src at the last folder found.
                if (!File.Exists(src))
                {
                    string[] folders = src.Split('/');
                    src = af.DirectoryName;
                    for (int i = 0; i < folders.Length; i++)
                    {
                        if (File.Exists(src + "/" + folders[i]) || Directory.Exists(src + "/" + folders[i]))
                        {
                            src = src + "/" + folders[i];
                        }
                    }
                }
                #endregion
                //檢查每一個image
                p_checkFileName(src);
                #region 圖檔驗證

                // 圖式需確認檔案是否為真實存在。
                if (sFormName.IndexOf("圖式") > -1)
                {
                    // Drawing forms get the DPI check. Trademark forms, whose formName starts with
                    // T, then run the trademark check, and its result replaces the first when both
                    // apply.
                    s300DPI = p_checkImage300DPI(src, PicNumber);
                }
                if (formName.Substring(0,1) == "T")
                {
                    s300DPI = p_ProTrademarkDrawings(src);
                }


                #endregion

                string key = "";
                // Only the first image with a given file name is copied and listed. A file already
                // present in zipPath from an earlier run is neither copied nor added to
                // imagesDictionary.
                if (File.Exists(src))
                {
                    string fileNameonly = Path.GetFileName(src);
                    string sfileName = Path.Combine(zipPath, fileNameonly);
                    if (!File.Exists(sfileName))
                    {
                        File.Copy(src, sfileName);
                        if (!imagesDictionary.ContainsKey(fileNameonly))
                        {
                            imagesDictionary.Add(fileNameonly, fileNameonly);
                        }
                    }

                    // The key stays empty when the file cannot be found, so the img then carries
                    // an empty file name.
                    key = fileNameonly;
                }

                // The resolved path is written back onto the node.
                node.Attributes["src"].Value = src;
                #region 紀錄路徑個別圖片src
                // The first path seen for each key is kept; it becomes the src attribute of that
                // image element.
                if (!imagedatasrcDir.ContainsKey(key))
                    imagedatasrcDir.Add(key, src);
                #endregion


                //產生出<img ... file="xxxxx.jpg"></img>的部分格式
                node.InnerHtml = this.XmlAttributeEncode(string.Format("<img {0} {1} file=\"{2}\" img-format=\"jpg\" ></img>", wi, he, key));
                // The new tag is HTML-encoded, so it stays text through InnerText; the later
                // escaping and filterString turn it back into an img element inside htmltext.
                inhtmlNode.InnerHtml = this.XmlAttributeEncode(string.Format("<img {0} {1} file=\"{2}\" img-format=\"jpg\" ></img>", wi, he, key));
                //v2.4.11 記憶體暫存區管理
                Util_001.GC_Collection();
            }
            catch (Exception ex)
            {
                _logger.Error(String.Format(" {0} \n ---- {1} \n", ex.Message, ex.StackTrace));
                // Wraps the error with the same message, so callers see the original text.
                throw new Exception(ex.Message, ex);
            }

        }
        /// <summary>
        /// Returns "", "Paraph", "PIC" or "PICParaph": Paraph when both brackets occur, with a PIC
        /// prefix when an img tag occurs. Example: "【0001】&lt;img&gt;" gives "PICParaph".
        /// </summary>
        private string CheckTAG(string NodeValue)
        {
            string Res = "";
            if (NodeValue.IndexOf("【") > -1 && NodeValue.IndexOf("】") > -1)
            {
                Res = "Paraph";
            }
            if (NodeValue.IndexOf("<img") > -1)
            {
                Res = "PIC" + Res;
            }
            return Res;
        }


        /// <summary>
        /// Always throws MainForm.MyException after writing and opening the marked copy. Both flags
        /// choose ER10020003, only ParaphResult chooses ER10020002, and only PICResult chooses
        /// ER10020001.
        /// </summary>
        private void CreatHtm(string path, HtmlAgilityPack.HtmlDocument htmlDoc, bool PICResult, bool ParaphResult)
        {
            string showtxt = "";
            string ErrorCode = "";

            // ParaphResult != false is the same test as ParaphResult, so this branch needs both
            // flags.
            if (PICResult && ParaphResult != false)
            {
                ErrorCode = "ER10020003";
                showtxt = "圖片以及欄位名稱或段落編號含有[粗體/斜體/刪除線/上下標/底線]等格式，請移除格式後再轉檔!!";
            }
            else if (ParaphResult)
            {
                ErrorCode = "ER10020002";
                showtxt = "欄位名稱或段落編號含有[粗體/斜體/刪除線/上下標/底線]等文字格式，請移除文字格式後再轉檔!!";
            }
            else if (PICResult)
            {
                ErrorCode = "ER10020001";
                showtxt = "圖片含有[粗體/斜體/刪除線/上下標/底線]等格式，請移除圖片格式後再轉檔!!";
            }

            System.Text.Encoding encode = DalvaTec.Util.CharacterUtil.GetEncodeType(path);
            // Example: "form.htm" becomes "formTTC.htm" beside the source file.
            string newpath = path.Substring(0, path.ToLower().LastIndexOf(".htm")) + "TTC.htm";
            File.Copy(path, newpath, true);


            File.WriteAllText(newpath, htmlDoc.DocumentNode.InnerHtml, encode);

            _logger.Info(showtxt);

            Process.Start("xdg-open", "\"" + newpath + "\"");

            throw new MainForm.MyException(ErrorCode);
        }

        /// <summary>
        /// Scans the raw HTML for u, i, b, s, sup and sub elements. Each one whose content holds an
        /// img or a 【】 label gets a red notice put in front of it, and if any did, CreatHtm stops
        /// the conversion.
        /// </summary>
        private void CheckFont(string htmltxt, string path)
        {
            bool Result = false;
            bool PICResult = false;//圖片是否有錯
            bool ParaphResult = false;//段落編號是否有錯
            string showtxt = "";
            string NodeValue;
            string errorword = "";
            HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
            htmlDoc.LoadHtml(htmltxt);
            HtmlNode body = htmlDoc.DocumentNode.SelectSingleNode("//body");
            string[] FindWork = { "u", "i", "b", "s", "sup", "sub" };
            for (int i = 0; i < FindWork.Length; i++)
            {
                // "//" searches from the document root, so nested format elements are each
                // checked.
                if (body.SelectNodes("//" + FindWork[i]) != null)
                {
                    foreach (HtmlNode node in body.SelectNodes("//" + FindWork[i]))
                    {
                        NodeValue = node.InnerHtml.ToString();
                        errorword = CheckTAG(NodeValue);
                        if (errorword == "PICParaph")
                        {
                            showtxt = "圖片以及欄位名稱或段落編號含有[粗體/斜體/刪除線/上下標/底線]等格式，請移除格式後再轉檔!!";
                            node.InnerHtml = string.Format("<font color=\"Red\"  size=\"10\">{0}</font>{1}", showtxt, node.InnerHtml);
                            Result = true;
                            PICResult = true;
                            ParaphResult = true;

                        }
                        else if (errorword == "Paraph")
                        {
                            showtxt = "欄位名稱或段落編號含有[粗體/斜體/刪除線/上下標/底線]等文字格式，請移除文字格式後再轉檔!!";
                            node.InnerHtml = string.Format("<font color=\"Red\"  size=\"10\">{0}</font>{1}", showtxt, node.InnerHtml);
                            Result = true;
                            ParaphResult = true;
                        }
                        else if (errorword == "PIC")
                        {
                            showtxt = "圖片含有[粗體/斜體/刪除線/上下標/底線]等格式，請移除圖片格式後再轉檔!!";
                            node.InnerHtml = string.Format("<font color=\"Red\"  size=\"10\">{0}</font>{1}", showtxt, node.InnerHtml);
                            Result = true;
                            PICResult = true;
                        }
                    }
                }
                else
                {
                    _logger.Info(String.Format("檢查文件中不含有［{0}］格式。", FindWork[i]));
                }
            }

            // Reached with Result true only when at least one element was marked; CreatHtm then
            // throws, so nothing after it runs.
            if (Result)
            {
                CreatHtm(path, htmlDoc, PICResult, ParaphResult);
            }

            //v2.4.11 記憶體暫存區管理
            Util_001.GC_Collection();
        }
        /// <summary>
        /// Runs the whole HTML stage and returns the plain text, also storing it in htmltext. In
        /// order: collect VML image pairs from the raw file, clean the HTML, check tables and
        /// formatting, escape format tags, reject tables that hold 【】, rewrite each img and copy
        /// its file, build the image XML, escape table tags, and turn paragraph ends into break
        /// markers. Any failure is rethrown as a plain Exception with the same message.
        /// </summary>
        public string getHtmlAllText(string path)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Reset();
            stopWatch.Start();
            _logger.Info(String.Format("------ 開始執行 ---> {0} ", "getHtmlAllText"));
            File.WriteAllText(DetailedLogFile, "\n--【3.1.1】正在處理html註解及取圖檔資料...");          
            // Cleared so each call lists only its own copied files. imagesXml is not cleared and
            // keeps growing.
            imagesDictionary.Clear();
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            string str_300dpiError = "";
            Stopwatch sw4 = new Stopwatch();
            try
            {
                // Maps an image file name to the first resolved source path; it supplies the src
                // of each image element.
                Dictionary<string, string> imagedatasrcDict;
                imagedatasrcDict = new Dictionary<string, string>();
                //取得檔名與指定路徑
                if (!Directory.Exists(zipPath))
                {
                    Directory.CreateDirectory(zipPath);
                }

                #region 取得圖檔資料
                // Must run before RemoveComment_byHtmlAgilityPack, which removes the comments that
                // hold the VML shapes.
                getImageData_byHtmlAgilityPack(path);
                #endregion

                #region 段落比對
                sw4.Reset();
                sw4.Start();

                string str_Result = RemoveComment_byHtmlAgilityPack(path);

                // Checks the cleaned body, where only the kept tags remain.
                CheckTrTd(str_Result, path);

                if (xml != null)
                {
                    // The template root's name decides how breaks are kept: text templates turn
                    // them into escaped markers, and drawing templates drop "<br>".
                    if (xml.DocumentElement.Name.IndexOf("摘要") > -1 || xml.DocumentElement.Name.IndexOf("說明書") > -1 ||
                        xml.DocumentElement.Name.IndexOf("申請專利範圍") > -1 || xml.DocumentElement.Name.IndexOf("序列表") > -1)
                    {
                        #region 出現<br>時轉換成換行
                        str_Result = ChangeParagraph(str_Result);
                        #endregion
                    }
                    else if (xml.DocumentElement.Name.IndexOf("圖式") > -1 && str_Result.IndexOf("<br>") > -1)
                    {
                        str_Result = str_Result.Replace("<br>", "");
                    }
                }
                sw4.Stop();
                _logger.Info(String.Format("------------ {0} ------> 所花時間 : {1} 秒", "將HTML中的註解移除", sw4.Elapsed.TotalSeconds.ToString()));
                #endregion

                #region 將關鍵字取代為特定段落編號
                // This document is edited in place from here on, and its body text becomes
                // htmltext at the end.
                doc.LoadHtml(str_Result);
                sw4.Reset();
                sw4.Start();

                #region 下底線、斜體、粗體、刪除線、上標、下標的處理
                string[] FindWork = { "u", "i", "b", "s", "sup", "sub" };

                for (int i = 0; i < FindWork.Length; i++)
                {
                    string sTag = FindWork[i];
                    if (doc.DocumentNode.SelectNodes("//" + sTag) != null)
                    {
                        // Each non-empty format element gets its content as filtered text, wrapped
                        // in its own tag and HTML-encoded. Example: content "x&amp;y" in a b
                        // element becomes the text "&lt;b&gt;x&amp;amp;y&lt;/b&gt;", which
                        // survives InnerText.
                        foreach (HtmlNode node in doc.DocumentNode.SelectNodes("//" + sTag))
                        {
                            string htmltxt = filterString(node.InnerHtml);
                            // Empty elements keep their original content.
                            if (!String.IsNullOrEmpty(node.InnerText) && !String.IsNullOrEmpty(node.InnerHtml))
                            {
                                string orgName = node.InnerHtml.Replace(node.InnerHtml, "<" + sTag + ">" + htmltxt + "</" + sTag + ">");
                                node.InnerHtml = XmlAttributeEncode(orgName);
                            }
                        }
                    }
                    Util_001.GC_Collection();

                }
                #endregion

                sw4.Stop();
                _logger.Info(String.Format("------------ {0} ------> 所花時間 : {1} 秒", "下底線、斜體、粗體、刪除線、上標、下標的處理", sw4.Elapsed.TotalSeconds.ToString()));
                sw4.Reset();
                sw4.Start();
                #region 檢查表格中不可含【、】

                if (doc.DocumentNode.SelectNodes("//table") != null)
                {
                    foreach (HtmlNode node in doc.DocumentNode.SelectNodes("//table"))
                    {
                        string tableTxt = node.InnerText;
                        // A table whose text holds both brackets stops the conversion. The message
                        // lists the table's non-empty lines joined by ";" and cut to 200
                        // characters.
                        if (tableTxt.IndexOf("【") > -1 && tableTxt.IndexOf("】") > -1)
                        {
                            string tableerror = string.Empty;
                            string[] iniStr = new string[] { "\r\n" };
                            string[] arrString = node.InnerText.Trim().Split(iniStr, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string s in arrString)
                            {
                                if (s.Trim() != "") tableerror += s.Trim() + ";";
                                if (tableerror.Length > 200)
                                {
                                    tableerror = tableerror.Substring(0, 200);
                                    break;
                                }
                            }

                            throw new Exception(String.Format("表格格式異常(表格內不得同時含有【、】)，請重新製作再行轉檔。\n[{0}...]", tableerror));
                        }
                    }
                }

                sw4.Stop();
                _logger.Info(String.Format("------------ {0} ------> 所花時間 : {1} 秒", "檢查表格中不可含【、】", sw4.Elapsed.TotalSeconds.ToString()));

                #endregion
                //v2.4.11 記憶體暫存區管理
                Util_001.GC_Collection();
                File.WriteAllText(DetailedLogFile, String.Format("--【3.1.1】已完成處理html註解及取圖檔資料--> 所花時間 : {0} 秒", stopWatch.Elapsed.TotalSeconds.ToString()));
                File.WriteAllText(DetailedLogFile, "\n--【3.1.2】準備逐一處理圖檔資訊...");
                sw4.Reset();
                sw4.Start();
                if (doc.DocumentNode.SelectNodes("//img") != null)
                {
                    // The node list is taken once before the loop, so replacements below do not
                    // change which imgs are visited.
                    HtmlNodeCollection inputList = doc.DocumentNode.SelectNodes("//img");
                    File.WriteAllText(DetailedLogFile, String.Format("\n--【3.1.2】{0}預計處理{1}個圖檔...", path, inputList.Count.ToString()));
                    for (int nSeq = 0; nSeq < inputList.Count; nSeq++)
                    {
                        // An img that was parsed with children is replaced in its parent by its
                        // first child before processing.
                        if (inputList[nSeq].ChildNodes.Count > 0)
                        {
                            HtmlNode htmlIMGNodeChild = inputList[nSeq].FirstChild;
                            inputList[nSeq].ParentNode.ReplaceChild(htmlIMGNodeChild, inputList[nSeq]);
                        }
                        //抓取圖檔路徑
                        p_ProcessEachImage(inputList[nSeq], ref str_300dpiError, ref imagedatasrcDict, nSeq);
                        // Stops at the first image that fails. Outside MS Word mode the validation
                        // window is started on its own STA thread before the exception propagates.
                        if (!str_300dpiError.Equals(""))
                        {
                            if (!Global.isMsWord)
                            {
                                // The failing row text is put into the @row@ slot of the resource
                                // template.
                                htmlValidTxt = Resources.Msg.Replace("@row@", str_300dpiError.ToString());
                                Thread thread = new Thread(new ThreadStart(ShowFmDrawingsValid));
                                thread.SetApartmentState(ApartmentState.STA);
                                thread.Start();
                            }
                            // Thrown even when the window was shown, so the conversion always ends
                            // on a failed image.
                            throw new Exception(String.Format("圖檔驗證失敗!!\n{0}", str_300dpiError));
                        }
                        //v2.4.11 記憶體暫存區管理
                        Util_001.GC_Collection();
                        File.WriteAllText(DetailedLogFile, String.Format("--【3.1.2】已完成第({0}/{1})個圖檔資料", (nSeq + 1).ToString(), inputList.Count.ToString()));
                    }
                }
                sw4.Stop();
                _logger.Info(String.Format("------------ {0} ------> 所花時間 : {1} 秒", "圖檔處理", sw4.Elapsed.TotalSeconds.ToString()));
                File.WriteAllText(DetailedLogFile, String.Format("--【3.1.2】已完成處理圖檔資訊--> 所花時間 : {0} 秒", sw4.Elapsed.TotalSeconds.ToString()));
                File.WriteAllText(DetailedLogFile, "\n--【3.1.3】正在逐一產圖檔xml...");
                // 輸出圖檔 xml
                sw4.Reset();
                sw4.Start();
                // One image element per newly copied file, numbered from 1 in dictionary
                // enumeration order. Its src comes from imagedatasrcDict under the same file name.
                if (imagesDictionary.Count > 0)
                {
                    //產生圖檔xml
                    XmlDocument imageXml = new XmlDocument();
                    imageXml.CreateElement("images");
                    int Sequence = 0;
                    foreach (string key in imagesDictionary.Keys)
                    {
                        string value = imagesDictionary[key];
                        XmlElement imageElement = imageXml.CreateElement("image");
                        imageElement.SetAttribute("fileName", key);
                        imageElement.SetAttribute("sequence", (++Sequence).ToString());
                        imageElement.SetAttribute("tranType", "big-file");
                        imageElement.SetAttribute("src", imagedatasrcDict[key]);
                        imageElement.InnerText = value;

                        // Only the serialized string is kept, so the temporary document is not
                        // held.
                        imagesXml.Add(imageElement.OuterXml);
                        imageElement.RemoveAll();
                        Util_001.GC_Collection();

                    }
                }
                sw4.Stop();
                _logger.Info(String.Format("------------ {0} ------> 所花時間 : {1} 秒", "產出圖檔的XML", sw4.Elapsed.TotalSeconds.ToString()));
                File.WriteAllText(DetailedLogFile, String.Format("--【3.1.3】已完成產圖檔xml--> 所花時間 : {0} 秒", sw4.Elapsed.TotalSeconds.ToString()));

                sw4.Reset();
                sw4.Start();
                #region 處理表格中table的關鍵字
                if (doc.DocumentNode.SelectNodes("//table") != null)
                {
                    foreach (HtmlNode node in doc.DocumentNode.SelectNodes("//table"))
                    {
                        // Table, tr and td tags and paragraph ends are escaped so that they
                        // survive InnerText as text, and p openings are dropped. Example:
                        // "<table><tr><td><p>a</p></td></tr></table>" becomes
                        // "&lt;table&gt;&lt;tr&gt;&lt;td&gt;a&lt;br/&gt;&lt;/td&gt;…", which the
                        // XML stage turns back into table markup.
                        string tableTxt = node.OuterHtml;
                        tableTxt = tableTxt.Replace("<p>", "").Replace("</p>", "&lt;br/&gt;");
                        tableTxt = tableTxt.Replace("<table>", "&lt;table&gt;").Replace("</table>", "&lt;/table&gt;");
                        tableTxt = tableTxt.Replace("<tr>", "&lt;tr&gt;").Replace("</tr>", "&lt;/tr&gt;");
                        tableTxt = tableTxt.Replace("<td>", "&lt;td&gt;").Replace("</td>", "&lt;/td&gt;");
                        node.InnerHtml = tableTxt;
                    }
                }

                sw4.Stop();
                _logger.Info(String.Format("------------ {0} ------> 所花時間 : {1} 秒", "表格中table的關鍵字取代", sw4.Elapsed.TotalSeconds.ToString()));

                //v2.4.11 記憶體暫存區管理
                Util_001.GC_Collection();

                //將段落記號替換成換行記號
                doc.DocumentNode.InnerHtml = doc.DocumentNode.InnerHtml.Replace("</p>", "&lt;br/&gt;");
                // Paragraph ends and "<br>" anywhere else become escaped markers too. This comes
                // after the table step, so table content was handled first.
                doc.DocumentNode.InnerHtml = doc.DocumentNode.InnerHtml.Replace("<br>", "&lt;br/&gt;");

                // InnerText drops every tag that is left. Text that was escaped above remains, so
                // images, format tags, tables and breaks survive as text.
                string OrgName = doc.DocumentNode.SelectSingleNode("//body").InnerText;

                //XML不支援&，在轉xml前一定要先取代
                OrgName = CheckUniCodeWords(OrgName);
                // filterString decodes the &amp; added just above, along with the escaped markers.
                // "&lt;br/&gt;" therefore ends up as "<br/>" in htmltext.
                htmltext = filterString(OrgName);

                // DRAWINGS forms remove every break marker from the final text.
                if (formName.IndexOf("DRAWINGS") > -1)
                {
                    if (htmltext.IndexOf("<br/>") > -1)
                    {
                        htmltext = htmltext.Replace("<br/>", "");
                    }
                }

                #endregion
                #endregion
            }
            catch (Exception ex)
            {
                // Only the message is kept in the new exception; the original is attached as its
                // inner exception.
                throw new Exception(ex.Message, ex);
            }

            stopWatch.Stop();
            _logger.Info(String.Format("------ 結束執行 ---> {0} 時間：{1} 秒\n", "getHtmlAllText", stopWatch.Elapsed.TotalSeconds.ToString()));
            return htmltext;
        }
        /// <summary>
        /// 將&取代為&amp;
        /// </summary>
        private string CheckUniCodeWords(string bodyTxt)
        {
            // Every '&' is escaped, including ones already part of an entity. "&amp;" becomes
            // "&amp;amp;".
            string strReplace = bodyTxt.Replace("&", "&amp;");
            return strReplace;
        }
        /// <summary>
        /// 表格驗證：<tr>中<td>以外含有文字時，產生標示錯誤的網頁並中止轉檔
        /// </summary>
        /// <param name="htmltxt">html內容</param>
        /// <param name="path">html檔案路徑</param>

        private void CheckTrTd(string htmltxt, string path)
        {
            // Text outside the cells of a row makes this method mark the row, write and open the
            // marked copy, and throw ER10050006.
            string showtxt = "表格組成異常，請將表格重新製作!!";
            HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
            htmlDoc.LoadHtml(htmltxt);
            // Only tr elements that sit directly under a table element are tested.
            if (htmlDoc.DocumentNode.SelectNodes("//table/tr") != null)
            {
                foreach (HtmlNode node in htmlDoc.DocumentNode.SelectNodes("//table/tr"))
                {
                    // ValidateText empties td content and measures what text is left in the row;
                    // any leftover text stops the conversion.
                    if (node.SelectNodes("//td").Count > 0)
                        if (ValidateText(node) > 0)
                        {
                            node.InnerHtml = string.Format("<font color=\"Red\"  size=\"10\">{0}</font>{1}", showtxt, node.InnerHtml);
                            System.Text.Encoding encode = DalvaTec.Util.CharacterUtil.GetEncodeType(path);
                            // Example: "form.htm" becomes "formTTC.htm"; the copy is overwritten
                            // with the marked document.
                            string newpath = path.Substring(0, path.ToLower().LastIndexOf(".htm")) + "TTC.htm";
                            File.Copy(path, newpath, true);
                            File.WriteAllText(newpath, htmlDoc.DocumentNode.InnerHtml, encode);
                            _logger.Info(showtxt);
                            Process.Start("xdg-open", "\"" + newpath + "\"");
                            throw new MainForm.MyException("ER10050006");
                        }
                }
            }
        }
        /// <summary>
        /// Removes the children of every td the query finds, so the row's InnerText holds only text
        /// outside the cells, and returns its filtered length. This changes the document that
        /// CheckTrTd later writes out.
        /// </summary>
        private int ValidateText(HtmlNode tr)
        {
            HtmlNode node = tr;
            foreach (HtmlNode td in node.SelectNodes("//td"))
            {
                // "//td" searches from the document root, so it reaches td elements beyond this
                // row.
                td.RemoveAll();
            }
            string df = tr.InnerText;
            df = filterString(df);
            // filterString trims and decodes first, so whitespace and &nbsp; between cells do not
            // count.
            return df.Length;
        }
        /// <summary>
        /// 取得下一個token
        /// </summary>
        /// <returns></returns>
        private Token nextToken()
        {
            //如果已經超過了目前的記號,則什麼也不做
            if (htmltext == null || currentIndex >= htmltext.Length)
            {
                // An empty token marks the end of the text; produceLexicalList stops on it.
                return new Token("", "");
            }
            // Copies the rest of the text. currentIndex moves one per character read and ends just
            // after the 】, and text before the first 【 is skipped. Example: at "ab【0001】c",
            // content becomes "【0001】".
            char[] chars = htmltext.ToCharArray(currentIndex, htmltext.Length - currentIndex);
            string content = "";
            bool flag = false;
            foreach (char c in chars)
            {
                currentIndex++;
                // If no 】 follows, content runs to the end of the text and the index reaches the
                // end.
                if (c.Equals(lchar))
                {
                    flag = true;
                }
                if (flag)
                {
                    content += c;
                }
                if (c.Equals(rchar))
                {
                    flag = false;
                    break;
                }
            }
            //處理是否為結構片語的關鍵字
            foreach (Hashtable ht in reservedWords)
            {
                //字段關鍵字
                if (ht["sequence"].ToString().Equals("true", StringComparison.CurrentCultureIgnoreCase))
                {
                    // A template entry marked sequence="true" accepts a marker that carries a
                    // number. For 圖 the pattern accepts "圖" alone, a marker ending in a digit,
                    // space or dash before "圖】", or one that starts "【圖" followed by one of those;
                    // "【圖1】" matches.
                    string rw = ht["value"].ToString();
                    string pattern = "^" + rw + "$|[\\d| |-]" + rw + "】$|^【" + rw + "[\\d| |-]";

                    // A sequence entry named figure accepts any marker once the loop reaches it,
                    // so the entries after it are never tried.
                    if (Regex.Match(content, pattern).Success || ht["name"].ToString().Equals("figure"))
                    {
                        return new Token(ht["value"].ToString(), content);
                    }
                }
                // Exact tag match. The key is the marker without its brackets, for example "0001"
                // from "【0001】".
                if (ht["tag"].ToString().Equals(content))
                {
                    return new Token(content.Replace(lchar.ToString(), "").Replace(rchar.ToString(), ""), content);
                }
            }
            // An unknown marker is skipped by recursing from the new position. Each skipped marker
            // adds one stack frame.
            return nextToken();
        }

        private void produceLexicalList(ArrayList LinkPDF)
        {
            //逐一讀取記號,直到完畢為止
            int start = currentIndex;
            // Starts from the token init read; start is the position just after its 】.
            Token token = currentToken;
            // Ends when the current token is empty, which happens once the text has no more
            // accepted markers.
            while ((start < htmltext.Length || !ContainsLexical(token)) && !token.Value.Equals(""))
            {
                Token next = nextToken();
                // end is the position just after the next marker's 】.
                int end = currentIndex;
                //獲取上一次扣尾的位置
                int LastEndIndex = htmltext.Substring(0, start - 1).LastIndexOf(rchar.ToString()) + 1;
                Hashtable dictionary = new Hashtable();
                dictionary.Add("key", token.Key);
                // The marker text without brackets, as the user wrote it, for example "圖1".
                dictionary.Add("orgValue", token.Value.Replace(lchar.ToString(), "").Replace(rchar.ToString(), ""));
                // The value is the text between this marker and the next accepted one. Example:
                // "【A】xy【B】" gives start 3, end 8 and next length 3, so Substring(3, 2) is "xy".
                // Unknown markers in between stay inside the value.
                string toValue = htmltext.Substring(start, end - (next.Value.Length + start));
                //如果為 圖關鍵字 ，撈到真正含圖的筆數
                if (token.Key.Equals("圖") && LastEndIndex > 0)
                {
                    // For 圖 the value is instead the text before the marker, back to the previous
                    // 】. Example: "【0001】pic【圖1】" gives LastEndIndex 6 and start 13, so the 圖
                    // entry gets "pic".
                    toValue = htmltext.Substring(LastEndIndex, start - (LastEndIndex + token.Value.Length));
                }
                dictionary.Add("value", toValue);
                lexicalList.Add(dictionary);

                //電子閱卷處理
                if (token.Key == "專簡A" || token.Key == "專簡B"
                    || token.Key == "商簡A" || token.Key == "商簡B")
                {
                    // The four short forms get an extra 案由 entry right after them, holding the
                    // code Name2CaseCode finds for the value.
                    Hashtable dictionary2 = new Hashtable();
                    dictionary2.Add("key", "案由");
                    dictionary2.Add("orgValue", "案由");
                    dictionary2.Add("value", Name2CaseCode(token.Key, toValue));
                    lexicalList.Add(dictionary2);
                }

                // The next marker becomes current, and its value starts right after it.
                start = end;
                token = next;
            }
        }

        /// <summary>
        /// 檢查是否含有關鍵字
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private bool ContainsLexical(Token token)
        {
            bool flag = false;
            // An empty key or value counts as already present. With the loop condition in
            // produceLexicalList, an empty token ends the loop.
            if (String.IsNullOrEmpty(token.Key.Trim()) || String.IsNullOrEmpty(token.Value.Trim()))
                return true;

            foreach (Hashtable lexical in lexicalList)
            {
                // A match needs the same key and the same bracketed marker text, so "【圖1】" and
                // "【圖2】" count as different.
                if (token.Key.Equals(lexical["key"].ToString())
                    && token.Value.Equals(lchar.ToString() + lexical["orgValue"].ToString() + rchar.ToString()))
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// 過濾特殊符號
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string filterString(string str)
        {
            // HtmlDecode runs before the manual replacements, so text encoded twice is decoded
            // twice. "&amp;lt;br/&amp;gt;" becomes "<br/>".
            str = HttpUtility.HtmlDecode(str);

            // Runs after HtmlDecode, so text that was escaped twice is decoded twice.
            str = str.Replace("&lt;", "<").Replace("&gt;", ">");
            str = str.Replace("&amp;", "&").Replace("&quot;", "\"").Replace("&nbsp;", " ");


            // Newlines become spaces and carriage returns disappear. Example: "a\r\nb" gives "a
            // b".
            str = str.Replace("\n", " ").Replace("\r", "");

            //加強，避免LOG OUT出現亂碼
            str = str.Replace("&#6;", "");

            // Trimming removes spaces at both ends, including those left by converted newlines.
            str = str.Trim();
            return str;
        }
        /// <summary>
        /// Builds the output XML from lexicalList and the template. The first entry fills the root
        /// element's text, and produceXML places the rest from index 1. Then case codes, break
        /// trimming, AllPerson, the form-specific XmlProcess, SortXML and filterSpecialWords run,
        /// and each table is wrapped in CDATA. Returns "" when no markers were found.
        /// </summary>
        public string HTML2XML(ArrayList Linkpdf)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Reset();
            stopWatch.Start();
            _logger.Info(String.Format("------ 開始執行 ---> {0} ", "HTML2XML"));
            if (lexicalList.Count <= 0)
                return "";

            XmlDocument doc = new XmlDocument();
            // Entry 0 is the first accepted marker; its value becomes the root's own text.
            Hashtable dictionary = (Hashtable)lexicalList[0];

            XmlNode root = xml.DocumentElement;

            string key = (string)dictionary["key"];
            string value = (string)dictionary["value"];
            string name = (root.Attributes["name"] == null ? "" : root.Attributes["name"].Value);
            // The root element takes its name from the template root's name attribute.
            XmlNode element = doc.CreateElement(name);

            //字母前後的空白加強
            value = filterString(value);
            // InnerText stores the text escaped, so any markup in the value stays text until
            // filterSpecialWords.
            element.InnerText = value;

            //index設為1是因為0的起始關鍵字已經填入
            produceXML(doc, ref element, lexicalList, 1, root, Linkpdf);
            //「圖式」欄位跳行問題
            if (element.SelectNodes("//figure-labels").Count > 0)
            {
                // Break markers are removed from the figure labels text.
                string fLabel = element.SelectSingleNode("//figure-labels").InnerText;
                if (fLabel.IndexOf("<br/>") > -1)
                {
                    fLabel = fLabel.Replace("<br/>", "");
                    element.SelectSingleNode("//figure-labels").InnerText = fLabel;
                }
            }
            //設計暨衍生圖式(指定代表圖)不得含有文字格式
            if (element.Name == "design-specification-drawings" && element.OuterXml.IndexOf("img") > -1)
            {
                // The text before the first img in design drawings is unescaped and searched for
                // any of the format tag prefixes listed below; a match stops the conversion.
                string fXml = element.InnerXml.ToString();
                fXml = fXml.Replace("&lt;", "<");
                fXml = fXml.Replace("&gt;", ">");
                fXml = fXml.Substring(0, fXml.IndexOf("<img")).Trim();

                string[] ErrTag = { "<b", "<i", "<s", "<u", "<sub", "<sup" };
                foreach (string eTag in ErrTag)
                {
                    if (fXml.IndexOf(eTag) > -1)
                    {
                        throw new Exception("設計/衍生設計 圖式(指定代表圖欄位)可能含有粗體、斜體、底線、刪除線、上標、下標等文字格式，請嘗試移除文字格式後再轉檔。");
                    }
                }
            }
            //若有區塊類別，產生案由元件 
            string target = element.OuterXml;

            // A missing case-code is added by replacing the closing root tag in the string. For
            // supplement forms without a fixed code, a fee-dtext above 0 picks 26000, otherwise
            // 30700.
            if (element.SelectNodes("//case-code").Count == 0 && element.Name.Equals("supplement-patent-application"))
            {
                if (!CaseifCode)
                {
                    if (Convert.ToInt32(element.SelectNodes("//fee-dtext").Item(0).InnerText) > 0)
                        caseCode = "26000";
                    else
                        caseCode = "30700";
                }

                // The element tree is not changed; only target gets the new element.
                target = target.Replace("</supplement-patent-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></supplement-patent-application>");
            }

            if (element.SelectNodes("//case-code").Count == 0 && element.Name.Equals("corrections-patent-application"))
            {
                target = target.Replace("</corrections-patent-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></corrections-patent-application>");
            }

            if (element.SelectNodes("//case-code").Count == 0 && element.Name.Equals("priority-certificate-application"))
            {
                target = target.Replace("</priority-certificate-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></priority-certificate-application>");
            }

            // Change-item forms use 20888 unless produceXML fixed a code.
            if (element.SelectNodes("//case-code").Count == 0 && element.Name.Equals("change-item-application"))
            {
                if (!CaseifCode)
                {
                    caseCode = "20888";
                }
                target = target.Replace("</change-item-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></change-item-application>");
            }

            if (element.SelectNodes("//case-code").Count == 0 && element.Name.Equals("trademark-agent-login"))
            {
                // Trademark agent login always uses BA2.
                caseCode = "BA2";
                target = target.Replace("</trademark-agent-login>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></trademark-agent-login>");
            }

            // Conversion forms use the code chosen by 分割同時改請 in produceXML, or a default for each
            // form when it is empty. caseCode is then emptied.
            switch (element.Name)
            {
                case "invention-to-utility-application": if (caseCode.Equals("")) caseCode = "11002"; target = target.Replace("</invention-to-utility-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></invention-to-utility-application>"); caseCode = string.Empty; break;
                case "invention-to-design-application": if (caseCode.Equals("")) caseCode = "11003"; target = target.Replace("</invention-to-design-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></invention-to-design-application>"); caseCode = string.Empty; break;
                case "utility-to-invention-application": if (caseCode.Equals("")) caseCode = "11000"; target = target.Replace("</utility-to-invention-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></utility-to-invention-application>"); caseCode = string.Empty; break;
                case "utility-to-design-application": if (caseCode.Equals("")) caseCode = "11003"; target = target.Replace("</utility-to-design-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></utility-to-design-application>"); caseCode = string.Empty; break;
                case "derivative-to-design-application": if (caseCode.Equals("")) caseCode = "11003"; target = target.Replace("</derivative-to-design-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></derivative-to-design-application>"); caseCode = string.Empty; break;
                case "design-to-utility-application": if (caseCode.Equals("")) caseCode = "11002"; target = target.Replace("</design-to-utility-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></design-to-utility-application>"); caseCode = string.Empty; break;
                case "design-to-derivative-application": if (caseCode.Equals("")) caseCode = "11007"; target = target.Replace("</design-to-derivative-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></design-to-derivative-application>"); caseCode = string.Empty; break;
                default: break;
            }
            #region 需求單#30130--提供專利申請案審查參考資訊申請書案由調整

            // May rewrite the 21500 code or throw for a retired form.
            target = CheckThirdOpinionCaseCode(element, target);

            #endregion
            #region 增加案由檢查「專利申請案已領專利證書」

            // Mistranslation forms take 24062 when certificate reads 是 and 24060 otherwise. They
            // replace any existing case-code text and fail when neither element exists.
            if (element.Name.Equals("mistranslation-corrections-application"))
            {
                if (element.SelectNodes("//certificate").Count > 0)
                {
                    XmlNode currentNode = element.SelectSingleNode("//certificate");
                    string strChk = currentNode.InnerText;
                    if (strChk.Equals("是"))
                    {
                        caseCode = "24062";
                    }
                    else
                    {
                        caseCode = "24060";
                    }
                    // The existing case-code element is replaced as a string match with its
                    // current text.
                    if (element.SelectNodes("//case-code").Count > 0)
                        target = target.Replace("<case-code orgName=\"案由\">" + element.SelectSingleNode("//case-code").InnerText + "</case-code>", "<case-code orgName=\"案由\">" + caseCode + "</case-code>");
                    else
                        target = target.Replace("</mistranslation-corrections-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></mistranslation-corrections-application>");
                }
                else if (element.SelectNodes("//certificate").Count <= 0 && element.SelectNodes("//case-code").Count <= 0)
                {
                    throw new Exception(String.Format("【專利申請案已領專利證書】為必填欄位。"));
                }
            }

            #endregion

            #region v1.4.10_加強需求單32062欄位比對-去除段落前後的換行
            // Each listed text field that holds escaped line breaks has them trimmed at both ends.
            // The "//" query finds the first such element in the whole document.
            if (element.SelectNodes("//en-invention-title").Count > 0)
            {
                // Line breaks are stored as the text "<br/>". InnerXml shows that text escaped,
                // which is why the search uses "&lt;br/&gt;".
                if (element.SelectSingleNode("//en-invention-title").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                {
                    // InnerXml is read and written back, so the trimmed escaped text is parsed
                    // again into the same node.
                    string orgName = element.SelectSingleNode("//en-invention-title").InnerXml;
                    element.SelectSingleNode("//en-invention-title").InnerXml = TrimSpecialChar(orgName);
                }
                // target is serialized again from the element tree.
                target = element.OuterXml;
            }

            if (element.SelectNodes("//tw-invention-title").Count > 0)
            {
                if (element.SelectSingleNode("//tw-invention-title").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                {
                    string orgName = element.SelectSingleNode("//tw-invention-title").InnerXml;
                    element.SelectSingleNode("//tw-invention-title").InnerXml = TrimSpecialChar(orgName);
                }
                target = element.OuterXml;
            }

            if (element.SelectNodes("//tw-abstract-dtext").Count > 0)
            {
                if (element.SelectSingleNode("//tw-abstract-dtext").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                {
                    string orgName = element.SelectSingleNode("//tw-abstract-dtext").InnerXml;
                    element.SelectSingleNode("//tw-abstract-dtext").InnerXml = TrimSpecialChar(orgName);
                }
                target = element.OuterXml;
            }

            if (element.SelectNodes("//en-abstract-dtext").Count > 0)
            {
                if (element.SelectSingleNode("//en-abstract-dtext").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                {
                    string orgName = element.SelectSingleNode("//en-abstract-dtext").InnerXml;
                    element.SelectSingleNode("//en-abstract-dtext").InnerXml = TrimSpecialChar(orgName);
                }
                target = element.OuterXml;
            }

            if (element.SelectNodes("//figure-labels").Count > 0)
            {
                if (element.SelectSingleNode("//figure-labels").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                {
                    string orgName = element.SelectSingleNode("//figure-labels").InnerXml;
                    element.SelectSingleNode("//figure-labels").InnerXml = TrimSpecialChar(orgName);
                }
                target = element.OuterXml;
            }

            if (element.SelectNodes("//figure-drawings").Count > 0)
            {
                if (element.SelectSingleNode("//figure-drawings").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                {
                    string orgName = element.SelectSingleNode("//figure-drawings").InnerXml;
                    element.SelectSingleNode("//figure-drawings").InnerXml = TrimSpecialChar(orgName);
                }
                target = element.OuterXml;
            }

            if (element.SelectNodes("//technical-field").Count > 0)
            {
                if (element.SelectSingleNode("//technical-field").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                {
                    string orgName = element.SelectSingleNode("//technical-field").InnerXml;
                    element.SelectSingleNode("//technical-field").InnerXml = TrimSpecialChar(orgName);
                }
                target = element.OuterXml;
            }

            if (element.SelectNodes("//background-art").Count > 0)
            {
                if (element.SelectSingleNode("//background-art").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                {
                    string orgName = element.SelectSingleNode("//background-art").InnerXml;
                    element.SelectSingleNode("//background-art").InnerXml = TrimSpecialChar(orgName);
                }
                target = element.OuterXml;
            }

            if (element.SelectNodes("//disclosure").Count > 0)
            {
                if (element.SelectSingleNode("//disclosure").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                {
                    string orgName = element.SelectSingleNode("//disclosure").InnerXml;
                    element.SelectSingleNode("//disclosure").InnerXml = TrimSpecialChar(orgName);
                }
                target = element.OuterXml;
            }

            if (element.SelectNodes("//description-of-drawings").Count > 0)
            {
                if (element.SelectSingleNode("//description-of-drawings").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                {
                    string orgName = element.SelectSingleNode("//description-of-drawings").InnerXml;
                    element.SelectSingleNode("//description-of-drawings").InnerXml = TrimSpecialChar(orgName);
                }
                target = element.OuterXml;
            }

            if (element.SelectNodes("//mode-for-invention").Count > 0)
            {
                if (element.SelectSingleNode("//mode-for-invention").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                {
                    string orgName = element.SelectSingleNode("//mode-for-invention").InnerXml;
                    element.SelectSingleNode("//mode-for-invention").InnerXml = TrimSpecialChar(orgName);
                }
                target = element.OuterXml;
            }

            if (element.SelectNodes("//description-of-element").Count > 0)
            {
                if (element.SelectSingleNode("//description-of-element").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                {
                    string orgName = element.SelectSingleNode("//description-of-element").InnerXml;
                    element.SelectSingleNode("//description-of-element").InnerXml = TrimSpecialChar(orgName);
                }
                target = element.OuterXml;
            }

            // Every claim is trimmed, not just the first.
            if (element.SelectNodes("//claim").Count > 0)
            {
                XmlNodeList claimList = element.SelectNodes("//claim");
                foreach (XmlNode no in claimList)
                {
                    if (no.InnerXml.IndexOf("&lt;br/&gt;") > -1)
                    {
                        string orgName = no.InnerXml;
                        no.InnerXml = TrimSpecialChar(orgName);
                    }
                }
                target = element.OuterXml;
            }

            if (element.SelectNodes("//claim01").Count > 0)
            {
                XmlNodeList claimList = element.SelectNodes("//claim01");
                foreach (XmlNode no in claimList)
                {
                    if (no.InnerXml.IndexOf("&lt;br/&gt;") > -1)
                    {
                        string orgName = no.InnerXml;
                        no.InnerXml = TrimSpecialChar(orgName);
                    }
                }
                target = element.OuterXml;
            }

            #endregion

            #region 處理personal、排序與驗證
            try
            {
                // Edits the element tree in place, adding the leading comma to Taiwanese names.
                AllPerson(element);
                // The processor is chosen by the root's template name and works on the target
                // string.
                XmlProcess.IXmlProcess xmlProcess = XmlProcess.XmlProcessFactory.GetXmlProcess(target, name);
                xmlProcess.Process();
                // Reorders the result into template order.
                target = SortXML(xmlProcess.Xml);
                // Unescapes image and format tags so that they become real XML elements.
                target = filterSpecialWords(target);

                genXml = new XmlDocument();
                // Uses the key of the first lexical entry to add a specName element for design
                // forms.
                target = validDesignSpec(key, element, target);
                genXml.LoadXml(target);
                // Called without an error position it throws only when a noncharacter reference is
                // present.
                validXMLWords(target, null);//驗證標籤
            }
            catch (Exception ex)
            {
                string errorMsg = ex.Message;
                _logger.Error(String.Format("XML轉換發生錯誤，錯誤訊息:[{0}]{1}", ex.Message, ex.StackTrace));
                // For parser errors that mention a 0x character code, validXMLWords writes a
                // marked page at the reported position and returns ER10050007, which becomes the
                // thrown message.
                if (errorMsg.IndexOf("Error_") < 0 && ex.Message.IndexOf("0x") > -1)
                {
                    errorMsg = validXMLWords(target, ex.Message);
                }
                throw new MyException(errorMsg);
            }
            #endregion

            #region V1.4.6_需求單29879 大檔修正優先權圖檔出現<p>，提升轉檔效率
            //大檔的時候<table>內會出現<span>，圖檔XML不處理就會噴錯，所以移除
            XmlNodeList tableSpanList = genXml.DocumentElement.SelectNodes("//table//span");
            // Span elements anywhere inside a table are removed along with their content.
            if (tableSpanList != null)
            {
                foreach (XmlNode spanNode in tableSpanList)
                {
                    spanNode.ParentNode.RemoveChild(spanNode);
                }
            }
            // Merges adjacent text nodes left behind by the removals.
            genXml.DocumentElement.Normalize();
            target = genXml.DocumentElement.OuterXml;
            // Each table becomes a tables element whose table child holds the HTML table in CDATA,
            // with uppercase tags and border attributes. Nested tables get the same treatment.
            target = target.Replace("<table>", "<tables num=\"\"><table><![CDATA[<TABLE border=\"1\" borderColor=\"#000000\" width=\"85%\"><TBODY>");
            target = target.Replace("</table>", "</TBODY></TABLE>]]></table></tables>");
            #endregion

            stopWatch.Stop();
            _logger.Info(String.Format("------ 結束執行 ---> {0} 時間：{1} 秒\n", "HTML2XML", stopWatch.Elapsed.TotalSeconds.ToString()));
            return target;
        }
        #region 抓人出來加逗號
        /// <summary>
        /// Runs AddComma for each person role, the simple forms first and then the full ones,
        /// giving the element name, the prefix of its children and the role's label.
        /// </summary>
        private void AllPerson(XmlNode docroot)
        {
            AddComma("simpleapplicant", "simpleap", "【申請人】", docroot);
            AddComma("simpleauthorized", "simpleau", "【授權人】", docroot);

            AddComma("simpletoauthorized", "simpletoau", "【被授權人】", docroot);
            AddComma("simpleassignee", "simpleas", "【受讓人】", docroot);
            AddComma("simpleassignor", "simpleass", "【讓與人】", docroot);
            AddComma("simpleotoauthorized", "simpleotoau", "【原被授權人】", docroot);
            AddComma("simpleatoauthorized", "simpleatoau", "【再被授權人】", docroot);
            AddComma("simpletrustee", "simpletr", "【受託人】", docroot);
            AddComma("simpleinheritor", "simpleinh", "【繼承人】", docroot);
            AddComma("simpleappointor", "simpleappo", "【委託人】", docroot);

            AddComma("simpleopposer", "simpleop", "【異議人】", docroot);
            AddComma("simpletoopposer", "simpletoop", "【被異議人】", docroot);

            AddComma("simpleraters", "simplera", "【申請評定人】", docroot);

            AddComma("simpleregistrant", "simplere", "【註冊人】", docroot);

            AddComma("simplecanceler", "simpleca", "【申請廢止人】", docroot);

            AddComma("simplechangeapplicant", "simplechap", "【申請變更人】", docroot);

            AddComma("simpleoriginalapplicant", "simpleorap", "【原申請人】", docroot);

            AddComma("simpleassignee", "simpleas", "【受讓人】", docroot);

            AddComma("simpleassignor", "simpleass", "【讓與人】", docroot);

            AddComma("simpleinheritor", "simpleinh", "【繼承人】", docroot);

            AddComma("simpleancestor", "simplean", "【被繼承人】", docroot);

            AddComma("simplepledgee", "simpleple", "【質權人】", docroot);

            AddComma("simplepledgor", "simplepledo", "【出質人】", docroot);

            AddComma("simpleinventor", "simplein", "【發明人】", docroot);

            AddComma("simplecreator", "simplecr", "【新型創作人】", docroot);

            AddComma("simpledesigner", "simpleds", "【設計人】", docroot);

            AddComma("simplesubmitter", "simplesub", "【意見提交人】", docroot);
            //****************************以下為完整版

            AddComma("applicant", "ap", "【申請人】", docroot);

            AddComma("authorized", "au", "【授權人】", docroot);

            AddComma("toauthorized", "toau", "【被授權人】", docroot);

            AddComma("otoauthorized", "otoau", "【原被授權人】", docroot);

            AddComma("atoauthorized", "atoau", "【再被授權人】", docroot);

            AddComma("trustee", "tr", "【受託人】", docroot);

            AddComma("appointor", "appo", "【委託人】", docroot);

            AddComma("opposer", "op", "【異議人】", docroot);

            AddComma("raters", "ra", "【申請評定人】", docroot);

            AddComma("canceler", "ca", "【申請廢止人】", docroot);

            AddComma("changeapplicant", "chap", "【申請變更人】", docroot);

            AddComma("originalapplicant", "orap", "【原申請人】", docroot);

            AddComma("assignee", "as", "【受讓人】", docroot);

            AddComma("assignor", "ass", "【讓與人】", docroot);

            AddComma("inheritor", "inh", "【繼承人】", docroot);

            AddComma("ancestor", "an", "【被繼承人】", docroot);

            AddComma("pledgee", "ple", "【質權人】", docroot);

            AddComma("pledgor", "pledo", "【出質人】", docroot);

            AddComma("inventor", "in", "【發明人】", docroot);

            AddComma("creator", "cr", "【新型創作人】", docroot);

            AddComma("designer", "ds", "【設計人】", docroot);

            AddComma("toopposer", "toop", "【被異議人】", docroot);

            AddComma("registrant", "re", "【註冊人】", docroot);

            AddComma("submitter", "sub", "【意見提交人】", docroot);
        }

        /// <summary>
        /// For every LongNa element whose ShortNa-country child reads "TW中華民國", puts "," in front
        /// of the ShortNa-tw-name text when it has no comma or has a space. Example: "abc" becomes
        /// ",abc".
        /// </summary>
        private void AddComma(string LongNa, string ShortNa, string PPLTag, XmlNode docroot)
        {
            try
            {
                // The "//" query searches the whole document, not only below docroot.
                if (docroot.SelectNodes("//" + LongNa).Count > 0)
                {
                    foreach (XmlNode node in docroot.SelectNodes("//" + LongNa))
                    {
                        // A person element without the country child makes this throw, and the
                        // catch below reports it as a fill error.
                        if (node.SelectSingleNode("./" + ShortNa + "-country").InnerText == "TW中華民國")
                        {
                            string TWName = node.SelectSingleNode(ShortNa + "-tw-name").InnerText;

                            if (TWName.IndexOf(',') == -1 || TWName.IndexOf(' ') > -1)
                            {
                                TWName = "," + TWName;
                                node.SelectSingleNode(ShortNa + "-tw-name").InnerText = TWName;
                                _logger.Info(String.Format("中文姓名補(,)：{0}", TWName));
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                _logger.Error(String.Format("TWName填補逗號時出現錯誤：{0}", e.StackTrace));
                // The new exception's message carries the stack trace text, not the original
                // message.
                throw new Exception(String.Format("填補xml資料時發生錯誤(TWName)：{0}", e.StackTrace));
            }
        }
        #endregion
        #region v2.8.22_需求單27085
        /// <summary>
        /// 處理說明書/圖式的驗證邏輯
        /// </summary>
        /// <param name="key"></param>
        /// <param name="docroot"></param>
        /// <param name="strxml"></param>
        /// <returns></returns>
        private string validDesignSpec(string key, XmlNode docroot, string strxml)
        {

            // The key is that of the first lexical entry. The four design keys add a specName
            // element as the first child of the matching section, and the opening tag must match
            // exactly.
            if (key.Equals("設計說明書"))
            {
                strxml = strxml.Replace("<design-specification-description>", "<design-specification-description><specName>設計</specName>");
            }
            if (key.Equals("設計圖式"))
            {
                strxml = strxml.Replace("<design-specification-drawings>", "<design-specification-drawings><specName>設計</specName>");
            }
            if (key.Equals("衍生設計說明書"))
            {
                strxml = strxml.Replace("<design-specification-description>", "<design-specification-description><specName>衍生設計</specName>");
            }
            if (key.Equals("衍生設計圖式"))
            {
                strxml = strxml.Replace("<design-specification-drawings>", "<design-specification-drawings><specName>衍生設計</specName>");
            }

            return strxml;
        }
        #endregion
        /// <summary>
        /// 驗證字串範圍
        /// </summary>
        /// <param name="strxml">目前已轉換完成的XML字串</param>
        /// <param name="ErrorPos">XML轉換出現錯誤的位置</param>
        private string validXMLWords(string strxml, string ErrorPos)
        {
            string str = "";
            int vXMLpos = 0;
            int vErrorpos = 0;

            // Returns "" when neither noncharacter reference is present and no error text was
            // given. Otherwise it builds a rough HTML view of the XML, marks the spot, writes it
            // beside the HTML as _TTC.htm and opens it.
            if (strxml.IndexOf("&#xFFFF;") > -1)
            {
                str = "&#xFFFF;";
            }
            else if (strxml.IndexOf("&#xFFFE;") > -1)
            {
                str = "&#xFFFE;";
            }
            else if (ErrorPos == null)
                return "";
            else
            {
                // The position is the text after "位置" or "possition" up to the last character.
                // Example: "位置 120." gives " 120", trimmed to 120.
                if (ErrorPos.IndexOf("位置") > -1)
                {
                    vErrorpos = ErrorPos.Length - (ErrorPos.IndexOf("位置") + 2) - 1;
                    ErrorPos = ErrorPos.Substring(ErrorPos.IndexOf("位置") + 2, vErrorpos);
                    ErrorPos = ErrorPos.Trim();
                    vXMLpos = Convert.ToInt32(ErrorPos);
                }
                else if (ErrorPos.IndexOf("possition") > -1)
                {
                    vErrorpos = ErrorPos.Length - (ErrorPos.IndexOf("possition") + 9) - 1;
                    ErrorPos = ErrorPos.Substring(ErrorPos.IndexOf("possition") + 9, vErrorpos);
                    ErrorPos = ErrorPos.Trim();
                    vXMLpos = Convert.ToInt32(ErrorPos);
                }
            }

            //當符合XML[orgName]中文時改成【】
            strxml = strxml.Replace("\">", "】");

            //處理XML缺少起始"<p>"標籤問題
            strxml = strxml.Replace("orgName=\"", "<p>【");
            // Each orgName or general attribute opens a paragraph with a 【 label, so the view
            // shows every field label.
            strxml = strxml.Replace("general=\"", "<p>【");
            // Every closing tag gets a paragraph end first; the lines below drop it again inside
            // tables.
            strxml = strxml.Replace("</", "</p></");
            strxml = strxml.Replace("</p></td>", "</td>");
            strxml = strxml.Replace("</p></tr>", "</tr>");
            strxml = strxml.Replace("</p></table>", "</table>");

            //檢查符號是否有合法
            string strNew = "";

            // With a noncharacter present, every occurrence is replaced by the red notice and
            // ER10050007 is thrown.
            if (str != "")
            {
                strxml = strxml.Replace(str, "<font color=\"Red\"  size=\"10\">含有無法識別字元，請刪除</font>");
                strNew = htmlpath.Substring(0, htmlpath.ToLower().LastIndexOf(".htm")) + "_TTC.htm";
                System.IO.File.WriteAllText(strNew, strxml, System.Text.Encoding.UTF8);
                Process.Start("xdg-open", "\"" + strNew + "\"");
                throw new MyException("ER10050007");
            }

            // Otherwise the notice is inserted at the parsed position and the code is returned for
            // the caller to throw.
            strxml = strxml.Insert(vXMLpos, "\\><font color=\"Red\"  size=\"10\">含有無法識別字元，請刪除</font>");
            strNew = htmlpath.Substring(0, htmlpath.ToLower().LastIndexOf(".htm")) + "_TTC.htm";
            System.IO.File.WriteAllText(strNew, strxml, System.Text.Encoding.UTF8);
            Process.Start("xdg-open", "\"" + strNew + "\"");

            return "ER10050007";
        }

        #region 提供專利申請案審查參考資訊申請書案由調整
        /// <summary>
        /// Acts only when the first case-code reads 21500. The third-party opinion form gets 21508
        /// for 公開 with 發明, 21506 for 保密 with 發明 and 21500 otherwise; any other form with that code
        /// is stopped.
        /// </summary>
        string CheckThirdOpinionCaseCode(XmlNode docroot, string strxml)
        {
            string target = strxml;
            if (docroot.SelectSingleNode("//case-code") != null && docroot.SelectSingleNode("//case-code").InnerText.Equals("21500")
                    && docroot.Name.Equals("patent-simple-A-third-party-opinion"))
            {
                string str_secretType = "";
                string str_TypeOfPatent = "";
                if (docroot.SelectNodes("//submitter-secret-public-item").Count > 0)
                {
                    str_secretType = docroot.SelectSingleNode("//submitter-secret-public-item").InnerText;
                }
                if (docroot.SelectNodes("//type-of-patent").Count > 0)
                {
                    str_TypeOfPatent = docroot.SelectSingleNode("//type-of-patent").InnerText;
                }

                if (str_secretType.Equals("公開") && str_TypeOfPatent.Equals("發明")) caseCode = "21508";
                else if (str_secretType.Equals("保密") && str_TypeOfPatent.Equals("發明")) caseCode = "21506";
                else caseCode = "21500";

                // Only the exact element text is replaced in the string.
                target = target.Replace("<case-code orgName=\"案由\">21500</case-code>", "<case-code orgName=\"案由\">" + caseCode + "</case-code>");
            }
            else if (docroot.SelectSingleNode("//case-code") != null && docroot.SelectSingleNode("//case-code").InnerText.Equals("21500")
                && !docroot.Name.Equals("patent-simple-A-third-party-opinion"))
            {
                // Every other form that carries 21500 is refused.
                throw new MainForm.MyException("【提供專利申請案審查參考資訊申請書】已停用，請改用【發明專利申請案第三方意見書】進行轉檔、送件。");
            }
            return target;

        }
        #endregion

        /// <summary>
        /// Works on InnerXml, where line breaks are escaped text. Each pass of the first loop
        /// removes one marker from the front, and each pass of the second loop removes one from the
        /// back.
        /// </summary>
        private string TrimSpecialChar(string TagValue)
        {
            string WorkstrA = TagValue;
            //去掉開頭的換行tag
            for (int i = 0; i < WorkstrA.Length; i++)
            {
                // Leading whitespace and line-break markers are removed, in both the "&lt;br/&gt;"
                // and "&lt;br/ &gt;" spellings. "&lt;br/&gt; abc &lt;br/&gt;" becomes "abc".
                WorkstrA = WorkstrA.Trim();
                if (WorkstrA.IndexOf("&lt;br/&gt;") == 0)
                {
                    WorkstrA = WorkstrA.Substring("&lt;br/&gt;".Length, WorkstrA.Length - "&lt;br/&gt;".Length);
                }
                else
                {
                    if (WorkstrA.IndexOf("&lt;br/ &gt;") != 0)
                    {
                        //都不存在後即離開此迴圈
                        break;
                    }
                    WorkstrA = WorkstrA.Substring("&lt;br/ &gt;".Length, WorkstrA.Length - "&lt;br/ &gt;".Length);
                }
            }
            //去掉結尾的換行tag
            for (int i = 0; i < WorkstrA.Length; i++)
            {
                WorkstrA = WorkstrA.Trim();
                // Example: "abc &lt;br/&gt;" becomes "abc". A marker found only in the middle
                // leaves the text unchanged.
                if (WorkstrA.LastIndexOf("&lt;br/&gt;") > -1 || WorkstrA.LastIndexOf("&lt;br/ &gt;") > -1)
                {
                    if (WorkstrA.LastIndexOf("&lt;br/&gt;") == (WorkstrA.Length - "&lt;br/&gt;".Length))
                    {
                        WorkstrA = WorkstrA.Substring(0, WorkstrA.Length - "&lt;br/&gt;".Length);
                    }
                    else
                    {
                        if (WorkstrA.LastIndexOf("&lt;br/ &gt;") != (WorkstrA.Length - "&lt;br/ &gt;".Length))
                        {
                            //都不存在後即離開此迴圈
                            break;
                        }
                        WorkstrA = WorkstrA.Substring(0, WorkstrA.Length - "&lt;br/ &gt;".Length);
                    }
                }
            }
            TagValue = WorkstrA;
            return TagValue;
        }

        /// <summary>
        /// Returns the user-facing consistency errors as one string, empty when there are none. It
        /// checks whether produceXML placed every lexical entry, whether claims are numbered in
        /// order, and whether each drawings field holds at most one image.
        /// </summary>
        public string PostProcess(string strxml)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Reset();
            stopWatch.Start();
            _logger.Info(String.Format("------ 開始執行 ---> {0} ", "PostProcess"));
            string consistencyErrorTxt = string.Empty;
            // travelCount stops at the first entry the template walk could not place. Example: 5
            // entries with travelCount 3 report the key of entry 3.
            if (lexicalList.Count != travelCount)
            {
                Hashtable dictionary = (Hashtable)lexicalList[travelCount];
                string key = (string)dictionary["key"];
                string value = (string)dictionary["value"];
                consistencyErrorTxt += "填寫格式錯誤導致「" + key + " 」項目無法正確剖析，請參考填表需知!";
            }

            XmlDocument docroot = new XmlDocument();
            docroot.LoadXml(strxml);
            XmlNode Root = docroot.DocumentElement;

            #region 請求項的順序驗證
            if (Root.Name.IndexOf("claims", 0) > -1)
            {
                XmlNodeList claimList;

                // Uses claim elements when present and claim01 otherwise.
                if (Root.SelectNodes("//claim").Count > 0)
                {
                    claimList = Root.SelectNodes("//claim");
                }
                else
                {
                    claimList = Root.SelectNodes("//claim01");
                }
                // Claim i must have an orgName ending in 第i項 or 請求項i. Example: 第1項 then 第3項 fails
                // at the second claim.
                for (int i = 0; i < claimList.Count; i++)
                {
                    XmlNode currentNode = claimList[i];
                    string orgName = currentNode.Attributes["orgName"].InnerText;

                    string orderPattern1 = "第" + (i + 1).ToString() + "項";
                    string orderPattern2 = "請求項" + (i + 1).ToString();
                    if ((orgName.Length < orderPattern1.Length || !orgName.Substring(orgName.Length - orderPattern1.Length).Equals(orderPattern1)) &&
                        (orgName.Length < orderPattern2.Length || !orgName.Substring(orgName.Length - orderPattern2.Length).Equals(orderPattern2)))
                    {
                        consistencyErrorTxt += "「請求項」欄位應從「第1項」或是「請求項1」開始依序編號，並且不能重覆。例：【第1項】【第2項】【第3項】或是【請求項1】【請求項2】【請求項3】";
                        break;
                    }
                }
            }
            #endregion

            #region 圖檔需求單30645
            #region 單筆
            string basepath = AppDomain.CurrentDomain.BaseDirectory;
            XmlDocument xml = new XmlDocument();
            xml.Load(basepath + @"\html2xml-mapping\mapping.xml");
            XmlElement docElement = xml.DocumentElement;
            string fName = xmlpath.Substring(xmlpath.LastIndexOf(@"\") + 1);
            string xpathstr = "//form[@name='商標申請書']/file[text()='" + fName + "']";
            #endregion
            #region 圖式每欄位僅允許一張圖片
            // Applies only to the three drawings forms, compared without regard to case.
            if (Root.Name.Equals("invention-specification-drawings", StringComparison.CurrentCultureIgnoreCase)
                || Root.Name.Equals("design-specification-drawings", StringComparison.CurrentCultureIgnoreCase)
                || Root.Name.Equals("utility-model-specification-drawings", StringComparison.CurrentCultureIgnoreCase))
            {
                XmlNodeList imgList = Root.SelectNodes("//img");
                string strOrg = string.Empty;
                for (int i = 0; i < imgList.Count; i++)
                {
                    XmlNode currentNode = imgList[i];
                    XmlNode currentNode_Parent = currentNode.ParentNode;
                    string orgName = currentNode_Parent.Attributes["orgName"].InnerText;

                    // A parent with more than one img child gets one message. strOrg stops repeats
                    // for imgs of the same parent that follow each other.
                    if (currentNode_Parent.SelectNodes("img").Count > 1)
                    {
                        if (!strOrg.Equals(orgName))
                        {
                            consistencyErrorTxt += "【" + orgName + "】僅允許插入一張圖片。";
                        }
                        strOrg = orgName;

                    }
                }

            }
            #endregion
            #endregion
            stopWatch.Stop();
            _logger.Info(String.Format("------ 結束執行 ---> {0} 時間：{1} 秒\n", "PostProcess", stopWatch.Elapsed.TotalSeconds.ToString()));
            return consistencyErrorTxt;
        }

        /// <summary>
        /// 依關鍵字清單遞迴產生XML節點
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="element"></param>
        /// <param name="lexicals"></param>
        /// <param name="index"></param>
        /// <param name="node"></param>
        /// <param name="Linkpdf"></param>
        private void produceXML(XmlDocument doc, ref XmlNode element, ArrayList lexicals, int index, XmlNode node, ArrayList Linkpdf)
        {
            // All entries used: the recursion ends.
            if (index >= lexicals.Count)
                return;
            Hashtable dictionary = (Hashtable)lexicals[index];
            string key = (string)dictionary["key"];
            string orgValue = (string)dictionary["orgValue"];
            XmlNode finderNode;

            // Looks for a template child named by the key. If found, the entry is placed;
            // otherwise the walk climbs one level in both trees and tries again.
            finderNode = node.SelectSingleNode(key);

            if (finderNode != null)
            {
                index++;
                // Recorded for PostProcess, so it ends as the count of entries placed before the
                // walk stopped.
                travelCount = index;

                string name = (finderNode.Attributes["name"] == null ? "" : finderNode.Attributes["name"].Value);
                string sequence = (finderNode.Attributes["sequence"] == null ? "" : finderNode.Attributes["sequence"].Value);
                // The output element is named by the template node's name attribute.
                XmlNode elementInstance = doc.CreateNode("element", name, "");
                string value = (string)dictionary["value"];

                //轉xml前最後要比對UNIcode是否正確
                value = CheckUniCodeWords(value);

                //字母前後的空白加強
                value = filterString(value);

                XmlNode orgNameAttribute = doc.CreateNode(XmlNodeType.Attribute, "orgName", "");
                // Whitespace characters trimmed from Linkpdf entries before comparing them with
                // the value.
                char[] space = { ' ', '\u1680', '\u180E', '\u2000',
                        '\u2001', '\u2002', '\u2003', '\u2004', '\u2005', '\u2006', '\u2007',
                        '\u2008', '\u2009', '\u200A', '\u202F', '\u205F', '\u3000',
                        '\u2028', '\u2029', '\u0009', '\u000A', '\u000B', '\u000C', '\u000D',
                        '\u0085', '\u00A0', '\u200B', '\uFEFF' };
                #region 附件連結

                // Linkpdf alternates a file name and a quoted name. When the value equals entry i,
                // entry i+1's first quoted part and entry i's extension form an href added to
                // orgValue. Example: "a.pdf" then 'x"b"' add " href=b.pdf"; with several dots the
                // last part is the extension.
                if (Linkpdf != null)
                {
                    for (int i = 0; i < Linkpdf.Count; i++)
                    {
                        if (value == Linkpdf[i].ToString().Trim(space))
                        {
                            string pattern = "";
                            string[] fName;
                            string[] cpyFName;
                            bool DoubleDot = false;
                            cpyFName = Linkpdf[i].ToString().Split('.');
                            if (cpyFName.Length > 2)
                            {
                                DoubleDot = true;
                            }
                            fName = Linkpdf[i + 1].ToString().Split('\"');
                            if (!DoubleDot)
                            {
                                pattern = String.Format("href={0}.{1}", fName[1].ToString(), cpyFName[1]);
                            }
                            else
                            {
                                pattern = String.Format("href={0}.{1}", fName[1].ToString(), cpyFName[cpyFName.Length - 1]);
                            }
                            orgValue = orgValue + " " + pattern;
                        }
                    }
                }
                #endregion

                // orgName keeps the user's marker text, plus any link.
                orgNameAttribute.Value = orgValue;
                elementInstance.Attributes.SetNamedItem(orgNameAttribute);
                elementInstance.InnerText = value;

                // A case-code field written by the user fixes the code.
                if (elementInstance.Name == "case-code")
                {
                    CaseifCode = true;
                }

                // For 南韓, a user-entered ip-type is kept only if no pdoc-number came before it,
                // because pdoc-number adds its own ip-type below.
                if (elementInstance.Name == "ip-type")
                {
                    if (element.SelectSingleNode("pcountry").InnerText.Equals("KR南韓"))
                    {
                        if (!(element.InnerXml.IndexOf("pdoc-number") > -1))
                        {
                            element.AppendChild(elementInstance);
                        }
                    }
                    else
                    {
                        element.AppendChild(elementInstance);
                    }
                }
                else
                {
                    element.AppendChild(elementInstance);
                }

                #region 加入南韓專利類別
                // A pdoc-number starting with 10 gives 發明 and one starting with 20 gives 新型; other
                // prefixes add nothing.
                if (elementInstance.Name.Equals("pdoc-number") && element.SelectSingleNode("pcountry").InnerText.Equals("KR南韓"))
                {
                    string tagname = "ip-type";
                    elementInstance = doc.CreateNode("element", tagname, "");

                    if (element.SelectSingleNode("pdoc-number").InnerText.StartsWith("10")
                    || element.SelectSingleNode("pdoc-number").InnerText.StartsWith("20"))
                    {
                        if (element.SelectSingleNode("pdoc-number").InnerText.StartsWith("10"))
                        {
                            value = "發明";
                        }
                        else if (element.SelectSingleNode("pdoc-number").InnerText.StartsWith("20"))
                        {
                            value = "新型";
                        }
                        elementInstance.InnerText = value;
                        orgNameAttribute = doc.CreateNode(XmlNodeType.Attribute, "orgName", "");
                        orgNameAttribute.Value = "專利類別";
                        elementInstance.Attributes.SetNamedItem(orgNameAttribute);
                        element.AppendChild(elementInstance);
                    }
                }


                #endregion

                #region 加入case-code

                //判斷如果沒有確定案由的時候，補正文件申請書再繼續加入案由
                if (node.Name.Equals("附送書件") && !CaseifCode && node.ParentNode.Name.Equals("專利補正文件申請書"))
                {
                    // Inside the attachments of the patent supplement form, the first matching
                    // attachment fixes the code: application-form 24000, specification parts
                    // 24002, power of attorney 24036, bio documents 24046, priority documents
                    // 24048 and novelty 24054.
                    if (!CaseifCode && elementInstance.Name.Equals("application-form"))
                    {
                        caseCode = "24000";
                        CaseifCode = true;
                    }
                    else
                    {
                        if (!CaseifCode && (elementInstance.Name.Equals("abstract01") || elementInstance.Name.Equals("description01")
                            || elementInstance.Name.Equals("abstract01") || elementInstance.Name.Equals("drawing01")
                            || elementInstance.Name.Equals("abstract02") || elementInstance.Name.Equals("description02")
                            || elementInstance.Name.Equals("claims02") || elementInstance.Name.Equals("drawing02")
                            || elementInstance.Name.Equals("description02") || elementInstance.Name.Equals("description03")
                            || elementInstance.Name.Equals("drawing03")))
                        {
                            caseCode = "24002";
                            CaseifCode = true;
                        }
                        else if (elementInstance.Name.Equals("power-of-attorney") && !CaseifCode)
                        {
                            caseCode = "24036";
                            CaseifCode = true;
                        }
                        else if (!CaseifCode && (elementInstance.Name.Equals("domestic-bio-doc") || elementInstance.Name.Equals("international-bio-doc")))
                        {
                            caseCode = "24046";
                            CaseifCode = true;
                        }
                        else if (!CaseifCode && (elementInstance.Name.Equals("domestic-specification") || elementInstance.Name.Equals("international-priority1")
                            || elementInstance.Name.Equals("international-specification")))
                        {
                            caseCode = "24048";
                            CaseifCode = true;
                        }
                        else if (!CaseifCode && elementInstance.Name.Equals("lack-of-novelty-0"))
                        {
                            caseCode = "24054";
                            CaseifCode = true;
                        }
                        else if (elementInstance.Name.Equals("contact") || elementInstance.Name.IndexOf("without-line", 0) > -1
                             || elementInstance.Name.IndexOf("with-line", 0) > -1 || elementInstance.Name.IndexOf("drawing-complete", 0) > -1
                            || elementInstance.Name.Equals("spec-frontpage") || elementInstance.Name.Equals("reexam-reason")
                            || elementInstance.Name.Equals("spec-frontpage") || elementInstance.Name.Equals("reexam-reason")
                            || elementInstance.Name.Equals("spec-frontpage") || elementInstance.Name.Equals("reexam-reason")
                            || elementInstance.Name.Equals("allegation-document") || elementInstance.Name.Equals("amendment-application-form")
                            || elementInstance.Name.Equals("mistranslation-application-form") || elementInstance.Name.Equals("foreign-specification")
                            || elementInstance.Name.Equals("simplified-specification") || elementInstance.Name.Equals("international-priority")
                            || elementInstance.Name.Equals("domestic-security") || elementInstance.Name.Equals("easily-obtained-doc")
                            || elementInstance.Name.Equals("viability-statement") || elementInstance.Name.Equals("practice-doc")
                            || elementInstance.Name.Equals("assignment-certificate") || elementInstance.Name.Equals("absorb-company")
                            || elementInstance.Name.Equals("other-consent") || elementInstance.Name.Equals("death-certificate")
                            || elementInstance.Name.Equals("inheritance-table") || elementInstance.Name.Equals("census-register")
                            || elementInstance.Name.Equals("inheritance-certificate") || elementInstance.Name.Equals("renounce-inheritance-certificate")
                            || elementInstance.Name.Equals("will-notarization") || elementInstance.Name.Equals("apart-agreement-and-seal-certificate")
                            || elementInstance.Name.Equals("signs-jointly-book") || elementInstance.Name.Equals("spec-source-file")
                            || elementInstance.Name.Equals("cl-other-document"))
                        {
                            // These names leave the code open, so a later attachment can still
                            // decide it.
                            if (!CaseifCode)
                            {
                                CaseifCode = false;
                            }
                        }
                    }
                }
                #endregion

                #region 依關鍵字調整空白
                //若有英文欄位，則要清除多餘的空格。
                if (key.IndexOf("英文") > -1 || key.Contains("商標或標章名稱") || key.Contains("商標名稱") || key.Contains("標章名稱"))
                {
                    // English and trademark names have runs of spaces collapsed and ends trimmed.
                    // Example: "Fast   Pump" gives "Fast Pump". elementInstance is already in the
                    // tree, so setting its text updates the output.
                    string[] tmptxtArr = value.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                    value = string.Empty;
                    for (int i = 0; i < tmptxtArr.Length; i++)
                    {
                        if (!tmptxtArr[i].Trim().Equals(""))
                        {
                            if (i.Equals(tmptxtArr.Length - 1))
                                value = string.Format("{0}{1}", value, tmptxtArr[i].Trim());
                            else
                                value = string.Format("{0}{1} ", value, tmptxtArr[i].Trim());
                        }
                    }
                    elementInstance.InnerText = value;
                }

                //「中文發明名稱」、「中文新型名稱」、「中文設計名稱」、「中文專利名稱」開頭及結尾不允許空白
                if (key.Equals("中文發明名稱") || key.Equals("中文新型名稱") || key.Equals("中文設計名稱") || key.Equals("中文專利名稱"))
                {
                    value = value.Replace(" ", "　");
                    string[] tmptxtArr = value.Split(new string[] { "　" }, StringSplitOptions.RemoveEmptyEntries);
                    value = string.Empty;
                    for (int i = 0; i < tmptxtArr.Length; i++)
                    {
                        if (!tmptxtArr[i].Trim().Equals(""))
                        {
                            if(i == tmptxtArr.Length - 1)
                                value = string.Format("{0}{1}", value, tmptxtArr[i].Trim());
                            else
                                value = string.Format("{0}{1}　", value, tmptxtArr[i].Trim());
                        }
                    }
                    elementInstance.InnerText = value;
                }
                //將所有空格去掉
                if (key.Equals("商品服務名稱"))
                {
                    string[] tmptxtArr = value.Split(new string[] { "　", "   ", " " }, StringSplitOptions.RemoveEmptyEntries);
                    value = string.Empty;
                    for (int i = 0; i < tmptxtArr.Length; i++)
                    {
                        if (!tmptxtArr[i].Trim().Equals(""))
                        {
                            value += tmptxtArr[i].Trim();
                        }
                    }
                    elementInstance.InnerText = value;
                }
                #endregion

                #region v1.17_需求單25211 依欄位判斷案由
                // Patent corrections use 16000 for 發明 or 新型 and 16002 otherwise.
                if (finderNode.Name == "專利類別" && !CaseifCode && node.Name.Equals("專利更正申請書"))
                {
                    if (elementInstance.InnerText == "發明" || elementInstance.InnerText == "新型")
                    {
                        caseCode = "16000";
                        CaseifCode = true;
                    }
                    else
                    {
                        caseCode = "16002";
                        CaseifCode = true;
                    }
                }
                // On priority certificate forms, the first field answered 是 decides the code: 申請紙本
                // gives 22304, 申請存取碼 gives 22322 and any other field 22324.
                if (elementInstance.InnerText == "是" && !CaseifCode && node.Name.Equals("優先權證明文件申請書"))
                {
                    if (finderNode.Name == "申請紙本")
                    {
                        caseCode = "22304";
                        CaseifCode = true;
                    }
                    else if (finderNode.Name == "申請存取碼")
                    {
                        caseCode = "22322";
                        CaseifCode = true;
                    }
                    else
                    {
                        caseCode = "22324";
                        CaseifCode = true;
                    }
                }

                // On change forms, the first change item whose value is neither NA nor 後補 fixes
                // the code.
                if (node.Name == "變更事項" && !CaseifCode && node.ParentNode.Name.Equals("專利申請案變更事項申請書"))
                {
                    if (elementInstance.Name == "change-name")
                    {
                        if (elementInstance.InnerText != "NA" && elementInstance.InnerText != "後補")
                        {
                            caseCode = "20000";
                            CaseifCode = true;
                        }
                    }
                    else if (elementInstance.Name == "change-address")
                    {
                        if (elementInstance.InnerText != "NA" && elementInstance.InnerText != "後補")
                        {
                            caseCode = "20002";
                            CaseifCode = true;
                        }
                    }

                    else if (elementInstance.Name == "change-agent")
                    {
                        if (elementInstance.InnerText != "NA" && elementInstance.InnerText != "後補")
                        {
                            caseCode = "20006";
                            CaseifCode = true;
                        }
                    }
                    else if (elementInstance.Name == "change-representative")
                    {
                        if (elementInstance.InnerText != "NA" && elementInstance.InnerText != "後補")
                        {

                            caseCode = "20008";
                            CaseifCode = true;
                        }
                    }
                    else if (elementInstance.Name == "change-invention-name")
                    {
                        if (elementInstance.InnerText != "NA" && elementInstance.InnerText != "後補")
                        {
                            caseCode = "20010";
                            CaseifCode = true;
                        }
                    }
                    else if (elementInstance.Name == "change-correspondence")
                    {
                        if (elementInstance.InnerText != "NA" && elementInstance.InnerText != "後補")
                        {
                            caseCode = "23006";
                            CaseifCode = true;
                        }
                    }
                    else if
                        (elementInstance.Name == "change-sign"
                        || elementInstance.Name == "change-nationality"
                        || elementInstance.Name == "change-inventor"
                        || elementInstance.Name == "change-inventor-name"
                        || elementInstance.Name == "change-inventor-nationality"
                        || elementInstance.Name == "change-other"
                        )
                    {
                        // These items leave the code open for a later item.
                        CaseifCode = false;
                    }
                }
                // On conversion forms, 是 gives 11092 and otherwise the form's own code. CaseifCode
                // is not set, so HTML2XML's switch still reads caseCode.
                if (finderNode.Name.Equals("分割同時改請"))
                {
                    #region 案由
                    if (node.Name.Equals("發明專利改請新型專利申請書"))
                    {
                        if (elementInstance.InnerText == "是")
                        {
                            caseCode = "11092";
                        }
                        else
                        {
                            caseCode = "11002";
                        }
                    }
                    else if (node.Name.Equals("發明專利改請設計專利申請書"))
                    {
                        if (elementInstance.InnerText == "是")
                        {
                            caseCode = "11092";
                        }
                        else
                        {
                            caseCode = "11003";
                        }
                    }
                    else if (node.Name.Equals("新型專利改請發明專利申請書"))
                    {
                        if (elementInstance.InnerText == "是")
                        {
                            caseCode = "11092";
                        }
                        else
                        {
                            caseCode = "11000";
                        }
                    }
                    else if (node.Name.Equals("新型專利改請設計專利申請書"))
                    {
                        if (elementInstance.InnerText == "是")
                        {
                            caseCode = "11092";
                        }
                        else
                        {
                            caseCode = "11003";
                        }
                    }
                    else if (node.Name.Equals("衍生設計專利改請設計專利申請書"))
                    {
                        if (elementInstance.InnerText == "是")
                        {
                            caseCode = "11092";
                        }
                        else
                        {
                            caseCode = "11003";
                        }
                    }
                    else if (node.Name.Equals("設計專利改請新型專利申請書"))
                    {
                        if (elementInstance.InnerText == "是")
                        {
                            caseCode = "11092";
                        }
                        else
                        {
                            caseCode = "11002";
                        }
                    }
                    else if (node.Name.Equals("設計專利改請衍生設計專利申請書"))
                    {
                        if (elementInstance.InnerText == "是")
                        {
                            caseCode = "11092";
                        }
                        else
                        {
                            caseCode = "11007";
                        }
                    }
                    #endregion
                }

                if (node.Name.Equals("專簡A") && elementInstance.Name.Equals("secret-public-item"))
                {

                    Console.WriteLine(elementInstance.OuterXml);

                }

                // If the template node has children, the new output element becomes the parent for
                // the following entries; otherwise the next entry is looked for among the
                // siblings. Recursion depth grows by one for each entry placed.
                if (finderNode.HasChildNodes)
                {
                    produceXML(doc, ref elementInstance, lexicals, index, finderNode, Linkpdf);
                }
                else
                {
                    produceXML(doc, ref element, lexicals, index, node, Linkpdf);
                }
                #endregion

            }
            else
            {
                // Not found: both trees move up one level. Once the template document itself has
                // been tried the walk ends, and any remaining entries stay unplaced.
                if (node.ParentNode != null)
                {
                    XmlNode ancestorNode = element.ParentNode;
                    produceXML(doc, ref ancestorNode, lexicals, index, node.ParentNode, Linkpdf);
                }
            }
        }
        /// <summary>
        /// 回傳資料有錯誤的資料
        /// </summary>
        public string[] PreValid(string sFormName)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Reset();
            stopWatch.Start();
            _logger.Info(String.Format("------ 開始執行 ---> {0} ", "PreValid"));
            ArrayList temp = new ArrayList();
            string targetNum = "0";
            // Once a description or abstract entry is seen, every later entry is checked as
            // description text.
            bool inDescription = false;//如果前面的段落已經判斷為文字說明書了，那麼後面開始判斷是專利範圍

            bool inClaims = false;
            try
            {
                foreach (Hashtable dictionary in this.lexicalList)
                {
                    // The short-form entries and their 案由 entries are skipped.
                    if ((string)dictionary["key"] != "專簡A" && (string)dictionary["key"] != "專簡B" &&
                   (string)dictionary["key"] != "商簡A" && (string)dictionary["key"] != "商簡B")
                    {
                        string str = (string)dictionary["value"];
                        if ((dictionary["key"].ToString().IndexOf("說明書") > -1 ||
                            inDescription ||
                            dictionary["key"].ToString().IndexOf("摘要") > -1) &&
                           (sFormName.IndexOf("DESCRIPTION") > -1 || sFormName.IndexOf("說明書") > -1))
                        {
                            #region 文字說明或摘要部分檢測

                            inDescription = true;

                            // Walks every bracket pair in the value from left to right.
                            while (str.IndexOf(lchar) > -1 && str.IndexOf(rchar) > -1)
                            {
                                // A 】 before its 【 throws at once.
                                if (str.IndexOf(rchar) <= str.IndexOf(lchar))
                                {
                                    _logger.Error(String.Format("欄位左右括號【】需成對存在。===> [{0}]", str));
                                    throw new MyException("欄位左右括號【】需成對存在。\n" + str);
                                }


                                string strKey = str.Substring(str.IndexOf(lchar), (str.IndexOf(rchar) - str.IndexOf(lchar)) + 1);

                                // Accepted labels are four digits, as in 【0001】, or ones that
                                // start with 表, 化, 數 or 圖.
                                Match m = Regex.Match(strKey, @"【\d{4}】|【[表|化|數|圖][\w|\-]*】", RegexOptions.IgnoreCase);

                                // A label that does not match is added as an error, and checking
                                // goes on.
                                if (m.ToString().Equals(""))
                                {
                                    if (!m.Success)
                                    {
                                        temp.Add("不正確的段落編號：" + strKey);
                                    }
                                }
                                else
                                {
                                    string[] paraphCode = m.ToString().Split(new string[] { "【", "】" }, StringSplitOptions.RemoveEmptyEntries);

                                    //段落編號連號
                                    Match paraphMatch = Regex.Match(paraphCode[0].ToString(), @"\d{4}$", RegexOptions.IgnoreCase);
                                    // Four-digit numbers must rise by exactly one from 0000.
                                    // Example: 【0001】【0003】 returns at once with "0001 後面不應該接
                                    // 0003".
                                    if (paraphMatch.Success)
                                    {
                                        if (!m.Success || Int32.Parse(paraphCode[0].ToString()) - Int32.Parse(targetNum) != 1)
                                        {
                                            temp.Add("【段落編號】欄位應從【0001】開始依序編號，並且不能重覆。\n例：【0001】【0002】【0003】\n");
                                            temp.Add("錯誤\n");
                                            temp.Add(targetNum + " 後面不應該接 " + paraphCode[0].ToString() + "\n");
                                            return (string[])temp.ToArray(typeof(string));
                                        }
                                        targetNum = paraphCode[0].ToString();
                                    }
                                    else
                                    {
                                        if (!m.Success)
                                        {
                                            temp.Add("不正確的段落編號：" + strKey);
                                        }
                                    }
                                }
                                str = str.Substring(str.IndexOf(rchar) + 1);
                            }//------------------文字說明或摘要部分檢測
                            #endregion
                        }
                        else if ((dictionary["key"].ToString().IndexOf("申請專利範圍") > -1 ||
                                inClaims) &&
                                sFormName.IndexOf("說明書") > -1)
                        {
                            #region 專利範圍部分檢測
                            // In claims, labels may be 【第n項】, four digits, or start with 表, 化, 數
                            // or 圖; any other label is returned as it is.
                            inClaims = true;
                            while (str.IndexOf(lchar) > -1 && str.IndexOf(rchar) > -1)
                            {
                                string strKey = str.Substring(str.IndexOf(lchar), (str.IndexOf(rchar) - str.IndexOf(lchar)) + 1);

                                Match m = Regex.Match(strKey, @"【第\d+項】$|【\d{4}】|【[表|化|數|圖][\w|\-]*】", RegexOptions.IgnoreCase);

                                if (!m.Success)
                                {
                                    temp.Add(strKey);
                                }

                                str = str.Substring(str.IndexOf(rchar) + 1);
                            }//-------------專利範圍部分檢測
                            #endregion
                        }
                        else
                        {
                            #region 段落關鍵碼之標籤位置判定

                            // For other entries, every bracketed label left inside a value is
                            // reported.
                            while (str.IndexOf(lchar) > -1 && str.IndexOf(rchar) > -1)
                            {
                                string strKey = str.Substring(str.IndexOf(lchar), (str.IndexOf(rchar) - str.IndexOf(lchar)) + 1);

                                temp.Add(strKey);

                                str = str.Substring(str.IndexOf(rchar) + 1);
                            }
                            #endregion
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // MyException is also wrapped into a plain Exception, keeping its message.
                temp.Clear();
                _logger.Error(String.Format(" {0} \n ---- {1} \n", e.Message, e.StackTrace));
                throw new Exception(e.Message, e);
            }

            stopWatch.Stop();
            _logger.Info(String.Format("------ 結束執行 ---> {0} 時間：{1} 秒\n", "PreValid", stopWatch.Elapsed.TotalSeconds.ToString()));

            return (string[])temp.ToArray(typeof(string));
        }
        #region process special <font > tag.

        /// <summary>
        /// 將不合法的XML字元編碼
        /// </summary>
        /// <param name="raw"></param>
        /// <returns></returns>
        private string XmlAttributeEncode(string raw)
        {
            // HtmlEncode escapes angle brackets, ampersands and quotes first, and the loop then
            // escapes any remaining control and Latin-1 characters.
            string s = HttpUtility.HtmlEncode(raw);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                // Control characters and 0x80 to 0xFF are written as hex references, so tab
                // becomes "&#x9;". Characters above 0xFF pass through unchanged.
                if ((c >= 0x00 && c < 0x20) || (c > 0x7F && c <= 0xFF))
                {
                    sb.AppendFormat("&#x{0:x};", (byte)c);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// 根據XML架構重置順序
        /// </summary>
        /// <param name="strxml"></param>
        /// <returns></returns>
        private string SortXML(string strxml)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Reset();
            stopWatch.Start();
            _logger.Info(String.Format("------ 開始執行 ---> {0} ", "SortXML"));
            // Rebuilds the generated XML in template order. The new root takes the template root's
            // name attribute and copies the generated root's attributes.
            XmlDocument genDoc = new XmlDocument();
            XmlDocument sortDoc = new XmlDocument();
            genDoc.LoadXml(strxml);
            XmlNode ddRoot = xml.DocumentElement;
            XmlNode genRoot = genDoc.DocumentElement;
            string rootName = (ddRoot.Attributes["name"] == null ? "" : ddRoot.Attributes["name"].Value);
            XmlNode sortRoot = sortDoc.CreateElement(rootName);
            foreach (XmlAttribute attr in genRoot.Attributes)
            {
                XmlAttribute rootAttr = sortDoc.CreateAttribute(attr.Name);
                rootAttr.Value = attr.Value;
                sortRoot.Attributes.Append(rootAttr);
            }
            string ddPath = "//" + ddRoot.Name;
            string genPath = "//" + rootName;
            // Generated elements that the template does not describe are not copied.
            RegenXML(sortDoc, ddRoot, genRoot, ref sortRoot, ddPath, genPath, 0);

            //Resort Check_List
            if (sortRoot.SelectNodes("check-list").Count > 0)
            {
                XmlAttribute order;
                int i = 1;
                // Each check-list child whose text equals the i-th node of checkNodeList gets
                // list-seq i, starting at 1. checkNodeList must have been set by RegenXML.
                XmlNodeList checkList = sortRoot.SelectSingleNode("//check-list").ChildNodes;

                foreach (XmlNode node in this.checkNodeList)
                {
                    sortDoc.CreateElement(node.Name);
                    foreach (XmlNode n in checkList)
                    {
                        if (node.InnerText == n.InnerText)
                        {
                            order = sortDoc.CreateAttribute("list-seq");
                            order.Value = i.ToString();
                            n.Attributes.Append(order);
                        }
                    }
                    i++;
                }
            }

            stopWatch.Stop();
            _logger.Info(String.Format("------ 結束執行 ---> {0} 時間：{1} 秒\n", "SortXML", stopWatch.Elapsed.TotalSeconds.ToString()));
            // Returns only the sorted root; the first document is discarded.
            return sortRoot.OuterXml;
        }

        /// <summary>
        /// For each non-comment template child, finds all generated elements named by its name
        /// attribute, copies each with its attributes, and recurses with a positional path such as
        /// //root/a[position()=2].
        /// </summary>
        public void RegenXML(XmlDocument sortDoc, XmlNode ddNode, XmlNode genNode, ref XmlNode sortNode, string ddxpath, string genxpath, int index)
        {
            XmlNodeList ddChild = ddNode.ChildNodes;
            foreach (XmlNode node in ddChild)
            {
                if (node.NodeType != XmlNodeType.Comment)
                {
                    string name = (node.Attributes["name"] == null ? "" : node.Attributes["name"].Value);
                    string d_path = ddxpath + "/" + node.Name;
                    string g_path = genxpath + "/" + name;

                    // The path starts with "//", so it is evaluated from the document root.
                    XmlNodeList nodeList = genNode.SelectNodes(g_path);

                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        g_path = genxpath + "/" + name + "[position()=" + (i + 1).ToString() + "]";
                        XmlNode childNode = sortDoc.CreateElement(name);
                        XmlNode cNode = nodeList[i];
                        foreach (XmlAttribute attr in cNode.Attributes)
                        {
                            //check-list要排序的路徑
                            if (node.ParentNode.Name == "附送書件" || node.ParentNode.Name == "補送文件")
                            {
                                // The first copy of an element with attributes under 附送書件 or 補送文件
                                // captures the document's check-list children.
                                if (!once)
                                {
                                    checkNodeList = genNode.SelectSingleNode("//check-list").ChildNodes;
                                    once = true;
                                }
                            }
                            XmlAttribute childAttr = sortDoc.CreateAttribute(attr.Name);
                            childAttr.Value = attr.Value;
                            childNode.Attributes.Append(childAttr);
                        }

                        //處理帶標籤的項目
                        string InnerTxt = filterString(cNode.InnerXml);
                        // Text is copied only when the content holds no markup, or when the
                        // template node has no children; otherwise the recursion rebuilds the
                        // children.
                        if (InnerTxt.Equals(cNode.InnerText) || node.ChildNodes.Count == 0)
                            childNode.InnerXml = cNode.InnerXml;
                        sortNode.AppendChild(childNode);
                        // Children are rebuilt under the new copy, so the positional path keeps
                        // each instance separate.
                        RegenXML(sortDoc, node, genNode, ref childNode, d_path, g_path, i);
                    }
                }
            }
        }


        /// <summary>
        /// 置換【&lt;】 ==> 【<】，【&gt;】 ==> 【>】，但保留table格式的部份才能正常顯示。
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string filterSpecialWords(string str)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Reset();
            stopWatch.Start();
            _logger.Info(String.Format("------ 開始執行 ---> {0} ", "filterSpecialWords"));
            // 解決圖表轉換XML時不對稱表示,再轉換回去
            str = str.Replace("&lt;img", "<img").Replace("&gt;&lt;/img&gt;", "></img>");

            //解決重疊的css class問題
            str = str.Replace("&lt;u&gt;", "<u>").Replace("&lt;/u&gt;", "</u>");
            str = str.Replace("&lt;i&gt;", "<i>").Replace("&lt;/i&gt;", "</i>");
            str = str.Replace("&lt;b&gt;", "<b>").Replace("&lt;/b&gt;", "</b>");
            str = str.Replace("&lt;s&gt;", "<s>").Replace("&lt;/s&gt;", "</s>");
            str = str.Replace("&lt;sup&gt;", "<sup>").Replace("&lt;/sup&gt;", "</sup>");
            str = str.Replace("&lt;sub&gt;", "<sub>").Replace("&lt;/sub&gt;", "</sub>");

            // Doubled tags from nested format elements collapse to one pair. Example:
            // "<b><b>x</b></b>" gives "<b>x</b>".
            str = str.Replace("<u><u>", "<u>").Replace("</u></u>", "</u>");
            str = str.Replace("<i><i>", "<i>").Replace("</i></i>", "</i>");
            str = str.Replace("<b><b>", "<b>").Replace("</b></b>", "</b>");
            str = str.Replace("<s><s>", "<s>").Replace("</s></s>", "</s>");
            str = str.Replace("<sup><sup>", "<sup>").Replace("</sup></sup>", "</sup>");
            str = str.Replace("<sub><sub>", "<sub>").Replace("</sub></sub>", "</sub>");



            // Every remaining escaped angle bracket becomes markup here, break markers included.
            str = str.Replace("&lt;", "<").Replace("&gt;", ">");

            //刪除office頭標
            string tempPlString;
            int pos = 0;
            int pos2 = 0;
            pos = str.IndexOf(@"&lt;![if");
            if (pos > -1)
            {
                tempPlString = str.Substring(pos);
                pos2 = tempPlString.IndexOf("]&gt;");
                while (pos >= 0 && pos2 >= 0)
                {
                    tempPlString = tempPlString.Substring(0, pos2 + 5);
                    str = str.Replace(tempPlString, "");
                    pos = str.IndexOf(@"&lt;![if");
                    if (pos > -1)
                    {
                        tempPlString = str.Substring(pos);
                        pos2 = tempPlString.IndexOf("]&gt;");
                    }
                }
            }

            string pattern = @"&lt;(.|\n)*?&gt;";
            foreach (Match m in Regex.Matches(str, pattern))
            {
                if (Regex.IsMatch(m.Value, @"[table|th|tbody|tr|td|thead|span]"))
                {
                    str = str.Replace(m.Value, m.Value.Replace("&lt;", "<").Replace("&gt;", ">"));
                }
            }

            stopWatch.Stop();
            _logger.Info(String.Format("------ 結束執行 ---> {0} 時間：{1} 秒\n", "filterSpecialWords", stopWatch.Elapsed.TotalSeconds.ToString()));
            return str;
        }

        /// <summary>
        /// 解壓縮WMZ檔
        /// </summary>
        /// <param name="wmzFile"></param>
        /// <param name="SaveAsFileName"></param>
        public void DeCompressWMZFile(string wmzFile, string SaveAsFileName)
        {
            // The whole file is read into memory and gunzipped in 2048-byte reads; the loop ends
            // when Read returns 0.
            MemoryStream memStream = new MemoryStream(File.ReadAllBytes(wmzFile));
            GZipStream unZipStream = new GZipStream(memStream, CompressionMode.Decompress);
            MemoryStream tem = new MemoryStream();
            int n;
            byte[] bs = new Byte[2048];
            do
            {
                n = unZipStream.Read(bs, 0, bs.Length);
                tem.Write(bs, 0, n);
            } while (n > 0);
            System.String filename = SaveAsFileName;
            // An existing output file is overwritten.
            File.WriteAllBytes(filename, tem.ToArray());
        }

        private ImageCodecInfo getEncoderInfo(string mimeType)
        {
            // Get image codecs for all image formats   
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageEncoders();
            // Find the correct image codec   
            for (int i = 0; i < codecs.Length; i++)
            {
                // Returns the first installed encoder with this MIME type, or null when there is
                // none.
                if (codecs[i].MimeType == mimeType)
                {
                    return codecs[i];
                }
            }
            return null;
        }

        //依表單名稱取得案由
        public string Name2CaseCode(string FormName, string CaseCodeName)
        {
            // Looks up the code by the exact label with its brackets, after trimming. Unknown
            // labels and other form names give an empty string.
            string CaseCode = string.Empty;
            if (FormName == "專簡A")
                switch (CaseCodeName.Trim())
                {
                    case "【一般事項申復申請書】": CaseCode = "30600"; break;
                    case "【審查意見申復申請書】": CaseCode = "30602"; break;
                    case "【一案兩請擇一申復申請書】": CaseCode = "30604"; break;
                    case "【專利申請延展指定期間申請書】": CaseCode = "24400"; break;
                    case "【查詢案件進度申請書】": CaseCode = "30000"; break;
                    case "【專利申請案撤回申請書】": CaseCode = "10010"; break;
                    case "【面詢申請書】": CaseCode = "21890"; break;
                    case "【專利案件閱卷申請書】": CaseCode = "22312"; break;
                    case "【專利案件影印申請書】": CaseCode = "22314"; break;
                    case "【專利舉發案涉訟優先審查申請書】": CaseCode = "15004"; break;
                    case "【專利年費繳納申請書】": CaseCode = "26004"; break;
                    case "【專利年費減收繳納申請書】": CaseCode = "26400"; break;
                    case "【專利規費退費申請書】": CaseCode = "26200"; break;
                    case "【回復優先權主張申請書】": CaseCode = "21400"; break;
                    case "【發明專利申請延緩實體審查申請書】": CaseCode = "24404"; break;
                    case "【設計專利申請延緩實體審查申請書】": CaseCode = "24404"; break;
                    case "【發明專利申請案第三方意見書】": CaseCode = "21500"; break;
                    case "【提供專利申請案審查參考資訊申請書】": CaseCode = "21500"; break;
                    case "【新創產業積極型專利審查申請書】": CaseCode = "24730"; break;
                    case "【產業協力專利審查面詢意願書】": CaseCode = "21896"; break;
                    default: break;
                }

            if (FormName == "專簡B")
            {
                switch (CaseCodeName.Trim())
                {
                    case "【專利證書英譯證明申請書】": CaseCode = "22320"; break;
                    case "【專利證書補(換)發申請書】": CaseCode = "22104"; break;
                    // Both half-width and full-width parentheses give the same code.
                    case "【專利證書補（換）發申請書】": CaseCode = "22104"; break;
                    case "【專利權期間延長申請書】": CaseCode = "22210"; break;
                    case "【專利權讓與登記申請書】": CaseCode = "18000"; break;
                    case "【專利權繼承登記申請書】": CaseCode = "18002"; break;
                    case "【專利權授權登記申請書】": CaseCode = "19300"; break;
                    case "【專利權授權塗銷登記申請書】": CaseCode = "19302"; break;
                    case "【專利權授權變更登記申請書】": CaseCode = "19304"; break;
                    case "【專利權再授權登記申請書】": CaseCode = "19306"; break;
                    case "【專利權再授權塗銷登記申請書】": CaseCode = "19308"; break;
                    case "【專利權再授權變更登記申請書】": CaseCode = "19310"; break;
                    case "【專利權信託登記申請書】": CaseCode = "17004"; break;
                    case "【專利權信託塗銷登記申請書】": CaseCode = "17006"; break;
                    case "【專利權信託變更登記申請書】": CaseCode = "17008"; break;
                    case "【專利權信託歸屬登記申請書】": CaseCode = "17010"; break;
                    case "【專利證書副本申請書】": CaseCode = "22202"; break;
                    case "【專利權質權設定登記申請書】": CaseCode = "19400"; break;
                    case "【專利權質權塗銷登記申請書】": CaseCode = "19402"; break;
                    case "【專利權質權變更登記申請書】": CaseCode = "19404"; break;

                    default: break;
                }
            }
            if (FormName == "商簡A")
            {
                switch (CaseCodeName.Trim())
                {
                    case "【補正申請書】": CaseCode = "V"; break;
                    case "【閱卷申請書】": CaseCode = "N"; break;
                    case "【商標註冊費繳費單】": CaseCode = "BC"; break;
                    case "【其他事項申請書】": CaseCode = "W"; break;
                    case "【商標註冊申請案第三人意見書】": CaseCode = "W"; break;
                    case "【更正申請書】": CaseCode = "X"; break;
                    case "【商標退費申請書】": CaseCode = "R4"; break;
                    case "【註冊前變更撤回申請書】": CaseCode = "R5"; break;
                    case "【廢止案撤回申請書】": CaseCode = "9R"; break;
                    case "【註冊變更撤回申請書】": CaseCode = "BR"; break;
                    case "【延展撤回申請書】": CaseCode = "DR"; break;
                    case "【移轉撤回申請書】": CaseCode = "ER"; break;
                    case "【補證撤回申請書】": CaseCode = "FR"; break;
                    case "【異議案撤回申請書】": CaseCode = "GR"; break;
                    case "【評定案撤回申請書】": CaseCode = "HR"; break;
                    case "【授權或再授權撤回申請書】": CaseCode = "JR"; break;
                    case "【註冊前分割撤回申請書】": CaseCode = "R6"; break;
                    case "【商品減縮撤回申請書】": CaseCode = "R7"; break;
                    case "【註冊後分割撤回申請書】": CaseCode = "R8"; break;
                    case "【退費撤回申請書】": CaseCode = "RR"; break;
                    case "【質權撤回申請書】": CaseCode = "IR"; break;
                    case "【英證撤回申請書】": CaseCode = "MR"; break;
                    case "【商標復權申請書】": CaseCode = "AAR"; break;
                    case "【商標權拋棄申請書】": CaseCode = "R3"; break;
                    case "【商標規費退費申請書】": CaseCode = "R4"; break;
                    case "【註冊申請案加速審查撤回申請書】": CaseCode = "RFS"; break;
                    default: break;
                }
            }
            if (FormName == "商簡B")
            {
                switch (CaseCodeName.Trim())
                {
                    case "【中文證明書申請書】": CaseCode = "P"; break;
                    case "【英文證明書申請書】": CaseCode = "M"; break;
                    case "【補換發註冊證申請書】": CaseCode = "F"; break;
                    case "【補發註冊證申請書】": CaseCode = "F"; break;
                    case "【商標註冊證副本申請書】": CaseCode = "FC"; break;
                    default: break;
                }
            }
            return CaseCode;
        }
        #endregion 方法區

        #region 內部類別區
        /// <summary>
        /// A KeyValuePair list with a two-argument Add. Unlike a Dictionary it keeps repeated keys,
        /// and Remove with a pair drops the first equal pair.
        /// </summary>
        public class ListWithDuplicates : List<KeyValuePair<string, string>>  //This List Class Allow Duplicate Keys
        {
            public void Add(string key, string value)
            {
                KeyValuePair<string, string> kvp = new KeyValuePair<string, string>(key, value);
                base.Add(kvp);
            }
        }
        #endregion 內部類別區
    }
}
