/*
 * Converts an HTML form document into XML shaped by a definition XML whose element names double as
 * 【】 field labels. Construction loads the definition, records each node as a reserved word, and
 * runs getHtmlAllText. That step validates and strips the HTML; a failed check writes a marked
 * TTC.htm copy, opens it with xdg-open and throws. It then flattens the body to text, which
 * produceLexicalList cuts at each recognised label into key/value Hashtables in lexicalList.
 * HTML2XML walks that list against the definition tree in produceXML, fixes up case codes and
 * reorders the output with SortXML. PreValid and PostProcess read the same list and the
 * travelCount left behind.
 */
using HtmlAgilityPack;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using DalvaTec.util;
using DalvaTec.Util;
using DalvaTec.VerifyTool;
using DalvaTec.XmlProcess;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;

namespace DalvaTec.Html2Pdf
{
    /// <summary>
    /// Html2XmlParser 的摘要描述。
    /// </summary>
    public class Html2XmlParser : IDisposable
    {
        private static readonly ILog _logger = LogManager.GetLogger("AppLogger");
        public event Validator.ValidErrorCollect validErrorCollect;
        public event Validator.ValidErrorEventHandler validError;
        /// <summary>
        /// Clears and then drops the image tables, reserved words, lexical list and both XML
        /// documents. Afterwards any method that reads those fields, such as HTML2XML, PreValid or
        /// PostProcess, dereferences null, so a disposed instance cannot be used again.
        /// </summary>
        public void Dispose()
        {
            imagesXml = null;
            if (imgTable !=null)
            {
                imgTable.Clear();
                imgTable = null;
            }
            
            if (genXml != null)
                genXml = null;
            if (xml != null)
                xml = null;
            if (reservedWords != null)
            {
                reservedWords.Clear();
                reservedWords = null;
            }
            if (imagesDictionary != null)
            {
                imagesDictionary.Clear();
                imagesDictionary = null;
            }
            if (lexicalList != null)
            {
                lexicalList.Clear();
                lexicalList = null;
            }
        }
        /// <summary>
        /// Result document of the last HTML2XML call. It is recreated on every call and used to
        /// strip spans inside tables, normalise text nodes and serialise the final string.
        /// </summary>
        private XmlDocument genXml;
        /// <summary>
        /// Definition document loaded from xmlpath. Its root and element tree drive the reserved
        /// words, the matching in produceXML and the ordering in SortXML. The root's name attribute
        /// becomes the output root name.
        /// </summary>
        private XmlDocument xml;
        /// <summary>
        /// Body text produced by getHtmlAllText after all cleaning. nextToken and
        /// produceLexicalList scan it by character index, so it must be set before the first token
        /// is read.
        /// </summary>
        private string htmltext;
        /// <summary>
        /// First label read by init. produceLexicalList starts from it instead of reading again,
        /// because reading it already advanced currentIndex past it.
        /// </summary>
        private Token currentToken;
        /// <summary>
        /// Scan position in htmltext. getSpecialFormName advances it by one for every character it
        /// reads, so after a label it points just past the closing 】.
        /// </summary>
        private int currentIndex;
        /// <summary>
        /// PostProcess takes the part after the last backslash of this path for a mapping lookup.
        /// </summary>
        private string xmlpath;
        /// <summary>
        /// Path of the source HTML. validXMLWords builds its _TTC.htm output name from it, so it
        /// must contain '.htm'.
        /// </summary>
        private string htmlpath;
        //比較的順序較為固定的保留字樹
        //如IPC、英國優先權日期、委任申請書文號等保留字
        //其他的保留字則以表格方式查詢
        private ArrayList reservedWords = new ArrayList();
        //lexicalList包含htmllist轉換後的所有分段內容
        private ArrayList lexicalList = new ArrayList();
        /// <summary>
        /// Maps an image file name to its Base64 content. getHtmlAllText clears it and refills it,
        /// so of two images sharing a file name only the first one read is kept.
        /// </summary>
        private Dictionary<string, string> imagesDictionary = new Dictionary<string, string>();
        /// <summary>
        /// Exposes the serialised &lt;image&gt; elements built by getHtmlAllText, one per
        /// imagesDictionary entry, each carrying fileName, sequence and src attributes and Base64
        /// text.
        /// </summary>
        public ArrayList ImagesXml
        {
            get
            {
                return imagesXml;
            }
        }

        private ArrayList imagesXml = new ArrayList();
        /// <summary>
        /// Strings compared with field values in produceXML. An entry that equals a value must be
        /// followed by an entry holding a double-quoted target, from which an href suffix for
        /// orgName is built.
        /// </summary>
        public ArrayList Linkpdf = new ArrayList();
        //保留字左右括弧的表徵
        private char lchar = '【';
        /// <summary>
        /// lchar and rchar delimit every field label. Token reading, value cutting, PreValid and
        /// the bracket checks all depend on exactly these two characters.
        /// </summary>
        private char rchar = '】';
        private readonly ImageCheck imageCheck = new ImageCheck();

        /// <summary>
        /// Pairs built by getImageData: the src of the fallback &lt;img&gt; inside a v:shape block
        /// and the src of that block's v:imagedata. Keys may repeat; getHtmlAllText removes a pair
        /// once it has used it, so a repeated src takes the next pair.
        /// </summary>
        private ListWithDuplicates imgTable;
        /// <summary>
        /// Index of the first lexicalList entry that produceXML has not yet placed. PostProcess
        /// reports the entry at this index when it is less than the list length.
        /// </summary>
        int travelCount = 0;
        /// <summary>
        /// Case code shared between produceXML, the HTML2XML fix-ups and the helper methods that
        /// pick codes. Several steps overwrite it, and the conversion-form branch clears it after
        /// inserting it.
        /// </summary>
        public string caseCode = string.Empty;

        /// <summary>
        /// Becomes true once a code is fixed, either by a case-code element or by a rule in
        /// produceXML. Most later rules test it and leave caseCode alone when it is true.
        /// </summary>
        public bool CaseifCode = false;
        /// <summary>
        /// Form name read by the no-argument PreValid for every entry; it must be assigned before
        /// that call.
        /// </summary>
        public string sFormName;
        /// <summary>
        /// Children of the generated check-list element, captured by RegenXML and numbered by
        /// CreateListNode.
        /// </summary>
        public XmlNodeList checkNodeList;
        /// <summary>
        /// Lets RegenXML capture checkNodeList only on its first chance for the whole life of the
        /// instance.
        /// </summary>
        bool once = false;
        /// <summary>
        /// Leaves every path and document unset. HTML2XML returns an empty string until lexicalList
        /// has entries, and most other methods need xml or htmlpath assigned first.
        /// </summary>
        public Html2XmlParser()
        {
            
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="_xmlpath"></param>
        /// <param name="htmlpath"></param>
        public Html2XmlParser(string _xmlpath, string htmlpath)
        {
            // The definition is read as UTF-8 text and parsed with LoadXml. init then runs the
            // whole HTML pipeline, so construction itself can throw any of the validation
            // exceptions or the MyException codes raised by the checks.
            string strXML = File.ReadAllText(_xmlpath, Encoding.UTF8);

            xml = new XmlDocument();
            xml.LoadXml(strXML);
            this.htmlpath = htmlpath;
            xmlpath = _xmlpath;
            // Passes the Linkpdf field, which at this point is still the empty list created with
            // the field.
            init(Linkpdf);
        }

        /// <summary>
        /// Same as the two-argument constructor, except the caller's list is handed to init. It is
        /// not stored in the Linkpdf field, so HTML2XMLFile still uses the empty field list.
        /// </summary>
        public Html2XmlParser(string _xmlpath, string htmlpath, ArrayList Linkpdf)
        {
            string strXML = File.ReadAllText(_xmlpath, Encoding.UTF8);

            xml = new XmlDocument();
            xml.LoadXml(strXML);
            this.htmlpath = htmlpath;
            xmlpath = _xmlpath;
            init(Linkpdf);
        }
        /// <summary>
        /// Replacing the definition after construction affects later HTML2XML and SortXML calls. It
        /// does not change reservedWords or lexicalList, which were built from the earlier
        /// definition.
        /// </summary>
        public XmlDocument Xml
        {
            set { xml = value; }
            get { return xml; }
        }
        public ArrayList ReservedWords
        {
            get { return reservedWords; }
            set { reservedWords = value; }
        }
        public string Htmltext
        {
            get { return htmltext; }
            set { htmltext = value; }
        }
        public string Xmlpath
        {
            get { return xmlpath; }
            set { xmlpath = value; }
        }
        public string Htmlpath
        {
            get { return htmlpath; }
            set { htmlpath = value; }
        }
        /// <summary>
        /// Same sequence as init(ArrayList), using the Linkpdf field.
        /// </summary>
        private void init()
        {
            XmlNode root = xml.DocumentElement;//該保留字應該是xml文件名稱
            produceReservedWords(root);
            getHtmlAllText(htmlpath);
            currentIndex = 0;
            currentToken = nextToken();
            produceLexicalList(Linkpdf);
        }
        /// <summary>
        /// The order is required. Reserved words must exist before nextToken runs, and htmltext
        /// must be filled by getHtmlAllText before currentIndex is reset to 0 and the first label
        /// is read. produceLexicalList then continues from that first token.
        /// </summary>
        private void init(ArrayList Linkpdf)
        {
            XmlNode root = xml.DocumentElement;//該保留字應該是xml文件名稱
            produceReservedWords(root);
            getHtmlAllText(htmlpath);
            currentIndex = 0;
            currentToken = nextToken();
            produceLexicalList(Linkpdf);
        }
        /// <summary>
        /// 移除保留字之後不應該存在的html tag或是註解
        /// 源文件為html、xml必須存在
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public string RemoveComment(string path)
        {
            // The raw file text is validated before any rewriting. getImageData and
            // getWordFunctionVariables need the original conditional comments, because the v:shape
            // blocks, the '-->' positions and the field-code markers they look for all sit inside
            // those comments.
            ConvertParser.ConvertHTML2PDF.WriteLog(string.Format("<==== 開始執行 ---> {0}", "移除多餘的註解與標籤"));
            // The text is read with Encoding.Default. The charset check further down only accepts
            // documents whose markup declares a Unicode or Big-5 charset.
            string htmltxt = File.ReadAllText(path, System.Text.Encoding.Default);

            getImageData(htmltxt,path);
            getWordFunctionVariables(htmltxt, path);
            // Each pass removes the span from the first '<!--' to the first '-->'. Example:
            // 'a<!--x-->b<!--y-->c' becomes 'a b<!--y-->c' without the space after one pass and
            // 'abc' after two. The loop stops when a '-->' comes before the next '<!--'.
            int start = htmltxt.IndexOf("<!--");
            int end = htmltxt.IndexOf("-->");
            while (start > -1 && end > -1 && end > start)
            {
                int removelength = end + "-->".Length - start;
                htmltxt = htmltxt.Remove(start, removelength);

                start = htmltxt.IndexOf("<!--");
                end = htmltxt.IndexOf("-->");
            }
            // Downlevel-revealed conditional markers are removed while their content is kept, so
            // text meant for the non-VML rendering stays in the document.
            htmltxt = htmltxt.Replace("<![if !supportLists]>", "");
            htmltxt = htmltxt.Replace("<![if !vml]>", "");
            htmltxt = htmltxt.Replace("<![endif]>", "");
            htmltxt = htmltxt.Replace("<![if !msEquation]>", "");
            // Escaped angle brackets in user text become full-width brackets here. The later steps
            // that decode &lt; and &gt; into real brackets then leave this text alone.
            htmltxt = htmltxt.Replace("&lt;", "＜");
            htmltxt = htmltxt.Replace("&gt;", "＞");
            // Each check parses its own copy of the current text. When one fails it writes a
            // marked TTC.htm copy and throws, so this order decides which problem the user sees
            // first.
            CheckSpecialFont(htmltxt, path);
            CheckFont(htmltxt, path);
            CheckDoubleTable(htmltxt, path);
            CheckTrTd(htmltxt, path);
            CheckHideFont(htmltxt, path);

            // The upper-cased copy is used only for the charset test. A document passes when it
            // declares CHARSET=UNICODE or CHARSET=BIG5 and does not declare CHARSET=UNICODEFEFF;
            // 'charset=utf-8' matches neither and throws.
            string tmppath = htmltxt.ToUpperInvariant();

            if (tmppath.IndexOf("CHARSET=UNICODEFEFF") > -1
                || (tmppath.IndexOf("CHARSET=UNICODE") == -1
                && tmppath.IndexOf("CHARSET=BIG5") == -1))
            {
                throw new Exception("htm編碼需為Unicode或Big-5，請修改檔案編碼後再轉擋。");
            }
            // Content between <del and </del> is removed before tags are stripped.
            htmltxt = Filter_MsoDel(htmltxt);
            // Walks every '<...>' tag in turn. Tags outside the kept set (p, u, i, b, s, sup, sub,
            // table, tr, td, img, body, br) are removed. A kept tag with a style attribute, and
            // every '<table ' tag, loses everything from its first space up to '>'. Example: '<p
            // class=x style=y>' becomes '<p>'.
            int from = 0;
            int start1 = htmltxt.IndexOf("<", from);
            // findTarget scans forward one character at a time for the '>' that closes this tag.
            int end1 = findTarget(htmltxt, start1 + 1, ">");
            while (start1 > -1 && end1 > -1 && end1 > start1)
            {
                int removelength = end1 + ">".Length - start1;
                int startPos = htmltxt.IndexOf(" ", start1 + 1);
                string tag = htmltxt.Substring(start1, end1 - start1 + 1);
                tag = tag.ToLower();
                if (!tag.StartsWith("<p ")
                    && !tag.StartsWith("<p>")
                    && !tag.StartsWith("</p>")
                    && !tag.StartsWith("<u ")
                    && !tag.StartsWith("<u>")
                    && !tag.StartsWith("</u>")
                    && !tag.StartsWith("<i ")
                    && !tag.StartsWith("<i>")
                    && !tag.StartsWith("</i>")
                    && !tag.StartsWith("<b ")
                    && !tag.StartsWith("<b>")
                    && !tag.StartsWith("</b>")
                    && !tag.StartsWith("<s ")
                    && !tag.StartsWith("<s>")
                    && !tag.StartsWith("</s>")
                    && !tag.StartsWith("<sup ")
                    && !tag.StartsWith("<sup>")
                    && !tag.StartsWith("</sup>")
                    && !tag.StartsWith("<sub ")
                    && !tag.StartsWith("<sub>")
                    && !tag.StartsWith("</sub>")
                    && !tag.StartsWith("<table ")
                    && !tag.StartsWith("<table>")
                    && !tag.StartsWith("</table>")
                    && !tag.StartsWith("<tr ")
                    && !tag.StartsWith("<tr>")
                    && !tag.StartsWith("</tr>")
                    && !tag.StartsWith("<td ")
                    && !tag.StartsWith("<td>")
                    && !tag.StartsWith("</td>")
                    && !tag.StartsWith("<img ")
                    && !tag.StartsWith("<body")
                    && !tag.StartsWith("</body>")
                    && !tag.StartsWith("<br ")
                    && !tag.StartsWith("<br>"))
                {
                    // After a removal, end1 becomes start1 - 1, so the next search resumes exactly
                    // where the removed tag began.
                    htmltxt = htmltxt.Remove(start1, removelength);
                    end1 -= removelength;
                }
                else if (tag.IndexOf("style=") > -1
                    || tag.StartsWith("<table "))
                {
                    // end1 is pulled back by the full tag length, so the loop finds the shortened
                    // tag again. It no longer has style= and does not start with '<table ', so it
                    // is passed over on that second visit.
                    htmltxt = htmltxt.Remove(startPos, end1 - startPos);//去除多餘空白
                    end1 -= removelength;
                }
                // The next '<' is searched from just after the current tag's end.
                from = end1 + 1;
                start1 = htmltxt.IndexOf("<", from);
                end1 = findTarget(htmltxt, start1 + 1, ">");
            }

            // A <b>...</b> run that holds either bracket throws, and the message shows the run's
            // text with the tags removed. The next pair is searched after the previous '</b>'.
            int start2 = htmltxt.IndexOf("<b>");
            int end2 = htmltxt.IndexOf("</b>");
            while (start2 > -1 && end2 > -1 && end2 > start2)
            {
                string tag = htmltxt.Substring(start2, end2 - start2 + 4);
                if (tag.IndexOf("【") > -1 || tag.IndexOf("】") > -1)
                {
                    string msg = tag.Replace("<b>", "");
                    msg = msg.Replace("</b>", "");
                    throw new Exception(msg + "欄位名稱含有粗體，請移除粗體格式後轉檔。");
                }
                start2 = htmltxt.IndexOf("<b>", end2 + 4);
                // When no further '<b>' exists, start2 is -1, the '</b>' search starts at index 2,
                // and the loop condition ends the scan.
                end2 = htmltxt.IndexOf("</b>", start2 + 3);
            }

            // Same rule for underline runs: an underlined bracket throws with the run's text.
            start2 = htmltxt.IndexOf("<u>");
            end2 = htmltxt.IndexOf("</u>");
            while (start2 > -1 && end2 > -1 && end2 > start2)
            {
                string tag = htmltxt.Substring(start2, end2 - start2 + 4);
                if (tag.IndexOf("【") > -1 || tag.IndexOf("】") > -1)
                {
                    string msg = tag.Replace("<u>", "");
                    msg = msg.Replace("</u>", "");
                    throw new Exception(msg + "欄位名稱含有底線，請移除底線格式後轉檔。");
                }
                start2 = htmltxt.IndexOf("<u>", end2 + 4);
                end2 = htmltxt.IndexOf("</u>", start2 + 3);
            }


            // Only the first English title label found among invention, utility model and design
            // is handled. The text from the label to the next 【 has its bare u, i, b, s, sup and
            // sub tags removed, and every identical occurrence in the document is replaced.
            if (htmltxt.IndexOf("【英文發明名稱】") > -1)
            {
                int englishEnd = htmltxt.IndexOf("【", htmltxt.IndexOf("【英文發明名稱】") + 1);
                string strEnglishTitle = htmltxt.Substring(htmltxt.IndexOf("【英文發明名稱】"), englishEnd - htmltxt.IndexOf("【英文發明名稱】"));
                htmltxt = htmltxt.Replace(strEnglishTitle, TrimFontSytle(htmltxt.Substring(htmltxt.IndexOf("【英文發明名稱】"), englishEnd - htmltxt.IndexOf("【英文發明名稱】"))));
            }
            else if (htmltxt.IndexOf("【英文新型名稱】") > -1)
            {
                int englishEnd = htmltxt.IndexOf("【", htmltxt.IndexOf("【英文新型名稱】") + 1);
                string strEnglishTitle = htmltxt.Substring(htmltxt.IndexOf("【英文新型名稱】"), englishEnd - htmltxt.IndexOf("【英文新型名稱】"));
                htmltxt = htmltxt.Replace(strEnglishTitle, TrimFontSytle(htmltxt.Substring(htmltxt.IndexOf("【英文新型名稱】"), englishEnd - htmltxt.IndexOf("【英文新型名稱】"))));
            }
            else if (htmltxt.IndexOf("【英文設計名稱】") > -1)
            {
                int englishEnd = htmltxt.IndexOf("【", htmltxt.IndexOf("【英文設計名稱】") + 1);
                string strEnglishTitle = htmltxt.Substring(htmltxt.IndexOf("【英文設計名稱】"), englishEnd - htmltxt.IndexOf("【英文設計名稱】"));
                htmltxt = htmltxt.Replace(strEnglishTitle, TrimFontSytle(htmltxt.Substring(htmltxt.IndexOf("【英文設計名稱】"), englishEnd - htmltxt.IndexOf("【英文設計名稱】"))));
            }
            ConvertParser.ConvertHTML2PDF.WriteLog(string.Format("====> 結束執行 --->  {0}", "移除多餘的註解與標籤"));

            return htmltxt;
        }

        //取代Msoddtext
        private string Filter_MsoDel(string htmltxt)
        {
            // Deletes from the first '<del' to the first '</del>' repeatedly until one of them is
            // missing. Example: 'a<del>x</del>b<del>y</del>' becomes 'ab'.
            while (
              htmltxt.IndexOf("<del") > -1
              && htmltxt.IndexOf("</del>") > -1
            )
            {
                htmltxt = htmltxt.Remove(
                  htmltxt.IndexOf("<del"),
                  htmltxt.IndexOf("</del>") - htmltxt.IndexOf("<del") + 6);
            }
            return htmltxt;
        }
        private string TrimFontSytle(string ReplaceStr)
        {
            // Only attribute-free tags are matched. The tag loop in RemoveComment has already
            // removed style attributes by the time this runs.
            ReplaceStr = ReplaceStr.Replace("<u>", "").Replace("</u>", "");
            ReplaceStr = ReplaceStr.Replace("<i>", "").Replace("</i>", "");
            ReplaceStr = ReplaceStr.Replace("<b>", "").Replace("</b>", "");
            ReplaceStr = ReplaceStr.Replace("<s>", "").Replace("</s>", "");
            ReplaceStr = ReplaceStr.Replace("<sup>", "").Replace("</sup>", "");
            ReplaceStr = ReplaceStr.Replace("<sub>", "").Replace("</sub>", "");
            return ReplaceStr;
        }
        private void CheckHideFont(string htmltxt, string path)
        {
            // Looks for spans whose style sets display:none, inserts a red notice after each one,
            // and when any is found writes the marked copy, opens it and throws ER10030154.
            bool PicResult = true;
            String LeftTag = "<span";
            String RightTag = "</span>";
            int LPos = 0; int RPos = 0;
            string ErrorMsg = string.Format("<font style='font-family:\"新細明體\",serif'  color=\"Red\"  size=\"10\">{0}</font>", "「文件中有隱藏文字，請將Word之編輯標記顯示後，移除隱藏文字或改為可顯示文字。」");
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(htmltxt);
            HtmlNode body = doc.DocumentNode.SelectSingleNode("//body");
            // A body with no <span> at all is logged and accepted without this check.
            if (body.InnerHtml.IndexOf("<span") < 0)
            {
                _logger.Info("檔案內無<span>推測為非正常word另存的htm，故不抓取字體檢核。");
                return;
            }
            // '//span' is an absolute XPath, so it selects spans in the whole loaded document, not
            // only under body.
            foreach (HtmlNode node in body.SelectNodes("//span"))
            {
                var style = node.GetAttributeValue("style", null);
                string key = node.OuterHtml;
                LPos = key.IndexOf(LeftTag);
                if (key.IndexOf(RightTag) >= 0 && style != null )
                {
                    // Only styles containing 'display:' are examined. Line breaks, half-width
                    // spaces and full-width spaces are removed from the copy before it is tested
                    // for display:none.
                    if (style.IndexOf("display:") > -1)
                    {
                        style = style.Replace("\r\n", "");
                        style = style.Replace(" ", "");
                        style = style.Replace("　", ""); //中文空白

                        RPos = key.IndexOf(RightTag) + RightTag.Length;
                        key = key.Substring(LPos, RPos - LPos);
                        // When the parent's style hides the span, display:none is removed from the
                        // parent in the marked copy and the notice is inserted between line
                        // breaks. Otherwise a span hidden by its own style gets the notice right
                        // after it.
                        if (node.ParentNode != null && node.ParentNode.Attributes["style"] != null
                            && node.ParentNode.GetAttributeValue("style", null).Replace(" ", "").IndexOf("display:none") > -1)
                        {
                            node.ParentNode.Attributes["style"].Value = node.ParentNode.Attributes["style"].Value.Replace("display:none", "");
                            HtmlNode msg = HtmlNode.CreateNode(("</br>" + ErrorMsg + "</br>"));
                            node.ParentNode.InsertAfter(msg, node);
                            PicResult = false;
                        }
                        else if (style.IndexOf("display:none") > -1)
                        {
                            HtmlNode msg = HtmlNode.CreateNode((ErrorMsg));
                            node.ParentNode.InsertAfter(msg, node);
                            PicResult = false;
                        }
                    }
                }
            }

            if (!PicResult)
            {
                // The marked copy's name comes from cutting the path at its last '.htm', compared
                // case-insensitively, and appending 'TTC.htm'. Example: '/doc/a.html' gives
                // '/doc/aTTC.htm'. The source is copied first and then overwritten with the marked
                // HTML in the source's encoding.
                string tmppath = path.Substring(0, path.ToLower().LastIndexOf(".htm")) + "TTC.htm";
                Encoding chartType = CharacterUtil.GetEncodeType(path);
                System.IO.File.Copy(path, tmppath, true);
                System.IO.File.WriteAllText(tmppath, doc.DocumentNode.InnerHtml, chartType);

                string spath = "\"" + tmppath + "\"";
                // xdg-open hands the marked copy to the desktop's default viewer, and the
                // exception that follows stops the conversion.
                System.Diagnostics.Process.Start("xdg-open", spath);

                throw new MyException("ER10030154");
            }
        }
        //尋找位置
        private int findTarget(string htmltxt, int position, string target)
        {
            // Returns the first index at or after position where target starts. The caller must be
            // sure that target occurs, because Substring throws once position runs past the end.
            while (htmltxt.Substring(position, target.Length) != target)
                position++;
            return position;
        }

        private void CheckPIC(string key, String htmltxt, String path)
        {
            // Called once per v:shape block from getImageData, and it reparses the whole document
            // each time. Every <p> holding v:shape markup with 'flip' or 'rotation' gets the
            // notice, but only when the current block itself also contains one of those words.
            bool PicResult = false;
            string ErrorMsg = "圖片含有word的「旋轉」格式，請移除「旋轉圖片」後再轉檔!!";
            string ShowErrMsg = string.Format("<font style='font-family:\"新細明體\",serif'  color=\"Red\"  size=\"10\">{0}</font>", ErrorMsg);
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(htmltxt);
            HtmlNode body = doc.DocumentNode.SelectSingleNode("//body");
            // '//p' is absolute and must find at least one paragraph, because Count is read on the
            // result.
            if (body.SelectNodes("//p").Count > 0)
            {
                foreach (HtmlNode pNode in body.SelectNodes("//p"))
                {                    
                    if (pNode.InnerHtml.IndexOf("<v:shape") > -1)//自由圖片
                    {
                        if (pNode.InnerHtml.IndexOf("flip") > -1 || pNode.InnerHtml.IndexOf("rotation") > -1)
                        {
                            if (key.IndexOf("flip") > -1 || key.IndexOf("rotation") > -1)
                            {
                                HtmlNode msg = HtmlNode.CreateNode((ShowErrMsg));
                                pNode.ParentNode.InsertAfter(msg, pNode);
                                PicResult = true;
                            }
                        }
                    }
                }
            }
            // When nothing was marked, Util_001.GC_Collection runs instead of throwing.
            if (PicResult)
            {
                Encoding code = CharacterUtil.GetEncodeType(path);
                string tmppath = path.Substring(0, path.ToLower().LastIndexOf(".htm")) + "TTC.htm";
                System.IO.File.Copy(path, tmppath, true);

                System.IO.File.WriteAllText(tmppath, doc.DocumentNode.InnerHtml, code);
                _logger.Info("檔案有部分圖片使用「圖片格式」>>「旋轉」或是「垂直翻轉」、「水平翻轉」，為避免取圖圖片與PDF畫面比對不相同。");
                System.Diagnostics.Process.Start("xdg-open", "\"" + tmppath + "\"");

               throw new MainForm.MyException("ER10020010");
            }
            else
            {
                Util_001.GC_Collection();
            }
        }
        /// <summary>
        /// 檢查文件中是否存在重疊表格(表格內含有表格) 
        /// </summary>
        /// <param name="htmltxt"></param>
        private void CheckDoubleTable(string htmltxt, string path)
        {
            // Finds tables inside other tables, puts a red notice in front of each nested table's
            // content, writes the marked copy, opens it and throws ER10020004.
            bool DoubleTa = false;
            string ErrorMsg = "文件含有重疊表格(表格內含有表格)，請將表格內的表格移除!!";
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(htmltxt);
            HtmlNode body = doc.DocumentNode.SelectSingleNode("//body");
            if (body.InnerHtml.IndexOf("<table") > -1)
            {

                foreach (HtmlNode Table in body.SelectNodes("//table"))
                {
                    
                    string NodeValue = Table.InnerHtml.ToString();
                    if (NodeValue.IndexOf("<table") > -1)
                    {
                        // The XPath is absolute, so it selects every nested table in the document
                        // rather than only those under the current outer table.
                        foreach (HtmlNode Dtable in Table.SelectNodes("//table//table"))
                        {
                            Dtable.InnerHtml = string.Format("<font color=\"Red\"  size=\"5\">{0}</font>{1}", ErrorMsg, Dtable.InnerHtml);
                            DoubleTa = true;
                        }
                    }
                }
            }

            if (DoubleTa)
            {
                Encoding code = CharacterUtil.GetEncodeType(path);
                string tmppath = path.Substring(0, path.ToLower().LastIndexOf(".htm")) + "TTC.htm";
                System.IO.File.Copy(path, tmppath, true);

                System.IO.File.WriteAllText(tmppath, doc.DocumentNode.InnerHtml, code);
                _logger.Info(ErrorMsg);
                System.Diagnostics.Process.Start("xdg-open", "\"" + tmppath + "\"");

               throw new MainForm.MyException("ER10020004");
            }
            else
            {
                Util_001.GC_Collection();
            }
        }
        private string UseURIenCode(string Path)
        {
            // The path is URL-decoded only when it contains '%'. Example: 'a%20b.png' becomes 'a
            // b.png'. UrlDecode also turns '+' into a space when it runs.
            if (Path.IndexOf("%") > -1)
            {
                Path = HttpUtility.UrlDecode(Path);
            }
            return Path;
        }
        private void CheckFont(string htmltxt, String path)
        {
            // Each u, i, b, s, sup and sub element is classified by CheckTAG. A label, an image,
            // or both inside the element get a notice and set the flags, and CreatHtm then writes
            // the marked copy and throws the matching code.
            bool PicResult = false;
            bool PicResult1 = false;
            bool ParaphResult = false;
            string ErrorMsg = "";
            string TAG = "";
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(htmltxt);
            HtmlNode body = doc.DocumentNode.SelectSingleNode("//body");
            string[] TAGArr = { "u", "i", "b", "s", "sup", "sub" };//下底線、斜體、粗體、刪除線、上標、下標
            for (int i = 0; i < TAGArr.Length; i++)
            {
                if (body.SelectNodes("//" + TAGArr[i]) != null)
                {
                    foreach (HtmlNode Node in body.SelectNodes("//" + TAGArr[i]))//下底線、斜體、粗體、刪除線、上標、下標
                    {
                        
                        string NodeValue = Node.InnerHtml.ToString();
                        TAG = CheckTAG(NodeValue);
                        // CheckTAG returns 'PICParaph' for an image plus a label, 'Paraph' for a
                        // label only and 'PIC' for an image only. An empty result leaves the
                        // element untouched.
                        if (TAG == "PICParaph")//判斷圖片、欄位名稱或段落編號是否正常
                        {
                            ErrorMsg = "圖片以及欄位名稱或段落編號含有[粗體/斜體/刪除線/上下標/底線]等格式，請移除格式後再轉檔!!";
                            Node.InnerHtml = string.Format("<font color=\"Red\"  size=\"10\">{0}</font>{1}", ErrorMsg, Node.InnerHtml);
                            PicResult = true;
                            PicResult1 = true;
                            ParaphResult = true;
                        }
                        else if (TAG == "Paraph")
                        {
                            ErrorMsg = "欄位名稱或段落編號含有[粗體/斜體/刪除線/上下標/底線]等文字格式，請移除文字格式後再轉檔!!";
                            Node.InnerHtml = string.Format("<font color=\"Red\"  size=\"10\">{0}</font>{1}", ErrorMsg, Node.InnerHtml);
                            PicResult = true;
                            ParaphResult = true;
                        }
                        else if (TAG == "PIC")
                        {
                            ErrorMsg = "圖片含有[粗體/斜體/刪除線/上下標/底線]等格式，請移除圖片格式後再轉檔!!";
                            Node.InnerHtml = string.Format("<font color=\"Red\"  size=\"10\">{0}</font>{1}", ErrorMsg, Node.InnerHtml);
                            PicResult = true;
                            PicResult1 = true;
                        }
                    }

                }
                else
                {
                    _logger.Info(string.Format("檢查文件中不含有［{0}］格式。", TAGArr[i]));
                }
            }
            if (PicResult)
            {
                CreatHtm(path,doc, PicResult1, ParaphResult);
            }
            // Reached only when no format problem was found, because CreatHtm always throws.
            Util_001.GC_Collection();
        }
        //產生另存新檔
        private void CreatHtm(string path,HtmlDocument htmlDoc, bool PICResult, bool ParaphResult)
        {
            // The code follows the flags: both set gives ER10020003, label only gives ER10020002,
            // image only gives ER10020001. In CheckFont each branch that sets PICResult also sets
            // at least one of the other two flags, so the code is never empty from there.
            string ErrorCode = "";
            string ErrorMsg = "";

            if (PICResult == true && ParaphResult == true)
            {
                ErrorCode = "ER10020003";
                ErrorMsg = "圖片以及欄位名稱或段落編號含有[粗體/斜體/刪除線/上下標/底線]等格式，請移除格式後再轉檔!!";
            }
            else if (ParaphResult == true)
            {
                ErrorCode = "ER10020002";
                ErrorMsg = "欄位名稱或段落編號含有[粗體/斜體/刪除線/上下標/底線]等文字格式，請移除文字格式後再轉檔!!";
            }
            else if (PICResult == true)
            {
                ErrorCode = "ER10020001";
                ErrorMsg = "圖片含有[粗體/斜體/刪除線/上下標/底線]等格式，請移除圖片格式後再轉檔!!";
            }
            Encoding code = CharacterUtil.GetEncodeType(path);
            string tmppath = path.Substring(0, path.ToLower().LastIndexOf(".htm")) + "TTC.htm";
            System.IO.File.Copy(path, tmppath,true);

            System.IO.File.WriteAllText(tmppath, htmlDoc.DocumentNode.InnerHtml, code);
            _logger.Info(ErrorMsg);
            System.Diagnostics.Process.Start("xdg-open", "\"" + tmppath + "\"");

            throw new MainForm.MyException(ErrorCode);
        }

        #region 擷取<img> Tag檢查

        /// <summary>
        /// 圖形(指定代表圖)格式檢查
        /// </summary>
        /// <param name="NodeValue"></param>
        /// <returns></returns>
        private string CheckTAG(string NodeValue)
        {
            // A label needs both brackets somewhere in the text, not necessarily as a pair.
            // Example: '<img src=x>【a】' gives 'Paraph' and then 'PICParaph'.
            string strCheckTAG = "";
            if (NodeValue.IndexOf("【") > -1 && NodeValue.IndexOf("】") > -1)
            {
                strCheckTAG = "Paraph";
            }
            //20090223新增張貼圖片格式為灰色不能貼
            if (NodeValue.IndexOf("<img") > -1)
            {
                strCheckTAG = "PIC" + strCheckTAG;
            }
            return strCheckTAG;
        }

        #endregion 擷取<img> Tag檢查

        private void CheckSpecialFont(string htmltxt, string path)
        {
            // There are two outcomes. A span styled with font-family:Symbol throws after writing
            // and opening the marked copy. Any other family outside the allowed list raises a
            // question dialog instead.
            bool FontResult = true;
            bool FontResult2 = true;
            string LeftTag = "<span";
            string RightTag = "</span>";
            int LPos = 0; int RPos = 0;
            string ErrorMsg1 = string.Format("<font style='font-family:\"新細明體\",serif'  color=\"Red\"  size=\"10\">{0}</font>", "請避免使用字體'Symbol'或word[插入/符號/Symbol]功能。");
            string ErrorMsg2 = string.Format("<font style='font-family:\"新細明體\",serif'  color=\"Blue\"  size=\"10\">{0}</font>", "文件中有使用其他字體，請調整字體（中文字請設定為新細明體、英文字請設定為Times New Roman）。");
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(htmltxt);
            HtmlNode body = doc.DocumentNode.SelectSingleNode("//body");
            if (body.InnerHtml.IndexOf("<span") > -1)
            {
                foreach (HtmlNode node in body.SelectNodes("//span"))
                {
                    var style = node.GetAttributeValue("style", null);
                    string key = node.OuterHtml;
                    LPos = key.IndexOf(LeftTag);
                    if (key.IndexOf(RightTag) >= 0 && style != null)
                    {
                        if (style.IndexOf("font-family:") > -1)
                        {
                            style = style.Replace("\r\n", "");
                            // The Symbol test runs before spaces are removed, so 'font-family:
                            // Symbol' with a space is not caught here. It still fails the
                            // allowed-font test below.
                            if (style.IndexOf("font-family:Symbol") > -1)
                            {
                                RPos = key.IndexOf(RightTag) + RightTag.Length;
                                key = key.Substring(LPos, RPos - LPos);
                                HtmlNode msg1 = HtmlNode.CreateNode((ErrorMsg1));
                                node.ParentNode.InsertAfter(msg1, node);
                                FontResult = false;
                            }
                            style = style.Replace(" ", "");
                            style = style.Replace("　", ""); //中文空白
                            // Allowed fonts are compared after spaces are removed, so a family
                            // written with spaces matches 'TimesNewRoman'. Any other font-family
                            // value sets FontResult2 and adds the blue notice.
                            if (style.IndexOf("font-family:\"新細明體\"") < 0 &&
                               style.IndexOf("font-family:\"TimesNewRoman\"") < 0 &&
                               style.IndexOf("font-family:新細明體") < 0 &&
                               style.IndexOf("font-family:TimesNewRoman") < 0 &&
                               style.IndexOf("font-family:\"新細明體-ExtB\"") < 0 &&
                               style.IndexOf("font-family:新細明體-ExtB") < 0
                                )
                            {
                                RPos = key.IndexOf(RightTag) + RightTag.Length;
                                key = key.Substring(LPos, RPos - LPos);
                                HtmlNode msg2 = HtmlNode.CreateNode((ErrorMsg2));
                                node.ParentNode.InsertAfter(msg2, node);
                                FontResult2 = false;
                            }
                        }
                    }
                }
            }
            else
            {
                _logger.Info("檔案內無<span>推測為非正常word另存的htm，故不抓取字體檢核。");
            }
            if (!FontResult) //文字檢查只存在font-family:Symbol頭存在檢核訊息
            {
                string tmppath = path.Substring(0, path.ToLower().LastIndexOf(".htm")) + "TTC.htm";
                Encoding chartType = CharacterUtil.GetEncodeType(path);
                System.IO.File.Copy(path, tmppath, true);
                System.IO.File.WriteAllText(tmppath, doc.DocumentNode.InnerHtml, chartType);
                _logger.Info("檔案有使用字體'font-family:Symbol'，為避免pdf顯示與htm不相同故阻擋使用此字體編輯。");

                System.Diagnostics.Process.Start("xdg-open", "\"" + tmppath + "\"");

                throw new Exception("請避免使用字體'Symbol'或word[插入/符號/Symbol]功能\r如有希臘字符號，請改用word[插入 / 方程式]或[插入 / 符號 / 拉丁文字 / 希臘文和科普特文]功能插入。");
            }
            if (!FontResult2) //存在非允許字體存在提醒詢問繼續或中斷
            {
                string tmppath = path.Substring(0, path.ToLower().LastIndexOf(".htm")) + "TTC.htm";
                Encoding chartType = CharacterUtil.GetEncodeType(path);
                System.IO.File.Copy(path, tmppath, true);
                System.IO.File.WriteAllText(tmppath, doc.DocumentNode.InnerHtml, chartType);
                string spath = "\"" + tmppath + "\"";
                System.Diagnostics.Process.Start("xdg-open", spath);

                // MessageBoxManager relabels the Yes and No buttons, so Yes means stop and No
                // means continue. Register and Unregister bracket only this one dialog.
                MessageBoxManager.Yes = "中斷"; MessageBoxManager.No = "繼續";
                MessageBoxManager.Register();
                var result = MessageBox.Show("電子申請允許的字體格式請參考填表須知：中文字請設定為新細明體、英文字請設定為Times New Roman，您的文件中有使用其他字體，請調整字體，以避免後續資料呈現問題。", "檢核", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                MessageBoxManager.Unregister();
                // Yes throws an exception with an empty message. No deletes the marked copy and
                // lets the conversion continue.
                if (result == DialogResult.Yes)
                {
                    throw new Exception("");
                }
                System.IO.File.Delete(tmppath);
            }
        }


        /// <summary>
        /// Dtext轉換
        /// </summary>
        /// <param name="htmltxt"></param>
        /// <returns></returns>
        public string ChangeParagraph(string htmltxt)
        {
            //先進行Dtext與annotation段落轉換
            if (htmltxt.IndexOf("</p>") > -1)
                htmltxt = htmltxt.Replace("</p>", "&lt;br/&gt;");
            // Paragraph ends and <br> become the escaped text '&lt;br/&gt;', so they survive as
            // literal markers. Markers directly touching a label, or sitting before &nbsp;, are
            // then dropped. Example: '</p>【x】</p>' becomes '&lt;br/&gt;【x】&lt;br/&gt;', then
            // '【x】&lt;br/&gt;', then '【x】'.
            if (htmltxt.IndexOf("<br>") > -1)
                htmltxt = htmltxt.Replace("<br>", "&lt;br/&gt;");
            //增加<br/>&lt;内容&gt;型态
            if (htmltxt.IndexOf("&lt;br/&gt;【") > -1)
                htmltxt = htmltxt.Replace("&lt;br/&gt;【", "【");
            //增加<br/>&nbsp;&lt;内容&gt;型态
            if (htmltxt.IndexOf("&lt;br/&gt;&nbsp;") > -1)
                htmltxt = htmltxt.Replace("&lt;br/&gt;&nbsp;", "&nbsp;");
            //增加&lt;内容&gt;<br/>型态
            if (htmltxt.IndexOf("】&lt;br/&gt;") > -1)
                htmltxt = htmltxt.Replace("】&lt;br/&gt;", "】");
            return htmltxt;
        }

        /// <summary>
        /// 驗證保留字表格，教正左右括弧的表徵是否正常
        /// </summary>
        public string[] PreValid()
        {
            // Collects bracketed strings from every entry except the four simple-form entries. For
            // forms whose sFormName contains 說明書, only brackets that are not a four-digit number
            // are returned. For any other form every bracketed string is returned.
            ArrayList tmpValidList = new ArrayList();
            foreach (Hashtable item in lexicalList)
            {
                if ((string)item["key"] == "專簡A" || (string)item["key"] == "專簡B" || (string)item["key"] == "商簡A" || (string)item["key"] == "商簡B")
                    continue;
                string kValue = (string)item["value"];
                if (this.sFormName.IndexOf("說明書") > -1)
                {
                    int length = kValue.IndexOf(lchar);
                    while (length > -1)
                    {
                        if (kValue.IndexOf(rchar) > -1)
                        {
                            string value1 = kValue.Substring(kValue.IndexOf(lchar), kValue.IndexOf(rchar) - kValue.IndexOf(lchar) + 1);
                            // Example: '【0012】' matches and is skipped, while '【ab】' is added to
                            // the list.
                            Match mN = Regex.Match(value1, @"【([0-9]{4})】$", RegexOptions.IgnoreCase);
                            if (!mN.Success)
                            {
                                tmpValidList.Add(value1);
                            }
                            // Scanning continues after the closing bracket. When a value still has
                            // 【 but no 】, scanning of that entry stops.
                            kValue = kValue.Substring(kValue.IndexOf(rchar) + 1);
                        }
                        else
                            break;
                        length = kValue.IndexOf(lchar);
                    }
                }
                else
                {
                    // Bracket pairs are cut from the first 【 to the first 】 each time, so for this
                    // entry the text between them is reported as it stands.
                    while (kValue.IndexOf(lchar) > -1 && kValue.IndexOf(rchar) > -1)
                    {
                        string value1 = kValue.Substring(kValue.IndexOf(lchar), kValue.IndexOf(rchar) - kValue.IndexOf(lchar) + 1);
                        tmpValidList.Add(value1);
                        kValue = kValue.Substring(kValue.IndexOf(rchar) + 1);
                    }
                }
            }
            return (string[])tmpValidList.ToArray(typeof(string));
        }

        /// <summary>
        /// 驗證保留字表格，教正左右括弧的表徵是否正常
        /// </summary>
        public string[] PreValid(string sFormName)
        {
            // Walks lexicalList once, keeping tmpnumber as the last paragraph number accepted,
            // starting from "0". Description and abstract entries get the paragraph check. Claims
            // entries get the label check, and all other entries return every bracketed string.
            // The once and once1 flags keep the paragraph check and the claims check active for
            // every later entry after the first matching one.
            ArrayList tmpValidList = new ArrayList();
            string tmpnumber = "0";
            bool once = false;
            bool once1 = false;
            try
            {
                foreach (Hashtable item in lexicalList)
                {
                    if ((string)item["key"] == "專簡A" || (string)item["key"] == "專簡B" || (string)item["key"] == "商簡A" || (string)item["key"] == "商簡B")
                        continue;
                    string kValue = (string)item["value"];
                    // Once a description or abstract entry has been handled on a DESCRIPTION or
                    // 說明書 form, once stays true, so every later entry also takes this branch.
                    if (item["key"].ToString().IndexOf("說明書") > -1||once || item["key"].ToString().IndexOf("摘要") > -1)
                    {
                        if (sFormName.IndexOf("DESCRIPTION") > -1 || sFormName.IndexOf("說明書") > -1)
                        {
                            once = true;
                            while (kValue.IndexOf(lchar) > -1)
                            {
                                if (kValue.IndexOf(rchar) > -1)
                                {
                                    // CheckValue throws when the first 】 is not after the first 【.
                                    CheckValue(kValue);
                                    string value1 = kValue.Substring(kValue.IndexOf(lchar), kValue.IndexOf(rchar) - kValue.IndexOf(lchar) + 1);
                                    // Accepts a four-digit number or a label that starts with 表,
                                    // 化, 數 or 圖. Example: '【0003】' and '【圖1】' match, and '【說明】'
                                    // gives an empty match.
                                    Match mN = Regex.Match(value1, @"【\d{4}】|【[表|化|數|圖][\w|\-]*】", RegexOptions.IgnoreCase);
                                    string[] tmpValue = value1.ToString().Split(new string[] { "【", "】" }, StringSplitOptions.RemoveEmptyEntries);
                                    // An empty match means the bracket has none of the accepted
                                    // forms, so it is reported as an incorrect paragraph number.
                                    if (mN.ToString().Equals(""))
                                    {
                                        if (!mN.Success)
                                        {
                                            tmpValidList.Add("不正確的段落編號：" + value1);
                                        }
                                    }
                                    else
                                    {
                                        string[] tmpValue1 = mN.ToString().Split(new string[] { "【", "】" }, StringSplitOptions.RemoveEmptyEntries);
                                        // Only a four-digit match takes part in the sequence
                                        // check. It must be exactly one more than tmpnumber.
                                        // Example: after 【0001】, 【0003】 gives 3 - 1 = 2, so three
                                        // message lines are added and the method returns at once.
                                        Match m1 = Regex.Match(tmpValue1[0].ToString(), @"\d{4}$", RegexOptions.IgnoreCase);

                                        if (m1.Success)
                                        {
                                            if (!mN.Success || (int.Parse(tmpValue1[0].ToString()) - int.Parse(tmpnumber) != 1))
                                            {
                                                tmpValidList.Add("【段落編號】欄位應從【0001】開始依序編號，並且不能重覆。\n例：【0001】【0002】【0003】\n");
                                                tmpValidList.Add("錯誤\n");
                                                tmpValidList.Add(tmpnumber + " 後面不應該接 " + tmpValue1[0].ToString() + "\n");
                                                return (string[])tmpValidList.ToArray(typeof(string));
                                            }
                                            else
                                            {
                                                tmpnumber = tmpValue1[0].ToString();
                                            }
                                        }
                                        else
                                        {
                                            if (!mN.Success)
                                            {
                                                tmpValidList.Add("不正確的段落編號：" + value1);
                                            }
                                        }
                                    }
                                    kValue = kValue.Substring(kValue.IndexOf(rchar) + 1);
                                }
                                else
                                    break;
                            }
                            // continue skips the claims branch and the plain branch below for this
                            // entry.
                            continue;
                        }
                    }

                    // Claims entries, and every entry after the first one, are checked only on 說明書
                    // forms.
                    if ((item["key"].ToString().IndexOf("申請專利範圍") > -1 || once1) && sFormName.IndexOf("說明書") > -1)
                    {
                        once1 = true;
                        while (kValue.IndexOf(lchar) > -1)
                        {
                            if (kValue.IndexOf(rchar) > -1)
                            {
                                string value1 = kValue.Substring(kValue.IndexOf(lchar), kValue.IndexOf(rchar) - kValue.IndexOf(lchar) + 1);

                                // Claims accept 【第N項】 at the end, four-digit numbers, and labels
                                // starting with 表, 化, 數 or 圖. Anything else is returned exactly as
                                // written, e.g. '【xy】'.
                                Match mN = Regex.Match(value1, @"【第\d+項】$|【\d{4}】|【[表|化|數|圖][\w|\-]*】", RegexOptions.IgnoreCase);

                                if (!mN.Success)
                                    tmpValidList.Add(value1);

                                kValue = kValue.Substring(kValue.IndexOf(rchar) + 1);
                            }
                            else
                                break;
                        }
                    }
                    else
                    {
                        // Every other entry returns each complete 【...】 pair it contains.
                        while (kValue.IndexOf(lchar) > -1 && kValue.IndexOf(rchar) > -1)
                        {
                            string value1 = kValue.Substring(kValue.IndexOf(lchar), kValue.IndexOf(rchar) - kValue.IndexOf(lchar) + 1);
                            tmpValidList.Add(value1);
                            kValue = kValue.Substring(kValue.IndexOf(rchar) + 1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including an unpaired bracket from CheckValue, discards the
                // partial list, is logged, and is rethrown as MyException with the same message.
                tmpValidList.Clear();
                _logger.Error("確認中括號位置發生錯誤：" + ex.ToString());
                throw new MyException(ex.Message);
            }

            return (string[])tmpValidList.ToArray(typeof(string));
        }
        private void CheckValue(string value)
        {
            // Fails when the first 】 sits at or before the first 【. Example: 'a】b【c】' has 】 at 1
            // and 【 at 3, so it throws.
            if (value.IndexOf(rchar) <= value.IndexOf(lchar))
            {
                _logger.Error(string.Format("欄位左右括號【】需成對存在。===> [{0}]",value));
                throw new MyException("欄位左右括號【】需成對存在。\n" + value);
            }
        }
        /// <summary>
        /// 將html檔解析讀入，變數htmltext
        /// 注意路徑
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public string getHtmlAllText(string path)
        {
            // Runs the pipeline in order. RemoveComment validates and strips the file, and
            // text-type forms get break markers. Images are resolved to files, Base64-encoded and
            // appended to imagesXml. Format tags and tables are rewritten as escaped text, and the
            // body's text becomes htmltext. imagesDictionary is cleared at the start, but
            // imagesXml is only appended to.
            string imgname = "";
            imagesDictionary.Clear();
            string txt = RemoveComment(path);


            // Abstract, description, claims and sequence-list definitions keep paragraph breaks as
            // escaped markers. Every other form just drops <br>.
            if (xml != null)
            {
                if (xml.DocumentElement.Name.IndexOf("摘要") > -1
                    || xml.DocumentElement.Name.IndexOf("說明書") > -1
                    || xml.DocumentElement.Name.IndexOf("申請專利範圍") > -1
                    || xml.DocumentElement.Name.IndexOf("序列表") > -1
                    )
                    {
                    txt = ChangeParagraph(txt);
                }
                else if (txt.IndexOf("<br>") > -1)
                    txt = txt.Replace("<br>", "");
                
            }
    
            Dictionary<string, string> images2 = new Dictionary<string, string>();
            FileInfo file = new FileInfo(path);

            HtmlDocument htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(txt);

            // Rejects a document that still uses the old certificate reissue label.
            CheckOldABForm(txt);
            string FileName = file.Name;
            int imgTagCount = 0;
                try
                {
                    ConvertParser.ConvertHTML2PDF.WriteLog(string.Format("<==== 開始執行 ---> {0}", "圖檔、格式、圖標籤與路徑檢查"));
                //比對原稿圖片數量 
                //20211023                
                imgTagCount = CountOriPic(htmlDoc, imgTagCount, FileName);

                // For each <img>: normalise its src, swap in the v:imagedata file recorded in
                // imgTable, and locate the file relative to the HTML folder. Then read the file
                // into Base64 and replace the tag's content with an escaped placeholder '<img ...
                // file="name">' that later becomes text.
                if (htmlDoc.DocumentNode.SelectNodes("//img") != null)
                {
                    foreach (HtmlNode img in htmlDoc.DocumentNode.SelectNodes("//img"))
                    {
                        
                        string src = img.Attributes["src"].Value;
                        // wi and he are emitted only when width or height is present and
                        // non-empty. Example: width="200" gives ' wi="200" ', and a missing width
                        // gives nothing.
                        string picWidth = img.Attributes["width"] == null || img.Attributes["width"].Value == null || img.Attributes["width"].Value == "" ? "" : " wi=\"" + img.Attributes["width"].Value + "\" ";
                        string picHeight = img.Attributes["height"] == null || img.Attributes["height"].Value == null || img.Attributes["height"].Value == "" ? "" : " he=\"" + img.Attributes["height"].Value + "\" ";

                        src = UseURIenCode(src);
                        src = src.Replace("\\", "/");
                        string v_shapes = string.Empty;								// "v:shape"之值
                        if (img.Attributes.Contains("v:shapes"))
                            v_shapes = img.Attributes["v:shapes"].Value;
                        else
                            v_shapes = "";
                        string tmpsrc = "";
                        // Only tags carrying v:shapes consult imgTable. The first pair whose key
                        // equals this src supplies the replacement file name and is then removed,
                        // so a second tag with the same src takes the next pair.
                        if (!string.IsNullOrEmpty(v_shapes))   //如果不是自有格式圖片
                        {
                            for (int i = 0; i < imgTable.Count; i++)
                            {
                                KeyValuePair<string, string> item = imgTable[i];
                                if (item.Key.ToString() == src)
                                {
                                    tmpsrc = imgTable[i].Value.ToString();
                                    tmpsrc = System.IO.Path.GetFileName(tmpsrc);
                                    var remove = new KeyValuePair<string, string>(imgTable[i].Key.ToString(), imgTable[i].Value.ToString());
                                    imgTable.Remove(remove);
                                    GC.Collect();
                                    GC.WaitForPendingFinalizers();
                                    break;
                                }
                            }
                            if (tmpsrc != null)
                            {
                                tmpsrc = tmpsrc.Replace("\\", "/");
                                if (tmpsrc.IndexOf("/") > -1)
                                    tmpsrc = tmpsrc.Substring(tmpsrc.LastIndexOf("/") + 1);
                            }
                        }
                        // The directory part of src is kept and only the file name is replaced.
                        // Example: 'a_files/image001.gif' with image data 'image002.png' becomes
                        // 'a_files/image002.png'.
                        if (!string.IsNullOrEmpty(tmpsrc))
                        {
                            if (src.IndexOf("/") > -1)
                            {
                                src = src.Substring(0, src.LastIndexOf("/") + 1) + tmpsrc;

                            }
                            else
                                src = tmpsrc;
                        }

                        // When src does not resolve from the working directory, it is rebuilt from
                        // the HTML file's folder. Each path segment that exists there is appended
                        // and the rest are skipped; e.g. 'x/a_files/i.png' becomes
                        // '<folder>/a_files/i.png' when 'x' is absent.
                        if (!File.Exists(src))
                        {
                            string[] tmpsrc1 = src.Split(new char[] { '/' });
                            src = file.DirectoryName;
                            foreach (string item in tmpsrc1)
                            {
                                
                                if (File.Exists(src + "/" + item) || Directory.Exists(src + "/" + item))
                                    src = src + "/" + item;
                            }
                        }


                        #region 取出文件的代表圖
                        _logger.Info(string.Format("========>檢查[{0}]圖片路徑是否存在：[{1}]",FileName,src));
                        imgname = "";
                        // A missing file leaves imgname empty. The placeholder then gets file="",
                        // and images2 stores the empty key only once.
                        if (File.Exists(src))
                        {
                            FileInfo imgfile = new FileInfo(src);
                            byte[] imageData = File.ReadAllBytes(src);
                            string imageDataBase64 = Convert.ToBase64String(imageData);
                            // Only the first image with a given file name is stored, even when two
                            // folders hold different files with that name.
                            if (!imagesDictionary.ContainsKey(imgfile.Name))
                                imagesDictionary.Add(imgfile.Name, imageDataBase64);
                            imgname = imgfile.Name;
                        }
                        #endregion

                        img.Attributes["src"].Value = src;

                        if (!images2.ContainsKey(imgname))
                            images2.Add(imgname, src);



                        // ValidatePath throws when the file name or path has characters outside
                        // Big-5 or one of the characters it rejects.
                        ValidatePath(src,FileName);

                        // The placeholder names the file only, with a fixed img-format of jpg,
                        // whatever the actual file type.
                        string strInnerHtml = "<img " + picWidth + picHeight + " file=\"" + imgname + "\" img-format=\"jpg\" ></img>";
                        _logger.Info(string.Format("========>產生[{0}]圖片對應tag資訊：[{1}]", FileName, strInnerHtml));
                        // The placeholder is stored HTML-encoded, so it stays as text when the
                        // body's text is read and is decoded back into a tag later.
                        img.InnerHtml = XmlAttributeEncode(strInnerHtml);

                        Util_001.GC_Collection();
                    }
                }
                ConvertParser.ConvertHTML2PDF.WriteLog(string.Format("====> 結束執行 --->  {0}", "圖檔、格式、圖標籤與路徑檢查"));
                ConvertParser.ConvertHTML2PDF.WriteLog(string.Format("<==== 開始執行 ---> {0}", "下底線、斜體、粗體、刪除線、上標、下標的處理"));
                string[] TAG = { "u", "i", "b", "s", "sup", "sub" };//下底線、斜體、粗體、刪除線、上標、下標

                // Each u, i, b, s, sup and sub element loses its attributes. Its content is
                // replaced by the encoded text '<tag>content</tag>', so the formatting survives
                // text extraction as literal tags. Content that is empty after filterString leaves
                // the element alone.
                for (int i = 0; i < TAG.Length; i++)
                {
                    if (htmlDoc.DocumentNode.SelectNodes("//" + TAG[i]) != null)
                    {
                        foreach (HtmlNode Node in htmlDoc.DocumentNode.SelectNodes("//" + TAG[i]))//下底線、斜體、粗體、刪除線、上標、下標
                        {
                            #region 取出內容移除標籤

                            Node.Attributes.RemoveAll();
                            string strInnerHtml1 = filterString(Node.InnerHtml);

                            if (!String.IsNullOrEmpty(strInnerHtml1))
                            {
                                Node.InnerHtml = XmlAttributeEncode(Node.InnerHtml.Replace(Node.InnerHtml,
                                    "<" + TAG[i] + ">" + strInnerHtml1 + "</" + TAG[i] + ">"));
                            }
                            GC.Collect();
                            GC.WaitForPendingFinalizers();
                            #endregion 取出內容移除標籤
                        }
                    }
                }
                ConvertParser.ConvertHTML2PDF.WriteLog(string.Format("====> 結束執行 ---> {0}", "下底線、斜體、粗體、刪除線、上標、下標的處理"));
                // In each table cell, images are unwrapped and stripped of class and style. A cell
                // with no image or nested table is flattened to its text. A flattened cell whose
                // text has both brackets throws, because labels are not accepted inside tables.
                if (htmlDoc.DocumentNode.SelectNodes("//td") != null)
                {
                    foreach (HtmlNode Node in htmlDoc.DocumentNode.SelectNodes("//td"))
                    {
                        #region 清除表格中的非圖片標籤
                        if (Node.SelectNodes(".//img") != null)
                        {
                            foreach (HtmlNode Imgs in Node.SelectNodes(".//img"))
                            {
                                // Replacing the img with its first child puts the encoded
                                // placeholder text where the tag was.
                                if (Imgs.ChildNodes.Count > 0)
                                {
                                    HtmlNode ReplaceNode = Imgs.FirstChild;
                                    Imgs.ParentNode.ReplaceChild(ReplaceNode, Imgs);
                                }
                                if (Imgs.Attributes["class"] != null)
                                {
                                    Imgs.Attributes["class"].Remove();
                                }
                                if (Imgs.Attributes["style"] != null)
                                {
                                    Imgs.Attributes["style"].Remove();
                                }
                            }
                        }
                        #endregion

                        //20090219將表格中含有<>等html專用標籤字元用實體字元來取代                        
                        if (Node.SelectNodes(".//table") == null && Node.SelectNodes(".//img") == null)
                        {
                            string NodeValue = Node.InnerText;
                            if (NodeValue.IndexOf("【") > -1 && NodeValue.IndexOf("】") > -1)
                            {
                                string strValue = string.Empty;
                                // The message shows the text of the cell's grandparent, normally
                                // the table. It is split on CRLF, the trimmed non-empty lines are
                                // joined with ';', and the result is cut to 200 characters plus
                                // '...'.
                                string strDes = Node.ParentNode.ParentNode.InnerText.Trim();
                                string[] tmps = strDes.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (var item in tmps)
                                {
                                    if (item.Trim() != "")
                                    {
                                        strValue += item.Trim() + ";";
                                    }
                                }
                                if (strValue.Length > 200)
                                {
                                    strValue = strValue.Substring(0, 200) + "...";
                                }

                                throw new Exception("[" + strValue + "]之表格格式異常，請重新製作再行轉檔。");
                            }
                            else
                            {
                                Node.InnerHtml = NodeValue;

                            }
                        }
                    }
                }
                //20090310新增表格標頭tr移除class及(縮排)其他屬性
                if (htmlDoc.DocumentNode.SelectNodes("//table/tr") != null)
                {
                    // class and style are removed from rows that are direct children of a table.
                    foreach (HtmlNode Node in htmlDoc.DocumentNode.SelectNodes("//table/tr"))//20090310 新增移除屬性
                    {
                        if (Node.Attributes["class"] != null)
                        {
                            Node.Attributes["class"].Remove();
                        }
                        if (Node.Attributes["style"] != null)
                        {
                            Node.Attributes["style"].Remove();
                        }
                    }
                }

                // Tables lose class and style on themselves and on all descendants. Each table's
                // own markup is then escaped and set back as its content, so the whole table
                // survives as literal text. HTML2XML later wraps these tables in CDATA.
                if (htmlDoc.DocumentNode.SelectNodes("//table") != null)
                {
                    foreach (HtmlNode Node in htmlDoc.DocumentNode.SelectNodes("//table"))//20090223移除table屬性[登錄費用巢狀表格]
                    {
                        if (Node.Attributes["class"] != null)
                        {
                            Node.Attributes["class"].Remove();
                        }
                        if (Node.Attributes["style"] != null)
                        {
                            Node.Attributes["style"].Remove();
                        }
                        if (Node.SelectNodes(".//*") != null)
                        {
                            foreach (var item1 in Node.SelectNodes(".//*"))
                            {
                                if (item1.Attributes["class"] != null)
                                {
                                    item1.Attributes["class"].Remove();
                                }
                                if (item1.Attributes["style"] != null)
                                {
                                    item1.Attributes["style"].Remove();
                                }
                            }
                        }
                        string resultvalue = Node.OuterHtml.Replace("<", "&lt;").Replace(">", "&gt;");
                        Node.InnerHtml = resultvalue;
                    }


                }

                    //紀錄圖片數量
                    int imgDicCount = imagesDictionary.Count;
                    #region 將文件的圖片存至imageXml

                    // Sequence numbers follow the enumeration order of imagesDictionary, starting
                    // at 1. The src attribute comes from images2 under the same file name, which
                    // is stored whenever the Base64 entry is.
                    if (imagesDictionary.Count > 0)
                    {
                        XmlDocument doc2 = new XmlDocument();
                        XmlElement node_images = doc2.CreateElement("images");//建立imgeXml根NODE
                        int sequence = 0;
                    _logger.Info(string.Format("========>[{0}]欲放入imageXml內的圖片數量：[{1}]", FileName, imagesDictionary.Count));
                    _logger.Info(string.Format("========>逐一將[{0}]圖片資訊放於imageXml內。", FileName));
                        foreach (string key in imagesDictionary.Keys)
                        {
                            string value = (string)imagesDictionary[key];
                            XmlElement imgNode = doc2.CreateElement("image");//建立imgeXml NODE

                            XmlAttribute fileName = doc2.CreateAttribute("fileName");
                            XmlAttribute filePath = doc2.CreateAttribute("src");
                            XmlAttribute imgSequence = doc2.CreateAttribute("sequence");
                            fileName.Value = key;//圖片檔名
                            imgSequence.Value = (++sequence).ToString();
                            filePath.Value = images2[key];//使用字典內容存圖檔路徑取代原始目錄

                            imgNode.Attributes.Append(fileName);
                            imgNode.Attributes.Append(imgSequence);
                            imgNode.Attributes.Append(filePath);
                            imgNode.InnerText = value;//設定字典key
                            //將圖片內容物件放入ArrayList
                            imagesXml.Add(imgNode.OuterXml);
                            //移除屬性
                            imgNode.RemoveAll();
                            GC.Collect();
                            GC.WaitForPendingFinalizers();
                        }
                    _logger.Info(string.Format("========>[{0}]最終放入imageXml內的圖片數量：[{1}]", FileName, imagesXml.Count));
                    #endregion
                }
                // Differences between the tag count, the Base64 count and the imagesXml count are
                // only logged; conversion continues.
                validateImgs(imgTagCount, imgDicCount, imagesXml.Count);
                // Any remaining </p> becomes an escaped break marker before the body text is
                // taken.
                htmlDoc.DocumentNode.InnerHtml = htmlDoc.DocumentNode.InnerHtml.Replace("</p>","&lt;br/&gt;");
                string bodyTxt = htmlDoc.DocumentNode.SelectSingleNode("//body").InnerText;
                    // & is escaped first, so filterString's decoding removes only one level.
                    // Example: the text "&lt;br/&gt;" becomes "&amp;lt;br/&amp;gt;", decodes to
                    // "&lt;br/&gt;" and ends as "<br/>".
                    string getTxt = CheckUniCodeWords(bodyTxt);
                    htmltext = filterString(getTxt);

                    // Drawing and application forms lose their literal <br/> markers here.
                    htmltext = filterDrawingBR(htmltext);
                    return htmltext;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        #region Validate

        private void CheckOldABForm(string htmltxt)
        {
            if (htmltxt.IndexOf("【專利證書補發申請書】") > -1)
            {
                throw new MyException("【專利證書補發申請書】已改名為【專利證書補(換)發申請書】");
            }
        }
        #endregion
        /// <summary>
        /// Used on the body text and on each lexical value in produceXML, always just before
        /// filterString.
        /// </summary>
        private string CheckUniCodeWords(string bodyTxt)
        {
            string getTxt = bodyTxt.Replace("&", "&amp;");
            return getTxt;
        }
        private int CountOriPic(HtmlDocument doc, int imgTagCount, string FileName)
        {
            // Returns the number of <img> nodes, or the count passed in (0 from getHtmlAllText)
            // when there are none.
            if (doc.DocumentNode.SelectNodes("//img") != null)
            {
                imgTagCount = doc.DocumentNode.SelectNodes("//img").Count;
                _logger.Info(string.Format("========>計算[{0}]原始檔案圖片節點數量：[{1}]", FileName, imgTagCount));
            }
            else
            {

                _logger.Info(string.Format("========>計算[{0}]原始檔案圖片節點數量：[{1}]", FileName, imgTagCount));
            }
            return imgTagCount;
        }

        private string filterDrawingBR(string htmltext)
        {
            // The test reads the Htmltext property, which is the htmltext field that
            // getHtmlAllText assigned just before the call. When that text has any listed
            // drawing-form or application word, every literal <br/> is removed.
            if (Htmltext.IndexOf("設計圖式") > -1
              || Htmltext.IndexOf("發明圖式") > -1
              || Htmltext.IndexOf("新型圖式") > -1
              || Htmltext.IndexOf("衍生設計圖式") > -1
              || Htmltext.IndexOf("申請書") > -1
              || Htmltext.IndexOf("基本資料") > -1)
            {
                if (htmltext.IndexOf("<br/>") > -1)
                    htmltext = htmltext.Replace("<br/>", "");
            }

            return htmltext;
        }
        private void validateImgs(int imgTagCount, int imageCount, int imagesXml)
        {
            // Each pair of counts is compared separately and only logged, so one missing image can
            // produce up to three log entries.
            if(imgTagCount != imageCount)
            {
                _logger.Error(string.Format("原始檔案圖片數量，比對轉base64之後的圖片數量比對不符。原始圖片：[{0}]、轉base64之後：[{1}]", imgTagCount, imageCount));
            }
            if (imgTagCount != imagesXml)
            {
                _logger.Error(string.Format("原始檔案圖片數量，比對插入images圖片數量比對不符。原始圖片：[{0}]、插入images圖片：[{1}]", imgTagCount, imagesXml));
            }
            if (imageCount != imagesXml)
            {
                _logger.Error(string.Format("轉base64之後的圖片數量，比對插入images圖片數量比對不符。轉base64之後：[{0}]、插入images圖片：[{1}]", imageCount, imagesXml));
            }
        }

        private void CheckTrTd(string doc, string path)
        {
            // For each row, ValidateText clears the cells and measures the text left in the row.
            // Any text outside cells marks the row, writes the marked copy, opens it and throws
            // ER10020005 on the first such row.
            string ErrorMsg = "表格組成異常，請將表格重新製作!!";
            HtmlDocument htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(doc);
            if (htmlDoc.DocumentNode.SelectNodes("//table/tr") != null)
            {
                foreach (HtmlNode Node in htmlDoc.DocumentNode.SelectNodes("//table/tr"))
                {
                    if (Node.SelectNodes("//td").Count > 0)
                    {
                        if (ValidateText(Node) > 0)
                        {
                            Node.InnerHtml = string.Format("<font color=\"Red\"  size=\"10\">{0}</font>{1}", ErrorMsg, Node.InnerHtml);
                          
                            Encoding ecode= CharacterUtil.GetEncodeType(path);
                            string tmppath = path.Substring(0, path.ToLower().LastIndexOf(".htm")) + "TTC.htm";
                            System.IO.File.Copy(path, tmppath, true);

                            System.IO.File.WriteAllText(tmppath, htmlDoc.DocumentNode.InnerHtml, ecode);

                            _logger.Info(ErrorMsg);
                            System.Diagnostics.Process.Start("xdg-open", "\"" + tmppath + "\"");

                            throw new MainForm.MyException("ER10020005");
                        }
                    }
                }
            }
        }

        private int ValidateText(HtmlNode tr)
        {
            // '//td' selects every cell in the loaded document, and RemoveAll clears their
            // children and attributes. The row's remaining InnerText therefore counts only text
            // outside cells. Example: '<tr> x <td>a</td></tr>' leaves ' x ', which filterString
            // turns into 'x', length 1.
            var doc = tr;
            foreach (var item in doc.SelectNodes("//td"))
            {
                item.RemoveAll();
            }
            var val = tr.InnerText;
            val = filterString(val);
            return val.Length;
        }
        private void ValidatePath(string imagedatasrc,string FileName)
        {
            // The characters rejected depend on Global: '&' when isWordAddIn is set, none when
            // isMsWord is set, and '#' and '&' otherwise. checkBig5Range either throws or returns
            // true, so both comparisons always run when it does not throw.
            string BIG5Word = "";
            string Word ="";

            char[] OriPath = imagedatasrc.ToCharArray();
            char[] FileNameChar = FileName.ToCharArray();
            if(Global.isWordAddIn)
            {
                BIG5Word = "&";
                Word = "&";
            }
            else if(Global.isMsWord)
            {
                BIG5Word = "";
                Word = "";
            }
            else
            {
                BIG5Word = "#&";
                Word = "#&";
            }
            char[] CompareWord = Word.ToCharArray();
            char[] CompareWord2 = BIG5Word.ToCharArray();
            if (checkBig5Range(FileName.ToCharArray()))
            {
                CompareBig5Result(FileName, FileNameChar, CompareWord2);
            }
            if (checkBig5Range(OriPath))
            {
                CompareBig5Result(FileName, OriPath, CompareWord);
            }
        }
        private void CompareBig5Result(string FileName ,char[] OriPath, char[] CompareWord)
        {
            // Throws on the first rejected character found. Example: with '#&' and the name
            // 'a#b.htm', the message names the file and '#'.
            foreach (var word in CompareWord)
            {
                foreach (var Ori in OriPath)
                {
                    if (Ori.Equals(word))
                    {
                        if (Ori.Equals("}") || Ori.Equals("{"))
                        {
                            throw new Exception(string.Format("檔案名稱不可含有特殊符號或是空白字元。"));
                        }
                        else
                        {
                            throw new Exception(string.Format("檔案名稱：(" + FileName + ")不可含有特殊符號" + Ori + "或是空白字元"));
                        }
                    }
                }
            }
        }
        private string XmlAttributeEncode(string raw)
        {
            // HTML-encodes the text first. Control characters below 0x20, and characters from 0x80
            // to 0xFF that remain afterwards, become hex references. Example: a tab becomes
            // '&#x9;'. CJK characters are copied unchanged.
            string htmlstring = HttpUtility.HtmlEncode(raw);
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < htmlstring.Length; i++)
            {
                char c = htmlstring[i];
                if (c >= 0x00 && c < 0x20 || c > 0x7f && c <= 0xff)
                {
                    result.AppendFormat("&#x{0:x};", (byte)c);
                }
                else
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Pair list that, unlike a dictionary, allows repeated keys. Remove with an equal pair
        /// deletes the first matching entry, because KeyValuePair compares by value.
        /// </summary>
        public class ListWithDuplicates : List<KeyValuePair<string, string>>
        {
            public void Add(string key, string value)
            {
                var element = new KeyValuePair<string, string>(key, value);
                this.Add(element);
            }
        }
        private void getImageData(string html,string path)
        {
            bool BoolResult = false;
            string result = html;
            imgTable = new ListWithDuplicates();
            string tag = "<v:shape";
            string tag2 = "v:shapes";
            int tagPosition = html.IndexOf(tag);
            int fromPosition = html.IndexOf(tag2) + tag2.Length;
            while (tagPosition > -1 && fromPosition > tagPosition)
            {
                // '<v:shapetype' also begins with '<v:shape'. Such a tag is skipped by cutting the
                // text just past its opening.
                if (html.IndexOf("<v:shapetype") == tagPosition)
                {
                    html = html.Substring(html.IndexOf("<v:shapetype")+ "<v:shapetype".Length);
                    tagPosition = html.IndexOf(tag);
                    fromPosition = html.IndexOf(tag2) + tag2.Length;
                    continue;
                }
                // The result is false when an '<img' appears before the next '-->' after this tag.
                // Such a block is then skipped up to the end of that comment.
                bool TagResult = p_CheckIMGTagPosition(html, tagPosition);

                if (!TagResult)
                {
                    //進一步判斷：如果在未讀到角落圖片一開始前，已碰到註解結束，已此為主
                    html = html.Substring(tagPosition);//刪除非角落圖片前段部分
                    html = html.Substring(html.IndexOf("-->") + "-->".Length);
                    tagPosition = html.IndexOf(tag);
                    fromPosition = html.IndexOf(tag2) + tag2.Length;

                    continue;
                }
                // The block runs from '<v:shape' up to and including the 'v:shapes' attribute name
                // that follows it.
                string v_shapes = html.Substring(tagPosition, fromPosition - tagPosition);
                CheckPIC(v_shapes, result, path);    //檢查圖形是否被翻轉
                CheckStyle_wrap_IMG(v_shapes, result, path);   //檢查圖形是否有設定文繞圖
                int pos = html.IndexOf(v_shapes);//找到[角落群組]相對於全文的數值位置
                string searchTag = html.Substring(0, pos);
                // BoolResult is false until one block has been fully processed, so a block
                // preceded by field-code text and QUOTE can be skipped only from the second
                // processed block on.
                if (searchTag.IndexOf("if supportFields]") > -1 //角落圖片
                    && searchTag.IndexOf("QUOTE") > -1 && BoolResult != false)// 若"文繞圖"檢驗出現問題阻擋轉檔；程式會跳至此不再檢驗以免程式繁雜報錯
                {
                    html = html.Substring(html.IndexOf("v:shapes") + "v:shapes".Length);
                    tagPosition = html.IndexOf(tag);
                    fromPosition = html.IndexOf(tag2) + tag2.Length;
                    continue;
                }
                string picSource = getWoldImageDataSRC(v_shapes); //取得所有父node群組節點html之所有角落圖片檔情報
                string keyword = "src=\"";
                string SearchTag = "<img";    
                // Src is the value of the first 'src="' after '<img' in the block, URL-decoded. A
                // pair is stored only when the block also contains v:imagedata.
                string findSrcValue = v_shapes.Substring(v_shapes.IndexOf(SearchTag) + SearchTag.Length);//取得所有節點之後的第一張角落圖片名稱
                string Src = findSrcValue.Substring(findSrcValue.IndexOf(keyword) + keyword.Length);//取得所有節點之後的第一張角落圖片名稱
                Src = Src.Substring(0, Src.IndexOf("\""));//移除引號，圖片名稱多傳扣除引號
                Src = UseURIenCode(Src);
                if (picSource != "")
                {
                    imgTable.Add(Src, picSource);
                }

                // Scanning resumes after the 'v:shapes' text, so the next '<v:shape' found belongs
                // to a later block.
                html = html.Substring(fromPosition);
                tagPosition = html.IndexOf(tag);
                fromPosition = html.IndexOf(tag2) + tag2.Length;
                BoolResult = true;//可進行角落圖片之判定
            }
        }
        /// <summary>
        /// 圖片限制不允許設定word>檔案格式>[版面配置][文繞圖]設定為文繞圖之風格
        /// </summary>
        /// <param name="key"></param>
        /// <param name="htmltxt"></param>
        /// <param name="path"></param>
        private void CheckStyle_wrap_IMG(string key, String htmltxt, String path)
        {
            // Reparses the whole document on each call, and each <p> with v:shape markup that
            // IsWrap reports as wrapped gets a notice before it. The outcome depends on the whole
            // document, so the first block checked already throws ER10020011 when any paragraph
            // holds a wrapped shape.
            bool PicResult = false;
            string ErrorMsg = "圖片含有word的「版面配置」>>「文繞圖」的樣式，請改選「與文字排列」樣式後再轉檔!!";
            string ShowErrMsg = string.Format("<font style='font-family:\"新細明體\",serif'  color=\"Red\"  size=\"8\">{0}</font>", ErrorMsg);
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(htmltxt);
            HtmlNode body = doc.DocumentNode.SelectSingleNode("//body");
            if (body.SelectNodes("//p").Count > 0)
            {
                foreach (HtmlNode pNode in body.SelectNodes("//p"))
                {
                    if (pNode.InnerHtml.IndexOf("<v:shape") != -1 && this.IsWrap(pNode.InnerHtml))//存在圖片並非以文繞圖排列
                    {
                        HtmlNode msg = HtmlNode.CreateNode((ShowErrMsg));
                        pNode.ParentNode.InsertBefore(msg, pNode);
                        PicResult = true;
                    }
                }

            }
            if (PicResult)
            {
                Encoding code = CharacterUtil.GetEncodeType(path);
                string tmppath = path.Substring(0, path.ToLower().LastIndexOf(".htm")) + "TTC.htm";
                System.IO.File.Copy(path, tmppath, true);

                System.IO.File.WriteAllText(tmppath, doc.DocumentNode.InnerHtml, code);
                _logger.Info("圖片含有word的「版面配置」>>「文繞圖」的樣式，請改選「與文字排列」，以避免造成PDF與XML組成時文字圖片順序顯示錯誤。");
                System.Diagnostics.Process.Start("xdg-open", "\"" + tmppath + "\"");

                throw new MainForm.MyException("ER10020011");
            }
        }
        private bool IsWrap(String SingleHtml)
        {
            // With a w:wrap element present, any one of the listed wrap types counts as wrapped.
            // Without one, all four mso-wrap-distance properties must appear. Example: markup with
            // only the left and right distances is not wrapped.
            bool AllCondition = false;
            List<String> Multiplenums = new List<String> { "type=\"square\"",
                                                          "type=\"tight\"",
                                                          "type=\"through\"",
                                                          "type=\"topAndBottom\"" };
            List<String> Simplenums = new List<String> { "mso-wrap-distance-left",
                                                        "mso-wrap-distance-top",
                                                        "mso-wrap-distance-right",
                                                        "mso-wrap-distance-bottom" };
            if (SingleHtml.Contains("w:wrap"))//新版word(新版word功能：<w:wrap>文繞圖：mso-wrap-style；密集文繞圖：mso-wrap-distance...)
            {
                foreach (string variable in Multiplenums)//角落圖檔存在
                {
                    if ((SingleHtml.IndexOf(variable) > -1))
                    {
                        AllCondition = true;
                        break;
                    }
                }
            }
            else 
            {
                int imgDetection = 0;
                foreach (string variable in Simplenums)
                {
                    if (SingleHtml.Contains(variable))
                    {
                        imgDetection = imgDetection + 1;
                    }
                }               
                if (imgDetection == 4)
                {
                    AllCondition = true;
                }
            }
            return AllCondition;
        }
        private bool p_CheckIMGTagPosition(string html, int StartTag)
        {
            // Example: in '<v:shape ...><img ...>-->' the img comes first, so the result is false.
            // When either '-->' or '<img' is missing after the tag, the result is true.
            bool result = false;
            //自"標籤"開始後讀取直到註解結束之位置
            string explain = html.Substring(StartTag);
            int explainPos = explain.IndexOf("-->");
            //自"標籤"開始讀取直到<img >***檢查是否<img >在註解內？是，則轉換當前圖片無異議
            int picPos2 = explain.IndexOf("<img");
            if (explainPos > picPos2 && explainPos != -1 && picPos2 != -1)
            {
                //<img存在註解之前，則判定文件的圖片是由此段牽制
                result = false;
            }
            else
            {
                //只要有一個不符合就TURE
                result = true;
            }
            return result;
        }
        private string getWoldImageDataSRC(String pnodehtml)
        {
            // Returns the first src value after '<v:imagedata', or an empty string when the block
            // has none. Example: '<v:imagedata src="a_files/i1.png"' gives 'a_files/i1.png'.
            string tag = "<v:imagedata";
            
            if (pnodehtml.IndexOf(tag) < 0)
            {
                return "";
            }
            pnodehtml = pnodehtml.Substring(pnodehtml.IndexOf(tag));
            pnodehtml = pnodehtml.Substring(pnodehtml.IndexOf("src=\"") + "src=\"".Length);
            pnodehtml = pnodehtml.Substring(0, pnodehtml.IndexOf("\""));
            GC.Collect();
            GC.WaitForPendingFinalizers();
            return pnodehtml;
        }

        /// <summary>
        /// 找出文件的下一個符合保留字的字根
        /// </summary>
        /// <returns></returns>
        private Token nextToken()
        {
            // Reads the next 【...】 from currentIndex and returns a Token for the first reserved
            // word it fits. A bracket that fits none is skipped by calling itself again. At the
            // end of the text it returns an empty token, which ends produceLexicalList.
            if (htmltext == null || currentIndex >= htmltext.Length)
                return new Token("", "");
            string token = "";
            //find special lchar and rchar
            #region 找出【】之間的字串
            token = getSpecialFormName(token);
            #endregion
            // Reserved words are tried in definition order, so the first matching element wins.
            foreach (Hashtable table in reservedWords)
            {
                //處理segment區格特別的標頭
                if (table["sequence"].ToString().Equals("true", StringComparison.CurrentCultureIgnoreCase))
                {
                    string tmpstr = table["value"].ToString();
                    string regex = @"^" + tmpstr + @"$|[\d| |-]" + tmpstr + @"】$|^【" + tmpstr + @"[\d| |-]";
                    if (Regex.Match(token, regex).Success || table["name"].ToString().Equals("figure"))
                    {
                        return new Token(table["value"].ToString(), token);
                    }
                }
                // Otherwise the token must equal the bracketed element name exactly, and the key
                // is that name without brackets.
                if (table["tag"].ToString().Equals(token))
                {
                    return new Token(token.Replace(lchar.ToString(), "").Replace(rchar.ToString(), ""), token);
                }
               // Three form titles are returned under a prefixed key so SetSimpleKey can append
               // their fixed case codes.
               if(token== "【發明專利申請案第三方意見書】" 
             && table["tag"].ToString().IndexOf("發明專利申請案第三方意見書")>-1)
                    return new Token("專簡A-發明專利申請案第三方意見書", "【專簡A-發明專利申請案第三方意見書】");

              if(token== "【代理人相關登記及變更事項申請書】" 
             && table["tag"].ToString().IndexOf("代理人相關登記及變更事項申請書")>-1)
                    return new Token("專簡A-代理人相關登記及變更事項申請書", "【專簡A-代理人相關登記及變更事項申請書】");

               if(token== "【新創產業積極型專利審查申請書】" 
             && table["tag"].ToString().IndexOf("新創產業積極型專利審查申請書")>-1)
                    return new Token("專簡A-新創產業積極型專利審查申請書", "【專簡A-新創產業積極型專利審查申請書】");
            }
            return nextToken();
        }

        private string getSpecialFormName(string token)
        {
            // Reads from currentIndex, moving it on by one per character, and collects from the
            // first 【 through the next 】. Example: at 'ab【X】c' it returns '【X】' and leaves
            // currentIndex just after 】. With no 】 it reads to the end and returns the partial
            // text.
            char[] tch = htmltext.ToCharArray(currentIndex, htmltext.Length - currentIndex);
            bool flag = false;
            foreach (char ch in tch)
            {
                currentIndex++;
                if (ch.Equals(lchar))
                {
                    flag = true;
                }
                if (flag)
                {
                    token += ch;
                }
                if (ch.Equals(rchar))
                {
                    flag = false;
                    break;
                }
            }
            return token;
        }


        /// <summary>
        /// 將HTML的分段資訊和XML的配對完畢
        /// 需注意fillInInfo是否已經建置lexicalList
        /// </summary>
        /// <returns></returns>
        public string HTML2XML()
        {
            // Builds the same tree as HTML2XML(ArrayList), but without Linkpdf links, case-code
            // fix-ups, title trimming, comma insertion or validation.
            if (lexicalList.Count <= 0)
                return "";
            XmlDocument doc = new XmlDocument();

            //裡面最先的一筆至為xml的root element
            Hashtable firstTable = (Hashtable)lexicalList[0];
            XmlNode rootElement = this.xml.DocumentElement;
            string firstKey = (string)firstTable["key"];
            string firstValue = (string)firstTable["value"];
            string rootOrgName = rootElement.Attributes["name"] == null ? "" : rootElement.Attributes["name"].Value;
            // The output root takes the definition root's name attribute. The first lexical value
            // becomes its text, after filterString.
            XmlNode newElement = doc.CreateElement(rootOrgName);
            firstValue = filterString(firstValue);
            newElement.InnerText = firstValue;

            //以下為document的遞回取得方式
            //此遞回並不是以strTemp的分段資訊為依據
            //所以fillinfo不能只根據分段資訊來代valus
            //或許可以按照分怱資訊來寫一遞回，進由此返回至父節點
            produceXML(doc, ref newElement, lexicalList, 1, rootElement, null);

            // Literal <br/> is removed from the first figure-labels element only.
            Object any_obj = newElement.SelectNodes("//figure-labels");
            if (((XmlNodeList)any_obj).Count > 0)
            {
                string textstr = (((XmlNodeList)any_obj).Item(0).InnerText);
                if (textstr.IndexOf("<br/>") > -1)
                {
                    textstr = textstr.Replace("<br/>", "");
                    (((XmlNodeList)any_obj).Item(0).InnerText) = textstr;
                }
            }

            #region 因應設計說明書指定代表圖會有粗體的狀態，但粗體資訊不可以有所以前端擋

            // For design drawings, the decoded text before the first image must not contain any
            // format tag. Example: '<b>x</b><img ...>' throws.
            if (newElement.Name == "design-specification-drawings")
            {
                if (newElement.OuterXml.IndexOf("img") > -1)
                {
                    string InnerXmlTxt = newElement.InnerXml.ToString();
                    InnerXmlTxt = InnerXmlTxt.Replace("&lt;", "<");
                    InnerXmlTxt = InnerXmlTxt.Replace("&gt;", ">");
                    // Only the part before the first '<img' is checked, trimmed of surrounding
                    // whitespace.
                    InnerXmlTxt = InnerXmlTxt.Substring(0, InnerXmlTxt.IndexOf("<img")).Trim();
                    string[] TAGs = { "<b", "<i", "<s", "<u", "<sub", "<sup" };
                    foreach (var item in TAGs)
                    {
                        if (InnerXmlTxt.IndexOf(item) > -1)
                        {
                            throw new Exception("設計/衍生設計 圖式(指定代表圖欄位)可能含有粗體、斜體、底線、刪除線、上標、下標等文字格式，請嘗試移除文字格式後再轉檔。");
                        }
                    }

                }
            }
            #endregion

            string newdoc = newElement.OuterXml;

            // XmlProcessFactory picks a processor by root name. Its output is reordered to
            // definition order by SortXML, and escaped tags are restored by filterSpecialWords.
            IXmlProcess xmlProcess = XmlProcessFactory.GetXmlProcess(newdoc, rootOrgName);
            xmlProcess.Process();
            newdoc = SortXML(xmlProcess.Xml);
            newdoc = filterSpecialWords(newdoc);
            //restore the special words
            genXml = new XmlDocument();
            genXml.LoadXml(newdoc);

            //去除未被利用到的tag
            //暫時只處理table中<span></span>
            XmlNodeList spanList = genXml.DocumentElement.SelectNodes("//table//span");
            if (spanList != null)
                foreach (XmlNode spanNode in spanList)
                    spanNode.ParentNode.RemoveChild(spanNode);
            //去除文件中重複或相連的文字段落。
            genXml.DocumentElement.Normalize();

            newdoc = genXml.DocumentElement.OuterXml;
            // Each table becomes '<tables num=""><table>' holding a CDATA section with an
            // upper-case TABLE and TBODY. The table markup therefore travels as text in the
            // output.
            newdoc = newdoc.Replace("<table>", "<tables num=\"\"><table><![CDATA[<TABLE border=\"1\" borderColor=\"#000000\" width=\"85%\"><TBODY>");
            newdoc = newdoc.Replace("</table>", "</TBODY></TABLE>]]></table></tables>");

            return newdoc;
        }
        public string HTML2XML(ArrayList Linkpdf)
        {
            // Builds the tree like HTML2XML(), passing Linkpdf to produceXML, then fixes case
            // codes for several roots and trims break markers at the edges of text fields. It also
            // adds commas to names, processes, sorts and validates the result, and logs the
            // elapsed time.
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            if (lexicalList.Count <= 0)
                return "";
            XmlDocument doc = new XmlDocument();

            //裡面最先的一筆至為xml的root element
            Hashtable firstTable = (Hashtable)lexicalList[0];
            XmlNode rootElement = this.xml.DocumentElement;
            string firstKey = (string)firstTable["key"];
            string firstValue = (string)firstTable["value"];
            string rootOrgName = rootElement.Attributes["name"] == null ? "" : rootElement.Attributes["name"].Value;
            XmlNode newElement = doc.CreateElement(rootOrgName);
            firstValue = filterString(firstValue);
            newElement.InnerText = firstValue;

            //以下為document的遞回取得方式
            //此遞回並不是以strTemp的分段資訊為依據
            //所以fillinfo不能只根據分段資訊來代valus
            //或許可以按照分怱資訊來寫一遞回，進由此返回至父節點
            produceXML(doc, ref newElement, lexicalList, 1, rootElement, Linkpdf);

            if (newElement.SelectNodes("//figure-labels").Count > 0)
            {
                string textstr = newElement.SelectSingleNode("//figure-labels").InnerText;
                if (textstr.IndexOf("<br/>") > -1)
                {
                    textstr = textstr.Replace("<br/>", "");
                    newElement.SelectSingleNode("//figure-labels").InnerText = textstr;
                }
            }

            #region 因應設計說明書指定代表圖會有粗體的狀態，但粗體資訊不可以有所以前端擋

            if (newElement.Name == "design-specification-drawings")
            {
                if (newElement.OuterXml.IndexOf("img") > -1)
                {
                    string InnerXmlTxt = newElement.InnerXml.ToString();
                    InnerXmlTxt = InnerXmlTxt.Replace("&lt;", "<");
                    InnerXmlTxt = InnerXmlTxt.Replace("&gt;", ">");
                    InnerXmlTxt = InnerXmlTxt.Substring(0, InnerXmlTxt.IndexOf("<img")).Trim();
                    string[] TAGs = { "<b", "<i", "<s", "<u", "<sub", "<sup" };
                    foreach (var item in TAGs)
                    {
                        if (InnerXmlTxt.IndexOf(item) > -1)
                        {
                            throw new Exception("設計/衍生設計 圖式(指定代表圖欄位)可能含有粗體、斜體、底線、刪除線、上標、下標等文字格式，請嘗試移除文字格式後再轉檔。");
                        }
                    }

                }
            }
            #endregion

            string newdoc = newElement.OuterXml;
            // Roots without a case-code element get one just before their closing tag. Supplement
            // and change-item forms compute it, corrections and priority-certificate forms use the
            // caseCode left by produceXML, and agent login uses BA2.
            if (newElement.SelectNodes("//case-code").Count == 0 && newElement.Name.Equals("supplement-patent-application"))
            {
                caseCode = ValidSuppleCaseCode(newElement);
                newdoc = newdoc.Replace("</supplement-patent-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></supplement-patent-application>");
            }
            if (newElement.SelectNodes("//case-code").Count == 0 && newElement.Name.Equals("corrections-patent-application"))
            {
                newdoc = newdoc.Replace("</corrections-patent-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></corrections-patent-application>");
            }
            if (newElement.SelectNodes("//case-code").Count == 0 && newElement.Name.Equals("priority-certificate-application"))
            {
                newdoc = newdoc.Replace("</priority-certificate-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></priority-certificate-application>");
            }
            if (newElement.SelectNodes("//case-code").Count == 0 && newElement.Name.Equals("change-item-application"))
            {
                caseCode = ValidChangeCaseCode(newElement);
                newdoc = newdoc.Replace("</change-item-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></change-item-application>");
            }
            if (newElement.SelectNodes("//case-code").Count == 0 && newElement.Name.Equals("trademark-agent-login"))
            {
                caseCode = "BA2";
                newdoc = newdoc.Replace("</trademark-agent-login>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></trademark-agent-login>");
            }
            // Swaps two fixed codes when the global FormName is one of two response forms and the
            // patent type is 新型技報.
            newdoc = ChangeCaseCode(newElement,newdoc);
            // Conversion forms get a default code when produceXML set none; e.g.
            // invention-to-utility without a split-and-convert answer gets 11002. caseCode is
            // cleared after insertion.
            switch (newElement.Name)
            {
                case "invention-to-utility-application":
                    if (caseCode.Equals(""))
                        caseCode = "11002";
                    newdoc = newdoc.Replace("</invention-to-utility-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></invention-to-utility-application>");
                    caseCode = string.Empty;
                    break;
                case "invention-to-design-application":
                    if (caseCode.Equals(""))
                        caseCode = "11003";
                    newdoc = newdoc.Replace("</invention-to-design-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></invention-to-design-application>");
                    caseCode = string.Empty;
                    break;
                case "utility-to-invention-application":
                    if (caseCode.Equals(""))
                        caseCode = "11000";
                    newdoc = newdoc.Replace("</utility-to-invention-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></utility-to-invention-application>");
                    caseCode = string.Empty;
                    break;
                case "utility-to-design-application":
                    if (caseCode.Equals(""))
                        caseCode = "11003";
                    newdoc = newdoc.Replace("</utility-to-design-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></utility-to-design-application>");
                    caseCode = string.Empty;
                    break;
                case "derivative-to-design-application":
                    if (caseCode.Equals(""))
                        caseCode = "11003";
                    newdoc = newdoc.Replace("</derivative-to-design-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></derivative-to-design-application>");
                    caseCode = string.Empty;
                    break;
                case "design-to-utility-application":
                    if (caseCode.Equals(""))
                        caseCode = "11002";
                    newdoc = newdoc.Replace("</design-to-utility-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></design-to-utility-application>");
                    caseCode = string.Empty;
                    break;
                case "design-to-derivative-application":
                    if (caseCode.Equals(""))
                        caseCode = "11007";
                    newdoc = newdoc.Replace("</design-to-derivative-application>", "<case-code orgName=\"案由\">" + caseCode + "</case-code></design-to-derivative-application>");
                    caseCode = string.Empty;
                    break;
                // For this root, a certificate-register of 換發 replaces case code 22104 with 22106.
                case "patent-simple-B":
                    newdoc = ChangeCaseCode(newdoc, newElement);
                    break;
                default:
                    break;
            }
            //20200610 增加第三方意見書TYPE-OF-PATENT判斷
            newdoc = CheckThirdOpinionCaseCode(newElement, newdoc);            
            //20210129 增加(代理人相關登記及變更事項申請書)TYPE-OF-CASE判斷
            newdoc = CheckAgentChangeCaseCode(newElement, newdoc);

            #region 因應有之前有換發的行為，現在變更成"補發"，故即使【專利申請案已領專利證書】選"是"【案由】依舊為22000，假如不修改回來將會造成系統誤判
            //20221216更改地方：因應在"專簡申B請書有1022002:【補(換)發】，亦有16002:【補(更)正】，如果無這段則申B書16002會誤判

            if (newElement.Name.Equals("mistranslation-corrections-application")
              && newElement.SelectNodes("//certificate").Count > 0)
            {
                // For mistranslation corrections, the certificate answer 是 gives 24062 and
                // anything else gives 24060. An existing case-code element's text is replaced;
                // otherwise one is appended. A form with neither certificate nor case-code is
                // rejected.
                string certificate = newElement.SelectSingleNode("//certificate").InnerText;
                if (certificate.Equals("是"))
                {
                    caseCode = "24062";
                }
                else
                {
                    caseCode = "24060";
                }
                if (newElement.SelectNodes("//case-code").Count > 0)
                {
                    newdoc = newdoc.Replace("<case-code orgName=\"案由\">"
                        + newElement.SelectSingleNode("//case-code").InnerText
                        + "</case-code>", "<case-code orgName=\"案由\">"
                        + caseCode + "</case-code>");
                }
                else
                {
                    newdoc = newdoc.Replace("</mistranslation-corrections-application>"
                        , "<case-code orgName=\"案由\">" + caseCode + "</case-code></mistranslation-corrections-application>");
                }
            }
            else if (newElement.Name.Equals("mistranslation-corrections-application")
              && newElement.SelectNodes("//certificate").Count <= 0
              &&  newElement.SelectNodes("//case-code").Count <= 0)
            {
                throw new Exception(string.Format("【專利申請案已領專利證書】為必填欄位。"));
            }
            #endregion

            // Each listed text field loses leading and trailing break markers through
            // TrimSpecialChar, and newdoc is re-serialised from newElement whenever such a field
            // exists. Errors in this block are only logged at debug level.
            try
            {
                string tmpValue = "";

                #region 去除英文發明名稱《》
                // Claims below are handled element by element because a document can have many.
                if (newElement.SelectNodes("//en-invention-title").Count > 0)
                {
                    if (newElement.SelectSingleNode("//en-invention-title").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                    {
                        tmpValue = newElement.SelectSingleNode("//en-invention-title").InnerXml;
                        tmpValue = TrimSpecialChar(tmpValue);
                        newElement.SelectSingleNode("//en-invention-title").InnerXml = tmpValue;
                        tmpValue = "";
                    }
                    newdoc = newElement.OuterXml;
                }
                #endregion
                #region 使用【】括中文發明名稱
                if (newElement.SelectNodes("//tw-invention-title").Count > 0)
                {
                    if (newElement.SelectSingleNode("//tw-invention-title").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                    {
                        tmpValue = newElement.SelectSingleNode("//tw-invention-title").InnerXml;
                        newElement.SelectSingleNode("//tw-invention-title").InnerXml = TrimSpecialChar(tmpValue);
                    }
                    newdoc = newElement.OuterXml;
                }
                #endregion
                #region 取出中文發明摘要中的內容文字
                if (newElement.SelectNodes("//tw-abstract-dtext").Count > 0)
                {
                    if (newElement.SelectSingleNode("//tw-abstract-dtext").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                    {
                        tmpValue = newElement.SelectSingleNode("//tw-abstract-dtext").InnerXml;
                        newElement.SelectSingleNode("//tw-abstract-dtext").InnerXml = TrimSpecialChar(tmpValue);
                    }
                    newdoc = newElement.OuterXml;
                }
                #endregion
                #region 取出英文發明摘要中的內容文字
                if (newElement.SelectNodes("//en-abstract-dtext").Count > 0)
                {
                    if (newElement.SelectSingleNode("//en-abstract-dtext").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                    {
                        tmpValue = newElement.SelectSingleNode("//en-abstract-dtext").InnerXml;
                        newElement.SelectSingleNode("//en-abstract-dtext").InnerXml = TrimSpecialChar(tmpValue);
                    }
                    newdoc = newElement.OuterXml;
                }
                #endregion
                #region 20211104段落輸入若為新起段，首行為<wbr>，故程式須對此做出判斷
                if (newElement.SelectNodes("//figure-labels").Count > 0)
                {
                    if (newElement.SelectSingleNode("//figure-labels").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                    {
                        tmpValue = newElement.SelectSingleNode("//figure-labels").InnerXml;
                        newElement.SelectSingleNode("//figure-labels").InnerXml = TrimSpecialChar(tmpValue);
                    }
                    newdoc = newElement.OuterXml;
                }
                if (newElement.SelectNodes("//figure-drawings").Count > 0)
                {
                    if (newElement.SelectSingleNode("//figure-drawings").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                    {
                        tmpValue = newElement.SelectSingleNode("//figure-drawings").InnerXml;
                        newElement.SelectSingleNode("//figure-drawings").InnerXml = TrimSpecialChar(tmpValue);
                    }
                    newdoc = newElement.OuterXml;
                }
                if (newElement.SelectNodes("//technical-field").Count > 0)
                {
                    if (newElement.SelectSingleNode("//technical-field").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                    {
                        tmpValue = newElement.SelectSingleNode("//technical-field").InnerXml;
                        newElement.SelectSingleNode("//technical-field").InnerXml = TrimSpecialChar(tmpValue);
                    }
                    newdoc = newElement.OuterXml;
                }
                if (newElement.SelectNodes("//background-art").Count > 0)
                {
                    if (newElement.SelectSingleNode("//background-art").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                    {
                        tmpValue = newElement.SelectSingleNode("//background-art").InnerXml;
                        newElement.SelectSingleNode("//background-art").InnerXml = TrimSpecialChar(tmpValue);
                    }
                    newdoc = newElement.OuterXml;
                }
                if (newElement.SelectNodes("//disclosure").Count > 0)
                {
                    if (newElement.SelectSingleNode("//disclosure").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                    {
                        tmpValue = newElement.SelectSingleNode("//disclosure").InnerXml;
                        newElement.SelectSingleNode("//disclosure").InnerXml = TrimSpecialChar(tmpValue);
                    }
                    newdoc = newElement.OuterXml;
                }
                if (newElement.SelectNodes("//description-of-drawings").Count > 0)
                {
                    if (newElement.SelectSingleNode("//description-of-drawings").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                    {
                        tmpValue = newElement.SelectSingleNode("//description-of-drawings").InnerXml;
                        newElement.SelectSingleNode("//description-of-drawings").InnerXml = TrimSpecialChar(tmpValue);
                    }
                    newdoc = newElement.OuterXml;
                }
                if (newElement.SelectNodes("//mode-for-invention").Count > 0)
                {
                    if (newElement.SelectSingleNode("//mode-for-invention").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                    {
                        tmpValue = newElement.SelectSingleNode("//mode-for-invention").InnerXml;
                        newElement.SelectSingleNode("//mode-for-invention").InnerXml = TrimSpecialChar(tmpValue);
                    }
                    newdoc = newElement.OuterXml;
                }
                if (newElement.SelectNodes("//description-of-element").Count > 0)
                {
                    if (newElement.SelectSingleNode("//description-of-element").InnerXml.IndexOf("&lt;br/&gt;") > -1)
                    {
                        tmpValue = newElement.SelectSingleNode("//description-of-element").InnerXml;
                        newElement.SelectSingleNode("//description-of-element").InnerXml = TrimSpecialChar(tmpValue);
                    }
                    newdoc = newElement.OuterXml;
                }
                if (newElement.SelectNodes("//claim").Count > 0)
                {
                    foreach (XmlNode item in newElement.SelectNodes("//claim"))
                    {
                        if (item.InnerXml.IndexOf("&lt;br/&gt;") > -1)
                        {
                            tmpValue = item.InnerXml;
                            item.InnerXml = TrimSpecialChar(tmpValue);
                        }
                    }
                    newdoc = newElement.OuterXml;
                }
                if (newElement.SelectNodes("//claim01").Count > 0)
                {
                    foreach (XmlNode item in newElement.SelectNodes("//claim01"))
                    {
                        if (item.InnerXml.IndexOf("&lt;br/&gt;") > -1)
                        {
                            tmpValue = item.InnerXml;
                            item.InnerXml = TrimSpecialChar(tmpValue);
                        }
                    }
                    newdoc = newElement.OuterXml;
                }
                #endregion    
            }
            catch(Exception ex)
            {
                _logger.Debug("錯誤訊息:" + ex);
            }

            #region 若轉換含有無法識別亂碼部分正常xml作 負面表列
            try
            {
                //若申請人及代理人為中華民國且有中文姓名者，強制每人後加入逗號，防止使用者自行提交檔案
                newdoc = AllPerson(newElement, newdoc);
                // The comma-adjusted string is processed, sorted and tag-restored again, then
                // validDesignSpec adds the spec name before the final parse.
                IXmlProcess xmlProcess = XmlProcessFactory.GetXmlProcess(newdoc, rootOrgName);
                xmlProcess.Process();
                newdoc = SortXML(xmlProcess.Xml);
                newdoc = filterSpecialWords(newdoc);
                genXml = new XmlDocument();
                newdoc = validDesignSpec(firstKey, newElement, newdoc);
                genXml.LoadXml(newdoc);
                // With no parser message, this returns an empty string. The exception is text
                // containing &#xFFFF; or &#xFFFE;, which opens a marked copy and throws.
                validXMLWords(newdoc, null);
            }
            catch (Exception ex)
            {
                // Parser errors that mention '0x' and are not already Error_ codes go to
                // validXMLWords. It writes a marked copy and returns ER10020008, which becomes the
                // message; other messages are rethrown unchanged as MyException.
                string ErrorMsg = ex.Message;
                _logger.Error(string.Format("XML轉換發生錯誤，錯誤訊息:[{0}]{1}", ex.Message, ex.StackTrace));
                if (ErrorMsg.IndexOf("Error_") < 0 && ex.Message.IndexOf("0x") > -1)
                {
                    ErrorMsg = validXMLWords(newdoc, ex.Message);
                }
                    throw new MyException(ErrorMsg);
            }
            #endregion
                //去除未被利用到的tag
                //暫時只處理table中<span></span>
                XmlNodeList spanList = genXml.DocumentElement.SelectNodes("//table//span");
                if (spanList != null)
                    foreach (XmlNode spanNode in spanList)
                        spanNode.ParentNode.RemoveChild(spanNode);
                //去除文件中重複或相連的文字段落。
                genXml.DocumentElement.Normalize();

                newdoc = genXml.DocumentElement.OuterXml;
                newdoc = newdoc.Replace("<table>", "<tables num=\"\"><table><![CDATA[<TABLE border=\"1\" borderColor=\"#000000\" width=\"85%\"><TBODY>");
                newdoc = newdoc.Replace("</table>", "</TBODY></TABLE>]]></table></tables>");

                sw.Stop();
                string sum = sw.Elapsed.TotalMilliseconds.ToString();
                _logger.Info("HTML2XML:" + sum + "\n");

            return newdoc;
        }

        private string ChangeCaseCode(string strxml,XmlNode docroot)
        {
            // Compares the inner text of the root, when the root itself is certificate-register,
            // with 換發 before swapping the literal element text.
            string CaseCode = "";
            if(docroot.SelectNodes("/certificate-register").Count>0)
            {
                CaseCode = docroot.SelectSingleNode("/certificate-register").InnerText;
                if(CaseCode=="換發")
                {
                    strxml = strxml.Replace("<case-code orgName=\"案由\">22104</case-code>", "<case-code orgName=\"案由\">22106</case-code>");
                }
            }
            
            return strxml;
        }
        /// <summary>
        /// 轉換xml時驗證是否帶入change-item-application時案由
        /// </summary>
        /// <returns>20888</returns>
        private string ValidChangeCaseCode(XmlNode docroot)
        {
            // Without an earlier fixed code, 20888 is used. A type-of-patent of 新型技報 overrides it
            // with 24808 either way, and type-of-patent must exist.
            if (!CaseifCode)
            {
                caseCode = "20888";
            }
            if (docroot.SelectSingleNode("//type-of-patent").InnerText == "新型技報")
            {
                caseCode = "24808";
            }
            return caseCode;
        }
        /// <summary>
        /// 轉換xml時驗證是否帶入supplement-patent-application時案由
        /// </summary>
        /// <returns>20888</returns>
        private string ValidSuppleCaseCode(XmlNode docroot)
        {
            // When no code is fixed, a fee above 0 in the first fee-dtext selects 26000, and
            // otherwise 30700; fee-dtext must hold an integer. 新型技報 overrides either result with
            // 24806.
            if (!CaseifCode)
            {
                if (Convert.ToInt32(docroot.SelectNodes("//fee-dtext").Item(0).InnerText) > 0)
                {
                    caseCode = "26000";
                }
                else
                {
                    caseCode = "30700";
                }
            }
            if (docroot.SelectNodes("//type-of-patent").Count > 0 && docroot.SelectSingleNode("//type-of-patent").InnerText == "新型技報")
            {
                caseCode = "24806";
            }
            
            return caseCode;
        }
        /// <summary>
        /// Rewrites only the literal element text, 30602 to 24810 or 30600 to 24814, depending on
        /// the global FormName, when the type of patent is 新型技報. The new code is also stored in
        /// caseCode.
        /// </summary>
        private string ChangeCaseCode(XmlNode docroot, string strxml)
        {
            //20221020
            if (ConvertParser.ConvertHTML2PDF.FormName == "【審查意見申復申請書】")
            {
                if (docroot.SelectNodes("//type-of-patent").Count > 0 && docroot.SelectSingleNode("//type-of-patent").InnerText == "新型技報")
                {
                    this.caseCode = "24810"; //新型技報2年申請
                    strxml = strxml.Replace("<case-code orgName=\"案由\">30602</case-code>", "<case-code orgName=\"案由\">" + this.caseCode + "</case-code>");
                }

            }
            if (ConvertParser.ConvertHTML2PDF.FormName == "【一般事項申復申請書】")
            {
                if (docroot.SelectNodes("//type-of-patent").Count > 0 && docroot.SelectSingleNode("//type-of-patent").InnerText == "新型技報")
                {
                    this.caseCode = "24814"; //新型技報2年申請
                    strxml = strxml.Replace("<case-code orgName=\"案由\">30600</case-code>", "<case-code orgName=\"案由\">" + this.caseCode + "</case-code>");
                }

            }

            return strxml;
        }
        /// <summary>
        /// Calls AddComma for each person-role element name paired with its child-name prefix; e.g.
        /// applicant with ap checks ap-tw-name and ap-country. Long simple-form names come first,
        /// then short names, agents and correspondence.
        /// </summary>
        private string AllPerson(XmlNode docroot, string TransToxml)
        {



            TransToxml = AddComma("simpleapplicant", "simpleap", docroot, TransToxml);/*長簡稱=>*/
            TransToxml = AddComma("simpleauthorized","simpleau", docroot, TransToxml);
            TransToxml = AddComma("simpletoauthorized","simpletoau", docroot, TransToxml);
            TransToxml = AddComma("simpleassignee","simpleas", docroot, TransToxml);
            TransToxml = AddComma("simpleassignor","simpleass", docroot, TransToxml);
            TransToxml = AddComma("simpleotoauthorized","simpleotoau", docroot, TransToxml);
            TransToxml = AddComma("simpleatoauthorized","simpleatoau", docroot, TransToxml);
            TransToxml = AddComma("simpletrustee","simpletr", docroot, TransToxml);
            TransToxml = AddComma("simpleappointor","simpleappo", docroot, TransToxml);
            TransToxml = AddComma("simpleopposer","simpleop", docroot, TransToxml);
            TransToxml = AddComma("simpletoopposer", "simpletoop", docroot, TransToxml);
            TransToxml = AddComma("simpleraters","simplera", docroot, TransToxml);
            TransToxml = AddComma("simpleregistrant","simplere", docroot, TransToxml);
            TransToxml = AddComma("simplecanceler","simpleca", docroot, TransToxml);
            TransToxml = AddComma("simplechangeapplicant","simplechap", docroot, TransToxml);
            TransToxml = AddComma("simpleoriginalapplicant","simpleorap", docroot, TransToxml);
            TransToxml = AddComma("simpleinheritor","simpleinh", docroot, TransToxml);
            TransToxml = AddComma("simpleancestor","simplean", docroot, TransToxml);
            TransToxml = AddComma("simplepledgee","simpleple", docroot, TransToxml);
            TransToxml = AddComma("simplepledgor","simplepledo", docroot, TransToxml);
            TransToxml = AddComma("simpleinventor","simplein", docroot, TransToxml);
            TransToxml = AddComma("simplecreator","simplecr", docroot, TransToxml);
            TransToxml = AddComma("simpledesigner","simpleds", docroot, TransToxml);
            TransToxml = AddComma("simplesubmitter","simplesub", docroot, TransToxml);
            
            /*短簡稱=>*/
            TransToxml = AddComma("applicant","ap", docroot, TransToxml);
            TransToxml = AddComma("authorized","au", docroot, TransToxml);
            TransToxml = AddComma("toauthorized","toau", docroot, TransToxml);
            TransToxml = AddComma("otoauthorized","otoau", docroot, TransToxml);
            TransToxml = AddComma("atoauthorized","atoau", docroot, TransToxml);
            TransToxml = AddComma("trustee","tr", docroot, TransToxml);
            TransToxml = AddComma("appointor","appo", docroot, TransToxml);
            TransToxml = AddComma("opposer","op", docroot, TransToxml);
            TransToxml = AddComma("raters","ra", docroot, TransToxml);
            TransToxml = AddComma("canceler","ca", docroot, TransToxml);
            TransToxml = AddComma("changeapplicant","chap", docroot, TransToxml);
            TransToxml = AddComma("originalapplicant","orap", docroot, TransToxml);
            TransToxml = AddComma("assignee","as", docroot, TransToxml);
            TransToxml = AddComma("assignor","ass", docroot, TransToxml);
            TransToxml = AddComma("inheritor","inh", docroot, TransToxml);
            TransToxml = AddComma("ancestor","an", docroot, TransToxml);
            TransToxml = AddComma("pledgee","ple", docroot, TransToxml);
            TransToxml = AddComma("pledgor","pledo", docroot, TransToxml);
            TransToxml = AddComma("inventor","in", docroot, TransToxml);
            TransToxml = AddComma("creator","cr", docroot, TransToxml);
            TransToxml = AddComma("designer","ds", docroot, TransToxml);
            TransToxml = AddComma("toopposer","toop", docroot, TransToxml);
            TransToxml = AddComma("registrant","re", docroot, TransToxml);
            TransToxml = AddComma("submitter","sub", docroot, TransToxml);

            TransToxml = AddComma("simpleagent", "simpleag", docroot, TransToxml);
            TransToxml = AddComma("simpleagent-assignee", "simpleagas", docroot, TransToxml);
            TransToxml = AddComma("simpleagent-assignor", "simpleagass", docroot, TransToxml);
            TransToxml = AddComma("simpleagent-authorized", "simpleagau", docroot, TransToxml);
            TransToxml = AddComma("simpleagent-toauthorized", "simpleagtoau", docroot, TransToxml);
            TransToxml = AddComma("simpleagent-otoauthorized", "simpleagotoau", docroot, TransToxml);
            TransToxml = AddComma("simpleagent-atoauthorized", "simpleagatoau", docroot, TransToxml);
            TransToxml = AddComma("simpleagent-trustee", "simpleagtr", docroot, TransToxml);
            TransToxml = AddComma("simpleagent-appointor", "simpleagappo", docroot, TransToxml);
            TransToxml = AddComma("simpleagent-pledgee", "simpleple", docroot, TransToxml);
            TransToxml = AddComma("simpleagent-pledgor", "simplepledo", docroot, TransToxml);

            TransToxml = AddComma("agent", "ag", docroot, TransToxml);
            TransToxml = AddComma("agent-assignee", "agas", docroot, TransToxml);
            TransToxml = AddComma("agent-assignor", "agass", docroot, TransToxml);
            TransToxml = AddComma("agent-authorized", "agau", docroot, TransToxml);
            TransToxml = AddComma("agent-toauthorized", "agtoau", docroot, TransToxml);
            TransToxml = AddComma("agent-otoauthorized", "agotoau", docroot, TransToxml);
            TransToxml = AddComma("agent-atoauthorized", "agatoau", docroot, TransToxml);
            TransToxml = AddComma("agent-trustee", "agtr", docroot, TransToxml);
            TransToxml = AddComma("agent-appointor", "agappo", docroot, TransToxml);
            TransToxml = AddComma("agent-pledgee", "agple", docroot, TransToxml);
            TransToxml = AddComma("agent-pledgor", "agpledo", docroot, TransToxml);
            TransToxml = AddComma("correspondence-address", "co", docroot, TransToxml);

            TransToxml = AddComma("choicecorrespondence-address", "chco", docroot, TransToxml);

            return TransToxml;
        }
        private string AddComma(string LongNa,string ShortNa,XmlNode docroot,string TransToxml) 
        {
           
            // When a country child exists, only 'TW中華民國', with spaces removed, adds a comma.
            // Without one, agent and correspondence names always get a comma unless they already
            // contain one. Example: ',' + 'X' gives ',X'.
            try
            {
                if (docroot.SelectNodes("//" + LongNa).Count > 0)
            {
                
                foreach (XmlNode item in docroot.SelectNodes("//" + LongNa))
                {
                    if (item.SelectNodes(ShortNa + "-tw-name").Count > 0)
                    {
                        string Name = item.SelectSingleNode(ShortNa + "-tw-name").InnerText;
                        if (item.SelectNodes(ShortNa + "-country").Count > 0)
                        {
                            string NowCountry = item.SelectSingleNode(ShortNa + "-country").InnerText;
                            NowCountry = NowCountry.Replace(" ", "");
                            NowCountry = NowCountry.Replace("　", "");
                            //(簡稱TW + 中文姓名存在 + 尚未有逗號)
                            if (NowCountry == "TW中華民國" && Name.IndexOf(',') < 0)
                            {
                                string NewName = "," + Name;
                                // The edit is a string replacement of the whole serialised name
                                // element, so identical name elements elsewhere in the document
                                // change too.
                                TransToxml = TransToxml.Replace("<" + ShortNa + "-tw-name orgName=\"中文姓名\">" + Name + "</" + ShortNa + "-tw-name>", "<" + ShortNa + "-tw-name orgName=\"中文姓名\">" + NewName + "</" + ShortNa + "-tw-name>");
                                _logger.Info(string.Format("TWName補(,)：補之前->[{0}]；補之後->[{1}]", Name, NewName));
                            }
                        }
                        else if (LongNa.IndexOf("agent") > -1 && Name.IndexOf(',') < 0)
                        {
                            string NewName = "," + Name;
                            TransToxml = TransToxml.Replace("<" + ShortNa + "-tw-name orgName=\"中文姓名\">" + Name + "</" + ShortNa + "-tw-name>", "<" + ShortNa + "-tw-name orgName=\"中文姓名\">" + NewName + "</" + ShortNa + "-tw-name>");
                            _logger.Info(string.Format("TWName補(,)：補之前->[{0}]；補之後->[{1}]", Name, NewName));
                        }
                        else if (LongNa.IndexOf("correspondence") > -1 && Name.IndexOf(',') < 0)
                        {
                            string NewName = "," + Name;
                            TransToxml = TransToxml.Replace("<" + ShortNa + "-tw-name orgName=\"中文姓名\">" + Name + "</" + ShortNa + "-tw-name>", "<" + ShortNa + "-tw-name orgName=\"中文姓名\">" + NewName + "</" + ShortNa + "-tw-name>");
                            _logger.Info(string.Format("TWName補(,)：補之前->[{0}]；補之後->[{1}]", Name, NewName));
                        }
                        else
                        {
                            _logger.Info(string.Format("[{0}]非中華民國人、代理人、送達代收人或是字串中已含有(,)，故無須補(,)。", Name));
                        }
                    }
                }
            }
            }
            catch(Exception ex)
            {
                // Any failure is logged and rethrown as MyException carrying the stack trace text.
                _logger.Error(string.Format("TWName填補逗號時出現錯誤：{0}", ex.StackTrace));
                throw new MyException("填補xml資料時發生錯誤(TWName)：" + ex.StackTrace);
            }
            
            return TransToxml;
        }

        /// <summary>
        /// 設計專利 不適用於全部敘述；嚴謹點: Design!
        /// </summary>
        /// <param name="key"></param>
        /// <param name="docroot"></param>
        /// <param name="strxml"></param>
        /// <returns></returns>
        private string validDesignSpec(string key, XmlNode docroot, string strxml)
        {

            // Inserts a specName element at the start of the design description or drawings root,
            // based on the first lexical key. Any other key leaves the XML unchanged.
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
        
        private string validXMLWords(string strxml,string ErrorPos)
        {
            string ErrorWord = "";
            int errorlen = 0;
            int errorpos = 0;
            // There are two modes. Text containing &#xFFFF; or &#xFFFE; has each occurrence
            // replaced by a red notice, is written to the _TTC.htm file and opened, and the method
            // throws ER10020008. Otherwise the number after '位置' or 'possition' in the parser
            // message marks where the notice goes, and a null message returns "".
            if (strxml.IndexOf("&#xFFFF;") > -1)
            {
                ErrorWord = "&#xFFFF;";
            }
            else if (strxml.IndexOf("&#xFFFE;") > -1)
            {
                ErrorWord = "&#xFFFE;";
            }
            else
            {
                if (ErrorPos == null)
                    return "";
                if (ErrorPos.IndexOf("位置") > -1)
                {
                    // The number runs from just after the keyword up to, but not including, the
                    // message's last character. Example: 'x 位置 15.' yields ' 15', trimmed to 15.
                    errorlen = ErrorPos.Length - (ErrorPos.IndexOf("位置") + 2) - 1;
                    ErrorPos = ErrorPos.Substring(ErrorPos.IndexOf("位置") + 2, errorlen);
                    ErrorPos = ErrorPos.Trim();
                    errorpos = Convert.ToInt32(ErrorPos);
                }
                else if (ErrorPos.IndexOf("possition") > -1)
                {
                    errorlen = ErrorPos.Length - (ErrorPos.IndexOf("possition") + 9) - 1;
                    ErrorPos = ErrorPos.Substring(ErrorPos.IndexOf("possition") + 9, errorlen);
                    ErrorPos = ErrorPos.Trim();
                    errorpos = Convert.ToInt32(ErrorPos);
                }
            }
            // The rough rendering turns 'orgName="' and 'general="' into a paragraph with 【, turns
            // '">' into 】, and closes a paragraph before each end tag except table parts.
            strxml = strxml.Replace("\">", "】");
            strxml = strxml.Replace("orgName=\"", "<p>【");
            strxml = strxml.Replace("general=\"", "<p>【");
            strxml = strxml.Replace("</", "</p></");
            strxml = strxml.Replace("</p></td>", "</td>");
            strxml = strxml.Replace("</p></tr>", "</tr>");
            strxml = strxml.Replace("</p></table>", "</table>");
            string tmppath = "";
            if (ErrorWord != "")
            {
                strxml = strxml.Replace(ErrorWord, "<font color=\"Red\"  size=\"10\">含有無法識別字元，請刪除</font>");
                tmppath = htmlpath.Substring(0, htmlpath.ToLower().LastIndexOf(".htm")) + "_TTC.htm";
                System.IO.File.WriteAllText(tmppath, strxml, System.Text.Encoding.UTF8);
                Process.Start("xdg-open", "\"" + tmppath + "\"");
                throw new MyException("ER10020008");
            }
            // When neither keyword was found, errorpos is 0 and the notice goes at the very start.
            strxml = strxml.Insert(errorpos, "\\><font color=\"Red\"  size=\"10\">含有無法識別字元，請刪除</font>");
            tmppath = htmlpath.Substring(0, htmlpath.ToLower().LastIndexOf(".htm")) + "_TTC.htm";
            System.IO.File.WriteAllText(tmppath, strxml, System.Text.Encoding.UTF8);
            Process.Start("xdg-open", "\"" + tmppath + "\"");
            return "ER10020008";
        }
        private string CheckThirdOpinionCaseCode(XmlNode docroot, string strxml)
        {
            // Case code 21500 on the third-party-opinion root is refined: 公開 with 發明 gives 21508,
            // 保密 with 發明 gives 21506, and anything else stays 21500. The same code on any other
            // root throws, naming the retired form.
            string tmpstrxml = strxml;
            if (docroot.SelectSingleNode("//case-code") != null
                && docroot.SelectSingleNode("//case-code").InnerText.Equals("21500") &&
                docroot.Name.Equals("patent-simple-A-third-party-opinion"))
            {
                string SecretpublicItem = "";
                string PatentType = "";
                if (docroot.SelectNodes("//submitter-secret-public-item").Count > 0)
                {
                    SecretpublicItem = docroot.SelectSingleNode("//submitter-secret-public-item").InnerText;
                }
                if (docroot.SelectNodes("//type-of-patent").Count > 0)
                {
                    PatentType = docroot.SelectSingleNode("//type-of-patent").InnerText;
                }
                //公開
                if (SecretpublicItem.Equals("公開") &&
                    PatentType.Equals("發明"))
                {
                    caseCode = "21508";
                }
                //保密
                else if (SecretpublicItem.Equals("保密") &&
                   PatentType.Equals("發明"))
                {
                    caseCode = "21506";
                }
                //未選取項目
                else
                {
                    caseCode = "21500";
                }

                tmpstrxml = tmpstrxml.Replace("<case-code orgName=\"案由\">21500</case-code>",
                    "<case-code orgName=\"案由\">" + caseCode + "</case-code>");
            }
            else if (docroot.SelectSingleNode("//case-code") != null
                && docroot.SelectSingleNode("//case-code").InnerText.Equals("21500") &&
                !docroot.Name.Equals("patent-simple-A-third-party-opinion"))
            { 
            
                throw new MainForm.MyException("【提供專利申請案審查參考資訊申請書】已停用，請改用【發明專利申請案第三方意見書】進行轉檔、送件。");
            }
            return tmpstrxml;
        }
        
        private string CheckAgentChangeCaseCode(XmlNode docroot, string strxml)
        {
            // For the agent register/change root with code 23034, GetCaseCode picks a code from
            // the yes/no answers, and it replaces 23034 only when non-empty and different.
            string tmpstrxml = strxml;
            if (docroot.SelectSingleNode("//case-code") != null
                && docroot.SelectSingleNode("//case-code").InnerText.Equals("23034") &&
                docroot.Name.Equals("patent-simple-A-agent-register-change"))
            {
                GetCaseCode(docroot);
                if (caseCode != "" && caseCode != "23034")
                {
                    tmpstrxml = tmpstrxml.Replace("<case-code orgName=\"案由\">23034</case-code>", "<case-code orgName=\"案由\">" + caseCode + "</case-code>");
                }
            }
            return tmpstrxml;
        }
        private void GetCaseCode(XmlNode docroot)
        {
            // Later checks win. With several 是 answers, the last matching one in the order 23024,
            // 23040, 23036, 23034 decides; e.g. 是 on the first and third gives 23036. With none,
            // caseCode keeps its prior value.
            if (docroot.SelectNodes("//supplement-patent-attorney").Count > 0 && docroot.SelectSingleNode("//supplement-patent-attorney").InnerText == "是")
            {
                caseCode = "23024";
            }
            if (docroot.SelectNodes("//change-agent-register").Count > 0 && docroot.SelectSingleNode("//change-agent-register").InnerText == "是")
            {
                caseCode = "23040";
            }
            if (docroot.SelectNodes("//on-the-job-training").Count > 0 && docroot.SelectSingleNode("//on-the-job-training").InnerText == "是")
            {
                caseCode = "23036";
            }
            if (docroot.SelectNodes("//register-agent-time").Count > 0 && docroot.SelectSingleNode("//register-agent-time").InnerText == "是")
            {
                caseCode = "23034";
            }
        }
        private string TrimSpecialChar(string TagValue)
        {
            // Trims whitespace and removes a leading '&lt;br/&gt;' (11 characters) or '&lt;br/
            // &gt;' (12 characters) until neither leads. Example: '
            // &lt;br/&gt;&lt;br/&gt;text&lt;br/&gt; ' becomes 'text' once the trailing loop has
            // also run. Markers in the middle stay.
            string Tvalue = TagValue;
            //去前綴<br/>
            for (int i = 0; i < Tvalue.Length; i++)
            {
                Tvalue = Tvalue.Trim();
                if (Tvalue.IndexOf("&lt;br/&gt;") == 0)
                {
                    Tvalue = Tvalue.Substring(11, Tvalue.Length - 11);
                    continue;
                }
                if (Tvalue.IndexOf("&lt;br/ &gt;") == 0)
                {
                    Tvalue = Tvalue.Substring(12, Tvalue.Length - 12);
                    continue;
                }
                break;
            }
            //去後綴<br/>@@20091229專利總傳發明之簡要說明或技術領域，貼附圖時不會正確解析圖@@容許「後綴」為“<br/\n>”or“<br/ \n>”
            for (int i = 0; i < Tvalue.Length; i++)
            {
                // Same trimming at the end, where the marker must finish exactly at the last
                // character.
                Tvalue = Tvalue.Trim();
                if (Tvalue.LastIndexOf("&lt;br/&gt;") > -1 || Tvalue.LastIndexOf("&lt;br/ &gt;") > -1)
                {
                    if (Tvalue.LastIndexOf("&lt;br/&gt;") == Tvalue.Length - 11)
                    {
                        Tvalue = Tvalue.Substring(0, Tvalue.Length - 11);
                        continue;

                    }
                    if (Tvalue.LastIndexOf("&lt;br/ &gt;") == Tvalue.Length - 12)
                    {
                        Tvalue = Tvalue.Substring(0, Tvalue.Length - 12);
                        continue;

                    }
                }
                break;
            
            }
            TagValue = Tvalue;
            return TagValue;
        }
        /// <summary>
        /// 對轉出的xml再做後處理
        /// 檢驗是否有足夠的人員域，代理人資料是否輸入正確
        /// </summary>
        /// <returns></returns>
        public string PostProcess(string strxml)
        {
            // Returns all warnings as one string, empty when nothing is wrong. It reports an entry
            // produceXML could not place, claims not numbered from 1 in order, and drawing fields
            // with more than one image. It loads mapping.xml from the application folder, which
            // must exist.
            Stopwatch sw = new Stopwatch();
            sw.Reset();
            sw.Start();
            string warning = string.Empty;
            // travelCount below the list length means the entry at travelCount is the first one
            // produceXML could not place.
            if (lexicalList.Count != travelCount)
            {
                Hashtable tmpTable = (Hashtable)lexicalList[travelCount];
                string tmpKey = (string)tmpTable["key"];
                string tmpValue = (string)tmpTable["value"];

                warning = warning + "填寫格式錯誤導致「" + tmpKey + " 」項目無法正確剖析，請參考填表需知!";
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(strxml);
            XmlNode docroot = doc.DocumentElement;
            //檢查【第N項】項目順序
            if (docroot.Name.IndexOf("claims") > -1)
            {
                XmlNodeList elements;
                if (docroot.SelectNodes("//claim").Count > 0)
                {
                    elements = docroot.SelectNodes("//claim");
                }
                else
                {
                    elements = docroot.SelectNodes("//claim01");
                }
                for (int i = 0; i < elements.Count; i++)
                {
                    XmlNode element = elements[i];

                    string orgName = element.Attributes["orgName"].InnerText;
                    string tmpName = "第" + (i + 1).ToString() + "項";
                    string tmpNo = "請求項" + (i + 1).ToString();
                    // Each claim's orgName must end with 第i項 or 請求項i for its 1-based position i;
                    // e.g. the third claim passes with '第3項' or '請求項3'. The first failure adds one
                    // warning and stops the check.
                    if (orgName.Length < tmpName.Length || !orgName.Substring(orgName.Length - tmpName.Length).Equals(tmpName))
                    {
                        if (orgName.Length < tmpNo.Length || !orgName.Substring(orgName.Length - tmpNo.Length).Equals(tmpNo))
                        {
                            warning = warning + "「請求項」欄位應從「第1項」或是「請求項1」開始依序編號，並且不能重覆。例：【第1項】【第2項】【第3項】或是【請求項1】【請求項2】【請求項3】";
                            break;
                        }
                    }
                }
            }

            string path2 = AppDomain.CurrentDomain.BaseDirectory;
            XmlDocument mapdoc = new XmlDocument();
            mapdoc.Load(path2 + "\\html2xml-mapping\\mapping.xml");
            XmlNode mappingroot = mapdoc.DocumentElement;

            string tmpNewPath = this.xmlpath.Substring(this.xmlpath.LastIndexOf("\\") + 1);

            string path = "//form[@name='商標申請書']/file[text()='" + tmpNewPath + "']";

            //check design diagram or utility diagram
            if (docroot.Name.Equals("invention-specification-drawings", StringComparison.CurrentCultureIgnoreCase) ||
                docroot.Name.Equals("design-specification-drawings", StringComparison.CurrentCultureIgnoreCase) ||
                docroot.Name.Equals("utility-model-specification-drawings", StringComparison.CurrentCultureIgnoreCase))
            {
                // For drawing roots, a parent with more than one img is reported once for each run
                // of images sharing the same orgName.
                XmlNodeList imgs = docroot.SelectNodes("//img");
                string lastOrgName = string.Empty;
                //判斷該圖式之說明是否只存在一張圖片
                for (int i = 0; i < imgs.Count; i++)
                {
                    XmlNode img = imgs[i];
                    XmlNode parent = img.ParentNode;

                    string orgName = parent.Attributes["orgName"].InnerText;
                    if (parent.SelectNodes("img").Count > 1)
                    {
                        if (!lastOrgName.Equals(orgName))
                        {
                            warning = warning + "【" + orgName + "】僅允許插入一張圖片。";
                        }
                        lastOrgName = orgName;
                    }


                }
            }
            sw.Stop();
            string sum = sw.Elapsed.TotalMilliseconds.ToString();
            _logger.Info("PostProcess:" + sum + "\n");
            return warning;
        }

        /// <summary>
        /// 以pdf的排序為準，將genxml排序
        /// pdf使用autoflow，會自動將相同名稱或具有相同seq的內容，排列於同一標籤內
        /// </summary>
        /// <param name="strxml"></param>
        /// <returns></returns>
        private string SortXML(string strxml)
        {
            // Rebuilds the generated XML in definition order. A new root named by the definition
            // root's name attribute copies the generated root's attributes, RegenXML appends the
            // children, and check-list entries get list-seq when a check-list exists.
            ConvertParser.ConvertHTML2PDF.WriteLog(string.Format("<==== 開始執行 ---> {0}", "SortXML"));
            XmlDocument genDoc = new XmlDocument();
            XmlDocument sortDoc = new XmlDocument();
            genDoc.LoadXml(strxml);


            XmlNode ddNode = this.xml.DocumentElement;
            XmlNode genRoot = genDoc.DocumentElement;
            string rootOrgName = ddNode.Attributes["name"] == null ? "" : ddNode.Attributes["name"].Value;
            XmlNode sortRoot = sortDoc.CreateElement(rootOrgName);
            foreach (XmlAttribute attr in genRoot.Attributes)
            {
                XmlAttribute tmpAttr = sortDoc.CreateAttribute(attr.Name);
                tmpAttr.Value = attr.Value;
                sortRoot.Attributes.Append(tmpAttr);
            }
            ConvertParser.ConvertHTML2PDF.WriteLog(string.Format("<==== 開始執行 ---> {0}", "SortXML"));
            RegenXML(sortDoc, ddNode, genRoot, ref sortRoot, "//" + ddNode.Name, "//" + rootOrgName, 0);
            ConvertParser.ConvertHTML2PDF.WriteLog(string.Format("====> 結束執行 --->  {0}", "RegenXML"));
            // CreateListNode needs the checkNodeList captured by RegenXML; when none was captured
            // it throws ER10020006.
            if (sortRoot.SelectNodes("check-list").Count > 0)
                CreateListNode(checkNodeList,sortDoc, sortRoot);
            ConvertParser.ConvertHTML2PDF.WriteLog(string.Format("====> 結束執行 ---> {0}", "SortXML"));
            return sortRoot.OuterXml;
        }

        private void CreateListNode(XmlNodeList checkNodeList, XmlDocument sortDoc, XmlNode sortRoot)
        {
            // For each captured check-list child at position i, counted from 1, every sorted
            // check-list child with the same text (spaces and U+F126 removed) gets list-seq=i.
            int i = 1;
            XmlAttribute tmpAttr = null;
            XmlNodeList sortCheckNode = sortRoot.SelectSingleNode("//check-list").ChildNodes;
            if (checkNodeList != null)
            {
                foreach (XmlNode node in checkNodeList)
                {
                    XmlNode tmpSortNode = sortDoc.CreateElement(node.Name);
                    foreach (XmlNode snode in sortCheckNode)
                    {
                        string Node1 = (node.InnerText.Replace("\uF126", ""));
                        Node1 = Node1.Replace(" ", "");
                        string Node2 = (snode.InnerText.Replace("\uF126", ""));
                        Node2 = Node2.Replace(" ", "");
                        if (Node1== Node2)
                        {
                            tmpAttr = sortDoc.CreateAttribute("list-seq");
                            tmpAttr.Value = i.ToString();
                            snode.Attributes.Append(tmpAttr);
                        }
                    }
                    i++;
                }
            }
            else
            {
                _logger.Error("[errorMsg]Get Check-List Error: [ER10020006]");
                throw new MainForm.MyException("ER10020006");
            }
        }

        public void RegenXML(XmlDocument sortDoc, XmlNode ddNode, XmlNode genNode, ref XmlNode sortNode, string ddxpath, string genxpath, int index)
        {
            // For each non-comment definition child, selects the generated elements named by its
            // name attribute under the current generated path and appends copies in that order.
            // The path gets [position()=n], so the recursion descends only into the n-th match.
            XmlNodeList ddNodeList = ddNode.ChildNodes;
            foreach (XmlNode ddChild in ddNodeList)
            {
                if (ddChild.NodeType != XmlNodeType.Comment)
                {
                    string name = ddChild.Attributes["name"] == null ? "" : ddChild.Attributes["name"].Value;
                    string ddtmpxpath = ddxpath + "/" + ddChild.Name;
                    string genDtmpxpath = genxpath + "/" + name;
                    XmlNodeList genNodeList = genNode.SelectNodes(genDtmpxpath);
                 
                    for (int i = 0; i < genNodeList.Count; i++)
                    {
                        genDtmpxpath = genxpath + "/" + name + "[position()=" + (i + 1) + "]";
                        XmlNode tmpSortNode = sortDoc.CreateElement(name);
                        XmlNode genP = genNodeList[i];
                        XmlAttribute tmpAttr;
                        foreach (XmlAttribute attr in genP.Attributes)
                        {
                            // When the definition parent is 附送書件 or 補送文件, the generated document's
                            // first check-list children are captured for CreateListNode.
                            if (ddChild.ParentNode.Name == "附送書件" || ddChild.ParentNode.Name == "補送文件")
                            {
                                if (once == false)
                                {
                                    checkNodeList = genNode.SelectSingleNode("//check-list").ChildNodes;
                                    once = true;
                                }

                            }
                            tmpAttr = sortDoc.CreateAttribute(attr.Name);
                            tmpAttr.Value = attr.Value;
                            tmpSortNode.Attributes.Append(tmpAttr);
                        }
                        
                        string commGenP = filterString(genP.InnerXml);
                        // Content is copied when the definition child has no children, or when the
                        // generated InnerXml run through filterString equals its InnerText.
                        // Otherwise children are added only by the recursive call.
                        if (commGenP.Equals(genP.InnerText) || ddChild.ChildNodes.Count == 0)
                        {
                            tmpSortNode.InnerXml = genP.InnerXml;
                        }
                        sortNode.AppendChild(tmpSortNode);
                        RegenXML(sortDoc, ddChild, genNode, ref tmpSortNode, ddtmpxpath, genDtmpxpath, i);
                    }
                }
            }
        }

        /// <summary>
        /// 輸出XML至某位置
        /// </summary>
        /// <param name="outPath"></param>
        public void HTML2XMLFile(string outPath)
        {
            // Uses the public Linkpdf field and writes the result as UTF-8 with a byte-order mark.
            string xmlstr = HTML2XML(Linkpdf);
            System.IO.File.WriteAllText(outPath, xmlstr, System.Text.Encoding.UTF8);
        }


        private void produceXML(XmlDocument doc, ref XmlNode element, ArrayList lexicals, int index, XmlNode node, ArrayList Linkpdf)
        {
            //lexicalList中儲存的分段值與比對結果
            if (index >= lexicals.Count)
                return;

            // Recursive matcher. The entry at index is looked up as a child of the current
            // definition node. On a hit it is built and appended, and matching continues inside
            // that child or at the same level. On a miss the walk climbs to the definition parent
            // and the output parent with the same entry, until a node without a parent is reached.
            Hashtable table = (Hashtable)lexicals[index];
            string key = (string)table["key"];
            string orgValue = (string)table["orgValue"];
            // key is used as an XPath relative to node, so it must be a valid element name from
            // the definition.
            XmlNode child = node.SelectSingleNode(key);
            if (child != null)//此次的key確實對應至某一節點
            {
                index++;
                travelCount = index;
                // The output element takes the definition child's name attribute, and the label
                // text without brackets becomes orgName.
                string childName = child.Attributes["name"] == null ? "" : child.Attributes["name"].Value;
                string childSeq = child.Attributes["sequence"] == null ? "" : child.Attributes["sequence"].Value;
                XmlNode newElement = doc.CreateNode(XmlNodeType.Element, childName, "");
                string value = (string)table["value"];
                // The value is escaped and then decoded once by filterString before it is stored
                // as text.
                string tmpvalue = CheckUniCodeWords(value);
                value = filterString(tmpvalue);
                XmlNode attr_orgName = doc.CreateNode(XmlNodeType.Attribute, "orgName", "");
                char[] charsToTrim = { ' ', '\t', '\n', '\v', '　', '\f', '\r', '\x0085', '\x00a0', '\x1680', '\x180e', '\x2000', '\x2001', '\x2002', '\x2003', '\x2004', '\x2005', '\x2006', '\x2007', '\x2008', '\x2009', '\x200a', '\x200b', '\x2028', '\x2029', '\x202f', '\x205f', '\x3000', '\xfeff' };
                if (Linkpdf != null)
                {
                    for (int i = 0; i < Linkpdf.Count; i++)
                    {
                        // When an entry equals the value, the next entry is split on '"' and its
                        // second piece is the target. The suffix is the text after the first dot,
                        // or after the last dot when there are several. Example: 'b2.X' followed
                        // by 'href="t.pdf"' appends ' href=t.pdf.X' to orgName.
                        if (value == Linkpdf[i].ToString().Trim(charsToTrim))
                        {
                            //處理有多個【溫度調節萃取】的時候 
                            //會出現【b2】.【溫度調節萃取a】..............【b3】.【溫度調節萃取b】
                            //20200929
                            string href="";
                            string[] temp_array1,temp_array2;
                            bool many = false;
                            temp_array2=Linkpdf[i].ToString().Split('.');
                            if(temp_array2.Length>2)
                            {
                                many=true;
                            }
                            temp_array1 = Linkpdf[i + 1].ToString().Split('\"');
                            if(!many)
                            {
                                href = "href=" + temp_array1[1].ToString() +"."+ temp_array2[1];
                            }
                            else
                            {
                                 
                                href = "href=" + temp_array1[1].ToString()+"."+ temp_array2[temp_array2.Length-1];
                            }
                            orgValue = orgValue + " " + href;
                        }
                    }
                }
                attr_orgName.Value = orgValue;
                newElement.Attributes.SetNamedItem(attr_orgName);
                newElement.InnerText = value;

                // A case-code element from the document fixes the code, so later rules do not
                // replace it.
                if (newElement.Name == "case-code")
                {
                    CaseifCode = true;
                }
                // ip-type is appended only when ValidIPType allows it. Other elements go through
                // AddElement, which drops a 案由 when the parent already mentions 專利證書副本 and a
                // case-code.
                if (newElement.Name == "ip-type")
                {
                    if (ValidIPType(element))
                    {
                        element.AppendChild(newElement);
                    }
                }
                else
                {
                    AddElement(element, newElement, orgValue, lexicals);
                }
                #region 韓國帶入ip-type
                // After a pdoc-number under a parent whose pcountry is KR南韓, an ip-type is derived
                // from the number's first two digits: 10 gives 發明, 20 gives 新型 and 30 gives 設計.
                // Other prefixes add nothing, and pcountry must already exist.
                if (newElement.Name == "pdoc-number" && element.SelectSingleNode("pcountry").InnerText == "KR南韓")
                {
                    string ChildName = "ip-type";
                    newElement = doc.CreateNode(XmlNodeType.Element, ChildName, "");
                    if (element.SelectSingleNode("pdoc-number").InnerText.StartsWith("10") || element.SelectSingleNode("pdoc-number").InnerText.StartsWith("20") || element.SelectSingleNode("pdoc-number").InnerText.StartsWith("30"))
                    {
                        if (element.SelectSingleNode("pdoc-number").InnerText.StartsWith("10"))
                        {
                            value = "發明";
                        }
                        else if (element.SelectSingleNode("pdoc-number").InnerText.StartsWith("20"))
                        {
                            value = "新型";
                        }
                        else if (element.SelectSingleNode("pdoc-number").InnerText.StartsWith("30"))
                        {
                            value = "設計";
                        }
                        newElement.InnerText = value;
                        attr_orgName = doc.CreateNode(XmlNodeType.Attribute, "orgName", "");
                        attr_orgName.Value = "專利類別";
                        newElement.Attributes.SetNamedItem(attr_orgName);
                        element.AppendChild(newElement);
                    }
                }
                #endregion
                //取得專利證書補發條件
                if (lexicals.Count == index && CaseifCode == false && node.Name.Equals("專利補正文件申請書"))
                {
                    // Once the last entry of a 專利補正文件申請書 has been placed with no fixed code, the
                    // labels from 附送書件 up to, but not including, 檔案具結 are joined as 'label@@'.
                    // Example: 附送書件, 委任書, 檔案具結 gives '附送書件@@委任書@@', which selects 24036.
                    string getValue = "";
                    Boolean once = false;
                    for (int i = 0; i < lexicals.Count; i++)
                    {
                        table = (Hashtable)lexicals[i];
                        orgValue = (string)table["orgValue"];
                        if (orgValue.Equals("附送書件"))
                            once = true;
                        if (orgValue.Equals("檔案具結"))
                            once = false;
                        if (once)
                            getValue += orgValue + "@@";
                    }
                    // The rules are tried in order, and the first match fixes caseCode and
                    // CaseifCode.
                    if (getValue.IndexOf("@@申請書@@") > -1 && CaseifCode == false)
                    {
                        caseCode = "24000";
                        CaseifCode = true;
                    }
                    else if (getValue.IndexOf("@@再審查理由書@@") > -1 && CaseifCode == false)
                    {
                        caseCode = "24100";
                        CaseifCode = true;
                    }
                    else if (ValidCaseCode24002(getValue))
                    {
                        caseCode = "24002";
                        CaseifCode = true;
                    }
                    else if (getValue.IndexOf("@@委任書@@") > -1 && CaseifCode == false)
                    {
                        caseCode = "24036";
                        CaseifCode = true;
                    }
                    else if (getValue.IndexOf("@@國內生物材料寄存證明文件@@") > -1 || getValue.IndexOf("@@國外生物材料寄存證明文件@@") > -1)
                    {
                        if (CaseifCode == false)
                        {
                            caseCode = "24046";
                            CaseifCode = true;
                        }
                    }
                    else if (getValue.IndexOf("@@國內優先權證明文件@@") > -1 || getValue.IndexOf("@@國際優先權證明文件@@") > -1 || getValue.IndexOf("@@優先權證明文件首頁中譯本@@") > -1)
                    {
                        if (CaseifCode == false)
                        {
                            caseCode = "24048";
                            CaseifCode = true;
                        }
                    }
                    else if (getValue.IndexOf("@@優惠期證明文件@@") > -1 && CaseifCode == false)
                    {
                        caseCode = "24054";
                        CaseifCode = true;
                    }

                }
                //英文字前後不可以有空白
                if (key.IndexOf("英文") > -1
                    || key.Contains("商標或標章名稱")
                    || key.Contains("商標名稱")
                    || key.Contains("標章名稱"))
                {
                    // English fields and trademark names collapse runs of half-width spaces and
                    // drop them at the ends. Example: '  A   B ' becomes 'A B'.
                    string[] tmpLine = { " " };
                    string[] tmpSplit = value.Split(tmpLine, StringSplitOptions.RemoveEmptyEntries);
                    value = string.Empty;
                    for (var i = 0; i < tmpSplit.Length; i++)
                    {
                        if (tmpSplit[i].Trim() != "")
                        {
                            if (i == tmpSplit.Length - 1)
                            {
                                value = value + tmpSplit[i].Trim();
                            }
                            else
                            {
                                value = value + tmpSplit[i].Trim() + " ";
                            }
                        }
                    }
                    newElement.InnerText = value;

                }
                if (key.Equals("中文發明名稱")
                    || key.Equals("中文新型名稱")
                    || key.Equals("中文設計名稱")
                    || key.Equals("中文專利名稱")
                    )
                {
                    //20200116處理英文-是否要新增問題(現行 tw-invention-title 定義為不可為空白)
                    value = value.Replace(" ", "\u3000");//中英空白全型轉中型空白
                    // Half-width spaces become U+3000 first, then runs collapse to one U+3000 with
                    // none at the ends. Example: 'A  B' becomes 'A' + U+3000 + 'B'.
                    string[] tmpLine = { "\u3000" };
                    string[] tmpSplit = value.Split(tmpLine, StringSplitOptions.RemoveEmptyEntries);
                    value = string.Empty;
                    for (var i = 0; i < tmpSplit.Length; i++)
                    {
                        if (tmpSplit[i].Trim() != "")
                        {
                            if (i == tmpSplit.Length - 1)
                            {
                                value = value + tmpSplit[i].Trim();
                            }
                            else
                            {
                                value = value + tmpSplit[i].Trim() + "\u3000";
                            }
                        }
                    }
                    newElement.InnerText = value;
                }
                //處理商品服務名稱前出現中文空白－底下再以「 」「；」切分傳XML
                if (key.Equals("商品服務名稱"))
                {
                    // A double full-width space becomes '*'. The text is then split on '*', three
                    // spaces and single spaces, and rejoined with no separator.
                    value=value.Replace("\u3000\u3000", "*");
                    string[] tmpLine = { "*","   "," "};
                    string[] tmpSplit = value.Split(tmpLine, StringSplitOptions.RemoveEmptyEntries);
                    value = string.Empty;
                    for (var i = 0; i < tmpSplit.Length; i++)
                    {
                        if (tmpSplit[i].Trim() != "")
                        {
                                value = value + tmpSplit[i].Trim();
                        }
                    }
                    // The result is split on either semicolon and rejoined with '；', with none at
                    // the end. Example: 'a b；c;' becomes 'ab；c;' and then 'ab；c'.
                    string[] tmpLine1 = { "；", ";" };
                    string[] tmpSplit1 = value.Split(tmpLine1, StringSplitOptions.RemoveEmptyEntries);
                    value = string.Empty;
                    int Htotal=tmpSplit1.Length-1;
                    for (var i = 0; i < tmpSplit1.Length; i++)
                    {
                        if (tmpSplit1[i].Trim() != "" && i==Htotal)
                        {
                                value = value + tmpSplit1[i].Trim();
                        }
                        else if (tmpSplit1[i].Trim() != "")
                        {
                            value = value + tmpSplit1[i].Trim() + "；";
                        }
                    }
                    newElement.InnerText = value;
                }
                // For 專利更正申請書, a type of 發明 or 新型 gives 16000, and any other type gives 16002.
                if (child.Name == "專利類別" && CaseifCode == false &&
                    node.Name.Equals("專利更正申請書"))
                {
                    if (newElement.InnerText == "發明" || newElement.InnerText == "新型")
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
                // For 優先權證明文件申請書, the first field answered 是 picks the code: 申請紙本 gives 22304,
                // 申請存取碼 gives 22322, and any other field gives 22324.
                if (newElement.InnerText == "是" && CaseifCode == false &&
                    node.Name.Equals("優先權證明文件申請書"))
                {
                    if (child.Name == "申請紙本")
                    {
                        caseCode = "22304";
                        CaseifCode = true;
                    }
                    else if (child.Name == "申請存取碼")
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
                //檢查變更事項是否有必填欄位
                if (node.Name == "變更事項" && CaseifCode == false &&
                    node.ParentNode.Name.Equals("專利申請案變更事項申請書"))
                {
                    // Under 變更事項 of the change form, the first of name, address, agent,
                    // representative, invention name or correspondence whose value is neither NA
                    // nor 後補 fixes the code. The codes are 20000, 20002, 20006, 20008, 20010 and
                    // 23006 respectively.
                    if (newElement.Name == "change-name")
                    {
                        if (newElement.InnerText != "NA" && newElement.InnerText != "後補")
                        {
                            caseCode = "20000";
                            CaseifCode = true;
                        }
                    }
                    else if (newElement.Name == "change-address")
                    {
                        if (newElement.InnerText != "NA" && newElement.InnerText != "後補")
                        {
                            caseCode = "20002";
                            CaseifCode = true;
                        }
                    }
                    else if (newElement.Name == "change-agent")
                    {
                        if (newElement.InnerText != "NA" && newElement.InnerText != "後補")
                        {
                            caseCode = "20006";
                            CaseifCode = true;
                        }
                    }
                    else if (newElement.Name == "change-representative")
                    {
                        if (newElement.InnerText != "NA" && newElement.InnerText != "後補")
                        {
                            caseCode = "20008";
                            CaseifCode = true;
                        }
                    }
                    else if (newElement.Name == "change-invention-name")
                    {
                        if (newElement.InnerText != "NA" && newElement.InnerText != "後補")
                        {
                            caseCode = "20010";
                            CaseifCode = true;
                        }
                    }
                    else if (newElement.Name == "change-correspondence")
                    {
                        if (newElement.InnerText != "NA" && newElement.InnerText != "後補")
                        {
                            caseCode = "23006";
                            CaseifCode = true;
                        }
                    }
                    else if (newElement.Name == "change-sign" || newElement.Name == "change-nationality"
                        || newElement.Name == "change-inventor" || newElement.Name == "change-inventor-name"
                        || newElement.Name == "change-inventor-nationality" || newElement.Name == "change-other")
                    {
                        CaseifCode = false;
                    }
                }
                //20080316改請非主要符合條件
                //個別處理改請型態，請配合 case_code
                //分割同時改請
                if (child.Name == "分割同時改請" && node.Name.Equals("發明專利改請新型專利申請書"))
                {
                    // For each conversion form, a split-and-convert answer of 是 gives 11092, and
                    // any other value gives that form's plain code. These rules do not test
                    // CaseifCode.
                    if (newElement.InnerText == "是")
                    {
                        caseCode = "11092";
                    }
                    else
                    {
                        caseCode = "11002";
                    }
                }

                if (child.Name == "分割同時改請" && node.Name.Equals("發明專利改請設計專利申請書"))
                {
                    if (newElement.InnerText == "是")
                    {
                        caseCode = "11092";
                    }
                    else
                    {
                        caseCode = "11003";
                    }
                }

                if (child.Name == "分割同時改請" && node.Name.Equals("新型專利改請發明專利申請書"))
                {
                    if (newElement.InnerText == "是")
                    {
                        caseCode = "11092";
                    }
                    else
                    {
                        caseCode = "11000";
                    }
                }

                if (child.Name == "分割同時改請" && node.Name.Equals("新型專利改請設計專利申請書"))
                {
                    if (newElement.InnerText == "是")
                    {
                        caseCode = "11092";
                    }
                    else
                    {
                        caseCode = "11003";
                    }
                }

                if (child.Name == "分割同時改請" && node.Name.Equals("衍生設計專利改請設計專利申請書"))
                {
                    if (newElement.InnerText == "是")
                    {
                        caseCode = "11092";
                    }
                    else
                    {
                        caseCode = "11003";
                    }
                }

                if (child.Name == "分割同時改請" && node.Name.Equals("設計專利改請新型專利申請書"))
                {
                    if (newElement.InnerText == "是")
                    {
                        caseCode = "11092";
                    }
                    else
                    {
                        caseCode = "11002";
                    }
                }

                if (child.Name == "分割同時改請" && node.Name.Equals("設計專利改請衍生設計專利申請書"))
                {
                    if (newElement.InnerText == "是")
                    {
                        caseCode = "11092";
                    }
                    else
                    {
                        caseCode = "11007";
                    }
                }

                if (node.Name.Equals("專簡A") && newElement.Name.Equals("secret-public-item"))
                {
                    Console.WriteLine(newElement.OuterXml);
                }
                // A definition child with children becomes the parent for the next entries;
                // otherwise the next entry is tried at the same level. Each placed entry adds one
                // recursion level.
                if (child.HasChildNodes)
                {
                    produceXML(doc, ref newElement, lexicals, index, child, Linkpdf);
                    return;
                }
                produceXML(doc, ref element, lexicals, index, node, Linkpdf);
                return;
            }
            // A miss climbs one level in both trees and retries the same entry there.
            if (node.ParentNode != null)
            {
                XmlNode element_parent = element.ParentNode;
                produceXML(doc, ref element_parent, lexicals, index, node.ParentNode, Linkpdf);
            }
        }

        private void AddElement(XmlNode element, XmlNode newElem, string orgName, ArrayList lexicals)
        {
            // A second 案由 is dropped only when the parent already has 專利證書副本 text and a case-code;
            // all other elements are appended.
            if (orgName == "案由" && element.InnerXml.IndexOf("專利證書副本") > -1 && element.InnerXml.IndexOf("case-code") > -1)
            {
                return;
            }

            element.AppendChild(newElem);
        }

        private bool ValidCaseCode24002(string strList)
        {
            // True only when no code is fixed and the joined label list holds any of the listed
            // specification, claims or drawing labels.
            if (strList.IndexOf("@@發明摘要@@") > -1
                || strList.IndexOf("@@發明說明書@@") > -1
                || strList.IndexOf("@@發明申請專利範圍@@") > -1
                || strList.IndexOf("@@發明圖式@@") > -1
                || strList.IndexOf("@@新型摘要@@") > -1
                || strList.IndexOf("@@新型說明書@@") > -1
                || strList.IndexOf("@@新型申請專利範圍@@") > -1
                || strList.IndexOf("@@新型圖式@@") > -1
                || strList.IndexOf("@@設計說明書@@") > -1
                || strList.IndexOf("@@設計圖式@@") > -1
                || strList.IndexOf("@@衍生設計說明書@@") > -1
                || strList.IndexOf("@@衍生設計圖式@@") > -1)
            {
                if (CaseifCode == false)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Returns false when the element already holds an ip-type. Otherwise it returns true when
        /// the element name lacks 'derivative-design-application', or when pcountry is KR南韓 with a
        /// pdoc-number and the name lacks 'design-application'. pcountry must exist, since it is
        /// read first.
        /// </summary>
        private bool ValidIPType(XmlNode element)
        {
            //20160601韓國case-code新增
            if (element.InnerXml.IndexOf("ip-type") > -1)
            {
                return false;
            }
            if ((element.SelectSingleNode("pcountry").InnerText == "KR南韓" &&
               element.InnerXml.IndexOf("pdoc-number") > -1 &&
               element.Name.IndexOf("design-application") < 0)
               || element.Name.IndexOf("derivative-design-application") < 0)
            { return true; }
            return false;
        }
        /// <summary>
        /// 處理分段的資訊，和得到htmltext做配對
        /// 依照xml的後set
        /// </summary>
        private void produceLexicalList(ArrayList LinkPDF)
        {
            // chari is where the current label's text starts, just after its 】. Each loop reads
            // the next label, and the text between the two becomes the current entry's value.
            // Example: in '【A】x【B】y' with both known, A gets 'x' and B gets 'y', since the final
            // empty token has length 0.
            int chari = currentIndex;//對htmltext而言，token的起始位置
            Token token = currentToken;
            while (chari < htmltext.Length || !ContainsLexical(token))
            {
                if (token.Value.Equals(""))
                    break;
                Token next = nextToken();
                int nextChari = currentIndex;//對htmltext而言，token的結束位置

                // For a 圖 label, the value is instead the text before it, starting just after the
                // previous 】. Example: in '【A】p【圖】q' the 圖 entry gets 'p'.
                int newl = htmltext.Substring(0, chari - 1).LastIndexOf(rchar.ToString()) + 1;
                Hashtable table = new Hashtable();
                table.Add("key", token.Key);
                //新增orgValue為記錄HTML上的內容
                table.Add("orgValue", token.Value.Replace(lchar.ToString(), "").Replace(rchar.ToString(), ""));
                string str = htmltext.Substring(chari, nextChari - (next.Value.Length + chari));
                if (token.Key.Equals("圖") && newl > 0)
                {
                    str = htmltext.Substring(newl, chari - (newl + token.Value.Length));
                }
                table.Add("value", str);
                lexicalList.Add(table);

                // May append a synthetic 案由 entry directly after this one.
                SetSimpleKey(token, str);

                chari = nextChari;
                token = next;

            }
            // Runs after the whole list is built, so it can compare the first three entries.
            CheckPantentType();
        }
        private void CheckPantentType()
        {
            // When the second entry's value is 24404, the first entry's text decides which type
            // word the third must contain; e.g. a 發明 form whose third value lacks 發明 throws.
            if (lexicalList.Count >= 3)
            {
                Hashtable table = (Hashtable)lexicalList[0];
                string str1 = (string)table["value"];
                table = (Hashtable)lexicalList[1];
                string str2 = (string)table["value"];
                table = (Hashtable)lexicalList[2];
                string str3 = (string)table["value"];
                if (str2.Equals("24404"))
                {
                    if (str1.IndexOf("發明") > -1 && str3.IndexOf("發明") <= -1)
                    {
                        throw new Exception("【發明專利申請延緩實體審查申請書】【專利類別】欄位內僅能填寫「發明」");
                    }
                    if (str1.IndexOf("設計") > -1 && str3.IndexOf("設計") <= -1)
                    {
                        throw new Exception("【設計專利申請延緩實體審查申請書】【專利類別】欄位內僅能填寫「設計」");
                    }
                }
            }

        }
        private void SetSimpleKey(Token token, string value)
        {
            // After a simple-form title or one of three prefixed forms, a synthetic 案由 entry is
            // appended so produceXML places a case code. For the four simple forms, Name2CaseCode
            // receives the text after the label, which still holds any unrecognised bracketed
            // title that nextToken skipped.
            Hashtable item = new Hashtable();
            if (token.Key == "專簡A" ||
                token.Key == "專簡B" ||
                token.Key == "商簡A" ||
                token.Key == "商簡B")
            {
                item.Add("key", "案由");
                item.Add("orgValue", "案由");
                item.Add("value",
                    Name2CaseCode(token.Key, value)
                    );
                lexicalList.Add(item);
                return;
            }
            if (token.Key == "專簡A-發明專利申請案第三方意見書")
            {
                item.Add("key", "案由");
                item.Add("orgValue", "案由");
                item.Add("value", "21500");
                lexicalList.Add(item);//因無明顯案由，故由此擷取
                return;
            }
            if (token.Key == "專簡A-代理人相關登記及變更事項申請書")
            {
                item.Add("key", "案由");
                item.Add("orgValue", "案由");
                item.Add("value", "23034");
                lexicalList.Add(item);//因無明顯案由，故由此擷取
                return; 
            }
            if (token.Key == "專簡A-新創產業積極型專利審查申請書")
            {
                item.Add("key", "案由");
                item.Add("orgValue", "案由");
                item.Add("value", "24730");
                lexicalList.Add(item);//因無明顯案由，故由此擷取
                return;
            }

        }
        /// <summary>
        /// 檢查該token是否已經存在於lexicalList中
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private bool ContainsLexical(Token token)
        {
            // Blank tokens report true. Otherwise the result is true when an entry has the same
            // key and an orgValue equal to the token text without its brackets.
            bool flag = false;
            // 當空白時略過
            if (string.IsNullOrEmpty(token.Key.Trim()) ||
                string.IsNullOrEmpty(token.Value.Trim()))
            {
                return true;
            }

            IEnumerator it = lexicalList.GetEnumerator();
            while (it.MoveNext())
            {
                Hashtable table = (Hashtable)it.Current;
                if (token.Key.Equals(table["key"].ToString()) && token.Value.Equals(lchar + table["orgValue"].ToString() + rchar))
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// 遞回方式取得xml中各個元素屬性，並設定hashtable置入ArrayList中
        /// </summary>
        /// <param name="node"></param>
        private void produceReservedWords(XmlNode node)
        {
            // Depth-first over the definition, adding one table per non-comment node with its
            // name, its bracketed tag and its name, sequence and content attributes. Every such
            // node must be an element, since its Attributes are read. nextToken tries the tables
            // in this order.
            if (node.NodeType == XmlNodeType.Comment)
                return;

            Hashtable table = new Hashtable();

            //20080710 主要保留字
            table["value"] = node.Name;
            table["tag"] = lchar + node.Name + rchar;
            table["name"] = node.Attributes["name"] == null ? "" : node.Attributes["name"].Value;
            table["sequence"] = node.Attributes["sequence"] == null ? "" : node.Attributes["sequence"].Value;
            table["content"] = node.Attributes["content"] == null ? "" : node.Attributes["content"].Value;
            reservedWords.Add(table);
            //本身並沒有leaf,繼續找leaf
            XmlNodeList node_list = node.ChildNodes;
            foreach (XmlNode node_child in node_list)
            {
                produceReservedWords(node_child);
            }

        }

        public string filterString(string str1)
        {
            // Decodes HTML entities once, decodes &lt;, &gt;, &amp;, &quot; and &nbsp; left by
            // that pass, turns newlines into spaces, drops CR and literal '&#6;', and trims.
            // Example: 'a&amp;lt;b\r\nc' becomes 'a&lt;b\r\nc', then 'a<b\r\nc', then 'a<b c'.
            string tmpstr = str1;
            tmpstr = HttpUtility.HtmlDecode(tmpstr);
            tmpstr = tmpstr.Replace("&lt;", "<");
            tmpstr = tmpstr.Replace("&gt;", ">");
            tmpstr = tmpstr.Replace("&amp;", "&").Replace("&quot;", "\"").Replace("&nbsp;", " ");
            tmpstr = tmpstr.Replace("\n", " ");
            tmpstr = tmpstr.Replace("\r", "");
            //後端轉檔會卡住清除
            tmpstr = tmpstr.Replace("&#6;", "");
            tmpstr = tmpstr.Trim();
            return tmpstr;
        }
        private string filterSpecialWords(string str)
        {
            // Turns escaped img and format tags back into real markup, merges doubled format tags,
            // and removes escaped conditional markers. The last step unescapes escaped tags that
            // pass the pattern test.
            str = str.Replace("&lt;img", "<img").Replace("&gt;&lt;/img&gt;", "></img>");
            // & 、無法取代 &lt;span style
            str = str.Replace("&lt;u&gt;", "<u>").Replace("&lt;/u&gt;", "</u>");
            str = str.Replace("&lt;i&gt;", "<i>").Replace("&lt;/i&gt;", "</i>");
            str = str.Replace("&lt;b&gt;", "<b>").Replace("&lt;/b&gt;", "</b>");
            str = str.Replace("&lt;s&gt;", "<s>").Replace("&lt;/s&gt;", "</s>");
            str = str.Replace("&lt;sup&gt;", "<sup>").Replace("&lt;/sup&gt;", "</sup>");
            str = str.Replace("&lt;sub&gt;", "<sub>").Replace("&lt;/sub&gt;", "</sub>");

            //英文申請專利範圍複製上下標有<u><u>
            str = str.Replace("<u><u>", "<u>").Replace("</u></u>", "</u>");
            str = str.Replace("<i><i>", "<i>").Replace("</i></i>", "</i>");
            str = str.Replace("<b><b>", "<b>").Replace("</b></b>", "</b>");
            str = str.Replace("<s><s>", "<s>").Replace("</s></s>", "</s>");
            str = str.Replace("<sup><sup>", "<sup>").Replace("</sup></sup>", "</sup>");
            str = str.Replace("<sub><sub>", "<sub>").Replace("</sub></sub>", "</sub>");

            //移除pdf2txt產生的註解
            string starttag = "&lt;![if";
            // Removes each escaped "<![if" marker up to its "]&gt;". Example: "x&lt;![if
            // !vml]&gt;y" becomes "xy".
            int sstart = 0;
            int send = 0;
            sstart = str.IndexOf(starttag);
            string comment;
            if (sstart > -1)
            {
                comment = str.Substring(sstart);
                send = comment.IndexOf("]&gt;");
                while (sstart > -1 && send > -1)
                {
                    comment = comment.Substring(0, send + "]&gt;".Length);
                    str = str.Replace(comment, "");
                    sstart = str.IndexOf(starttag);
                    if (sstart > -1)
                    {
                        comment = str.Substring(sstart);
                        send = comment.IndexOf("]&gt;");
                    }
                }
            }

            //改正申請書其中時段會將[][]; 等造成xml語法錯誤的字進行轉換
            string NarrowPattern = "&lt;(.|\\n)*?&gt;";
            // Each non-greedy '&lt;...&gt;' run that passes the test is replaced everywhere in the
            // string by its unescaped form.
            foreach (Match match in Regex.Matches(str, NarrowPattern))
            {
                if (Regex.IsMatch(match.Value, "[table|th|tbody|tr|td|thead|span]"))
                {
                    string tmpStr = match.Value.Replace("&lt;", "<").Replace("&gt;", ">");
                    str = str.Replace(match.Value, tmpStr);
                }
            }

            return str;
        }

        private string reverseFilterString(string str)
        {
            str = str.Replace("<", "&lt;");
            str = str.Replace(">", "&gt;");
            str = str.Replace("&", "&amp;").Replace("\"", "&quot;").Replace(" ", "&nbsp;");
            str = str.Trim();
            return str;
        }

        /// <summary>
        /// decompress wmz to wmf in tmp directory
        /// </summary>
        /// <param name="wmzFile">wmz檔路徑</param>
        public void DeCompressWMZFile(string wmzFile, string SaveAsFileName)
        {
            // Reads the whole gzip file into memory and inflates it in 2048-byte chunks, writing
            // only the count each Read returns. The loop ends on the first Read that returns 0.
            MemoryStream compressedFileStream = new MemoryStream(File.ReadAllBytes(wmzFile));

            //Create an output memory stream
            GZipStream decompessedStream = new GZipStream(compressedFileStream, CompressionMode.Decompress);
            MemoryStream outputMemoryStream = new MemoryStream();

            //Copy data to a memory stream
            int readLength;
            byte[] buffer = new byte[2048];
            do
            {
                readLength = decompessedStream.Read(buffer, 0, buffer.Length);
                outputMemoryStream.Write(buffer, 0, readLength);
            } while (readLength > 0);

            //Save it
            string strSaveAsImgFile = SaveAsFileName;
            File.WriteAllBytes(strSaveAsImgFile, outputMemoryStream.GetBuffer());
        }

        public void FitImage(string pPath, int pNewWidth, int pMaxHeight)
        {
            //pPath is a valid image
            Image img = System.Drawing.Image.FromFile(pPath);
            img.RotateFlip(RotateFlipType.Rotate180FlipNone);
            img.RotateFlip(RotateFlipType.Rotate180FlipNone);
            // The new height keeps the aspect ratio at the requested width. When it exceeds
            // pMaxHeight, the width is recomputed from the maximum height instead, using integer
            // division. Example: 1000×500 at width 800 gives height 400, and with a maximum of 300
            // the result is 600×300.
            int newHeight = img.Height * pNewWidth / img.Width;

            if (newHeight > pMaxHeight)
            {
                //Resize with height instead
                pNewWidth = img.Width * pMaxHeight / img.Height;
                newHeight = pMaxHeight;
            }

            Bitmap newImg = new Bitmap(pNewWidth, newHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            using (Graphics gr = Graphics.FromImage(newImg))
            {
                gr.DrawImage(img, new Rectangle(0, 0, newImg.Width, newImg.Height));
            }
            img.Dispose();

            // The resized bitmap is saved at 300 dpi over the original path.
            newImg.SetResolution(300, 300);
            newImg.Save(pPath);
            newImg.Dispose();
        }

        public static void resizeImage(System.Drawing.Image imgToResize, Size size, HtmlNode NodeValue, string JPGFilePathName)
        {
            string ErrorMsg = "圖片轉換發生錯誤，請將圖片重新製作再行轉檔。";
            // Scales by twice the target size relative to the source, taking the smaller ratio so
            // the result fits both dimensions. Example: a 400×300 source with size 100×100 gives
            // ratios 0.5 and 0.667, so the output is 200×150.
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;
            float nPercent = 0;
            float nPercentH = 0;
            float nPercentW = 0;

            // A size of 1 in either dimension adds a red error notice to the node instead of
            // computing ratios.
            if (size.Width != 1 && size.Height != 1)
            {
                nPercentW = ((size.Width * 2) / (float)sourceWidth);
                nPercentH = ((size.Height * 2) / (float)sourceHeight);
            }
            else
            {
                NodeValue.InnerHtml = string.Format("<font color=\"Red\"  size=\"10\">{0}</font>{1}", ErrorMsg, NodeValue.InnerHtml);
            }
            if (nPercentH < nPercentW)
            {
                nPercent = nPercentH;
            }
            else
            {
                nPercent = nPercentW;
            }

            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            Bitmap b = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage(b);
            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            saveJpeg(JPGFilePathName, b, 300);
            g.Dispose();
            b.Dispose();
        }
        /// <summary>
        /// </summary>
        public static void saveJpeg(string path, Bitmap img, long quality)
        {
            //EncoderParameter defines a parameter-value pair that is used by a JpegBitmapDecoder encoder
            EncoderParameter qualityParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);

            //Get all available ImageCodecInfo objects that are encoders
            ImageCodecInfo jpegCodec = getEncoderInfo("image/jpeg");

            // Returns without saving when no JPEG encoder is installed. Otherwise it sets 300 dpi
            // and saves with the given quality value.
            if (jpegCodec == null)
                return;
            EncoderParameters encoderParams = new EncoderParameters(1);
            encoderParams.Param[0] = qualityParam;

            //設定解析度
            img.SetResolution(300, 300);
            img.Save(path, jpegCodec, encoderParams);
        }

        private static ImageCodecInfo getEncoderInfo(string mimeType)
        //Returns the image encoder that has the specified MIME type.
        {
            //Gets all available ImageCodecInfo objects that are encoders
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            // Returns the first encoder whose MimeType matches exactly, or null when there is
            // none.
            for (int j = 0; j < encoders.Length; j++)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;
        }

        /// <summary>
        /// 無法處理半全形形成的亂碼 參數正確性 stream null
        /// </summary>
        private bool checkBig5Range(char[] str)
        {
            // Round-trips the characters through Big-5. An unmappable character comes back
            // changed, so the first position that differs throws and names that character. The
            // method either throws or returns true.
            char[] o = str;

            string s = Encoding.GetEncoding("BIG5").GetString(Encoding.Convert(Encoding.UTF8, Encoding.GetEncoding("BIG5"), Encoding.UTF8.GetBytes(str)));
            char[] n = s.ToCharArray();

            for (int i = 0; i < o.Length; i++)
            {
                if (o[i] != n[i])
                {
                    throw new Exception(string.Format("轉擋路徑或檔案名稱不允許BIG5字元集範圍之外({0})!!", o[i]));
                }
            }
            return true;
        }
        private bool InsertMsg(string NodeValue, HtmlNode DoubleTable, bool DoubleTa, string ErrorMsg)
        {
            // Marks the node unless its text contains IPC, 申請日： or 申請案號：. It returns true when it
            // marks the node, and otherwise returns the flag passed in.
            if (NodeValue.IndexOf("IPC") == -1 && NodeValue.IndexOf("申請日：") == -1 && NodeValue.IndexOf("申請案號：") == -1)
            {
                DoubleTable.InnerHtml = string.Format("<font color=\"Red\"  size=\"5\">{0}</font>{1}", ErrorMsg, DoubleTable.InnerHtml);
                DoubleTa = true;
            }
            return DoubleTa;
        }
        /// <summary>
        /// 核對檔案是否有Word功能變數標籤
        /// </summary>
        /// <param name="htmltxt"></param>
        /// <param name="path"></param>
        private void getWordFunctionVariables(string htmltxt, String path)
        {
            // Checks every direct child of every paragraph. A child holding a REF field code gets
            // a notice unless InsertMsg exempts it. Any such child, marked or not, makes the
            // method write the copy, open it and throw ER10030155.
            bool DoubleTa = false;
            bool Pic = false;
            string ErrorMsg = "文件內容含有word的「功能變數」，請移除「功能變數」後再轉檔!!";
            string ShowErrMsg = string.Format("<font style='font-family:\"新細明體\",serif'  color=\"Red\"  size=\"9\">{0}</font>", ErrorMsg);
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(htmltxt);
            HtmlNode body = doc.DocumentNode.SelectSingleNode("//body");
            if (body.SelectNodes("//p").Count > 0)
            {
                foreach (HtmlNode pNode in body.SelectNodes("//p"))
                {
                    string NodeValue = pNode.InnerHtml.ToString();
                    if (pNode.ChildNodes.Count > 0)
                    {
                        // Only direct children are tested; deeper descendants are covered through
                        // their parent's inner HTML.
                        foreach (HtmlNode DtNode in pNode.ChildNodes)
                        {
                            if (ValidWordFunctionVariablesStr(DtNode))
                            {
                                NodeValue = DtNode.InnerHtml.ToString();
                                Pic = InsertMsg(NodeValue, DtNode, Pic, ErrorMsg);
                                DoubleTa = true;
                            }

                        }
                    }
                }
            }
            if (DoubleTa)
            {
                Encoding code = CharacterUtil.GetEncodeType(path);
                string tmppath = path.Substring(0, path.ToLower().LastIndexOf(".htm")) + "TTC.htm";
                System.IO.File.Copy(path, tmppath, true);

                System.IO.File.WriteAllText(tmppath, doc.DocumentNode.InnerHtml, code);
                _logger.Info("文件內容含有word的「功能變數」，請移除「功能變數」後再轉檔!!");
                System.Diagnostics.Process.Start("xdg-open", "\"" + tmppath + "\"");

                throw new MainForm.MyException("ER10030155");
            }
            else
            {
                Util_001.GC_Collection();
            }
        }
        private bool ValidWordFunctionVariablesStr(HtmlNode node)
        {

            // Only nodes whose inner HTML has both the supportFields marker and the field-begin
            // style are read. The text between each '>' and the next '<' is tested for 'REF'; e.g.
            // a run ' REF x ' between two tags returns true. Any exception is logged and the
            // result is false.
            bool result = false;
            string NodeValue;

            try
            {
                //<![if REF Sign6003 \d 0]>     功能變數
                //<![if IF { STYLEREF "標題 1" }<>"申請專利範圍"]>  功能變數
                if (node.InnerHtml.IndexOf("[if supportFields]") > -1 &&
                    node.InnerHtml.IndexOf("'mso-element:field-begin'") > -1)
                {
                    //擷取註解部分
                    int startPos = node.InnerHtml.IndexOf(">");
                    int locatestart = node.InnerHtml.IndexOf("<", startPos);
                    while (locatestart > -1 && locatestart > startPos)
                    {

                        NodeValue = node.InnerHtml.Substring(startPos + 1, locatestart - (startPos + 1));
                        if (NodeValue.Contains("REF"))
                        {
                            result = true;
                            break;
                        }
                        startPos = node.InnerHtml.IndexOf(">", locatestart);
                        locatestart = node.InnerHtml.IndexOf("<", startPos);
                    }
                }
            }
            catch
            {
                _logger.Error("擷取註解部分解析功能變數發生錯誤");
            }
            return result;
        }

        public string Name2CaseCode(string FormName, string CaseCodeName)
        {
            // Maps a bracketed form title to its code within one of four simple-form groups. The
            // trimmed title must match exactly, and an unknown group or title returns an empty
            // string.
            string resultstr = string.Empty;
            if (FormName == "專簡A")
            {
                string str1 = CaseCodeName.Trim();
                switch (str1)
                {
                    case "【一般事項申復申請書】":
                        resultstr = "30600";//676
                        break;
                    case "【審查意見申復申請書】":
                        resultstr = "30602";//677
                        break;
                    case "【一案兩請擇一申復申請書】":
                        resultstr = "30604";//678
                        break;
                    case "【專利申請延展指定期間申請書】":
                        resultstr = "24400";//679
                        break;
                    case "【查詢案件進度申請書】":
                        resultstr = "30000";//681
                        break;
                    case "【專利申請案撤回申請書】":
                        resultstr = "10010";//688
                        break;
                    case "【面詢申請書】":
                        resultstr = "21890";//689
                        break;
                    case "【專利案件閱卷申請書】":
                        resultstr = "22312";//690
                        break;
                    case "【專利案件影印申請書】":
                        resultstr = "22314";//691
                        break;
                    case "【專利舉發案涉訟優先審查申請書】":
                        resultstr = "15004";//692
                        break;
                    case "【專利年費繳納申請書】":
                        resultstr = "26004";
                        break;
                    case "【專利年費減收繳納申請書】":
                        resultstr = "26400";//694
                        break;
                    case "【專利規費退費申請書】":
                        resultstr = "26200";//695
                        break;
                    case "【回復優先權主張申請書】":
                        resultstr = "21400";//699
                        break;
                    case "【發明專利申請延緩實體審查申請書】":
                        resultstr = "24404";
                        break;
                    case "【設計專利申請延緩實體審查申請書】":
                        resultstr = "24404";
                        break;
                    case "【發明專利申請案第三方意見書】":
                        resultstr = "21500";
                        break;
                    case "【代理人相關登記及變更事項申請書】":
                        resultstr = "23034";
                        break;
                    case "【新創產業積極型專利審查申請書】":
                        resultstr = "24730";
                        break;
                    case "【產業協力專利審查面詢意願書】":
                        resultstr = "21896";
                        break;
                }
            }
            if (FormName == "專簡B")
            {
                string str1 = CaseCodeName.Trim();
                switch (str1)
                {
                    case "【專利證書英譯證明申請書】":
                        resultstr = "22320";//700
                        break;
                    case "【專利證書補(換)發申請書】":
                    case "【專利證書補（換）發申請書】":
                        resultstr = "22104";
                        break;
                    case "【專利權期間延長申請書】":
                        resultstr = "22210";//698
                        break;
                    case "【專利權讓與登記申請書】":
                        resultstr = "18000";//682
                        break;
                    case "【專利權繼承登記申請書】":
                        resultstr = "18002";//683
                        break;
                    case "【專利權授權登記申請書】":
                        resultstr = "19300";//709
                        break;
                    case "【專利權授權塗銷登記申請書】":
                        resultstr = "19302";//710
                        break;
                    case "【專利權授權變更登記申請書】":
                        resultstr = "19304";//711
                        break;
                    case "【專利權再授權登記申請書】":
                        resultstr = "19306";//712
                        break;
                    case "【專利權再授權塗銷登記申請書】":
                        resultstr = "19308";//713
                        break;
                    case "【專利權再授權變更登記申請書】":
                        resultstr = "19310";//714
                        break;
                    case "【專利權信託登記申請書】":
                        resultstr = "17004";//718
                        break;
                    case "【專利權信託塗銷登記申請書】":
                        resultstr = "17006";//719
                        break;
                    case "【專利權信託變更登記申請書】":
                        resultstr = "17008";//721
                        break;
                    case "【專利權信託歸屬登記申請書】":
                        resultstr = "17010";//722
                        break;
                    case "【專利證書副本申請書】":
                        resultstr = "22202";//723
                        break;
                    case "【專利權質權設定登記申請書】":
                        resultstr = "19400";//725
                        break;
                    case "【專利權質權塗銷登記申請書】":
                        resultstr = "19402";//726
                        break;
                    case "【專利權質權變更登記申請書】":
                        resultstr = "19404";//727
                        break;
                }
            }
            if (FormName == "商簡A")
            {
                string str1 = CaseCodeName.Trim();
                switch (str1)
                {
                    case "【補正申請書】":
                        resultstr = "V";//573
                        break;
                    case "【閱卷申請書】":
                        resultstr = "N";//552 
                        break;
                    case "【商標註冊費繳費單】":
                        resultstr = "BC";//565
                        break;
                    case "【其他事項申請書】":
                    case "【商標註冊申請案第三人意見書】":
                        resultstr = "W";//559
                        break;
                    case "【更正申請書】":
                        resultstr = "X";//560
                        break;
                    case "【商標退費申請書】":
                        resultstr = "R4";//561
                        break;
                    case "【註冊前變更撤回申請書】":
                        resultstr = "R5";//567
                        break;
                    case "【廢止案撤回申請書】":
                        resultstr = "9R";//570
                        break;
                    case "【註冊變更撤回申請書】":
                        resultstr = "BR";//569
                        break;
                    case "【延展撤回申請書】":
                        resultstr = "DR";//576
                        break;
                    case "【移轉撤回申請書】":
                        resultstr = "ER";//578
                        break;
                    case "【補證撤回申請書】":
                        resultstr = "FR";//577
                        break;
                    case "【異議案撤回申請書】":
                        resultstr = "GR";//579
                        break;
                    case "【評定案撤回申請書】":
                        resultstr = "HR";//580
                        break;
                    case "【授權或再授權撤回申請書】":
                        resultstr = "JR";//581
                        break;
                    case "【註冊前分割撤回申請書】":
                        resultstr = "R6";//582
                        break;
                    case "【商品減縮撤回申請書】":
                        resultstr = "R7";//583
                        break;
                    case "【註冊後分割撤回申請書】":
                        resultstr = "R8";//584
                        break;
                    case "【退費撤回申請書】":
                        resultstr = "RR";//585
                        break;
                    case "【質權撤回申請書】":
                        resultstr = "IR";//590
                        break;
                    case "【英證撤回申請書】":
                        resultstr = "MR";//593
                        break;
                    case "【商標復權申請書】":
                        resultstr = "AAR";//594
                        break;
                    case "【商標權拋棄申請書】":
                        resultstr = "R3";//595
                        break;
                    case "【商標規費退費申請書】":
                        resultstr = "R4";
                        break;
                    case "【註冊申請案加速審查撤回申請書】":
                        resultstr = "RFS";//710
                        break;
                }
            }
            if (FormName == "商簡B")
            {
                string str1 = CaseCodeName.Trim();
                switch (str1)
                {
                    case "【中文證明書申請書】":
                        resultstr = "P";//564
                        break;
                    case "【英文證明書申請書】":
                        resultstr = "M";//554
                        break;
                    case "【補換發註冊證申請書】":
                        resultstr = "F";//560-補發
                        break;
                    case "【補發註冊證申請書】":
                        resultstr = "F";
                        break;
                    case "【商標註冊證副本申請書】":
                        resultstr = "FC";
                        break;
                }
            }
            return resultstr;
        }
        public string CaseCode2Name(HTML045 html045,string CaseCode, string targetName)
        {
            // Reverse lookup for display, with the group taken from html045.docName. Unknown
            // groups fall back to the third-party-opinion, agent and startup codes. Several codes
            // share one name, e.g. 30600 and 24814, and 24404 reads the patent type from
            // html045.xml.
            string result = string.Empty;
            if (html045.docName == "專簡A")
            {
                switch (CaseCode)
                {
                    case "30600":
                        result = "一般事項申復申請書";
                        break;
                    case "24814":
                        result = "一般事項申復申請書";
                        break;
                    case "30602":
                        result = "審查意見申復申請書";
                        break;
                    case "24810":
                        result = "審查意見申復申請書";
                        break;
                    case "30604":
                        result = "一案兩請擇一申復申請書";
                        break;
                    case "24400":
                        result = "專利申請延展指定期間申請書";
                        break;
                    case "30000":
                        result = "查詢案件進度申請書";
                        break;
                    case "10010":
                        result = "專利申請案撤回申請書";
                        break;
                    case "21890":
                        result = "面詢申請書";
                        break;
                    case "22312":
                        result = "專利案件閱卷申請書";
                        break;
                    case "22314":
                        result = "專利案件影印申請書";
                        break;
                    case "15004":
                        result = "專利舉發案涉訟優先審查申請書";
                        break;
                    case "26004":
                        result = "專利年費繳納申請書";
                        break;
                    case "26400":
                        result = "專利年費減收繳納申請書";
                        break;
                    case "26200":
                        result = "專利規費退費申請書";
                        break;
                    case "21400":
                        result = "回復優先權主張申請書";
                        break;
                    case "24404":

                        result = Check2PdfFormName(html045.xml);
                        break;
                    case "21896":
                        result = "【產業協力專利審查面詢意願書】";
                        break;
                }
            }
            else if (html045.docName == "專簡B")
            {
                switch (CaseCode)
                {
                    case "22320":
                        result = "專利證書英譯證明申請書";
                        break;
                    case "22104":
                    case "22106":
                        result = "專利證書補(換)發申請書";
                        break;
                    case "22210":
                        result = "專利權期間延長申請書";
                        break;
                    case "18000":
                        result = "專利權讓與登記申請書";
                        break;
                    case "18002":
                        result = "專利權繼承登記申請書";
                        break;
                    case "19300":
                        result = "專利權授權登記申請書";
                        break;
                    case "19302":
                        result = "專利權授權塗銷登記申請書";
                        break;
                    case "19304":
                        result = "專利權授權變更登記申請書";
                        break;
                    case "19306":
                        result = "專利權再授權登記申請書";
                        break;
                    case "19308":
                        result = "專利權再授權塗銷登記申請書";
                        break;
                    case "19310":
                        result = "專利權再授權變更登記申請書";
                        break;
                    case "17004":
                        result = "專利權信託登記申請書";
                        break;
                    case "17006":
                        result = "專利權信託塗銷登記申請書";
                        break;
                    case "17008":
                        result = "專利權信託變更登記申請書";
                        break;
                    case "17010":
                        result = "專利權信託歸屬登記申請書";
                        break;
                    case "22202":
                        result = "專利證書副本申請書";
                        break;
                    case "19400":
                        result = "專利權質權設定登記申請書";
                        break;
                    case "19402":
                        result = "專利權質權塗銷登記申請書";
                        break;
                    case "19404":
                        result = "專利權質權變更登記申請書";
                        break;
                }
            }
            else if (html045.docName == "商簡A")
            {
                switch (CaseCode)
                {
                    case "V":
                        result = "補正申請書";
                        break;
                    case "N":
                        result = "閱卷申請書";
                        break;
                    case "BC":
                        result = "商標註冊費繳費單";
                        break;
                    case "W":
                        result = "商標註冊申請案第三人意見書";
                        break;
                    case "X":
                        result = "更正申請書";
                        break;
                    case "R4":
                        result = "商標規費退費申請書";
                        break;
                    case "R5":
                        result = "註冊前變更撤回申請書";
                        break;
                    case "9R":
                        result = "廢止案撤回申請書";
                        break;
                    case "BR":
                        result = "註冊變更撤回申請書";
                        break;
                    case "DR":
                        result = "延展撤回申請書";
                        break;
                    case "ER":
                        result = "移轉撤回申請書";
                        break;
                    case "FR":
                        result = "補證撤回申請書";
                        break;
                    case "GR":
                        result = "異議案撤回申請書";
                        break;
                    case "HR":
                        result = "評定案撤回申請書";
                        break;
                    case "JR":
                        result = "授權或再授權撤回申請書";
                        break;
                    case "R6":
                        result = "註冊前分割撤回申請書";
                        break;
                    case "R7":
                        result = "商品減縮撤回申請書";
                        break;
                    case "R8":
                        result = "註冊後分割撤回申請書";
                        break;
                    case "RR":
                        result = "退費撤回申請書";
                        break;
                    case "IR":
                        result = "質權撤回申請書";
                        break;
                    case "MR":
                        result = "英證撤回申請書";
                        break;
                    case "AAR":
                        result = "商標復權申請書";
                        break;
                    case "R3":
                        result = "商標權拋棄申請書";
                        break;
                    case "RFS":
                        result = "註冊申請案加速審查撤回申請書";
                        break;
                }
            }
            else if (html045.docName == "商簡B")
            {
                switch (CaseCode)
                {
                    case "P":
                        result = "中文證明書申請書";
                        break;
                    case "M":
                        result = "英文證明書申請書";
                        break;
                    case "F":
                        result = "補換發註冊證申請書";
                        break;
                    case "FC":
                        result = "商標註冊證副本申請書";
                        break;
                }
            }
            else
            {
                switch (CaseCode)
                {
                    case "21500":
                        result = "發明專利申請案第三方意見書";
                        break;
                    case "21506":
                        result = "發明專利申請案第三方意見書";
                        break;
                    case "21508":
                        result = "發明專利申請案第三方意見書";
                        break;
                    case "23034":
                        result = "代理人相關登記及變更事項申請書";
                        break;
                    case "23036":
                        result = "代理人相關登記及變更事項申請書";
                        break;
                    case "23040":
                        result = "代理人相關登記及變更事項申請書";
                        break;
                    case "23024":
                        result = "代理人相關登記及變更事項申請書";
                        break;
                    case "24730":
                        result = "新創產業積極型專利審查申請書";
                        break;
                }
            }

            return result;
        }
        private string Check2PdfFormName(string xml)
        {
            // Builds the title from the type-of-patent text. When the XML cannot be parsed or has
            // no type-of-patent, the exception is swallowed and an empty string is returned.
            string result = "";
            try
            {
                XmlDocument tmpdoc = new XmlDocument();
                tmpdoc.LoadXml(xml);
                XmlNode kind = tmpdoc.SelectSingleNode("//type-of-patent");
                result = kind.InnerText + "專利申請延緩實體審查申請書";
            }
            catch
            {
            }
            return result;
        }
    }
}
