/*
 * Turns filled-in HTML forms into XML-tagged PDFs. The constructor loads mapping.xml into
 * mappingDoc, which every later lookup queries. getMappingFile reads the form title from the first
 * 【…】 in the body, blocks cropped or greyscale images and text boxes, collects attachment links
 * into Linkpdf, and returns the name of the mapping XML file. Each convert method splits combined
 * HTML by the cutfile rules, runs Html2XmlParser (PreValid, HTML2XML, PostProcess), wraps the
 * results in File045/HTML045, validates them with ValidController, and adds edit-type and version
 * tags; GeneratePDF then writes each PDF and embeds the XML. Callers must set htmlPath, sFormName
 * and isWithBaseInf first, through setConvertData, the properties or the MSWord entry points. Many
 * static fields (EditType, FormCode, FormName, isModiDrawXml, page counts) carry values from one
 * call, and one instance, to the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using HtmlAgilityPack;
using iTextSharp.text;
using iTextSharp.text.pdf;
using log4net;
using Microsoft.Win32;
using DalvaTec;
using DalvaTec.Html2Pdf;
using DalvaTec.Service;
using DalvaTec.util;
using DalvaTec.Util;
using DalvaTec.Validator;
using DalvaTec.VerifyTool;
using Reader = iTextSharp.text.pdf.PdfReader;

namespace ConvertParser
{
    /// <summary>
    /// Holds per-run state (the link list, the File045/HTML045 lists, the selected form) in
    /// instance fields and cross-run state in statics. One instance should therefore not run two
    /// conversions at the same time.
    /// </summary>
    public class ConvertHTML2PDF
    {
        /// <summary>
        /// All catch blocks in this class log only the stack trace to this "AppLogger" logger;
        /// messages go to dialogs instead.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger("AppLogger");
        private readonly ImageCheck imageCheck = new ImageCheck();
        private readonly TrueTypeCheck trueTypeCheck = new TrueTypeCheck();
        /// <summary>
        /// Built once, when the type is first used, so the yyyyMMdd part of the file name is fixed
        /// for the life of the process. WriteLog appends to this file only when Global.isMsWord is
        /// set.
        /// </summary>
        public static string LogPathFile = Environment.CurrentDirectory + "\\Logs\\MSWord2PdfLog_" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
        /// <summary>
        /// GeneratePDF resets this to false before each document and sets it to true only for a
        /// 發明說明書 whose XML contains sequence-list-text. Because it is public and static, other code
        /// can read it while that document's PDF is built.
        /// </summary>
        public static bool isSeqToRePage = false;//是否要進行SequenceList重新編頁
        private bool isWithBaseInf;
        /// <summary>
        /// Set by GeneratePDF from the split _DESCRIPTION part through get_pageCcount. Being
        /// static, it keeps its last value until the next sequence-list conversion.
        /// </summary>
        public static int DESCRIPTIONPageCount;
        /// <summary>
        /// Set by GeneratePDF from the split _SEQUENCELIST part; like DESCRIPTIONPageCount, it
        /// keeps its last value between runs.
        /// </summary>
        public static int SEQUENCELISTPageCount;
        /// <summary>
        /// getMappingFile fills this in pairs: the link's display text, then the converted file
        /// path. Even indexes hold names and odd indexes hold paths. The same list is handed to
        /// each Html2XmlParser and to its HTML2XML call.
        /// </summary>
        public ArrayList Linkpdf = new ArrayList(); //存放連結與PDF結果的集合
        /// <summary>
        /// CombConvert4MSO clears this for every split part. It sets it to true only after it has
        /// added figure labels and saved a _Drawings.htm copy, which the parser then reads instead
        /// of the part.
        /// </summary>
        public static bool isModiDrawXml = false;//是否為需修改過的圖式Xml
        /// <summary>
        /// Loaded once by the constructor; each form/file XPath lookup in the instance methods runs
        /// against this document.
        /// </summary>
        private XmlDocument mappingDoc = new XmlDocument();
        /// <summary>
        /// Path of the last _Drawings.htm written by CombConvert4MSO; it is read back when
        /// isModiDrawXml is true.
        /// </summary>
        public static string htmlPathDrawings;
        public bool ModiDrawXml;
        public string PathDrawings;
        /// <summary>
        /// Set from the code attribute of the matched mapping file node. checkForms is called with
        /// it during fee checks, and convertSingleFile4MSO's trademark branch tests its first
        /// letter.
        /// </summary>
        public static string FormCode;
        /// <summary>
        /// An empty value lets each convert method choose its own default ("045Html64" or
        /// "045Word64"). The MSWord entry points set "045MsWord64". Because the field is static,
        /// whatever value is set stays for later conversions and decides whether ErrorMegShow
        /// throws or shows a dialog.
        /// </summary>
        public static string EditType = "";
        /// <summary>
        /// Written only by GetFormName(List, string) through SetFormName; it receives the specific
        /// form title found in the body of a 專簡/商簡 document, or "" when none is found.
        /// </summary>
        public static string FormName = "";

        /// <summary>
        /// 案件可能會有的圖片檔，併成一個document node後給Validator驗證其正確性。
        /// </summary>
        public List<File045> m_File045s = new List<File045>();

        /// <summary>
        /// Holds one HTML045 per converted file or split part. Each convert method clears it at the
        /// start, and GeneratePDF turns its entries into PDFs.
        /// </summary>
        public List<HTML045> m_HTML045s = new List<HTML045>();

        public List<HTML045> HTML045s
        {
            get
            {
                return m_HTML045s;
            }
        }

        public bool IsWithBaseInf
        {
            get { return isWithBaseInf; }
            set { isWithBaseInf = value; }
        }

        /// <summary>
        /// When true, CombConvert4MSO and convertSingleFile4MSO accept only application forms whose
        /// code passes checkForms, and they keep the parsed XML in feeDoc. feeDoc is reset to null
        /// on failure.
        /// </summary>
        public bool feeCheck { get; set; }

        public XmlDocument feeDoc { get; set; }

        public bool IsModiDrawXml
        {
            get { return isModiDrawXml; }
            set { ModiDrawXml = value; }
        }

        public string HtmlPathDrawings
        {
            get { return htmlPathDrawings; }
            set { PathDrawings = value; }
        }

        private string htmlPath;

        public string HtmlPath
        {
            get { return htmlPath; }
            set { htmlPath = value; }
        }

        /// <summary>
        /// Defaults to the patent application type. convertWithBaseInf appends "合併轉檔" to it to find
        /// the mapping form. getCombConvertXPath overwrites it with the best-matching form name.
        /// IndexOf tests on it select the image checks.
        /// </summary>
        private string formType = "專利申請書";

        /// <summary>
        /// Text shown by FmDrawingsValid; ShowFmDrawingsValid clears it after the dialog closes.
        /// </summary>
        private string htmlValidTxt = "";

        public string sFormName;

        /// <summary>
        /// Returns true only for P0101 to P0104 and T0101 to T0119 (all nineteen T codes are
        /// listed, out of order). Any other value, including null, goes to default and gives false;
        /// a switch on a null string does not throw.
        /// </summary>
        public bool checkForms(string code)
        {
            bool flag = false;
            string codeTxt = code;
            switch (codeTxt)
            {
                case "P0101":
                case "P0102":
                case "P0103":
                case "P0104":
                case "T0101":
                case "T0102":
                case "T0103":
                case "T0104":
                case "T0105":
                case "T0106":
                case "T0107":
                case "T0108":
                case "T0117":
                case "T0118":
                case "T0119":
                case "T0109":
                case "T0110":
                case "T0111":
                case "T0112":
                case "T0113":
                case "T0114":
                case "T0115":
                case "T0116":
                    {
                        flag = true;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            return flag;
        }

        public void setFormType(string formType)
        {
            this.formType = formType;
        }

        private string getFormType()
        {
            return formType;
        }

        /// <summary>
        /// Loading mapping.xml here means a missing or malformed mapping file makes construction
        /// itself throw.
        /// </summary>
        public ConvertHTML2PDF()
        {
            loadMappingDoc();
        }

        /// <summary>
        /// Must run before convertWithBaseInf, convertSingleFile or queryFormType, which read
        /// htmlPath, sFormName and isWithBaseInf and do not take them as arguments.
        /// </summary>
        public void setConvertData(string htmlPath, string sFormName, bool isWithBaseInf)
        {
            this.htmlPath = htmlPath;
            this.sFormName = sFormName;
            this.isWithBaseInf = isWithBaseInf;
        }

        private void loadMappingDoc()
        {
            //檔名用mapping.xml
            mappingDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\html2xml-mapping\\mapping.xml");
        }

        /// <summary>
        /// Renames a split HTML part to the contact name with an .htm extension. For example,
        /// filePath C:\t\Contact.htm with contact "abc.pdf" becomes C:\t\abc.htm. The copy
        /// overwrites any existing target and the source is then deleted. When the names already
        /// match, the path is returned without copying.
        /// </summary>
        private string ChangeFilePath(string filePath, string contctName_MergedHtml)
        {
            try
            {
                // A contact name without any dot cannot have its extension swapped, so it is
                // rejected with the field-format message before any file is touched.
                if (contctName_MergedHtml.LastIndexOf(".") == -1)
                {
                    throw new Exception("【基本資料表】欄位內最多僅能填寫50個字，且不得夾雜半形空白，副檔名為.pdf。");
                }
                contctName_MergedHtml = contctName_MergedHtml.Substring(0, contctName_MergedHtml.LastIndexOf(".")) + ".htm";
                FileInfo sourceFileInfo = new FileInfo(filePath);
                // The target is built by text replacement of the source file name inside the full
                // path, so the directory is kept.
                string targetFilePath = sourceFileInfo.FullName.Replace(sourceFileInfo.Name, contctName_MergedHtml);

                if (sourceFileInfo.Name == contctName_MergedHtml) return targetFilePath;

                sourceFileInfo.CopyTo(targetFilePath,true);
                File.Delete(filePath);
                return targetFilePath;
            }
            catch (Exception e)
            {
                _logger.Error(e.StackTrace);
                throw;
            }

        }

        /// <summary>
        /// Parses the converted XML and returns the //check-list/contact value through
        /// XMLUtil.GetOptionValue, with "" as the default argument. Parse errors are logged and
        /// rethrown.
        /// </summary>
        private string GetContactName(ref string xml)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                return XMLUtil.GetOptionValue(doc, "//check-list/contact", "");
            }
            catch (Exception e)
            {
                _logger.Error(e.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// 刪除屬性
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public string filterSpecAttribute(string xml)
        {
            // Removes line breaks before parsing, then strips every orgName and list-seq
            // attribute. The result is what File045 hands to the validator, while HTML045 keeps
            // the XML with its attributes.
            XmlDocument doc = new XmlDocument();
            xml = xml.Replace(System.Environment.NewLine, "");
            doc.LoadXml(xml);
            XMLUtil.RemoveAttribute(doc, "orgName");
            XMLUtil.RemoveAttribute(doc, "list-seq");
            return doc.OuterXml;
        }

        /// <summary>
        /// Static counterpart of getMappingFile's lookup. It reloads mapping.xml on every call and
        /// maps a form or part name to its mapping XML file name, returning "" when no node
        /// matches.
        /// </summary>
        public static string getMappingFile4Name(string rootName, bool isWithBaseInf)
        {
            try
            {
                XmlDocument mappingDoc = new XmlDocument();
                mappingDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\html2xml-mapping\\mapping.xml");
                string mappingKey = rootName;
                XmlNodeList multripFlieList = null;
                // With base info, or for a 說明書中文本 key, any form/file whose type contains the key
                // is a candidate; otherwise only files whose type equals the key anywhere in the
                // document.
                if (isWithBaseInf || mappingKey.IndexOf("說明書中文本") > -1)
                {
                    multripFlieList = mappingDoc.DocumentElement.SelectNodes("./form/file[contains(@type,'" + mappingKey + "')]");
                }
                else
                {
                    multripFlieList = mappingDoc.DocumentElement.SelectNodes("//file[@type='" + mappingKey + "']");
                }
                foreach (XmlNode o in multripFlieList)
                {
                    string key = o.Attributes.GetNamedItem("name").InnerText;
                    // For description keys, the first node whose name occurs inside the key wins.
                    // For example, a key containing the node name "說明書" would match that node.
                    if (mappingKey.IndexOf("說明書") > -1)
                    {
                        if (mappingKey.IndexOf(key) > -1)
                        {
                            return o.InnerText;
                        }
                    }
                    //使用者有規範檔名為基本資料.html
                    else if (mappingKey.Equals("基本資料"))
                    {
                        return "基本資料.xml";
                    }
                    else if (mappingKey.Equals(key, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return o.InnerText;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception from loading or querying is replaced by the generic HTML-load
                // message, so the caller never sees the original cause.
                _logger.Error(e.StackTrace);
                throw new Exception("載入HTML檔案失敗，請確認[HTML檔案]選擇正確，且未被開啟編輯!!!");
            }
            return "";

        }

        /// <summary>
        /// Reads the whole file as text, lowercases it, and looks for charset=utf-8 written bare,
        /// in double quotes, or in single quotes. For example, &lt;meta charset="UTF-8"&gt; matches
        /// the second form. Everything else gets Encoding.Default.
        /// </summary>
        public static Encoding GetEncodeType(string filePah)
        {
            string fileContent = File.ReadAllText(filePah);
            if (fileContent.ToLower().IndexOf("charset=utf-8") > -1 || fileContent.ToLower().IndexOf("charset=\"utf-8\"") > -1 || fileContent.ToLower().IndexOf("charset='utf-8'") > -1)
            {
                return Encoding.UTF8; //UTF-8
            }
            else
            { return Encoding.Default; }
        }

        /// <summary>
        /// Removes the first mso-prop-change declaration from the style attribute of every table,
        /// tr and td element, then saves the file in place. It always returns ""; a path that does
        /// not exist is left alone.
        /// </summary>
        public static string RemoveMsoPropChange(string htmlFile)
        {
            if (System.IO.File.Exists(htmlFile))
            {
                try
                {
                    string mso_prop = "mso-prop-change";
                    HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                    doc.Load(htmlFile, GetEncodeType(htmlFile));
                    HtmlNodeCollection nodeTable = doc.DocumentNode.SelectNodes("//table");
                    if (nodeTable != null)
                    {
                        foreach (HtmlNode dddds in nodeTable)
                        {
                            foreach (var atrr in dddds.Attributes)
                            {
                                if (atrr != null && atrr.Name.Equals("style"))
                                {
                                    string atrrV = atrr.Value;
                                    if (atrrV.IndexOf(mso_prop) > -1)
                                    {
                                        // Takes the text from mso-prop-change up to, but not
                                        // including, the next semicolon, or to the end when there
                                        // is none. For example, "width:5px;mso-prop-change:a
                                        // 1;color:red" yields "mso-prop-change:a 1" and leaves
                                        // "width:5px;;color:red".
                                        string removeS = atrrV.Substring(atrrV.IndexOf(mso_prop));
                                        int endP = removeS.IndexOf(";") > -1 ? removeS.IndexOf(";") : removeS.Length;
                                        removeS = removeS.Substring(0, endP);
                                        // Replace removes every occurrence of the exact
                                        // declaration text in the style, not just the first one.
                                        atrr.Value = atrrV.Replace(removeS, "");
                                    }
                                }
                            }
                        }
                    }
                    // Same removal as for tables, applied to row styles.
                    HtmlNodeCollection rowNode = doc.DocumentNode.SelectNodes("//tr");
                    if (rowNode != null)
                    {
                        foreach (HtmlNode dddds in rowNode)
                        {
                            foreach (var atrr in dddds.Attributes)
                            {
                                if (atrr != null && atrr.Name.Equals("style"))
                                {
                                    string atrrV = atrr.Value;
                                    if (atrrV.IndexOf(mso_prop) > -1)
                                    {
                                        string removeS = atrrV.Substring(atrrV.IndexOf(mso_prop));
                                        int endP = removeS.IndexOf(";") > -1 ? removeS.IndexOf(";") : removeS.Length;
                                        removeS = removeS.Substring(0, endP);
                                        atrr.Value = atrrV.Replace(removeS, "");
                                    }
                                }
                            }
                        }
                    }

                    // Same removal again, applied to cell styles.
                    HtmlNodeCollection tbColNode = doc.DocumentNode.SelectNodes("//td");
                    if (tbColNode != null)
                    {
                        foreach (HtmlNode dddds in tbColNode)
                        {
                            foreach (var atrr in dddds.Attributes)
                            {
                                if (atrr != null && atrr.Name.Equals("style"))
                                {
                                    string atrrV = atrr.Value;
                                    if (atrrV.IndexOf(mso_prop) > -1)
                                    {
                                        string removeS = atrrV.Substring(atrrV.IndexOf(mso_prop));
                                        int endP = removeS.IndexOf(";") > -1 ? removeS.IndexOf(";") : removeS.Length;
                                        removeS = removeS.Substring(0, endP);
                                        atrr.Value = atrrV.Replace(removeS, "");
                                    }
                                }
                            }
                        }
                    }
                    doc.Save(htmlFile);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex.StackTrace);
                    // Failures while loading or saving are logged and turned into the generic
                    // HTML-load message.
                    throw new Exception("載入HTML檔案失敗，請確認[HTML檔案]選擇正確，且未被開啟編輯!!!");
                }
            }
            return "";
        }

        //getMappingFile 主要在驗證，並取得表單的名稱及表單型態：XmlFileName
        public string getMappingFile(string htmlFile)
        {
            // Whenever the list is non-null it is replaced, so each call starts with no link pairs
            // and earlier pairs are dropped.
            if (Linkpdf != null)//初始化 Linkpdf
            {
                Linkpdf = new ArrayList();
            }

            // Set just before an exception that must reach the caller unchanged; the catch block
            // rethrows the original exception when this is true.
            bool CantConvert = false;//若含有不能轉換的內容則中斷轉檔
            bool IsArrow = false;
            XmlNodeList multripFlieList = null;
            // This local hides the static FormName field. GetKeyWord's call to SetFormName still
            // writes the static field, while the keyword returned by GetKeyWord goes into this
            // local.
            string FormName = "";

            if (System.IO.File.Exists(htmlFile))
            {
                try
                {
                    HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
                    htmlDoc.Load(htmlFile);
                    string l_char = "", r_char = "";

                    l_char = "【";
                    r_char = "】";
                    // All keyword and image-attribute searches below run on the body's plain text.
                    // A document without a body makes SelectSingleNode return null, which ends in
                    // the generic message.
                    string b = htmlDoc.DocumentNode.SelectSingleNode("//body").InnerText;
                    // For example, D:\a\form.htm gives D:\a\formTTC.htm. The path must contain
                    // ".htm" (checked case-insensitively) for the Substring to work.
                    string htmlTTC = htmlFile.Substring(0, htmlFile.ToLower().LastIndexOf(".htm")) + "TTC.htm";

                    // Takes the first 【…】 span of the body. If there is none, GetKeyWord throws
                    // GetFileNameFail, which the catch block passes on unchanged.
                    FormName = GetKeyWord(b, l_char, r_char);
                    // This encoding is used only to write the TTC copy with the same encoding as
                    // the source.
                    System.Text.Encoding EncodeType = DalvaTec.Util.CharacterUtil.GetEncodeType(htmlFile);

                    if (b.IndexOf(" croptop=\"") > -1 || b.IndexOf(" cropbottom=\"") > -1 || b.IndexOf(" cropright=\"") > -1 || b.IndexOf(" cropleft=\"") > -1 
                        || b.IndexOf(" grayscale=\"") > -1 || b.IndexOf("<v:textbox") > -1)//圖片色彩
                    {
                        if (b.IndexOf(" croptop=\"") > -1 || b.IndexOf(" cropbottom=\"") > -1 || b.IndexOf(" cropright=\"") > -1 || b.IndexOf(" cropleft=\"") > -1 || b.IndexOf(" grayscale=\"") > -1)
                        {
                            // The call returns positions in the document's InnerHtml where the
                            // warning is inserted. Here the last argument is "A"; the text-box
                            // call below passes the body text b instead.
                            List<int> str = DalvaTec.Util.CharacterUtil.CheckCropAndGraysacale(htmlDoc.DocumentNode.InnerHtml, " croptop=\"", " cropbottom=\"", " cropright=\"", " cropleft=\""," grayscale=\"", "<v:textbox","A");
                            if (str != null && str.Count > 0 )
                            {
                                int intRunNumber = 0;
                                int intActNumber = 0;
                                foreach (var list in str)
                                {
                                    // Each position after the first is shifted by 57 times the
                                    // number of warnings already inserted. For example, positions
                                    // [100, 400] lead to inserts at 100 and at 457.
                                    if (intRunNumber != 0)
                                    {
                                        intActNumber = list + (intRunNumber * 57);
                                    }
                                    else
                                    {
                                        intActNumber = list;
                                    }
                                    // Assigning InnerHtml re-parses the whole document, so the
                                    // next Insert works on the updated HTML.
                                    htmlDoc.DocumentNode.InnerHtml = htmlDoc.DocumentNode.InnerHtml.Insert(intActNumber, "<font color=\"Red\"  size=\"10\">圖檔經過裁剪或改為灰階，請重製圖片再轉檔!!</font>");
                                    intRunNumber++;
                                }
                            }
                            else
                            {
                                // An empty result sets IsArrow, which by itself lets conversion go
                                // on.
                                IsArrow = true;
                            }
                        }

                        if (b.IndexOf("<v:textbox") > -1)
                        {
                            List<int> str = DalvaTec.Util.CharacterUtil.CheckCropAndGraysacale(htmlDoc.DocumentNode.InnerHtml, " croptop=\"", " cropbottom=\"", " cropright=\"", " cropleft=\"", " grayscale=\"", "<v:textbox", b);
                            if (str != null && str.Count > 0 )
                            {
                                int intRunNumber = 0;
                                int intActNumber = 0;
                                foreach (var list in str)
                                {
                                    if (intRunNumber != 0)
                                    {
                                        // Same shifting as above, but by 53 per earlier insert;
                                        // for example, [100, 400] leads to inserts at 100 and 453.
                                        intActNumber = list + (intRunNumber * 53);
                                    }
                                    else
                                    {
                                        intActNumber = list;
                                    }
                                    htmlDoc.DocumentNode.InnerHtml = htmlDoc.DocumentNode.InnerHtml.Insert(intActNumber, "<font color=\"Red\"  size=\"10\">文中含有文字方塊，請刪除後再轉檔!!</font>");
                                    intRunNumber++;
                                }
                            }
                            else
                            {
                                IsArrow = true;
                            }
                        }

                        //如不可轉換則中斷轉檔
                        if (!IsArrow)
                        {
                            File.WriteAllText(htmlTTC, htmlDoc.DocumentNode.InnerHtml, EncodeType);
                            // Opens the marked-up copy for the user, then marks the failure as one
                            // that cannot be converted so the exception text reaches the caller.
                            Process.Start("xdg-open", "\"" + htmlTTC + "\"");

                            CantConvert = true;

                            throw new Exception("轉檔失敗，錯誤原因可能為：\r1.圖檔插入文件後，有經過裁剪或改為灰階" +
                                                                "\r2.文件中含有文字方塊\r請修改有問題的圖片並刪除文字方塊，再行轉檔!!!");

                        }
                    }

                    // 比對首圖與內嵌圖片是否相同
                    string samePicture = string.Empty;
                    // For example, D:\c\app_x.htm gives D:\c\app.files with base info (cut at the
                    // last underscore) and D:\c\app_x.files without it (cut at ".htm").
                    if (isWithBaseInf) //如勾選含基本資料表
                    {
                        samePicture = htmlFile.Substring(0, htmlFile.ToLower().LastIndexOf("_")) + ".files";
                    }
                    else
                    {
                        samePicture = htmlFile.Substring(0, htmlFile.ToLower().LastIndexOf(".htm")) + ".files";
                    }
                    // The first-image comparison runs only for these seven sFormName values. It
                    // can throw flagSame, which the catch block turns into an empty MyException.
                    if (sFormName == "立體商標註冊申請書" || sFormName == "立體團體商標註冊申請書" || sFormName == "立體證明標章註冊申請書" || sFormName == "立體團體標章註冊申請書" || sFormName == "全像圖商標註冊申請書" || sFormName == "動態商標註冊申請書" || sFormName == "商簡B")
                    {
                        CompareTMarkPicAndFirstPic(htmlDoc, samePicture);
                    }

                    // Strips the brackets, so "【專簡A-發明專利申請案第三方意見書】" becomes "專簡A-發明專利申請案第三方意見書",
                    // the form the mapping node names use.
                    FormName = FormName.Replace(l_char, "");
                    FormName = FormName.Replace(r_char, "");

                    // Callers that did not choose a form get the body's own title, and the
                    // branches below depend on it.
                    if (string.IsNullOrEmpty(sFormName))
                    {
                        sFormName = FormName;
                    }
                    // The combined or description-text case matches file types that contain the
                    // body-derived FormName. Otherwise the type must equal sFormName exactly. Both
                    // names are joined into the XPath as text.
                    if (isWithBaseInf || sFormName.IndexOf("說明書中文本") > -1)
                    {
                        multripFlieList = mappingDoc.DocumentElement.SelectNodes("./form/file[contains(@type,'" + FormName + "')]");
                    }
                    else
                    {
                        multripFlieList = mappingDoc.DocumentElement.SelectNodes("//file[@type='" + sFormName + "']");
                    }

                    //自申請書中提取附送書件清單，驗證是否有需要檢送的檔案
                    if (sFormName.IndexOf("申請書") > -1 || sFormName.IndexOf("商簡A") > -1 || sFormName.IndexOf("商簡B") > -1 || sFormName.IndexOf("專簡B") > -1 || sFormName.IndexOf("專簡A") > -1)
                    {
                        if (htmlFile.IndexOf("Contact.htm") == -1)
                        {
                            string[] CheckLink = null;
                            bool blnCheckCert = true;
                            // FormateKeyWord removes tags inside 【…】, so markers such as 【附送書件】
                            // still match when the HTML splits them across spans.
                            string strCheckCert = FormateKeyWord(htmlDoc.DocumentNode.InnerHtml.ToString());
                            if ((sFormName.IndexOf("聲音") > -1 || sFormName.IndexOf("動態") > -1) && htmlFile.IndexOf("Contact.htm") == -1)
                            {
                                // Sound and motion marks use the description-and-sample section
                                // instead of the attachment list, and blnCheckCert later makes the
                                // body split on 【商標描述及樣本】.
                                CheckLink = strCheckCert.Split(new string[] { "描述及樣本】" }, StringSplitOptions.RemoveEmptyEntries);
                                blnCheckCert = true;
                            }
                            else if (sFormName.IndexOf("申請書") > -1 || sFormName.IndexOf("商簡A") > -1 || sFormName.IndexOf("商簡B") > -1 || sFormName.IndexOf("專簡B") > -1 || sFormName.IndexOf("專簡A") > -1)
                            {
                                if (htmlFile.IndexOf("Contact.htm") == -1)
                                {
                                    // Only this form lists its files under 【補送文件】; every other
                                    // application uses 【附送書件】. A single piece after the split
                                    // means the marker is absent, so the error dialog is shown and
                                    // "" is returned.
                                    if (sFormName.ToString().Equals("註冊申請案補送文件申請書"))
                                    {
                                        CheckLink = strCheckCert.Split(new string[] { "【補送文件】" }, StringSplitOptions.RemoveEmptyEntries);
                                        if (CheckLink.Length == 1)
                                        {
                                            new ErrorWin("ER10020018", new string[0]).ShowDialog();
                                            return "";
                                        }
                                    }
                                    else
                                    {
                                        CheckLink = strCheckCert.Split(new string[] { "【附送書件】" }, StringSplitOptions.RemoveEmptyEntries);
                                        if (CheckLink.Length == 1)
                                        {
                                            new ErrorWin("ER10020020", new string[0]).ShowDialog();
                                            return "";
                                        }
                                    }
                                    // From here on, the plain-text body is split on 【附送書件】 when
                                    // matching link names.
                                    blnCheckCert = false;
                                }
                            }

                            // GetCheckList keeps only the part between the marker and the closing
                            // declaration and splits it into paragraphs. When no declaration is
                            // found it throws [XSD_Error], and the catch block then returns the
                            // form name without any link pairs.
                            string[] codeArray = GetCheckList(CheckLink);
                            string linkName = "";
                            string currentLinkText = "";
                            int endP = 0;
                            // Starts at 1 because piece 0 is the text before the first "<p class="
                            // paragraph.
                            for (int j = 1; j < codeArray.Length; j++)
                            {

                                if (codeArray[j].IndexOf("href=") > -1)
                                {
                                    string[] HrefCheck = codeArray[j].ToString().Split(new string[] { "href=" }, StringSplitOptions.RemoveEmptyEntries);
                                    // The paragraph's first 【…】 is the attachment key; GetKeyWord
                                    // also runs SetFormName again on this fragment.
                                    string htmCodeKeyWord = GetKeyWord(codeArray[j], l_char, r_char); //取得每個鍵的文字內容

                                    //KeyWord中有「<」和「>」等符號時，會抓錯字或改變格式
                                    while (htmCodeKeyWord.Contains("<") || htmCodeKeyWord.Contains(">"))
                                    {
                                        int startIndex = htmCodeKeyWord.IndexOf("<");
                                        int endIndex = htmCodeKeyWord.IndexOf(">");
                                        htmCodeKeyWord = htmCodeKeyWord.Remove(startIndex, endIndex - startIndex + 1);
                                    }

                                    // Splits the text after href= at the first
                                    // file-extension-plus-quote-bracket ending. For example,
                                    // "x/a.pdf">委任書</a> gives [ "x/a , 委任書</a> ], so the stored
                                    // path has no extension.
                                    string[] pdfDetail = HrefCheck[1].ToString().Split(new string[] { ".pdf\">", ".doc\">", ".docx\">", ".mpg\">", ".avi\">", ".wav\">", ".PDF\">", ".DOC\">", ".DOCX\">", ".txt\">", ".TXT\">", ".MPG\">", ".AVI\">", ".WAV\">", ".xml\">", ".XML\">" }, StringSplitOptions.RemoveEmptyEntries);
                                    // Links containing "../" are refused: a dialog is shown and
                                    // the NewErrorWin exception is rethrown unchanged through
                                    // CantConvert.
                                    if (pdfDetail[0].ToString().IndexOf("../") == -1)
                                    {
                                        //轉換路徑
                                        string filesName = pdfDetail[0].ToString().Replace("../../../../../../../", "..\\..\\..\\..\\");
                                        // Turns the link into a backslash path, for example x/y/a
                                        // into x\y\a.
                                        filesName = filesName.Replace("/", "\\");

                                        int Check = pdfDetail.Length;
                                        // A pair is recorded only when anchor content follows the
                                        // matched ending.
                                        if (Check > 1)
                                        {
                                            // The anchor's display text is taken up to </a>, with
                                            // tags stripped in the same way as the key.
                                            string[] aTagEnd = pdfDetail[1].ToString().Split(new string[] { "</a>" }, StringSplitOptions.RemoveEmptyEntries);
                                            string mappingName = aTagEnd[0].ToString();

                                            while (mappingName.Contains("<") || mappingName.Contains(">"))
                                            {
                                                int startIndex = mappingName.IndexOf("<");
                                                int endIndex = mappingName.IndexOf(">");
                                                mappingName = mappingName.Remove(startIndex, endIndex - startIndex + 1);
                                            }

                                            aTagEnd[0] = mappingName;

                                            string[] getMaterialsArray;

                                            // The body's plain text is split on the section
                                            // marker; piece 1 is used to test the key and the last
                                            // piece to look up the name.
                                            if (blnCheckCert)
                                            {
                                                getMaterialsArray = b.ToString().Split(new string[] { "【商標描述及樣本】" }, StringSplitOptions.RemoveEmptyEntries);
                                            }
                                            else
                                            {
                                                getMaterialsArray = b.ToString().Split(new string[] { "【附送書件】" }, StringSplitOptions.RemoveEmptyEntries);
                                            }

                                            // A link is recorded only when its key appears after
                                            // the section marker in the plain text.
                                            if (getMaterialsArray[1].ToString().IndexOf(htmCodeKeyWord) > -1)//針對欄位值驗證
                                            {
                                                // The same key on consecutive link paragraphs counts
                                                // up endP; a different key takes the else branch and
                                                // resets it.
                                                if (currentLinkText == htmCodeKeyWord)//同一鍵值重複出現時，依序號抓取
                                                {
                                                    endP++;
                                                    string[] checkList = getMaterialsArray[getMaterialsArray.Length - 1].ToString().Split(new string[] { htmCodeKeyWord }, StringSplitOptions.RemoveEmptyEntries);
                                                    string[] code2 = checkList[1 + endP].ToString().Split(new string[] { l_char }, StringSplitOptions.RemoveEmptyEntries);
                                                    linkName = code2[0].ToString().Replace("&nbsp;", "").Replace("\r\n\r\n", "").Trim();

                                                    // Each piece after the key is read up to the next 【,
                                                    // with &nbsp; and blank lines removed. The scan
                                                    // stops at the first piece equal to the link text.
                                                    // If the link text still splits into more than two
                                                    // parts on "\">" and "</span>", the third part is
                                                    // compared instead. When nothing matches, the last
                                                    // piece read is kept.
                                                    for (int k = 1; k < checkList.Length; k++)
                                                    {

                                                        code2 = checkList[k].ToString().Split(new string[] { l_char }, StringSplitOptions.RemoveEmptyEntries);
                                                        linkName = code2[0].ToString().Replace("&nbsp;", "").Replace("\r\n\r\n", "").Trim();

                                                        string[] compareS = aTagEnd[0].ToString().Split(new string[] { "\">", "</span>" }, StringSplitOptions.RemoveEmptyEntries);
                                                        if (compareS.Length > 2)
                                                        {
                                                            if (compareS[2].ToString() == linkName)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            //比對發現檔名相同就離開迴圈
                                                            if (aTagEnd[0].ToString() == linkName)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    // Appends the matched name and then the path,
                                                    // keeping Linkpdf in name/path pairs.
                                                    Linkpdf.Add(linkName.Trim());
                                                    Linkpdf.Add(filesName);
                                                }
                                                else
                                                {
                                                    // Uses the same scan as the repeated-key branch: the
                                                    // text after each occurrence of the key, up to the
                                                    // next 【, is compared with the anchor text, and the
                                                    // last piece read is kept when nothing matches.
                                                    string[] checkList = getMaterialsArray[getMaterialsArray.Length - 1].ToString().Split(new string[] { htmCodeKeyWord }, StringSplitOptions.RemoveEmptyEntries);
                                                    for (int k = 1; k < checkList.Length; k++)
                                                    {
                                                        string[] code2 = checkList[k].ToString().Split(new string[] { l_char }, StringSplitOptions.RemoveEmptyEntries);
                                                        linkName = code2[0].ToString().Replace("&nbsp;", "").Replace("\r\n\r\n", "").Trim();

                                                        string[] compareS = aTagEnd[0].ToString().Split(new string[] { "\">", "</span>" }, StringSplitOptions.RemoveEmptyEntries);
                                                        if (compareS.Length > 2)
                                                        {
                                                            if (compareS[2].ToString() == linkName)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            //比對發現檔名相同就離開迴圈
                                                            if (aTagEnd[0].ToString() == linkName)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    Linkpdf.Add(linkName.Trim());
                                                    Linkpdf.Add(filesName);

                                                    endP = 0;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        CantConvert = true;

                                        new ErrorWin("ER10020023", new string[0]).ShowDialog();
                                        throw new Exception("NewErrorWin");
                                    }
                                    // Only paragraphs that contain a link update the key used for
                                    // the repeat test.
                                    currentLinkText = htmCodeKeyWord;
                                }
                            }

                        }

                    }
                    // Resolves the mapping file from the candidate nodes, using the bracketless
                    // body title.
                    return GetFormName(multripFlieList, FormName);
                }
                catch (Exception e)
                {

                    // Exceptions marked as unconvertible keep their own message so the user sees
                    // the real reason.
                    if (CantConvert)
                    {
                        //如不可轉換則中斷轉檔
                        throw e;
                    }
                    else if (e.Message == "flagSame")
                    {
                        throw new DalvaTec.Html2Pdf.MainForm.MyException("");
                    }
                    else if (e.Message.IndexOf("GetFileNameFail") > -1)
                    {
                        throw e;
                    }
                    else if (e.Message.IndexOf("[XSD_Error]") > -1)
                    {
                        return GetFormName(multripFlieList, FormName);
                    }
                    else
                    {
                        _logger.Error(e.StackTrace);
                        throw new Exception("載入HTML檔案失敗，請確認[HTML檔案]選擇正確，且未被開啟編輯!!!");
                    }
                }
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Looks at the candidate nodes in order. A node whose name equals the key returns its file
        /// name. A "專簡A-" key returns key + ".xml", for example "專簡A-代理人相關登記及變更事項申請書.xml". For any
        /// key other than the four bare short codes, the first node decides through getFormName,
        /// even when it returns "". Bare 專簡A/B and 商簡A/B keep looking for an exact name. An empty
        /// list gives "".
        /// </summary>
        private string GetFormName(XmlNodeList list, string mappingKey)
        {
            foreach (XmlNode o in list)
            {
                string key = o.Attributes.GetNamedItem("name").InnerText;
                if (mappingKey.Equals(key))
                {
                    return o.InnerText;
                }
                else if (mappingKey.IndexOf("專簡A-") > -1)
                {
                    string mapping = mappingKey + ".xml";
                    return mapping;
                }
                else if (mappingKey != "專簡A" && mappingKey != "專簡B" && mappingKey != "商簡A" && mappingKey != "商簡B")
                {
                    string mapping = getFormName(mappingKey, key, o);
                    return mapping;
                }


            }
            return "";
        }

        /// <summary>
        /// Gives 基本資料.xml for the base-data key, the node's file name on a case-insensitive name
        /// match, and "" otherwise.
        /// </summary>
        private string getFormName(string mappingKey, string name, XmlNode fileNode)
        {
            if (mappingKey.Equals("基本資料"))
            {
                return "基本資料.xml";
            }
            else if (mappingKey.Equals(name, StringComparison.CurrentCultureIgnoreCase))
            {
                return fileNode.InnerText;
            }
            return "";
        }

        //最終防線
        private string[] GetCheckList(string[] Link)
        {
            string CheckLists = Link[1].ToString();
            string[] codeArray = null;

            CheckLists = FormateKeyWord(CheckLists); //格式化Source內的鍵
            if (CheckLists.IndexOf("本申請書所檢送之PDF檔或影像檔與原本或正本相同") > -1)
            {
                int endP = CheckLists.IndexOf("本申請書所檢送之PDF檔或影像檔與原本或正本相同");
                string[] tagEnd = CheckLists.Substring(0, endP).ToString().Split(new string[] { "<p class=" }, StringSplitOptions.RemoveEmptyEntries);
                codeArray = tagEnd;
            }
            else if (CheckLists.IndexOf("檔案具結") > -1)
            {
                int endP = CheckLists.IndexOf("檔案具結");
                string[] tagEnd = CheckLists.Substring(0, endP).ToString().Split(new string[] { "<p class=" }, StringSplitOptions.RemoveEmptyEntries);
                codeArray = tagEnd;
            }
            else if (CheckLists.IndexOf("本意見書所檢送之PDF檔或影像檔與原本或正本相同") > -1)
            {
                int endP = CheckLists.IndexOf("本意見書所檢送之PDF檔或影像檔與原本或正本相同");
                string[] tagEnd = CheckLists.Substring(0, endP).ToString().Split(new string[] { "<p class=" }, StringSplitOptions.RemoveEmptyEntries);
                codeArray = tagEnd;
            }
            else
            {
                _logger.Error("[XSD_Error]:擷取附送書件結尾位置發生異常。");
                throw new DalvaTec.Html2Pdf.MainForm.MyException("[XSD_Error]:擷取附送書件結尾位置發生異常。");
            }
            return codeArray;
        }

        //鍵值化的文章
        private string FormateKeyWord(string CheckLists)
        {
            char startKey = '【';
            char endKey = '】';
            StringBuilder sb = new StringBuilder();
            if (CheckLists.IndexOf(startKey) > -1)
            {
                FormatKey(sb, endKey, startKey, CheckLists);
                CheckLists = sb.ToString();
            }
            return CheckLists;
        }

        //建鍵值化的文章
        private void FormatKey(StringBuilder sbHtml, char endKey, char startKey, string CheckLists)
        {
            bool flag = false;
            bool tflag = false;
            char[] chars = CheckLists.ToCharArray();
            foreach (char C in chars)
            {
                if (C.Equals(startKey))
                {
                    flag = true;
                }
                else if (C.Equals(endKey))
                {
                    flag = false;
                }

                if (flag) //命中中括弧【】
                {
                    if (C.Equals('<'))
                    {
                        tflag = true;
                    }
                    else if (C.Equals('>'))
                    {
                        tflag = false;
                    }
                    if (!tflag && !C.Equals('<') && !C.Equals('>'))
                    {
                        sbHtml.Append(C);
                    }
                }
                else
                {
                    sbHtml.Append(C);
                }
            }
        }

        //取得該表單鍵值，舉例【登記資料】
        private string GetKeyWord(string bodyTxt, string lchar, string rchar)
        {
            string KeyWord = ""; //要傳出去的關鍵值
            if (bodyTxt.IndexOf(lchar) > -1 && bodyTxt.IndexOf(rchar) > -1)
            {

                KeyWord = bodyTxt.Substring(bodyTxt.IndexOf(lchar), bodyTxt.IndexOf(rchar) - bodyTxt.IndexOf(lchar) + 1);
            }
            else
            {
                // No bracket pair means the form cannot be identified. The GetFileNameFail text is
                // what getMappingFile and convertSingleFile look for to show the bracket hint.
                throw new DalvaTec.Html2Pdf.MainForm.MyException("GetFileNameFail");
            }

            if (KeyWord.Equals("【專簡A】") && bodyTxt.IndexOf("【發明專利申請案第三方意見書】") > -1)
            {
                KeyWord = "【專簡A-發明專利申請案第三方意見書】";
            }
            else if (KeyWord.Equals("【專簡A】") && bodyTxt.IndexOf("【代理人相關登記及變更事項申請書】") > -1)
            {
                KeyWord = "【專簡A-代理人相關登記及變更事項申請書】";
            }
            else if (KeyWord.Equals("【專簡A】") && bodyTxt.IndexOf("【新創產業積極型專利審查申請書】") > -1)
            {
                KeyWord = "【專簡A-新創產業積極型專利審查申請書】";
            }

            // Side effect: updates the static FormName with the specific form title when the
            // keyword is a short-form code.
            SetFormName(KeyWord, bodyTxt);

            return KeyWord;
        }

        /// <summary>
        /// Only the four short-form keywords have candidate lists. For any other keyword the static
        /// FormName is left unchanged.
        /// </summary>
        private void SetFormName(string KeyWord, string bodyTxt)
        {
            if (KeyWord.Equals("【專簡B】"))
            {
                List<string> CheckCertFormName = new List<string>()
                {"【專利權讓與登記申請書】",
                    "【專利權繼承登記申請書】",
                    "【專利權信託歸屬登記申請書】",
                    "【專利權信託塗銷登記申請書】",
                    "【專利權信託登記申請書】",
                    "【專利證書補(換)發申請書】",
                    "【專利證書補（換）發申請書】",
                    "【專利證書副本申請書】",
                    "【專利權質權塗銷登記申請書】",
                    "【專利權質權變更登記申請書】",
                    "【專利權質權設定登記申請書】"
                };
                GetFormName(CheckCertFormName, bodyTxt);
            }
            else if (KeyWord.Equals("【專簡A】"))
            {
                List<string> CheckCertFormName = new List<string>()
                {
                    "【一般事項申復申請書】",
                    "【審查意見申復申請書】",
                };
                GetFormName(CheckCertFormName, bodyTxt);
            }
            else if (KeyWord.Equals("【商簡B】"))
            {
                List<string> CheckCertFormName = new List<string>()
                {"【商標註冊證副本申請書】",
                    "【補換發註冊證申請書】",
                    "【補發註冊證申請書】" };
                GetFormName(CheckCertFormName, bodyTxt);
            }
            else if (KeyWord.Equals("【商簡A】"))
            {
                List<string> CheckCertFormName = new List<string>() { "【商標復權申請書】", "【商標註冊費繳費單】" };
                GetFormName(CheckCertFormName, bodyTxt);
            }
        }

        /// <summary>
        /// The first listed title found in the body is stored and the loop stops. If none is found,
        /// each miss sets "" and FormName ends empty.
        /// </summary>
        private void GetFormName(List<string> CheckCertFormName, string bodyTxt)
        {
            foreach (string Name in CheckCertFormName)
            {
                if (bodyTxt.IndexOf(Name) > -1)
                {
                    FormName = Name;
                    break;
                }
                else
                {
                    FormName = "";
                }
            }
        }

        //比對首圖與內嵌圖片是否相同
        private void CompareTMarkPicAndFirstPic(HtmlAgilityPack.HtmlDocument doc, string samePicture)
        {
            string[] getimagedata = doc.DocumentNode.InnerHtml.Split(new string[] { "<!--[if gte vml 1]>" }, StringSplitOptions.RemoveEmptyEntries);
            if (getimagedata.Length > 2)
            {
                string[] image002data = getimagedata[1].Split(new string[] { "<v:imagedata src=\"" }, StringSplitOptions.RemoveEmptyEntries);
                string[] image003data = image002data[1].Split(new string[] { "\"" }, StringSplitOptions.RemoveEmptyEntries);

                string[] image004data = getimagedata[2].Split(new string[] { "<v:imagedata src=\"" }, StringSplitOptions.RemoveEmptyEntries);
                string[] image004data1 = image004data[1].Split(new string[] { "\"" }, StringSplitOptions.RemoveEmptyEntries);

                string[] samePic = image004data1[0].Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                string strPath = samePicture + "\\" + samePic[1];


                //查詢首圖與內嵌圖片是否相同
                if (!image003data[0].ToString().Equals(image004data1[0].ToString()) && !Global.isMsWord)
                {
                    DialogResult dr = new ErrorWin2("IN10020021", new string[0]).ShowDialog();
                    if (dr == DialogResult.Yes)
                    {
                        throw new DalvaTec.Html2Pdf.MainForm.MyException("flagSame");
                    }
                }
            }
        }

        /// <summary>
        /// Builds one PDF per HTML045 and then embeds its XML. A 發明說明書 with sequence-list content
        /// is split, converted part by part and merged; every other document is converted directly
        /// under a name chosen from configuration and form type. The elapsed time of the whole
        /// batch is logged.
        /// </summary>
        public void GeneratePDF(List<HTML045> pHTML045)
        {

            Stopwatch st = new Stopwatch();
            st.Reset();
            st.Start();

            foreach (HTML045 c in pHTML045)
            {
                string pdfFile = string.Empty;
                Html2PdfParser pdfParser = null;

                Html2XmlParser m_parser = new Html2XmlParser();
                isSeqToRePage = false;

                if (c.docName == "發明說明書" && c.xml.IndexOf("sequence-list-text") > 0)
                {
                    //SequenceList重新編頁
                    isSeqToRePage = true;
                    // The cutfile rules come from the fixed 發明說明書合併轉檔 mapping entry, not from the
                    // form being converted.
                    string _path = "form[@name='發明說明書合併轉檔']/file[@name='發明說明書合併轉檔']";
                    XmlNode MergeNode = mappingDoc.DocumentElement.SelectSingleNode(_path);
                    _path = MergeNode.InnerText + "/cutfile";
                    XmlNodeList cutFileList = mappingDoc.DocumentElement.SelectNodes(_path);
                    ArrayList cutList = new ArrayList();
                    foreach (XmlNode cutFile in cutFileList)
                    {
                        SplitWord word = new SplitWord();
                        word.StartWord = cutFile.Attributes["start"].InnerText;
                        word.EndWord = cutFile.Attributes["end"].InnerText;
                        word.FileName = cutFile.Attributes["filename"].InnerText;
                        cutList.Add(word);
                    }
                    //把htmlPath分割後存放
                    SplitWord[] words = (SplitWord[])cutList.ToArray(typeof(SplitWord));
                    // Checks the split keywords against the htmlPath field while the split below
                    // runs on c.thisPath. A reported keyword shows ER10020017 and returns, which
                    // also skips the remaining documents.
                    string errKeyword = DalvaTec.HtmlSpliter.SplitWordValidator(htmlPath, words);
                    if (!string.IsNullOrEmpty(errKeyword))
                    {
                        new ErrorWin("ER10020017", new string[] { sFormName, errKeyword }).ShowDialog();
                        return;
                    }
                    string[] strs = DalvaTec.HtmlSpliter.DoSplit(c.thisPath, words, "");
                    /* 分割後轉pdf 需從SequenceList頁面起始 */
                    foreach (string fileName in strs)
                    {
                        // Each part's PDF sits beside its HTML part; the _DESCRIPTION and
                        // _SEQUENCELIST page counts are kept in the static fields.
                        pdfFile = fileName.Substring(0, fileName.ToLower().LastIndexOf(".htm")) + ".pdf";
                        //= = = PDF檔產生 = = =                
                        pdfParser = new Html2PdfParser(pdfFile, fileName, c.docName);

                        pdfParser.EvoHTML2PDF();

                        if (pdfFile.IndexOf("_DESCRIPTION.pdf") > 0)
                        {
                            DESCRIPTIONPageCount = get_pageCcount(pdfFile);
                        }
                        else if (pdfFile.IndexOf("_SEQUENCELIST.pdf") > 0)
                        {
                            SEQUENCELISTPageCount = get_pageCcount(pdfFile);
                        }
                    }

                    // Merges the part PDFs into one file named after the original HTML, in split
                    // order.
                    pdfFile = c.thisPath.Substring(0, c.thisPath.ToLower().LastIndexOf(".htm")) + ".pdf";
                    PdfMerge(pdfFile, strs);

                    //刪除暫存檔
                    pdfParser = new Html2PdfParser(pdfFile, c.thisPath, c.docName);
                    // Deletes each split HTML part and the PDF made from it, leaving only the
                    // merged PDF.
                    for (int i = 0; i < strs.Length; i++)
                    {
                        System.IO.File.Delete(strs[i]);
                        System.IO.File.Delete(strs[i].Substring(0, strs[i].ToLower().LastIndexOf(".htm")) + ".pdf");

                    }
                }
                else
                {
                    // ReName "0" always keeps the plain name. "1" or an unset value adds the form
                    // name. With base info, this setting is not consulted.
                    string pdfSetting = Config.getConfigInfo("ReName");

                    #region 申請標案名稱

                    /* 取得申請標案名稱 */
                    string choice1 = "<case-code orgName=\"案由\">";
                    string choice2 = "</case-code>";
                    int begin = c.xml.IndexOf(choice1);
                    int len = choice1.Length;
                    int selectBegin = begin + len;
                    int selectEnd = c.xml.IndexOf(choice2);
                    string caseCode = string.Empty;
                    for (int i = selectBegin; i < selectEnd; i++)
                    {
                        caseCode += c.xml[i];
                    }
                    string rFileName = m_parser.CaseCode2Name(c, caseCode, c.thisPath.Substring(0, c.thisPath.ToLower().LastIndexOf(".htm")));
                    
                    #endregion
                    if (isWithBaseInf == true)//判斷是否是「含基本資料表」轉檔功能
                    {
                        // With base info, short forms get base + "[" + rFileName + "].pdf"; every
                        // other document gets base + ".pdf".
                        if (c.docName.IndexOf("專簡A") > -1 || c.docName.IndexOf("專簡B") > -1 || c.docName.IndexOf("商簡A") > -1 || c.docName.IndexOf("商簡B") > -1)
                        {
                            pdfFile = c.thisPath.Substring(0, c.thisPath.ToLower().LastIndexOf(".htm")) + "[" + rFileName + "].pdf";
                        }
                        else if (c.docName.IndexOf("申請書") > -1)
                        {
                            pdfFile = c.thisPath.Substring(0, c.thisPath.ToLower().LastIndexOf(".htm")) + ".pdf";
                        }
                        else
                        {
                            pdfFile = c.thisPath.Substring(0, c.thisPath.ToLower().LastIndexOf(".htm")) + ".pdf";
                        }
                    }
                    else if (pdfSetting.Equals("0"))
                    {
                        if (c.docName.IndexOf("專簡A") > -1 || c.docName.IndexOf("專簡B") > -1 || c.docName.IndexOf("商簡A") > -1 || c.docName.IndexOf("商簡B") > -1)
                        {
                            pdfFile = c.thisPath.Substring(0, c.thisPath.ToLower().LastIndexOf(".htm")) + ".pdf";
                        }
                        else if (c.docName.IndexOf("申請書") > -1)
                        {
                            pdfFile = c.thisPath.Substring(0, c.thisPath.ToLower().LastIndexOf(".htm")) + ".pdf";
                        }
                        else
                        {
                            pdfFile = c.thisPath.Substring(0, c.thisPath.ToLower().LastIndexOf(".htm")) + ".pdf";
                        }
                    }
                    else if (pdfSetting.Equals("1") || pdfSetting.Equals(""))//為1或未經配置時檔名加上表單名稱
                    {
                        // For short forms, caseCode and rFileName are read again in the same way,
                        // and the name becomes base + "_[" + first three characters of docName +
                        // "][" + rFileName + "].pdf". For example, "專簡A-…" gives "_[專簡A][…]".
                        if (c.docName.IndexOf("專簡A") > -1 || c.docName.IndexOf("專簡B") > -1 || c.docName.IndexOf("商簡A") > -1 || c.docName.IndexOf("商簡B") > -1)
                        {
                            #region 取得申請標案名稱

                            /* 取得申請標案名稱 */
                            choice1 = "<case-code orgName=\"案由\">";
                            choice2 = "</case-code>";
                            begin = c.xml.IndexOf(choice1);
                            len = choice1.Length;
                            selectBegin = begin + len;
                            selectEnd = c.xml.IndexOf(choice2);
                            caseCode = string.Empty;
                            for (int i = selectBegin; i < selectEnd; i++)
                            {
                                caseCode += c.xml[i];
                            }
                            rFileName = m_parser.CaseCode2Name(c, caseCode, c.thisPath.Substring(0, c.thisPath.ToLower().LastIndexOf(".htm")));
                            
                            #endregion

                            pdfFile = c.thisPath.Substring(0, c.thisPath.ToLower().LastIndexOf(".htm")) + "_[" + c.docName.Substring(0, 3) + "]" + "[" + rFileName + "].pdf";

                        }
                        else if (c.docName.IndexOf("申請書") > -1)
                        {
                            // Applications get their form name appended, for example base +
                            // "_[docName].pdf".
                            pdfFile = c.thisPath.Substring(0, c.thisPath.ToLower().LastIndexOf(".htm")) + "_[" + c.docName + "].pdf";
                        }
                        else
                        {


                            pdfFile = c.thisPath.Substring(0, c.thisPath.ToLower().LastIndexOf(".htm")) + ".pdf";


                        }
                    }

                    //基本資料的檔名
                    if (isWithBaseInf && c.docName.IndexOf("基本資料") > -1)
                    {
                        pdfFile = c.thisPath.Substring(0, c.thisPath.ToLower().LastIndexOf(".htm")) + ".pdf";
                    }
                    else if (!isWithBaseInf && c.docName.IndexOf("基本資料") > -1)
                    {
                        pdfFile = c.thisPath.Substring(0, c.thisPath.ToLower().LastIndexOf(".htm")) + ".pdf";
                    }

                    //= = = PDF檔產生 = = =                
                    pdfParser = new Html2PdfParser(pdfFile, c.thisPath, c.docName);
                    pdfParser.EvoHTML2PDF();
                }
                // Forces a collection, and waits for finalizers, after each PDF so the previous
                // conversion's finalizable objects are handled before the metadata is written.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();

                //將xml資訊放進PDF相對應的tag中(embedded)
                Dictionary<string, string> metaData = new Dictionary<string, string>();
                // XmlData always holds the document's XML; ImagesXml is added only when the image
                // list string is not null or empty.
                metaData.Add("XmlData", c.xml);

                if (!string.IsNullOrEmpty(c.imagesXml)) { metaData.Add("ImagesXml", c.imagesXml); }

                pdfParser.addMateData(metaData);

                // PdfSetting "2" opens each finished PDF with xdg-open.
                if (Config.getConfigInfo("PdfSetting").Equals("2"))
                {
                    Process.Start("xdg-open", "\"" + pdfFile + "\"");
                }

                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
            }

            st.Stop();
            _logger.Info("GeneratePDF:" + st.Elapsed.TotalMilliseconds.ToString() + "\n");
        }
        /// <summary>
        /// Embeds XML into PDFs that already exist beside each HTML path (path.htm becomes
        /// path.pdf) and skips entries whose PDF is missing. xmlIndex advances with the loop, so
        /// pHTML045[xmlIndex] is the current item.
        /// </summary>
        public void GeneratePDF4Mos(List<HTML045> pHTML045)
        {
            Stopwatch st = new Stopwatch();
            st.Reset();
            st.Start();
            int xmlIndex = 0;
            //將所有xml資料寫入pdf
            foreach (HTML045 HTML045_item in pHTML045)
            {
                string pdfFile = HTML045_item.thisPath.Substring(0, HTML045_item.thisPath.ToLower().LastIndexOf(".htm")) + ".pdf";
                _logger.Info(string.Format("將xml放進pdf:[取得xml資料的路徑：{0}] + [PDF名字：{1}]", HTML045_item.thisPath, pdfFile));
                
                if (File.Exists(pdfFile))
                {
                    Html2PdfParser pdfParser = new Html2PdfParser(pdfFile, HTML045_item.thisPath, HTML045_item.docName);
                    Dictionary<string, string> metaData = new Dictionary<string, string>();
                    metaData.Add("XmlData", HTML045_item.xml);
                    if (!string.IsNullOrEmpty(HTML045_item.imagesXml))
                        metaData.Add("ImagesXml", pHTML045[xmlIndex].imagesXml);
                    pdfParser.addMateData(metaData);
                }
                xmlIndex++;
            }
            st.Stop();
            _logger.Info("GeneratePDF4Mos:" + st.Elapsed.TotalMilliseconds.ToString() + "\n");
        }
        /// <summary>
        /// 專利申請書,商標申請書 組合轉檔功能
        /// </summary>
        public void convertWithBaseInf()
        {
            string formType = getFormType() + "合併轉檔";//格式化成mapping.xml的表單名稱
            if (EditType.Equals(String.Empty)) { EditType = "045Html64"; }

            #region 初始化
            m_File045s.Clear();
            m_HTML045s.Clear();
            #endregion

            FileInfo tmpInfo = new FileInfo(htmlPath);
            try
            {
                // A file that isContainsTrueType flags ends the conversion silently. Otherwise the
                // file is rewritten with "□" through replaceTrueType before splitting.
                if (trueTypeCheck.isContainsTrueType(tmpInfo.FullName)) { return; }
                trueTypeCheck.replaceTrueType(tmpInfo.FullName, "□");

                // The mapping file node is found by form name and sFormName; its text is the XPath
                // prefix of the cutfile rules.
                string path = "form[@name='" + formType + "']/file[@name='" + sFormName + "']";
                XmlNode qxNode = mappingDoc.DocumentElement.SelectSingleNode(path);

                path = qxNode.InnerText + "/cutfile";
                XmlNodeList cutFileList = mappingDoc.DocumentElement.SelectNodes(path);
                ArrayList cutList = new ArrayList();
                foreach (XmlNode cutFile in cutFileList)
                {
                    SplitWord word = new SplitWord();
                    word.StartWord = cutFile.Attributes["start"].InnerText;
                    word.EndWord = cutFile.Attributes["end"].InnerText;
                    word.FileName = cutFile.Attributes["filename"].InnerText;
                    cutList.Add(word);
                }
                SplitWord[] words = (SplitWord[])cutList.ToArray(typeof(SplitWord));
                // A non-empty result names the keyword that failed validation; it is shown in a
                // message box and the conversion stops before anything is split.
                string errKeyword = DalvaTec.HtmlSpliter.SplitWordValidator(htmlPath, words);
                if (!string.IsNullOrEmpty(errKeyword))
                {
                    MessageBox.Show(sFormName + "\r\n" + errKeyword, "必填寫項目", MessageBoxButtons.OK);
                    return;
                }

                string[] strs = DalvaTec.HtmlSpliter.DoSplit(htmlPath, words, "");
                string fileStrs = "";

                string contact = "";

                //合併轉檔主流程

                foreach (string tmpPath in strs)
                {
                    tmpInfo = new FileInfo(tmpPath);

                    // getMappingFile runs per part, so Linkpdf is rebuilt from each part's own
                    // attachment list before that part is parsed.
                    string fileXml = getMappingFile(tmpPath);

                    if (fileXml.Equals(String.Empty))
                    {
                        throw new Exception(tmpInfo.Name + ":表單選擇錯誤，請確認您欲轉換的htm檔案中，第一行的名稱與您選的表單名相同!!!!!!");
                    }
                    string ConvertPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "html2xml-mapping\\" + fileXml);

                    //HTML檔中不得任意嵌入中括號【】
                    Html2XmlParser htmlParserPreValid = new Html2XmlParser(ConvertPath, htmlPath, Linkpdf);
                    using (htmlParserPreValid)
                    {
                        htmlParserPreValid.PreValid(sFormName);
                    }

                    if (File.Exists(ConvertPath))
                    {
                        string rootName;
                        if (fileXml.Equals("基本資料.xml"))
                        {
                            rootName = "基本資料";
                        }
                        else
                        {
                            XmlNode fileNode = mappingDoc.DocumentElement.SelectSingleNode("./form/file[text()='" + fileXml + "']");
                            rootName = fileNode.Attributes["name"].InnerText;
                            FormCode = fileNode.Attributes["code"].InnerText;
                        }

                        string xml = "";
                        ArrayList imagesXml = new ArrayList();
                        // The parser reads the split part; HTML2XML returning "" means the part
                        // could not be parsed.
                        using (Html2XmlParser htmlParser = new Html2XmlParser(ConvertPath, tmpPath, Linkpdf))
                        {
                            xml = htmlParser.HTML2XML(Linkpdf);
                            if (xml == string.Empty)
                            {
                                throw new Exception(rootName + ":解析HTML文件失敗，請確認[HTML檔案]填寫正確!!!");
                            }

                            //收集contact資訊
                            if (tmpPath.IndexOf("Contact") <= -1)
                            {
                                contact = GetContactName(ref xml);

                            }
                            //AfterParsed:前處理階段-XmlParser解析完成
                            imagesXml = htmlParser.ImagesXml;

                            //商標驗證
                            if (getFormType().IndexOf("商標申請書") > -1)
                            {
                                // Trademark images are checked one by one; the first failing image
                                // ends the conversion with no dialog from this method.
                                for (int i = 0; i < imagesXml.Count; i++)
                                {
                                    if (!imageCheck.ProTrademarkDrawings(xml, imagesXml[i].ToString()))
                                    {
                                        return;
                                    }
                                }
                            }

                            // A non-empty PostProcess result is an error text and is raised with
                            // the part's root name in front.
                            string postResult = htmlParser.PostProcess(xml);
                            if (postResult != string.Empty)
                            {
                                throw new Exception(rootName + ":" + postResult);
                            }
                            //AfterPostProcess:後處理階段-XmlParser以XmlDocument儲存
                        }

                        // Tracks the last processed part, renamed when it is the Contact part, so
                        // it can be deleted after success.
                        fileStrs = tmpPath;

                        //只有聯絡人需進行ChangeFilePath
                        if (!string.IsNullOrEmpty(contact) && tmpPath.IndexOf("Contact") > -1)
                        {
                            fileStrs = ChangeFilePath(fileStrs, contact);
                        }

                        // The TrueType placeholder is applied to the XML text too, before the copy
                        // used for validation is built.
                        xml = trueTypeCheck.replaceTrueTypeString(xml, "□");
                        File045 f45 = new File045(filterSpecAttribute(xml), ConvertPath);
                        m_File045s.Add(f45);

                        // The parser's image fragments are wrapped in one <images> element; with
                        // no images the value becomes null, so GeneratePDF skips ImagesXml.
                        string strImageXml = "<images>";
                        bool noImage = true;
                        _logger.Info(string.Format("Html合併取得Html2XmlParser存放的imageXml資訊，Count圖片數量：[{0}]", imagesXml.Count));
                        for (int i = 0; i < imagesXml.Count; i++)
                        {
                            strImageXml += imagesXml[i].ToString();
                            noImage = false;
                        }
                        strImageXml += "</images>";
                        if (noImage)
                        {
                            strImageXml = null;
                        }

                        HTML045 h45 = new HTML045(fileStrs, rootName, xml, strImageXml);
                        m_HTML045s.Add(h45);
                    }
                    else
                    {
                        throw new Exception(tmpInfo.Name + ":所需定義檔不存在，請確認您的檔名是否正確!!!" + ConvertPath);
                    }
                }

                // All parts are validated in one pass; a failure writes and opens an error file
                // through CollectVcMsg and stops before any PDF is made.
                ValidController vc = new ValidController(m_File045s);
                vc.Valid();

                if (!vc.ValidResult)
                {
                    CollectVcMsg(vc);
                    return;
                }
                else
                {
                    foreach (HTML045 ht in m_HTML045s)
                    {
                        string recType = "";
                        // The first test already matches 說明書, so descriptions get "app". Only 摘要,
                        // 申請專利範圍 or 圖式 names fall through to "spec", and anything else gets no
                        // edit-type tag.
                        if (ht.docName.IndexOf("申請書") > -1 || ht.docName.IndexOf("說明書") > -1 || ht.docName.IndexOf("專簡") > -1 || ht.docName.IndexOf("商簡") > -1) { recType = "app"; }
                        else if (ht.docName.IndexOf("摘要") > -1 || ht.docName.IndexOf("說明書") > -1 || ht.docName.IndexOf("申請專利範圍") > -1 || ht.docName.IndexOf("圖式") > -1) { recType = "spec"; }
                        ht.xml = addEditType(ht.xml, EditType, recType);
                        //記錄檔版本號
                        string uVersion = DalvaTec.util.Util_001.Get045Version("version");
                        ht.xml = DalvaTec.util.Util_001.add045version(ht.xml, uVersion);
                    }
                    // PDFs are generated only after every part has passed validation and has its
                    // edit type and version added.
                    GeneratePDF(m_HTML045s);

                    //觸發另外動作
                    string setting = DalvaTec.Util.Config.getConfigInfo("HtmlSuccessSetting");
                    // HtmlSuccessSetting "2" opens the source HTML in Word and "3" in OpenOffice;
                    // other values do nothing.
                    switch (setting)
                    {
                        case "2": openMSO(htmlPath); break;
                        case "3": openOO(htmlPath); break;
                    }
                }
                // Reached only after PDF generation.
                MessageBox.Show("轉檔成功!!!", "結果", MessageBoxButtons.OK);

                //刪除暫存檔
                for (int i = 0; i < strs.Length; i++)
                {
                    // The split parts are removed, then the tracked last part, which is the
                    // renamed Contact file when a rename happened.
                    System.IO.File.Delete(strs[i]);
                }
                System.IO.File.Delete(fileStrs);
            }
            catch (Exception e)
            {
                _logger.Error(e.StackTrace);
                // For IOException, the message names tmpInfo, which by now is the last part
                // processed, not necessarily the original file.
                if (e is IOException)
                {
                    MessageBox.Show(tmpInfo.Name + ":轉檔失敗!!!\n" + e.Message, "結果", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("轉檔失敗!!!\n" + e.Message, "結果", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Console.WriteLine(e.StackTrace);
                }


                // HtmlErrorSetting follows the same "2"/"3" rule as the success setting, so the
                // user can fix the source right away.
                string setting = DalvaTec.Util.Config.getConfigInfo("HtmlErrorSetting");
                switch (setting)
                {
                    case "2": openMSO(htmlPath); break;
                    case "3": openOO(htmlPath); break;
                }
            }
        }

        /// <summary>
        /// Joins every validator message, writes it to
        /// error-&lt;form&gt;-&lt;yyyyMMdd-hhmmss&gt;.txt in the base directory (hh is the 12-hour
        /// clock), opens that file and shows ErrorWin. A "Yes" answer throws NewErrorWin.
        /// </summary>
        private void CollectVcMsg(ValidController vc)
        {
            string collectMsg = "";
            string collectFile = "error-" + sFormName + "-" + DateTime.Now.ToString("yyyyMMdd-hhmmss") + ".txt";
            foreach (UserMessage msg in vc.MegCollect)
            {
                collectMsg = collectMsg + msg.showMsgInBox();
            }
            File.WriteAllText(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, collectFile), collectMsg);
            Process.Start("xdg-open", "\"" + System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, collectFile) + "\"");
            ErrorWin ew = new ErrorWin(vc.MegCollect);
            if (ew.ShowDialog() == DialogResult.Yes)
            {
                throw new DalvaTec.VerifyTool.MyException("NewErrorWin");
            }
        }

        /// <summary>
        /// Converts one HTML file that holds a single form. After validation it always builds and
        /// converts one HTML045, and it closes WaitingForm in every case.
        /// </summary>
        public void convertSingleFile()
        {
            if (EditType.Equals(String.Empty))
            { EditType = "045Html64"; }

            #region init
            m_File045s.Clear();
            m_HTML045s.Clear();
            #endregion

            FileInfo tmpInfo = new FileInfo(htmlPath);
            try
            {
                if (trueTypeCheck.isContainsTrueType(tmpInfo.FullName)) { return; }
                trueTypeCheck.replaceTrueType(tmpInfo.FullName, "□");

                // getMappingFile may show dialogs and return "", which is reported as a wrong form
                // choice.
                string fileXml = getMappingFile(htmlPath);

                if (fileXml.Equals(String.Empty))
                {
                    throw new Exception("表單選擇錯誤，請確認您欲轉換的htm檔案中，第一行的名稱與您選的表單名相同!!!!!!");
                }
                string ConvertPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "html2xml-mapping\\" + fileXml);

                if (File.Exists(ConvertPath))
                {
                    XmlNode fileNode = mappingDoc.DocumentElement.SelectSingleNode("./form/file[text()='" + fileXml + "']");
                    string rootName = fileNode.Attributes["name"].InnerText;
                    FormCode = fileNode.Attributes["code"].InnerText;
                    string xml = "";
                    ArrayList imagesXml = new ArrayList();

                    using (Html2XmlParser htmlParser = new Html2XmlParser(ConvertPath, htmlPath, Linkpdf))
                    {
                        string[] hitResult = new string[] { };

                        //專家系統→專利申請書、商標申請書
                        hitResult = htmlParser.PreValid(sFormName);
                        if (hitResult == null)
                        {
                            return;
                        }
                        // Design descriptions reject only the two drawing headings. Every other
                        // form rejects any hit and lists all hits in ER10020025.
                        if (sFormName.Equals("設計說明書") || sFormName.EndsWith("衍生設計說明書"))
                        {
                            for (int i = 0; i < hitResult.Length; i++)
                            {
                                if (hitResult[i].Equals("【設計圖式】"))
                                {
                                    string strResult = "【設計圖式】";
                                    strResult += "請移除或是修正!!!";
                                    new ErrorWin("ER10020025", new string[] { strResult }).ShowDialog();
                                    throw new Exception("NewErrorWin");
                                }
                                else if (hitResult[i].Equals("【衍生設計圖式】"))
                                {
                                    string strResult = "【衍生設計圖式】";
                                    strResult += "請移除或是修正!!!";
                                    new ErrorWin("ER10020025", new string[] { strResult }).ShowDialog();
                                    throw new Exception("NewErrorWin");
                                }
                            }
                        }
                        else if (hitResult.Length > 0)
                        {
                            string strResult = "填寫錯誤項目!!!\n";
                            foreach (string s in hitResult)
                            {
                                strResult += s + "\n";
                            }
                            strResult += "請移除或是修正!!!";
                            new ErrorWin("ER10020025", new string[] { strResult }).ShowDialog();
                            throw new Exception("NewErrorWin");
                        }

                        xml = htmlParser.HTML2XML(Linkpdf);
                        if (xml == string.Empty)
                        {
                            throw new Exception("解析HTML文件失敗，請確認[HTML檔案]填寫正確!!!");
                        }
                        imagesXml = htmlParser.ImagesXml;

                        //檢查image比例
                        if (getFormType().IndexOf("說明書") > -1)
                        {
                            for (int i = 0; i < imagesXml.Count; i++)
                            {
                                if (!imageCheck.ProSpecificationDrawings(xml, imagesXml[i].ToString()))
                                {
                                    return;
                                }
                            }
                        }

                        //商標驗證
                        if (getFormType().IndexOf("商標申請書") > -1)
                        {
                            for (int i = 0; i < imagesXml.Count; i++)
                            {
                                if (!imageCheck.ProTrademarkDrawings(xml, imagesXml[i].ToString()))
                                {
                                    return;
                                }
                            }
                        }

                        string postResult = htmlParser.PostProcess(xml);
                        if (postResult != string.Empty)
                        {
                            throw new Exception(postResult);
                        }
                    }

                    xml = trueTypeCheck.replaceTrueTypeString(xml, "□");
                    File045 f45 = new File045(filterSpecAttribute(xml), ConvertPath);
                    m_File045s.Add(f45);

                    ValidController vc = new ValidController(m_File045s);

                    vc.Valid();

                    // A failed validation here does not return. Unless the dialog answer makes
                    // CollectVcMsg throw, the XML still gets its tags and goes on to PDF
                    // generation.
                    if (!vc.ValidResult)
                    {
                        CollectVcMsg(vc);
                    }

                    string recType = "";
                    // Unlike the combined path, descriptions get "spec" here, because the first
                    // test does not include 說明書.
                    if (sFormName.IndexOf("申請書") > -1 || sFormName.IndexOf("專簡") > -1 || sFormName.IndexOf("商簡") > -1) { recType = "app"; }
                    else if (sFormName.IndexOf("摘要") > -1 || sFormName.IndexOf("說明書") > -1 || sFormName.IndexOf("申請專利範圍") > -1 || sFormName.IndexOf("圖式") > -1) { recType = "spec"; }
                    xml = addEditType(xml, EditType, recType);

                    //記錄檔版本號
                    string uVersion = DalvaTec.util.Util_001.Get045Version("version");
                    xml = DalvaTec.util.Util_001.add045version(xml, uVersion);


                    string strImageXml = "<images>";
                    bool noImage = true;
                    _logger.Info(string.Format("Html單檔取得Html2XmlParser存放的imageXml資訊，Count圖片數量：[{0}]", imagesXml.Count));
                    for (int i = 0; i < imagesXml.Count; i++)
                    {
                        strImageXml += imagesXml[i].ToString();
                        noImage = false;
                    }
                    strImageXml += "</images>";
                    if (noImage)
                    {
                        strImageXml = null;
                    }

                    HTML045 h45 = new HTML045(htmlPath, rootName, xml, strImageXml);
                    m_HTML045s.Add(h45);

                    GeneratePDF(m_HTML045s);

                    //觸發另外動作
                    string setting = DalvaTec.Util.Config.getConfigInfo("HtmlSuccessSetting");
                    switch (setting)
                    {
                        case "2": openMSO(htmlPath); break;
                        case "3": openOO(htmlPath); break;
                    }
                }
                else
                {
                    MessageBox.Show("所需定義檔不存在，請確認您的檔名是否正確!!!" + ConvertPath, "結果", MessageBoxButtons.OK);
                }
            }
            catch (Exception e)
            {
                _logger.Error(e.StackTrace);
                if (e is IOException)
                {
                    MessageBox.Show("轉檔失敗!!!\n" + e.Message, "結果", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (e.Message.IndexOf("Error_") > -1)
                {
                    ErrorWin ew = new ErrorWin(e.Message, new string[] { "" });
                    ew.ShowDialog();
                }
                else
                {
                    // An "'&'" in the message gets the hint to turn the table into one image;
                    // GetFileNameFail gets the 【】 bracket hint.
                    if (e.Message.IndexOf("'&'") > -1)
                    {
                        MessageBox.Show("轉檔失敗!!!\n" +
                        "可能原因為表格中包含圖片，" +
                        "建議將整個表格轉換為一張圖", "結果", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (e.Message.IndexOf("GetFileNameFail") > -1)
                    {
                        MessageBox.Show("無法辨識申請書種類，申請書名稱及各欄位名稱皆請使用" +
                                "【】此種括號，詳參空白表單及填表須知！", "請選擇表單類型",
                                MessageBoxButtons.OK);
                    }
                    else
                    {
                        MessageBox.Show("轉檔失敗!!!\n" + e.Message, "結果", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    Console.WriteLine(e.StackTrace);
                }

                string setting = DalvaTec.Util.Config.getConfigInfo("HtmlErrorSetting");
                switch (setting)
                {
                    case "2": openMSO(htmlPath); break;
                    case "3": openOO(htmlPath); break;
                }
            }
            finally
            {
                // Runs on success, on early return and after errors alike.
                WaitingForm.CloseForm();
            }
        }

        /// <summary>
        /// 此檔是否為表單
        /// </summary>
        /// <returns></returns>
        public bool queryFormType()
        {
            // Runs the full getMappingFile, so Linkpdf is reset and dialogs or TTC files may
            // appear even though only the result's emptiness is used.
            string fileXml = getMappingFile(htmlPath);
            return fileXml != String.Empty;
        }

        /// <summary>
        /// 取得mapping.xml內屬性為name的字串存取結果並儲存於sFormName
        /// </summary>
        /// <param name="keyWords"></param>
        /// <returns></returns>
        public string getCombConvertXPath(List<string> keyWords)
        {
            string xpath = "";
            string formName = "合併轉檔";
            string htmlHeader = keyWords[0].Replace("【", "").Replace("】", "");

            string path = "form[contains(@name,'" + formName + "')]/file[contains(text(),'" + htmlHeader + "')]";

            XmlNodeList nodes = mappingDoc.DocumentElement.SelectNodes(path);
            if (nodes.Count == 0)
            {
                path = "form[contains(@name,'" + formName + "')]/file";

                nodes = mappingDoc.DocumentElement.SelectNodes(path);
            }
            int keysCounter = 0;
            foreach (XmlNode o in nodes)
            {
                int count = 0;
                path = o.InnerText + "/cutfile";
                XmlNodeList fileList = mappingDoc.DocumentElement.SelectNodes(path);
                foreach (XmlNode file in fileList)
                {
                    string start = file.Attributes["start"].InnerText;
                    if (start != string.Empty && !keyWords.Contains(start))
                    {
                        count = 0;
                        break;
                    }
                    string end = file.Attributes["end"].InnerText;
                    if (end != string.Empty && !keyWords.Contains(end))
                    {
                        count = 0;
                        break;
                    }
                    count++;//找到件數遞增
                }

                // For example, a candidate whose three rules all match scores 3 and replaces one
                // that scored 2; the winner sets formType and sFormName and returns its node text
                // as the cutfile XPath prefix.
                if (count > keysCounter)
                {
                    keysCounter = count;
                    formType = o.ParentNode.Attributes["name"].InnerText;

                    sFormName = o.Attributes["name"].InnerText;
                    xpath = o.InnerText;
                }

                // Garbage Collector
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
            }
            return xpath;
        }

        /// <summary>
        /// Doc轉檔專用
        /// </summary>
        /// <param name="qxpath"></param>
        /// <param name="htmlPath"></param>
        /// <returns></returns>
        public bool CombConvert4MSO_MSWord(string qxpath, string htmlPath)
        {
            this.htmlPath = htmlPath;
            isWithBaseInf = true;
            EditType = "045MsWord64";
            try
            {
                return CombConvert4MSO(qxpath, this.htmlPath);
            }
            catch (Exception e)
            {
                if (e is IOException)
                {
                    throw new Exception(htmlPath.ToString() + "IOException 轉檔失敗!!!\n" + e.Message);
                }
                else
                {
                    throw new Exception("轉檔失敗!!!\n" + e.Message);
                }
            }
        }

        /// <summary>
        /// 切成多檔案xml送出
        /// </summary>
        /// <param name="qxpath"></param>
        /// <param name="filePath">實際htm檔案路徑</param>
        public bool CombConvert4MSO(string qxpath, string filePath)
        {
            if (EditType.Equals(String.Empty))
            { EditType = "045Word64"; }
            SplitWord[] words = null;
            bool flag = false;

            #region 初始化
            m_File045s.Clear();
            m_HTML045s.Clear();
            #endregion

            FileInfo tmpInfo = new FileInfo(htmlPath);
            try
            {
                // The TrueType check applies only outside Word mode, and unlike the other paths
                // the source file is not rewritten here.
                if (Global.isMsWord == false && Global.isWordAddIn == false)
                {
                    if (trueTypeCheck.isContainsTrueType(tmpInfo.FullName)) { return false; }
                }
                string path = qxpath + "/cutfile";
                XmlNodeList cutFileList = mappingDoc.DocumentElement.SelectNodes(path);
                ArrayList cutList = new ArrayList();
                int reNum = 0;
                WriteLog(string.Format("<==== 開始執行 ---> {0}", "文件分割(確認關鍵字)"));
                foreach (XmlNode cutFile in cutFileList)
                {
                    SplitWord word = new SplitWord();
                    word.StartWord = cutFile.Attributes["start"].InnerText;
                    word.EndWord = cutFile.Attributes["end"].InnerText;
                    word.FileName = cutFile.Attributes["filename"].InnerText;
                    cutList.Add(word);
                    // With feeCheck on, the first cutfile rule must start at an application or 商簡
                    // heading, otherwise ER10020015 ends the conversion.
                    if (feeCheck && reNum == 0 && word.StartWord.IndexOf("申請書") == -1 && word.StartWord.IndexOf("商簡") == -1)
                    {
                        new ErrorWin("ER10020015", new string[0]).ShowDialog();
                        return false;
                    }
                    reNum++;
                }
                //把htmlPath分割後存放
                words = (SplitWord[])cutList.ToArray(typeof(SplitWord));
                string errKeyword = DalvaTec.HtmlSpliter.SplitWordValidator(htmlPath, words);
                WriteLog(string.Format("====> 結束執行 ---> {0}", "文件分割(確認關鍵字)"));
                if (!string.IsNullOrEmpty(errKeyword))
                {
                    new ErrorWin("ER10020017",new string[] { sFormName, errKeyword }).ShowDialog();
                    return flag;
                }
                WriteLog(string.Format("<==== 開始執行 ---> {0}", "文件分割(分割另存成htm至temp)"));
                // filePath is passed to DoSplit here; inside the loop it is reused to hold each
                // part's output path.
                string[] strs = DalvaTec.HtmlSpliter.DoSplit(htmlPath, words, filePath);
                WriteLog(string.Format("====> 結束執行 ---> {0}", "文件分割(分割另存成htm至temp)"));

                string contact = "";

                string tmpPath = "";
                foreach (string strpath in strs)
                { 
                    tmpPath = strpath;
          
                    tmpInfo = new FileInfo(tmpPath);

                    string fileXml = getMappingFile(tmpPath);

                    if (fileXml.Equals(""))
                    {
                        throw new Exception(tmpInfo.Name + ":表單選擇錯誤，請確認您欲轉換的htm檔案中，第一行的名稱與您選的表單名相同!!!!!!");
                    }

                    if (fileXml.Equals("false"))
                    {
                        throw new Exception();
                    }

                    string ConvertPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "html2xml-mapping\\" + fileXml);
                    if (File.Exists(ConvertPath))
                    {
                        string rootName;
                        if (fileXml.Equals("基本資料.xml"))
                        {
                            rootName = "基本資料";
                        }
                        else
                        {
                            XmlNode fileNode = mappingDoc.DocumentElement.SelectSingleNode("./form/file[text()='" + fileXml + "']");
                            rootName = fileNode.Attributes["name"].InnerText;
                            FormCode = fileNode.Attributes["code"].InnerText;
                        }
                        // Cleared for every part, so a labeled drawings copy applies only to the
                        // part that produced it.
                        isModiDrawXml = false;

                        // The labeled copy sits beside the part, for example a.htm becomes
                        // a_Drawings.htm.
                        string waveHtmlPath = tmpPath.Replace(Path.GetFileName(tmpPath), Path.GetFileNameWithoutExtension(tmpPath) + "_Drawings.htm");

                        HtmlAgilityPack.HtmlDocument htmlDocAh = new HtmlAgilityPack.HtmlDocument();
                        htmlDocAh.Load(tmpPath);

                        string bodyTxtA = htmlDocAh.DocumentNode.SelectSingleNode("//body").InnerText;

                        SplitWord waveHtmlPathCutFileList = null;

                        // Keeps the first cutfile rule whose start keyword appears in this part's
                        // text and stores it on the part's HTML045.
                        foreach (SplitWord cutFile in words)
                        {
                            if (bodyTxtA.IndexOf(cutFile.StartWord) > -1)
                            {
                                waveHtmlPathCutFileList = cutFile;
                                break;
                            }
                        }

                        //圖式類文件需補上圖的標籤
                        if (rootName == "發明圖式" || rootName == "新型圖式" || rootName == "設計圖式" || rootName == "衍生設計圖式")
                        {
                            WriteLog(string.Format("<==== 開始執行 ---> 【{0}】", rootName));
                            HtmlNodeCollection singleCol = htmlDocAh.DocumentNode.SelectNodes("//img");
                            WriteLog(string.Format("------ 開始執行 --->  【{0}】{1}", rootName, "(圖數)"));
                            int singleColTotal = 0;
                            if (singleCol != null)
                            {
                                singleColTotal = Convert.ToInt16(singleCol.Count);
                            }
                            WriteLog(string.Format("------ 結束執行 --->  【{0}】{1}：{2}", rootName, "(圖數)", singleColTotal));

                            Regex myReg = new Regex("【");
                            MatchCollection mc = myReg.Matches(bodyTxtA);
                            // Counts 【 in the part's text minus one. For example, a title plus
                            // three figure labels gives 3, which must equal the image count.
                            int howManyTag = mc.Count - 1;

                            WriteLog(string.Format("------ 開始執行 --->  【{0}】{1}", rootName, "(補圖的標籤)"));
                            // When the part has only its title bracket, every image gets a
                            // centered paragraph and a "【第N圖】" label inserted after it, numbered
                            // from 1. Because both inserts go directly after the image, the
                            // paragraph ends up before the label. The labeled HTML is saved and
                            // used instead of the part.
                            if (howManyTag == 0)
                            {
                                if (singleCol != null)
                                {
                                    int labelNO = 1;
                                    foreach(HtmlAgilityPack.HtmlNode singleNode in singleCol)
                                    {
                                        HtmlAgilityPack.HtmlNode insterNode = HtmlAgilityPack.HtmlNode.CreateNode("<p lang=\"zh-TW\" align=\"center\" style=\"margin-bottom: 0cm\">");
                                        HtmlAgilityPack.HtmlNode changeNode = HtmlAgilityPack.HtmlNode.CreateNode("<font style=font-size:16.0pt face=\"新細明體\"  >【第"+labelNO.ToString()+"圖】</font></p><br />");

                                        singleNode.ParentNode.InsertAfter(changeNode, singleNode);
                                        singleNode.ParentNode.InsertAfter(insterNode, singleNode);

                                        labelNO++;
                                    }
                                }
                                htmlDocAh.Save(waveHtmlPath);//存為Drawings.htm
                                isModiDrawXml = true;
                                htmlPathDrawings = waveHtmlPath;
                            }
                            else if (singleColTotal != howManyTag)
                            {
                                new ErrorWin("ER10020012", new string[] { rootName }).ShowDialog();
                                return flag;
                            }
                            WriteLog(string.Format("------ 結束執行 --->  【{0}】{1}", rootName, "(補圖的標籤)"));
                            WriteLog(string.Format("------ 結束執行 --->  【{0}】", rootName));

                        }

                        string appHtmlPath = string.Empty;
                        if (isModiDrawXml)
                        {
                            appHtmlPath = htmlPathDrawings;
                        }
                        else
                        {
                            appHtmlPath = tmpPath;
                        }

                        string xml = "";
                        ArrayList imagesXml = new ArrayList();

                        using (Html2XmlParser htmlParser = new Html2XmlParser(ConvertPath, appHtmlPath, Linkpdf))
                        {
                            string[] results = new string[] { };
                            WriteLog(string.Format("------ 開始執行 ---> {0}", "檢查內文不可含有【】"));
                            // PreValid gets the part's path here, not sFormName. Design
                            // descriptions reject only the two drawing headings; other forms
                            // reject any hit.
                            results = htmlParser.PreValid(tmpPath);
                            if (sFormName.Equals("設計說明書") || sFormName.EndsWith("衍生設計說明書"))
                            {
                                for (int i = 0; i < results.Length; i++)
                                {
                                    if (results[i].Equals("【設計圖式】"))
                                    {
                                        string strResult = "【設計圖式】";
                                        strResult += "請移除或是修正!!!";
                                        new ErrorWin("ER10020025", new string[] { strResult }).ShowDialog();
                                        throw new Exception("NewErrorWin");
                                    }
                                    else if (results[i].Equals("【衍生設計圖式】"))
                                    {
                                        string strResult = "【衍生設計圖式】";
                                        strResult += "請移除或是修正!!!";
                                        new ErrorWin("ER10020025", new string[] { strResult }).ShowDialog();
                                        throw new Exception("NewErrorWin");
                                    }
                                }
                            }
                            else if (results.Length > 0)
                            {
                                string strResult = "填寫錯誤項目!!!\n";
                                foreach (string s in results)
                                {
                                    strResult += s + "\n";
                                }
                                strResult += "請移除或是修正!!!";
                                new ErrorWin("ER10020025", new string[] { strResult }).ShowDialog();
                                throw new Exception("NewErrorWin");
                            }

                            xml = htmlParser.HTML2XML(Linkpdf);
                            if (xml == string.Empty)
                            {
                                throw new Exception(rootName + ":解析HTML文件失敗，請確認[HTML檔案]填寫正確!!!");
                            }

                            if (tmpPath.IndexOf("Contact") <= -1)
                            {
                                contact = GetContactName(ref xml);
                            }

                            //AfterParsed:前處理階段-XmlParser解析完成
                            imagesXml = htmlParser.ImagesXml;

                            //檢查image比例
                            if (sFormName.IndexOf("圖式") > -1)
                            {
                                for (int i = 0; i < imagesXml.Count; i++)
                                {
                                    if (!imageCheck.ProSpecificationDrawings(xml, imagesXml[i].ToString()))
                                    {
                                        return flag;
                                    }
                                }
                            }

                            //商標驗證
                            if (getFormType().IndexOf("商標申請書") > -1)
                            {
                                for (int i = 0; i < imagesXml.Count; i++)
                                {
                                    if (!imageCheck.ProTrademarkDrawings(xml, imagesXml[i].ToString()))
                                    {
                                        return flag;
                                    }
                                }
                            }


                            string postResult = htmlParser.PostProcess(xml);
                            if (postResult != string.Empty)
                            {
                                throw new Exception(rootName + ":" + postResult);
                            }
                            WriteLog(string.Format("------ 結束執行 ---> {0}", "檢查內文不可含有【】"));
                            //AfterPostProcess:後處理階段-XmlParser以XmlDocument儲存
                        }
                        filePath = tmpPath;

                        if (!string.IsNullOrEmpty(contact) && tmpPath.IndexOf("Contact") > -1)
                        {
                            filePath = ChangeFilePath(filePath, contact);
                        }

                        //判斷此檔案是否存在折減專利年費的選項
                        if (feeCheck && fileXml.IndexOf("申請書") > 1)
                        {
                            if (!checkForms(FormCode))
                            {
                                feeDoc = null;
                                return false;//不開啟SequenceList檔且不進入下一層驗證
                            }
                            XmlDocument doc = new XmlDocument();
                            doc.LoadXml(xml);
                            feeDoc = doc;

                        }

                        xml = trueTypeCheck.replaceTrueTypeString(xml, "□");

                        File045 f45 = new File045(filterSpecAttribute(xml), ConvertPath);
                        m_File045s.Add(f45);

                        // Unlike the other paths, this string is never set to null, so a part
                        // without images still carries "<images></images>".
                        string strImageXml = "<images>";
                        _logger.Info(string.Format("WORD合併取得Html2XmlParser存放的imageXml資訊，Count圖片數量：[{0}]", imagesXml.Count));
                        for (int i = 0; i < imagesXml.Count; i++)
                        {
                            strImageXml += imagesXml[i].ToString();
                        }
                        strImageXml += "</images>";

                        HTML045 h45 = new HTML045(filePath, rootName, xml, strImageXml);
                        h45.SplitWord = waveHtmlPathCutFileList;
                        m_HTML045s.Add(h45);
                    }
                    else
                    {
                        new ErrorWin("ER10020024",new string[] { tmpInfo.Name, ConvertPath }).ShowDialog();
                        throw new Exception("NewErrorWin");
                    }
                }
                ValidController vc = new ValidController(m_File045s);
                vc.Valid();
                string mError = vc.m_LogIn.ToString();

                if (!vc.ValidResult)
                {
                    // In Word mode, validation messages are thrown. The catch block below hands
                    // them to ErrorMegShow, which rethrows them out of this method.
                    if ((EditType == "045MsWord")||(EditType=="045MsWord64"))
                    {
                        mError = getErrorMsg(vc, mError);

                        throw new Exception("驗證失敗!!!\n" + mError);
                    }
                    else
                    {
                        CollectVcMsg(vc);
                    }
                }
                else
                {
                    foreach (HTML045 HTML045_item in m_HTML045s)
                    {
                        string recType = "";
                        if (HTML045_item.docName.IndexOf("申請書") > -1 || HTML045_item.docName.IndexOf("說明書") > -1 || HTML045_item.docName.IndexOf("專簡") > -1 || HTML045_item.docName.IndexOf("商簡") > -1) { recType = "app"; }
                        else if (HTML045_item.docName.IndexOf("摘要") > -1 || HTML045_item.docName.IndexOf("說明書") > -1 || HTML045_item.docName.IndexOf("申請專利範圍") > -1 || HTML045_item.docName.IndexOf("圖式") > -1) { recType = "spec"; }
                        HTML045_item.xml = addEditType(HTML045_item.xml, EditType, recType);
                        //記錄檔版本號
                        string uVersion = DalvaTec.util.Util_001.Get045Version("version");
                        HTML045_item.xml = DalvaTec.util.Util_001.add045version(HTML045_item.xml, uVersion);
                    }
                    flag = true;
                }
            }
            catch (Exception e)
            {
                _logger.Error(e.StackTrace);
                // Messages that are exactly 10 characters and contain "ER" (an ErrorWin code such
                // as "ER10020015"), or that contain "Error_", are shown as codes. NewErrorWin is
                // dropped because its dialog was already shown.
                if (e.Message.IndexOf("Error_") > -1 || (e.Message.IndexOf("ER") > -1 && e.Message.Length == 10))
                {
                    ErrorWin ew = new ErrorWin(e.Message, new string[] { "" });
                    ew.ShowDialog();
                }
                else if (!e.Message.Equals("NewErrorWin"))
                {
                    ErrorMegShow(e, tmpInfo);
                }
                feeDoc = null;
            }
            return flag;
        }

        #region getErrorMsg
        /// <summary>
        /// Appends each collected message's box text to the validator log text passed in.
        /// </summary>
        private string getErrorMsg(ValidController vc, string msg)
        {
            foreach (UserMessage tplMsg in vc.MegCollect)
            {
                msg += tplMsg.showMsgInBox();
            }
            return msg;
        }
        #endregion

        #region ErrorMegShow
        /// <summary>
        /// IOException shows the file name. In the two Word edit types it rethrows with the message
        /// only. Otherwise any non-empty message goes into ER10020022.
        /// </summary>
        private void ErrorMegShow(Exception ex, FileInfo htmlfile)
        {
            if (ex is IOException)
            {
                MessageBox.Show(htmlfile.Name + ":轉檔失敗!!!\n" + ex.Message, "結果", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                if ((EditType == "045MsWord")||(EditType=="045MsWord64"))
                {
                    //直接拋回Word
                    throw new Exception(ex.Message);
                }
                else if (ex.Message != "")
                {
                    new ErrorWin("ER10020022", new string[] { ex.Message }).ShowDialog();
                    Console.WriteLine(ex.StackTrace);
                }
            }
        }
        #endregion

        /// <summary>
        /// Sets the path and fixes EditType to "045MsWord64" before the single-file run; both stay
        /// set after the call.
        /// </summary>
        public bool convertSingleFile4MSO_MSWord(string htmlPath)
        {
            this.htmlPath = htmlPath;
            EditType = "045MsWord64";
            return convertSingleFile4MSO();
        }

        /// <summary>
        /// 用於ms與open 自動化
        /// </summary>
        public bool convertSingleFile4MSO()
        {
            if (EditType.Equals(String.Empty))
            {
                if (Global.isWordAddIn)
                {
                    EditType = "045Word64";
                }
                else
                {
                    EditType = "045Html64";
                }
            }
            bool flag = false;

            #region init
            m_File045s.Clear();
            m_HTML045s.Clear();
            #endregion

            FileInfo tmpInfo = new FileInfo(htmlPath);
            try
            {
                string fileXml = getMappingFile(htmlPath);

                if (fileXml.Equals(String.Empty))
                {
                    throw new Exception("表單選擇錯誤，請確認您欲轉換的htm檔案中，第一行的名稱與您選的表單名相同!!!!!!");
                }

                if (fileXml.Equals("flagSame"))
                {
                    return false;
                }

                string ConvertPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "html2xml-mapping\\" + fileXml);
                if (File.Exists(ConvertPath))
                {    
                    XmlNode fileNode = mappingDoc.DocumentElement.SelectSingleNode("./form/file[text()='" + fileXml + "']");
                    string rootName = fileNode.Attributes["name"].InnerText;
                    string FormCode = fileNode.Attributes["code"].InnerText;
                    ConvertParser.ConvertHTML2PDF.FormCode = FormCode;
                    string xml = "";
                    ArrayList imagesXml = new ArrayList();

                    // With feeCheck on, non-application forms get ER10020015 and codes that
                    // checkForms rejects get ER10020016; both return false.
                    if (feeCheck)
                    {
                        if (rootName.IndexOf("申請書") == -1 && rootName.IndexOf("商簡") == -1)
                        {
                            new ErrorWin("ER10020015", new string[0]).ShowDialog();
                            return false;
                        }
                        if (!checkForms(FormCode))
                        {
                            new ErrorWin("ER10020016", new string[0]).ShowDialog();
                            return false;
                        }
                    }

                    using (Html2XmlParser htmlParser = new Html2XmlParser(ConvertPath, htmlPath, Linkpdf))
                    {
                        string[] hitResult = new string[] { };
                        hitResult = htmlParser.PreValid(sFormName);
                        if (sFormName.Equals("設計說明書") || sFormName.EndsWith("衍生設計說明書"))
                        {
                            for (int i = 0; i < hitResult.Length; i++)
                            {
                                if (hitResult[i].Equals("【設計圖式】"))
                                {
                                    string strResult = "【設計圖式】";
                                    strResult += "請移除或是修正!!!";
                                    new ErrorWin("ER10020025", new string[] { strResult }).ShowDialog();
                                    throw new Exception("NewErrorWin");
                                }
                                else if (hitResult[i].Equals("【衍生設計圖式】"))
                                {
                                    string strResult = "【衍生設計圖式】";
                                    strResult += "請移除或是修正!!!";
                                    new ErrorWin("ER10020025", new string[] { strResult }).ShowDialog();
                                    throw new Exception("NewErrorWin");
                                }
                            }
                        }
                        else if (hitResult.Length > 0)
                        {
                            string strResult = "填寫錯誤項目!!!\n";
                            foreach (string s in hitResult)
                            {
                                strResult += s + "\n";
                            }
                            strResult += "請移除或是修正!!!";
                            new ErrorWin("ER10020025", new string[] { strResult }).ShowDialog();
                            throw new Exception("NewErrorWin");
                        }

                        xml = htmlParser.HTML2XML(Linkpdf);

                        if (xml == string.Empty)
                        {
                            throw new Exception("解析HTML文件失敗，請確認[HTML檔案]填寫正確!!!");
                        }
                        imagesXml = htmlParser.ImagesXml;

                        //檢查image比例
                        if (sFormName.IndexOf("圖式") > -1)
                        {
                            for (int i = 0; i < imagesXml.Count; i++)
                            {
                                if (!imageCheck.ProSpecificationDrawings(xml, imagesXml[i].ToString()))
                                {
                                    return flag;
                                }
                            }
                        }

                        //商標驗證
                        if (FormCode.Substring(0, 1) == "T")
                        {
                            for (int i = 0; i < imagesXml.Count; i++)
                            {
                                if (!imageCheck.ProTrademarkDrawings(xml, imagesXml[i].ToString()))
                                {
                                    return flag;
                                }
                            }
                        }

                        string postResult = htmlParser.PostProcess(xml);

                        if (postResult != string.Empty)
                        {
                            throw new Exception(postResult);
                        }
                        //AfterPostProcess:後處理階段-XmlParser以XmlDocument儲存
                    }

                    // Outside the two Word modes, a TrueType finding ends the conversion only
                    // after parsing and returns false.
                    if (!Global.isWordAddIn && !Global.isMsWord && trueTypeCheck.isContainsTrueType(tmpInfo.FullName)) { return false; }

                    xml = trueTypeCheck.replaceTrueTypeString(xml, "□");

                    File045 f45 = new File045(filterSpecAttribute(xml), ConvertPath);
                    m_File045s.Add(f45);

                    ValidController vc = new ValidController(m_File045s);
                    vc.Valid();

                    // When validation fails and CollectVcMsg does not throw, the HTML045 is still
                    // added, without edit-type or version tags, and the method returns true.
                    if (!vc.ValidResult)
                    {
                        CollectVcMsg(vc);
                    }
                    else
                    {
                        //申請書顯示：申請時折減專利年費
                        if (feeCheck && fileXml.IndexOf("申請書") > 1)
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.LoadXml(xml);
                            feeDoc = doc;
                        }

                        string recType = "";
                        if (sFormName.IndexOf("申請書") > -1 || sFormName.IndexOf("專簡") > -1 || sFormName.IndexOf("商簡") > -1) { recType = "app"; }
                        else if (sFormName.IndexOf("摘要") > -1 || sFormName.IndexOf("說明書") > -1 || sFormName.IndexOf("申請專利範圍") > -1 || sFormName.IndexOf("圖式") > -1) { recType = "spec"; }

                        xml = addEditType(xml, EditType, recType);

                        //記錄檔版本號
                        string uVersion = DalvaTec.util.Util_001.Get045Version("version");
                        xml = DalvaTec.util.Util_001.add045version(xml, uVersion);
                    }
                    // = = 產生img的xml格式 = =
                    string strImageXml = "<images>";
                    bool noImage = true;
                    _logger.Info(string.Format("WORD單檔取得Html2XmlParser存放的imageXml資訊，Count圖片數量：[{0}]", imagesXml.Count));
                    for (int i = 0; i < imagesXml.Count; i++)
                    {
                        strImageXml += imagesXml[i].ToString();
                        noImage = false;
                    }
                    strImageXml += "</images>";
                    if (noImage)
                    {
                        strImageXml = null;
                    }

                    HTML045 h45 = new HTML045(htmlPath, rootName, xml, strImageXml);
                    m_HTML045s.Add(h45);
                    flag = true;

                }
                else
                {
                    MessageBox.Show("所需定義檔不存在，請確認您的檔名是否正確!!!" + ConvertPath, "結果", MessageBoxButtons.OK);
                }


            }
            catch (Exception e)
            {
                _logger.Error(e.StackTrace);
                if (e is IOException)
                {
                    MessageBox.Show("轉檔失敗!!!\n" + e.Message, "結果", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (e.Message.IndexOf("ER") > -1)
                {
                    ErrorWin ew = new ErrorWin(e.Message, new string[] { "" });
                    ew.ShowDialog();
                }
                else if (!e.Message.Equals("NewErrorWin"))
                {
                    if (Global.isWordAddIn)
                    {
                        MessageBox.Show("轉檔失敗!!!\n" + e.Message, "結果", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Console.WriteLine(e.StackTrace);
                    }
                    else
                    {
                        // Only the exact value "045MsWord" rethrows; "045MsWord64", which
                        // convertSingleFile4MSO_MSWord sets, reaches the message box.
                        if (EditType.Equals("045MsWord")) {
                            //直接拋回Word
                            throw new Exception(e.Message);
                        } else { MessageBox.Show("轉檔失敗!!!\n" + e.Message, "結果", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                    }
                }
            }
            finally
            {
                WaitingForm.CloseForm();
            }
            return flag;
        }

        /// <summary>
        /// 加入編輯類型、環境資訊與版本資訊
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="sendType"></param>
        /// <param name="FormType"></param>
        /// <returns></returns>
        public static string addEditType(string xml, string sendType, string FormType)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);
            XmlNodeList filesetNodes = xmlDoc.ChildNodes;
            if (filesetNodes.Count != 0)
            {
                foreach (XmlNode filesetNode in filesetNodes)
                {
                    //for application
                    XmlNode client_data_typeNode = xmlDoc.CreateElement("app-edit-type");
                    //for specification
                    XmlNode sp_edit_typeNode = xmlDoc.CreateElement("spec-edit-type");
                    switch (FormType)
                    {
                        case "app":
                            // InnerXml parses sendType as markup, so the edit-type value must be
                            // well-formed XML text.
                            client_data_typeNode.InnerXml = sendType;
                            filesetNode.AppendChild(client_data_typeNode);
                            xmlDoc.DocumentElement.Normalize();

                            //取得系統環境參數寫入XML.
                            XmlNode environment_Info = xmlDoc.CreateElement("environment_Info");
                            environment_Info.InnerXml = DalvaTec.util.Util_001.GetEnvironmentInfo();
                            filesetNode.AppendChild(environment_Info);

                            string lastupdate = DalvaTec.util.Util_001.Get045Version("lastupdate");
                            XmlNode updateDateNode = xmlDoc.CreateElement("lastupdate");
                            updateDateNode.InnerXml = lastupdate;
                            filesetNode.AppendChild(updateDateNode);

                            string v045version = DalvaTec.util.Util_001.Get045Version("version");
                            XmlNode verionNode = xmlDoc.CreateElement("ap_version");
                            verionNode.InnerXml = v045version;
                            filesetNode.AppendChild(verionNode);
                            xmlDoc.DocumentElement.Normalize();
                            break;
                        case "spec":
                            sp_edit_typeNode.InnerXml = sendType;
                            filesetNode.AppendChild(sp_edit_typeNode);
                            xmlDoc.DocumentElement.Normalize();

                            //取得系統環境參數寫入XML.
                            XmlNode sp_environmentNode = xmlDoc.CreateElement("sp_environment_Info");
                            sp_environmentNode.InnerXml = DalvaTec.util.Util_001.GetEnvironmentInfo();
                            filesetNode.AppendChild(sp_environmentNode);

                            string sp_lastupdate = DalvaTec.util.Util_001.Get045Version("lastupdate");
                            XmlNode sp_updateDateNode = xmlDoc.CreateElement("sp_lastupdate");
                            sp_updateDateNode.InnerXml = sp_lastupdate;
                            filesetNode.AppendChild(sp_updateDateNode);

                            string sp_v045version = DalvaTec.util.Util_001.Get045Version("version");
                            XmlNode sp_verionNode = xmlDoc.CreateElement("sp_version");
                            sp_verionNode.InnerXml = sp_v045version;
                            filesetNode.AppendChild(sp_verionNode);
                            xmlDoc.DocumentElement.Normalize();
                            break;
                    }
                    // Returning DocumentElement.OuterXml drops anything outside the root element,
                    // such as an XML declaration.
                    return xml = xmlDoc.DocumentElement.OuterXml;
                }
            }
            return xml;
        }

        /// <summary>
        /// 移除orgName屬性，針對要被xsd驗證的xml做預檢之前處理
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public XmlDocument getReAttribute(string xml)
        {
            XmlDocument doc = new XmlDocument();
            xml = xml.Replace(System.Environment.NewLine, "");
            doc.LoadXml(xml);
            // Clear attribute in the XML.
            XMLUtil.RemoveAttribute(doc, "orgName");
            return doc;
        }

        /// <summary>
        ///  以Microsoft Word開啟html檔案
        /// </summary>
        /// <param name="htmlPath"></param>
        public static void openMSO(string htmlPath)
        {
            if (File.Exists(htmlPath))
            {
                //WINWORD.EXE application PATH
                string strEnv = @"Software\Microsoft\Office\";
                string strWINWORDPath = string.Empty;
                for (int iVersion = 9; iVersion <= 16; iVersion++)
                {
                    RegistryKey tRKey = Registry.LocalMachine.
                        OpenSubKey(strEnv + iVersion + @".0\Word\InstallRoot");
                    if (tRKey != null)
                    {
                        strWINWORDPath = Path.Combine(tRKey.GetValue("Path", "")
                            .ToString(), @"WINWORD.EXE");
                        //檢查WINWORD.EXE是否存在
                        if (File.Exists(strWINWORDPath))
                        {
                            ProcessStartInfo info = new ProcessStartInfo();
                            info.FileName = strWINWORDPath;
                            info.Arguments = "\"" + htmlPath + "\"";
                            info.UseShellExecute = false;
                            Process p = new Process();
                            p.StartInfo = info;
                            p.Start();
                            return;
                        }
                    }
                }
                MessageBox.Show("查詢無Microsoft Office應用程式!!!", "查詢無Microsoft Office應用程式", MessageBoxButtons.OK);
                return;
            }
            MessageBox.Show("未選擇html檔案!", "未選擇html檔案", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Reads the first value under the OpenOffice UNO InstallPath key, appends swriter.exe and
        /// starts it with the quoted HTML path. A missing key or a missing HTML file shows a
        /// message box.
        /// </summary>
        public static void openOO(string htmlPath)
        {

            if (File.Exists(htmlPath))
            {
                //swriter.exe application Path
                string strEnv = @"SOFTWARE\OpenOffice.org\UNO\InstallPath";

                RegistryKey tRKey = Registry.LocalMachine.OpenSubKey(strEnv);
                if (tRKey == null)
                {
                    MessageBox.Show("查詢無Open Office應用程式!!!", "查詢無Open Office應用程式", MessageBoxButtons.OK);
                    return;
                }
                string[] rs = tRKey.GetValueNames();
                string strSwriterPath = tRKey.GetValue(rs[0], "").ToString();
                strSwriterPath = Path.Combine(strSwriterPath, @"swriter.exe");

                ProcessStartInfo info = new ProcessStartInfo();
                info.FileName = strSwriterPath;
                info.Arguments = "\"" + htmlPath + "\"";
                info.UseShellExecute = false;
                Process p = new Process();
                p.StartInfo = info;
                p.Start();
                return;
            }
            else
            {
                MessageBox.Show("未選擇html檔案!", "未選擇html檔案", MessageBoxButtons.OK);
            }
        }

        //合併PDF檔
        public void PdfMerge(string PATH, string[] files)
        {
            Reader reader = null;
            Document doc = null;
            PdfCopy writer = null;
            doc = new Document();

            writer = new PdfCopy(doc, new FileStream(PATH, FileMode.Create));
            doc.Open();

            //針對PDF檔進行讀取
            try
            {
                for (int j = 0; j < files.Length; j++)
                {

                    string pdfFile = files[j].Substring(0, files[j].ToLower().LastIndexOf(".htm")) + ".pdf";
                    // Page counts come from the text scan in get_pageCcount, not from the reader.
                    Int32 pageCount = get_pageCcount(pdfFile);

                    reader = new Reader(pdfFile);
                    for (int i = 1; i <= pageCount; i++)
                    {
                        var page = writer.GetImportedPage(reader, i);
                        writer.AddPage(page);
                    }
                    reader.Close();
                }
                doc.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Counts "/Type /Page" entries whose next character is not 's'. For example,
        /// "/Type/Page/Parent" counts but "/Type /Pages" does not, so page-tree nodes are left out.
        /// The whole file is read as text.
        /// </summary>
        private int get_pageCcount(string file)
        {
            using (StreamReader sr = new StreamReader(File.OpenRead(file)))
            {
                Regex regex = new Regex(@"/Type\s*/Page[^s]");
                MatchCollection matches = regex.Matches(sr.ReadToEnd());
                return matches.Count;
            }
        }

        /// <summary>
        /// Builds a timestamped line but appends it to LogPathFile only when Global.isMsWord is
        /// set; otherwise the line is discarded.
        /// </summary>
        public static void WriteLog(string logMsg)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("{0} {1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), logMsg));
            if(Global.isMsWord)
            {
                System.IO.File.AppendAllText(LogPathFile, sb.ToString());
            }
            Clear(sb);
        }

        /// <summary>
        /// Setting Length to 0 first lets Capacity be lowered to 0 without an out-of-range error.
        /// </summary>
        public static void Clear(StringBuilder value)
        {
            value.Length = 0;
            value.Capacity = 0;
        }

        // 轉檔前判斷是否可合併轉檔
        //RootName : 根節點名稱
        //AllKeyWords : html的tag集合
        public bool AutoJudgeConvert(string RootName, List<string> AllKeyWords)
        {
            bool isWithBaseInf = false;
            int cout = 0;

            if (RootName != null && RootName != string.Empty)
            {
                // Application-type roots need the exact keyword "【基本資料】".
                if (RootName.EndsWith("申請書") || RootName == "專簡A" || RootName == "專簡B" || RootName == "商簡A" || RootName == "商簡B")
                {
                    foreach (string item in AllKeyWords)
                    {
                        if (item == "【基本資料】")
                        {
                            isWithBaseInf = true;
                            break;
                        }
                    }
                }
                else if (RootName.StartsWith("發明") || RootName.StartsWith("新型") || RootName.StartsWith("設計") || RootName.StartsWith("衍生設計"))
                {
                    foreach (string item in AllKeyWords)
                    {
                        // Description-type roots need two keywords that contain a section name at
                        // index 1 or later. For example, "【發明摘要】" counts but "摘要" alone does not.
                        // Each keyword counts at most once.
                        if (item.IndexOf("摘要") > 0 || item.IndexOf("說明書") > 0 || item.IndexOf("申請專利範圍") > 0 || item.IndexOf("發明圖式") > 0
                            || item.IndexOf("新型圖式") > 0 || item.IndexOf("設計圖式") > 0 || item.IndexOf("衍生設計圖式") > 0)
                        {
                            cout++;
                            if (cout > 1)
                            {
                                isWithBaseInf = true;
                                break;
                            }
                        }
                    }
                }
            }
            return isWithBaseInf;
        }

        /// <summary>
        /// Shows the collected drawing-check text in FmDrawingsValid and then clears it for the
        /// next run.
        /// </summary>
        public void ShowFmDrawingsValid()
        {
            FmDrawingsValid vaform = new FmDrawingsValid(htmlValidTxt);
            vaform.ShowDialog();
            htmlValidTxt = "";
        }

        /// <summary>
        /// for drawing 判斷
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="imgsrc"></param>
        /// <returns></returns>
        private string getHtmlRowText(string msg, string imgsrc)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("<tr><td>" + msg + " &nbsp;</td>");

            sb.AppendLine("<td><img src=\"" + imgsrc + "\" alt=\"" + imgsrc + "\" width=\"200px\" height=\"200px\" />&nbsp;</td></tr>");

            return sb.ToString();
        }
    }
}
